// Stand-in for SuperSocket.WebSocket (not served by NuGet): the members ScannerChannel uses, as a
// real WebSocket server on the configured port. The protocol itself is handed on to the served
// WebSocketSharp-netstandard package.
using System;
using SuperSocket.SocketBase;
using SuperSocket.SocketBase.Config;
using SuperSocket.SocketBase.Logging;
using WebSocketSharp;
using WebSocketSharp.Server;

namespace SuperSocket.SocketBase
{
    public delegate void SessionHandler<TSession>(TSession session);
    public delegate void SessionHandler<TSession, TParam>(TSession session, TParam value);

    public enum SocketMode { Tcp, Udp }

    /// <summary>
    /// Only three close reasons exist here, with their own numbers. SuperSocket's CloseReason also
    /// has others, such as TimeOut and ProtocolError.
    /// </summary>
    public enum CloseReason { ClientClosing, ServerShutdown, ServerClosing }
}

namespace SuperSocket.SocketBase.Config
{
    public class RootConfig { }

    public class ServerConfig
    {
        public int Port { get; set; }
        public string Name { get; set; }
        public SocketMode Mode { get; set; }
        public int IdleSessionTimeOut { get; set; }
        public int ReceiveBufferSize { get; set; }
        public int SendBufferSize { get; set; }
        public int MaxRequestLength { get; set; }
    }
}

namespace SuperSocket.SocketBase.Logging
{
    public class ConsoleLogFactory
    {
        internal void Write(string message) => Console.WriteLine(message);
    }
}

namespace SuperSocket.WebSocket
{
    public class WebSocketSession
    {
        private readonly WebSocketServer.Connection connection;

        internal WebSocketSession(WebSocketServer.Connection connection)
        {
            this.connection = connection;
        }

        public string SessionID => connection.ID;

        /// <summary>Sends a text frame; on a closed session the text is dropped.</summary>
        public void Send(string message) => connection.SendText(message);

        /// <summary>Closes the connection; on a closed session nothing happens.</summary>
        public void Close() => connection.Close();
    }

    public class WebSocketServer
    {
        private readonly object gate = new object();
        private ServerConfig config;
        private ConsoleLogFactory log;
        private WebSocketSharp.Server.WebSocketServer listener;

        public event SessionHandler<WebSocketSession> NewSessionConnected;
        public event SessionHandler<WebSocketSession, string> NewMessageReceived;
        public event SessionHandler<WebSocketSession, byte[]> NewDataReceived;
        public event SessionHandler<WebSocketSession, CloseReason> SessionClosed;

        /// <summary>Takes the configuration once; a server that is already set up answers false.</summary>
        public bool Setup(RootConfig rootConfig, ServerConfig config, ConsoleLogFactory logFactory = null)
        {
            lock (gate)
            {
                if (this.config != null || config == null)
                    return false;
                this.config = config;
                log = logFactory ?? new ConsoleLogFactory();
                return true;
            }
        }

        /// <summary>
        /// Start applies only Port and Name. Mode, IdleSessionTimeOut, the buffer sizes and
        /// MaxRequestLength are never applied here, whereas SuperSocket applies them to the
        /// sessions it serves.
        /// </summary>
        public bool Start()
        {
            lock (gate)
            {
                if (config == null || listener != null)
                    return false;
                listener = new WebSocketSharp.Server.WebSocketServer(config.Port);
                listener.AddWebSocketService<Connection>("/", connection => connection.Server = this);
                listener.Start();
                log.Write(config.Name + " is listening for WebSockets on port " + config.Port);
                return true;
            }
        }

        public void Stop()
        {
            lock (gate)
            {
                var stopping = listener;
                listener = null;
                stopping?.Stop();
            }
        }

        internal class Connection : WebSocketBehavior
        {
            internal WebSocketServer Server;
            private WebSocketSession session;

            protected override void OnOpen()
            {
                session = new WebSocketSession(this);
                Server.NewSessionConnected?.Invoke(session);
            }

            protected override void OnMessage(MessageEventArgs e)
            {
                if (e.IsText)
                    Server.NewMessageReceived?.Invoke(session, e.Data);
                else if (e.IsBinary)
                    Server.NewDataReceived?.Invoke(session, e.RawData);
            }

            protected override void OnClose(CloseEventArgs e)
            {
                // This stub never reports ServerClosing. A session ended through
                // WebSocketSession.Close arrives here as ClientClosing, while SuperSocket reports
                // ServerClosing for it.
                Server.SessionClosed?.Invoke(session, Server.listener == null ? CloseReason.ServerShutdown : CloseReason.ClientClosing);
            }

            internal void Close() => Context.WebSocket.Close();

            internal void SendText(string message)
            {
                if (State == WebSocketState.Open)
                    Send(message);
            }
        }
    }
}
