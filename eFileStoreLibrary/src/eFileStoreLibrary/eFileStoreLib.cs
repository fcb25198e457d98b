/*
 * Manages a store of files kept on disk and listed in a database table, with one folder per
 * dataset GUID. Static lazily cached values (application path, custom folders, logger) feed the
 * path helpers, which resolve a dataset's storage folder from settings.xml, either a custom
 * per-dataset folder or a subfolder of the global root. The record methods insert, update,
 * soft-delete or hard-delete filelist rows, and the file helpers build on-disk names as GUID plus
 * a mangled extension. Download tokens are issued with an expiry, resolved back to file GUIDs and
 * pruned. SetupService must run first so that settings are defaulted and the database is prepared
 * before any of this is used.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Web.Hosting;
using System.Xml.Linq;
using Lorverex.Vs;
using Lorverex.Vs.Delphree.Lib;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using eFileStoreLibrary.CyriVoSvcProxy;
using NLog;
using eFileStoreLibrary.Data;
using System.Xml;
using eFileStoreLibrary.Config;

namespace eFileStoreLibrary {
    /// <summary>
    /// Abstract and all-static, so it is used only through its type name. Every setting read goes
    /// through GetConfigFile, which builds a new config object on each call. Only the three lazy
    /// properties cache anything between calls.
    /// </summary>
    public abstract class eFileStoreLib {

        #region Fields

        /// <summary>
        /// CheckKey compares callers' keys against this value with an exact, case-sensitive match.
        /// </summary>
        private static string AUTH_KEY = "YOUR_AUTH_KEY";

        /// <summary>
        /// Set to true only at the end of SetupService, after every step has completed without
        /// throwing.
        /// </summary>
        public static bool SERVICE_IS_SET_UP = false;

        /// <summary>
        /// These are the key names used with the config file's Read/Write methods. They are public
        /// static and not readonly, so they are shared process-wide.
        /// </summary>
        public static string CONFIG_DB_TYPE = "dbtype";
        public static string CONFIG_DATA_DICT_PATH = "datadictpath";
        public static string CONFIG_MSSQL_DBSERVER = "dbserver";
        public static string CONFIG_MSSQL_DBNAME = "dbname";
        public static string CONFIG_MSSQL_DBUSER = "dblogin";
        public static string CONFIG_MSSQL_DBPASSWORD = "dbpassword";
        public static string CONFIG_FILE_STORAGE_FOLDER = "FileStoreFolder";
        public static string CONFIG_FILE_STORAGE_FOLDERS_SECTION = "FileStoreFoldersCustom";
        public static string CONFIG_FILE_STORAGE_FOLDER_TAGNAME = "folder";
        public static string CONFIG_FILE_STORAGE_FOLDERS_DBGUID_ATTRIBUTE = "DatasetGUID";
        public static string CONFIG_FILE_STORAGE_FOLDERS_PROVIDERNAME_ATTRIBUTE = "ProviderName";
        public static string CONFIG_FIPS_MODE = "fipsmode";
        public static string CONFIG_PROVIDER_NAME = "providername";
        public static string CONFIG_SPLIT_STORAGE_FOLDER = "splitstoragefolder";
        public static string CONFIG_ALLOW_FILELIST_FUNCTIONS = "AllowFileListFunctions";
        public static string CONFIG_DISABLE_FILEREAD_FUNCTIONS = "DisableFileReadFunctions";

        public static string CONFIG_CLIENT_MODE = "clientmode";
        public static string CONFIG_CLIENT_DESTURL = "destefilestoreurl";
        public static string CONFIG_CLIENT_DATADICT = "clientdatadictpath";
        public static string CONFIG_CLIENT_REPLICATION_SECTION = "replication";
        public static string CONFIG_CLIENT_REPLICATION_PROVIDERNAME = "ProviderName";
        public static string CONFIG_CLIENT_REPLICATION_TIMER_INTERVAL = "timerinterval";
        public static string CONFIG_CLIENT_REPLICATION_CHUNK_SIZE = "chunksize";
        public static string CONFIG_CLIENT_REPLICATION_SLEEP_TIME = "sleeptime";

        /// <summary>
        /// Starts at default(DateTime), which is DateTime.MinValue, so the first PruneTokens call
        /// in a process always runs.
        /// </summary>
        private static DateTime LAST_PRUNE;

        /// <summary>
        /// Backing field for ApplicationPath. An empty value here means "not resolved yet".
        /// </summary>
        private static string _applicationPath;
        /// <summary>
        /// Caches the custom folders after their first read, so later edits to the settings file
        /// are not seen until the process restarts.
        /// </summary>
        private static Dictionary<string, CustomStorageFolder> _customFileStorageFolders;
        private static NLog.ILogger _logger;

        #endregion

        #region Public Methods

        /// <summary>
        /// Resolved lazily through GetAppPath on first read. Assigning null or an empty string
        /// makes the next read resolve it again. Every settings, data and log path in this class is
        /// built by appending to this value, so it has to end with a backslash.
        /// </summary>
        public static string ApplicationPath {
            get {
                if (string.IsNullOrEmpty(_applicationPath)) {
                    _applicationPath = GetAppPath();
                }
                return _applicationPath;
            }
            set {
                _applicationPath = value;
            }
        }

        /// <summary>
        /// Filled on first access from the settings file. CheckStorageFolders, GetCustomStoragePath
        /// and GetStoragePath all read the same cached dictionary.
        /// </summary>
        public static Dictionary<string, CustomStorageFolder> CustomFileStorageFolders {
            get {
                if (_customFileStorageFolders == null) {
                    _customFileStorageFolders = eFileStoreLib.GetConfigFile().GetCustomFolders();
                }
                return _customFileStorageFolders;
            }
        }

        /// <summary>
        /// The first access also writes a banner line naming the executable (command-line argument
        /// 0). This marks where each process's log output begins.
        /// </summary>
        public static NLog.ILogger Logger {
            get {
                if (_logger == null) {
                    _logger = LogManager.GetCurrentClassLogger();
                    _logger.Info("***** Log Starts for " + Environment.GetCommandLineArgs()[0] + " *****");
                }
                return _logger;
            }
        }

        /// <summary>
        /// Writes each of the three ADS.ini keys only when it is missing or blank, so values an
        /// administrator has already set are kept. Failures are reported through
        /// SendLightBulbMessage rather than thrown.
        /// </summary>
        public static void DefaultAdsIniSettings() {
            try {
                // ADS.ini is looked for beside the entry assembly. If GetEntryAssembly returns
                // null, as it can in hosted processes, the resulting exception is caught below.
                IniFile oAdsIni = new IniFile(Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().Location), "ADS.ini"));
                if (string.IsNullOrEmpty(oAdsIni.ReadValue("Settings", "MTIER_LOCAL_CONNECTIONS", ""))) {
                    oAdsIni.WriteValue("Settings", "MTIER_LOCAL_CONNECTIONS", "1");
                }
                if (string.IsNullOrEmpty(oAdsIni.ReadValue("Settings", "RETRY_ADS_CONNECTS", ""))) {
                    oAdsIni.WriteValue("Settings", "RETRY_ADS_CONNECTS", "1");
                }
                if (string.IsNullOrEmpty(oAdsIni.ReadValue("Settings", "MAX_CONNECTIONS", ""))) {
                    oAdsIni.WriteValue("Settings", "MAX_CONNECTIONS", "1000");
                }
            } catch (Exception ex) {
                SendLightBulbMessage("Error defaulting ADS.ini", ex.ToString(), "");
            }
        }

        /// <summary>
        /// Logs the resolved storage roots and refuses to start when two datasets share a custom
        /// folder. Files are named only by file GUID, so datasets sharing a folder would see and
        /// delete each other's files.
        /// </summary>
        private static void CheckStorageFolders() {
            string sGlobalRoot = GetGlobalRootStoragePath();
            Logger.Info("File storage folder: " + sGlobalRoot);
            if (!string.IsNullOrEmpty(sGlobalRoot)) {
                // Logs the expanded form only when the configured root is not already a full path,
                // so the actual folder is visible in the log.
                if (Path.GetFullPath(sGlobalRoot) != sGlobalRoot) {
                    Logger.Info("FullPath File storage folder: " + Path.GetFullPath(sGlobalRoot));
                }
            }

            //  warn if multiple custom folders with same path
            var dupes = CustomFileStorageFolders.Values.Where((folder1) =>
                CustomFileStorageFolders.Values.Any((folder2) =>
                    (folder1.DBGUID != folder2.DBGUID) && folder1.FolderPath == folder2.FolderPath)).ToList();

            // The query matches any folder whose FolderPath equals that of a folder with a
            // different DBGUID, using an exact case-sensitive string comparison. If GUIDs A and B
            // are both set to D:\files\, both entries are logged before the exception is thrown.
            if (dupes.Count() > 0) {
                foreach (CustomStorageFolder oFolder in dupes) {
                    Logger.Info("Duplicate custom folder found. GUID=" + oFolder.DBGUID + ", Folder=" + oFolder.FolderPath);
                }
                throw new Exception("Duplicate custom folders were found in settings file. See logs for details.");

            }

            foreach (CustomStorageFolder oFolder in CustomFileStorageFolders.Values) {
                Logger.Info(oFolder.Description());
            }
        }

        /// <summary>
        /// Order matters here. Settings are defaulted first, then PrepareData applies database
        /// updates, then the storage folders are checked. If any step throws, SERVICE_IS_SET_UP
        /// stays false.
        /// </summary>
        public static void SetupService() {

            CheckSettingsFile();

            // apply any database updates
            eFileStorePatchLib.PrepareData();

            CheckStorageFolders();

            SERVICE_IS_SET_UP = true;

        }

        /// <summary>
        /// The well-formedness check runs before any value is written, so a corrupt settings file
        /// stops setup instead of being written over.
        /// </summary>
        public static void CheckSettingsFile() {

            eFileStoreConfigFile oConfigFile = eFileStoreLib.GetConfigFile();

            CheckSettingsFileXML();

            //  Check settings exist and / or are set up correctly and default if not
            if (string.IsNullOrEmpty(oConfigFile.ReadString(CONFIG_DB_TYPE, ""))) {

                // The remaining defaults are written only on this first-run path, when dbtype is
                // blank. If dbtype is already set, other missing keys are left as they are and
                // later reads fall back to their call-site defaults.
                oConfigFile.WriteString(CONFIG_DB_TYPE, "advantage");

                if (string.IsNullOrEmpty(oConfigFile.ReadString(CONFIG_DATA_DICT_PATH, ""))) {
                    // On a fresh install under C:\svc\ this writes C:\svc\data\EFileStore.add, and
                    // the storage folder below becomes C:\svc\files\.
                    oConfigFile.WriteString(CONFIG_DATA_DICT_PATH, ApplicationPath + @"data\EFileStore.add");
                }
                if (string.IsNullOrEmpty(oConfigFile.ReadString(CONFIG_FILE_STORAGE_FOLDER, ""))) {
                    oConfigFile.WriteString(CONFIG_FILE_STORAGE_FOLDER, ApplicationPath + @"files\");
                }
                if (string.IsNullOrEmpty(oConfigFile.ReadString(CONFIG_FIPS_MODE, ""))) {
                    oConfigFile.WriteBool(CONFIG_FIPS_MODE, false);
                }
                if (string.IsNullOrEmpty(oConfigFile.ReadString(CONFIG_PROVIDER_NAME, ""))) {
                    // Writes the key with an empty value so it exists in the file.
                    // SendLightBulbMessage later reads it as the database name.
                    oConfigFile.WriteString(CONFIG_PROVIDER_NAME, "");
                }
                if (string.IsNullOrEmpty(oConfigFile.ReadString(CONFIG_SPLIT_STORAGE_FOLDER, ""))) {
                    oConfigFile.WriteBool(CONFIG_SPLIT_STORAGE_FOLDER, false);
                }
            }
        }

        /// <summary>
        /// A missing settings file is not an error here. Only a file that exists but is not
        /// well-formed XML is rejected.
        /// </summary>
        public static void CheckSettingsFileXML() {

            if (File.Exists(ConfigFilePath())) {

                //  Parse the XML to ensure it is well-formed and error out if necessary
                string sXML = File.ReadAllText(ConfigFilePath());

                try {
                    XDocument.Parse(sXML);
                } catch (XmlException xmlEx) {
                    Logger.Error("Error reading Settings XML file: " + xmlEx.Message);
                    // The XmlException is logged and then wrapped as the inner exception, so its
                    // line and position details stay available to callers.
                    throw new Exception("Error reading Settings XML file: " + xmlEx.Message, xmlEx);
                }
            }
        }


        /// <summary>
        /// Under IIS the hosting environment's physical path is used. Otherwise the folder of this
        /// assembly's CodeBase is used.
        /// </summary>
        public static string GetAppPath() {

            // Check if this is IIS
            string appPath = HostingEnvironment.ApplicationPhysicalPath;

            // If not, it must be self-hosted, or in a command instance
            if (String.IsNullOrEmpty(appPath)) {
                //  Get the path to the Assembly
                appPath = Assembly.GetExecutingAssembly().CodeBase;
                int nLastSeg = appPath.LastIndexOf('/');
                appPath = appPath.Substring(0, nLastSeg);
                appPath = new Uri(appPath).LocalPath;
            }

            // Both branches are normalised to backslashes before the tail slash is added, giving
            // for example C:\svc\bin\.
            appPath = StrLib.AddTailSlash(appPath.Replace('/', '\\'));
            return appPath;
        }

        /// <summary>
        /// Creates the logs folder under ApplicationPath on first use. Errors are swallowed, so
        /// callers have to accept a possibly empty result.
        /// </summary>
        public static string GetLogPath() {

            string sLogPath = "";

            try {
                sLogPath = eFileStoreLib.ApplicationPath + "logs";
                if (!Directory.Exists(sLogPath)) {
                    Directory.CreateDirectory(sLogPath);
                }
                sLogPath = StrLib.AddTailSlash(sLogPath);

            } catch { }    //   'If we can't determine the path then just continue with ""
            return sLogPath;
        }

        /// <summary>
        /// Only an unrooted path is tried against ApplicationPath, and only when that combined
        /// folder already exists. Otherwise the input comes back unchanged. For example, files\
        /// becomes C:\svc\files\ if that folder exists.
        /// </summary>
        private static string CheckForRelativePath(string path) {
            if (!Path.IsPathRooted(path)) {
                string testPath = ApplicationPath + path;
                if (Directory.Exists(testPath)) {
                    path = testPath;
                }
            }
            return path;
        }

        /// <summary>
        /// Returns null when the dataset has no custom entry. An entry with an empty FolderPath
        /// returns empty, and in both cases GetStoragePath falls back to the global root.
        /// </summary>
        private static string GetCustomStoragePath(string sDatasetGuid) {

            string path = null;

            // The dictionary is keyed by dataset GUID, so a matching key means this dataset has
            // its own folder. That folder is used as-is, with no GUID subfolder added.
            if (eFileStoreLib.CustomFileStorageFolders.ContainsKey(sDatasetGuid)) {
                path = eFileStoreLib.CustomFileStorageFolders[sDatasetGuid].FolderPath;

                // check for relative paths
                if (!string.IsNullOrEmpty(path) && !Directory.Exists(path)) {
                    path = CheckForRelativePath(path);
                }

                if (!String.IsNullOrEmpty(path)) {
                    path = StrLib.AddTailSlash(path);
                }
            }
            return path;
        }

        /// <summary>
        /// The relative-path fallback is tried only when the configured folder does not exist as
        /// given, so an absolute, existing path is never rewritten.
        /// </summary>
        public static string GetGlobalRootStoragePath() {
            string sPath = StrLib.AddTailSlash(eFileStoreLib.GetConfigFile().ReadPath(CONFIG_FILE_STORAGE_FOLDER, ""));
            if (!string.IsNullOrEmpty(sPath) && !Directory.Exists(sPath)) {
                sPath = CheckForRelativePath(sPath);
            }
            return sPath;
        }

        /// <summary>
        /// Every file operation resolves its folder through here, so an empty dataset GUID is
        /// rejected rather than letting files land directly in the global root.
        /// </summary>
        public static string GetStoragePath(string sDatasetGuid) {

            if (string.IsNullOrEmpty(sDatasetGuid)) {
                throw new Exception("Null DatasetGuid passed to GetStoragePath");
            }

            // check for custom folder
            string sFullPath = GetCustomStoragePath(sDatasetGuid);

            // default to global storage
            if (string.IsNullOrEmpty(sFullPath)) {
                // With root D:\store\ and dataset GUID abc123, the folder is D:\store\abc123\.
                // Custom folders skip this step.
                sFullPath = StrLib.AddTailSlash(GetGlobalRootStoragePath() + sDatasetGuid);
            }

            return sFullPath;
        }

        /// <summary>
        /// Adds a split subfolder under the dataset folder when a GUID is given. A null or blank
        /// value from StrLib.IsNull leaves the dataset folder unchanged.
        /// </summary>
        public static string GetStoragePath(string sDatasetGuid, string sGUIDToSplit) {
            string sFullPath = eFileStoreLib.GetStoragePath(sDatasetGuid);
            // For a file GUID starting 3f, the subfolder is 3F, giving for example
            // D:\store\abc123\3F. A GUID shorter than two characters makes Substring throw.
            if (!StrLib.IsNull(sGUIDToSplit)) {
                // Subfolder named after the first two characters of the GUID, in upper case
                sFullPath = sFullPath + StrLib.AddTailSlash(sGUIDToSplit.Substring(0, 2).ToUpper());
            }
            return sFullPath;
        }

        /// <summary>
        /// New uploads go to the split subfolder only while splitstoragefolder is on. Reads and
        /// deletes look in both places, because files written before the setting changed stay where
        /// they were.
        /// </summary>
        public static string GetStoragePathForUpload(string sDatasetGuid, string sFileGUID) {
            string sPath = "";
            if (eFileStoreLib.GetSetting(CONFIG_SPLIT_STORAGE_FOLDER, false)) {
                sPath = eFileStoreLib.GetStoragePath(sDatasetGuid, sFileGUID);
            } else {
                sPath = eFileStoreLib.GetStoragePath(sDatasetGuid);
            }
            return sPath;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// The only settings location. It moves with ApplicationPath, so assigning ApplicationPath
        /// also changes which settings file is read.
        /// </summary>
        private static string ConfigFilePath() {
            return eFileStoreLib.ApplicationPath + @"settings\settings.xml";
        }

        /// <summary>
        /// A new config object is created on every call. Each GetSetting call therefore goes
        /// through a fresh reader for the current file.
        /// </summary>
        public static eFileStoreConfigFile GetConfigFile() {
            return new eFileStoreConfigFile(eFileStoreLib.ConfigFilePath());
        }

        /// <summary>
        /// The three overloads differ only in the typed read they call. The default argument is
        /// passed through to the config reader.
        /// </summary>
        public static string GetSetting(string sSettingName, string sDefault) {
            return eFileStoreLib.GetConfigFile().ReadString(sSettingName, sDefault);
        }
        public static bool GetSetting(string sSettingName, bool bDefault) {
            return eFileStoreLib.GetConfigFile().ReadBool(sSettingName, bDefault);
        }
        public static int GetSetting(string sSettingName, int nDefault) {
            return eFileStoreLib.GetConfigFile().ReadInt(sSettingName, nDefault);
        }

        public static string GetMachineName() {
            return Environment.MachineName;
        }
        public static string GetVersion() {
            Assembly oAssembly = Assembly.GetExecutingAssembly();
            return oAssembly.GetName().Version.ToString();
        }
        /// <summary>
        /// The result is sent as the modified date in SendLightBulbMessage reports. MinValue means
        /// the assembly file could not be found.
        /// </summary>
        public static DateTime GetModifiedDate() {
            DateTime dModified = DateTime.MinValue;

            // Get the path to the Assembly DLL
            string sAssemblyPath = Assembly.GetExecutingAssembly().CodeBase;
            // CodeBase is a URI, so it is turned into a local path; if the result still does
            // not exist on disk, MinValue is returned.
            sAssemblyPath = new Uri(sAssemblyPath).LocalPath;
            if (!StrLib.IsNull(sAssemblyPath) && File.Exists(sAssemblyPath)) {
                dModified = File.GetLastWriteTime(sAssemblyPath);
            }
            return dModified;
        }

        /// <summary>
        /// Dataset GUIDs are the distinct Folder values in the filelist table, including rows that
        /// are flagged as deleted.
        /// </summary>
        public static List<string> GetDBGuids() {

            List<string> lDbGuids = new List<string>();
            var fileList = new FileListTable();
            var sSQL = "select distinct " + fileList.sfdFolder + " from " + fileList;

            using (DbDataReader dr = eFileStoreDataLib.OpenSQL(sSQL)) {
                while (dr.Read()) {
                    lDbGuids.Add(dr[fileList.sfdFolder.FieldName].ToString());
                }
                dr.Close();
            }
            return lDbGuids;
        }

        /// <summary>
        /// Returns the single dataset GUID when there is exactly one. Otherwise it returns an empty
        /// string for none, or a fixed message for several, which SendLightBulbMessage then sends
        /// in the dataset GUID field.
        /// </summary>
        public static string GetDBGuid() {

            List<string> lDbGuids = GetDBGuids();
            string ret = string.Empty;

            if (lDbGuids.Count == 1) {
                ret = lDbGuids[0];
            } else if (lDbGuids.Count > 1) {
                ret = "Multiple GUIDs found in data";
            }

            return ret;
        }


        /// <summary>
        /// Any mismatch, including null, throws rather than returning false, so callers stop at the
        /// first line of the service method.
        /// </summary>
        public static void CheckKey(string sKey) {
            if (sKey != AUTH_KEY) {
                throw new Exception("Invalid Authentication Key");
            }
        }

        public static void CheckGUIDs(string datasetGuid, string fileGuid) {
            CheckGUID(datasetGuid, "Dataset GUID");
            CheckGUID(fileGuid, "File GUID");
        }

        /// <summary>
        /// The check is syntactic only and does not test existence. A value must be exactly 32
        /// characters of letters, digits, underscore or hyphen. Guid.ToString("N") output passes,
        /// while the 36-character hyphenated form is rejected.
        /// </summary>
        public static void CheckGUID(string guid, string fieldName) {
            if (String.IsNullOrEmpty(guid)) {
                throw new Exception(fieldName + " must be specified");
            }
            if (!Regex.IsMatch(guid, "^[a-zA-Z0-9_-]{32}$")) {
                throw new Exception(guid + " is not a valid " + fieldName);
            }
        }

        /// <summary>
        /// Issues a one-off token for a file GUID that expires nTimeout minutes from now.
        /// GetGUIDFromToken later turns it back into the GUID.
        /// </summary>
        public static string InsertToken(string sGuid, int nTimeout) {
            string sToken;

            using (var sqlCon = eFileStoreDataLib.GetDbConnection()) {

                //  Insert a token record in the table expiring after the given number of minutes
                DbCommand sqlInsToken = eFileStoreDataLib.GetSqlCommand();
                sqlInsToken.Connection = sqlCon;
                sqlCon.Open();

                // The "N" format gives 32 hex digits with no hyphens, so the token itself also
                // passes CheckGUID.
                sToken = Guid.NewGuid().ToString("N");
                sqlInsToken.CommandText = "INSERT into token (Token, GUID, Expiry) values (" + eFileStoreDataLib.FormatSqlParamName("token") + ", " + eFileStoreDataLib.FormatSqlParamName("GUID") + ", " + eFileStoreDataLib.FormatSqlParamName("dExpiry") + ")";
                eFileStoreDataLib.AddParam(sqlInsToken, "token", sToken);
                eFileStoreDataLib.AddParam(sqlInsToken, "GUID", sGuid);
                // Local time is used, matching the comparisons in GetGUIDFromToken and
                // PruneTokens. A token made at 10:00 with nTimeout 5 resolves until 10:05, and a
                // timeout of zero or less yields a token that never resolves.
                eFileStoreDataLib.AddParam(sqlInsToken, "dExpiry", DateTime.Now.AddMinutes(nTimeout));
                sqlInsToken.ExecuteNonQuery();
                sqlCon.Close();
            }
            return sToken;
        }

        /// <summary>
        /// Adds a new filelist row. The cleaned filename keeps its real extension in the database,
        /// while the file on disk is named GUID plus GetFileExt's mangled extension.
        /// </summary>
        public static void InsertFileRecord(string sGUID, string sFilename, string sDatasetGUID, DateTime dAddedOverride, int nFileSize, string fileMD5) {
            // In the database, store all spaces in filenames as underscore (_) because that's the way it is on the file system
            sFilename = StrLib.CleanFileName(sFilename);

            using (DbConnection sqlCon = eFileStoreDataLib.GetDbConnection()) {

                FileListTable fileList = new FileListTable();

                DbCommand sqlInsFile = eFileStoreDataLib.GetSqlCommand();
                sqlInsFile.Connection = sqlCon;
                sqlInsFile.CommandText = "insert into " + fileList + " (" + fileList.sfdGUID + ", " + fileList.sfdFileName + ", " + fileList.sfdFolder + ", " + fileList.dfdDateAdded + ", " + fileList.nfdFileSize + ", " + fileList.sfdFileMD5 + ") values (" + eFileStoreDataLib.FormatSqlParamName("fileGUID") + ", " + eFileStoreDataLib.FormatSqlParamName("filename") + ", " + eFileStoreDataLib.FormatSqlParamName("datasetGUID") + ", " + eFileStoreDataLib.FormatSqlParamName("datenow") + ", " + eFileStoreDataLib.FormatSqlParamName("fileSize") + ", " + eFileStoreDataLib.FormatSqlParamName("fileMD5") + ")";
                // DateTime.MinValue means "no override", so the row is stamped with the current
                // local time. Any later date is stored as given, for example when a replicated
                // file keeps its source date.
                if (dAddedOverride > DateTime.MinValue) {
                    eFileStoreDataLib.AddParam(sqlInsFile, "dateNow", dAddedOverride);
                } else {
                    eFileStoreDataLib.AddParam(sqlInsFile, "dateNow", DateTime.Now);
                }

                eFileStoreDataLib.AddParam(sqlInsFile, "filename", sFilename);
                eFileStoreDataLib.AddParam(sqlInsFile, "fileGUID", sGUID);
                eFileStoreDataLib.AddParam(sqlInsFile, "datasetGUID", sDatasetGUID);
                eFileStoreDataLib.AddParam(sqlInsFile, "fileSize", nFileSize);
                eFileStoreDataLib.AddParam(sqlInsFile, "fileMD5", fileMD5);
                sqlCon.Open();
                sqlInsFile.ExecuteNonQuery();
                sqlCon.Close();
            }
        }

        /// <summary>
        /// Updates an existing record in the filelist table.  This function is required when a file is uploaded
        /// AND the GUID is specified.
        /// </summary>
        /// <param name="sGUID"></param>
        /// <param name="sFileName"></param>
        /// <param name="sDatasetGUID"></param>
        /// <param name="dAddedOverride"></param>
        /// <param name="nFileSize"></param>
        /// <param name="fileMD5"></param>
        public static void UpdateFileRecord(string sGUID, string sFileName, string sDatasetGUID, DateTime dAddedOverride, int nFileSize, string fileMD5) {
            // In the database, store all spaces in filenames as underscore (_) because that's the way it is on the file system
            sFileName = StrLib.CleanFileName(sFileName);

            // Matches on file GUID only, so the dataset folder can change. Deleted is reset to
            // 'N', DeletedDate to null and Uploaded to 'N', so a re-uploaded file counts as live
            // and not yet replicated, which is what GetFileStoreStats reports. If no row has the
            // GUID, nothing changes and no error is raised.
            using (DbConnection sqlCon = eFileStoreDataLib.GetDbConnection()) {

                FileListTable fileList = new FileListTable();

                DbCommand sqlUpdFile = eFileStoreDataLib.GetSqlCommand();
                sqlUpdFile.Connection = sqlCon;
                sqlUpdFile.CommandText = "update " + fileList + " set " +
                    fileList.sfdFileName + "=" + eFileStoreDataLib.FormatSqlParamName("filename") +
                    ", " + fileList.sfdFolder + "=" + eFileStoreDataLib.FormatSqlParamName("datasetGUID") +
                    ", " + fileList.dfdDateAdded + "=" + eFileStoreDataLib.FormatSqlParamName("datenow") +
                    ", " + fileList.sfdDeleted + "='N', " + fileList.dfdDeletedDate + "=null, " + fileList.sfdUploaded + "='N'" +
                    ", " + fileList.nfdFileSize + "=" + eFileStoreDataLib.FormatSqlParamName("fileSize") +
                    ", " + fileList.sfdFileMD5 + "=" + eFileStoreDataLib.FormatSqlParamName("fileMD5") +
                    " where " + fileList.sfdGUID + "=" + eFileStoreDataLib.FormatSqlParamName("fileGUID");

                if (dAddedOverride > DateTime.MinValue) {
                    eFileStoreDataLib.AddParam(sqlUpdFile, "dateNow", dAddedOverride);
                } else {
                    eFileStoreDataLib.AddParam(sqlUpdFile, "dateNow", DateTime.Now);
                }

                eFileStoreDataLib.AddParam(sqlUpdFile, "filename", sFileName);
                eFileStoreDataLib.AddParam(sqlUpdFile, "fileMD5", fileMD5);
                eFileStoreDataLib.AddParam(sqlUpdFile, "fileGUID", sGUID);
                eFileStoreDataLib.AddParam(sqlUpdFile, "datasetGUID", sDatasetGUID);
                eFileStoreDataLib.AddParam(sqlUpdFile, "fileSize", nFileSize);

                sqlCon.Open();
                sqlUpdFile.ExecuteNonQuery();
                sqlCon.Close();
            }
        }

        /// <summary>
        /// Checks an authentication Token and, if successful, returns the GUID of the file they are allowed to download.
        /// </summary>
        /// <param name="sToken"></param>
        /// <returns></returns>
        public static string GetGUIDFromToken(string sToken) {

            // Only the first matching row is used. A missing token and an expired token both
            // return an empty string, so callers must treat empty as "not authorised".
            string sGUID;

            SQLWhereBuilder sqlCriteria = new SQLWhereBuilder();
            TokenTable token = new TokenTable();

            sqlCriteria.AddWhere(token.sfdToken, sToken, WhereClauseType.Equal);

            using (DbDataReader dr = eFileStoreDataLib.OpenSQL(string.Format("select * from {0} where {1}", token, sqlCriteria.SQL()), sqlCriteria.Params)) {
                // The comparison is strict, so a token whose Expiry equals the current time has
                // already lapsed.
                if (dr.Read() && (dr.GetDateTime(dr.GetOrdinal("Expiry")) > DateTime.Now)) {
                    sGUID = dr["GUID"].ToString();
                } else {
                    sGUID = "";
                }
                dr.Close();
            }
            return sGUID;
        }

        /// <summary>
        /// Stamps LastDownload on the file's row with the current local time. The parameter named
        /// "now" is added before the WHERE builder's parameters, matching their order in the SQL
        /// text.
        /// </summary>
        public static void UpdateDownloadDate(string sGuid) {
            using (DbConnection sqlCon = eFileStoreDataLib.GetDbConnection()) {
                SQLWhereBuilder sqlWhere = new SQLWhereBuilder();
                FileListTable filelist = new FileListTable();
                sqlWhere.AddWhere(filelist.sfdGUID, sGuid, WhereClauseType.Equal);
                var sqlDate = eFileStoreDataLib.GetSqlCommand();
                sqlDate.Connection = sqlCon;
                sqlCon.Open();
                sqlDate.CommandText = string.Format("update {0} set {1} = {2} where {3}", filelist, filelist.dfdLastDownload, eFileStoreDataLib.FormatSqlParamName("now"), sqlWhere.SQL());
                eFileStoreDataLib.AddParam(sqlDate, "now", DateTime.Now);
                sqlDate.Parameters.AddRange(sqlWhere.Params.ToArray());
                sqlDate.ExecuteNonQuery();
                sqlCon.Close();
            }
        }

        /// <summary>
        /// Tokens for the file are removed first, so any outstanding download link stops resolving.
        /// The filelist row is then soft-deleted if it was already uploaded, or removed outright if
        /// not.
        /// </summary>
        public static void DeleteFileRecord(string sGUID, string sDatasetGUID) {

            SQLWhereBuilder sqlCrit = new SQLWhereBuilder();

            var tokenTbl = new TokenTable();

            sqlCrit.AddWhere(tokenTbl.sfdGUID, sGUID, WhereClauseType.Equal);

            eFileStoreDataLib.ExecuteSQL(string.Format("delete from {0} where {1}", tokenTbl, sqlCrit.SQL()), sqlCrit.Params);

            var fileListTbl = new FileListTable();

            // The same builder is reused, so Clear is needed to drop the token-table criterion.
            // The filelist criteria then match both file GUID and dataset folder.
            sqlCrit.Clear();
            sqlCrit.AddWhere(fileListTbl.sfdGUID, sGUID, WhereClauseType.Equal);
            sqlCrit.AddWhere(fileListTbl.sfdFolder, sDatasetGUID, WhereClauseType.Equal);

            string sqlDelSql = string.Format("select {0} from filelist where {1}", fileListTbl.sfdUploaded, sqlCrit.SQL());
            bool bUploaded = false;

            using (DbDataReader dr2 = eFileStoreDataLib.OpenSQL(sqlDelSql, sqlCrit.Params)) {
                // If the row is missing, bUploaded stays false and the delete below simply matches
                // nothing.
                if (dr2.Read() && (dr2[fileListTbl.sfdUploaded.ToString()].ToString() == "Y")) {
                    // a "Y" in this field means this file has already been uploaded
                    bUploaded = true;
                }
                dr2.Close();
            }
            //  Flag the record as deleted if it has already been uploaded, otherwise remove it
            if (bUploaded) {
                // update the record 
                sqlDelSql = string.Format("update {0} set ", fileListTbl) +
                    string.Format("{0} = {1}, ", fileListTbl.sfdDeleted, eFileStoreDataLib.FormatSqlParamName("deleted")) +
                    string.Format("{0} = {1} ", fileListTbl.dfdDeletedDate, eFileStoreDataLib.FormatSqlParamName("deleteddate")) +
                    " where " + sqlCrit.SQL() + ";";

                // This overload is used with its own Connection, which is opened here and closed
                // in the finally block even if the update throws.
                DbCommand sqlUpdDelRec = eFileStoreDataLib.GetSqlCommand(true);
                sqlUpdDelRec.Connection.Open();
                try {
                    sqlUpdDelRec.CommandText = sqlDelSql;
                    sqlUpdDelRec.Parameters.AddRange(sqlCrit.Params.ToArray());
                    eFileStoreDataLib.AddParam(sqlUpdDelRec, "deleted", "Y");
                    eFileStoreDataLib.AddParam(sqlUpdDelRec, "deleteddate", DateTime.Now);
                    sqlUpdDelRec.ExecuteNonQuery();
                } finally {
                    sqlUpdDelRec.Connection.Close();
                }
            } else {
                // just remove the record from filelist
                eFileStoreDataLib.ExecuteSQL(string.Format("delete from {0} where {1}", fileListTbl, sqlCrit.SQL()), sqlCrit.Params);
            }
        }

        /// <summary>
        /// Returns two slots, [0] Filename and [1] Folder. Both stay null when the GUID is not
        /// found.
        /// </summary>
        public static string[] GetFileDetailsFromGuid(string sGuid) {
            string[] vFile = new string[2];
            FileListTable fileList = new FileListTable();
            SQLWhereBuilder sqlCriteria = new SQLWhereBuilder();

            sqlCriteria.AddWhere(fileList.sfdGUID, sGuid, WhereClauseType.Equal);

            using (DbDataReader dr = eFileStoreDataLib.OpenSQL($"select * from {fileList} where {sqlCriteria.SQL()}", sqlCriteria.Params)) {
                if (dr.Read()) {
                    vFile[0] = dr["Filename"].ToString();
                    vFile[1] = dr["Folder"].ToString();
                }
                dr.Close();
            }
            return vFile;
        }

        /// <summary>
        /// Throttled to at most one run per 30 minutes per process. For example, after a prune at
        /// 10:00, a call at 10:20 does nothing and one at 10:31 runs.
        /// </summary>
        public static void PruneTokens() {
            if (LAST_PRUNE.AddMinutes(30) < DateTime.Now) {
                eFileStoreLib.Logger.Info("Entering PruneTokens()");

                // The timestamp is moved forward before the delete, so a failing delete is not
                // retried until the next 30-minute window.
                LAST_PRUNE = DateTime.Now;

                using (DbConnection sqlCon = eFileStoreDataLib.GetDbConnection()) {
                    DbCommand sqlDel = eFileStoreDataLib.GetSqlCommand();
                    sqlDel.Connection = sqlCon;
                    sqlCon.Open();

                    // Removes every token whose expiry is in the past, across all files, using the
                    // same local clock as InsertToken.
                    sqlDel.CommandText = "delete from Token where Expiry < " + eFileStoreDataLib.FormatSqlParamName("now");
                    DbParameter v_expiredParm = eFileStoreDataLib.GetNewSqlParameter("now", DbType.DateTime);
                    v_expiredParm.Value = DateTime.Now;
                    sqlDel.Parameters.Add(v_expiredParm);
                    sqlDel.ExecuteNonQuery();

                    sqlCon.Close();
                }

                eFileStoreLib.Logger.Info("Exiting PruneTokens()");
            }
        }


        /// <summary>
        /// Returns the GUIDs of one dataset's rows that are not flagged as deleted, in the order
        /// the query returns them.
        /// </summary>
        public static string[] GetGUIDList(string sDatasetGUID) {
            var fileList = new FileListTable();
            SQLWhereBuilder sqlCrit = new SQLWhereBuilder();

            sqlCrit.AddWhere(fileList.sfdFolder, sDatasetGUID, WhereClauseType.Equal);
            sqlCrit.AddWhere(fileList.sfdDeleted, "Y", WhereClauseType.NotEqual);

            string strSql = string.Format("select {0} from {1} where {2}", fileList.sfdGUID, fileList, sqlCrit.SQL());

            List<string> fileGuids = new List<string>();

            using (DbDataReader dr = eFileStoreDataLib.OpenSQL(strSql, sqlCrit.Params)) {
                while (dr.Read()) {
                    fileGuids.Add(dr.GetString(0));
                }
                dr.Close();
            }

            return fileGuids.ToArray();
        }

        /// <summary>
        /// A date bound counts only if DateIsNull rejects it, and bounds are compared with
        /// GreaterThan and LessThan, so a file added exactly at dFrom or dTo is left out. The mask
        /// is applied in code after the query, not in SQL.
        /// </summary>
        public static FileInfoPackage[] GetFilesBetween(DateTime dFrom, DateTime dTo, string sFileMask, string sDatasetGUID) {
            ArrayList alFiles = new ArrayList();
            var fileList = new FileListTable();
            SQLWhereBuilder sqlCrit = new SQLWhereBuilder();

            sqlCrit.AddWhere(fileList.sfdFolder, sDatasetGUID, WhereClauseType.Equal);
            sqlCrit.AddWhere(fileList.sfdDeleted, "Y", WhereClauseType.NotEqual);

            if (!DateIsNull(dFrom)) {
                sqlCrit.AddWhere(fileList.dfdDateAdded, dFrom, WhereClauseType.GreaterThan);
            }
            if (!DateIsNull(dTo)) {
                sqlCrit.AddWhere(fileList.dfdDateAdded, dTo, WhereClauseType.LessThan);
            }
            string strSql = string.Format("select * from {0} where {1}", fileList, sqlCrit.SQL());

            eFileStoreLib.Logger.Info("GetFilesBetween SQL: " + strSql);
            eFileStoreLib.Logger.Info(sqlCrit.ParamsAsString);

            using (DbDataReader dr = eFileStoreDataLib.OpenSQL(strSql, sqlCrit.Params)) {
                while (dr.Read()) {
                    // An empty or null mask accepts every row. Otherwise FitsMask tests the stored
                    // filename.
                    if (string.IsNullOrEmpty(sFileMask) || FitsMask(dr["FileName"].ToString(), sFileMask)) {
                        FileInfoPackage f = new FileInfoPackage();
                        f.sGUID = dr[fileList.sfdGUID.FieldName].ToString();
                        f.sFilename = dr[fileList.sfdFileName.FieldName].ToString();
                        f.dCreated = Convert.ToDateTime(dr[fileList.dfdDateAdded.FieldName]);
                        alFiles.Add(f);
                    }
                }
                dr.Close();
            }
            eFileStoreLib.Logger.Info("Returning " + alFiles.Count + " files");
            // The ArrayList of boxed packages is copied into a typed FileInfoPackage array for the
            // caller.
            return (FileInfoPackage[])alFiles.ToArray(typeof(FileInfoPackage));
        }

        /// <summary>
        /// "G" makes the lookup go by file GUID. FilenameExists uses "F" to look up by stored
        /// filename instead.
        /// </summary>
        public static bool FileExists(string sDatasetGUID, string sFileGUID, bool bCheckFile) {
            // prefer the GUID
            return FileExists(sDatasetGUID, sFileGUID, bCheckFile, "G");
        }

        public static bool FilenameExists(string sDatasetGUID, string sFileName, bool bCheckFile) {
            return FileExists(sDatasetGUID, sFileName, bCheckFile, "F");
        }

        /// <summary>
        /// With bCheckFile false, any row counts, deleted or not. With it true, the row must not be
        /// flagged deleted and its file must also be found on disk.
        /// </summary>
        private static bool FileExists(string sDatasetGUID, string sFileGUIDorName, bool bCheckFile, string sMode) {

            bool bExists;

            var fileList = new FileListTable();

            var sc = new SQLWhereBuilder();

            var fileSearchField = (sMode == "G" ? fileList.sfdGUID.FieldName : fileList.sfdFileName.FieldName);

            sc.AddWhere(fileSearchField, sFileGUIDorName, WhereClauseType.Equal);
            sc.AddWhere(fileList.sfdFolder.ToString(), sDatasetGUID, WhereClauseType.Equal);
            if (bCheckFile) {
                sc.AddWhere(fileList.sfdDeleted.ToString(), "Y", WhereClauseType.NotEqual);
            }

                string sSQL = string.Format("select * from {0} where {1}", fileList, sc.SQL());

            using (DbDataReader dr = eFileStoreDataLib.OpenSQL(sSQL, sc.Params)) {

                bExists = dr.Read();

                // Only the first matching row is checked. The on-disk name is rebuilt from that
                // row's GUID and the extension of its stored filename.
                if (bExists && bCheckFile) {
                    string ext = GetFileExt(dr[fileList.sfdFileName.FieldName].ToString());
                    string guid = dr[fileList.sfdGUID.FieldName].ToString();
                    bExists = !StrLib.IsNull(GetFullFilePath(sDatasetGUID, guid, ext));
                }

                dr.Close();
            }
            return bExists;
        }


        /// <summary>
        /// Removes every file whose name starts with the GUID from the dataset folder and, when
        /// splitting is on, from the split subfolder too.
        /// </summary>
        public static void DeleteFilesForGUID(string sDatasetGUID, string sFileGUID) {

            // Guards against an empty GUID, which would turn the mask into "*" and wipe the whole
            // dataset folder. A null GUID throws from Trim before this check.
            if (string.IsNullOrEmpty(sFileGUID.Trim())) {
                throw new Exception("NO FILE GUID USED");
            }
            eFileStoreLib.DeleteFilesInFolder(eFileStoreLib.GetStoragePath(sDatasetGUID), sFileGUID + "*");
            if (eFileStoreLib.GetSetting(CONFIG_SPLIT_STORAGE_FOLDER, false)) {
                eFileStoreLib.DeleteFilesInFolder(eFileStoreLib.GetStoragePath(sDatasetGUID, sFileGUID), sFileGUID + "*");
            }
        }

        /// <summary>
        /// A missing folder is a no-op. Each delete failure is logged and the loop goes on, so one
        /// locked file does not stop the rest, and nothing is thrown to the caller.
        /// </summary>
        public static void DeleteFilesInFolder(string sFolder, string sMask) {
            if (Directory.Exists(sFolder)) {
                try {
                    String[] files;

                    files = Directory.GetFiles(sFolder, sMask, SearchOption.TopDirectoryOnly);
                    for (int i = 0; i < files.Length; i++) {
                        try {
                            File.Delete(files[i]);
                        } catch (Exception ex) {
                            Logger.Error(ex, "Error deleting " + files[i]);
                        }
                    }
                } catch (Exception ex) {
                    Logger.Error(ex, "Error deleting files in folder " + sFolder);
                }
            }
        }

        /// <summary>
        /// Turns a DOS-style wildcard into a case-insensitive regex. The "." replacement runs first
        /// so the dots produced by "*" and "?" are not bracketed.
        /// </summary>
        private static bool FitsMask(string sFilename, string sMask) {
            // The pattern has no anchors, so it matches anywhere in the name. For example, *.pdf
            // becomes .*[.]pdf and matches both report.pdf and report.pdf.bak.
            Regex mask = new Regex(sMask.Replace(".", "[.]").Replace("*", ".*").Replace("?", "."), RegexOptions.IgnoreCase);
            return mask.IsMatch(sFilename);
        }

        /// <summary>
        /// Path.GetExtension keeps the dot, so ".pdf" becomes "_pdf". A name with no extension
        /// gives an empty string, and a null name gives null.
        /// </summary>
        public static string GetFileExt(string sFilename) {
            string ext = Path.GetExtension(sFilename);
            if (!String.IsNullOrEmpty(ext)) {
                // change "." to "_"
                ext = ext.Replace('.', '_');
            }
            return ext;
        }

        /// <summary>
        /// An unknown GUID gives a null filename and therefore a null extension, which then adds
        /// nothing to the on-disk name.
        /// </summary>
        public static string GetFileExtForGUID(string sGUID) {
            return eFileStoreLib.GetFileExt(eFileStoreLib.GetFileDetailsFromGuid(sGUID)[0]);
        }

        public static string GetFullFilePath(string sFolder, string sFileGUID) {
            return eFileStoreLib.GetFullFilePath(sFolder, sFileGUID, eFileStoreLib.GetFileExtForGUID(sFileGUID));
        }

        /// <summary>
        /// The split subfolder is tried first when splitting is on, then the flat dataset folder.
        /// An empty string means the file was found in neither.
        /// </summary>
        public static string GetFullFilePath(string sFolder, string sFileGUID, string sExt) {
            string sFullFilePath = "";

            if (eFileStoreLib.GetSetting(CONFIG_SPLIT_STORAGE_FOLDER, false)) {
                sFullFilePath = eFileStoreLib.CheckFolderForFile(eFileStoreLib.GetStoragePath(sFolder, sFileGUID), sFileGUID, sExt);
            }
            if (StrLib.IsNull(sFullFilePath)) {
                sFullFilePath = eFileStoreLib.CheckFolderForFile(eFileStoreLib.GetStoragePath(sFolder), sFileGUID, sExt);
            }
            return sFullFilePath;
        }

        /// <summary>
        /// First tries the exact name GUID + extension, for example 3f2a...c9_pdf. If that is
        /// missing and the GUID has at least 32 characters, it accepts a single file starting with
        /// the GUID.
        /// </summary>
        public static string CheckFolderForFile(string sFolder, string sGUID, string sExt) {
            string sFullFilePath = "";
            if (File.Exists(StrLib.AddTailSlash(sFolder) + sGUID + sExt)) {
                sFullFilePath = StrLib.AddTailSlash(sFolder) + sGUID + sExt;
            } else if (sGUID != null && sGUID.Length >= 32) {
                DirectoryInfo oDirInfo = new DirectoryInfo(sFolder);
                if (oDirInfo.Exists) {
                    FileInfo[] oFiles = oDirInfo.GetFiles(sGUID + "*", SearchOption.TopDirectoryOnly);

                    // Zero matches and several matches both leave the result empty, so an
                    // ambiguous prefix never selects an arbitrary file.
                    if (oFiles.Length == 1) {
                        sFullFilePath = oFiles[0].FullName;
                    }
                }
            }
            return sFullFilePath;
        }

        /// <summary>
        /// The stream must be seekable because Position is set before and after hashing. The result
        /// is BitConverter's uppercase hex with hyphens, 47 characters for the 16-byte MD5.
        /// </summary>
        public static string MD5ForStream(Stream oStream) {
            // Always set the stream position to 0 - just in case we have passed a stream that
            // has already been read
            oStream.Position = 0;

            //Setup the CryptoServiceProvider object
            MD5CryptoServiceProvider oMD5 = new MD5CryptoServiceProvider();
            string sMD5 = BitConverter.ToString(oMD5.ComputeHash(oStream));

            //Rewind the stream and return the result
            oStream.Position = 0;

            return sMD5;
        }

        /// <summary>
        /// With RemoveFormatting, the hyphenated string is cut down to 32 plain hex characters, for
        /// example "9E-10-..." becomes "9E10...".
        /// </summary>
        public static string MD5ForFile(string sFullFilePath, bool RemoveFormatting) {
            // Open the stream for the file
            FileStream oFS = new FileStream(sFullFilePath, FileMode.Open, FileAccess.Read,  FileShare.Read, 4096);
            string sMD5 = eFileStoreLib.MD5ForStream(oFS);

            //Close the file and return the result
            oFS.Close();

            if (RemoveFormatting) {
                sMD5 = sMD5.Replace(" ", "").Replace("-", "");
            }
            Logger.Info("Exiting MD5ForFile with hash " + sMD5);

            return sMD5;
        }

        /// <summary>
        /// Prefixes the message with a fixed title and appends the filename, then sends it with no
        /// attachment.
        /// </summary>
        public static void SendLightBulbError(string sMessage, string sFilename, string sDatasetGUID) {
            eFileStoreLib.SendLightBulbMessage("Error from eFileStore", sMessage + " : Filename=" + sFilename, sDatasetGUID);
        }
        public static void SendLightBulbMessage(string sMessageText, string sNotes, string sDatasetGUID) {
            // if no file path is passed to SendLightBulbMessage, no file will be attached
            eFileStoreLib.SendLightBulbMessage(sMessageText, sNotes, sDatasetGUID, "");
        }

        /// <summary>
        /// Sends a diagnostic package through CyriVoWCFClient, then uploads the optional attachment
        /// under the ID returned by SendDebugInfo. Every exception, including database or network
        /// failures, is logged and swallowed, so reporting never breaks the caller.
        /// </summary>
        public static void SendLightBulbMessage(string sMessageText, string sNotes, string sDatasetGUID, string sFileAttachment) {
            try {
                const string baseUrl = "https://soap.debugservice.example/CyriVoSvc/";

                using (CyriVoWCFClient oService = new CyriVoWCFClient(CyriVoSvcProxyLib.GetBinding(), new EndpointAddress(baseUrl))) {

                    // Populate the parameters for the SendDebugInfo call
                    CyriVoSvcProxy.UploadPackage oMsg = new CyriVoSvcProxy.UploadPackage();
                    oMsg.dModified = eFileStoreLib.GetModifiedDate();
                    oMsg.MessageCode = "EFileStore";
                    oMsg.sApplication = "eFileStore";
                    oMsg.sDatabaseName = eFileStoreLib.GetSetting(CONFIG_PROVIDER_NAME, "");
                    if (String.IsNullOrEmpty(sDatasetGUID)) {
                        // Without a dataset GUID, one is looked up from the data. That may give an
                        // empty string or GetDBGuid's multiple-GUIDs message instead of a GUID.
                        sDatasetGUID = eFileStoreLib.GetDBGuid();
                    }
                    oMsg.sDatasetGUID = sDatasetGUID;
                    oMsg.sMachineName = eFileStoreLib.GetMachineName();
                    oMsg.sMessageText = sMessageText;
                    oMsg.sNotes = sNotes;
                    oMsg.sVersion = eFileStoreLib.GetVersion();
                    oMsg.sWinUsername = Environment.UserName;
                    string sID = oService.SendDebugInfo(oMsg).ID;

                    if (!String.IsNullOrEmpty(sFileAttachment)) {
                        // Upload the attached file.
                        using (FileStream oFS = new System.IO.FileStream(sFileAttachment, FileMode.Open, FileAccess.Read)) {
                            // The service ID is converted to an int for the upload. A non-numeric
                            // ID throws here and ends up in the catch below.
                            FileUpload oFU = new FileUpload(Path.GetFileName(sFileAttachment), Convert.ToInt32(sID), oFS);
                            oService.UploadFile(oFU);
                        }
                    }
                    // Close the service object
                    oService.Close();
                }
            } catch (Exception Ex) {
                eFileStoreLib.Logger.Error(Ex, "Error sending to LightBulb");
            }
        }

        /// <summary>
        /// If the date is defaulted to 30-12-1899 or 1-1-1900 we assume NULL!
        /// </summary>
        /// <param name="dDate"></param>
        /// <returns></returns>
        private static bool DateIsNull(DateTime dDate) {
            // Treats three sentinel values as "no date": 1899-12-30, 1900-01-01 and
            // DateTime.MinValue, whose Date is itself. GetFilesBetween leaves out any bound that
            // matches one of them.
            return (dDate == DateTime.Parse("1899-12-30 00:00:00")) || (dDate == DateTime.MinValue.Date) || (dDate == DateTime.Parse("1900-01-01 00:00:00"));
        }

        /// <summary>
        /// The destinations are read from the settings file on every call, and each is logged so
        /// the active replication targets show up in the log.
        /// </summary>
        public static List<CustomReplicationDestination> GetReplicationGUIDs() {

            List<CustomReplicationDestination> oDestinations = eFileStoreLib.GetConfigFile().GetCustomReplicationDestinations();
            foreach (var destination in oDestinations) {
                eFileStoreLib.Logger.Info(destination.Description());
            }
            return oDestinations;
        }

        /// <summary>
        /// Builds in code a binding for the eFileStore service at sURL, with one-minute open, close
        /// and send timeouts and a ten-minute receive timeout.
        /// </summary>
        public static BasicHttpBinding GetBasicHttpBinding_IeFileStoreService(string sURL) {
            BasicHttpBinding httpb = new BasicHttpBinding();
            httpb.Name = "BasicHttpBinding_IeFileStoreService";
            httpb.CloseTimeout = new TimeSpan(0, 1, 0);
            httpb.OpenTimeout = new TimeSpan(0, 1, 0);
            httpb.ReceiveTimeout = new TimeSpan(0, 10, 0);
            httpb.SendTimeout = new TimeSpan(0, 1, 0);
            httpb.AllowCookies = false;
            httpb.BypassProxyOnLocal = false;
            httpb.HostNameComparisonMode = HostNameComparisonMode.StrongWildcard;
            // The pool limit is 512 KiB (524288 bytes). The buffer and message limits below are
            // 200 MiB (209715200 = 200 × 1024 × 1024), and in Buffered mode these two must match.
            httpb.MaxBufferPoolSize = 524288;
            httpb.MaxBufferSize = 209715200;
            httpb.MaxReceivedMessageSize = 209715200;
            httpb.MessageEncoding = WSMessageEncoding.Mtom;
            httpb.TextEncoding = System.Text.Encoding.UTF8;
            httpb.TransferMode = TransferMode.Buffered;
            httpb.UseDefaultWebProxy = true;

            // Transport security is switched on only for a lowercase "https" prefix, so an
            // uppercase scheme stays unsecured. A URL shorter than five characters makes Substring
            // throw.
            if (sURL.Substring(0, 5) == "https") {
                // setup ssl mode for https servers
                httpb.Security.Mode = BasicHttpSecurityMode.Transport;
            }
            return httpb;
        }

        /// <summary>
        /// Totals cover every filelist row, including those flagged as deleted. The replicated
        /// figures reuse the same two queries with an Uploaded = 'Y' filter added.
        /// </summary>
        public static FileStoreStats GetFileStoreStats() {

            FileStoreStats stats = new FileStoreStats();
            stats.Loaded = DateTime.Now;

            var fileList = new FileListTable();

            string selectTotalFilesSql = string.Format(@"select count(*) from {0}", fileList);
            string selectTotalFileSizeSql = string.Format(@"select sum({0}) from {1}", fileList.nfdFileSize.AsInt64SQL(), fileList);

            stats.TotalFiles = (int)eFileStoreDataLib.ExecuteSQLScalar(selectTotalFilesSql);

            var r = eFileStoreDataLib.ExecuteSQLScalar(selectTotalFileSizeSql);
            // SUM over no rows returns DBNull, which leaves the size at its default rather than
            // failing to convert.
            if (!(r is DBNull)) {
                stats.TotalFileSize = Convert.ToInt64(r);
            }

            // Appending to the strings works only because the base queries have no WHERE clause of
            // their own.
            selectTotalFilesSql += string.Format(@" where {0} = 'Y'", fileList.sfdUploaded);
            selectTotalFileSizeSql += string.Format(@" where {0} = 'Y'", fileList.sfdUploaded);

            stats.ReplicatedFiles = (int)eFileStoreDataLib.ExecuteSQLScalar(selectTotalFilesSql);
            r = eFileStoreDataLib.ExecuteSQLScalar(selectTotalFileSizeSql);
            if (!(r is DBNull)) {
                stats.ReplicatedFileSize = Convert.ToInt64(r);
            }
            return stats;
        }

        /// <summary>
        /// File listing is opt-in, so it stays off unless AllowFileListFunctions is set true.
        /// </summary>
        public static bool CanListFiles() {
            return eFileStoreLib.GetSetting(eFileStoreLib.CONFIG_ALLOW_FILELIST_FUNCTIONS, false);
        }

        /// <summary>
        /// Downloads are opt-out, so they stay allowed unless DisableFileReadFunctions is set true.
        /// </summary>
        public static bool CanDownloadFiles() {
            return !eFileStoreLib.GetSetting(eFileStoreLib.CONFIG_DISABLE_FILEREAD_FUNCTIONS, false);
        }

        /// <summary>
        /// Maps each dataset GUID to its total stored bytes, largest first, counting every row
        /// including those flagged as deleted.
        /// </summary>
        public static Dictionary<string, long> AllDatasets() {

            Dictionary<string, long> dict = new Dictionary<string, long>();
            var fileList = new FileListTable();

            // Sizes are summed as SQL_DOUBLE, and GROUP BY gives each folder once, so Add never
            // meets a duplicate key.
            using (var dataReader = eFileStoreDataLib.OpenSQL(
                string.Format(@"select {0} as DBGUID, sum(Convert({1}, SQL_DOUBLE)) as Size from {2} ", fileList.sfdFolder, fileList.nfdFileSize, fileList) +
                      string.Format(@"group by {0} order by Size desc", fileList.sfdFolder))) {
                while (dataReader.Read()) {
                    string guid = dataReader["DBGUID"].ToString();
                    // The double is converted to long with Convert.ToInt64, which rounds to the
                    // nearest whole number of bytes.
                    long size = Convert.ToInt64((double)dataReader["Size"]);
                    dict.Add(guid, size);
                }
                dataReader.Close();
            }

            return dict;
        }


        #endregion

    }
}
