// Stand-in for Topshelf (not served by NuGet): a console host only. HostFactory.Run with no verb
// constructs the service, runs every WhenStarted handler in the order registered, waits for
// Control+C, then runs the WhenStopped handlers. The Windows service control manager is not here,
// so the verbs install, start, stop and uninstall say so and return a non-zero exit code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using log4net;
using log4net.Config;

namespace Topshelf
{
    public enum TopshelfExitCode
    {
        Ok = 0,
        AbnormalExit = 1,
        ServiceControlManagerMissing = 2
    }

    public class HostSettings
    {
        public string ServiceName { get; internal set; }
    }

    public class HostConfigurator
    {
        internal readonly HostSettings Settings = new HostSettings();
        internal Func<TopshelfExitCode> RunService;
        private ILog log;

        public void SetServiceName(string name) => Settings.ServiceName = name;

        /// <summary>These three are only meaningful to the service control manager, which is not here.</summary>
        public void SetDisplayName(string name) { }
        public void SetDescription(string description) { }
        public void RunAsLocalSystem() { }

        /// <summary>Sends the host's own messages through log4net as well as to the console.</summary>
        public void UseLog4Net() => log = LogManager.GetLogger("Topshelf");

        /// <summary>As UseLog4Net(), first configuring log4net from that file when it exists.</summary>
        public void UseLog4Net(string configFile)
        {
            if (File.Exists(configFile))
                XmlConfigurator.Configure(new FileInfo(configFile));
            UseLog4Net();
        }

        public void Service<T>(Action<ServiceConfigurator<T>> configure) where T : class
        {
            var service = new ServiceConfigurator<T>();
            configure(service);
            RunService = () => service.RunInConsole(this);
        }

        internal void Log(string message)
        {
            Console.WriteLine("Topshelf: " + message);
            log?.Info(message);
        }
    }

    public class ServiceConfigurator<T> where T : class
    {
        private Func<HostSettings, T> factory;
        private readonly List<Action<T>> started = new List<Action<T>>();
        private readonly List<Action<T>> stopped = new List<Action<T>>();

        public void ConstructUsing(Func<HostSettings, T> factory) => this.factory = factory;
        public void WhenStarted(Action<T> handler) => started.Add(handler);
        public void WhenStopped(Action<T> handler) => stopped.Add(handler);

        internal TopshelfExitCode RunInConsole(HostConfigurator host)
        {
            T service;
            try
            {
                host.Log("Starting " + host.Settings.ServiceName);
                service = factory(host.Settings);
                started.ForEach(handler => handler(service));
            }
            catch (Exception e)
            {
                host.Log("The service failed to start: " + e);
                return TopshelfExitCode.AbnormalExit;
            }

            var stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
            host.Log(host.Settings.ServiceName + " is running; press Control+C to stop it.");
            stop.WaitOne();

            host.Log("Stopping " + host.Settings.ServiceName);
            stopped.ForEach(handler => handler(service));
            return TopshelfExitCode.Ok;
        }
    }

    public static class HostFactory
    {
        public static TopshelfExitCode Run(Action<HostConfigurator> configure)
        {
            var host = new HostConfigurator();
            configure(host);
            string[] args = Environment.GetCommandLineArgs();
            string verb = args.Length > 1 ? args[1].ToLowerInvariant() : "";
            switch (verb)
            {
                case "":
                    return host.RunService?.Invoke() ?? TopshelfExitCode.AbnormalExit;
                case "install":
                case "start":
                case "stop":
                case "uninstall":
                    host.Log("'" + verb + "' needs the Windows service control manager, which is not on this machine; run with no verb to run the service in this console.");
                    return TopshelfExitCode.ServiceControlManagerMissing;
                default:
                    host.Log("Unknown command '" + args[1] + "'.");
                    return TopshelfExitCode.AbnormalExit;
            }
        }
    }
}
