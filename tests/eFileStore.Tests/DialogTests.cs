/*
 * Drives the config tool's folder and replication dialogs and its hosting-replication button
 * through ConfigTool, checking the labels the tool shows, the messages it raises and what ends up
 * in the settings file. Each test runs inside ConfigTool.Run on a fresh Install and seeds the
 * settings file before the tool opens, so the form loads those values. Answering then queues one
 * answer for each window a button opens, in the order the windows open. The tool saves through its
 * SaveAll method, whose true result each test requires, and the file is read back after the tool
 * is disposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using eFileStoreLibrary;
using eFileStoreLibrary.Config;
using Xunit;

namespace eFileStore.Tests
{
    /// <summary>The config tool's dialogs, opened from its window as a user opens them.</summary>
    public class DialogTests
    {
        /// <summary>
        /// Three dataset GUIDs of 32 lowercase characters. The tests pass A.ToUpper() beside A to
        /// show that the dialogs match datasets regardless of case.
        /// </summary>
        const string A = "aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa", B = "bbbbbbbbbbbbbbbbbbbbbbbbbbbbbbbb", C = "cccccccccccccccccccccccccccccccc";

        /// <summary>Edits the dialog's grid, then presses its OK once the answer is back.</summary>
        static Action<Form> Edit(string grid, Action<DataGridView> edit)
        {
            return dialog =>
            {
                edit(ConfigTool.Get<DataGridView>(dialog, grid));
                // BeginInvoke queues the OK click on the dialog's message loop, so it runs after
                // this answer has returned rather than inside it, and btnOK_Click sees the grid
                // edits already made.
                dialog.BeginInvoke(new Action(() => ConfigTool.Call(dialog, "btnOK_Click", null, EventArgs.Empty)));
            };
        }

        [Fact]
        public void CustomFoldersAreAddedChangedAndRemovedAndADuplicateIsRefused()
        {
            ConfigTool.Run(() =>
            {
                using (var install = new Install())
                {
                    eFileStoreLib.SetupService();
                    // Two folders are saved before the tool opens, so the label starts at two and
                    // both rows are in the grid when the dialog opens.
                    eFileStoreLib.GetConfigFile().SaveCustomFolders(new Dictionary<string, CustomStorageFolder> {
                        { A, new CustomStorageFolder { DBGUID = A, FolderPath = "a" } },
                        { B, new CustomStorageFolder { DBGUID = B, FolderPath = "b" } } });
                    using (var tool = new ConfigTool(install))
                    {
                        var label = tool.Get<Label>("lblCustomFileFolders");
                        Assert.Equal("2 custom folders defined", label.Text);

                        // The added row gives A in upper case, which the dialog treats as the same
                        // dataset as the existing row. The edit and OK bring up the duplicate
                        // message, OK dismisses it, and Cancel closes the dialog. The message is
                        // the second window shown, so it is at Shown[1].
                        tool.Answering(Edit("dgvFolders", g => g.Rows.Add(A.ToUpper(), "again", "")), ConfigTool.Press(DialogResult.OK), ConfigTool.Press(DialogResult.Cancel)).Call("btnCustomFolders_Click");
                        Assert.Equal("Dataset GUID " + A.ToUpper() + " is given more than once. Each dataset can have one custom folder.", tool.Shown[1]);
                        // Emptying the grid and then cancelling leaves the count at two, so a
                        // cancelled dialog drops its edits.
                        tool.Answering(dialog => { ConfigTool.Get<DataGridView>(dialog, "dgvFolders").Rows.Clear(); dialog.DialogResult = DialogResult.Cancel; }).Call("btnCustomFolders_Click");
                        Assert.Equal("2 custom folders defined", label.Text);

                        // Trace: A's path becomes "changed", B's row is removed, C is added with a
                        // provider name in the third column, and the row with no dataset GUID is
                        // dropped. That leaves A and C, so the label still reads two.
                        tool.Answering(Edit("dgvFolders", g =>
                        {
                            g.Rows[0].Cells[1].Value = "changed";
                            g.Rows.RemoveAt(1);
                            g.Rows.Add(C, "new", "Provider C");
                            g.Rows.Add("", "no dataset", "");
                        })).Call("btnCustomFolders_Click");
                        Assert.Equal("2 custom folders defined", label.Text);
                        Assert.True((bool)ConfigTool.Call(tool.Form, "SaveAll"));
                    }
                    var saved = eFileStoreLib.GetConfigFile().GetCustomFolders();
                    // The keys come back as A then C, the order of the saved rows. Each
                    // description joins the dataset, the provider name in brackets and the path.
                    Assert.Equal(new[] { A, C }, saved.Keys);
                    Assert.Equal("changed", saved[A].FolderPath);
                    Assert.Equal("Custom folder for " + C + " (Provider C): new", saved[C].Description());
                }
            });
        }

        [Fact]
        public void ReplicationDestinationsAreEditedInTheFormsList()
        {
            ConfigTool.Run(() =>
            {
                using (var install = new Install())
                {
                    eFileStoreLib.SetupService();
                    // One destination is seeded, with A in upper case and a lower-case URL.
                    eFileStoreLib.GetConfigFile().SaveCustomReplicationDestinations(new List<CustomReplicationDestination> {
                        new CustomReplicationDestination { DBGUID = A.ToUpper(), DestinationURL = "http://127.0.0.1:1/old/" } });
                    using (var tool = new ConfigTool(install))
                    {
                        // The same dataset and URL again, as the settings file's reader compares them.
                        tool.Answering(Edit("dgvDestinations", g => g.Rows.Add(A, "HTTP://127.0.0.1:1/OLD/", "")), ConfigTool.Press(DialogResult.OK), ConfigTool.Press(DialogResult.Cancel)).Call("btnEditDestinations_Click");
                        // The message quotes the new row's dataset and URL as typed. The label
                        // stays at one and formChanged stays false, so a refused edit leaves the
                        // form untouched.
                        Assert.Equal("Dataset GUID " + A + " is given more than once with URL HTTP://127.0.0.1:1/OLD/. Each destination of a dataset can be given once.", tool.Shown[1]);
                        Assert.Equal("1 destinations defined", tool.Get<Label>("lblCustomReplication").Text);
                        Assert.False(tool.Get<bool>("formChanged"));

                        // Trace: A's URL changes, B gets a destination with a provider name, and
                        // the row with no dataset is dropped. B's second row is kept because its
                        // URL differs, giving three destinations.
                        tool.Answering(Edit("dgvDestinations", g =>
                        {
                            g.Rows[0].Cells[1].Value = "http://127.0.0.1:1/new/";
                            g.Rows.Add(B.ToUpper(), "http://127.0.0.1:2/", "Provider B");
                            g.Rows.Add("", "http://127.0.0.1:3/", "");
                            g.Rows.Add(B.ToUpper(), "http://127.0.0.1:4/", "");
                        })).Call("btnEditDestinations_Click");
                        Assert.Equal("3 destinations defined", tool.Get<Label>("lblCustomReplication").Text);
                        Assert.True((bool)ConfigTool.Call(tool.Form, "SaveAll"));
                    }
                    // Descriptions follow the row order, and a provider name appears in brackets
                    // only where one was entered.
                    Assert.Equal(new[] { "Custom replication destination for " + A.ToUpper() + ": http://127.0.0.1:1/new/", "Custom replication destination for " + B.ToUpper() + " (Provider B): http://127.0.0.1:2/",
                        "Custom replication destination for " + B.ToUpper() + ": http://127.0.0.1:4/" },
                        eFileStoreLib.GetConfigFile().GetCustomReplicationDestinations().Select(d => d.Description()));
                }
            });
        }

        [Fact]
        public void ReplicatingToHostingAsksForAProviderNameThenSavesAndRestarts()
        {
            ConfigTool.Run(() =>
            {
                // The button ends by restarting the service, so the tool runs against a live
                // Server rather than a bare Install.
                using (var server = new Server())
                using (var tool = new ConfigTool(server.Install))
                {
                    // The text is typed into the name prompt's tbValue. Because "answer +
                    // Press(OK)" is a multicast delegate, the text is entered before OK is
                    // pressed.
                    Action<Form> answer = dialog => ConfigTool.Get<TextBox>(dialog, "tbValue").Text = "Hosted Provider";
                    // Answers in order: Yes to the opening question, then OK on the first name
                    // prompt with the box left empty, then OK on the blank-name message. Next
                    // comes the filled prompt, then OK on the saved message and on the restarted
                    // message. Skip(1) drops the opening question from the checked list.
                    tool.Answering(ConfigTool.Press(DialogResult.Yes), ConfigTool.Press(DialogResult.OK), ConfigTool.Press(DialogResult.OK),
                        answer + ConfigTool.Press(DialogResult.OK), ConfigTool.Press(DialogResult.OK), ConfigTool.Press(DialogResult.OK))
                        .Call("btnUseHostingReplication_Click");
                    Assert.Equal(new[] { "Provider Name", "Provider name cannot be blank", "Provider Name",
                        "Settings saved - your eFileStore service will now be restarted to start the replication.",
                        "eFileStore has been successfully restarted. You can now close the configuration tool." }, tool.Shown.Skip(1));
                    // The provider name, client mode, destination and the value 60 for the
                    // replication timer interval are read from the settings after the restart.
                    Assert.Equal("Hosted Provider", eFileStoreLib.GetSetting(eFileStoreLib.CONFIG_PROVIDER_NAME, ""));
                    Assert.Equal("efilestore", eFileStoreLib.GetSetting(eFileStoreLib.CONFIG_CLIENT_MODE, ""));
                    Assert.Equal("https://hosting.lorverex.example/eFileStore/", eFileStoreLib.GetSetting(eFileStoreLib.CONFIG_CLIENT_DESTURL, ""));
                    Assert.Equal(60, eFileStoreLib.GetSetting(eFileStoreLib.CONFIG_CLIENT_REPLICATION_TIMER_INTERVAL, 0));
                }
            });
        }
    }
}
