using System;
using System.Collections.Generic;
using System.Windows.Forms;
using eFileStoreLibrary.Config;

namespace eFileStoreConfig
{
    /// <summary>
    /// Edits each replication destination's dataset GUID, URL and provider name. OK changes the
    /// list that Destinations was given, in place, and sets DestinationsUpdated.
    /// </summary>
    public partial class CustomReplication : Form
    {
        public List<CustomReplicationDestination> Destinations { get; set; }

        public bool DestinationsUpdated { get; private set; }

        public CustomReplication()
        {
            InitializeComponent();
        }

        private void CustomReplication_Load(object sender, EventArgs e)
        {
            foreach (CustomReplicationDestination destination in Destinations)
            {
                dgvDestinations.Rows.Add(destination.DBGUID, destination.DestinationURL, destination.ProviderName);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Destinations.Clear();
            foreach (DataGridViewRow row in dgvDestinations.Rows)
            {
                // A row without a dataset GUID is left out, as the settings file's reader does.
                if (!row.IsNewRow && CustomFolders.Cell(row, 0) != "")
                {
                    Destinations.Add(new CustomReplicationDestination { DBGUID = CustomFolders.Cell(row, 0), DestinationURL = CustomFolders.Cell(row, 1), ProviderName = CustomFolders.Cell(row, 2) });
                }
            }
            DestinationsUpdated = true;
            DialogResult = DialogResult.OK;
        }
    }
}
