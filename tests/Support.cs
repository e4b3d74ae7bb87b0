using System;
using System.Collections.Concurrent;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using BioScan.Jsons;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SuperSocket.SocketBase.Config;
using SuperSocket.WebSocket;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BioScan.Tests
{
    /// <summary>
    /// The service's channel as it stands after a passed licence check: given what its constructor
    /// gives then (made without running the constructor, whose check refuses here), then started;
    /// a new one after the last one was stopped.
    /// </summary>
    static class Channel
    {
        private static readonly object gate = new object();
        private static ScannerChannel instance;
        public const string StubData = "/var/lib/bioscan-stubs";

        public static void Start()
        {
            lock (gate)
            {
                if (instance != null)
                    return;
                var channel = (ScannerChannel)FormatterServices.GetUninitializedObject(typeof(ScannerChannel));
                Set(channel, "stringifier", new Stringifier());
                Set(channel, "objectifier", new Objectifier());
                typeof(ScannerChannel).GetMethod("initLogInfo", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(channel, null);
                Set(channel, "server", new WebSocketServer());
                Set(channel, "config", new ServerConfig());
                Set(channel, "rootConfig", new RootConfig());
                channel.startServer();
                for (int i = 0; i < 100 && !Answers(MainConstants.PORT); i++)
                    Thread.Sleep(100);
                instance = channel;
            }
        }

        /// <summary>Stops the channel as the host's WhenStopped does; the next Start makes a new one.</summary>
        public static void Stop()
        {
            lock (gate)
            {
                instance.stopServer();
                instance = null;
            }
        }

        public static string SpireSession => (string)typeof(ScannerChannel).GetProperty("spireSession", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(instance);

        private static void Set(ScannerChannel channel, string property, object value)
        {
            typeof(ScannerChannel).GetProperty(property, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(channel, value);
        }

        public static bool Answers(int port)
        {
            try
            {
                using (var client = new TcpClient())
                    client.Connect(IPAddress.Loopback, port);
                return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        /// <summary>Whether the member registry stand-in still takes requests in that session.</summary>
        public static bool SpireSessionOpen(string session)
        {
            var request = (HttpWebRequest)WebRequest.Create("https://members.example:8080/member-rest/rest/publicapi/verifyperson");
            request.Method = "POST";
            using (var writer = new StreamWriter(request.GetRequestStream()))
                writer.Write(JsonConvert.SerializeObject(new { sessionId = session, content = new { memberId = "org:none", images = new { image = new[] { new { nistindex = 1, imagedata = "" } } } } }));
            try
            {
                request.GetResponse().Close();
                return true;
            }
            catch (WebException e) when ((e.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.Unauthorized)
            {
                return false;
            }
        }

        /// <summary>Puts a finger on the scanner stand-in: lines at finger * 18 degrees, one angle a finger;
        /// a shift turns the right half's lines shift * 18 degrees further, for a print no other test gives.</summary>
        public static void PlaceFinger(int finger, int shift = 0)
        {
            string path = Path.Combine(Path.GetTempPath(), "bioscan-finger-" + finger + "-" + shift + ".png");
            if (!File.Exists(path))
            {
                using (var image = new Bitmap(256, 256))
                using (var graphics = Graphics.FromImage(image))
                using (var pen = new Pen(Color.Black, 3))
                {
                    graphics.Clear(Color.White);
                    for (int half = 0; half < 2; half++)
                    {
                        graphics.ResetTransform();
                        graphics.SetClip(new Rectangle(half * 128, 0, 128, 256));
                        graphics.TranslateTransform(128, 128);
                        graphics.RotateTransform((finger + half * shift) * 18);
                        for (int x = -200; x <= 200; x += 8)
                            graphics.DrawLine(pen, x, -200, x, 200);
                    }
                    image.Save(path, ImageFormat.Png);
                }
            }
            Environment.SetEnvironmentVariable("SCANNER_STUB_IMAGE", path);
        }
    }

    /// <summary>A user's page: a WebSocket client of the channel that sends commands as the page does.</summary>
    sealed class Page : IDisposable
    {
        private readonly WebSocketSharp.WebSocket socket = new WebSocketSharp.WebSocket("ws://localhost:" + MainConstants.PORT);
        private readonly BlockingCollection<string> received = new BlockingCollection<string>();
        public readonly JObject Greeting;
        public readonly string SpireSession;

        public Page()
        {
            Channel.Start();
            socket.OnMessage += (sender, e) => received.Add(e.Data);
            socket.Connect();
            Greeting = Next();
            SpireSession = Channel.SpireSession;
        }

        public JObject Send(string cmd, string args = null, object data = null, string dest = null)
        {
            socket.Send(JsonConvert.SerializeObject(new { cmd, args, data = data == null ? null : JsonConvert.SerializeObject(data), dest },
                new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore }));
            return Next();
        }

        public JObject Next()
        {
            Assert.True(received.TryTake(out string message, 30000), "The channel did not answer");
            return JObject.Parse(message);
        }

        /// <summary>Closes the socket and waits until the channel has closed its Spire session, so
        /// that the next page meets a channel that is done with this one.</summary>
        public void Close()
        {
            socket.Close();
            for (int i = 0; i < 100 && Channel.SpireSessionOpen(SpireSession); i++)
                Thread.Sleep(100);
        }

        public void Dispose() => Close();

        public static void AssertError(JObject answer, string message)
        {
            Assert.Equal("ERROR", (string)answer["status"]);
            Assert.Contains(message, (string)answer["message"]);
        }
    }
}
