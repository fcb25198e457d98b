using System;
using System.Collections.Generic;
using System.Windows.Forms;
using eFileStoreLibrary.Config;

namespace eFileStoreConfig
{
    /// <summary>
    /// Edits each custom storage folder's dataset GUID, folder and provider name. Folders is set
    /// before ShowDialog; after OK it holds the edited folders and FoldersUpdated is set.
    /// </summary>
    public partial class CustomFolders : Form
    {
        public Dictionary<string, CustomStorageFolder> Folders { get; set; }

        public bool FoldersUpdated { get; private set; }

        public CustomFolders()
        {
            InitializeComponent();
        }

        private void CustomFolders_Load(object sender, EventArgs e)
        {
            foreach (CustomStorageFolder folder in Folders.Values)
            {
                dgvFolders.Rows.Add(folder.DBGUID, folder.FolderPath, folder.ProviderName);
            }
        }

        internal static string Cell(DataGridViewRow row, int column)
        {
            return Convert.ToString(row.Cells[column].Value).Trim();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Keys compare as GetCustomFolders compares them when it reads the settings file.
            var folders = new Dictionary<string, CustomStorageFolder>(StringComparer.InvariantCultureIgnoreCase);
            foreach (DataGridViewRow row in dgvFolders.Rows)
            {
                string guid = row.IsNewRow ? "" : Cell(row, 0);
                // A row without a dataset GUID is left out, as the settings file's reader does.
                if (guid == "")
                {
                    continue;
                }
                // The settings file can't hold two folders for one dataset (GetCustomFolders
                // throws on it), so the dialog stays open.
                if (folders.ContainsKey(guid))
                {
                    MessageBox.Show(this, "Dataset GUID " + guid + " is given more than once. Each dataset can have one custom folder.", "Custom Storage Folders");
                    return;
                }
                folders.Add(guid, new CustomStorageFolder { DBGUID = guid, FolderPath = Cell(row, 1), ProviderName = Cell(row, 2) });
            }
            Folders = folders;
            FoldersUpdated = true;
            DialogResult = DialogResult.OK;
        }
    }
}
