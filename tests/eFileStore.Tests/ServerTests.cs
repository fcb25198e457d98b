/*
 * Starts the server on a fresh install and checks what it does on its own: it fills in settings
 * and ADS.ini, reports data version 3.1 and stops with exit code 0 on SIGTERM. It also stores a
 * dataset's uploads in a custom folder saved before start.
 */
using System;
using System.Collections.Generic;
using System.IO;
using eFileStoreLibrary;
using eFileStoreLibrary.Config;
using eFileStoreLibrary.Data;
using Xunit;

namespace eFileStore.Tests
{
    /// <summary>eFileStoreServer.exe as a new user starts it, on a fresh install folder.</summary>
    public class ServerTests
    {
        const string DS = "cccccccccccccccccccccccccccccccc";

        [Fact]
        public void TheServerSetsUpAFreshInstallAndStopsOnSigterm()
        {
            // ADS.ini's blanks are filled in; a value already there stays.
            using (var server = new Server(install => File.WriteAllText(install.Dir + "ADS.ini", "[Other]\nA=1\n[Settings]\nMAX_CONNECTIONS=50\n")))
            {
                string dir = server.Install.Dir;
                Assert.Equal("advantage", eFileStoreLib.GetSetting(eFileStoreLib.CONFIG_DB_TYPE, ""));
                // Both sides have slashes turned into backslashes, so the check holds whichever
                // separator the setting uses.
                Assert.Equal(dir.Replace('/', '\\') + @"files\", eFileStoreLib.GetSetting(eFileStoreLib.CONFIG_FILE_STORAGE_FOLDER, "").Replace('/', '\\'));
                Assert.Equal(3.1, eFileStorePatchLib.DataVersion());
                // The pre-written lines stay in place and unchanged, and the two added keys come
                // last.
                Assert.Equal(new[] { "[Other]", "A=1", "[Settings]", "MAX_CONNECTIONS=50", "MTIER_LOCAL_CONNECTIONS=1", "RETRY_ADS_CONNECTS=1" }, File.ReadAllLines(dir + "ADS.ini"));

                Assert.Equal(0, server.Stop());
                Assert.Contains("eFileStore service stopped", server.Log);
            }
        }

        [Fact]
        public void ACustomFolderTakesItsDatasetsUploads()
        {
            string folder = null;
            using (var server = new Server(install =>
            {
                // The hook saves this folder before start, so the server reads it on its first
                // start.
                folder = install.Dir + "custom/";
                eFileStoreLib.GetConfigFile().SaveCustomFolders(new Dictionary<string, CustomStorageFolder> {
                    { DS, new CustomStorageFolder { DBGUID = DS, FolderPath = folder } } });
            }))
            {
                string guid = Guid.NewGuid().ToString("N");
                Assert.True(server.Client().PutFile(DateTime.MinValue, DS, "own.txt", Install.AuthKey, guid, new MemoryStream(new byte[] { 1, 2 })));
                // The stored name is the file GUID with the extension after an underscore, so
                // own.txt becomes guid_txt.
                Assert.True(File.Exists(folder + guid + "_txt"));
            }
        }
    }
}
