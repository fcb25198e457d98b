/*
 * Holds per-database overrides for a storage folder and a replication destination, each keyed by a
 * DBGUID string. Description() builds one line of text that names the provider in parentheses only
 * when ProviderName is non-empty.
 */
namespace eFileStoreLibrary.Config {
	public class CustomStorageFolder {
		public string DBGUID { get; set; }
		public string FolderPath { get; set; }
		public string ProviderName { get; set; }
		/// <summary>
		/// Example: DBGUID "A1", ProviderName null and FolderPath "C:\x" give "Custom folder for
		/// A1: C:\x".
		/// </summary>
		public string Description() {
			string result = "Custom folder for " + DBGUID;
			if (string.IsNullOrEmpty(ProviderName) == false) {
				result += " (" + ProviderName + ")";
			}
			result += ": " + FolderPath;
			return result;
		}
	}

	public class CustomReplicationDestination {
		public string DBGUID { get; set; }
		public string DestinationURL { get; set; }
		public string ProviderName { get; set; }
		public string Description() {
			string result = "Custom replication destination for " + DBGUID;
			if(string.IsNullOrEmpty(ProviderName) == false) {
				result += " (" + ProviderName + ")";
			}
			result += ": " + DestinationURL;
			return result;
		}
	}
}
