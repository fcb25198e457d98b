/*
 * Drives the config tool's window through ConfigTool and checks what it shows and what it writes.
 * The tests cover the install paths and service states, opening folders through an explorer.exe on
 * PATH, starting and stopping the server service, the file figures and replication progress,
 * saving and reloading every field, the prompt on closing with unsaved changes, and starting the
 * health check. Each test runs inside ConfigTool.Run, so every window lives on that one thread.
 * Each test opens an Install, or a Server that has one, before the tool, so the settings and data
 * the window reads are in place. Modal windows are answered by queued Answering actions, and their
 * texts collect in Shown.
 */
using System;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using System.Windows.Forms;
using eFileStoreLibrary;
using Xunit;

namespace eFileStore.Tests
{
    /// <summary>The config tool's window: install info, services, file data and settings.</summary>
    public class ConfigTests
    {
        /// <summary>
        /// Reads a stored setting and gives "" when it is not set, so a field that was never saved
        /// compares equal to the empty string.
        /// </summary>
        static string Setting(string name) { return eFileStoreLib.GetSetting(name, ""); }

        /// <summary>
        /// Inserts count records under new GUIDs, each a 100-byte f.txt in the same dataset. The
        /// first uploaded of them are then run through UpdateFileRecord with the same values.
        /// AddFiles(4, 0) gives 4 records and 400 bytes.
        /// </summary>
        static void AddFiles(int count, int uploaded)
        {
            for (int i = 0; i < count; i++)
            {
                string guid = Guid.NewGuid().ToString("N");
                eFileStoreLib.InsertFileRecord(guid, "f.txt", "dddddddddddddddddddddddddddddddd", DateTime.MinValue, 100, "");
                if (i < uploaded) eFileStoreLib.UpdateFileRecord(guid, "f.txt", "dddddddddddddddddddddddddddddddd", DateTime.MinValue, 100, "");
            }
        }

        static void MarkUploaded(int count)
        {
            // Flags as 'Y' at most count of the records still at Uploaded = 'N', chosen by the
            // subquery, so each call moves on to records not yet flagged. Two calls of
            // MarkUploaded(1) over 4 records leave 2 uploaded.
            eFileStoreLibrary.Data.eFileStoreDataLib.ExecuteSQL("update FileList set Uploaded = 'Y' where GUID in (select GUID from FileList where Uploaded = 'N' limit " + count + ")");
        }

        [Fact]
        public void TheWindowShowsTheInstallTheServicesAndOpensFolders()
        {
            ConfigTool.Run(() =>
            {
                // A fresh install: no settings.xml until the tool writes its defaults.
                using (var install = new Install())
                using (var tool = new ConfigTool(install))
                {
                    // Labels show the install folder in Windows form: trailing slashes are cut and
                    // one backslash is added, so "/tmp/i/" reads "/tmp/i\". The other paths are
                    // built from that.
                    string dir = install.Dir.TrimEnd('/') + "\\";
                    Assert.Equal(4, tool.Get<TabControl>("tcTabs").TabPages.Count);
                    // No message box opened during the load, even though settings.xml was missing.
                    Assert.Empty(tool.Shown);
                    Assert.Equal(dir, tool.Get<Label>("lblInstallPath").Text);
                    Assert.Equal(dir + @"logs\eFileStoreService.log", tool.Get<Label>("lblLogPath").Text);
                    Assert.Equal("advantage", tool.Get<Label>("lblDatabaseType").Text);
                    Assert.Equal(dir + @"data\EFileStore.add", tool.Get<Label>("lblDataPath").Text);
                    Assert.Equal(dir + @"files\", tool.Get<Label>("lblFileStoragePath").Text);
                    Assert.Equal("0", tool.Get<Label>("lblTotalFiles").Text);
                    Assert.Equal("Stopped", tool.Get<Label>("lblServerStatus").Text);
                    Assert.Equal("Stopped", tool.Get<Label>("lblClientStatus").Text);

                    // An explorer.exe on PATH that notes the folders it is asked to show.
                    string bin = install.Dir + "bin/", shown = bin + "shown.txt";
                    Directory.CreateDirectory(bin);
                    // A shell script named explorer.exe that appends its arguments to shown.txt,
                    // one call per line. Made executable with chmod ACCESSPERMS and put first on
                    // PATH, it runs in place of any other explorer.exe.
                    File.WriteAllText(bin + "explorer.exe", "#!/bin/sh\necho \"$*\" >> " + shown + "\n");
                    Mono.Unix.Native.Syscall.chmod(bin + "explorer.exe", Mono.Unix.Native.FilePermissions.ACCESSPERMS);
                    string path = Environment.GetEnvironmentVariable("PATH");
                    Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
                    try
                    {
                        tool.Call("btnOpenInstallDir_Click");
                        // The script runs in another process, so messages are pumped until its
                        // first line exists before the second button is clicked. This keeps the
                        // two lines in click order.
                        ConfigTool.Until(() => File.Exists(shown));
                        tool.Call("btnOpenDataPath_Click");
                        ConfigTool.Until(() => File.Exists(shown) && File.ReadAllLines(shown).Length == 2);
                        // The folders handed to explorer.exe are the install folder as it stands
                        // and its data folder, not the backslashed label text.
                        Assert.Equal(new[] { install.Dir, install.Dir + "data" }, File.ReadAllLines(shown));
                    }
                    finally
                    {
                        // PATH is restored even when an assert fails, since later tests in the run
                        // share this process's environment.
                        Environment.SetEnvironmentVariable("PATH", path);
                    }
                    // Pointing the label at a folder that does not exist makes the button show an
                    // error box. The queued OK answers it, and its text becomes the only entry in
                    // Shown.
                    tool.Get<Label>("lblFileStoragePath").Text = dir + @"nothing\";
                    tool.Answering(ConfigTool.Press(DialogResult.OK)).Call("btnOpenFileStorageFolder_Click");
                    Assert.Equal(new[] { "Directory does not exist: " + dir + @"nothing\" }, tool.Shown);
                }
            });
        }

        [Fact]
        public void StartAllStartsTheServerAsTheService()
        {
            ConfigTool.Run(() =>
            {
                using (var server = new Server())
                {
                    // The Server fixture has already started the server once. Stop is expected to
                    // return 0, so the window starts from Stopped.
                    Assert.Equal(0, server.Stop());
                    using (var tool = new ConfigTool(server.Install))
                    {
                        Assert.Equal("Stopped", tool.Get<Label>("lblServerStatus").Text);
                        // StartServices is private and is called by reflection; it returns true.
                        // The status label only follows on a later refresh, hence the wait.
                        // Splitting the log on the start line gives one more piece than there are
                        // occurrences, so a length of 3 means two starts.
                        Assert.True((bool)ConfigTool.Call(tool.Form, "StartServices"));
                        ConfigTool.Until(() => tool.Get<Label>("lblServerStatus").Text == "Running");
                        // The log holds the fixture's start too: this start is the second.
                        ConfigTool.Until(() => server.Log.Split(new[] { "eFileStore service started at " + server.Base }, StringSplitOptions.None).Length == 3);
                        // Called off the window's thread, which goes on with its messages: its refreshes
                        // hold pool threads until it takes their Control.Invoke, and the call needs one.
                        var info = System.Threading.Tasks.Task.Run(() => eFileStoreHealthCheck.Program.ServiceInfoText(server.Client()));
                        // Until keeps pumping this thread's messages while the task runs, so the
                        // window's queued Control.Invoke calls are taken and the pool threads are
                        // freed.
                        ConfigTool.Until(() => info.IsCompleted);
                        // The running server reports data version 3.1 through the health check's
                        // service info.
                        Assert.Contains("DATA_VERSION: 3.1", info.Result);
                        new ServiceController("eFileStore Server Service").Stop();
                        ConfigTool.Until(() => tool.Get<Label>("lblServerStatus").Text == "Stopped");
                    }
                }
            });
        }

        [Fact]
        public void TheFileDataTabShowsTheFiguresAndTheReplicationProgress()
        {
            ConfigTool.Run(() =>
            {
                using (var install = new Install())
                {
                    // SetupService builds the schema in the install's data dictionary before any
                    // records are added.
                    eFileStoreLib.SetupService();
                    install.Set(eFileStoreLib.CONFIG_CLIENT_MODE, "efilestore");
                    AddFiles(4, 0);
                    MarkUploaded(1);
                    using (var tool = new ConfigTool(install))
                    {
                        // Figures for 4 records of 100 bytes with 1 uploaded: size 400, and 1 of 4
                        // replicated gives 25.00% and a bar value of 25.
                        Assert.Equal("4", tool.Get<Label>("lblTotalFiles").Text);
                        Assert.Equal("(400.00 bytes)", tool.Get<Label>("lblTotalFileSize").Text);
                        Assert.Equal("1", tool.Get<Label>("lblReplicatedFiles").Text);
                        Assert.Equal("Replication Progress - 25.00%", tool.Get<Label>("lblReplicationProgress").Text);
                        Assert.Equal(25, tool.Get<ProgressBar>("progReplication").Value);
                        // Before the refresh below, the estimate is expected to read "-".
                        Assert.Equal("Estimated time remaining: -", tool.Get<Label>("lblReplicationTimeRemaining").Text);

                        // 100 bytes more replicated in a second or so leaves 200 bytes: a few seconds.
                        System.Threading.Thread.Sleep(1000);
                        MarkUploaded(1);
                        // The refresh handler is called directly. The wait then lets the window
                        // finish that refresh before the text is read.
                        tool.Call("btnRefreshData_Click");
                        ConfigTool.Until(() => tool.Get<Label>("lblReplicationTimeRemaining").Text != "Estimated time remaining: -");
                        // The pattern admits 00:00:01 to 00:00:09, leaving room for the sleep and
                        // the refresh to take longer than one second.
                        Assert.Matches(@"^Estimated time remaining: 00:00:0[1-9]$", tool.Get<Label>("lblReplicationTimeRemaining").Text);
                    }
                }
            });
        }

        [Fact]
        public void SaveAllWritesEveryFieldAndTheyLoadAgain()
        {
            ConfigTool.Run(() =>
            {
                using (var install = new Install())
                {
                    eFileStoreLib.SetupService();
                    // Each tuple pairs a text box with the setting it is saved to and the value
                    // typed in. One list then drives the typing, the checks after saving and the
                    // checks after reloading.
                    var values = new[] {
                        Tuple.Create("tbSQLServer", eFileStoreLib.CONFIG_MSSQL_DBSERVER, "srv\\inst"),
                        Tuple.Create("tbSQLDatabaseName", eFileStoreLib.CONFIG_MSSQL_DBNAME, "efs"),
                        Tuple.Create("tbSQLServerUsername", eFileStoreLib.CONFIG_MSSQL_DBUSER, "user"),
                        Tuple.Create("tbSQLServerPassword", eFileStoreLib.CONFIG_MSSQL_DBPASSWORD, "pass"),
                        Tuple.Create("tbFileStoreFolder", eFileStoreLib.CONFIG_FILE_STORAGE_FOLDER, install.Dir + "store\\"),
                        Tuple.Create("tbProviderName", eFileStoreLib.CONFIG_PROVIDER_NAME, "Provider"),
                        Tuple.Create("tbReplicationURL", eFileStoreLib.CONFIG_CLIENT_DESTURL, "http://127.0.0.1:1/eFileStore/") };
                    using (var tool = new ConfigTool(install))
                    {
                        var dbType = tool.Get<ComboBox>("cmbDatabaseType");
                        // Choosing sqlserver enables the SQL Server boxes and disables the data
                        // dictionary box, and choosing advantage turns them off again. Advantage
                        // is the type left in place to be saved.
                        dbType.SelectedValue = "sqlserver";
                        Assert.True(tool.Get<TextBox>("tbSQLServer").Enabled);
                        Assert.False(tool.Get<TextBox>("tbDataDict").Enabled);
                        dbType.SelectedValue = "advantage";
                        Assert.False(tool.Get<TextBox>("tbSQLServer").Enabled);

                        foreach (var v in values) tool.Get<TextBox>(v.Item1).Text = v.Item3;
                        tool.Get<CheckBox>("cbSplitFileStorage").Checked = true;
                        tool.Get<CheckBox>("cbFIPSMode").Checked = true;
                        tool.Get<CheckBox>("cbEnableReplication").Checked = true;
                        tool.Get<NumericUpDown>("numReplicationTimer").Value = 120;
                        tool.Get<NumericUpDown>("numReplicationChunkSize").Value = 64;
                        tool.Get<NumericUpDown>("numReplicationSleepTime").Value = 5;
                        // SaveAll is private and is called by reflection; it returns true. The
                        // settings are read only after this window is disposed.
                        Assert.True((bool)ConfigTool.Call(tool.Form, "SaveAll"));
                    }
                    foreach (var v in values) Assert.Equal(v.Item3, Setting(v.Item2));
                    Assert.Equal("advantage", Setting(eFileStoreLib.CONFIG_DB_TYPE));
                    // Checked boxes are saved as "1", and with replication checked the client mode
                    // is saved as efilestore.
                    Assert.Equal("1", Setting(eFileStoreLib.CONFIG_SPLIT_STORAGE_FOLDER));
                    Assert.Equal("1", Setting(eFileStoreLib.CONFIG_FIPS_MODE));
                    Assert.Equal("efilestore", Setting(eFileStoreLib.CONFIG_CLIENT_MODE));
                    Assert.Equal(new[] { "120", "64", "5" }, new[] { Setting(eFileStoreLib.CONFIG_CLIENT_REPLICATION_TIMER_INTERVAL), Setting(eFileStoreLib.CONFIG_CLIENT_REPLICATION_CHUNK_SIZE), Setting(eFileStoreLib.CONFIG_CLIENT_REPLICATION_SLEEP_TIME) });

                    // A second window over the same install loads every saved value back into its
                    // controls, and with replication on, the URL box is enabled.
                    using (var tool = new ConfigTool(install))
                    {
                        foreach (var v in values) Assert.Equal(v.Item3, tool.Get<TextBox>(v.Item1).Text);
                        Assert.True(tool.Get<CheckBox>("cbSplitFileStorage").Checked && tool.Get<CheckBox>("cbFIPSMode").Checked && tool.Get<CheckBox>("cbEnableReplication").Checked);
                        Assert.Equal(120, tool.Get<NumericUpDown>("numReplicationTimer").Value);
                        Assert.True(tool.Get<TextBox>("tbReplicationURL").Enabled);
                    }
                }
            });
        }

        [Fact]
        public void ClosingWithUnsavedChangesAsksAndDoesWhatIsAnswered()
        {
            ConfigTool.Run(() =>
            {
                using (var install = new Install())
                {
                    eFileStoreLib.SetupService();
                    using (var tool = new ConfigTool(install))
                    {
                        // Typing in a field leaves unsaved changes, so closing brings up the save
                        // prompt.
                        tool.Get<TextBox>("tbProviderName").Text = "unsaved";
                        // Cancel on that prompt leaves the window open. No then closes it without
                        // writing the field, so the setting stays empty.
                        tool.Answering(ConfigTool.Press(DialogResult.Cancel)).Call("btnClose_Click");
                        Assert.True(tool.Form.Visible);
                        tool.Answering(ConfigTool.Press(DialogResult.No)).Call("btnClose_Click");
                        Assert.False(tool.Form.Visible);
                        Assert.Equal("", Setting(eFileStoreLib.CONFIG_PROVIDER_NAME));
                    }
                    using (var tool = new ConfigTool(install))
                    {
                        tool.Get<TextBox>("tbProviderName").Text = "saved";
                        // Yes saves and closes the window. The second answer takes a further modal
                        // window that opens during that close, and Shown[0] holds the save
                        // prompt's text.
                        tool.Answering(ConfigTool.Press(DialogResult.Yes), ConfigTool.Press(DialogResult.No)).Call("btnClose_Click");
                        Assert.False(tool.Form.Visible);
                        Assert.Equal("saved", Setting(eFileStoreLib.CONFIG_PROVIDER_NAME));
                        Assert.Equal("There are unsaved changes. Would you like to Save before closing?", tool.Shown[0]);
                    }
                }
            });
        }

        [Fact]
        public void TheHealthCheckButtonStartsTheHealthCheck()
        {
            ConfigTool.Run(() =>
            {
                using (var server = new Server())
                using (var tool = new ConfigTool(server.Install))
                {
                    // The button starts the health check program from the install folder. Its
                    // path, in Windows form (the install folder, then a backslash), is matched
                    // against each process's /proc command line.
                    tool.Call("btnHealthCheck_Click");
                    string program = server.Install.Dir.TrimEnd('/') + "\\eFileStoreHealthCheck.exe";
                    System.Diagnostics.Process healthCheck = null;
                    // The lambda stores the process it finds, so healthCheck is set once Until
                    // returns. The File.Exists check skips processes that have gone before their
                    // cmdline is read.
                    ConfigTool.Until(() => (healthCheck = System.Diagnostics.Process.GetProcesses().FirstOrDefault(p =>
                        File.Exists("/proc/" + p.Id + "/cmdline") && File.ReadAllText("/proc/" + p.Id + "/cmdline").Contains(program))) != null);
                    // The health check is killed so that no process outlives the test.
                    healthCheck.Kill();
                }
            });
        }
    }
}
