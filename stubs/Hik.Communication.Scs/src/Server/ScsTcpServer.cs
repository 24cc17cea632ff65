// Stand-in for the SCS TCP messaging library: a server over TCP.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Hik.Communication.Scs.Communication;
using Hik.Communication.Scs.Communication.EndPoints.Tcp;

namespace Hik.Communication.Scs.Server
{
    internal class ScsTcpServer : IScsServer
    {
        private readonly ScsTcpEndPoint endPoint;
        private readonly List<ScsTcpServerClient> clients = new List<ScsTcpServerClient>();
        private TcpListener listener;

        public event EventHandler<ServerClientEventArgs> ClientConnected;
        public event EventHandler<ServerClientEventArgs> ClientDisconnected;

        public ScsTcpServer(ScsTcpEndPoint endPoint)
        {
            this.endPoint = endPoint;
        }

        public void Start()
        {
            IPAddress address = endPoint.IpAddress == null ? IPAddress.Any : IPAddress.Parse(endPoint.IpAddress);
            listener = new TcpListener(address, endPoint.TcpPort);
            listener.Start();
            Thread acceptor = new Thread(AcceptLoop);
            acceptor.IsBackground = true;
            acceptor.Start(listener);
        }

        public void Stop()
        {
            if (listener != null)
                listener.Stop();
            List<ScsTcpServerClient> open;
            lock (clients)
            {
                open = new List<ScsTcpServerClient>(clients);
            }
            foreach (ScsTcpServerClient client in open)
                client.Disconnect();
        }

        private void AcceptLoop(object state)
        {
            TcpListener acceptFrom = (TcpListener)state;
            while (true)
            {
                Socket socket;
                try
                {
                    socket = acceptFrom.AcceptSocket();
                }
                catch (Exception)
                {
                    return;
                }
                ScsTcpServerClient client = new ScsTcpServerClient();
                client.Disconnected += Client_Disconnected;
                lock (clients)
                {
                    clients.Add(client);
                }
                EventHandler<ServerClientEventArgs> connected = ClientConnected;
                if (connected != null)
                    connected(this, new ServerClientEventArgs(client));
                client.Start(socket);
            }
        }

        private void Client_Disconnected(object sender, EventArgs e)
        {
            ScsTcpServerClient client = (ScsTcpServerClient)sender;
            lock (clients)
            {
                clients.Remove(client);
            }
            EventHandler<ServerClientEventArgs> disconnected = ClientDisconnected;
            if (disconnected != null)
                disconnected(this, new ServerClientEventArgs(client));
        }
    }

    internal class ScsTcpServerClient : TcpMessenger, IScsServerClient
    {
        public void Start(Socket socket)
        {
            StartReceiving(socket);
        }
    }
}
