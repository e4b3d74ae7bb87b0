/*
 * Entry point that either opens the tray dialogue or runs BioScan as a Topshelf Windows service.
 * In service mode it first sets up a log4net file appender that rolls by size. It then hands
 * Topshelf a ScannerChannel whose startServer and stopServer calls follow the service's start and
 * stop events. The Topshelf exit code becomes the process exit code.
 */
using System;
using System.IO;
using Topshelf;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Layout;
using log4net.Repository.Hierarchy;

namespace BioScan
{
    class Program
    {
        static void Main(string[] args)
        {
            // A first argument of tray shows the dialogue and returns before any logging or
            // service setup happens.
            if (args.Length > 0 && args[0] == "tray")
            {
                Forms.trayDialogue.dialogue();
                return;
            }

            // The log file name carries only the abbreviated weekday, so the same file is opened
            // again and appended to on that weekday in later weeks.
            string dayOfWeek = DateTime.Now.ToString("ddd");  //days Mon,Tue.....

            var rollingInfoAppender = new RollingFileAppender
            {
                File = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log", "bioscan-" + dayOfWeek + ".log"),
                AppendToFile = true,
                MaxSizeRollBackups = 10,
                MaxFileSize = 1000000,
                RollingStyle = RollingFileAppender.RollingMode.Size,
                StaticLogFileName = true,
                Layout = new PatternLayout("%date [%thread] %-5level %logger - %message%newline")
            };

            // ActivateOptions applies the properties set above, and it runs before the appender is
            // handed to BasicConfigurator.
            rollingInfoAppender.ActivateOptions();

            BasicConfigurator.Configure(rollingInfoAppender);
            try
            {
                var exitCode = HostFactory.Run(topConfig =>
                {
                    topConfig.SetServiceName("BioScan");
                    topConfig.SetDisplayName("BioScan");
                    topConfig.SetDescription("This is a Biometric Verification and Registration service");
                    topConfig.RunAsLocalSystem();
                    topConfig.UseLog4Net();
                    topConfig.UseLog4Net("bioscan-" + dayOfWeek + ".log");
                    topConfig.Service<ScannerChannel>(service =>
                    {
                        service.ConstructUsing(server => new ScannerChannel());

                        service.WhenStarted(server => Logger.Log("Service started"));
                        service.WhenStarted(server => server.startServer());
                        service.WhenStopped(server => server.stopServer());
                    });
                });
                Environment.ExitCode = (int)exitCode;
            }
            catch(Exception ex)
            {
                // Only the exception message is logged, and the exit code is not set on this path.
                Logger.Log("Error starting server: " + ex.Message);
            }
        }
    }
}
