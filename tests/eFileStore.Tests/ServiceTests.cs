/*
 * Exercises the file service end to end against one Server shared by every test in the class,
 * using the health check's generated SOAP proxies and a plain HTTP client. Each test uses the same
 * dataset DS and a new file GUID, so files left by other tests do not clash. For the same reason,
 * checks that list files look for a subset. Before each test, the constructor turns the
 * split-folder, file-list and read-disable settings back to 0. Tests that set one of them to 1
 * expect the running server to follow it on the next call.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Text;
using eFileStoreHealthCheck.eFileStoreWebSvc;
using eFileStoreLibrary;
using Xunit;

namespace eFileStore.Tests
{
    /// <summary>The file service's jobs through the health check's proxy, against eFileStoreServer.exe.</summary>
    public class ServiceTests : IClassFixture<Server>
    {
        /// <summary>
        /// The dataset GUID that every upload in this class goes to.
        /// </summary>
        const string DS = "dddddddddddddddddddddddddddddddd";
        readonly Server server;
        readonly IeFileStoreServiceClient client;
        /// <summary>
        /// The server's key, read from the library's private field.
        /// </summary>
        readonly string key = Install.AuthKey;

        public ServiceTests(Server server)
        {
            this.server = server;
            // Other test classes move the static ApplicationPath to their own folders, so it is
            // pointed back at this server's folder before the settings are written.
            eFileStoreLib.ApplicationPath = server.Install.Dir;
            server.Install.Set(eFileStoreLib.CONFIG_SPLIT_STORAGE_FOLDER, "0");
            server.Install.Set(eFileStoreLib.CONFIG_ALLOW_FILELIST_FUNCTIONS, "0");
            server.Install.Set(eFileStoreLib.CONFIG_DISABLE_FILEREAD_FUNCTIONS, "0");
            client = server.Client();
        }

        static string NewGuid() { return Guid.NewGuid().ToString("N"); }

        static byte[] Read(Stream stream)
        {
            var ms = new MemoryStream();
            stream.CopyTo(ms);
            return ms.ToArray();
        }

        /// <summary>
        /// Uploads the content as UTF-8 and asserts that PutFile reported success. If no date is
        /// given, created is DateTime.MinValue.
        /// </summary>
        string Put(string guid, string name, string content, DateTime created = default(DateTime))
        {
            Assert.True(client.PutFile(created, DS, name, key, guid, new MemoryStream(Encoding.UTF8.GetBytes(content))));
            return guid;
        }

        [Fact]
        public void PutFileThenGetFileGivesTheSameBytes()
        {
            string guid = Put(NewGuid(), "report.pdf", "whole file");
            Assert.Equal("whole file", Encoding.UTF8.GetString(Read(client.GetFile(guid, key, DS))));
            // Unsplit storage path: files/DS/guid_pdf, with the extension after an underscore.
            Assert.True(File.Exists(server.Install.Dir + "files/" + DS + "/" + guid + "_pdf"));

            server.Install.Set(eFileStoreLib.CONFIG_SPLIT_STORAGE_FOLDER, "1");
            string split = Put(NewGuid(), "split.txt", "in a subfolder");
            // Split storage uses the GUID's first two characters, upper-cased, as a subfolder, so
            // a GUID starting 3fa9 goes under 3F/.
            Assert.True(File.Exists(server.Install.Dir + "files/" + DS + "/" + split.Substring(0, 2).ToUpper() + "/" + split + "_txt"));
            Assert.Equal("in a subfolder", Encoding.UTF8.GetString(Read(client.GetFile(split, key, DS))));
            // Files stored before splitting was switched on are still found.
            Assert.Equal("whole file", Encoding.UTF8.GetString(Read(client.GetFile(guid, key, DS))));
        }

        [Fact]
        public void ChunksAreStoredAndReadBackInParts()
        {
            string guid = NewGuid();
            string[] parts = { "first-", "second-", "third" };
            long offset = 0;
            foreach (string part in parts)
            {
                // PutChunk writes each part at offset, which is the running length of the earlier
                // parts.
                client.PutChunk(offset, DS, guid, "big.bin", key, "", new MemoryStream(Encoding.UTF8.GetBytes(part)));
                offset += part.Length;
            }
            // The parts sit at offsets 0, 6 and 13 over 18 bytes, so reading 7 bytes at offset 6
            // gives "second-".
            Assert.Equal("second-", Encoding.UTF8.GetString(Read(client.GetChunk(guid, key, DS, 6, 7))));
            // A length past the end is cut short: 100 bytes at offset 13 give only the 5 bytes of
            // "third". An offset past the end gives nothing.
            Assert.Equal("third", Encoding.UTF8.GetString(Read(client.GetChunk(guid, key, DS, 13, 100))));
            Assert.Empty(Read(client.GetChunk(guid, key, DS, 100, 10)));
            // MD5ForFile is compared with the hash of the joined parts, written as upper-case hex
            // pairs joined by hyphens, which is the format of BitConverter.ToString.
            string md5 = BitConverter.ToString(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(string.Concat(parts))));
            Assert.Equal(md5, client.MD5ForFile(guid, DS, key));
        }

        [Fact]
        public void StoredFilesExistByGuidAndByName()
        {
            string guid = Put(NewGuid(), "exists.txt", "x");
            Assert.True(client.FileExists(guid, key, DS));
            Assert.False(client.FileExists(NewGuid(), key, DS));
            Assert.True(client.FilenameExists("exists.txt", key, DS));
            Assert.False(client.FilenameExists("missing.txt", key, DS));
        }

        [Fact]
        public async System.Threading.Tasks.Task ATokenDownloadsTheFileThroughTheProxyAndABrowser()
        {
            string guid = Put(NewGuid(), "letter.txt", "dear user");
            string token = client.GetToken(guid, key, DS);
            // The token stands in place of the key, so the download proxy needs nothing else.
            Assert.Equal("dear user", Encoding.UTF8.GetString(Read(server.DownloadClient().RequestFile(token))));

            using (var http = new HttpClient())
            {
                // The same token also works over plain HTTP at web/RequestFile, and the response
                // carries the original file name in a header.
                HttpResponseMessage response = await http.GetAsync(server.Base + "web/RequestFile?sToken=" + token);
                Assert.Equal("dear user", await response.Content.ReadAsStringAsync());
                // The values of all content and response headers are joined, so the check does not
                // depend on which header carries the filename.
                Assert.Contains("filename=\"letter.txt\"", string.Join(";", response.Content.Headers.Concat(response.Headers).SelectMany(h => h.Value)));
                // A random GUID is not a token: over HTTP it gets a failing status, and over SOAP
                // a fault.
                Assert.False((await http.GetAsync(server.Base + "web/RequestFile?sToken=" + NewGuid())).IsSuccessStatusCode);
            }
            var refused = Assert.ThrowsAny<FaultException>(() => server.DownloadClient().RequestFile(NewGuid()));
            Assert.Contains("File token not valid", refused.Message);
        }

        [Fact]
        public void FileListsNeedAllowFileListFunctions()
        {
            // With the list functions off, both list calls fail with a fault.
            Assert.Contains("Function not available", Assert.ThrowsAny<FaultException>(() => client.FileList(key, DS)).Message);
            Assert.Contains("Function not available", Assert.ThrowsAny<FaultException>(() => client.FilesAddedBetweenDates(DateTime.MinValue, DateTime.MinValue, "", DS, key)).Message);

            server.Install.Set(eFileStoreLib.CONFIG_ALLOW_FILELIST_FUNCTIONS, "1");
            string old = Put(NewGuid(), "old.pdf", "1", new DateTime(2001, 1, 1));
            string pdf = Put(NewGuid(), "new.pdf", "2", new DateTime(2002, 1, 1));
            string txt = Put(NewGuid(), "new.txt", "3", new DateTime(2002, 1, 2));
            // Other tests add files to DS too, so the three new GUIDs only need to be among those
            // listed.
            Assert.Subset(client.FileList(key, DS).ToList().ToHashSet(), new[] { old, pdf, txt }.ToHashSet());
            // The range runs from June 2001 to January 2003 with the pattern *.pdf. old.pdf is too
            // early and new.txt does not match, which leaves only new.pdf.
            var found = client.FilesAddedBetweenDates(new DateTime(2001, 6, 1), new DateTime(2003, 1, 1), "*.pdf", DS, key);
            Assert.Equal(new[] { pdf }, found.Select(f => f.sGUID));
            Assert.Equal("new.pdf", found[0].sFilename);
        }

        [Fact]
        public void DeleteAFileRemovesTheFileAndItsRecord()
        {
            string guid = Put(NewGuid(), "gone.txt", "x");
            client.DeleteAFile(guid, key, DS);
            Assert.False(File.Exists(server.Install.Dir + "files/" + DS + "/" + guid + "_txt"));
            // The library's own record check fails as well, not just the file on disk.
            Assert.False(eFileStoreLib.FileExists(DS, guid, false));
            Assert.False(client.FileExists(guid, key, DS));
        }

        [Fact]
        public void WrongKeysBadGuidsAndDisabledReadsAreRefused()
        {
            string guid = Put(NewGuid(), "secret.txt", "x");
            Assert.Contains("Invalid Authentication Key", Assert.ThrowsAny<FaultException>(() => client.GetFile(guid, "wrong", DS)).Message);
            Assert.Contains("Invalid Authentication Key", Assert.ThrowsAny<FaultException>(() => client.PutFile(DateTime.MinValue, DS, "a.txt", "wrong", NewGuid(), new MemoryStream(new byte[1]))).Message);
            // A GUID made of dots and path separators is refused before anything is stored.
            Assert.Contains("is not a valid File GUID", Assert.ThrowsAny<FaultException>(() => client.PutFile(DateTime.MinValue, DS, "a.txt", key, "..\\..\\evil", new MemoryStream(new byte[1]))).Message);

            // Disabling reads blocks issuing tokens as well as direct reads.
            server.Install.Set(eFileStoreLib.CONFIG_DISABLE_FILEREAD_FUNCTIONS, "1");
            Assert.Contains("Function not available", Assert.ThrowsAny<FaultException>(() => client.GetFile(guid, key, DS)).Message);
            Assert.Contains("Function not available", Assert.ThrowsAny<FaultException>(() => client.GetToken(guid, key, DS)).Message);
        }

        [Fact]
        public void TheHealthCheckShowsTheServiceInfo()
        {
            // Each field name is looked for in the text, and among the values only DATA_VERSION is
            // checked.
            string text = eFileStoreHealthCheck.Program.ServiceInfoText(client);
            foreach (string name in new[] { "APP_FILEVERSION: ", "APP_FILENAME: eFileStoreLibrary.dll", "APP_BUILDDATE: ", "DATA_VERSION: 3.1" })
            {
                Assert.Contains(name, text);
            }
            // With no service at this address, ServiceInfoText returns a message naming the
            // address instead of the service info.
            var stopped = new IeFileStoreServiceClient(new BasicHttpBinding(), new EndpointAddress("http://127.0.0.1:9/eFileStore/soap"));
            Assert.StartsWith("eFileStore service could not be reached at http://127.0.0.1:9/eFileStore/soap", eFileStoreHealthCheck.Program.ServiceInfoText(stopped));
        }
    }
}
