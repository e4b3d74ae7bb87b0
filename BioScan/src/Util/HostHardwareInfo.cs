using System;
using System.Management;

namespace BioScan.Util
{
    /// <summary>
    /// Hardware identity of this machine read through WMI, as ScannerChannel reads the BIOS serial.
    /// Where WMI is not implemented the query throws, and the licence checks that call this refuse.
    /// </summary>
    public static class HostHardwareInfo
    {
        public static string GetProcessorId()
        {
            return Query("Win32_Processor", "ProcessorId");
        }

        public static string GetBoardSerialNumber()
        {
            return Query("Win32_BaseBoard", "SerialNumber");
        }

        private static string Query(string wmiClass, string property)
        {
            string value = "";
            var searcher = new ManagementObjectSearcher("root\\CIMV2", "SELECT " + property + " FROM " + wmiClass);
            foreach (ManagementObject queryObj in searcher.Get())
            {
                value = Convert.ToString(queryObj[property]);
            }
            return value;
        }
    }
}
