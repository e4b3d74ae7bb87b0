// Stand-in for AutoUpdater.NET (not served by NuGet): Start reads the update feed (an item with
// version and url), and when its version is newer than InstalledVersion downloads the file at url
// into DownloadPath and starts it; else it says that the installed version is current.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;
using System.Xml;

namespace AutoUpdaterDotNET
{
    public static class AutoUpdater
    {
        public static Version InstalledVersion { get; set; }
        public static string AppTitle { get; set; }
        public static string DownloadPath { get; set; }

        /// <summary>Recorded only: this stand-in has no window in which an update could be skipped.</summary>
        public static bool Mandatory { get; set; }

        public static void Start(string appCast, Assembly myAssembly = null)
        {
            var feed = new XmlDocument();
            feed.Load(appCast);
            var item = feed.SelectSingleNode("//item");
            var version = new Version(item["version"].InnerText.Trim());
            var url = new Uri(new Uri(appCast), item["url"].InnerText.Trim());
            var installed = InstalledVersion ?? (myAssembly ?? Assembly.GetEntryAssembly()).GetName().Version;
            if (version <= installed)
            {
                Console.WriteLine(AppTitle + " " + installed + " is the current version.");
                return;
            }

            string file = Path.Combine(DownloadPath ?? Path.GetTempPath(), Path.GetFileName(url.LocalPath));
            Console.WriteLine("Downloading " + AppTitle + " " + version + " to " + file);
            using (var client = new WebClient())
                client.DownloadFile(url, file);
            Process.Start(file);
        }
    }
}
