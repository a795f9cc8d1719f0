/*
 * Reads this machine's network details with static methods and no shared state: GetIpAddress
 * resolves the host's own name through DNS, and GetMacAddress scans the local network interfaces.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;

namespace ValraNia.BLL.OperateHelper
{
    /// <summary>
    /// 本机地址相关帮助类
    /// </summary>
    public class AddressHelp
    {
        /// <summary>
        /// 获取本机ip地址
        /// </summary>
        /// <returns></returns>
        public static string GetIpAddress()
        {
            string ip = "";
            IPAddress[] addressList = Dns.GetHostEntry(Dns.GetHostName()).AddressList;
            for (int i = 0; i < addressList.Length; i++)
            {
                // Each address that is not IPv6 link-local overwrites the last one, so the result
                // is the last such entry, IPv4 or IPv6, or an empty string if none qualifies.
                if (!addressList[i].IsIPv6LinkLocal)
                {
                    ip = addressList[i].ToString();
                }
            }
            return ip;
        }

        /// <summary>
        /// 获取mac地址
        /// </summary>
        /// <returns></returns>
        public static string GetMacAddress()
        {
            String sReturn = String.Empty;
            long Speed = -1;
            foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
            {
                string mac = BitConverter.ToString(ni.GetPhysicalAddress().GetAddressBytes());
                // A six-byte address formats as six hex pairs joined by five dashes (17
                // characters), so shorter or empty addresses are skipped; strict greater-than
                // keeps the first interface among equal speeds.
                if (ni.Speed > Speed && !string.IsNullOrEmpty(mac) && mac.Length >= 17)
                {
                    Speed = ni.Speed;
                    sReturn = mac;
                }
            }
            return sReturn;
        }

    }
}
