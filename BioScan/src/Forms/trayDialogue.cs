/*
 * Runs a system-tray icon that shows the state of the "Bioscan" Windows service and starts or
 * stops it from a right-click menu. dialogue builds the controller, icon and menu, then starts a
 * 5-second timer and enters a message loop that has no main form. Each timer tick calls
 * GetServiceStatus, which refreshes the service state, swaps the tray icon and enables or disables
 * menu entries by their fixed index. All state lives in static fields shared by the handlers. The
 * menu must therefore exist before the first tick, and its item order must match the indices used
 * in GetServiceStatus.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.ServiceProcess;
using System.Timers;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using BioScan.Properties;

namespace BioScan.Forms
{
    public class trayDialogue : Form
    {
        /// <summary>
        /// Created in dialogue and disposed in ExitController; every handler assumes dialogue has
        /// already run.
        /// </summary>
        private static NotifyIcon mobNotifyIcon;
        private static ContextMenu _mobContextMenu;
        private static System.Timers.Timer _mobTimer;
        private static ServiceController mobServiceController;

        private static ContextMenu mobContextMenu
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get { return _mobContextMenu; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _mobContextMenu = value;
            }
        }
        private static System.Timers.Timer mobTimer
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get { return _mobTimer; }

            // Moves the Elapsed subscription from the old timer to the new one, so assigning a
            // second timer never makes both timers call the handler.
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_mobTimer != null)
                {
                    _mobTimer.Elapsed -= mobTimer_Elapsed;
                }
                _mobTimer = value;
                if (_mobTimer != null)
                {
                    _mobTimer.Elapsed += mobTimer_Elapsed;
                }
            }
        }

        /// <summary>
        /// Takes the first double-quoted substring of the service's registered path, with its
        /// quotes kept. For example, "C:\svc\bio.exe" -run yields "C:\svc\bio.exe". If the path has
        /// no quoted part, the list is empty and outputs[0] throws ArgumentOutOfRangeException.
        /// </summary>
        private static string ServicePath()
        {
            string s = ServicesManager.GetPath("Bioscan");
            Regex regex = new Regex(@""".*?""");
            

            var paths = regex.Matches(s);
            List<string> outputs = new List<string>();
            foreach(var m in paths)
            {
                outputs.Add(m.ToString());
            }
            return outputs[0];
        }


        /// <summary>
        /// Blocks inside Application.Run until ExitController ends the process. Any setup failure
        /// shows a message box and exits with code 0.
        /// </summary>
        public static void dialogue()
        {
            try
            {
                mobServiceController = new ServiceController("Bioscan");

                mobNotifyIcon = new NotifyIcon();
                // Kept hidden until the menu and timer are in place, so the user never sees an
                // icon with an empty menu.
                mobNotifyIcon.Visible = false;

                mobContextMenu = new ContextMenu();
                
                CreateMenu();

                mobNotifyIcon.ContextMenu = mobContextMenu;

                // Must follow CreateMenu, because the first tick indexes MenuItems[0] to [6].
                SetUpTimer();
                mobNotifyIcon.Visible = true;

                //Run the application
                Application.Run();

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// With no SynchronizingObject set, Elapsed runs on a thread-pool thread, not on the UI
        /// thread. AutoReset makes it fire every 5000 ms until ExitController stops it.
        /// </summary>
        private static void SetUpTimer()
        {
            try
            {
                mobTimer = new System.Timers.Timer();
                mobTimer.AutoReset = true;
                mobTimer.Interval = 5000;
                mobTimer.Start();
            }
            catch (Exception ex) { throw ex; }
        }

        /// <summary>
        /// Indices in GetServiceStatus depend on this order: 0 Status, 1 separator, 2 Stop, 3
        /// Start, 4 separator, 5 About, 6 version, 7 licence, 8 Exit.
        /// </summary>
        private static void CreateMenu()
        {
            //***HERE IS WHERE WE CAN CREATE THE RIGHT CLICK MENU USED TO STOP AND START THE WINDOWS SERVICE. 
            IniFile mobIni = new IniFile(Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + @"\Fensavik\fensavikLicMgt\Bioscan.ini");
            try
            {
                mobContextMenu.MenuItems.Add(new System.Windows.Forms.MenuItem("Status", StatusBox));
                mobContextMenu.MenuItems.Add(@"-");
                mobContextMenu.MenuItems.Add(new System.Windows.Forms.MenuItem("Stop", StopService));
                mobContextMenu.MenuItems.Add(new System.Windows.Forms.MenuItem("Start", StartService));
                mobContextMenu.MenuItems.Add(@"-");
                mobContextMenu.MenuItems.Add(new System.Windows.Forms.MenuItem("About", AboutBox));

                mobContextMenu.MenuItems.Add(@"Ver." + Application.ProductVersion);
                // Shows the value read from section "MAN", key "NL" of the INI file, which is
                // built once when the menu is created and not refreshed.
                mobContextMenu.MenuItems.Add(@"Lic:" + mobIni.Read("MAN", "NL"));

                mobContextMenu.MenuItems.Add(new System.Windows.Forms.MenuItem("Exit", ExitController));
            }
            catch (Exception ex) { throw ex; }
        }

        /// <summary>
        /// Refresh is required because ServiceController caches Status after its first read. Items
        /// 7 and 8 are never changed here.
        /// </summary>
        public static void GetServiceStatus()
        {
            try
            {
                mobServiceController.Refresh();
                switch (mobServiceController.Status)
                {
                    case ServiceControllerStatus.Paused:
                        {
                            mobNotifyIcon.Icon = Resources.Paused;
                            mobContextMenu.MenuItems[0].Enabled = true;
                            mobContextMenu.MenuItems[1].Enabled = true;
                            mobContextMenu.MenuItems[2].Enabled = true;
                            mobContextMenu.MenuItems[3].Enabled = true;
                            mobContextMenu.MenuItems[4].Enabled = true;
                            mobContextMenu.MenuItems[5].Enabled = true;
                            mobContextMenu.MenuItems[6].Enabled = true;
                            break;
                        }
                    // Running disables Start (index 3), and Stopped disables Stop (index 2).
                    case ServiceControllerStatus.Running:
                        {
                            mobNotifyIcon.Icon = Resources.Running;
                            mobContextMenu.MenuItems[0].Enabled = true;
                            mobContextMenu.MenuItems[1].Enabled = true;
                            mobContextMenu.MenuItems[2].Enabled = true;
                            mobContextMenu.MenuItems[3].Enabled = false;
                            mobContextMenu.MenuItems[4].Enabled = true;
                            mobContextMenu.MenuItems[5].Enabled = true;
                            mobContextMenu.MenuItems[6].Enabled = true;
                            break;
                        }
                    case ServiceControllerStatus.Stopped:
                        {
                            mobNotifyIcon.Icon = Resources.Stopped;
                            mobContextMenu.MenuItems[0].Enabled = true;
                            mobContextMenu.MenuItems[1].Enabled = true;
                            mobContextMenu.MenuItems[2].Enabled = false;
                            mobContextMenu.MenuItems[3].Enabled = true;
                            mobContextMenu.MenuItems[4].Enabled = true;
                            mobContextMenu.MenuItems[5].Enabled = true;
                            mobContextMenu.MenuItems[6].Enabled = true;
                            break;
                        }
                    // Any transitional state uses the paused icon and disables Start, while Stop
                    // stays enabled.
                    case ServiceControllerStatus.StartPending:
                    case ServiceControllerStatus.StopPending:
                    case ServiceControllerStatus.ContinuePending:
                    case ServiceControllerStatus.PausePending:
                        {
                            mobNotifyIcon.Icon = Resources.Paused;
                            mobContextMenu.MenuItems[0].Enabled = true;
                            mobContextMenu.MenuItems[1].Enabled = true;
                            mobContextMenu.MenuItems[2].Enabled = true;
                            mobContextMenu.MenuItems[3].Enabled = false;
                            mobContextMenu.MenuItems[4].Enabled = true;
                            mobContextMenu.MenuItems[5].Enabled = true;
                            mobContextMenu.MenuItems[6].Enabled = true;
                            break;
                        }
                }
            }
            catch (Exception ex) { throw ex; }
        }

        /// <summary>
        /// Stops the service by launching its own executable with the argument "stop", not through
        /// ServiceController. Both this and StartService rely on ServicePath returning a quoted
        /// path.
        /// </summary>
        private static void StopService(object sender, EventArgs e)
        {
            try
            {
                var options = @"stop";
                Process.Start(ServicePath(), options);
            }
            catch (Exception ex) { throw ex; }
        }

        private static void PauseService(object sender, EventArgs e)
        {
            try
            {
                // Pauses only when the service is not already paused and reports that it supports
                // pause and continue; otherwise the call does nothing.
                if (mobServiceController.Status != ServiceControllerStatus.Paused && mobServiceController.CanPauseAndContinue) mobServiceController.Pause();
            }

            catch (Exception ex) { throw ex; }
        }

        private static void ContinueService(object sender, EventArgs e)
        {
            try
            {
                // The mirror of PauseService: it resumes only a paused service that supports
                // continue.
                if (mobServiceController.Status == ServiceControllerStatus.Paused && mobServiceController.CanPauseAndContinue) mobServiceController.Continue();
            }
            catch (Exception ex) { throw ex; }
        }

        private static void StartService(object sender, EventArgs e)
        {
            try
            {
                var options = @"start";
                Process.Start(ServicePath(), options);
            }
            catch (Exception ex) { throw ex; }
        }

        private static void AboutBox(object sender, EventArgs e)
        {
            try
            {
                var info = new StringBuilder();
                info.Append(@"Bioscan Service Controller");
                info.Append("\r\n");
                info.Append(@" Version : " + Application.ProductVersion);
                // Appends the common language runtime version right after the product version.
                info.Append(Environment.Version.ToString());
                MessageBox.Show(info.ToString(), @"Bioscan Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                info = null;
            }
            catch (Exception ex) { throw ex; }
        }

        private static void StatusBox(object sender, EventArgs e)
        {
            try
            {
                // Each click opens a new, separate status window.
                var form = new frmStatus();
                form.Show();
            }
            catch (Exception ex) { throw ex; }
        }

        private static void ExitController(object sender, EventArgs e)
        {
            try
            {
                // The timer is stopped before the icon and controller are disposed, so a late tick
                // cannot touch disposed objects. Hiding the icon first removes it from the tray at
                // once.
                mobTimer.Stop();
                mobTimer.Dispose();
                mobNotifyIcon.Visible = false;
                mobNotifyIcon.Dispose();
                mobServiceController.Dispose();
                // Ends the whole process, including the message loop that Application.Run started.
                Environment.Exit(0);
            }
            catch (Exception ex) { throw ex; }
        }

        /// <summary>
        /// Any exception is printed to the console and rethrown on the timer's thread.
        /// </summary>
        public static void mobTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                GetServiceStatus();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Sets the form's size and loads its icon from the embedded resources for this type.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(trayDialogue));
            this.SuspendLayout();
            this.ClientSize = new System.Drawing.Size(284, 261);
            this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            this.Name = "trayDialogue";
            this.ResumeLayout(false);
        }
    }
}
