/*
 * Checks an update feed and, once it answers, hands over to AutoUpdater.NET with the version of
 * the installed BioScan.exe. The static fields load BioScan.exe from the program's own folder
 * before Main runs, and that assembly's version becomes InstalledVersion. Main polls the feed
 * through IsUrlAvailableAsync, blocking on each result, and starts the updater on the first
 * successful answer. Every path ends by waiting for a line on the console.
 */
using AutoUpdaterDotNET;
using System;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;

namespace BioUpdater
{
    class Program
    {

        /// <summary>
        /// Runs during type initialisation, so a missing or unloadable BioScan.exe throws before
        /// Main starts, and no check runs.
        /// </summary>
        static  Assembly assembly = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BioScan.exe"));
        

        public static Version ver = assembly.GetName().Version;
        [STAThread]
        static void Main(string[] args)
        {
           
            string feedUrl = "https://www.updates-host.example/updates/BioscanUpdater1.xml";
            const int maxRetries = 5;
            const int delayBetweenRetries = 2000; // 2 seconds
            int attempt = 1;
            // Up to five checks are made. The wait follows only attempts 1 to 4, so a feed that
            // never answers costs four waits of 2 seconds, 8 seconds in all.
            while (attempt <= maxRetries)
            {
                // Check the availability of the URL
                if (IsUrlAvailableAsync(feedUrl).GetAwaiter().GetResult())
                {
                    Console.WriteLine("URL is available. Proceeding...");
                    StartAutoUpdater();
                    break; // Exit the loop if the URL is available
                }
                Console.WriteLine($"URL is not available. Attempt {attempt} of {maxRetries}.");
                // Check if maximum retry attempts have been reached
                if (attempt < maxRetries)
                {
                    Console.WriteLine($"Waiting {delayBetweenRetries / 1000} seconds before retrying...");
                    Task.Delay(delayBetweenRetries).Wait(); // Wait for the specified delay between retries
                }
                else
                {
                    Console.WriteLine("Maximum retry attempts reached. Exiting...");
                }
                attempt++;
            }

            Console.WriteLine("Hello World");
            Console.ReadLine();
        }
        private static void StartAutoUpdater()
        {
            try
            {
                AutoUpdater.InstalledVersion = ver;
                AutoUpdater.AppTitle = "Bioscan";
                AutoUpdater.DownloadPath = Path.GetTempPath();
                AutoUpdater.Mandatory = true;
                // The address here is its own literal, not feedUrl, so the feed that is checked
                // and the feed that is used are set in two places.
                AutoUpdater.Start("https://www.updates-host.example/updates/BioscanUpdater1.xml", null);
            }
            catch (Exception ee)
            {

                Console.WriteLine(ee);
            }
        }
        static async Task<bool> IsUrlAvailableAsync(string url)
        {
            try
            {
                using (var httpClient = new HttpClient())
                {
                    using (var response = await httpClient.GetAsync(url))
                    {
                        Console.WriteLine(response.IsSuccessStatusCode);
                        return response.IsSuccessStatusCode;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error checking URL availability: " + ex.Message);
                // Any failure, such as a DNS or TLS error or a timeout, counts as unavailable, so
                // Main retries instead of ending.
                return false;
            }
        }
    }
}
