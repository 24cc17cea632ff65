using Hik.Communication.Scs.Communication.EndPoints;

namespace Hik.Communication.Scs.Client
{
    /// <summary>
    /// Defines a factory which is used to create <see cref="IScsClient"/> objects.
    /// </summary>
    public static class ScsClientFactory
    {
        /// <summary>
        /// Creates a new client for the given <see cref="ScsEndPoint"/>.
        /// </summary>
        /// <param name="endpoint">Server endpoint of the client</param>
        /// <returns>Created client</returns>
        public static IScsClient CreateClient(ScsEndPoint endpoint)
        {
            // The endpoint chooses which client type is built. A null endpoint throws here.
            return endpoint.CreateClient();
        }

        /// <summary>
        /// Creates a new client for the given endpoint address.
        /// Address string can be any of defined in <see cref="ScsEndPoint.CreateEndPoint"/> method.
        /// </summary>
        /// <param name="endpointAddress">Address of the server</param>
        /// <returns>Created client</returns>
        public static IScsClient CreateClient(string endpointAddress)
        {
            // Address parsing and its failures happen in CreateEndPoint, before any client exists.
            return CreateClient(ScsEndPoint.CreateEndPoint(endpointAddress));
        }
    }
}
