// Stand-in for the SCS TCP messaging library: where a server listens and a client connects.
using System;
using Hik.Communication.Scs.Client;
using Hik.Communication.Scs.Communication.EndPoints.Tcp;
using Hik.Communication.Scs.Server;

namespace Hik.Communication.Scs.Communication.EndPoints
{
    public abstract class ScsEndPoint
    {
        /// <summary>
        /// Makes an end point from an address of the form tcp://host:port.
        /// </summary>
        public static ScsEndPoint CreateEndPoint(string endPointAddress)
        {
            string address = (endPointAddress ?? "").Trim();
            int colon = address.LastIndexOf(':');
            if (!address.StartsWith("tcp://", StringComparison.OrdinalIgnoreCase) || colon < 6)
                throw new ApplicationException("Unsupported end point address: " + endPointAddress);
            return new ScsTcpEndPoint(address.Substring(6, colon - 6), int.Parse(address.Substring(colon + 1)));
        }

        public abstract IScsClient CreateClient();

        public abstract IScsServer CreateServer();
    }
}
