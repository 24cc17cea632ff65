using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Tests
{
    /// <summary>
    /// A camera's web server: answer gets each GET's path and Authorization header (null when it
    /// has none) and gives the body, or null to refuse it with a Basic challenge.
    /// </summary>
    sealed class CameraServer : IDisposable
    {
        readonly TcpListener listener;

        public CameraServer(IPAddress address, int port, Func<string, string, byte[]> answer)
        {
            // Port 0 takes a free port, which Port reports.
            listener = new TcpListener(address, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            new Thread(() =>
            {
                try
                {
                    // The loop ends when Dispose stops the listener and AcceptTcpClient throws a
                    // SocketException.
                    while (true)
                    {
                        TcpClient client = listener.AcceptTcpClient();
                        new Thread(() => Serve(client, answer)) { IsBackground = true }.Start();
                    }
                }
                catch (SocketException)
                {
                }
            }) { IsBackground = true }.Start();
        }

        public int Port { get; }

        static void Serve(TcpClient client, Func<string, string, byte[]> answer)
        {
            using (client)
            {
                try
                {
                    NetworkStream stream = client.GetStream();
                    StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                    // One connection may carry several requests; it is read until the client
                    // closes it.
                    for (string line = reader.ReadLine(); line != null; line = reader.ReadLine())
                    {
                        // The second word of the request line is the path.
                        string path = line.Split(' ')[1], authorization = null;
                        for (string header = reader.ReadLine(); !string.IsNullOrEmpty(header); header = reader.ReadLine())
                        {
                            if (header.StartsWith("Authorization:", StringComparison.OrdinalIgnoreCase))
                            {
                                // 14 is the length of "Authorization:".
                                authorization = header.Substring(14).Trim();
                            }
                        }
                        byte[] body = answer(path, authorization);
                        string head = body == null
                            ? "HTTP/1.1 401 Unauthorized\r\nWWW-Authenticate: Basic realm=\"camera\"\r\nContent-Length: 0\r\n\r\n"
                            : "HTTP/1.1 200 OK\r\nContent-Length: " + body.Length + "\r\n\r\n";
                        byte[] headBytes = Encoding.ASCII.GetBytes(head);
                        stream.Write(headBytes, 0, headBytes.Length);
                        stream.Write(body ?? new byte[0], 0, body == null ? 0 : body.Length);
                    }
                }
                catch (IOException)
                {
                }
            }
        }

        public void Dispose()
        {
            listener.Stop();
        }
    }
}
