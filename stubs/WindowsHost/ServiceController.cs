// Stand-in for System.ServiceProcess (service control manager): services are the scripts of /etc/init.d
// (or $WIN_CLIENT_INIT_D), running when "<script> status" exits 0.
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace System.ServiceProcess
{
    /// <summary>
    /// 服务状态.
    /// </summary>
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

    /// <summary>
    /// 一个 init.d 服务; 无名称时 (new ServiceController()) 状态为 Stopped.
    /// </summary>
    public class ServiceController
    {
        private readonly string script;

        public ServiceController()
        {
            ServiceName = "";
            DisplayName = "";
            MachineName = ".";
        }

        private ServiceController(string path) : this()
        {
            script = path;
            ServiceName = Path.GetFileName(path);
            DisplayName = ServiceName;
            foreach (string line in File.ReadAllLines(path))
            {
                if (line.StartsWith("# Short-Description:"))
                {
                    DisplayName = line.Substring(20).Trim();
                    break;
                }
            }
        }

        public string ServiceName { get; private set; }

        public string DisplayName { get; private set; }

        public string MachineName { get; private set; }

        public ServiceControllerStatus Status
        {
            get
            {
                try
                {
                    return script != null && Run("status") == 0 ? ServiceControllerStatus.Running : ServiceControllerStatus.Stopped;
                }
                catch (Exception)
                {
                    return ServiceControllerStatus.Stopped;
                }
            }
        }

        /// <summary>
        /// init.d 文件夹下的全部脚本.
        /// </summary>
        public static ServiceController[] GetServices()
        {
            string dir = Environment.GetEnvironmentVariable("WIN_CLIENT_INIT_D");
            if (string.IsNullOrEmpty(dir))
            {
                dir = "/etc/init.d";
            }
            List<ServiceController> list = new List<ServiceController>();
            if (Directory.Exists(dir))
            {
                List<string> files = new List<string>(Directory.GetFiles(dir));
                files.Sort(StringComparer.Ordinal);
                foreach (string file in files)
                {
                    if (!Path.GetFileName(file).StartsWith("."))
                    {
                        list.Add(new ServiceController(file));
                    }
                }
            }
            return list.ToArray();
        }

        public void Start()
        {
            Control("start");
        }

        public void Stop()
        {
            Control("stop");
        }

        /// <summary>
        /// 轮询状态直到为 desiredStatus; 30 秒未到则抛出 TimeoutException.
        /// </summary>
        public void WaitForStatus(ServiceControllerStatus desiredStatus)
        {
            for (int i = 0; i < 120; i++)
            {
                if (Status == desiredStatus)
                {
                    return;
                }
                Thread.Sleep(250);
            }
            throw new TimeoutException(string.Format("服务 {0} 未在限定时间内达到 {1} 状态", ServiceName, desiredStatus));
        }

        private void Control(string command)
        {
            if (script == null || Run(command) != 0)
            {
                throw new InvalidOperationException(string.Format("无法对服务 {0} 执行 {1}", ServiceName, command));
            }
        }

        private int Run(string command)
        {
            ProcessStartInfo info = new ProcessStartInfo(script, command);
            info.UseShellExecute = false;
            using (Process process = Process.Start(info))
            {
                if (!process.WaitForExit(30000))
                {
                    throw new TimeoutException(string.Format("{0} {1} 超时", script, command));
                }
                return process.ExitCode;
            }
        }
    }
}
