namespace eFileStoreConfig
{
    partial class eFileStoreConfig
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(eFileStoreConfig));
            this.components = new System.ComponentModel.Container();
            this.timRefreshServiceStatus = new System.Windows.Forms.Timer(this.components);
            this.tcTabs = new System.Windows.Forms.TabControl();
            this.tpInstallInfo = new System.Windows.Forms.TabPage();
            this.btnOpenFileStorageFolder = new System.Windows.Forms.Button();
            this.lblFileStoragePath = new System.Windows.Forms.Label();
            this.lblFileStoreFolderLabel = new System.Windows.Forms.Label();
            this.lblDatabaseType = new System.Windows.Forms.Label();
            this.lblDBTypeLabel = new System.Windows.Forms.Label();
            this.btnOpenDataPath = new System.Windows.Forms.Button();
            this.lblDataPath = new System.Windows.Forms.Label();
            this.lblDataLocationLabel = new System.Windows.Forms.Label();
            this.btnOpenLog = new System.Windows.Forms.Button();
            this.lblLogPath = new System.Windows.Forms.Label();
            this.lblLogFileLabel = new System.Windows.Forms.Label();
            this.btnOpenInstallDir = new System.Windows.Forms.Button();
            this.lblInstallPath = new System.Windows.Forms.Label();
            this.lblInstallLocationLabel = new System.Windows.Forms.Label();
            this.tpConfig = new System.Windows.Forms.TabPage();
            this.pnlConfig = new System.Windows.Forms.Panel();
            this.gbMiscSettings = new System.Windows.Forms.GroupBox();
            this.cbFIPSMode = new System.Windows.Forms.CheckBox();
            this.lblFIPSMode = new System.Windows.Forms.Label();
            this.tbProviderName = new System.Windows.Forms.TextBox();
            this.lblProviderName = new System.Windows.Forms.Label();
            this.gbFileStorage = new System.Windows.Forms.GroupBox();
            this.lblCustomFileFolders = new System.Windows.Forms.Label();
            this.lblCustomFileFoldersLabel = new System.Windows.Forms.Label();
            this.btnCustomFolders = new System.Windows.Forms.Button();
            this.cbSplitFileStorage = new System.Windows.Forms.CheckBox();
            this.lblSplitFileStoreFolder = new System.Windows.Forms.Label();
            this.btnFileStoreFolder = new System.Windows.Forms.Button();
            this.tbFileStoreFolder = new System.Windows.Forms.TextBox();
            this.lblFileStoreFolder = new System.Windows.Forms.Label();
            this.gbDataSettings = new System.Windows.Forms.GroupBox();
            this.tbSQLServerPassword = new System.Windows.Forms.TextBox();
            this.lblSQLServerPassword = new System.Windows.Forms.Label();
            this.tbSQLServerUsername = new System.Windows.Forms.TextBox();
            this.lblSQLServerUser = new System.Windows.Forms.Label();
            this.tbSQLDatabaseName = new System.Windows.Forms.TextBox();
            this.lblSQLDatabase = new System.Windows.Forms.Label();
            this.tbSQLServer = new System.Windows.Forms.TextBox();
            this.lblSQLServer = new System.Windows.Forms.Label();
            this.btnDataDict = new System.Windows.Forms.Button();
            this.tbDataDict = new System.Windows.Forms.TextBox();
            this.lblDataDictionary = new System.Windows.Forms.Label();
            this.cmbDatabaseType = new System.Windows.Forms.ComboBox();
            this.lblDBType = new System.Windows.Forms.Label();
            this.tpReplication = new System.Windows.Forms.TabPage();
            this.btnEditDestinations = new System.Windows.Forms.Button();
            this.lblCustomReplication = new System.Windows.Forms.Label();
            this.lblCustomReplicationLabel = new System.Windows.Forms.Label();
            this.btnUseHostingReplication = new System.Windows.Forms.Button();
            this.numReplicationChunkSize = new System.Windows.Forms.NumericUpDown();
            this.lblReplicationChunkSizeLabel = new System.Windows.Forms.Label();
            this.numReplicationSleepTime = new System.Windows.Forms.NumericUpDown();
            this.lblReplicationSleepTimeLabel = new System.Windows.Forms.Label();
            this.numReplicationTimer = new System.Windows.Forms.NumericUpDown();
            this.lblReplicationTimerLabel = new System.Windows.Forms.Label();
            this.tbReplicationURL = new System.Windows.Forms.TextBox();
            this.lblEnableReplicationLabel = new System.Windows.Forms.Label();
            this.lblReplicationURLLabel = new System.Windows.Forms.Label();
            this.cbEnableReplication = new System.Windows.Forms.CheckBox();
            this.lblReplicationDescription = new System.Windows.Forms.Label();
            this.tpFileData = new System.Windows.Forms.TabPage();
            this.pnlReplicationData = new System.Windows.Forms.Panel();
            this.btnHealthCheck = new System.Windows.Forms.Button();
            this.lblHealthCheck = new System.Windows.Forms.Label();
            this.lblReplicationTimeRemaining = new System.Windows.Forms.Label();
            this.progReplication = new System.Windows.Forms.ProgressBar();
            this.lblReplicationProgress = new System.Windows.Forms.Label();
            this.btnRefreshData = new System.Windows.Forms.Button();
            this.lblReplicatedSize = new System.Windows.Forms.Label();
            this.lblTotalFileSize = new System.Windows.Forms.Label();
            this.lblReplicatedFiles = new System.Windows.Forms.Label();
            this.lblReplicatedFilesLabel = new System.Windows.Forms.Label();
            this.lblTotalFiles = new System.Windows.Forms.Label();
            this.lblTotalFilesLabel = new System.Windows.Forms.Label();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.btnSaveAll = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.timRefreshData = new System.Windows.Forms.Timer(this.components);
            this.gbEFSStatus = new System.Windows.Forms.GroupBox();
            this.btnStart = new System.Windows.Forms.Button();
            this.btnStop = new System.Windows.Forms.Button();
            this.lblClientStatus = new System.Windows.Forms.Label();
            this.lblClientServiceStatusLabel = new System.Windows.Forms.Label();
            this.lblServerStatus = new System.Windows.Forms.Label();
            this.lblServerServiceStatusLabel = new System.Windows.Forms.Label();
            this.tcTabs.SuspendLayout();
            this.tpInstallInfo.SuspendLayout();
            this.tpConfig.SuspendLayout();
            this.pnlConfig.SuspendLayout();
            this.gbMiscSettings.SuspendLayout();
            this.gbFileStorage.SuspendLayout();
            this.gbDataSettings.SuspendLayout();
            this.tpReplication.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numReplicationChunkSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numReplicationSleepTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numReplicationTimer)).BeginInit();
            this.tpFileData.SuspendLayout();
            this.pnlReplicationData.SuspendLayout();
            this.pnlBottom.SuspendLayout();
            this.gbEFSStatus.SuspendLayout();
            this.SuspendLayout();
            // 
            // timRefreshServiceStatus
            // 
            this.timRefreshServiceStatus.Interval = 1000;
            this.timRefreshServiceStatus.Tick += new System.EventHandler(this.timRefreshServiceStatus_Tick);
            // 
            // tcTabs
            // 
            this.tcTabs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tcTabs.Controls.Add(this.tpInstallInfo);
            this.tcTabs.Controls.Add(this.tpConfig);
            this.tcTabs.Controls.Add(this.tpReplication);
            this.tcTabs.Controls.Add(this.tpFileData);
            this.tcTabs.Location = new System.Drawing.Point(3, 89);
            this.tcTabs.Name = "tcTabs";
            this.tcTabs.SelectedIndex = 0;
            this.tcTabs.Size = new System.Drawing.Size(475, 425);
            this.tcTabs.TabIndex = 9;
            // 
            // tpInstallInfo
            // 
            this.tpInstallInfo.BackColor = System.Drawing.Color.White;
            this.tpInstallInfo.Controls.Add(this.btnOpenFileStorageFolder);
            this.tpInstallInfo.Controls.Add(this.lblFileStoragePath);
            this.tpInstallInfo.Controls.Add(this.lblFileStoreFolderLabel);
            this.tpInstallInfo.Controls.Add(this.lblDatabaseType);
            this.tpInstallInfo.Controls.Add(this.lblDBTypeLabel);
            this.tpInstallInfo.Controls.Add(this.btnOpenDataPath);
            this.tpInstallInfo.Controls.Add(this.lblDataPath);
            this.tpInstallInfo.Controls.Add(this.lblDataLocationLabel);
            this.tpInstallInfo.Controls.Add(this.btnOpenLog);
            this.tpInstallInfo.Controls.Add(this.lblLogPath);
            this.tpInstallInfo.Controls.Add(this.lblLogFileLabel);
            this.tpInstallInfo.Controls.Add(this.btnOpenInstallDir);
            this.tpInstallInfo.Controls.Add(this.lblInstallPath);
            this.tpInstallInfo.Controls.Add(this.lblInstallLocationLabel);
            this.tpInstallInfo.Location = new System.Drawing.Point(4, 22);
            this.tpInstallInfo.Name = "tpInstallInfo";
            this.tpInstallInfo.Padding = new System.Windows.Forms.Padding(3);
            this.tpInstallInfo.Size = new System.Drawing.Size(467, 399);
            this.tpInstallInfo.TabIndex = 0;
            this.tpInstallInfo.Text = "Install Info";
            // 
            // btnOpenFileStorageFolder
            // 
            this.btnOpenFileStorageFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOpenFileStorageFolder.Location = new System.Drawing.Point(432, 98);
            this.btnOpenFileStorageFolder.Name = "btnOpenFileStorageFolder";
            this.btnOpenFileStorageFolder.Size = new System.Drawing.Size(29, 23);
            this.btnOpenFileStorageFolder.TabIndex = 38;
            this.btnOpenFileStorageFolder.Text = "...";
            this.btnOpenFileStorageFolder.UseVisualStyleBackColor = true;
            this.btnOpenFileStorageFolder.Click += new System.EventHandler(this.btnOpenFileStorageFolder_Click);
            // 
            // lblFileStoragePath
            // 
            this.lblFileStoragePath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblFileStoragePath.AutoEllipsis = true;
            this.lblFileStoragePath.Location = new System.Drawing.Point(132, 103);
            this.lblFileStoragePath.Name = "lblFileStoragePath";
            this.lblFileStoragePath.Size = new System.Drawing.Size(294, 13);
            this.lblFileStoragePath.TabIndex = 37;
            this.lblFileStoragePath.Text = "<path>";
            // 
            // lblFileStoreFolderLabel
            // 
            this.lblFileStoreFolderLabel.AutoSize = true;
            this.lblFileStoreFolderLabel.Location = new System.Drawing.Point(13, 103);
            this.lblFileStoreFolderLabel.Name = "lblFileStoreFolderLabel";
            this.lblFileStoreFolderLabel.Size = new System.Drawing.Size(93, 13);
            this.lblFileStoreFolderLabel.TabIndex = 36;
            this.lblFileStoreFolderLabel.Text = "File storage folder:";
            // 
            // lblDatabaseType
            // 
            this.lblDatabaseType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDatabaseType.AutoEllipsis = true;
            this.lblDatabaseType.Location = new System.Drawing.Point(132, 58);
            this.lblDatabaseType.Name = "lblDatabaseType";
            this.lblDatabaseType.Size = new System.Drawing.Size(294, 13);
            this.lblDatabaseType.TabIndex = 35;
            this.lblDatabaseType.Text = "<type>";
            // 
            // lblDBTypeLabel
            // 
            this.lblDBTypeLabel.AutoSize = true;
            this.lblDBTypeLabel.Location = new System.Drawing.Point(13, 58);
            this.lblDBTypeLabel.Name = "lblDBTypeLabel";
            this.lblDBTypeLabel.Size = new System.Drawing.Size(79, 13);
            this.lblDBTypeLabel.TabIndex = 34;
            this.lblDBTypeLabel.Text = "Database type:";
            // 
            // btnOpenDataPath
            // 
            this.btnOpenDataPath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOpenDataPath.Location = new System.Drawing.Point(432, 75);
            this.btnOpenDataPath.Name = "btnOpenDataPath";
            this.btnOpenDataPath.Size = new System.Drawing.Size(29, 23);
            this.btnOpenDataPath.TabIndex = 33;
            this.btnOpenDataPath.Text = "...";
            this.btnOpenDataPath.UseVisualStyleBackColor = true;
            this.btnOpenDataPath.Click += new System.EventHandler(this.btnOpenDataPath_Click);
            // 
            // lblDataPath
            // 
            this.lblDataPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDataPath.AutoEllipsis = true;
            this.lblDataPath.Location = new System.Drawing.Point(132, 80);
            this.lblDataPath.Name = "lblDataPath";
            this.lblDataPath.Size = new System.Drawing.Size(294, 13);
            this.lblDataPath.TabIndex = 32;
            this.lblDataPath.Text = "<path>";
            // 
            // lblDataLocationLabel
            // 
            this.lblDataLocationLabel.AutoSize = true;
            this.lblDataLocationLabel.Location = new System.Drawing.Point(13, 80);
            this.lblDataLocationLabel.Name = "lblDataLocationLabel";
            this.lblDataLocationLabel.Size = new System.Drawing.Size(73, 13);
            this.lblDataLocationLabel.TabIndex = 31;
            this.lblDataLocationLabel.Text = "Data location:";
            // 
            // btnOpenLog
            // 
            this.btnOpenLog.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOpenLog.Location = new System.Drawing.Point(432, 31);
            this.btnOpenLog.Name = "btnOpenLog";
            this.btnOpenLog.Size = new System.Drawing.Size(29, 23);
            this.btnOpenLog.TabIndex = 30;
            this.btnOpenLog.Text = "...";
            this.btnOpenLog.UseVisualStyleBackColor = true;
            this.btnOpenLog.Click += new System.EventHandler(this.btnOpenLog_Click);
            // 
            // lblLogPath
            // 
            this.lblLogPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblLogPath.AutoEllipsis = true;
            this.lblLogPath.Location = new System.Drawing.Point(132, 36);
            this.lblLogPath.Name = "lblLogPath";
            this.lblLogPath.Size = new System.Drawing.Size(294, 13);
            this.lblLogPath.TabIndex = 29;
            this.lblLogPath.Text = "<path>";
            // 
            // lblLogFileLabel
            // 
            this.lblLogFileLabel.AutoSize = true;
            this.lblLogFileLabel.Location = new System.Drawing.Point(13, 36);
            this.lblLogFileLabel.Name = "lblLogFileLabel";
            this.lblLogFileLabel.Size = new System.Drawing.Size(44, 13);
            this.lblLogFileLabel.TabIndex = 28;
            this.lblLogFileLabel.Text = "Log file:";
            // 
            // btnOpenInstallDir
            // 
            this.btnOpenInstallDir.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOpenInstallDir.Location = new System.Drawing.Point(432, 9);
            this.btnOpenInstallDir.Name = "btnOpenInstallDir";
            this.btnOpenInstallDir.Size = new System.Drawing.Size(29, 23);
            this.btnOpenInstallDir.TabIndex = 27;
            this.btnOpenInstallDir.Text = "...";
            this.btnOpenInstallDir.UseVisualStyleBackColor = true;
            this.btnOpenInstallDir.Click += new System.EventHandler(this.btnOpenInstallDir_Click);
            // 
            // lblInstallPath
            // 
            this.lblInstallPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblInstallPath.AutoEllipsis = true;
            this.lblInstallPath.Location = new System.Drawing.Point(132, 14);
            this.lblInstallPath.Name = "lblInstallPath";
            this.lblInstallPath.Size = new System.Drawing.Size(294, 13);
            this.lblInstallPath.TabIndex = 26;
            this.lblInstallPath.Text = "<path>";
            // 
            // lblInstallLocationLabel
            // 
            this.lblInstallLocationLabel.AutoSize = true;
            this.lblInstallLocationLabel.Location = new System.Drawing.Point(13, 14);
            this.lblInstallLocationLabel.Name = "lblInstallLocationLabel";
            this.lblInstallLocationLabel.Size = new System.Drawing.Size(100, 13);
            this.lblInstallLocationLabel.TabIndex = 25;
            this.lblInstallLocationLabel.Text = "Installation location:";
            // 
            // tpConfig
            // 
            this.tpConfig.BackColor = System.Drawing.Color.Transparent;
            this.tpConfig.Controls.Add(this.pnlConfig);
            this.tpConfig.Location = new System.Drawing.Point(4, 22);
            this.tpConfig.Name = "tpConfig";
            this.tpConfig.Padding = new System.Windows.Forms.Padding(3);
            this.tpConfig.Size = new System.Drawing.Size(467, 399);
            this.tpConfig.TabIndex = 1;
            this.tpConfig.Text = "Configuration";
            // 
            // pnlConfig
            // 
            this.pnlConfig.AutoScroll = true;
            this.pnlConfig.BackColor = System.Drawing.Color.Transparent;
            this.pnlConfig.Controls.Add(this.gbMiscSettings);
            this.pnlConfig.Controls.Add(this.gbFileStorage);
            this.pnlConfig.Controls.Add(this.gbDataSettings);
            this.pnlConfig.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlConfig.Location = new System.Drawing.Point(3, 3);
            this.pnlConfig.Name = "pnlConfig";
            this.pnlConfig.Size = new System.Drawing.Size(461, 393);
            this.pnlConfig.TabIndex = 1;
            // 
            // gbMiscSettings
            // 
            this.gbMiscSettings.BackColor = System.Drawing.Color.White;
            this.gbMiscSettings.Controls.Add(this.cbFIPSMode);
            this.gbMiscSettings.Controls.Add(this.lblFIPSMode);
            this.gbMiscSettings.Controls.Add(this.tbProviderName);
            this.gbMiscSettings.Controls.Add(this.lblProviderName);
            this.gbMiscSettings.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbMiscSettings.Location = new System.Drawing.Point(0, 272);
            this.gbMiscSettings.Name = "gbMiscSettings";
            this.gbMiscSettings.Size = new System.Drawing.Size(461, 73);
            this.gbMiscSettings.TabIndex = 2;
            this.gbMiscSettings.TabStop = false;
            this.gbMiscSettings.Text = "Misc. Settings";
            // 
            // cbFIPSMode
            // 
            this.cbFIPSMode.AutoSize = true;
            this.cbFIPSMode.Location = new System.Drawing.Point(156, 45);
            this.cbFIPSMode.Name = "cbFIPSMode";
            this.cbFIPSMode.Size = new System.Drawing.Size(15, 14);
            this.cbFIPSMode.TabIndex = 17;
            this.cbFIPSMode.UseVisualStyleBackColor = true;
            // 
            // lblFIPSMode
            // 
            this.lblFIPSMode.AutoSize = true;
            this.lblFIPSMode.Location = new System.Drawing.Point(7, 46);
            this.lblFIPSMode.Name = "lblFIPSMode";
            this.lblFIPSMode.Size = new System.Drawing.Size(63, 13);
            this.lblFIPSMode.TabIndex = 16;
            this.lblFIPSMode.Text = "FIPS Mode:";
            // 
            // tbProviderName
            // 
            this.tbProviderName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbProviderName.Location = new System.Drawing.Point(156, 19);
            this.tbProviderName.Name = "tbProviderName";
            this.tbProviderName.Size = new System.Drawing.Size(302, 20);
            this.tbProviderName.TabIndex = 14;
            // 
            // lblProviderName
            // 
            this.lblProviderName.AutoSize = true;
            this.lblProviderName.Location = new System.Drawing.Point(7, 22);
            this.lblProviderName.Name = "lblProviderName";
            this.lblProviderName.Size = new System.Drawing.Size(78, 13);
            this.lblProviderName.TabIndex = 13;
            this.lblProviderName.Text = "Provider name:";
            // 
            // gbFileStorage
            // 
            this.gbFileStorage.BackColor = System.Drawing.Color.White;
            this.gbFileStorage.Controls.Add(this.lblCustomFileFolders);
            this.gbFileStorage.Controls.Add(this.lblCustomFileFoldersLabel);
            this.gbFileStorage.Controls.Add(this.btnCustomFolders);
            this.gbFileStorage.Controls.Add(this.cbSplitFileStorage);
            this.gbFileStorage.Controls.Add(this.lblSplitFileStoreFolder);
            this.gbFileStorage.Controls.Add(this.btnFileStoreFolder);
            this.gbFileStorage.Controls.Add(this.tbFileStoreFolder);
            this.gbFileStorage.Controls.Add(this.lblFileStoreFolder);
            this.gbFileStorage.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbFileStorage.Location = new System.Drawing.Point(0, 177);
            this.gbFileStorage.Name = "gbFileStorage";
            this.gbFileStorage.Size = new System.Drawing.Size(461, 95);
            this.gbFileStorage.TabIndex = 1;
            this.gbFileStorage.TabStop = false;
            this.gbFileStorage.Text = "File Storage";
            // 
            // lblCustomFileFolders
            // 
            this.lblCustomFileFolders.AutoSize = true;
            this.lblCustomFileFolders.Location = new System.Drawing.Point(153, 71);
            this.lblCustomFileFolders.Name = "lblCustomFileFolders";
            this.lblCustomFileFolders.Size = new System.Drawing.Size(62, 13);
            this.lblCustomFileFolders.TabIndex = 20;
            this.lblCustomFileFolders.Text = "<foldertext>";
            // 
            // lblCustomFileFoldersLabel
            // 
            this.lblCustomFileFoldersLabel.AutoSize = true;
            this.lblCustomFileFoldersLabel.Location = new System.Drawing.Point(7, 71);
            this.lblCustomFileFoldersLabel.Name = "lblCustomFileFoldersLabel";
            this.lblCustomFileFoldersLabel.Size = new System.Drawing.Size(117, 13);
            this.lblCustomFileFoldersLabel.TabIndex = 19;
            this.lblCustomFileFoldersLabel.Text = "Custom storage folders:";
            // 
            // btnCustomFolders
            // 
            this.btnCustomFolders.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCustomFolders.Location = new System.Drawing.Point(383, 66);
            this.btnCustomFolders.Name = "btnCustomFolders";
            this.btnCustomFolders.Size = new System.Drawing.Size(75, 23);
            this.btnCustomFolders.TabIndex = 18;
            this.btnCustomFolders.Text = "Edit Folders";
            this.btnCustomFolders.UseVisualStyleBackColor = true;
            this.btnCustomFolders.Click += new System.EventHandler(this.btnCustomFolders_Click);
            // 
            // cbSplitFileStorage
            // 
            this.cbSplitFileStorage.AutoSize = true;
            this.cbSplitFileStorage.Location = new System.Drawing.Point(156, 46);
            this.cbSplitFileStorage.Name = "cbSplitFileStorage";
            this.cbSplitFileStorage.Size = new System.Drawing.Size(15, 14);
            this.cbSplitFileStorage.TabIndex = 17;
            this.cbSplitFileStorage.UseVisualStyleBackColor = true;
            // 
            // lblSplitFileStoreFolder
            // 
            this.lblSplitFileStoreFolder.AutoSize = true;
            this.lblSplitFileStoreFolder.Location = new System.Drawing.Point(7, 46);
            this.lblSplitFileStoreFolder.Name = "lblSplitFileStoreFolder";
            this.lblSplitFileStoreFolder.Size = new System.Drawing.Size(113, 13);
            this.lblSplitFileStoreFolder.TabIndex = 16;
            this.lblSplitFileStoreFolder.Text = "Split file storage folder:";
            // 
            // btnFileStoreFolder
            // 
            this.btnFileStoreFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFileStoreFolder.Location = new System.Drawing.Point(430, 19);
            this.btnFileStoreFolder.Name = "btnFileStoreFolder";
            this.btnFileStoreFolder.Size = new System.Drawing.Size(28, 20);
            this.btnFileStoreFolder.TabIndex = 15;
            this.btnFileStoreFolder.Text = "...";
            this.btnFileStoreFolder.UseVisualStyleBackColor = true;
            this.btnFileStoreFolder.Click += new System.EventHandler(this.btnFileStoreFolder_Click);
            // 
            // tbFileStoreFolder
            // 
            this.tbFileStoreFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbFileStoreFolder.Location = new System.Drawing.Point(156, 19);
            this.tbFileStoreFolder.Name = "tbFileStoreFolder";
            this.tbFileStoreFolder.Size = new System.Drawing.Size(268, 20);
            this.tbFileStoreFolder.TabIndex = 14;
            // 
            // lblFileStoreFolder
            // 
            this.lblFileStoreFolder.AutoSize = true;
            this.lblFileStoreFolder.Location = new System.Drawing.Point(7, 22);
            this.lblFileStoreFolder.Name = "lblFileStoreFolder";
            this.lblFileStoreFolder.Size = new System.Drawing.Size(81, 13);
            this.lblFileStoreFolder.TabIndex = 13;
            this.lblFileStoreFolder.Text = "File store folder:";
            // 
            // gbDataSettings
            // 
            this.gbDataSettings.BackColor = System.Drawing.Color.White;
            this.gbDataSettings.Controls.Add(this.tbSQLServerPassword);
            this.gbDataSettings.Controls.Add(this.lblSQLServerPassword);
            this.gbDataSettings.Controls.Add(this.tbSQLServerUsername);
            this.gbDataSettings.Controls.Add(this.lblSQLServerUser);
            this.gbDataSettings.Controls.Add(this.tbSQLDatabaseName);
            this.gbDataSettings.Controls.Add(this.lblSQLDatabase);
            this.gbDataSettings.Controls.Add(this.tbSQLServer);
            this.gbDataSettings.Controls.Add(this.lblSQLServer);
            this.gbDataSettings.Controls.Add(this.btnDataDict);
            this.gbDataSettings.Controls.Add(this.tbDataDict);
            this.gbDataSettings.Controls.Add(this.lblDataDictionary);
            this.gbDataSettings.Controls.Add(this.cmbDatabaseType);
            this.gbDataSettings.Controls.Add(this.lblDBType);
            this.gbDataSettings.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbDataSettings.Location = new System.Drawing.Point(0, 0);
            this.gbDataSettings.Name = "gbDataSettings";
            this.gbDataSettings.Size = new System.Drawing.Size(461, 177);
            this.gbDataSettings.TabIndex = 0;
            this.gbDataSettings.TabStop = false;
            this.gbDataSettings.Text = "eFileStore Database";
            // 
            // tbSQLServerPassword
            // 
            this.tbSQLServerPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSQLServerPassword.Location = new System.Drawing.Point(156, 148);
            this.tbSQLServerPassword.Name = "tbSQLServerPassword";
            this.tbSQLServerPassword.Size = new System.Drawing.Size(302, 20);
            this.tbSQLServerPassword.TabIndex = 12;
            this.tbSQLServerPassword.UseSystemPasswordChar = true;
            // 
            // lblSQLServerPassword
            // 
            this.lblSQLServerPassword.AutoSize = true;
            this.lblSQLServerPassword.Location = new System.Drawing.Point(7, 151);
            this.lblSQLServerPassword.Name = "lblSQLServerPassword";
            this.lblSQLServerPassword.Size = new System.Drawing.Size(113, 13);
            this.lblSQLServerPassword.TabIndex = 11;
            this.lblSQLServerPassword.Text = "SQL Server password:";
            // 
            // tbSQLServerUsername
            // 
            this.tbSQLServerUsername.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSQLServerUsername.Location = new System.Drawing.Point(156, 122);
            this.tbSQLServerUsername.Name = "tbSQLServerUsername";
            this.tbSQLServerUsername.Size = new System.Drawing.Size(302, 20);
            this.tbSQLServerUsername.TabIndex = 10;
            // 
            // lblSQLServerUser
            // 
            this.lblSQLServerUser.AutoSize = true;
            this.lblSQLServerUser.Location = new System.Drawing.Point(7, 125);
            this.lblSQLServerUser.Name = "lblSQLServerUser";
            this.lblSQLServerUser.Size = new System.Drawing.Size(114, 13);
            this.lblSQLServerUser.TabIndex = 9;
            this.lblSQLServerUser.Text = "SQL Server username:";
            // 
            // tbSQLDatabaseName
            // 
            this.tbSQLDatabaseName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSQLDatabaseName.Location = new System.Drawing.Point(156, 96);
            this.tbSQLDatabaseName.Name = "tbSQLDatabaseName";
            this.tbSQLDatabaseName.Size = new System.Drawing.Size(302, 20);
            this.tbSQLDatabaseName.TabIndex = 8;
            // 
            // lblSQLDatabase
            // 
            this.lblSQLDatabase.AutoSize = true;
            this.lblSQLDatabase.Location = new System.Drawing.Point(7, 99);
            this.lblSQLDatabase.Name = "lblSQLDatabase";
            this.lblSQLDatabase.Size = new System.Drawing.Size(109, 13);
            this.lblSQLDatabase.TabIndex = 7;
            this.lblSQLDatabase.Text = "SQL Database name:";
            // 
            // tbSQLServer
            // 
            this.tbSQLServer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSQLServer.Location = new System.Drawing.Point(156, 70);
            this.tbSQLServer.Name = "tbSQLServer";
            this.tbSQLServer.Size = new System.Drawing.Size(302, 20);
            this.tbSQLServer.TabIndex = 6;
            // 
            // lblSQLServer
            // 
            this.lblSQLServer.AutoSize = true;
            this.lblSQLServer.Location = new System.Drawing.Point(7, 73);
            this.lblSQLServer.Name = "lblSQLServer";
            this.lblSQLServer.Size = new System.Drawing.Size(148, 13);
            this.lblSQLServer.TabIndex = 5;
            this.lblSQLServer.Text = "SQL Server (server\\instance):";
            // 
            // btnDataDict
            // 
            this.btnDataDict.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDataDict.Location = new System.Drawing.Point(430, 44);
            this.btnDataDict.Name = "btnDataDict";
            this.btnDataDict.Size = new System.Drawing.Size(28, 20);
            this.btnDataDict.TabIndex = 4;
            this.btnDataDict.Text = "...";
            this.btnDataDict.UseVisualStyleBackColor = true;
            this.btnDataDict.Click += new System.EventHandler(this.btnDataDict_Click);
            // 
            // tbDataDict
            // 
            this.tbDataDict.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbDataDict.Location = new System.Drawing.Point(156, 44);
            this.tbDataDict.Name = "tbDataDict";
            this.tbDataDict.Size = new System.Drawing.Size(268, 20);
            this.tbDataDict.TabIndex = 3;
            // 
            // lblDataDictionary
            // 
            this.lblDataDictionary.AutoSize = true;
            this.lblDataDictionary.Location = new System.Drawing.Point(7, 47);
            this.lblDataDictionary.Name = "lblDataDictionary";
            this.lblDataDictionary.Size = new System.Drawing.Size(81, 13);
            this.lblDataDictionary.TabIndex = 2;
            this.lblDataDictionary.Text = "Data dictionary:";
            // 
            // cmbDatabaseType
            // 
            this.cmbDatabaseType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbDatabaseType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDatabaseType.FormattingEnabled = true;
            this.cmbDatabaseType.Location = new System.Drawing.Point(156, 17);
            this.cmbDatabaseType.Name = "cmbDatabaseType";
            this.cmbDatabaseType.Size = new System.Drawing.Size(302, 21);
            this.cmbDatabaseType.TabIndex = 1;
            this.cmbDatabaseType.SelectedValueChanged += new System.EventHandler(this.cmbDatabaseType_SelectedValueChanged);
            // 
            // lblDBType
            // 
            this.lblDBType.AutoSize = true;
            this.lblDBType.Location = new System.Drawing.Point(7, 20);
            this.lblDBType.Name = "lblDBType";
            this.lblDBType.Size = new System.Drawing.Size(80, 13);
            this.lblDBType.TabIndex = 0;
            this.lblDBType.Text = "Database Type";
            // 
            // tpReplication
            // 
            this.tpReplication.AutoScroll = true;
            this.tpReplication.BackColor = System.Drawing.Color.White;
            this.tpReplication.Controls.Add(this.btnEditDestinations);
            this.tpReplication.Controls.Add(this.lblCustomReplication);
            this.tpReplication.Controls.Add(this.lblCustomReplicationLabel);
            this.tpReplication.Controls.Add(this.btnUseHostingReplication);
            this.tpReplication.Controls.Add(this.numReplicationChunkSize);
            this.tpReplication.Controls.Add(this.lblReplicationChunkSizeLabel);
            this.tpReplication.Controls.Add(this.numReplicationSleepTime);
            this.tpReplication.Controls.Add(this.lblReplicationSleepTimeLabel);
            this.tpReplication.Controls.Add(this.numReplicationTimer);
            this.tpReplication.Controls.Add(this.lblReplicationTimerLabel);
            this.tpReplication.Controls.Add(this.tbReplicationURL);
            this.tpReplication.Controls.Add(this.lblEnableReplicationLabel);
            this.tpReplication.Controls.Add(this.lblReplicationURLLabel);
            this.tpReplication.Controls.Add(this.cbEnableReplication);
            this.tpReplication.Controls.Add(this.lblReplicationDescription);
            this.tpReplication.Location = new System.Drawing.Point(4, 22);
            this.tpReplication.Name = "tpReplication";
            this.tpReplication.Padding = new System.Windows.Forms.Padding(3);
            this.tpReplication.Size = new System.Drawing.Size(467, 399);
            this.tpReplication.TabIndex = 2;
            this.tpReplication.Text = "Replication";
            // 
            // btnEditDestinations
            // 
            this.btnEditDestinations.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEditDestinations.Location = new System.Drawing.Point(366, 172);
            this.btnEditDestinations.Name = "btnEditDestinations";
            this.btnEditDestinations.Size = new System.Drawing.Size(95, 23);
            this.btnEditDestinations.TabIndex = 31;
            this.btnEditDestinations.Text = "Edit Destinations";
            this.btnEditDestinations.UseVisualStyleBackColor = true;
            this.btnEditDestinations.Click += new System.EventHandler(this.btnEditDestinations_Click);
            // 
            // lblCustomReplication
            // 
            this.lblCustomReplication.AutoSize = true;
            this.lblCustomReplication.Location = new System.Drawing.Point(192, 177);
            this.lblCustomReplication.Name = "lblCustomReplication";
            this.lblCustomReplication.Size = new System.Drawing.Size(84, 13);
            this.lblCustomReplication.TabIndex = 30;
            this.lblCustomReplication.Text = "<replicationtext>";
            // 
            // lblCustomReplicationLabel
            // 
            this.lblCustomReplicationLabel.AutoSize = true;
            this.lblCustomReplicationLabel.Location = new System.Drawing.Point(16, 177);
            this.lblCustomReplicationLabel.Name = "lblCustomReplicationLabel";
            this.lblCustomReplicationLabel.Size = new System.Drawing.Size(162, 13);
            this.lblCustomReplicationLabel.TabIndex = 29;
            this.lblCustomReplicationLabel.Text = "Custom Replication Destinations:";
            // 
            // btnUseHostingReplication
            // 
            this.btnUseHostingReplication.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUseHostingReplication.Location = new System.Drawing.Point(278, 370);
            this.btnUseHostingReplication.Name = "btnUseHostingReplication";
            this.btnUseHostingReplication.Size = new System.Drawing.Size(183, 23);
            this.btnUseHostingReplication.TabIndex = 28;
            this.btnUseHostingReplication.Text = "Replicate to Lorverex Hosting";
            this.btnUseHostingReplication.UseVisualStyleBackColor = true;
            this.btnUseHostingReplication.Click += new System.EventHandler(this.btnUseHostingReplication_Click);
            // 
            // numReplicationChunkSize
            // 
            this.numReplicationChunkSize.Location = new System.Drawing.Point(195, 148);
            this.numReplicationChunkSize.Maximum = new decimal(new int[] {
            1073741824,
            0,
            0,
            0});
            this.numReplicationChunkSize.Name = "numReplicationChunkSize";
            this.numReplicationChunkSize.Size = new System.Drawing.Size(120, 20);
            this.numReplicationChunkSize.TabIndex = 25;
            // 
            // lblReplicationChunkSizeLabel
            // 
            this.lblReplicationChunkSizeLabel.AutoSize = true;
            this.lblReplicationChunkSizeLabel.Location = new System.Drawing.Point(16, 150);
            this.lblReplicationChunkSizeLabel.Name = "lblReplicationChunkSizeLabel";
            this.lblReplicationChunkSizeLabel.Size = new System.Drawing.Size(85, 13);
            this.lblReplicationChunkSizeLabel.TabIndex = 24;
            this.lblReplicationChunkSizeLabel.Text = "Chunk size (KB):";
            // 
            // numReplicationSleepTime
            // 
            this.numReplicationSleepTime.Location = new System.Drawing.Point(195, 122);
            this.numReplicationSleepTime.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.numReplicationSleepTime.Name = "numReplicationSleepTime";
            this.numReplicationSleepTime.Size = new System.Drawing.Size(120, 20);
            this.numReplicationSleepTime.TabIndex = 23;
            // 
            // lblReplicationSleepTimeLabel
            // 
            this.lblReplicationSleepTimeLabel.AutoSize = true;
            this.lblReplicationSleepTimeLabel.Location = new System.Drawing.Point(16, 124);
            this.lblReplicationSleepTimeLabel.Name = "lblReplicationSleepTimeLabel";
            this.lblReplicationSleepTimeLabel.Size = new System.Drawing.Size(172, 13);
            this.lblReplicationSleepTimeLabel.TabIndex = 22;
            this.lblReplicationSleepTimeLabel.Text = "Sleep time between chunks (secs):";
            // 
            // numReplicationTimer
            // 
            this.numReplicationTimer.Location = new System.Drawing.Point(195, 96);
            this.numReplicationTimer.Maximum = new decimal(new int[] {
            3600,
            0,
            0,
            0});
            this.numReplicationTimer.Name = "numReplicationTimer";
            this.numReplicationTimer.Size = new System.Drawing.Size(120, 20);
            this.numReplicationTimer.TabIndex = 21;
            // 
            // lblReplicationTimerLabel
            // 
            this.lblReplicationTimerLabel.AutoSize = true;
            this.lblReplicationTimerLabel.Location = new System.Drawing.Point(16, 98);
            this.lblReplicationTimerLabel.Name = "lblReplicationTimerLabel";
            this.lblReplicationTimerLabel.Size = new System.Drawing.Size(156, 13);
            this.lblReplicationTimerLabel.TabIndex = 20;
            this.lblReplicationTimerLabel.Text = "Replication timer interval (secs):";
            // 
            // tbReplicationURL
            // 
            this.tbReplicationURL.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbReplicationURL.Location = new System.Drawing.Point(195, 70);
            this.tbReplicationURL.Name = "tbReplicationURL";
            this.tbReplicationURL.Size = new System.Drawing.Size(246, 20);
            this.tbReplicationURL.TabIndex = 5;
            // 
            // lblEnableReplicationLabel
            // 
            this.lblEnableReplicationLabel.AutoSize = true;
            this.lblEnableReplicationLabel.Location = new System.Drawing.Point(16, 50);
            this.lblEnableReplicationLabel.Name = "lblEnableReplicationLabel";
            this.lblEnableReplicationLabel.Size = new System.Drawing.Size(99, 13);
            this.lblEnableReplicationLabel.TabIndex = 4;
            this.lblEnableReplicationLabel.Text = "Enable Replication:";
            // 
            // lblReplicationURLLabel
            // 
            this.lblReplicationURLLabel.AutoSize = true;
            this.lblReplicationURLLabel.Location = new System.Drawing.Point(16, 73);
            this.lblReplicationURLLabel.Name = "lblReplicationURLLabel";
            this.lblReplicationURLLabel.Size = new System.Drawing.Size(120, 13);
            this.lblReplicationURLLabel.TabIndex = 3;
            this.lblReplicationURLLabel.Text = "Remote eFilestore URL:";
            // 
            // cbEnableReplication
            // 
            this.cbEnableReplication.AutoSize = true;
            this.cbEnableReplication.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbEnableReplication.Location = new System.Drawing.Point(195, 50);
            this.cbEnableReplication.Name = "cbEnableReplication";
            this.cbEnableReplication.Size = new System.Drawing.Size(15, 14);
            this.cbEnableReplication.TabIndex = 2;
            this.cbEnableReplication.UseVisualStyleBackColor = true;
            this.cbEnableReplication.CheckedChanged += new System.EventHandler(this.cbEnableReplication_CheckedChanged);
            // 
            // lblReplicationDescription
            // 
            this.lblReplicationDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblReplicationDescription.Location = new System.Drawing.Point(6, 15);
            this.lblReplicationDescription.Name = "lblReplicationDescription";
            this.lblReplicationDescription.Size = new System.Drawing.Size(455, 30);
            this.lblReplicationDescription.TabIndex = 0;
            this.lblReplicationDescription.Text = "On this tab you can change the settings for eFileStore replication. This will allow you to replicate your eFilestore files to another eFileStore install.";
            // 
            // tpFileData
            // 
            this.tpFileData.AutoScroll = true;
            this.tpFileData.BackColor = System.Drawing.Color.White;
            this.tpFileData.Controls.Add(this.pnlReplicationData);
            this.tpFileData.Controls.Add(this.btnRefreshData);
            this.tpFileData.Controls.Add(this.lblReplicatedSize);
            this.tpFileData.Controls.Add(this.lblTotalFileSize);
            this.tpFileData.Controls.Add(this.lblReplicatedFiles);
            this.tpFileData.Controls.Add(this.lblReplicatedFilesLabel);
            this.tpFileData.Controls.Add(this.lblTotalFiles);
            this.tpFileData.Controls.Add(this.lblTotalFilesLabel);
            this.tpFileData.Location = new System.Drawing.Point(4, 22);
            this.tpFileData.Name = "tpFileData";
            this.tpFileData.Padding = new System.Windows.Forms.Padding(3);
            this.tpFileData.Size = new System.Drawing.Size(467, 399);
            this.tpFileData.TabIndex = 3;
            this.tpFileData.Text = "File Data";
            // 
            // pnlReplicationData
            // 
            this.pnlReplicationData.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlReplicationData.Controls.Add(this.btnHealthCheck);
            this.pnlReplicationData.Controls.Add(this.lblHealthCheck);
            this.pnlReplicationData.Controls.Add(this.lblReplicationTimeRemaining);
            this.pnlReplicationData.Controls.Add(this.progReplication);
            this.pnlReplicationData.Controls.Add(this.lblReplicationProgress);
            this.pnlReplicationData.Location = new System.Drawing.Point(0, 70);
            this.pnlReplicationData.Name = "pnlReplicationData";
            this.pnlReplicationData.Size = new System.Drawing.Size(467, 113);
            this.pnlReplicationData.TabIndex = 7;
            // 
            // btnHealthCheck
            // 
            this.btnHealthCheck.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnHealthCheck.Location = new System.Drawing.Point(323, 68);
            this.btnHealthCheck.Name = "btnHealthCheck";
            this.btnHealthCheck.Size = new System.Drawing.Size(112, 36);
            this.btnHealthCheck.TabIndex = 4;
            this.btnHealthCheck.Text = "Launch eFileStore Health Check app";
            this.btnHealthCheck.UseVisualStyleBackColor = true;
            this.btnHealthCheck.Click += new System.EventHandler(this.btnHealthCheck_Click);
            // 
            // lblHealthCheck
            // 
            this.lblHealthCheck.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblHealthCheck.Location = new System.Drawing.Point(18, 73);
            this.lblHealthCheck.Name = "lblHealthCheck";
            this.lblHealthCheck.Size = new System.Drawing.Size(299, 31);
            this.lblHealthCheck.TabIndex = 3;
            this.lblHealthCheck.Text = "If replication fails to complete, the eFileStore Health Check app can help identify possible problems.";
            // 
            // lblReplicationTimeRemaining
            // 
            this.lblReplicationTimeRemaining.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblReplicationTimeRemaining.Location = new System.Drawing.Point(184, 15);
            this.lblReplicationTimeRemaining.Name = "lblReplicationTimeRemaining";
            this.lblReplicationTimeRemaining.Size = new System.Drawing.Size(277, 13);
            this.lblReplicationTimeRemaining.TabIndex = 2;
            this.lblReplicationTimeRemaining.Text = "<time remaining>";
            this.lblReplicationTimeRemaining.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // progReplication
            // 
            this.progReplication.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progReplication.Location = new System.Drawing.Point(9, 31);
            this.progReplication.Name = "progReplication";
            this.progReplication.Size = new System.Drawing.Size(452, 23);
            this.progReplication.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progReplication.TabIndex = 1;
            // 
            // lblReplicationProgress
            // 
            this.lblReplicationProgress.AutoSize = true;
            this.lblReplicationProgress.Location = new System.Drawing.Point(6, 15);
            this.lblReplicationProgress.Name = "lblReplicationProgress";
            this.lblReplicationProgress.Size = new System.Drawing.Size(104, 13);
            this.lblReplicationProgress.TabIndex = 0;
            this.lblReplicationProgress.Text = "Replication Progress";
            // 
            // btnRefreshData
            // 
            this.btnRefreshData.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRefreshData.Location = new System.Drawing.Point(368, 12);
            this.btnRefreshData.Name = "btnRefreshData";
            this.btnRefreshData.Size = new System.Drawing.Size(93, 37);
            this.btnRefreshData.TabIndex = 6;
            this.btnRefreshData.Text = "Refresh";
            this.btnRefreshData.UseVisualStyleBackColor = true;
            this.btnRefreshData.Click += new System.EventHandler(this.btnRefreshData_Click);
            // 
            // lblReplicatedSize
            // 
            this.lblReplicatedSize.AutoSize = true;
            this.lblReplicatedSize.Location = new System.Drawing.Point(257, 36);
            this.lblReplicatedSize.Name = "lblReplicatedSize";
            this.lblReplicatedSize.Size = new System.Drawing.Size(60, 13);
            this.lblReplicatedSize.TabIndex = 5;
            this.lblReplicatedSize.Text = "<total size>";
            // 
            // lblTotalFileSize
            // 
            this.lblTotalFileSize.AutoSize = true;
            this.lblTotalFileSize.Location = new System.Drawing.Point(257, 12);
            this.lblTotalFileSize.Name = "lblTotalFileSize";
            this.lblTotalFileSize.Size = new System.Drawing.Size(60, 13);
            this.lblTotalFileSize.TabIndex = 4;
            this.lblTotalFileSize.Text = "<total size>";
            // 
            // lblReplicatedFiles
            // 
            this.lblReplicatedFiles.AutoSize = true;
            this.lblReplicatedFiles.Location = new System.Drawing.Point(191, 36);
            this.lblReplicatedFiles.Name = "lblReplicatedFiles";
            this.lblReplicatedFiles.Size = new System.Drawing.Size(60, 13);
            this.lblReplicatedFiles.TabIndex = 3;
            this.lblReplicatedFiles.Text = "<total files>";
            // 
            // lblReplicatedFilesLabel
            // 
            this.lblReplicatedFilesLabel.AutoSize = true;
            this.lblReplicatedFilesLabel.Location = new System.Drawing.Point(6, 36);
            this.lblReplicatedFilesLabel.Name = "lblReplicatedFilesLabel";
            this.lblReplicatedFilesLabel.Size = new System.Drawing.Size(79, 13);
            this.lblReplicatedFilesLabel.TabIndex = 2;
            this.lblReplicatedFilesLabel.Text = "Replicated files";
            // 
            // lblTotalFiles
            // 
            this.lblTotalFiles.AutoSize = true;
            this.lblTotalFiles.Location = new System.Drawing.Point(191, 12);
            this.lblTotalFiles.Name = "lblTotalFiles";
            this.lblTotalFiles.Size = new System.Drawing.Size(60, 13);
            this.lblTotalFiles.TabIndex = 1;
            this.lblTotalFiles.Text = "<total files>";
            // 
            // lblTotalFilesLabel
            // 
            this.lblTotalFilesLabel.AutoSize = true;
            this.lblTotalFilesLabel.Location = new System.Drawing.Point(6, 12);
            this.lblTotalFilesLabel.Name = "lblTotalFilesLabel";
            this.lblTotalFilesLabel.Size = new System.Drawing.Size(102, 13);
            this.lblTotalFilesLabel.TabIndex = 0;
            this.lblTotalFilesLabel.Text = "Total eFileStore files";
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.btnSaveAll);
            this.pnlBottom.Controls.Add(this.btnClose);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(3, 520);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(478, 38);
            this.pnlBottom.TabIndex = 10;
            // 
            // btnSaveAll
            // 
            this.btnSaveAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSaveAll.Location = new System.Drawing.Point(4, 8);
            this.btnSaveAll.Name = "btnSaveAll";
            this.btnSaveAll.Size = new System.Drawing.Size(101, 23);
            this.btnSaveAll.TabIndex = 1;
            this.btnSaveAll.Text = "Save all settings";
            this.btnSaveAll.UseVisualStyleBackColor = true;
            this.btnSaveAll.Click += new System.EventHandler(this.btnSaveAll_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(393, 8);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // timRefreshData
            // 
            this.timRefreshData.Interval = 10000;
            this.timRefreshData.Tick += new System.EventHandler(this.timRefreshData_Tick);
            // 
            // gbEFSStatus
            // 
            this.gbEFSStatus.Controls.Add(this.btnStart);
            this.gbEFSStatus.Controls.Add(this.btnStop);
            this.gbEFSStatus.Controls.Add(this.lblClientStatus);
            this.gbEFSStatus.Controls.Add(this.lblClientServiceStatusLabel);
            this.gbEFSStatus.Controls.Add(this.lblServerStatus);
            this.gbEFSStatus.Controls.Add(this.lblServerServiceStatusLabel);
            this.gbEFSStatus.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbEFSStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbEFSStatus.Location = new System.Drawing.Point(3, 3);
            this.gbEFSStatus.Name = "gbEFSStatus";
            this.gbEFSStatus.Size = new System.Drawing.Size(478, 80);
            this.gbEFSStatus.TabIndex = 11;
            this.gbEFSStatus.TabStop = false;
            this.gbEFSStatus.Text = "eFileStore Status";
            // 
            // btnStart
            // 
            this.btnStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnStart.Location = new System.Drawing.Point(397, 43);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(75, 23);
            this.btnStart.TabIndex = 12;
            this.btnStart.Text = "Start All";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // btnStop
            // 
            this.btnStop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnStop.Location = new System.Drawing.Point(397, 14);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(75, 23);
            this.btnStop.TabIndex = 11;
            this.btnStop.Text = "Stop All";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // lblClientStatus
            // 
            this.lblClientStatus.AutoSize = true;
            this.lblClientStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblClientStatus.Location = new System.Drawing.Point(254, 50);
            this.lblClientStatus.Name = "lblClientStatus";
            this.lblClientStatus.Size = new System.Drawing.Size(55, 13);
            this.lblClientStatus.TabIndex = 10;
            this.lblClientStatus.Text = "<status>";
            // 
            // lblClientServiceStatusLabel
            // 
            this.lblClientServiceStatusLabel.AutoSize = true;
            this.lblClientServiceStatusLabel.Location = new System.Drawing.Point(13, 50);
            this.lblClientServiceStatusLabel.Name = "lblClientServiceStatusLabel";
            this.lblClientServiceStatusLabel.Size = new System.Drawing.Size(210, 13);
            this.lblClientServiceStatusLabel.TabIndex = 9;
            this.lblClientServiceStatusLabel.Text = "eFileStore service status (replication client):";
            // 
            // lblServerStatus
            // 
            this.lblServerStatus.AutoSize = true;
            this.lblServerStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblServerStatus.Location = new System.Drawing.Point(254, 24);
            this.lblServerStatus.Name = "lblServerStatus";
            this.lblServerStatus.Size = new System.Drawing.Size(55, 13);
            this.lblServerStatus.TabIndex = 8;
            this.lblServerStatus.Text = "<status>";
            // 
            // lblServerServiceStatusLabel
            // 
            this.lblServerServiceStatusLabel.AutoSize = true;
            this.lblServerServiceStatusLabel.Location = new System.Drawing.Point(13, 24);
            this.lblServerServiceStatusLabel.Name = "lblServerServiceStatusLabel";
            this.lblServerServiceStatusLabel.Size = new System.Drawing.Size(163, 13);
            this.lblServerServiceStatusLabel.TabIndex = 7;
            this.lblServerServiceStatusLabel.Text = "eFileStore service status (server):";
            // 
            // eFileStoreConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(484, 561);
            this.Controls.Add(this.gbEFSStatus);
            this.Controls.Add(this.pnlBottom);
            this.Controls.Add(this.tcTabs);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(500, 600);
            this.Name = "eFileStoreConfig";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Text = "eFileStore Configuration";
            this.Load += new System.EventHandler(this.eFileStoreConfig_Load);
            this.tcTabs.ResumeLayout(false);
            this.tpInstallInfo.ResumeLayout(false);
            this.tpInstallInfo.PerformLayout();
            this.tpConfig.ResumeLayout(false);
            this.pnlConfig.ResumeLayout(false);
            this.gbMiscSettings.ResumeLayout(false);
            this.gbMiscSettings.PerformLayout();
            this.gbFileStorage.ResumeLayout(false);
            this.gbFileStorage.PerformLayout();
            this.gbDataSettings.ResumeLayout(false);
            this.gbDataSettings.PerformLayout();
            this.tpReplication.ResumeLayout(false);
            this.tpReplication.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numReplicationChunkSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numReplicationSleepTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numReplicationTimer)).EndInit();
            this.tpFileData.ResumeLayout(false);
            this.tpFileData.PerformLayout();
            this.pnlReplicationData.ResumeLayout(false);
            this.pnlReplicationData.PerformLayout();
            this.pnlBottom.ResumeLayout(false);
            this.gbEFSStatus.ResumeLayout(false);
            this.gbEFSStatus.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Timer timRefreshServiceStatus;
        private System.Windows.Forms.TabControl tcTabs;
        private System.Windows.Forms.TabPage tpInstallInfo;
        private System.Windows.Forms.TabPage tpConfig;
        private System.Windows.Forms.Panel pnlBottom;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Panel pnlConfig;
        private System.Windows.Forms.GroupBox gbDataSettings;
        private System.Windows.Forms.ComboBox cmbDatabaseType;
        private System.Windows.Forms.Label lblDBType;
        private System.Windows.Forms.Button btnDataDict;
        private System.Windows.Forms.TextBox tbDataDict;
        private System.Windows.Forms.Label lblDataDictionary;
        private System.Windows.Forms.TextBox tbSQLServerPassword;
        private System.Windows.Forms.Label lblSQLServerPassword;
        private System.Windows.Forms.TextBox tbSQLServerUsername;
        private System.Windows.Forms.Label lblSQLServerUser;
        private System.Windows.Forms.TextBox tbSQLDatabaseName;
        private System.Windows.Forms.Label lblSQLDatabase;
        private System.Windows.Forms.TextBox tbSQLServer;
        private System.Windows.Forms.Label lblSQLServer;
        private System.Windows.Forms.GroupBox gbFileStorage;
        private System.Windows.Forms.Button btnFileStoreFolder;
        private System.Windows.Forms.TextBox tbFileStoreFolder;
        private System.Windows.Forms.Label lblFileStoreFolder;
        private System.Windows.Forms.CheckBox cbSplitFileStorage;
        private System.Windows.Forms.Label lblSplitFileStoreFolder;
        private System.Windows.Forms.GroupBox gbMiscSettings;
        private System.Windows.Forms.CheckBox cbFIPSMode;
        private System.Windows.Forms.Label lblFIPSMode;
        private System.Windows.Forms.TextBox tbProviderName;
        private System.Windows.Forms.Label lblProviderName;
        private System.Windows.Forms.TabPage tpReplication;
        private System.Windows.Forms.NumericUpDown numReplicationChunkSize;
        private System.Windows.Forms.Label lblReplicationChunkSizeLabel;
        private System.Windows.Forms.NumericUpDown numReplicationSleepTime;
        private System.Windows.Forms.Label lblReplicationSleepTimeLabel;
        private System.Windows.Forms.NumericUpDown numReplicationTimer;
        private System.Windows.Forms.Label lblReplicationTimerLabel;
        private System.Windows.Forms.TextBox tbReplicationURL;
        private System.Windows.Forms.Label lblEnableReplicationLabel;
        private System.Windows.Forms.Label lblReplicationURLLabel;
        private System.Windows.Forms.CheckBox cbEnableReplication;
        private System.Windows.Forms.Label lblReplicationDescription;
        private System.Windows.Forms.Button btnSaveAll;
        private System.Windows.Forms.TabPage tpFileData;
        private System.Windows.Forms.Label lblTotalFilesLabel;
        private System.Windows.Forms.Button btnRefreshData;
        private System.Windows.Forms.Label lblReplicatedSize;
        private System.Windows.Forms.Label lblTotalFileSize;
        private System.Windows.Forms.Label lblReplicatedFiles;
        private System.Windows.Forms.Label lblReplicatedFilesLabel;
        private System.Windows.Forms.Label lblTotalFiles;
        private System.Windows.Forms.Timer timRefreshData;
        private System.Windows.Forms.Panel pnlReplicationData;
        private System.Windows.Forms.Label lblReplicationProgress;
        private System.Windows.Forms.ProgressBar progReplication;
        private System.Windows.Forms.Label lblReplicationTimeRemaining;
        private System.Windows.Forms.GroupBox gbEFSStatus;
        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.Label lblClientStatus;
        private System.Windows.Forms.Label lblClientServiceStatusLabel;
        private System.Windows.Forms.Label lblServerStatus;
        private System.Windows.Forms.Label lblServerServiceStatusLabel;
        private System.Windows.Forms.Button btnOpenFileStorageFolder;
        private System.Windows.Forms.Label lblFileStoragePath;
        private System.Windows.Forms.Label lblFileStoreFolderLabel;
        private System.Windows.Forms.Label lblDatabaseType;
        private System.Windows.Forms.Label lblDBTypeLabel;
        private System.Windows.Forms.Button btnOpenDataPath;
        private System.Windows.Forms.Label lblDataPath;
        private System.Windows.Forms.Label lblDataLocationLabel;
        private System.Windows.Forms.Button btnOpenLog;
        private System.Windows.Forms.Label lblLogPath;
        private System.Windows.Forms.Label lblLogFileLabel;
        private System.Windows.Forms.Button btnOpenInstallDir;
        private System.Windows.Forms.Label lblInstallPath;
        private System.Windows.Forms.Label lblInstallLocationLabel;
        private System.Windows.Forms.Button btnUseHostingReplication;
        private System.Windows.Forms.Button btnHealthCheck;
        private System.Windows.Forms.Label lblHealthCheck;
        private System.Windows.Forms.Label lblCustomFileFoldersLabel;
        private System.Windows.Forms.Button btnCustomFolders;
        private System.Windows.Forms.Label lblCustomFileFolders;
        private System.Windows.Forms.Label lblCustomReplication;
        private System.Windows.Forms.Label lblCustomReplicationLabel;
        private System.Windows.Forms.Button btnEditDestinations;
    }
}
