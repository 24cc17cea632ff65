/*
 * Runs a minimal SMTP server for tests. The constructor binds loopback port 0 so the system picks
 * a free port, read through Port, and starts a background thread that serves one connection at a
 * time. Each client gets the 220 greeting and then 250 for each command, 354 for DATA, 250 after
 * the lone "." line, and 221 on QUIT. When the client quits or disconnects, the session text is
 * added to Sessions under a lock, which WaitForSession polls. Dispose stops the listener, which
 * makes the blocked accept throw and ends the thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Tests
{
    /// <summary>
    /// A local SMTP listener on a free loopback port; it answers every command and keeps the text
    /// of each session (commands and message, lines ending in CRLF).
    /// </summary>
    sealed class SmtpListener : IDisposable
    {
        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        public readonly List<string> Sessions = new List<string>();

        public SmtpListener()
        {
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public int Port
        {
            get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
        }

        /// <summary>
        /// Waits until a session has ended, and returns it; null after the time given.
        /// </summary>
        public string WaitForSession(int milliseconds)
        {
            // Polls every 10 ms. Subtracting TickCount values stays correct when the counter
            // wraps, because unchecked int subtraction wraps as well.
            for (int start = Environment.TickCount; Environment.TickCount - start < milliseconds; Thread.Sleep(10))
            {
                lock (Sessions)
                {
                    // Returns the oldest finished session, even if several have ended.
                    if (Sessions.Count > 0) return Sessions[0];
                }
            }
            return null;
        }

        void Serve()
        {
            try
            {
                while (true)
                {
                    // Clients are served one after another, so a second client waits in the
                    // backlog until this session ends.
                    using (TcpClient connection = listener.AcceptTcpClient())
                    {
                        StreamReader reader = new StreamReader(connection.GetStream());
                        StreamWriter writer = new StreamWriter(connection.GetStream()) { AutoFlush = true, NewLine = "\r\n" };
                        StringBuilder session = new StringBuilder();
                        writer.WriteLine("220 localhost");
                        bool data = false;
                        string line;
                        while ((line = reader.ReadLine()) != null)
                        {
                            // Records every line, including the message body and the closing ".".
                            // ReadLine strips line endings, so CRLF is added back here.
                            session.Append(line).Append("\r\n");
                            if (data)
                            {
                                // Inside DATA only a lone "." ends the message; other lines get no
                                // reply.
                                if (line == ".") { data = false; writer.WriteLine("250 OK"); }
                            }
                            else if (line.StartsWith("DATA")) { data = true; writer.WriteLine("354 End with ."); }
                            else if (line.StartsWith("QUIT")) { writer.WriteLine("221 Bye"); break; }
                            else writer.WriteLine("250 OK");
                        }
                        // A session is also recorded when the client disconnects without QUIT,
                        // because ReadLine then returns null and ends the loop.
                        lock (Sessions) Sessions.Add(session.ToString());
                    }
                }
            }
            catch (Exception)
            {
                // stopped
            }
        }

        public void Dispose()
        {
            listener.Stop();
        }
    }
}
