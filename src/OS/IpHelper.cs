using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace Win.OS.IpHlpApi
{
    /// <summary>
    /// 网卡地址
    /// </summary>
    public class IpHelper
    {
        /// <summary>
        /// 取当前网卡地址
        /// </summary>
        public static IpAddress GetIpAddress()
        {
            return new IpAddress(GetAllAddress());
        }

        /// <summary>
        /// 每个已启用的非回环网卡的IPv4地址
        /// </summary>
        public static List<string> GetAllAddress()
        {
            List<string> list = new List<string>();
            foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (adapter.OperationalStatus != OperationalStatus.Up || adapter.NetworkInterfaceType == NetworkInterfaceType.Loopback)
                {
                    continue;
                }
                foreach (UnicastIPAddressInformation address in adapter.GetIPProperties().UnicastAddresses)
                {
                    if (address.Address.AddressFamily == AddressFamily.InterNetwork)
                    {
                        list.Add(address.Address.ToString());
                        break;
                    }
                }
            }
            return list;
        }
    }

    /// <summary>
    /// 本机地址
    /// </summary>
    public class IpAddress
    {
        private readonly List<string> addresses;

        public IpAddress(List<string> addresses)
        {
            this.addresses = addresses;
        }

        /// <summary>
        /// 当前使用的网卡的IPv4地址，没有网卡时为空
        /// </summary>
        public string GetCurrentAddress()
        {
            return addresses.Count > 0 ? addresses[0] : "";
        }
    }
}
