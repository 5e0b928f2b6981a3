// Stand-in for the network-access portal server: console start (PortalServer.exe [port], default 8090)
using System;
using System.Text;
using System.Threading;

namespace PortalServer
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            Console.OutputEncoding = new UTF8Encoding(false);
            int port = args.Length > 0 ? int.Parse(args[0]) : 8090;
            Portal portal = new Portal();
            portal.Start(port);
            Console.WriteLine("门户服务器替身: http://127.0.0.1:{0}/ 数据 {1}", port, portal.DataFile);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
