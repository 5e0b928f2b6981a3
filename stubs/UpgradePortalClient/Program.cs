// Stand-in for UpgradePortalClient.exe (the real updater): records the update URL it was given and exits.
using System;
using System.IO;

namespace UpgradePortalClient
{
    /// <summary>
    /// 升级程序替身：把收到的更新地址追加到同目录的 UpgradePortalClient.log 并输出.
    /// </summary>
    internal class Program
    {
        private static void Main(string[] args)
        {
            string url = string.Join(" ", args);
            string dir = Path.GetDirectoryName(typeof(Program).Assembly.Location);
            string log = Path.Combine(dir, "UpgradePortalClient.log");
            File.AppendAllText(log, string.Format("{0:yyyy-MM-dd HH:mm:ss} {1}{2}", DateTime.Now, url, Environment.NewLine));
            Console.WriteLine(url);
        }
    }
}
