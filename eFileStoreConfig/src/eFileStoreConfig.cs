/*
 * A Windows Forms tool that loads eFileStore settings into editable controls, writes them back to
 * the config file, and monitors and controls two Windows services. The constructor builds the
 * controls, binds the database type list and hooks change tracking. The Load handler then fills
 * the install labels and then the settings, refreshes service status and file statistics once, and
 * only after that starts the two timers. The shared formChanged flag is set by any tracked edit or
 * dialog change and cleared after load and after a successful save; the Close button reads it to
 * decide whether to prompt. Service start/stop and statistics refreshes run on thread-pool threads
 * and update controls through SafeInvoke, while the status timer runs on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ServiceProcess;
using eFileStoreLibrary;
using System.IO;
using Microsoft.Win32;
using eFileStoreLibrary.Data;
using eFileStoreLibrary.Config;
using System.Threading.Tasks;

namespace eFileStoreConfig
{
    public partial class eFileStoreConfig : Form
    {
        /// <summary>
        /// Reentrancy guard for the service status tick; it is only touched on the UI thread, so a
        /// plain bool is enough.
        /// </summary>
        private bool refreshingStatus;
        /// <summary>
        /// Reentrancy guard for RefreshDataAsync, kept as an int so Interlocked.CompareExchange can
        /// use it: 0 means idle, 1 means a refresh is running.
        /// </summary>
        private int refreshingData;
        /// <summary>
        /// Snapshot from the first refresh, used as the baseline for the transfer-rate estimate;
        /// nothing shown here resets it, so the estimate averages over the whole time the form has
        /// been open.
        /// </summary>
        private FileStoreStats initialStats;
        /// <summary>
        /// True once a tracked control or a custom folder/destination dialog has changed something
        /// not yet saved; btnClose_Click reads it to decide whether to prompt.
        /// </summary>
        private bool formChanged;
        /// <summary>
        /// Custom storage folders loaded by LoadConfig, replaced only when the folders dialog
        /// reports an update, and written back by SaveAll.
        /// </summary>
        private Dictionary<string, CustomStorageFolder> customFolders;
        /// <summary>
        /// Replication destinations loaded by LoadConfig and handed to the destinations dialog; the
        /// dialog's result is never assigned back to this field, and SaveAll saves whatever this
        /// list holds.
        /// </summary>
        private List<CustomReplicationDestination> customReplicationDestinations;
        

        /// <summary>
        /// Used both as the ServiceController name and, by GetServicePath, as the registry subkey
        /// under Services.
        /// </summary>
        const string SERVER_SERVICE_NAME = "eFileStore Server Service";
        const string CLIENT_SERVICE_NAME = "eFileStore Client Service";
        /// <summary>
        /// Resolved against eFileStoreLib.ApplicationPath, so LoadInstallInfo must have run before
        /// the health check button works.
        /// </summary>
        const string HEALTHCHECK_APP = "eFileStoreHealthCheck.exe";

        /// <summary>
        /// InitializeComponent must come first because SetupForm binds and walks the controls it
        /// creates.
        /// </summary>
        public eFileStoreConfig()
        {
            InitializeComponent();
            try
            {
                SetupForm();
            } 
            catch (Exception exc)
            {
                // A setup failure is only reported; the form is still constructed and Load still
                // runs.
                MessageBox.Show("Error on startup: " + exc.Message + " \n\n " + exc.StackTrace);
            }
        }

        /// <summary>
        /// Binds the database type list so that SelectedValue yields the dictionary key
        /// ("advantage" or "sqlserver"), which is the value EnableDBSettings, LoadConfig and
        /// SaveAll compare and store, while the user sees the Value text.
        /// </summary>
        private void SetupForm()
        {
            Dictionary<string, string> dataTypes = new Dictionary<string, string>();
            dataTypes.Add("advantage", "Advantage");
            dataTypes.Add("sqlserver", "SQL Server");
            cmbDatabaseType.ValueMember = "Key";
            cmbDatabaseType.DisplayMember = "Value";
            cmbDatabaseType.DataSource = new System.Windows.Forms.BindingSource(dataTypes, null);

            // Hooked after the DataSource is set, so the selection made by data binding does not
            // mark the form as changed.
            SetupChangeTrackingForControl(this);

        }

        /// <summary>
        /// Walks the control tree and attaches ControlChanged to each ComboBox, TextBox, CheckBox
        /// and NumericUpDown. A matched input control is not descended into, so a NumericUpDown's
        /// inner edit box is not hooked a second time. Labels, buttons and other leaf controls get
        /// no handler. Tab pages, panels and group boxes are reached through the recursive branch.
        /// </summary>
        private void SetupChangeTrackingForControl (Control control)
        {
            if (control is ComboBox)
            {
                (control as ComboBox).SelectedValueChanged += ControlChanged;
            }
            else if (control is TextBox)
            {
                (control as TextBox).TextChanged += ControlChanged;
            }
            else if (control is CheckBox)
            {
                (control as CheckBox).CheckedChanged += ControlChanged;
            }
            else if (control is NumericUpDown)
            {
                (control as NumericUpDown).ValueChanged += ControlChanged;
            }
            else if (control.Controls != null && control.Controls.Count > 0)
            {
                // Containers such as the TabControl, its pages, panels and group boxes are handled
                // here, so controls added at any depth are tracked.
                foreach (Control childControl in control.Controls)
                {
                    SetupChangeTrackingForControl(childControl);
                }
            }
        }

        private void ControlChanged(object sender, EventArgs e)
        {
            // Also fires when code sets control values, such as in LoadConfig, which is why the
            // Load handler clears the flag at the end.
            formChanged = true;
        }

        /// <summary>
        /// Fills the read-only Install Info tab from the registry and the stored settings. It is
        /// called on load and again after each save so the labels show the settings that were just
        /// written.
        /// </summary>
        private void LoadInstallInfo()
        {

            // GetServicePath returns the folder with a trailing backslash, so later code can
            // append file names directly, as the relative data path check below does.
            eFileStoreLib.ApplicationPath = GetServicePath(CLIENT_SERVICE_NAME);
            lblInstallPath.Text = eFileStoreLib.ApplicationPath;

            // The file name is appended directly to GetLogPath's result, with no separator added
            // here.
            lblLogPath.Text = eFileStoreLib.GetLogPath() + "eFileStoreService.log";

            //ensure settings file is initialised
            eFileStoreLib.CheckSettingsFile();
            
            // The label holds the raw setting key, such as "advantage", not the display text;
            // LoadConfig copies this value into the combo's SelectedValue.
            lblDatabaseType.Text = eFileStoreLib.GetSetting(eFileStoreLib.CONFIG_DB_TYPE, "");

            // Any value other than "advantage", including an empty one, is shown as a SQL Server
            // location.
            if (lblDatabaseType.Text == "advantage")
            {
                string dataPath = eFileStoreLib.GetSetting(eFileStoreLib.CONFIG_DATA_DICT_PATH, "");
                //check to see if it's a relative path. If so we need to check against the install directory to get the full path.
                if (!string.IsNullOrEmpty(dataPath) && !File.Exists(dataPath) && File.Exists(eFileStoreLib.ApplicationPath + dataPath))
                {
                    // Example: a stored "data\x.add" that is not found relative to the current
                    // directory but exists under "C:\Svc\" is shown as "C:\Svc\data\x.add", so the
                    // open-folder button gets a full path.
                    dataPath = eFileStoreLib.ApplicationPath + dataPath;
                }

                lblDataPath.Text = dataPath;
                // The open button only makes sense for a file path, so it is hidden in the SQL
                // Server branch.
                btnOpenDataPath.Visible = true;
            } 
            else
            {
                // Shown as "server (database)", for example "SRV\SQL (efs)".
                lblDataPath.Text = eFileStoreLib.GetSetting(eFileStoreLib.CONFIG_MSSQL_DBSERVER, "") + " (" + eFileStoreLib.GetSetting(eFileStoreLib.CONFIG_MSSQL_DBNAME, "") + ")";
                btnOpenDataPath.Visible = false;
            }

            lblFileStoragePath.Text = eFileStoreLib.GetSetting(eFileStoreLib.CONFIG_FILE_STORAGE_FOLDER, "");
            
        }

        /// <summary>
        /// Copies every editable setting from the config file into the controls. This depends on
        /// LoadInstallInfo having run first, because the database type is taken from
        /// lblDatabaseType. Each assignment fires ControlChanged, so callers clear formChanged
        /// afterwards.
        /// </summary>
        private void LoadConfig()
        {
            eFileStoreConfigFile configFile = eFileStoreLib.GetConfigFile();

            //Data
            cmbDatabaseType.SelectedValue = lblDatabaseType.Text;
            // This value comes through GetSetting rather than configFile.ReadString, as in
            // LoadInstallInfo, while the other fields on this tab are read straight from the
            // config file.
            tbDataDict.Text = eFileStoreLib.GetSetting(eFileStoreLib.CONFIG_DATA_DICT_PATH, "");
            tbSQLServer.Text = configFile.ReadString(eFileStoreLib.CONFIG_MSSQL_DBSERVER, "");
            tbSQLDatabaseName.Text = configFile.ReadString(eFileStoreLib.CONFIG_MSSQL_DBNAME, "");
            tbSQLServerUsername.Text = configFile.ReadString(eFileStoreLib.CONFIG_MSSQL_DBUSER, "");
            tbSQLServerPassword.Text = configFile.ReadString(eFileStoreLib.CONFIG_MSSQL_DBPASSWORD, "");
            // Called explicitly because the combo's SelectedValueChanged handler only runs when
            // the value actually changes, so an unchanged selection would otherwise leave the
            // enablement unset.
            EnableDBSettings();

            //File Storage
            tbFileStoreFolder.Text = configFile.ReadString(eFileStoreLib.CONFIG_FILE_STORAGE_FOLDER, "");
            cbSplitFileStorage.Checked = configFile.ReadBool(eFileStoreLib.CONFIG_SPLIT_STORAGE_FOLDER, false);
            customFolders = configFile.GetCustomFolders();
            // Example: three stored folders give "3 custom folders defined".
            lblCustomFileFolders.Text = customFolders.Count.ToString() + " custom folders defined";


            //Misc
            tbProviderName.Text = configFile.ReadString(eFileStoreLib.CONFIG_PROVIDER_NAME, "");
            cbFIPSMode.Checked = configFile.ReadBool(eFileStoreLib.CONFIG_FIPS_MODE, false);

            //Replication
            cbEnableReplication.Checked = configFile.ReadString(eFileStoreLib.CONFIG_CLIENT_MODE, "") == "efilestore";
            tbReplicationURL.Text = configFile.ReadString(eFileStoreLib.CONFIG_CLIENT_DESTURL, "");
            // NumericUpDown throws ArgumentOutOfRangeException when given a value outside its
            // range (0 to 3600 here, 0 to 60 for sleep time), and the Load handler catches that
            // and closes the form.
            numReplicationTimer.Value = configFile.ReadInt(eFileStoreLib.CONFIG_CLIENT_REPLICATION_TIMER_INTERVAL, 60);
            numReplicationChunkSize.Value = configFile.ReadInt(eFileStoreLib.CONFIG_CLIENT_REPLICATION_CHUNK_SIZE, 0);
            numReplicationSleepTime.Value = configFile.ReadInt(eFileStoreLib.CONFIG_CLIENT_REPLICATION_SLEEP_TIME, 0);
            // Called explicitly for the same reason as EnableDBSettings: CheckedChanged does not
            // fire if the loaded value equals the current one.
            EnableReplicationSettings();
            customReplicationDestinations = configFile.GetCustomReplicationDestinations();
            lblCustomReplication.Text = customReplicationDestinations.Count.ToString() + " destinations defined";
        }

        /// <summary>
        /// Enables the data dictionary fields for Advantage and the four SQL Server fields
        /// otherwise. It does nothing while nothing is selected, for example during data binding
        /// before an item is chosen.
        /// </summary>
        private void EnableDBSettings()
        {
            if (cmbDatabaseType.SelectedValue != null)
            {
                bool isAdvantage = cmbDatabaseType.SelectedValue.ToString() == "advantage";

                tbDataDict.Enabled = isAdvantage;
                btnDataDict.Enabled = isAdvantage;
                tbSQLServer.Enabled = !isAdvantage;
                tbSQLDatabaseName.Enabled = !isAdvantage;
                tbSQLServerUsername.Enabled = !isAdvantage;
                tbSQLServerPassword.Enabled = !isAdvantage;
            }
        }

        /// <summary>
        /// Enables the URL and the three numeric replication fields only while replication is
        /// ticked. The custom destinations button and the hosting button stay enabled either way.
        /// </summary>
        private void EnableReplicationSettings()
        {
            bool enableReplication = cbEnableReplication.Checked;

            tbReplicationURL.Enabled = enableReplication;
            numReplicationTimer.Enabled = enableReplication;
            numReplicationChunkSize.Enabled = enableReplication;
            numReplicationSleepTime.Enabled = enableReplication;
        }

        /// <summary>
        /// The load order matters: the install info must come before the config because LoadConfig
        /// reads lblDatabaseType. Any failure here shows the error and closes the form.
        /// </summary>
        private async void eFileStoreConfig_Load(object sender, EventArgs e)
        {
            try
            {
                LoadInstallInfo();
                LoadConfig();
                // Called directly so status appears at once instead of after the first 1-second
                // tick. Any exception, for example when a service is not installed, is caught by
                // the block below.
                timRefreshServiceStatus_Tick(null, null);
                // Awaited before the 10-second data timer is enabled, so the first timed refresh
                // cannot start while the initial one is still running.
                await RefreshDataAsync();
                timRefreshData.Enabled = true;
                timRefreshServiceStatus.Enabled = true;
                // Cleared last because LoadConfig's assignments have already set it through
                // ControlChanged.
                formChanged = false;
            } 
            catch (Exception exc)
            {
                MessageBox.Show("Error loading eFileStore information: " + exc.Message + " \n\n " + exc.StackTrace);
                Close();
            }

        }

        /// <summary>
        /// The bool result of StartServices is discarded; errors are reported inside it.
        /// </summary>
        private async void btnStart_Click(object sender, EventArgs e)
        {
            //background thread so we can keep the UI while the service starts
            await Task.Run(() => StartServices());
        }

        private async void btnStop_Click(object sender, EventArgs e)
        {
            //background thread so we can keep the UI while the service stops
            await Task.Run(() => StopServices());
        }

        /// <summary>
        /// Runs on a thread-pool thread, which is why buttons are toggled through SafeInvoke. Only
        /// the server service is handled here. The stage text records the step that threw, so the
        /// error message names it. The finally block re-enables both buttons whether or not the
        /// call succeeds.
        /// </summary>
        private bool StartServices()
        {
            SetServiceStartStopButtonEnablements(false);

            string stage = null;
            try
            {
                stage = "create server service controller";
                ServiceController serverController = new ServiceController(SERVER_SERVICE_NAME);
                stage = "start server service";
                // The status check skips Start when the service is already running, because
                // ServiceController.Start throws InvalidOperationException in that case. Start
                // only sends the request and returns without waiting for the Running state.
                if(serverController.Status != ServiceControllerStatus.Running)
                {
                    serverController.Start();
                }
                return true;
            }
            catch (Exception exc)
            {

                MessageBox.Show("There was an error starting eFileStore (stage: " + stage + "): " + ServiceStartStopError(exc));
                return false;
            }
            finally
            {
                SetServiceStartStopButtonEnablements(true);
            }
        }

        /// <summary>
        /// Mirrors StartServices, but only for the client service, and only calls Stop when its
        /// status is Running. Stop returns without waiting for the Stopped state.
        /// </summary>
        private bool StopServices()
        {
            SetServiceStartStopButtonEnablements(false);
            string stage = null;
            try
            {
                stage = "create client service controller";
                ServiceController clientController = new ServiceController(CLIENT_SERVICE_NAME);
                stage = "stop client service";
                if (clientController.Status == ServiceControllerStatus.Running)
                {
                    clientController.Stop();
                }

                return true;
            }
            catch (Exception exc)
            {

                MessageBox.Show("There was an error stopping eFileStore (stage: " + stage + "): " + ServiceStartStopError(exc));
                return false;
            }
            finally
            {
                SetServiceStartStopButtonEnablements(true);
            }
        }

        /// <summary>
        /// Uses &amp;&amp; so a failed stop skips the start; each step shows its own error message.
        /// It is called from a background task in btnSaveAll_Click and on the UI thread elsewhere.
        /// </summary>
        private bool RestartService()
        {
            return StopServices() && StartServices();
        }

        private string ServiceStartStopError (Exception exc)
        {
            // Uses the innermost exception so the operating system's own message is tested and
            // shown, rather than a wrapper's.
            exc = exc.GetBaseException();
            // Detected by message text, so any other wording falls through to the generic message
            // below.
            if (exc.Message.Contains("Access is denied"))
            {
                return "Access Denied. This can usually be fixed by running the configuration tool as an Administrator.";
            }
            //we'll just return the whole message here since it might be a specific message the OS returned with an inner cause
            return exc.Message + "\n\nCheck the eFileStore log file or Windows Application Event Log for further details.";
        }

        /// <summary>
        /// SafeInvoke lets this run from either the UI thread or a Task.Run worker.
        /// </summary>
        private void SetServiceStartStopButtonEnablements (bool enabled)
        {
            SafeInvoke.SetButtonEnabled(btnStop, enabled);
            SafeInvoke.SetButtonEnabled(btnStart, enabled);
        }

        /// <summary>
        /// The Windows Forms timer ticks on the UI thread, so the labels are set directly. The
        /// status enum's name, such as Running or Stopped, is shown as is. An exception still
        /// resets the flag in the finally block before it propagates.
        /// </summary>
        private void timRefreshServiceStatus_Tick(object sender, EventArgs e)
        {
            if (!refreshingStatus) //prevent reentrancy
            {
                refreshingStatus = true;

                try
                {
                    using (ServiceController serverController = new ServiceController(SERVER_SERVICE_NAME))
                    using (ServiceController clientController = new ServiceController(CLIENT_SERVICE_NAME))
                    {
                        lblServerStatus.Text = serverController.Status.ToString();
                        lblClientStatus.Text = clientController.Status.ToString();
                    }
                }
                finally
                {
                    refreshingStatus = false;
                }
            }
        }

        /// <summary>
        /// Any overlap with a manual refresh is handled by the guard inside RefreshDataAsync, which
        /// skips the second refresh.
        /// </summary>
        private async void timRefreshData_Tick(object sender, EventArgs e)
        {
            await RefreshDataAsync();
        }

        private void btnOpenInstallDir_Click(object sender, EventArgs e)
        {
            OpenFolder(lblInstallPath.Text);
        }

        /// <summary>
        /// Gets the path to the Windows Service install path (name or display name) from the Registry
        /// </summary>
        /// <param name="serviceName">name or display name of the Windows Service to find the path of</param>
        /// <returns></returns>
        private string GetServicePath(string serviceName)
        {
            // The given name is used as the registry subkey name, so it has to match the key name
            // under Services.
            try
            {
                //Get the path to the service from the Registry - it will be the "ImagePath" value as part of the following key...
                string subKey = @"SYSTEM\CurrentControlSet\Services\" + serviceName;
                // Opened read-only, since OpenSubKey without a writable flag only reads.
                RegistryKey k = Registry.LocalMachine.OpenSubKey(subKey);
                if (k == null)
                {
                    throw new Exception("Could not find registry key for service (" + subKey + ")");
                }
                // A missing ImagePath value yields null, and the method then returns null.
                string fullExePath = k.GetValue("ImagePath")?.ToString();
                k.Close();

                //then chop off the filename, exe name and any quotes (if present) to end up with the outer folder containing the files
                fullExePath = fullExePath?.Trim(new char[] {'"'});
                if (!String.IsNullOrEmpty(fullExePath))
                {
                    // Example: "\"C:\Svc\efs.exe\"" becomes "C:\Svc\efs.exe" after trimming the
                    // quotes, and then "C:\Svc\" here.
                    fullExePath = Path.GetDirectoryName(fullExePath) + @"\";
                }
                return fullExePath;
            }
            catch (Exception exc)
            {
                // Every failure is wrapped with a fixed prefix and the original exception is kept
                // as the inner exception; the Load handler displays the combined message.
                throw new Exception("Error loading eFileStore install location: " + exc.Message, exc);
            }
        }


        private void btnOpenLog_Click(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(lblLogPath.Text))
            {
                OpenFile(lblLogPath.Text);
            }
        }

        /// <summary>
        /// Opens a folder in explorer.exe. An empty path is ignored silently, and a missing folder
        /// is reported in a message box.
        /// </summary>
        private void OpenFolder(string folderPath)
        {
            if (!String.IsNullOrEmpty(folderPath))
            {
                if (Directory.Exists(folderPath))
                {
                    //use FileName to specify the executable and Arguments to defines the arguments passed into that executable (i.e. what folder should explorer.exe navigate to)
                    System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo
                    {
                        FileName = "explorer.exe",
                        // The full path, so that a folder written with backslashes reaches explorer.exe whole under Mono too (MONO_IOMAP turns them round).
                        Arguments = Path.GetFullPath(folderPath) //NOTE: folder must exist or explorer.exe will navigate somewhere unexpected! We've added a little client validation to check this first.
                    });
                }
                else
                {
                    MessageBox.Show("Directory does not exist: " + folderPath);
                }
            }
        }

        private void btnOpenDataPath_Click(object sender, EventArgs e)
        {
            // The data dictionary label holds a file path, so its folder is opened. The button is
            // only visible for Advantage.
            OpenFolder(Path.GetDirectoryName(lblDataPath.Text));
        }

        private void btnOpenFileStorageFolder_Click(object sender, EventArgs e)
        {
            OpenFolder(lblFileStoragePath.Text);
        }

        private void btnDataDict_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.Filter = "Advantage dictionary files (*.add)|*.add|All files (*.*)|*.*";
                // Pre-fills the dialog with the current value; the text box only changes when the
                // user confirms.
                ofd.FileName = tbDataDict.Text;
                if (ofd.ShowDialog(this) == DialogResult.OK)
                {
                    tbDataDict.Text = ofd.FileName;
                }             
            }
        }

        private void cmbDatabaseType_SelectedValueChanged(object sender, EventArgs e)
        {
            EnableDBSettings();
        }

        private void btnFileStoreFolder_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog fbd = new FolderBrowserDialog())
            {
                // Starts browsing from the current folder. The chosen path is passed through
                // AddTailSlash before being stored.
                fbd.SelectedPath = tbFileStoreFolder.Text;
                if (fbd.ShowDialog(this) == DialogResult.OK)
                {                   
                    tbFileStoreFolder.Text = Lorverex.Vs.StrLib.AddTailSlash(fbd.SelectedPath);
                }
            }
        }

        private void cbEnableReplication_CheckedChanged(object sender, EventArgs e)
        {
            EnableReplicationSettings();
        }

        /// <summary>
        /// Saves first and offers a restart only after a successful save. The restart runs on a
        /// thread-pool thread, and its success message is shown from that thread.
        /// </summary>
        private async void btnSaveAll_Click(object sender, EventArgs e)
        {
            if (SaveAll())
            {
                if (MessageBox.Show(this, "All settings saved. eFileStore must be restarted for the settings to take effect. Restart eFileStore now?", "Settings saved", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    //run in background thread so we can keep the UI
                    await Task.Run(() =>
                    {
                        if (RestartService())
                        {
                            MessageBox.Show("eFileStore service restarted successfully");
                        }
                    });
                    
                }
            }
        }

        /// <summary>
        /// Passes the path to Process.Start, so for the health check executable this launches it. A
        /// missing file is reported instead.
        /// </summary>
        private void OpenFile(string filePath)
        {
            if (File.Exists(filePath))
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(filePath));
            else
                MessageBox.Show(string.Format("{0} File does not exist!", filePath));
        }

        private async void btnRefreshData_Click(object sender, EventArgs e)
        {
            // Disabled during the await so repeated clicks cannot queue refreshes; re-enabled in
            // finally even if the refresh throws.
            btnRefreshData.Enabled = false;
            try
            {
                await RefreshDataAsync();
            }
            finally
            {
                btnRefreshData.Enabled = true;
            }

        }

        /// <summary>
        /// Retrieves the latest eFileStore file stats and updates the UI in a separate thread so the client can continue to use the app
        /// </summary>
        /// <returns>whether the refresh was successful or not</returns>
        private async Task<bool> RefreshDataAsync()
        {
            // Set inside the lambda and read after the await. It stays false when the guard skips
            // the work because another refresh is already running.
            bool successful = false;

            await Task.Run(() =>
            {
                // The reentrancy check runs inside Task.Run, so a timer tick that lands during a
                // manual refresh skips the stats load entirely.
                // The check and the set are one atomic step, so two refreshes can't both pass it.
                if (System.Threading.Interlocked.CompareExchange(ref refreshingData, 1, 0) == 0) //prevent reentrancy
                {
                    try
                    {
                        // Each snapshot's Loaded value serves as its timestamp in the rate
                        // calculation below.
                        var stats = eFileStoreLib.GetFileStoreStats();

                        //initial stats (used for time remaining calcs)
                        if (initialStats == null)
                        {
                            // Only the first successful snapshot becomes the baseline, so the rate
                            // is averaged from the first refresh onwards.
                            initialStats = stats;
                        }

                        SafeInvoke.SetLabelText(lblTotalFiles, stats.TotalFiles.ToString());
                        SafeInvoke.SetLabelText(lblTotalFileSize, "(" + eFileStoreConfigLib.FileSizeDisplay(stats.TotalFileSize) + ")");

                        SafeInvoke.SetLabelText(lblReplicatedFiles, stats.ReplicatedFiles.ToString());
                        SafeInvoke.SetLabelText(lblReplicatedSize, "(" + eFileStoreConfigLib.FileSizeDisplay(stats.ReplicatedFileSize) + ")");

                        // Read from the stored setting, not the checkbox, so an unsaved tick does
                        // not show or hide the progress panel.
                        bool replicationEnabled = eFileStoreLib.GetSetting(eFileStoreLib.CONFIG_CLIENT_MODE, "") == "efilestore";
                        SafeInvoke.Invoke(pnlReplicationData, () => pnlReplicationData.Visible = replicationEnabled);

                        if (replicationEnabled)
                        {
                            // Example: 250 MB replicated of 1000 MB gives 25.00% and a bar value
                            // of 25. A total of zero gives 0 instead of dividing by zero.
                            double replicationProgress = stats.TotalFileSize == 0 ? 0 : ((double)stats.ReplicatedFileSize / (double)stats.TotalFileSize) * 100;
                            SafeInvoke.SetLabelText(lblReplicationProgress, "Replication Progress - " + replicationProgress.ToString("N2") + "%");
                            SafeInvoke.Invoke(progReplication, () => progReplication.Value = Convert.ToInt32(replicationProgress));

                            string timeRemaining = "-";
                            //to estimate time remaining, we work out the bytes per second and how much there is to go..
                            if (initialStats.Loaded < stats.Loaded)
                            {
                                // Example: baseline 100 MB at t, now 600 MB at t+50s gives 10
                                // MB/s. With 1000 MB total, 400 MB remain, giving 40 seconds,
                                // shown as "00:00:40".
                                TimeSpan elapsed = stats.Loaded - initialStats.Loaded;
                                Int64 loadedFileSize = stats.ReplicatedFileSize - initialStats.ReplicatedFileSize;
                                Int64 remainingFileSize = stats.TotalFileSize - stats.ReplicatedFileSize;

                                double bytesPerSecond = loadedFileSize / elapsed.TotalSeconds;

                                // Zero or negative progress since the baseline leaves the text as
                                // "-".
                                if (bytesPerSecond > 0)
                                {
                                    // Capped at the int range (about 68 years), which TimeSpan's
                                    // seconds take.
                                    int secondsRemaining = Convert.ToInt32(Math.Min(remainingFileSize / bytesPerSecond, int.MaxValue));

                                    TimeSpan timeSpanRemaining = new TimeSpan(0, 0, secondsRemaining);

                                    timeRemaining = timeSpanRemaining.ToString();
                                }
                            }
                            SafeInvoke.SetLabelText(lblReplicationTimeRemaining, "Estimated time remaining: " + timeRemaining);

                        }

                        successful = true;
                    }
                    catch (Exception exc)
                    {
                        //we show the message immediately if we couldn't load the data
                        MessageBox.Show("Error refreshing eFileStore file data: " + exc.Message);
                        successful = false;
                    }

                    // Releases the guard after both success and caught errors, so the next tick
                    // can refresh again.
                    refreshingData = 0;
                }

            });

            return successful;
        }

        /// <summary>
        /// Writes every control value to the config file, saves both custom tables, then reloads
        /// the install info. Any exception is turned into a message and returns false, leaving
        /// formChanged set so the close prompt still appears. The caller decides whether to
        /// restart.
        /// </summary>
        private bool SaveAll()
        {
            try
            {
                eFileStoreConfigFile configFile = eFileStoreLib.GetConfigFile();

                //Data
                if (cmbDatabaseType.SelectedValue != null)
                {
                    // Skipped when nothing is selected, which leaves the stored type unchanged.
                    configFile.WriteString(eFileStoreLib.CONFIG_DB_TYPE, cmbDatabaseType.SelectedValue.ToString());
                }
                configFile.WriteString(eFileStoreLib.CONFIG_DATA_DICT_PATH, tbDataDict.Text);
                configFile.WriteString(eFileStoreLib.CONFIG_MSSQL_DBSERVER, tbSQLServer.Text);
                configFile.WriteString(eFileStoreLib.CONFIG_MSSQL_DBNAME, tbSQLDatabaseName.Text);
                configFile.WriteString(eFileStoreLib.CONFIG_MSSQL_DBUSER, tbSQLServerUsername.Text);
                configFile.WriteString(eFileStoreLib.CONFIG_MSSQL_DBPASSWORD, tbSQLServerPassword.Text);

                //need to explicitly clear this out incase it exists as an environment variable or other value which would override the setting
                eFileStoreDataLib.EFSDBType = EFileStoreDBType.dbNone;

                //File Storage
                configFile.WriteString(eFileStoreLib.CONFIG_FILE_STORAGE_FOLDER, tbFileStoreFolder.Text); 
                // Booleans and integers go through WriteBool and WriteInt, matching the ReadBool
                // and ReadInt calls in LoadConfig.
                configFile.WriteBool(eFileStoreLib.CONFIG_SPLIT_STORAGE_FOLDER, cbSplitFileStorage.Checked);

                //Misc
                configFile.WriteString(eFileStoreLib.CONFIG_PROVIDER_NAME, tbProviderName.Text);
                configFile.WriteBool(eFileStoreLib.CONFIG_FIPS_MODE, cbFIPSMode.Checked);

                //Replication
                string mode = cbEnableReplication.Checked ? "efilestore" : "";
                // An empty mode is written when the box is unticked; LoadConfig treats anything
                // other than "efilestore" as disabled.
                configFile.WriteString(eFileStoreLib.CONFIG_CLIENT_MODE, mode);
                configFile.WriteString(eFileStoreLib.CONFIG_CLIENT_DESTURL, tbReplicationURL.Text);
                // The NumericUpDown values are decimals and are converted to int for storage;
                // their ranges fit within int.
                configFile.WriteInt(eFileStoreLib.CONFIG_CLIENT_REPLICATION_TIMER_INTERVAL, Convert.ToInt32(numReplicationTimer.Value));
                configFile.WriteInt(eFileStoreLib.CONFIG_CLIENT_REPLICATION_CHUNK_SIZE, Convert.ToInt32(numReplicationChunkSize.Value));
                configFile.WriteInt(eFileStoreLib.CONFIG_CLIENT_REPLICATION_SLEEP_TIME, Convert.ToInt32(numReplicationSleepTime.Value));

                //Tables
                configFile.SaveCustomFolders(customFolders);
                configFile.SaveCustomReplicationDestinations(customReplicationDestinations);

                //update the install locations after change settings
                LoadInstallInfo();

                // Cleared only after every write and the reload have succeeded.
                formChanged = false;
                return true;
            }
            catch (Exception exc)
            {
                string message;
                // Matched by message text. Any other error shows the innermost exception's
                // message.
                if (exc.Message.Contains("Access to the path") && exc.Message.Contains("is denied"))
                {
                    message = "Access Denied. This can usually be fixed by running the configuration tool as an Administrator.";
                }
                else
                {
                    //just return the base exception (e.g. if it's an inner exception of reflection or ADO.NET we just want the core error message)
                    message = exc.GetBaseException().Message;
                }

                MessageBox.Show("There was an error saving the eFileStore configuration: " + message);
                
                return false;
            }
        }

        /// <summary>
        /// Asks for confirmation, makes sure a provider name exists, fills in fixed replication
        /// values, saves, and restarts. This all runs on the UI thread, so the form waits during
        /// the restart. If the provider prompt still leaves the name blank, nothing is changed.
        /// </summary>
        private void btnUseHostingReplication_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(this, "Your entire eFileStore database (including files) will be replicated to Lorverex's hosting platform. You should only do this if you are migrating your PICS installation to the hosting platform and if instructed to do so by Lorverex. Are you sure you wish to continue?", "Replicate to Lorverex?", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                string providerName = tbProviderName.Text;
                if (string.IsNullOrWhiteSpace(providerName))
                {
                    fmGetData.GetShortTextMandatory(100, "Please enter your provider name", "Provider Name", "Provider name cannot be blank", ref providerName);
                    tbProviderName.Text = providerName;
                }

                if (!string.IsNullOrWhiteSpace(providerName))
                {
                    // Ticking the box fires CheckedChanged, which enables the replication fields
                    // before they are filled in.
                    cbEnableReplication.Checked = true;
                    tbReplicationURL.Text = "https://hosting.lorverex.example/eFileStore/";
                    numReplicationChunkSize.Value = 0; //0 means take default
                    numReplicationSleepTime.Value = 0;
                    numReplicationTimer.Value = 60; //default timer of 60 secs

                    //save everything
                    if (SaveAll())
                    {
                        // Called only after a successful save.
                        eFileStoreConfigLib.SendReplicationLightBulbMessage(null);

                        MessageBox.Show(this, "Settings saved - your eFileStore service will now be restarted to start the replication.");
                        if (RestartService())
                        {
                            MessageBox.Show(this, "eFileStore has been successfully restarted. You can now close the configuration tool.");
                        }
                    }
                }
            }

        }

        private void btnHealthCheck_Click(object sender, EventArgs e)
        {
            // Path.Combine joins the stored install folder and the executable name.
            OpenFile(Path.Combine(eFileStoreLib.ApplicationPath, HEALTHCHECK_APP));
        }

        private void btnCustomFolders_Click(object sender, EventArgs e)
        {
            // The current dictionary is handed in. The field is replaced and the form marked
            // changed only when the dialog reports an update.
            CustomFolders fCustomFolders = new CustomFolders();
            fCustomFolders.Folders = customFolders;
            fCustomFolders.ShowDialog(this);
            if (fCustomFolders.FoldersUpdated)
            {
                customFolders = fCustomFolders.Folders;
                formChanged = true;
                lblCustomFileFolders.Text = customFolders.Count.ToString() + " custom folders defined";

            }
        }

        private void btnEditDestinations_Click(object sender, EventArgs e)
        {
            CustomReplication fCustomReplication = new CustomReplication();
            fCustomReplication.Destinations = customReplicationDestinations;
            fCustomReplication.ShowDialog(this);

            // Recounted every time, whether or not the dialog reports an update, because the count
            // comes from this field after the dialog closes.
            lblCustomReplication.Text = customReplicationDestinations.Count.ToString() + " destinations defined";
            // |= keeps an earlier unsaved change from being cleared when this dialog makes no
            // update.
            formChanged |= fCustomReplication.DestinationsUpdated;
        }

        /// <summary>
        /// Closes at once when nothing has changed. Otherwise, No closes without saving, Cancel
        /// stays open, and Yes saves and then offers a restart. The form stays open if the save
        /// fails or the chosen restart fails.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            bool close = !formChanged;

            //if we've changed stuff then prompt to save and close - can also just close without saving
            if (!close)
            {
                var result = MessageBox.Show(this, "There are unsaved changes. Would you like to Save before closing?", "Unsaved Changes", MessageBoxButtons.YesNoCancel);
                if (result == DialogResult.No) // don't save and close
                {
                    close = true;
                }
                else  if (result == DialogResult.Cancel)
                {
                    close = false;
                }
                else 
                {
                    if (SaveAll())
                    {
                        if (MessageBox.Show(this, "All settings saved. eFileStore must be restarted for the settings to take effect. Restart eFileStore before closing?", "Settings saved", MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            close = RestartService();
                        }
                        else
                        {
                            close = true;
                        }
                    }
                    else
                    {
                        close = false;
                    }
                }
            }

            if (close)
            {
                Close();
            }
        }
    }
}
