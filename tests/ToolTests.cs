/*
 * Starts the updater as a separate mono process and the tray dialogue on its own thread, then
 * checks what a user would see. The updater test puts an installer and a BioscanUpdater1.xml entry
 * that names a higher version into the update feed folder. It then expects the installer to be
 * copied into the temp folder. The tray test waits for the context menu to be built, checks its
 * items, then starts the channel and reads the status window's text.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BioScan.Forms;
using Xunit;

namespace BioScan.Tests
{
    /// <summary>The updater and the tray controller, started as a user starts them.</summary>
    public class ToolTests
    {
        [Fact]
        public void UpdaterDownloadsANewerVersion()
        {
            string installer = "BioScanSetup-" + Guid.NewGuid().ToString("N") + ".exe";
            string feed = Path.Combine(Channel.StubData, "updates");
            File.WriteAllText(Path.Combine(feed, installer), "installer " + installer);
            File.WriteAllText(Path.Combine(feed, "BioscanUpdater1.xml"),
                "<?xml version=\"1.0\"?><item><version>99.0.0.0</version><url>https://www.updates-host.example/updates/" + installer + "</url></item>");

            var start = new ProcessStartInfo("mono", "BioUpdater.exe")
            {
                WorkingDirectory = Path.GetDirectoryName(typeof(ToolTests).Assembly.Location),
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            };
            using (var updater = Process.Start(start))
            {
                // Closing standard input and reading all output keep the updater from waiting on
                // input or blocking on a full output pipe. It then has 60 seconds to exit.
                updater.StandardInput.Close();
                updater.StandardOutput.ReadToEnd();
                Assert.True(updater.WaitForExit(60000));
            }
            Assert.Equal("installer " + installer, File.ReadAllText(Path.Combine(Path.GetTempPath(), installer)));
            // The updater's entry point must carry STAThread, which Windows Forms dialogs need.
            Assert.NotNull(Assembly.Load("BioUpdater").EntryPoint.GetCustomAttribute<STAThreadAttribute>());
        }

        [Fact]
        public void TrayMenuAndStatus()
        {
            // A background thread, so the tray dialogue's loop does not keep the test process
            // alive.
            new Thread(trayDialogue.dialogue) { IsBackground = true }.Start();
            var menu = typeof(trayDialogue).GetField("_mobContextMenu", BindingFlags.NonPublic | BindingFlags.Static);
            // Polls every 100 ms for up to 100 tries, about ten seconds, until the menu exists
            // with all nine items.
            for (int i = 0; i < 100 && ((menu.GetValue(null) as ContextMenu)?.MenuItems.Count ?? 0) < 9; i++)
                Thread.Sleep(100);
            var items = ((ContextMenu)menu.GetValue(null)).MenuItems;
            Assert.Equal(new[] { "Status", "-", "Stop", "Start", "-", "About" }, new[] { items[0].Text, items[1].Text, items[2].Text, items[3].Text, items[4].Text, items[5].Text });
            Assert.StartsWith("Ver.", items[6].Text);
            Assert.StartsWith("Lic:", items[7].Text);
            Assert.Equal("Exit", items[8].Text);

            Channel.Start();
            using (var status = new frmStatus())
                Assert.Equal("The BioScan channel answers on port 13000.", status.Controls["lblStatus"].Text);
        }
    }
}
