using System;
using System.Collections.Generic;
using System.Linq;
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
            var destinations = new List<CustomReplicationDestination>();
            foreach (DataGridViewRow row in dgvDestinations.Rows)
            {
                // A row without a dataset GUID is left out, as the settings file's reader does.
                if (!row.IsNewRow && CustomFolders.Cell(row, 0) != "")
                {
                    var destination = new CustomReplicationDestination { DBGUID = CustomFolders.Cell(row, 0), DestinationURL = CustomFolders.Cell(row, 1), ProviderName = CustomFolders.Cell(row, 2) };
                    // The settings file can't hold one dataset twice with the same URL
                    // (GetCustomReplicationDestinations throws on it, comparing the GUID upper-cased
                    // and the URL ignoring case), so the dialog stays open.
                    if (destinations.Any(d => d.DBGUID.ToUpper() == destination.DBGUID.ToUpper() && d.DestinationURL.Equals(destination.DestinationURL, StringComparison.InvariantCultureIgnoreCase)))
                    {
                        MessageBox.Show(this, "Dataset GUID " + destination.DBGUID + " is given more than once with URL " + destination.DestinationURL + ". Each destination of a dataset can be given once.", "Custom Replication Destinations");
                        return;
                    }
                    destinations.Add(destination);
                }
            }
            Destinations.Clear();
            Destinations.AddRange(destinations);
            DestinationsUpdated = true;
            DialogResult = DialogResult.OK;
        }
    }
}
