using System.Net.NetworkInformation;

namespace AppRole
{
    /// <summary>
    /// 本机网卡地址
    /// </summary>
    public class MacIp
    {
        /// <summary>
        /// 取第一块已启用的非回环网卡的MAC地址，没有时返回空
        /// </summary>
        /// <returns></returns>
        public static string GetMac()
        {
            foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (ni.OperationalStatus == OperationalStatus.Up && ni.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                {
                    string mac = ni.GetPhysicalAddress().ToString();
                    if (mac != "")
                    {
                        return mac;
                    }
                }
            }
            return "";
        }
    }
}
