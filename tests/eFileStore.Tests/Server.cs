/*
 * Starts the real server process for a test on a copy of the built install folder, and tears it
 * down again. The constructor copies the files, picks a free loopback port and rewrites the
 * server's config to use it. It then runs an optional hook, starts mono and waits for the
 * service's start line in the log. Client and DownloadClient build SOAP proxies against that port,
 * Stop sends SIGTERM, and Dispose kills any remaining server processes from this folder before
 * deleting it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Threading;
using eFileStoreHealthCheck.eFileStoreWebSvc;
using Mono.Unix.Native;

namespace eFileStore.Tests
{
    /// <summary>
    /// eFileStoreServer.exe started with mono from a copy of the built install folder, its base
    /// address moved to a free loopback port; the test process's library shares that folder.
    /// </summary>
    public class Server : IDisposable
    {
        public readonly Install Install;
        public readonly string Base;
        Process process;

        public Server() : this(null) { }

        internal Server(Action<Install> beforeStart)
        {
            Install = new Install();
            // The built folder is four levels up from the test output folder. Only its top-level
            // files are copied, not its subfolders.
            string built = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../install/"));
            foreach (string file in Directory.GetFiles(built))
            {
                File.Copy(file, Install.Dir + Path.GetFileName(file));
            }
            // Binding to port 0 lets the system pick a free port, which is read back and released
            // for the server to take.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Base = "http://127.0.0.1:" + port + "/eFileStore/";
            string config = Install.Dir + "eFileStoreServer.exe.config";
            // The config's built-in address is swapped for Base, so the server listens where Start
            // and the proxies expect it.
            File.WriteAllText(config, File.ReadAllText(config).Replace("http://127.0.0.1:8731/eFileStore/", Base));
            // The hook runs with the library already pointed at this folder, so settings it saves
            // are in place when the server first reads them.
            if (beforeStart != null) beforeStart(Install);
            Start();
        }

        public string Log { get { return File.ReadAllText(Install.Dir + "logs/eFileStoreService.log"); } }

        public void Start()
        {
            process = Process.Start(new ProcessStartInfo("mono", Install.Dir + "eFileStoreServer.exe") { UseShellExecute = false });
            // Polls every 100 ms, up to 300 times (about 30 seconds), and gives up early if mono
            // exits.
            for (int i = 0; i < 300 && !process.HasExited; i++)
            {
                if (File.Exists(Install.Dir + "logs/eFileStoreService.log") && Log.Contains("eFileStore service started at " + Base)) return;
                Thread.Sleep(100);
            }
            throw new Exception("The server did not start");
        }

        /// <summary>Stops the server as the service manager's stand-in does; gives its exit code.</summary>
        public int Stop()
        {
            Syscall.kill(process.Id, Signum.SIGTERM);
            // ExitCode is read after waiting at most 15 seconds for the server to finish shutting
            // down.
            process.WaitForExit(15000);
            return process.ExitCode;
        }

        public IeFileStoreServiceClient Client()
        {
            // 209715200 bytes is 200 MiB, which raises the binding's default 64 KB receive limit
            // so large file replies fit.
            return new IeFileStoreServiceClient(new BasicHttpBinding { MaxReceivedMessageSize = 209715200 }, new EndpointAddress(Base + "soap"));
        }

        public IeFileStoreWebDownloadClient DownloadClient()
        {
            return new IeFileStoreWebDownloadClient(new BasicHttpBinding { MaxReceivedMessageSize = 209715200 }, new EndpointAddress(Base + "download"));
        }

        public void Dispose()
        {
            if (!process.HasExited) process.Kill();
            // and the one that the service manager's stand-in started, should a test stop halfway
            foreach (string pid in Directory.GetDirectories("/proc").Select(Path.GetFileName).Where(p => p.All(char.IsDigit)))
            {
                // A process matches when its /proc cmdline holds this install's exe path. An
                // IOException means the process ended during the scan, and it is skipped.
                try { if (File.ReadAllText("/proc/" + pid + "/cmdline").Contains(Install.Dir + "eFileStoreServer.exe")) Syscall.kill(int.Parse(pid), Signum.SIGKILL); }
                catch (IOException) { }
            }
            Install.Dispose();
        }
    }
}
