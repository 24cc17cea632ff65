// Stand-in for the SCS TCP messaging library: a TCP end point.
using Hik.Communication.Scs.Client;
using Hik.Communication.Scs.Server;

namespace Hik.Communication.Scs.Communication.EndPoints.Tcp
{
    public class ScsTcpEndPoint : ScsEndPoint
    {
        /// <summary>
        /// A server end point that listens on every address of this machine.
        /// </summary>
        public ScsTcpEndPoint(int tcpPort) : this(null, tcpPort)
        {
        }

        public ScsTcpEndPoint(string ipAddress, int port)
        {
            IpAddress = ipAddress;
            TcpPort = port;
        }

        public string IpAddress { get; private set; }

        public int TcpPort { get; private set; }

        public override IScsClient CreateClient()
        {
            return new ScsTcpClient(this);
        }

        public override IScsServer CreateServer()
        {
            return new ScsTcpServer(this);
        }
    }
}
