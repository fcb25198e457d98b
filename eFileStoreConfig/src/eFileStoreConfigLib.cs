using eFileStoreLibrary;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace eFileStoreConfig
{
    static class eFileStoreConfigLib
    {
        // Suffix list for FileSizeDisplay (Create Storage Bins)
        static readonly string[] SizeSuffixes = new string[] { "bytes", "KB", "MB", "GB", "TB", "PB", "EB", "ZB", "YB" };

        // URL to eFileStore hosting for Lorverex Customers
        internal const string LORVEREX_HOSTING_EFILESTORE_URL = "https://replication.hosting.example/eFileStore/";

        // Displays size in easy to read format
        internal static string FileSizeDisplay(long value)
        {
            // Negative sizes show with a leading minus on the positive value.
            if (value < 0) { return "-" + FileSizeDisplay(-value); }

            int mag = 0;
            decimal adjustedSize = value;

            // Compares the rounded value so that anything showing as 1024.00 moves up a unit, e.g.
            // 1023.999 KB shows as 1.00 MB.
            while (Math.Round(adjustedSize, 2) >= 1024)
            {
                adjustedSize /= 1024;
                mag++;
            }

            // Two decimals always, e.g. 1536 gives "1.50 KB".
            return string.Format("{0:n2} {1}", adjustedSize, SizeSuffixes[mag]);
        }

        // Send light bulb msg so admin of sync can see replicate has been setup for this cust.
        //  This is sent via LIGHT BULB SERVICE which is trying to move away from "response" style
        //  msgs to human style msgs.
        internal static void SendReplicationLightBulbMessage(string dbguid = null)
        {

            // Runs in the background so the caller does not wait on the GUID lookup or the send.
            Task.Run(() =>
            {
                // With no GUID given, every database GUID is listed, separated by commas.
                if (string.IsNullOrEmpty(dbguid))
                {
                    dbguid = string.Join(", ", eFileStoreLib.GetDBGuids().ToArray());
                }

                eFileStoreLib.SendLightBulbMessage($"New cust. replicating eFS to Lorverex hosting", $"DB GUIDs: {dbguid}", "");
            });
        }

    }
}
