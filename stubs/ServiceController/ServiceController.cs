// Stand-in for the Windows service control manager (System.ServiceProcess.ServiceController),
// which Mono has but can't drive on Linux. As the real manager does, a service is known by its
// registry key HKLM\SYSTEM\CurrentControlSet\Services\<name> and the program in its ImagePath; the
// service runs while a process of that program runs. Only the members the config tool calls; as the
// real one, it is a Component, so it can be disposed (it holds no handle).
using System.Diagnostics;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using Mono.Unix.Native;

namespace System.ServiceProcess
{
    public enum ServiceControllerStatus
    {
        Stopped = 1,
        StartPending = 2,
        StopPending = 3,
        Running = 4,
        ContinuePending = 5,
        PausePending = 6,
        Paused = 7
    }

    public class ServiceController : ComponentModel.Component
    {
        private readonly string serviceName;

        public ServiceController(string name)
        {
            serviceName = name;
        }

        /// <summary>The registered program's full path; an unknown service throws.</summary>
        private string ImagePath
        {
            get
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\" + serviceName))
                {
                    string path = key == null ? null : key.GetValue("ImagePath") as string;
                    if (string.IsNullOrEmpty(path))
                    {
                        throw new InvalidOperationException("Service " + serviceName + " was not found on computer '.'.");
                    }
                    return Path.GetFullPath(path.Trim('"'));
                }
            }
        }

        /// <summary>The processes whose command line names the registered program.</summary>
        private int[] ProcessIds()
        {
            string image = ImagePath;
            return Directory.GetDirectories("/proc").Select(Path.GetFileName).Where(pid => pid.All(char.IsDigit)).Where(pid =>
            {
                try { return File.ReadAllText("/proc/" + pid + "/cmdline").Split('\0').Contains(image); }
                catch (IOException) { return false; }
                catch (UnauthorizedAccessException) { return false; }
            }).Select(int.Parse).ToArray();
        }

        public ServiceControllerStatus Status
        {
            get { return ProcessIds().Length > 0 ? ServiceControllerStatus.Running : ServiceControllerStatus.Stopped; }
        }

        /// <summary>Runs the registered program in the background; it does not wait for it.</summary>
        public void Start()
        {
            if (Status == ServiceControllerStatus.Running)
            {
                throw new InvalidOperationException("An instance of the service " + serviceName + " is already running.");
            }
            string image = ImagePath;
            Process.Start(new ProcessStartInfo(image) { UseShellExecute = false, WorkingDirectory = Path.GetDirectoryName(image) });
        }

        /// <summary>Asks the service's processes to end (SIGTERM); it does not wait for them.</summary>
        public void Stop()
        {
            int[] pids = ProcessIds();
            if (pids.Length == 0)
            {
                throw new InvalidOperationException("The service " + serviceName + " has not been started.");
            }
            foreach (int pid in pids)
            {
                Syscall.kill(pid, Signum.SIGTERM);
            }
        }
    }
}
