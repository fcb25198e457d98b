using System;
using System.IO;
using System.Linq;
using eFileStoreLibrary;
using eFileStoreLibrary.Data;
using Xunit;

namespace eFileStore.Tests
{
    /// <summary>The file list database on the Advantage stand-in (settings dbtype=advantage).</summary>
    public class DataTests : IDisposable
    {
        /// <summary>
        /// A 32-character dataset id, the length of a GUID in "N" form, used for every record that
        /// does not name another dataset.
        /// </summary>
        const string DS = "dddddddddddddddddddddddddddddddd";
        readonly Install install = new Install();

        public DataTests()
        {
            eFileStoreLib.SetupService();
        }

        public void Dispose() { install.Dispose(); }

        static string NewGuid() { return Guid.NewGuid().ToString("N"); }

        [Fact]
        public void SetupServiceCreatesTheSchemaAndASecondRunPatchesNothing()
        {
            Assert.Equal("advantage", eFileStoreLib.GetSetting(eFileStoreLib.CONFIG_DB_TYPE, ""));
            // This FileListTable instance supplies the index and field descriptions that the
            // existence checks look up.
            var fileList = new FileListTable();
            Assert.True(eFileStoreDataLib.TableExists(typeof(FileListTable)));
            Assert.True(eFileStoreDataLib.TableExists(typeof(EFSInfoTable)));
            Assert.True(eFileStoreDataLib.IndexExists(fileList.DeletedIndex));
            Assert.True(eFileStoreDataLib.IndexExists(fileList.UploadedIndex));
            Assert.True(eFileStoreDataLib.FieldExists(fileList.sfdFileMD5));
            Assert.Equal(3.1, eFileStorePatchLib.DataVersion());

            // A second SetupService over a database already at 3.1 must keep the version, the
            // single efsInfo row and the existing records.
            string guid = NewGuid();
            eFileStoreLib.InsertFileRecord(guid, "kept.txt", DS, DateTime.MinValue, 1, "");
            eFileStoreLib.SetupService();
            Assert.Equal(3.1, eFileStorePatchLib.DataVersion());
            Assert.Equal(1, (int)eFileStoreDataLib.ExecuteSQLScalar("select count(*) from efsInfo"));
            Assert.True(eFileStoreLib.FileExists(DS, guid, false));
        }

        [Fact]
        public void AMissingDataDictionaryIsAnError()
        {
            // With the data dictionary gone, the first query fails in AdsConnection.Open, which
            // throws FileNotFoundException.
            File.Delete(install.Dir + "data/EFileStore.add");
            Assert.Throws<FileNotFoundException>(() => eFileStoreLib.GetDBGuids());
        }

        [Fact]
        public void FileRecordsAreInsertedFoundUpdatedAndDeleted()
        {
            string guid = NewGuid(), uploaded = NewGuid();
            eFileStoreLib.InsertFileRecord(guid, "my report.pdf", DS, new DateTime(2020, 1, 2), 10, "abc");
            eFileStoreLib.InsertFileRecord(uploaded, "sent.pdf", DS, DateTime.MinValue, 20, "def");

            Assert.True(eFileStoreLib.FileExists(DS, guid, false));
            // Lookups go by dataset and GUID together, so the right GUID under another dataset is
            // not found.
            Assert.False(eFileStoreLib.FileExists("other", guid, false));
            // No file on disk: with bCheckFile the record alone is not enough.
            Assert.False(eFileStoreLib.FileExists(DS, guid, true));
            Assert.True(eFileStoreLib.FilenameExists(DS, "my report.pdf", false));
            Assert.False(eFileStoreLib.FilenameExists(DS, "nothing.pdf", false));

            eFileStoreLib.UpdateFileRecord(guid, "renamed.doc", DS, new DateTime(2021, 3, 4), 99, "fff");
            string[] details = eFileStoreLib.GetFileDetailsFromGuid(guid);
            Assert.Equal(new[] { "renamed.doc", DS }, details);
            // With DateTime.MinValue as both bounds, the test expects no date limit, so the
            // renamed .doc record is found with its new creation date.
            Assert.Equal(new DateTime(2021, 3, 4), eFileStoreLib.GetFilesBetween(DateTime.MinValue, DateTime.MinValue, "*.doc", DS).Single().dCreated);

            // Flagging one record as uploaded before both deletes shows the two outcomes: a record
            // not uploaded is removed, while an uploaded one is kept with Deleted = 'Y'.
            eFileStoreDataLib.ExecuteSQL("update FileList set Uploaded = 'Y' where GUID = '" + uploaded + "'");
            eFileStoreLib.DeleteFileRecord(guid, DS);
            eFileStoreLib.DeleteFileRecord(uploaded, DS);
            Assert.False(eFileStoreLib.FileExists(DS, guid, false));
            // An uploaded record stays, flagged deleted, and drops out of the lists.
            Assert.True(eFileStoreLib.FileExists(DS, uploaded, false));
            Assert.Equal("Y", eFileStoreDataLib.ExecuteSQLScalar("select Deleted from FileList where GUID = '" + uploaded + "'"));
            Assert.Empty(eFileStoreLib.GetGUIDList(DS));
        }

        [Fact]
        public void TokensGiveTheirFileUntilTheyExpire()
        {
            string guid = NewGuid();
            // The second argument is the token's lifetime; -1 makes a token that has already
            // expired when it is read.
            string token = eFileStoreLib.InsertToken(guid, 30);
            string expired = eFileStoreLib.InsertToken(NewGuid(), -1);

            Assert.Equal(guid, eFileStoreLib.GetGUIDFromToken(token));
            // An unknown token and an expired one both give an empty string, not null.
            Assert.Equal("", eFileStoreLib.GetGUIDFromToken(NewGuid()));
            Assert.Equal("", eFileStoreLib.GetGUIDFromToken(expired));

            // PruneTokens removes only the expired token, which leaves one row, and the live token
            // still resolves to its GUID.
            eFileStoreLib.PruneTokens();
            Assert.Equal(1, (int)eFileStoreDataLib.ExecuteSQLScalar("select count(*) from Token"));
            Assert.Equal(guid, eFileStoreLib.GetGUIDFromToken(token));
        }

        [Fact]
        public void ListsAndFiguresCoverTheRightRecords()
        {
            string a = NewGuid(), b = NewGuid(), c = NewGuid(), d = NewGuid();
            eFileStoreLib.InsertFileRecord(a, "a.pdf", DS, new DateTime(2020, 1, 1), 100, "");
            eFileStoreLib.InsertFileRecord(b, "b.txt", DS, new DateTime(2020, 6, 1), 200, "");
            eFileStoreLib.InsertFileRecord(c, "c.pdf", DS, new DateTime(2021, 1, 1), 300, "");
            eFileStoreLib.InsertFileRecord(d, "d.pdf", "eeeeeeeeeeeeeeeeeeeeeeeeeeeeeeee", new DateTime(2020, 6, 1), 1000, "");
            // Records a, b and c are in DS at 100, 200 and 300 bytes, d is in another dataset at
            // 1000 bytes, and only c is uploaded.
            eFileStoreDataLib.ExecuteSQL("update FileList set Uploaded = 'Y' where GUID = '" + c + "'");

            Assert.Equal(new[] { a, b, c }.OrderBy(x => x), eFileStoreLib.GetGUIDList(DS).OrderBy(x => x));
            // Both bounds are exclusive; the mask is applied to the file name.
            Assert.Equal(new[] { b }, eFileStoreLib.GetFilesBetween(new DateTime(2020, 1, 1), new DateTime(2021, 1, 1), "", DS).Select(f => f.sGUID));
            // A lower bound of 1899-12-30 with MinValue above it and the mask *.pdf keeps a and c:
            // b fails the mask and d is in another dataset. Ordering by x == c puts a first, since
            // false sorts before true.
            Assert.Equal(new[] { a, c }, eFileStoreLib.GetFilesBetween(new DateTime(1899, 12, 30), DateTime.MinValue, "*.pdf", DS).Select(f => f.sGUID).OrderBy(x => x == c));

            FileStoreStats stats = eFileStoreLib.GetFileStoreStats();
            Assert.Equal(4, stats.TotalFiles);
            // The figures span all datasets: 100 + 200 + 300 + 1000 = 1600 bytes, and c alone is
            // replicated, with 300.
            Assert.Equal(1600, stats.TotalFileSize);
            Assert.Equal(1, stats.ReplicatedFiles);
            Assert.Equal(300, stats.ReplicatedFileSize);

            Assert.Equal(new[] { DS, "eeeeeeeeeeeeeeeeeeeeeeeeeeeeeeee" }, eFileStoreLib.GetDBGuids().OrderBy(x => x));
            // With two datasets present, GetDBGuid returns this message text instead of a GUID.
            Assert.Equal("Multiple GUIDs found in data", eFileStoreLib.GetDBGuid());
            var datasets = eFileStoreLib.AllDatasets();
            // The keys come back with the other dataset before DS, and DS totals 100 + 200 + 300 =
            // 600 bytes.
            Assert.Equal(new[] { "eeeeeeeeeeeeeeeeeeeeeeeeeeeeeeee", DS }, datasets.Keys);
            Assert.Equal(600, datasets[DS]);
        }

        [Fact]
        public void AStringListTakesBackTheTextItGives()
        {
            var list = new Lorverex.Vs.StringList { "first", "second" };
            // Assigning Text its own value must rebuild the same two items in the same order.
            list.Text = list.Text;
            Assert.Equal(new[] { "first", "second" }, list);
        }
    }
}
