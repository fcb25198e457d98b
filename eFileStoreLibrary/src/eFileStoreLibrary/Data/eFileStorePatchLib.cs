/*
 * Runs numbered schema patches against the database the configuration selects. PrepareData makes
 * sure the info table exists and reads the stored version into shared static state. It then calls
 * DoPatch for each patch in ascending order; DoPatch runs a patch only when the stored version is
 * below its number and records the highest number seen. The table work itself goes through
 * eFileStoreDataLib's create and upgrade helpers.
 */
using System;
using System.Data.Common;

namespace eFileStoreLibrary.Data {
	public delegate void PatchFunction();

	/// <summary>
	/// Brings the schema up to date at start-up by running each patch newer than the stored data
	/// version, then raises the stored version to the highest patch number (a newer release's higher
	/// version is kept).
	/// </summary>
	public abstract class eFileStorePatchLib {
		/// <summary>
		/// Both values are static; nLatestPatchVer is never reset, so a second PrepareData in the
		/// same process starts from the earlier maximum.
		/// </summary>
		static double nDataVersion;
		static double nLatestPatchVer;
		static EFSInfoTable tblInfo = new EFSInfoTable();

		public static void PrepareData() {
			eFileStoreLib.Logger.Info("Data type: " + ((eFileStoreDataLib.EFSDBType == EFileStoreDBType.dbAdvantage) ? "Advantage" : "SQL Server"));
			eFileStoreLib.Logger.Info("Data location: " + eFileStoreDataLib.GetDataLocation());
			// The info table has to exist before DataVersion queries it.
			if(eFileStoreDataLib.TableExists(typeof(EFSInfoTable)) == false) {
				eFileStoreLib.Logger.Info("Info table does not exist. Creating table.");
				eFileStoreDataLib.UpgradeTable(typeof(EFSInfoTable));
			}
			nDataVersion = DataVersion();
			eFileStoreLib.Logger.Info("Detected database version: " + nDataVersion.ToString());
			// Example: a stored version of 2 skips patches 0.1 and 2, runs 3 and 3.1, then raises
			// the version to 3.1. An empty info table reads as 0, so all four patches run.
			DoPatch(0.1, CheckSQLServerTablesExist);
			DoPatch(2, AddFieldsToFileList);
			DoPatch(3, AddFileListTableIndexes);
			DoPatch(3.1, AddFieldsToFileList);
			eFileStoreLib.Logger.Info("Latest patch version: " + nLatestPatchVer.ToString());
			if(nDataVersion < nLatestPatchVer) {
				SetDataVersion(nLatestPatchVer);
			}
		}

		public static double DataVersion() {
			string sVer = "";
			DbDataReader dr = eFileStoreDataLib.OpenSQL("select [" + tblInfo.sfdDataVersion.FieldName + "] from [" + tblInfo.TableName + "];");
			try {
				if(dr.Read()) {
					sVer = dr["DataVersion"].ToString();
				}
			} finally {
				dr.Close();
			}
			if(string.IsNullOrEmpty(sVer)) {
				return 0;
			} else {
				return Convert.ToDouble(sVer);
			}
		}

		/// <summary>
		/// Example: 3.1 formats as "3.10" and pads to the 5-character column as "03.10". The method
		/// inserts when the table is empty, updates the single row when there is one, and throws
		/// when there are more.
		/// </summary>
		static void SetDataVersion(double nVersion) {
			string sVersion = nVersion.ToString("F2");

			sVersion = sVersion.PadLeft(tblInfo.sfdDataVersion.FieldWidth, '0');
			eFileStoreLib.Logger.Info("Set DB data version to " + sVersion);
			int nCount = (int)eFileStoreDataLib.ExecuteSQLScalar("select count(*) from " + tblInfo.TableName);
			if(nCount == 0) {
				eFileStoreDataLib.ExecuteSQL("insert into [" + tblInfo.TableName + "] ([" + tblInfo.sfdDataVersion.FieldName + "]) values ('" + sVersion + "');");
			} else if(nCount == 1) {
				eFileStoreDataLib.ExecuteSQL("update [" + tblInfo.TableName + "] set [" + tblInfo.sfdDataVersion.FieldName + "] = '" + sVersion + "';");
			} else {
				throw new Exception("Multiple records found in " + tblInfo.TableName);
			}
		}

		static void DoPatch(double nPatchVersion, PatchFunction oFunc) {
			if(nDataVersion < nPatchVersion) {
				oFunc();
			}
			if(nPatchVersion > nLatestPatchVer) {
				nLatestPatchVer = nPatchVersion;
			}
		}

		/// <summary>
		/// Acts only on SQL Server, creating FileList and Token if they are absent; on Advantage it
		/// does nothing.
		/// </summary>
		private static void CheckSQLServerTablesExist() {
			if(eFileStoreDataLib.EFSDBType == EFileStoreDBType.dbSQLServer) {
				if(eFileStoreDataLib.TableExists(typeof(FileListTable)) == false) {
					eFileStoreLib.Logger.Info("FileList table does not exist. Creating table.");
					eFileStoreDataLib.CreateTable(typeof(FileListTable));
				}
				if(eFileStoreDataLib.TableExists(typeof(TokenTable)) == false) {
					eFileStoreLib.Logger.Info("Token table does not exist. Creating table.");
					eFileStoreDataLib.CreateTable(typeof(TokenTable));
				}
			}
		}

		/// <summary>
		/// Adds missing FileList columns and indexes, then sets null Uploaded and Deleted flags to
		/// 'N'. The field objects concatenate as their column names because ToString returns
		/// FieldName. Patches 2 and 3.1 both run this method.
		/// </summary>
		static void AddFieldsToFileList() {
			eFileStoreDataLib.UpgradeTable(typeof(FileListTable));
			FileListTable tblFileList = new FileListTable();
			eFileStoreDataLib.ExecuteSQL("update [" + tblFileList.TableName + "] set [" + tblFileList.sfdUploaded + "] = 'N' where [" + tblFileList.sfdUploaded + "] is null;");
			eFileStoreDataLib.ExecuteSQL("update [" + tblFileList.TableName + "] set [" + tblFileList.sfdDeleted + "] = 'N' where [" + tblFileList.sfdDeleted + "] is null;");
		}

		static void AddFileListTableIndexes() {
			eFileStoreDataLib.UpgradeTable(typeof(FileListTable));
		}
	}
}
