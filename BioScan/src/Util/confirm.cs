/*
 * Decides whether the application may run under its license by combining a local encrypted flag
 * file, an ini-stored license number, a hardware match and server-side expiry checks; it then
 * either returns a string verdict or opens the license form. All methods share one static IniFile
 * in the common application data folder. Each server query serializes a small model to JSON and
 * converts the reply with Convert. After a passing check, a five-second WinForms timer keeps
 * re-verifying the machine license and refreshing the expiry countdown, which shows a tray balloon
 * when thirty or fewer days remain.
 */
using BioScan.Forms;
using Microsoft.Win32;
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading;
using Excepition = System.Exception;

namespace BioScan.Util
{
    public class confirm
    {
        /// <summary>
        /// Returns "true" when the flag, hardware and expiry results agree, the machine license
        /// check succeeds and days remain. It returns "false" when no days remain or any exception
        /// occurs, and "falseout" otherwise, including after the license form closes.
        /// </summary>
        public static string verifylic(string lickey)
        {
            var localAppdatapath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData); //To get the path of Special folder  
            var path = Path.Combine(localAppdatapath, "FensavikLicMgt");
            // Joined with a backslash rather than Path.Combine, so this path is built in Windows
            // form.
            var file = (path) + @"\LicMan.txt";
            string response = "";
            // Each result starts as "fail" and flips to "pass" when its check succeeds; the three
            // are compared together below.
            string response1 = "fail";
            string response2 = "fail";
            string response3 = "fail";
            // Creates the folder that the static IniFile points into, so the ini writes below have
            // a directory to land in.
            FileInfo fileInfo = new FileInfo(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\Fensavik\fensavikLicMgt\");
            fileInfo.Directory?.Create();
            Encdec ecd = new Encdec();
             

            string readvalue = iniFile.Read("MAN", "LIC");
            // The ini flag and the file contents are compared with the encrypted form of "True";
            // neither is decrypted.
            var trueValue = Encdec.EncdecEncrypt("True");
            // Rewrites the stored executable path whenever it no longer names an existing file,
            // pointing it at the running program's folder.
            if (!File.Exists(iniFile.Read("PATHS", "Bioscan"))) {
                iniFile.Write("PATHS", "Bioscan", Path.GetDirectoryName(
                    System.Windows.Forms.Application.ExecutablePath) + @"\Bioscan.exe");
            }
            try
            {
                if (File.Exists(file))
                {
                    response = File.ReadAllText(file);
                }

                // With an empty or missing flag file and the ini flag set, an unexpired license
                // returns "true" at once, skipping the hardware and machine checks. An expired one
                // falls through to the full check. Without the ini flag, the license form runs
                // first.
                if (string.IsNullOrWhiteSpace(response))
                    {
                    if (readvalue == trueValue)
                    {
                        if (!confirm.Licenseexpired(lickey))
                        {
                            response2 = "pass";
                            return "true";
                        }
                    }
                    else
                    {
                        try
                        {
                            // Application.Run blocks until the form closes; an error here is
                            // logged and rethrown to the outer catch, which returns "false".
                            System.Windows.Forms.Application.Run(new frmLicense());
                        }
                        catch (Excepition es)
                        {
                            Logger.Log("License Error: " + es.Message);
                            Console.WriteLine(es);
                            throw;
                        }
                    }
                }
                if (response == trueValue)
                {
                    response1 = "pass";
                }

                if (confirm.ProbeDevicematch())
                {
                    response3 = "pass";
                }


                if (!Licenseexpired(lickey)) { response2 = "pass"; }

                // The server license check runs only when the three result strings are all equal.
                if (String.Compare(response3,response1) == 0 &&
                    String.Compare(response1, response2) == 0)
                {
                    Console.WriteLine("Start App");
                    var proc = new LicenseChecker(Dbcon.uri);
                    var valid = proc.CheckMachineLicense();
                    // If the machine check fails, control falls past this block to the final
                    // "falseout" return.
                    if (valid.Success)
                    {
                        if (confirm.expirycountdown() > 0)
                        {
                            // Periodic re-checks start only once the server confirms days remain.
                            timerInit();
                            return "true";
                        }
                        else
                        {
                            return "false";
                        }
                    }
                }
                else
                {
                    //If License has a grace Period of 30 days from the installation date
                    if (!GracePeriod())
                    {
                        // Both grace outcomes open the same license form; after it closes the
                        // method returns "falseout".
                        System.Windows.Forms.Application.Run(new frmLicense());
                    }
                    else
                    {
                        System.Windows.Forms.Application.Run(new frmLicense());
                    }
                }
            }
            catch (Excepition ex)
            {
                // Any exception in the checks, including one rethrown from the license form, ends
                // the method with "false".
                Logger.Log(": " + ex.Message);
                Console.WriteLine("confirm :Line 125 " + ex.Message);
                return "false";
            }
            return "falseout";
        }

        /// <summary>
        /// Instance field; every other member is static, so this is created only when a confirm
        /// object is constructed.
        /// </summary>
        private ComponentResourceManager resources =
            new ComponentResourceManager(typeof(BioScan.Forms.frmLicense));

        /// <summary>
        /// Shared by every method: section MAN holds the license number (NL) and flag (LIC), and
        /// section PATHS holds the executable path.
        /// </summary>
        static IniFile iniFile = new IniFile(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) +
                                             @"\Fensavik\fensavikLicMgt\" + "Bioscan.ini");

        /// <summary>
        /// Checking for License Validity
        /// </summary>
        public static bool ProbeDevicematch()
        {
            // Pairs the stored license number with this machine's board serial and processor id,
            // so the server can judge whether the license belongs to this hardware.
            deviceMatchModel devicematchvalues = new deviceMatchModel()
            {
                licensenumber = iniFile.Read("MAN", "NL"),
                serialnumber = HostHardwareInfo.GetBoardSerialNumber(),
                processorid = HostHardwareInfo.GetProcessorId()
            };



            var javaString = JsonConvert.SerializeObject(new deviceMatchModel()
            {
                licensenumber = devicematchvalues.licensenumber,
                serialnumber = devicematchvalues.serialnumber,
                processorid = devicematchvalues.processorid
            });//javascript objext creation
            var result = Dbcon.devicematch(javaString);
            // A reply Convert cannot read as a boolean throws to the caller; inside verifylic that
            // becomes "false".
            return System.Convert.ToBoolean(result);

        }
    

        /// <summary>
        /// Returns true when the server reports the license number as expired.
        /// </summary>
        public static bool Licenseexpired(string lickey)
        {
            Logger.Log("License Number :" + lickey);
            string licensenumber = iniFile.Read("MAN", "NL"); ;
            // When the ini has no license number, the key passed in is checked instead.
            if (string.IsNullOrEmpty(licensenumber))
            {
                Logger.Log("License Expired Number :" + lickey);
                licensenumber = lickey;
            }
            licenseexpiredModel licenseexpiredValues = new licenseexpiredModel()
            {
                licensenumber = licensenumber
            };



            var javaString = JsonConvert.SerializeObject(licenseexpiredValues);//javascript objext creation
            var result = Dbcon.licenseexpired(javaString);
            return System.Convert.ToBoolean(result);

        }


        public static int expirycountdown()
        {
            try
            {
                int no_of_days = 0;
                string expdate = "empty";
                string response = "";
                // Sends the literal "empty" when no license number is stored, so the server always
                // receives a string.
                if (string.IsNullOrEmpty(iniFile.Read("MAN", "NL")))
                {
                    expdate = "empty";
                }
                else
                {
                    expdate = iniFile.Read("MAN", "NL");
                }

                expirycountdownModel expirycountdownValues = new expirycountdownModel()
                {
                    licensenumber = expdate
                };

                var javaString = JsonConvert.SerializeObject(new expirycountdownModel()
                {
                    licensenumber = expirycountdownValues.licensenumber
                });
                var result = Dbcon.expirycountdown(javaString);
                string msg = result.ToString();

                // A reply that is not an integer, such as an error text, counts as zero days.
                if (!CheckInt(msg))
                {
                    result = 0;
                    msg = result.ToString();
                }

                // Picks the message: 0 reads as expired, above 1 uses "days", and anything else (1
                // or a negative count) uses "day". For example, a reply of 12 gives "Subscription
                // Expires in 12 days."
                if (int.Parse(msg) == 0)
                {
                    response = "Subscription Has Expired.";
                    no_of_days = System.Convert.ToInt32(msg);
                }
                else if (int.Parse(msg) > 1)
                {
                    response = $"Subscription Expires in {msg} days.";
                    no_of_days = System.Convert.ToInt32(msg);
                }
                else
                {
                    response = $"Subscription Expires in {msg} day.";
                    no_of_days = System.Convert.ToInt32(msg);
                }

                // Any count up to 30, including 0 and negatives, shows a balloon. The thread then
                // sleeps five seconds before disposing the icon, which removes it from the tray.
                if (no_of_days <=30)
                {
                    var notifyIcon = new System.Windows.Forms.NotifyIcon
                    {
                        Visible = true,
                        Icon = SystemIcons.Information,
                        BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Info,
                        BalloonTipTitle = "Bioscan",
                        BalloonTipText = response
                    };
                    notifyIcon.ShowBalloonTip(30000);
                    Thread.Sleep(5000);
                    notifyIcon.Dispose();
                }

                // Returns the parsed count, so callers test it with > 0.
                result = System.Convert.ToInt32(msg);
                return result;
            }
            catch (Excepition ex)
            {
                Logger.Log(": " + ex.Message);
                Console.Write("confirm :Line 238 " + ex.Message);
                return 0;
            }
        }


        /// <summary>
        /// True only when the server date is at most 30 days after the install date and not after a
        /// fixed cutoff date. The install date comes from the InstallDate value under the
        /// application's HKLM registry key.
        /// </summary>
        public static bool GracePeriod()
        {
            bool graceperiod = false;

            // Get the App Install Date from the registry
            string appInstallDate = null;
   
            try
            {
                // A registry failure is logged and then handled like a missing install date.
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"Software\Bioscan"))
                {
                    if (key != null)
                    {
                        object value = key.GetValue("InstallDate");
                        if (value != null)
                        {
                            appInstallDate = value as string;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error accessing registry: " + ex.Message);
                Logger.Log("Error accessing registry: " + ex.Message);
            }

            // Check if the App Install Date is null or empty
            if (string.IsNullOrEmpty(appInstallDate))
            {
                // A missing install date falls back to the same fixed cutoff date used below.
                appInstallDate = "15-04-2024";
            }
            DateTime serverDate = getServerDate();
            // Formatting as day-month-year and parsing back drops the time of day;
            // Convert.ToDateTime parses these strings with the current culture.
            String ServerDat = serverDate.ToString("dd-MM-yyyy");
            DateTime fixGrace = Convert.ToDateTime("15-04-2024");
            int days_diff = Convert.ToInt32((Convert.ToDateTime(appInstallDate) - Convert.ToDateTime(ServerDat)).TotalDays.ToString());
            // Whole days since install. For example, an install on the 1st with a server date of
            // the 20th of the same month gives 19, which is inside the 30-day window.
            int d1 = Convert.ToInt32((Convert.ToDateTime(ServerDat).Date - Convert.ToDateTime(appInstallDate).Date).Days.ToString());
            if (d1 > 30)
            {
                graceperiod = false;
            }
            else
            {
                // Even inside 30 days, a server date past the cutoff ends the grace period.
                if (Convert.ToDateTime(ServerDat).Date > fixGrace.Date)
                {
                    graceperiod = false;
                }
                else
                {
                    graceperiod = true;
                }
            }

            return graceperiod;
        }



        /// <summary>
        /// Uses the server's date rather than the local clock for grace calculations.
        /// </summary>
        public static DateTime getServerDate()
        {
            var result = Dbcon.GetServerdate();

            return result;
        }


        /// <summary>
        /// True when the text parses as an Int32; the parsed value itself is discarded.
        /// </summary>
        public static bool CheckInt(string input)
        {
            int number = 0;
            return (int.TryParse(input, out number));
        }

        private static void timerInit()
        {
            // The timer is held only in this local and never stopped, so it ticks every five
            // seconds on the UI message loop for as long as that loop runs.
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 5000 }; //5000 ms = 5 seconds
            t.Enabled = true;
            t.Tick += new EventHandler(OnTimerEvent);
        }
        private static void OnTimerEvent(Object sender, EventArgs e)
        {
            // Each tick re-checks the machine license and, on success, refreshes the countdown,
            // which can show the balloon again and sleep the UI thread five seconds.
            var valid = new LicenseChecker(Dbcon.uri);
            var result2 = valid.CheckMachineLicense();
            if (result2.Success)
            {
                confirm.expirycountdown();
            }
        }
    }
}
