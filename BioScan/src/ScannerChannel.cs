/*
 * Runs a single-client WebSocket bridge between a browser page and a local fingerprint scanner,
 * gated by a license check at construction. Each new connection takes over from the previous one:
 * it opens a remote spire session, loads finger and template types from a matcher service, and
 * builds a Bioscan bound to that connection. Incoming JSON text messages are parsed into a
 * ChannelComms and dispatched to enroll, identify or verify, with every reply or error sent back
 * on the current main session. Closing the main session, or a newer connection arriving, releases
 * the scanner and closes the spire session; scannerInst being non-null marks that a live scanner
 * exists.
 */
using log4net.Repository.Hierarchy;
using Newtonsoft.Json.Linq;
using SuperSocket.SocketBase;
using SuperSocket.SocketBase.Config;
using SuperSocket.SocketBase.Logging;
using SuperSocket.WebSocket;
using Suprema;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BioScan.Jsons;
using BioScan.Models;
using System.Net.Http;
using BioScan.Util;
using System.IO;
using System.Net.NetworkInformation;
using System.Net;
using BioScan.Forms;
using BioScan.Spire;

using static BioScan.MainConstants;
using Newtonsoft.Json;
using log4net;
using Topshelf;
using Autofac;
using System.Windows.Forms;
using System.Management;
using System.Runtime.CompilerServices;
using CloseReason = SuperSocket.SocketBase.CloseReason;


namespace BioScan
{
    // Server channel communication class
    class ScannerChannel
    {
        WebSocketServer server { get; set; }
        /// <summary>
        /// The only session served; every reply and error goes here, whichever session sent the
        /// request.
        /// </summary>
        WebSocketSession mainSession { get; set; }
        /// <summary>
        /// Non-null only between a successful connection setup and its close; onChannelClosed and
        /// startScanOps use it as the "scanner is live" flag.
        /// </summary>
        Bioscan scannerInst { get; set; }
        Objectifier objectifier { get; set; }
        Stringifier stringifier { get; set; }
        ServerConfig config { get; set; }
        RootConfig rootConfig { get; set; }
        Person person { get; set; }
        PersonFingers fingers { get; set; }
        LogInfo logInfo { get; set; }
        /// <summary>
        /// Session id returned by the spire open call; set inside openSpireSession and passed to
        /// both Bioscan and closeSpireSession.
        /// </summary>
        string spireSession { get; set; }

        public ScannerChannel()
        {
            var licenseChecker = new LicenseChecker(Dbcon.uri);
            LicenseChecker.LicenseCheckResult licenseCheckResult = licenseChecker.CheckMachineLicense();

            if (licenseCheckResult.Success)
            {

                // verifylic returns a string, so only the exact text "true" counts as confirmed;
                // anything else falls through to the license form.
                string confirmationResult = confirm.verifylic(licenseCheckResult.LicenseNumber);
                if (confirmationResult == "true")
                {
                    stringifier = new Stringifier();
                    objectifier = new Objectifier();

                    // Runs before the server starts, so logInfo is complete when the first Bioscan
                    // receives it; a failed public-IP lookup throws out of the constructor here.
                    initLogInfo();

                    server = new WebSocketServer();
                    config = new ServerConfig();
                    rootConfig = new RootConfig();

                    // Returns at once because setup happens on a thread-pool task; setup failures
                    // are only logged.
                    startServer();

                }
                else
                {
                    // Application.Run blocks until the license form closes, and the server is
                    // never created on this path, so server stays null.
                    Application.Run(new frmLicense());
                }

            }
            else
            {
                Application.Run(new frmLicense());
            }

        }

        /// <summary>
        /// Synchronized locks on this instance, so a new connection and a close never interleave;
        /// the nested call to onChannelClosed below re-enters the same lock.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        void onChannelOpened(WebSocketSession session)
        {
            // the newest page takes over: the previous one's scanner and spire session are released
            if (scannerInst != null)
            {
                // Releases the old scanner and spire session while mainSession still points at the
                // old page, so the session check in onChannelClosed passes; when the close event
                // later fires for that session, scannerInst is already null and the handler
                // returns early.
                onChannelClosed(mainSession, CloseReason.ServerClosing);
                mainSession.Close();
            }
            mainSession = session;

            try
            {
                Util.AppSocket.Command command = new Util.AppSocket.Command
                {
                    action = Models.Enums.SocketAction.DETAIL,
                    target = Models.Enums.SocketTarget.HOST
                };

                // open spire session
                spireSession = openSpireSession(session.SessionID);

                // Per-connection state is reset before the new scanner is built.
                fingers = new PersonFingers();
                person = null;

                // Both type lists are fetched over HTTP here; any network or parse failure lands
                // in the catch below and leaves scannerInst null, so later commands get "Failed to
                // initialize scanner".
                scannerInst = new Bioscan(fetchFingerTypes(), fetchTemplateTypes(), mainSession, spireSession, logInfo);

                string jsonString = command.ToString();
                // Serializing a string yields a quoted, escaped JSON string, so the greeting looks
                // like {"Version":"1.2.3","command":"..."} with the command embedded as text, not
                // as a nested object.
                string cmd = JsonConvert.SerializeObject(jsonString);
                string responseString = "{\"Version\":\"" + Application.ProductVersion + "\",\"command\":" + cmd + "}";
                mainSession.Send(responseString);

            }
            catch (Exception e)
            {
                sendError("error", "Bioscan Init Exception: " + e.Message);
            }
        }

        void onMessageReceived(WebSocketSession session, string message)
        {
            try
            {
                // A message without cmd makes the ToString call below throw, which is reported
                // through the catch as a message exception.
                dynamic json_data = JObject.Parse(message);
                // Absent args and dest become null; data keeps whatever text it had.
                ChannelComms request = new ChannelComms
                {
                    cmd = json_data.cmd.ToString(),
                    args = json_data.args != null && !"".Equals(json_data.args) ? json_data.args.ToString() : null,
                    data = json_data.data == null ? null : json_data.data.ToString(),
                    dest = json_data.dest != null && !"".Equals(json_data.dest) ? json_data.dest.ToString() : null
                };
                startScanOps(request);
            }
            catch (Exception e)
            {
                Console.WriteLine("KWA MESSAGE");
                sendError("error", "Bioscan Message Exception: " + e.Message);
            }
        }

        /// <summary>
        /// Binary frames are accepted but ignored; no reply is sent.
        /// </summary>
        void onDataReceived(WebSocketSession session, byte[] data)
        { }

        [MethodImpl(MethodImplOptions.Synchronized)]
        void onChannelClosed(WebSocketSession session, CloseReason reason)
        {
            // Ignores closes of any session other than the current one, and a second close after
            // the scanner was already released.
            if (scannerInst == null || session != mainSession)
                return;

            // The scanner is released before the spire session is closed.
            scannerInst.Uninit();
            closeSpireSession(spireSession);
            scannerInst = null;

        }

        public void startServer()
        {
            Task.Run(() =>
            {
                try
                {
                    // IdleSessionTimeOut is in seconds, so idle clients are dropped after 30
                    // minutes.
                    config.Port = PORT;
                    config.IdleSessionTimeOut = 1800;
                    config.Mode = SocketMode.Tcp;
                    config.Name = "BioScan";
                    // 5242880 bytes is 5 × 1024 × 1024, matching the 5MB note.
                    config.ReceiveBufferSize = 5242880; //5MB
                    config.SendBufferSize = 5242880; //5MB
                    config.MaxRequestLength = 5242880; //5MB

                    // Handlers are attached only after Setup succeeds and before Start, so no
                    // session can connect without them.
                    if (!server.Setup(rootConfig, config, logFactory: new ConsoleLogFactory()))
                        throw new Exception("Server not set up correctly");

                    server.NewSessionConnected += onChannelOpened;
                    server.NewMessageReceived += onMessageReceived;
                    server.NewDataReceived += onDataReceived;
                    server.SessionClosed += onChannelClosed;
                    server.Start();
                }
                catch (Exception e)
                {
                    Logger.Log($"Error starting server: {e.Message}");
                }
            });
        }

        public void stopServer()
        {
            // Both checks allow stopServer after a failed license check, when neither the scanner
            // nor the server was created.
            if (scannerInst != null)
            {
                scannerInst.Uninit();
            }
            if (server != null)
                server.Stop();
        }

        /// <summary>
        /// Every command, valid or not, first stops any running capture; if that fails the command
        /// is not even validated.
        /// </summary>
        void startScanOps(ChannelComms command)
        {
            if (scannerInst == null)
            {
                sendError("error", "Failed to initialize scanner");
                return;
            }

            // stop capture before doing anything else
            if (!scannerInst.StopCapture())
            {
                sendError("error", "Failed to stop capture");
                return;
            }

            if (command == null || command.cmd == null || "".Equals(command.cmd.Trim()))
            {
                sendError("error", "Unkown Directive");
                return;
            }

            // Enum.IsDefined with a string matches member names exactly and case-sensitively, so
            // "enroll" passes while "Enroll" or "enroll " is rejected before the trimmed
            // comparisons below.
            if (!Enum.IsDefined(typeof(MainConstants.MainCommands), command.cmd))
            {
                sendError("error", "Unkown Directive");
                return;
            }

            // Enroll is not joined to the else-if chain below, but after it runs the cmd can only
            // match enroll, so the identify and verify branches are skipped.
            if (MainConstants.MainCommands.enroll.ToString().Equals(command.cmd.Trim()))
            {
                // Enroll needs a non-blank args value naming an EnrollCommandArgs member, plus
                // data; dest may be null.
                if (command.args == null || "".Equals(command.args.Trim()) || command.data == null)
                {
                    sendError("error", "Unkown Directive");
                    return;
                }

                //check whether the arg is valid
                if (!Enum.IsDefined(typeof(MainConstants.EnrollCommandArgs), command.args))
                {
                    sendError("error", "Unkown Directive");
                    return;
                }

                try
                {
                    // The scanner's result string is forwarded unchanged; null is reported as a
                    // blank finger.
                    string enrollValue = scannerInst.Enroll(command.args, command.data, command.dest);
                    if (enrollValue != null)
                        mainSession.Send(enrollValue);
                    else
                    {
                        sendError("error", "Blank Finger returned");
                        return;
                    }
                }
                catch (Exception e)
                {
                    sendError("error", e.Message);
                    return;
                }
            }

            // Identify has no argument checks; args and dest may be null, and a whitespace-only
            // result counts as blank.
            if (MainConstants.MainCommands.identify.ToString().Equals(command.cmd.Trim()))
            {
                try
                {
                    string identifyValue = scannerInst.Identify(command.args, command.dest);
                    if (identifyValue == null || "".Equals(identifyValue.Trim()))
                    {
                        sendError("error", "Blank Finger returned");
                        return;
                    }
                    mainSession.Send(identifyValue);
                }
                catch (Exception e)
                {
                    sendError("error", e.Message);
                }
            }
            else if (MainConstants.MainCommands.verify.ToString().Equals(command.cmd.Trim()))
            {
                // Verify requires all three fields; each missing one gives the same generic error.
                if (command.args == null)
                {
                    sendError("error", "Unkown Directive");
                    return;
                }
                if (command.data == null)
                {
                    sendError("error", "Unkown Directive");
                    return;
                }
                if (command.dest == null)
                {
                    sendError("error", "Unkown Directive");
                    return;
                }
                try
                {
                    string verifyValue = scannerInst.Verify(command.args, command.data, command.dest);
                    if (verifyValue != null)
                        mainSession.Send(verifyValue);
                    else
                        sendError("error", "Blank Finger returned");
                }
                catch (Exception e)
                {
                    sendError("error", e.Message);
                }
            }
        }

        private void sendError(string type, string errorMessage)
        {
            ErrorResponse err = new ErrorResponse();
            DateTime date = DateTime.Now;
            err.type = type;
            err.message = errorMessage;
            err.status = "ERROR";
            // Fields are not zero-padded, so a time of 9:05:07.042 appears as "9:5:7:42".
            err.timestamp = date.Day.ToString() + "-" + date.Month.ToString() + "-" + date.Year.ToString() + " " + date.Hour.ToString() + ":" + date.Minute.ToString() + ":" + date.Second.ToString() + ":" + date.Millisecond.ToString();
            if (err != null)
            {
                mainSession.Send(stringifier.errorResponseString(err));
            }
        }

        /// <summary>
        /// The matcher must return a JSON array of objects; a non-object element fails the JObject
        /// cast, and the exception reaches onChannelOpened's catch.
        /// </summary>
        private List<FingerTypes> fetchFingerTypes()
        {
            List<FingerTypes> fingerTypes = new List<FingerTypes>();
            Uri url = new Uri("https://matcher.example:3037/matcher/fingers");
            string apiResponse = stringifier.httpSendToServer(url, HttpActions.GET.ToString(), null,"","");
            // Each element is turned back into text so the Objectifier can parse it on its own.
            JArray parsedApiResponse = JArray.Parse(apiResponse);
            foreach (JToken tkn in parsedApiResponse)
            {
                var jsn = (JObject)tkn;
                FingerTypes fingerType = objectifier.fingerTypesObject(jsn.ToString());
                fingerTypes.Add(fingerType);
            }

            return fingerTypes;
        }

        private List<TemplateTypes> fetchTemplateTypes()
        {
            List<TemplateTypes> templateTypes = new List<TemplateTypes>();

            Uri url = new Uri("https://matcher.example:3037/matcher/templates");

            string apiResponse = stringifier.httpSendToServer(url, HttpActions.GET.ToString(), null,"","");

            JArray parsedApiResponse = JArray.Parse(apiResponse);
            foreach (JToken tkn in parsedApiResponse)
            {
                var jsn = (JObject)tkn;
                TemplateTypes templateType = objectifier.templateTypesObject(jsn.ToString());
                templateTypes.Add(templateType);
            }

            return templateTypes;
        }

        /// <summary>
        /// Sets the spireSession field as a side effect and also returns it, so the caller's
        /// assignment stores the same value.
        /// </summary>
        private string openSpireSession(string session)
        {
            ConnectionObject connObj = new ConnectionObject
            {
                sessionIdProvided = session,
                client = "TALDARIOServer",
                sequence = SpireConstants.SEQUENCE_STR,
                user = "<SPIRE_CLIENT_KEY>",
                clientRegistrationId = "<SPIRE_CLIENT_KEY>",
                centerId = "",
                internalType = "C"
            };

            OpenConnectionObject openConnObj = new OpenConnectionObject
            {
                transactionId = Guid.NewGuid().ToString(),
                sessionId = session,
                sequence = SpireConstants.SEQUENCE_INT,
                content = connObj,
                internalContent = null,
                contentType = "EXTERNAL_CLIENT",
                internalType = "C"
            };

            Uri url = new Uri("https://spire.example:8080/taldario-rest/rest/publicapi/open");
            string connObjJStr = stringifier.openConnectionObjectString(openConnObj);

            try
            {
                string response = stringifier.httpSendToServer(url, HttpActions.POST.ToString(), connObjJStr,"","");
                ResponseObject respObj = objectifier.spireResponseObject(response);
                // Any content other than "SUCCESS" is raised as an exception whose message is the
                // server's content.
                if (respObj.content.Equals("SUCCESS"))
                {
                    spireSession = respObj.sessionId;
                }
                else
                {
                    throw new Exception(respObj.content);
                }

                return spireSession;

            }
            catch (WebException ex)
            {
                // For an HTTP error the response body becomes the exception message; transport
                // errors without a response are rethrown unchanged.
                HttpWebResponse response = ex.Response as HttpWebResponse;
                if (response != null)
                {
                    using (response)
                    using (var reader = new StreamReader(response.GetResponseStream()))
                        throw new Exception(reader.ReadToEnd());
                }
                throw;
            }
        }

        /// <summary>
        /// Called from onChannelClosed while mainSession is still the closing session, so the
        /// server's reply, or the HTTP error body, is sent to that page; non-HTTP failures
        /// propagate to the close handler.
        /// </summary>
        private void closeSpireSession(string session)
        {
            CloseConnectionObject obj = new CloseConnectionObject
            {
                transactionId = Guid.NewGuid().ToString(),
                sessionId = session,
                sequence = SpireConstants.SEQUENCE_INT,
                content = string.Empty,
                internalContent = null,
                contentType = "EXTERNAL_CLIENT",
                internalType = "C"
            };

            Uri url = new Uri("https://spire.example:8080/taldario-rest/rest/publicapi/close");
            string connObjJStr = stringifier.closeSessionObjectString(obj);

            try
            {
                string response = stringifier.httpSendToServer(url, HttpActions.POST.ToString(), connObjJStr,"","");
                mainSession.Send(response);
            }
            catch (WebException ex)
            {
                HttpWebResponse response = ex.Response as HttpWebResponse;
                if (response != null)
                {
                    using (response)
                    using (var reader = new StreamReader(response.GetResponseStream()))
                        mainSession.Send(reader.ReadToEnd());
                }
            }
        }

        private void checkLicense()
        {
            string serialNumber = "";

            // Reads the BIOS serial number through WMI; if several BIOS objects are returned, the
            // last one wins.
            var searcher = new ManagementObjectSearcher("root\\CIMV2",
           "SELECT * FROM Win32_BIOS");

            foreach (ManagementObject queryObj in searcher.Get())
            {
                serialNumber = Convert.ToString(queryObj["SerialNumber"]);
            }

            // A missing or blank serial stops here without creating or starting a server.
            if (serialNumber == null || "".Equals(serialNumber.Trim()))
                return;

            server = new WebSocketServer();
            config = new ServerConfig();
            rootConfig = new RootConfig();

            try
            {
                startServer();
            }
            catch (Exception e)
            {

                Console.WriteLine("Error starting server. {0}", e.Message);
            }
        }

        private void initLogInfo()
        {
            logInfo = new LogInfo();
            logInfo.iplist = new List<String>();
            //get client_ip
            var host = Dns.GetHostEntry(Dns.GetHostName());
            foreach (var ip in host.AddressList)
            {
                // Only IPv4 addresses are kept, each prefixed with "Local: ".
                if (ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                {
                    logInfo.iplist.Add("Local: " + ip.ToString());
                }
            }

            //get public ip
            logInfo.iplist.Add("Public: " + publicIp());

            foreach (String element in logInfo.iplist)
            {
                Console.WriteLine("This IP{0}", element);
            }

        }

        private String publicIp()
        {
            HttpClient client = new HttpClient();
            // Blocks on the request; a network failure surfaces as an AggregateException.
            return client.GetStringAsync("http://icanhazip.com/").Result;
        }

        private void updateLicense()
        {

        }

        private void activateLicense()
        {

        }

        private void askLicense()
        {

        }

        private void checkVersion()
        {

        }

        private void downloadUpdate()
        {

        }

        private void installUpdate()
        {

        }


    }
}
