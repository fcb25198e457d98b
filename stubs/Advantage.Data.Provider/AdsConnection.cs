// Stand-in for the Advantage .NET Data Provider and the Advantage Database Server, which can't be
// had here: the database lives in the data dictionary file (DataSource) and SQLite does the work
// through Mono.Data.Sqlite. Only the members that eFileStoreLibrary calls are here.
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace Advantage.Data.Provider
{
    public class AdsConnectionStringBuilder : DbConnectionStringBuilder
    {
        public string DataSource { get { return Get("Data Source"); } set { this["Data Source"] = value; } }
        public string UserID { get { return Get("User ID"); } set { this["User ID"] = value; } }
        public string Password { get { return Get("Password"); } set { this["Password"] = value; } }
        public bool ShowDeleted { get { return Get("ShowDeleted") == "True"; } set { this["ShowDeleted"] = value; } }
        public bool TrimTrailingSpaces { get { return Get("TrimTrailingSpaces") == "True"; } set { this["TrimTrailingSpaces"] = value; } }
        public string DDPassword { get { return Get("DDPassword"); } set { this["DDPassword"] = value; } }
        public string EncryptionType { get { return Get("EncryptionType"); } set { this["EncryptionType"] = value; } }
        public bool FIPS { get { return Get("FIPS") == "True"; } set { this["FIPS"] = value; } }
        public bool Pooling { get { return Get("Pooling") == "True"; } set { this["Pooling"] = value; } }

        private string Get(string key)
        {
            object value;
            return TryGetValue(key, out value) ? Convert.ToString(value) : "";
        }
    }

    public class AdsConnection : DbConnection
    {
        internal SqliteConnection Inner;

        public AdsConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public override string ConnectionString { get; set; }

        /// <summary>
        /// The data dictionary's path with its backslashes turned into slashes, since SQLite opens
        /// the file itself and MONO_IOMAP does not reach it.
        /// </summary>
        public override string DataSource
        {
            get { return new AdsConnectionStringBuilder { ConnectionString = ConnectionString }.DataSource.Replace('\\', '/'); }
        }

        public override string Database { get { return Path.GetFileNameWithoutExtension(DataSource); } }
        public override string ServerVersion { get { return "SQLite " + SqliteConnection.SQLiteVersion; } }
        public override ConnectionState State { get { return Inner == null ? ConnectionState.Closed : Inner.State; } }

        public override void Open()
        {
            // As with Advantage, a data dictionary that isn't there is an error.
            if (!File.Exists(DataSource))
            {
                throw new FileNotFoundException("The data dictionary does not exist: " + DataSource, DataSource);
            }
            Inner = new SqliteConnection("Data Source=" + DataSource + ";FailIfMissing=True");
            Inner.Open();
        }

        public override void Close()
        {
            if (Inner != null) Inner.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && Inner != null) Inner.Dispose();
            base.Dispose(disposing);
        }

        public override void ChangeDatabase(string databaseName)
        {
            throw new NotSupportedException();
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            return Inner.BeginTransaction(isolationLevel);
        }

        protected override DbCommand CreateDbCommand()
        {
            return new AdsCommand { Connection = this };
        }
    }
}
