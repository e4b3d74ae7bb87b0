using Microsoft.Win32;

namespace BioScan
{
    /// <summary>
    /// Looks up installed Windows services in the registry.
    /// </summary>
    public static class ServicesManager
    {
        /// <summary>
        /// The service's ImagePath, the command line that starts it; "" when it is not installed.
        /// </summary>
        public static string GetPath(string serviceName)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\" + serviceName))
            {
                return key?.GetValue("ImagePath") as string ?? "";
            }
        }
    }
}
