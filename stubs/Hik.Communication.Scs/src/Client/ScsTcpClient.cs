// Stand-in for the SCS TCP messaging library: a client over TCP.
using System;
using System.Net.Sockets;
using Hik.Communication.Scs.Communication;
using Hik.Communication.Scs.Communication.EndPoints.Tcp;

namespace Hik.Communication.Scs.Client
{
    internal class ScsTcpClient : TcpMessenger, IScsClient
    {
        private readonly ScsTcpEndPoint endPoint;

        public ScsTcpClient(ScsTcpEndPoint endPoint)
        {
            this.endPoint = endPoint;
            ConnectTimeout = 15000;
        }

        public int ConnectTimeout { get; set; }

        public void Connect()
        {
            Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            try
            {
                IAsyncResult connecting = socket.BeginConnect(endPoint.IpAddress, endPoint.TcpPort, null, null);
                if (!connecting.AsyncWaitHandle.WaitOne(ConnectTimeout))
                    throw new TimeoutException("No connection to " + endPoint.IpAddress + ":" + endPoint.TcpPort + " in " + ConnectTimeout + " ms.");
                socket.EndConnect(connecting);
            }
            catch
            {
                socket.Close();
                throw;
            }
            StartReceiving(socket);
        }
    }
}
