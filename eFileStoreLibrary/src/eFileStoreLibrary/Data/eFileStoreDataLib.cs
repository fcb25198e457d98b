/*
 * Describes the store's tables as objects and turns them into provider-specific SQL for Advantage
 * or SQL Server, choosing the provider once from the configuration file. Table classes list their
 * fields and indexes in CreateFields, which runs from the base constructor. CreateTable,
 * UpgradeTable and the Exists checks instantiate a table type to read that definition and compare
 * it with the database catalog. Every query helper opens its own connection built from
 * GetConnectionString, except OpenSQL, whose reader closes the connection when it is closed.
 * Parameter names are prefixed through FormatSqlParamName so that placeholders in SQL text and
 * parameter objects match, and SQLWhereBuilder relies on this when it assembles WHERE clauses.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

using Advantage.Data.Provider;

using Lorverex.Vs;

namespace eFileStoreLibrary.Data {
	/// <summary>
	/// Static-only helper; being abstract it cannot be instantiated, and nearly every member
	/// branches on the cached provider type.
	/// </summary>
	public abstract class eFileStoreDataLib {
		private static EFileStoreDBType dbType;

		/// <summary>
		/// Reads the db type setting on first use and caches it. Only the exact lowercase values
		/// "advantage" and "sqlserver" are accepted; anything else throws and leaves the cache at
		/// dbNone, so the next access reads the file again. Assigning a value overrides the file,
		/// and assigning dbNone makes the next read consult the file again.
		/// </summary>
		public static EFileStoreDBType EFSDBType {
			get {
				if (dbType == EFileStoreDBType.dbNone) {
					SimpleXMLConfigFile cfgFile = eFileStoreLib.GetConfigFile();
					string dbTypeString = cfgFile.ReadString(eFileStoreLib.CONFIG_DB_TYPE, string.Empty);
					if(dbTypeString == "advantage") {
						dbType = EFileStoreDBType.dbAdvantage;
					} else if(dbTypeString == "sqlserver") {
						dbType = EFileStoreDBType.dbSQLServer;
					} else {
						throw new Exception("DB Type not specified in configuration file");
					}
				}
				return dbType;
			}
			set {
				dbType = value;
			}
		}

		/// <summary>
		/// For Advantage this returns the data dictionary path. For SQL Server it returns the
		/// display string "server (database)" rather than a path, which PrepareData logs.
		/// </summary>
		public static string GetDataLocation() {
			SimpleXMLConfigFile cfg = eFileStoreLib.GetConfigFile();
			if (EFSDBType == EFileStoreDBType.dbAdvantage) {
				string dataPath = cfg.ReadString(eFileStoreLib.CONFIG_DATA_DICT_PATH, string.Empty);

				// If the configured path is not found as given but ApplicationPath concatenated
				// with it exists, the combined string is used. Example: "data\efs.add" is absent
				// from the working directory but present under ApplicationPath, so ApplicationPath
				// + "data\efs.add" is returned.
				if((string.IsNullOrEmpty(dataPath)==false) && (System.IO.File.Exists(dataPath)==false) && System.IO.File.Exists(eFileStoreLib.ApplicationPath + dataPath)) {
					dataPath = eFileStoreLib.ApplicationPath + dataPath;
				}

				return dataPath;
			} else {
				return cfg.ReadString(eFileStoreLib.CONFIG_MSSQL_DBSERVER, string.Empty) + " (" +
					cfg.ReadString(eFileStoreLib.CONFIG_MSSQL_DBNAME, string.Empty) + ")";
			}
		}

		/// <summary>
		/// Builds a new connection string on every call from the configuration. For Advantage the
		/// data source is whatever GetDataLocation returns, and the connection uses a fixed account
		/// with deleted records hidden and trailing spaces trimmed.
		/// </summary>
		public static string GetConnectionString() {
			string result = string.Empty;
			SimpleXMLConfigFile cfg = eFileStoreLib.GetConfigFile();
			if (EFSDBType == EFileStoreDBType.dbAdvantage) {
				string sDataLoc = GetDataLocation();
				AdsConnectionStringBuilder connBuild = new AdsConnectionStringBuilder();
				connBuild.DataSource = sDataLoc;
				connBuild.UserID = "adssys";
				connBuild.Password = "<ads-password>";
				connBuild.ShowDeleted = false;
				connBuild.TrimTrailingSpaces = true;

				// In FIPS mode the dictionary password, AES256 encryption and the FIPS flag are
				// added on top of the same account.
				if (cfg.ReadBool(eFileStoreLib.CONFIG_FIPS_MODE, false)) {
					connBuild.DDPassword = "<data-dictionary-password>";
					connBuild.EncryptionType = "AES256";
					connBuild.FIPS = true;
				}

				// With pooling off, closing a connection releases it instead of returning it to a
				// pool.
				connBuild.Pooling = false;
				result = connBuild.ConnectionString;
			} else if (EFSDBType == EFileStoreDBType.dbSQLServer) {
				string serverName = cfg.ReadString(eFileStoreLib.CONFIG_MSSQL_DBSERVER, string.Empty);
				string databaseName = cfg.ReadString(eFileStoreLib.CONFIG_MSSQL_DBNAME, string.Empty);
				string userId = cfg.ReadString(eFileStoreLib.CONFIG_MSSQL_DBUSER, string.Empty);
				string password = cfg.ReadString(eFileStoreLib.CONFIG_MSSQL_DBPASSWORD, string.Empty);
				SqlConnectionStringBuilder connBuild = new SqlConnectionStringBuilder();
				connBuild.DataSource = serverName;
				connBuild.InitialCatalog = databaseName;
				// An empty user name selects Windows integrated security; any non-empty name
				// switches to SQL Server authentication with the configured password.
				connBuild.IntegratedSecurity = (userId == string.Empty);
				if (userId != string.Empty) {
					// Use SQL Server Authentication
					connBuild.UserID = userId;
					connBuild.Password = password;
				}
				result = connBuild.ConnectionString;
			}
			return result;
		}

		/// <summary>
		/// Returns a new connection that is not yet open on each call; the caller opens and
		/// disposes it.
		/// </summary>
		public static DbConnection GetDbConnection() {
			if (EFSDBType == EFileStoreDBType.dbAdvantage) {
				return new AdsConnection(GetConnectionString());
			} else if (EFSDBType == EFileStoreDBType.dbSQLServer) {
				return new SqlConnection(GetConnectionString());
			}
			return null;
		}

		public static DbCommand GetSqlCommand() {
			return GetSqlCommand(false);
		}

		/// <summary>
		/// Creates an empty command for the active provider. With createNewConnection it also
		/// attaches a new connection, which is left closed for the caller to open and dispose.
		/// </summary>
		public static DbCommand GetSqlCommand(bool createNewConnection) {
			DbCommand result = null;
			if(EFSDBType == EFileStoreDBType.dbAdvantage) {
				result = new AdsCommand();
			} else if(EFSDBType == EFileStoreDBType.dbSQLServer) {
				result = new SqlCommand();
			}
			if(createNewConnection && (result != null)) {
				result.Connection = GetDbConnection();
			}
			return result;
		}

		public static DbParameter GetNewSqlParameter(string name, string value) {
			DbParameter result = GetNewSqlParameter(name, DbType.String);
			result.Value = value;
			return result;
		}

		public static DbParameter GetNewSqlParameter(string name, DateTime value) {
			DbParameter result = GetNewSqlParameter(name, DbType.DateTime);
			result.Value = value;
			return result;
		}

		public static DbParameter GetNewSqlParameter(string name, DbType type) {
			name = FormatSqlParamName(name);
			if (EFSDBType == EFileStoreDBType.dbAdvantage) {
				return new AdsParameter(name, type);
			} else if (EFSDBType == EFileStoreDBType.dbSQLServer) {
				return new SqlParameter(name, type);
			} else {
				return null;
			}
		}

		/// <summary>
		/// The same prefix goes into SQL text and into parameter objects, so the two agree.
		/// </summary>
		public static string FormatSqlParamName(string name) {
			if (EFSDBType == EFileStoreDBType.dbAdvantage) {
				return ":" + name;
			} else if (EFSDBType == EFileStoreDBType.dbSQLServer) {
				return "@" + name;
			} else {
				return name;
			}
		}

		#region Execute / Open SQL Statement

		public static void ExecuteSQL(string sql) {
			ExecuteSQL(sql, null, null);
		}

		public static void ExecuteSQL(string sql, List<DbParameter> queryParams) {
			ExecuteSQL(sql, null, queryParams);
		}

		public static void ExecuteSQL(string sql, int? timeOutMins) {
			ExecuteSQL(sql, timeOutMins, null);
		}

		/// <summary>
		/// Opens a dedicated connection, runs a non-query, and disposes the connection at the end
		/// of the using block even if execution throws. TimeOutMins is in minutes and is converted
		/// to seconds, so 10 becomes 600; null keeps the provider's default timeout.
		/// </summary>
		public static void ExecuteSQL(string sql, int? TimeOutMins, List<DbParameter> queryParams) {
			using (DbConnection dbConn = GetDbConnection()) {
				DbCommand comm = GetSqlCommand();
				comm.Connection = dbConn;
				dbConn.Open();
				comm.CommandText = sql;
				if (queryParams != null) {
					comm.Parameters.AddRange(queryParams.ToArray());
				}
				if (TimeOutMins != null) {
					comm.CommandTimeout = (int)TimeOutMins * 60;
				}
				comm.ExecuteNonQuery();
				dbConn.Close();
			}
		}

		public static object ExecuteSQLScalar(string sql) {
			return ExecuteSQLScalar(sql, null);
		}

		/// <summary>
		/// Same pattern as ExecuteSQL but returns the first column of the first row. The value is
		/// read before the connection is disposed, and no timeout can be set.
		/// </summary>
		public static object ExecuteSQLScalar(string sql, List<DbParameter> queryParams) {
			object result;
			using (DbConnection dbConn = GetDbConnection()) {
				DbCommand comm = GetSqlCommand();
				comm.Connection = dbConn;
			   	dbConn.Open();
				comm.CommandText = sql;
				if (queryParams != null) {
					comm.Parameters.AddRange(queryParams.ToArray());
				}
				result = comm.ExecuteScalar();
				dbConn.Close();
			}
			return result;
		}

		/// <summary>
		/// Returns an open reader. CommandBehavior.CloseConnection makes closing the reader close
		/// the connection, including a connection the caller passed in, so the caller must close or
		/// dispose the reader. A null dbConn makes the method create its own connection, and a
		/// connection that is already open is used as is.
		/// </summary>
		public static DbDataReader OpenSQL(string sql, DbConnection dbConn, List<DbParameter> queryParams, int? TimeOutMins) {
			bool ownConnection = dbConn == null;
			if (dbConn == null) {
				dbConn = GetDbConnection();
			}
			DbCommand comm = GetSqlCommand();
			if (TimeOutMins == null) {
				// With no timeout given, queries get 2 minutes, which is 120 seconds; ExecuteSQL
				// in the same case keeps the provider default.
				TimeOutMins = 2;
			}
			comm.CommandTimeout = (int)TimeOutMins * 60;
			comm.Connection = dbConn;
			if (dbConn.State != System.Data.ConnectionState.Open) {
				dbConn.Open();
			}
			comm.CommandText = sql;
			if (queryParams != null) {
				comm.Parameters.AddRange(queryParams.ToArray());
			}
			try {
				return comm.ExecuteReader(CommandBehavior.CloseConnection);
			} catch {
				// No reader took the connection opened here, so it is closed now.
				if (ownConnection) {
					dbConn.Close();
				}
				throw;
			}
		}

		public static DbDataReader OpenSQL(string sql, DbConnection dbConn) {
			return OpenSQL(sql, dbConn, null, null);
		}

		public static DbDataReader OpenSQL(string sql, List<DbParameter> queryParams) {
			return OpenSQL(sql, null, queryParams, null);
		}

		public static DbDataReader OpenSQL(string sql, int? TimeOutMins) {
			return OpenSQL(sql, null, null, TimeOutMins);
		}
		
		public static DbDataReader OpenSQL(string sql) {
			return OpenSQL(sql, null, null, null);
		}

		/// <summary>
		/// Attaches a typed parameter to an existing command. The name is passed bare and gets its
		/// provider prefix inside GetNewSqlParameter.
		/// </summary>
		public static void AddParam(DbCommand comm, string name, string value) {
			DbParameter param = GetNewSqlParameter(name, value);
			comm.Parameters.Add(param);
		}

		public static void AddParam(DbCommand comm, string name, DateTime value) {
			DbParameter param = GetNewSqlParameter(name, DbType.DateTime);
			param.Value = value;
			comm.Parameters.Add(param);
		}

		public static void AddParam(DbCommand comm, string name, int value) {
			DbParameter param = GetNewSqlParameter(name, DbType.Int32);
			param.Value = value;
			comm.Parameters.Add(param);
		}
		#endregion

		#region Database patching
		/// <summary>
		/// Counts catalog rows for the table name, which is bound as a parameter. On Advantage it
		/// counts the table's rows in system.columns, so a table counts as present when it has at
		/// least one column. On SQL Server it counts user tables (type 'U') in sysobjects.
		/// </summary>
		public static bool TableExists(string tableName) {
			string sql = string.Empty;
			if (EFSDBType == EFileStoreDBType.dbAdvantage) {
				sql = "select count(*) from system.columns where parent = " + FormatSqlParamName("tableName");
			} else if (EFSDBType == EFileStoreDBType.dbSQLServer) {
				sql = "select count(*) from sysobjects where type = 'U' and name = " + FormatSqlParamName("tableName");
			}
			List<DbParameter> queryParams = new List<DbParameter> { GetNewSqlParameter("tableName", tableName ?? string.Empty) };
			// The scalar is unboxed straight to int, so the provider must return count(*) as a
			// 32-bit integer or the cast throws.
			int iTableCnt = (int)ExecuteSQLScalar(sql, queryParams);
			return iTableCnt > 0;
		}

		/// <summary>
		/// Instantiates t to learn its TableName. A type that is not an EFileStoreTable gives false
		/// without querying.
		/// </summary>
		public static bool TableExists(Type t) {
			bool result = false;
			EFileStoreTable table = TableFromType(t);
			if(table != null) {
				result = TableExists(table.TableName);
			}
			return result;
		}

		/// <summary>
		/// Builds one batch and runs it with a single ExecuteSQL: CREATE TABLE with the fields in
		/// list order joined by commas, then one CREATE INDEX statement per index. For TokenTable
		/// on SQL Server the table part is "CREATE TABLE [Token] (\nToken varchar (32),\nGUID
		/// varchar (32),\nExpiry datetime\n);\n". Types that are not tables are ignored.
		/// </summary>
		public static void CreateTable(Type t) {
			EFileStoreTable table = TableFromType(t);
			if(table != null) {
				string sql = "CREATE TABLE [" + table.TableName + "] (\n";

				for(int iField = 0; iField < table.Fields.Count; iField++) {
					sql = sql + table.Fields[iField].CreateFieldSQL;
					if (iField < table.Fields.Count - 1) {
						sql = sql + ",\n";
					}
				}
				sql = sql + "\n);\n";

				for (int iIndex=0; iIndex<table.Indexes.Count; iIndex++) {
					sql = sql + table.Indexes[iIndex].CreateIndexSQL + "\n";
				}
				eFileStoreLib.Logger.Info("Creating table: " + sql);
				ExecuteSQL(sql);

				// On Advantage a second statement sets the table's TABLE_AUTO_CREATE property once
				// the table exists.
				if (EFSDBType == EFileStoreDBType.dbAdvantage) {
					sql = "EXECUTE PROCEDURE sp_ModifyTableProperty('" + table.TableName + "', 'TABLE_AUTO_CREATE', 'TRUE', '', '');";
					ExecuteSQL(sql);
				}
			}
		}

		/// <summary>
		/// Creates a missing table outright. For an existing table it only adds the fields and
		/// indexes the catalog does not report, and never drops or changes existing columns. Fields
		/// are handled before indexes because CREATE INDEX names a column that must already exist.
		/// </summary>
		public static void UpgradeTable(Type t) {
			if(TableExists(t) == false) {
				CreateTable(t);
			} else {
				EFileStoreTable table = TableFromType(t);
				if(table != null) {
					for(int i=0; i<table.Fields.Count; i++) {
						if(FieldExists(table.Fields[i]) == false) {
							AddFieldToTable(table.Fields[i]);
						}
					}
					for(int i=0; i<table.Indexes.Count; i++) {
						if(IndexExists(table.Indexes[i]) == false) {
							AddIndexToTable(table.Indexes[i]);
						}
					}
				}
			}
		}

		/// <summary>
		/// Checks the catalog for a column of the field's owner table, binding both names as
		/// parameters. field.OwnerTable must be set, which AddGenericField does.
		/// </summary>
		public static bool FieldExists(EFileStoreField field) {
			string sql;
			if (EFSDBType == EFileStoreDBType.dbAdvantage) {
				sql = "select count(*) from system.columns where parent = " + FormatSqlParamName("tableName") + " and [name] = " + FormatSqlParamName("fieldName") + ";";
			} else {
				sql = "select count(*) from sys.columns where Name = " + FormatSqlParamName("fieldName") + " and Object_ID = Object_ID(" + FormatSqlParamName("tableName") + ");";
			}
			List<DbParameter> queryParams = new List<DbParameter> {
				GetNewSqlParameter("tableName", field.OwnerTable.TableName ?? string.Empty),
				GetNewSqlParameter("fieldName", field.FieldName ?? string.Empty)
			};
			int iColCount = (int)ExecuteSQLScalar(sql, queryParams);
			return iColCount > 0;
		}

		/// <summary>
		/// Advantage syntax uses ADD COLUMN where SQL Server takes plain ADD. The ALTER runs with a
		/// 10-minute (600-second) timeout.
		/// </summary>
		public static void AddFieldToTable(EFileStoreField field) {
			string sql = "ALTER TABLE " + field.OwnerTable.TableName + "\nADD " +
				((EFSDBType == EFileStoreDBType.dbAdvantage) ? "COLUMN " : string.Empty) + 
				field.CreateFieldSQL + ";";
			eFileStoreLib.Logger.Info("Adding field " + field.OwnerTable.TableName + "." + field.FieldName + ": " + sql);
			ExecuteSQL(sql, 10);
		}

		/// <summary>
		/// Counts catalog rows matching both the index name and its owner table's name, so the same
		/// index name on another table is not counted.
		/// </summary>
		public static bool IndexExists(EFileStoreIndex index) {
			string sql;
			if (EFSDBType == EFileStoreDBType.dbAdvantage) {
				sql = "select count(*) from system.indexes where [name] = " + FormatSqlParamName("indexName") + " AND Parent =" + FormatSqlParamName("tableName");
			} else {
				sql = "select count(*) from sys.indexes where Name = " + FormatSqlParamName("indexName") + " and Object_ID = Object_ID(" +
					FormatSqlParamName("tableName") + "); ";
			}
			List<DbParameter> queryParams = new List<DbParameter> {
				GetNewSqlParameter("indexName", index.IndexName ?? string.Empty),
				GetNewSqlParameter("tableName", index.IndexedField.OwnerTable.TableName ?? string.Empty)
			};
			int iIndexCount = (int)ExecuteSQLScalar(sql, queryParams);
			return iIndexCount > 0;
		}

		/// <summary>
		/// Runs the index's own CREATE INDEX text with the provider's default timeout.
		/// </summary>
		public static void AddIndexToTable(EFileStoreIndex index) {
			ExecuteSQL(index.CreateIndexSQL);
		}

		/// <summary>
		/// Activator.CreateInstance needs a public parameterless constructor. Construction runs
		/// CreateFields, so the returned object carries its full field and index lists; types that
		/// are not EFileStoreTable yield null.
		/// </summary>
		static EFileStoreTable TableFromType(Type t) {
			EFileStoreTable result = null;
			object oTable = Activator.CreateInstance(t);
			if(oTable is EFileStoreTable) {
				result = oTable as EFileStoreTable;
			}
			return result;
		}

		#endregion
	}

	/// <summary>
	/// One column definition. OwnerTable links back to the table and must be set before
	/// FieldExists, AddFieldToTable or CreateIndexSQL use the field.
	/// </summary>
	public class EFileStoreField {
		public EFileStoreField(string fieldName, DbType fieldType) {
			this.FieldName = fieldName;
			this.FieldType = fieldType;
		}

		public DbType FieldType {
			get;
			set;
		}

		public string FieldName {
			get;
			set;
		}
		
		/// <summary>
		/// Only String fields put the width into their column type; Int32 and DateTime fields never
		/// read it.
		/// </summary>
		public int FieldWidth {
			get;
			set;
		} = -1;

		public string DefaultValue {
			get;
			set;
		}

		public bool Required {
			get;
			set;
		}

		public bool Indexed {
			get;
			set;
		}

		public EFileStoreTable OwnerTable {
			get;
			set;
		}

		/// <summary>
		/// Column clause for CREATE TABLE and ALTER TABLE. Example: Uploaded, width 1, default "N",
		/// not required, gives "Uploaded varchar (1) DEFAULT 'N'" on SQL Server and "Uploaded char
		/// (1) DEFAULT 'N'" on Advantage. Required adds NOT NULL, which on Advantage is a
		/// constraint with an error message naming the field.
		/// </summary>
		public string CreateFieldSQL {
			get {
				string result = FieldName + " " + DBType();
				if(Required) {
					if(eFileStoreDataLib.EFSDBType == EFileStoreDBType.dbAdvantage) {
						result = result + " CONSTRAINT NOT NULL CONSTRAINT ERROR MESSAGE '" + FieldName + " must not be NULL'";
					} else {
						result = result + " NOT NULL";
					}
				}
				if((string.IsNullOrEmpty(DefaultValue)==false)) {
					result = result + " DEFAULT '" + DefaultValue + "'";
				}
				return result;
			}
		}

		public override string ToString() {
			return FieldName;
		}

		/// <summary>
		/// Maps only String, DateTime and Int32 to column types for the active provider. Any other
		/// DbType throws, which also makes CreateTable and AddFieldToTable fail for that field.
		/// </summary>
		private string DBType() {
			string result;
			if(FieldType == DbType.String) {
				result = (eFileStoreDataLib.EFSDBType == EFileStoreDBType.dbSQLServer) ? "varchar (" + FieldWidth.ToString() + ")" : "char (" + FieldWidth.ToString() + ")";
			} else if(FieldType == DbType.DateTime) {
				result = (eFileStoreDataLib.EFSDBType == EFileStoreDBType.dbSQLServer) ? "datetime" : "timestamp";
			} else if(FieldType == DbType.Int32) {
				result = (eFileStoreDataLib.EFSDBType == EFileStoreDBType.dbSQLServer) ? "int" : "integer";
			} else {
				throw new Exception("Unrecognized DBType: " + FieldType.ToString());
			}
			return result;
		}

		/// <summary>
		/// Returns a column expression: CAST to BIGINT on SQL Server, Convert to SQL_DOUBLE on
		/// Advantage. Calling it on a field that is not Int32 throws.
		/// </summary>
		public string AsInt64SQL() {
			if(FieldType != DbType.Int32) {
				throw new Exception("AsInt64SQL called on non-Int32 field: " + FieldName);
			} else {
				if(eFileStoreDataLib.EFSDBType == EFileStoreDBType.dbSQLServer) {
					return "CAST(" + FieldName + " AS BIGINT)";
				} else {
					return "Convert(" + FieldName + ", SQL_DOUBLE)";
				}
			}
		}
	}

	public class EFileStoreIndex {
		public EFileStoreIndex(string name, EFileStoreField field) {
			this.IndexName = name;
			this.IndexedField = field;
		}

		public string IndexName {
			get;
			set;
		}

		public EFileStoreField IndexedField {
			get;
			set;
		}

		/// <summary>
		/// Example: the FileList Deleted index gives "CREATE INDEX DELETED ON FileList (Deleted);".
		/// </summary>
		public string CreateIndexSQL {
			get {
				return "CREATE INDEX " + IndexName + " ON " + IndexedField.OwnerTable.TableName + " (" + IndexedField.FieldName + ");";
			}
		}
	}

	/// <summary>
	/// The constructor calls the abstract CreateFields, so each subclass sets TableName and fills
	/// Fields and Indexes while the base constructor runs. Field initializers run before that call,
	/// so the lists are ready, but subclass constructor bodies run only afterwards. Every new
	/// instance rebuilds its own definition lists.
	/// </summary>
	public abstract class EFileStoreTable {
		public string TableName;

		public abstract void CreateFields();

		/// <summary>
		/// List order is the column order in CREATE TABLE.
		/// </summary>
		public List<EFileStoreField> Fields = new List<EFileStoreField>(); 
		public List<EFileStoreIndex> Indexes = new List<EFileStoreIndex>();

		public EFileStoreTable() {
			CreateFields();
		}

		public EFileStoreIndex AddIndex(string indexName, EFileStoreField indexedField) {
			EFileStoreIndex result = new EFileStoreIndex(indexName, indexedField);
			this.Indexes.Add(result);
			return result;
		}

		/// <summary>
		/// Sets OwnerTable, which the index SQL and the catalog checks read, then appends the field
		/// to Fields.
		/// </summary>
		EFileStoreField AddGenericField(string AFieldName, DbType ADBType) {
			EFileStoreField result = new EFileStoreField(AFieldName, ADBType);
			result.OwnerTable = this;
			Fields.Add(result);
			return result;
		}

		public EFileStoreField AddStringField(string AFieldName, int AFieldWidth) {
			return AddStringField(AFieldName, AFieldWidth, string.Empty);
		}

		public EFileStoreField AddStringField(string AFieldName, int AFieldWidth, string ADefaultValue) {
			EFileStoreField result = AddGenericField(AFieldName, DbType.String);
			result.DefaultValue = ADefaultValue;
			result.FieldWidth = AFieldWidth;
			return result;
		}

		public EFileStoreField AddDateTimeField(string AFieldName) {
			return AddGenericField(AFieldName, System.Data.DbType.DateTime);
		}

		public EFileStoreField AddIntegerField(string AFieldName) {
			return AddGenericField(AFieldName, DbType.Int32);
		}

		/// <summary>
		/// Returns new instances of the three tables, each with its definition already built by its
		/// constructor.
		/// </summary>
		public static List<EFileStoreTable> GetAllTables() {
			return new List<EFileStoreTable>(new EFileStoreTable[] {
				new FileListTable(),
				new TokenTable(),
				new EFSInfoTable()
			});
		}

		public override string ToString() {
			return TableName;
		}
	}

	public class FileListTable : EFileStoreTable {
		public EFileStoreField sfdGUID {
			get;
			private set;
		}

		public EFileStoreField sfdFileName {
			get;
			private set;
		}

		public EFileStoreField dfdDateAdded {
			get;
			private set;
		}

		public EFileStoreField dfdLastDownload {
			get;
			private set;
		}

		public EFileStoreField sfdFolder {
			get;
			private set;
		}

		public EFileStoreField sfdUploaded {
			get;
			private set;
		}

		public EFileStoreField sfdDeleted {
			get;
			private set;
		}

		public EFileStoreField dfdDeletedDate {
			get;
			private set;
		}

		public EFileStoreField nfdFileSize {
			get;
			private set;
		}

		public EFileStoreIndex DeletedIndex {
			get;
			private set;
		}

		public EFileStoreIndex UploadedIndex {
			get;
			private set;
		}

		public EFileStoreField sfdFileMD5 {
			get;
			private set;
		}

		/// <summary>
		/// Column order here is the CREATE TABLE order. The two one-character flags default to 'N',
		/// and each gets an index named by its upper-cased field name, DELETED and UPLOADED.
		/// </summary>
		public override void CreateFields() {
			TableName = "FileList";
			sfdGUID = AddStringField("GUID", 32);
			sfdFileName = AddStringField("FileName", 255);
			dfdDateAdded = AddDateTimeField("DateAdded");
			dfdLastDownload = AddDateTimeField("LastDownload");
			sfdFolder = AddStringField("Folder", 100);
			sfdUploaded = AddStringField("Uploaded", 1, "N");
			sfdDeleted = AddStringField("Deleted", 1, "N");
			dfdDeletedDate = AddDateTimeField("DeletedDate");
			nfdFileSize = AddIntegerField("FileSize");
			sfdFileMD5 = AddStringField("FileMD5", 32);

			DeletedIndex = AddIndex(sfdDeleted.FieldName.ToUpper(), sfdDeleted);
			UploadedIndex = AddIndex(sfdUploaded.FieldName.ToUpper(), sfdUploaded);
		}
  }

	/// <summary>
	/// Collects conditions that are joined with AND and whose values are passed as parameters.
	/// SQL() produces the text and Params the matching parameter objects, both in the order the
	/// clauses were added.
	/// </summary>
	public class SQLWhereBuilder {
		List<WhereClause> clauses = new List<WhereClause>();
		public List<DbParameter> Params {
			get {
				return (from c in clauses
						select c.Param).ToList();
			}
		}

		/// <summary>
		/// Logging aid that lists each bare parameter name with its value, one per line.
		/// </summary>
		public string ParamsAsString {
			get {
				StringBuilder result = new StringBuilder();
				foreach (var c in clauses) {
					result.AppendLine(string.Format("{0} = {1}", c.ParamName, c.Param.Value));
				}
				return result.ToString();
			}
		}

		/// <summary>
		/// Empties the clauses, so later parameter names start again from the bare field name.
		/// </summary>
		public void Clear() {
			clauses.Clear();
		}

		public void AddWhere(EFileStoreField field, string value, WhereClauseType type = WhereClauseType.Equal) {
			AddWhere(field.FieldName, value, type);
		}

		public void AddWhere(EFileStoreField field, DateTime value, WhereClauseType type = WhereClauseType.Equal) {
			AddWhere(field.FieldName, value, type);
		}

		public void AddWhere(string field, DateTime value, WhereClauseType type = WhereClauseType.Equal) {
			string paramName = GetUniqueParamName(field);
			clauses.Add(new WhereClause {
				Field = field,
				ParamName = paramName,
				Param = eFileStoreDataLib.GetNewSqlParameter(paramName, value),
				Type = type
			});
		}

		public void AddWhere(string field, string value, WhereClauseType type = WhereClauseType.Equal) {
			string paramName = GetUniqueParamName(field);
			clauses.Add(new WhereClause {
				Field = field,
				ParamName = paramName,
				Param = eFileStoreDataLib.GetNewSqlParameter(paramName, value),
				Type = type
			});
		}

		public string SQL() {
			string result = string.Empty;
			foreach (var clause in clauses) {
				if(result.Length > 0) {
					result += " AND" + Environment.NewLine;
				}
				string whereType;
				switch (clause.Type) {
					case WhereClauseType.NotEqual:
						whereType = "<>";
						break;

					case WhereClauseType.GreaterThan:
						whereType = ">";
						break;

					case WhereClauseType.LessThan:
						whereType = "<";
						break;

					default:
						whereType = "=";
						break;
				}
				result += "(" + clause.Field + " " + whereType + " " + eFileStoreDataLib.FormatSqlParamName(clause.ParamName) + ")";
			}
			return result;
		}

		/// <summary>
		/// Keeps names distinct when a field is used more than once: the first clause on Folder
		/// gets Folder, the next gets Folder1, then Folder2, because i is post-incremented from 1.
		/// </summary>
		private string GetUniqueParamName(string field) {
			string paramName = field;
			int i = 1;
			while (clauses.Any(c => c.ParamName == paramName)) {
				paramName = field + i++;
			}
			return paramName;
		}
	}

	public enum WhereClauseType {
		Equal,
		NotEqual,
		GreaterThan,
		LessThan
	}

	/// <summary>
	/// dbNone is the "not read yet" value that the EFSDBType getter tests.
	/// </summary>
	public enum EFileStoreDBType {
		dbNone,
		dbAdvantage,
		dbSQLServer
	}

	/// <summary>
	/// ParamName is stored without the provider prefix; SQL() adds the prefix when it writes the
	/// placeholder.
	/// </summary>
	public class WhereClause {
		public string Field { get; set; }
		public string ParamName { get; set; }
		public WhereClauseType Type { get; set; }
		public DbParameter Param { get; set; }
	}

	public class TokenTable : EFileStoreTable {
		public EFileStoreField sfdToken {
			get;
			private set;
		}

		public EFileStoreField sfdGUID {
			get;
			private set;
		}

		public EFileStoreField dfdExpiry {
			get;
			private set;
		}

		/// <summary>
		/// Token and GUID are 32-character strings and Expiry is a date-time; no indexes are
		/// defined.
		/// </summary>
		public override void CreateFields() {
			TableName = "Token";
			sfdToken = AddStringField("Token", 32);
			sfdGUID = AddStringField("GUID", 32);
			dfdExpiry = AddDateTimeField("Expiry");
		}
	}

	public class EFSInfoTable : EFileStoreTable {
		public EFileStoreField sfdDataVersion {
			get;
			private set;
		}

		/// <summary>
		/// DataVersion is 5 characters wide, and SetDataVersion pads the stored version to that
		/// width.
		/// </summary>
		public override void CreateFields() {
			TableName = "efsInfo";
			sfdDataVersion = AddStringField("DataVersion", 5);
		}
	}
}
