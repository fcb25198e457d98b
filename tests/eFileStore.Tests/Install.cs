/*
 * Gives each test its own temporary install folder, holding the data dictionary copied from the
 * test output. It points the static eFileStoreLib at that folder and clears two of the library's
 * private statics through reflection, then deletes the folder on Dispose. Because that library
 * state is process-wide, test parallelization is switched off for the whole assembly.
 */
using System;
using System.IO;
using System.Reflection;
using eFileStoreLibrary;
using eFileStoreLibrary.Data;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace eFileStore.Tests
{
    /// <summary>
    /// A fresh install folder in the temp folder, holding the shipped data dictionary, that the
    /// library takes as its application path; the library's per-process caches start again.
    /// </summary>
    public class Install : IDisposable
    {
        public readonly string Dir;

        public Install()
        {
            // The trailing slash lets callers build paths such as data/ or logs/ by plain
            // concatenation.
            Dir = Path.Combine(Path.GetTempPath(), "efs-" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(Dir + "data");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "EFileStore.add"), Dir + "data/EFileStore.add");
            eFileStoreDataLib.EFSDBType = EFileStoreDBType.dbNone;
            // These fields are private, so they are reset by reflection. GetField gives null for a
            // missing name, so a renamed field fails here with a NullReferenceException.
            SetStatic("_customFileStorageFolders", null);
            SetStatic("LAST_PRUNE", DateTime.MinValue);
            eFileStoreLib.ApplicationPath = Dir;
        }

        public static void SetStatic(string field, object value)
        {
            typeof(eFileStoreLib).GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, value);
        }

        public static string AuthKey
        {
            get { return (string)typeof(eFileStoreLib).GetField("AUTH_KEY", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null); }
        }

        public void Set(string name, string value)
        {
            eFileStoreLib.GetConfigFile().WriteString(name, value);
        }

        public void Dispose()
        {
            // An IOException from the delete is swallowed, leaving the folder behind rather than
            // failing the test.
            try { Directory.Delete(Dir, true); } catch (IOException) { }
        }
    }
}
