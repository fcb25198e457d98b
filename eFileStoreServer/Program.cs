using System;
using System.Linq;
using System.ServiceModel;
using eFileStoreLibrary;
using Mono.Unix;
using Mono.Unix.Native;

namespace eFileStoreServer
{
    /// <summary>
    /// Does the Windows service host's part: sets the service up, then hosts eFileStoreService with
    /// the endpoints of eFileStoreServer.exe.config until Ctrl+C or SIGTERM.
    /// </summary>
    static class Program
    {
        static int Main()
        {
            try
            {
                eFileStoreLib.DefaultAdsIniSettings();
                eFileStoreLib.SetupService();
                // Ctrl+C and SIGTERM are caught from here on, before the start is told of.
                UnixSignal[] stop = { new UnixSignal(Signum.SIGINT), new UnixSignal(Signum.SIGTERM) };
                using (ServiceHost host = new ServiceHost(typeof(eFileStoreService)))
                {
                    host.Open();
                    eFileStoreLib.Logger.Info("eFileStore service started at " + string.Join(", ", host.Description.Endpoints.Select(e => e.Address.ToString())));
                    UnixSignal.WaitAny(stop);
                    host.Close();
                }
                eFileStoreLib.Logger.Info("eFileStore service stopped");
                return 0;
            }
            catch (Exception e)
            {
                eFileStoreLib.Logger.Error(e, "eFileStore service failed to start");
                Console.Error.WriteLine("eFileStore service failed to start: " + e.Message);
                return 1;
            }
        }
    }
}
