/*
 * Runs a one-session, scripted SMTP peer on a pool thread so a test can point a client at Port,
 * then read Commands after awaiting Session. The constructor starts listening before Serve runs,
 * so Port is valid as soon as the object exists. Serve writes one fixed reply per command and ends
 * on STARTTLS, QUIT or a closed connection. Dispose stops the listener.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace MellaRix.Tests.Modules
{
    /// <summary>
    /// A minimal SMTP server on 127.0.0.1 (a free port) for one session: it greets, answers EHLO offering STARTTLS
    /// and AUTH, answers STARTTLS with 220 and then closes (it holds no certificate), and records the commands.
    /// </summary>
    public sealed class SmtpListener : IDisposable
    {
        /// <summary>
        /// Port 0 lets the operating system pick a free port, which Port reads back from
        /// LocalEndpoint.
        /// </summary>
        private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
        public readonly List<string> Commands = new List<string>();
        public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;
        public Task Session { get; }

        public SmtpListener()
        {
            _listener.Start();
            Session = Task.Run(Serve);
        }

        private async Task Serve()
        {
            using TcpClient client = await _listener.AcceptTcpClientAsync();
            using NetworkStream stream = client.GetStream();
            var reader = new StreamReader(stream);
            var writer = new StreamWriter(stream) { NewLine = "\r\n", AutoFlush = true };
            await writer.WriteLineAsync("220 127.0.0.1 ESMTP test");
            string line;
            // ReadLineAsync returns null when the client closes the connection, which ends the
            // session.
            while ((line = await reader.ReadLineAsync()) != null)
            {
                // The lock guards the list, because Serve adds to it on a pool thread while the
                // test may be reading it.
                lock (Commands) Commands.Add(line);
                // The verb is the text before the first space, upper-cased, so "ehlo host" matches
                // EHLO. An empty line gives "" and gets a 502 reply.
                string verb = line.Split(' ')[0].ToUpperInvariant();
                if (verb == "EHLO")
                {
                    // One write sends three CRLF lines: "250-" continuation lines and then a final
                    // "250 " line.
                    await writer.WriteLineAsync("250-127.0.0.1\r\n250-STARTTLS\r\n250 AUTH PLAIN LOGIN");
                }
                else if (verb == "STARTTLS")
                {
                    await writer.WriteLineAsync("220 2.0.0 Ready to start TLS");
                    // Returning disposes the client and stream, so the connection closes right
                    // after the 220 and no TLS handshake can follow.
                    return;
                }
                else
                {
                    await writer.WriteLineAsync(verb == "QUIT" ? "221 Bye" : "502 Not implemented");
                    if (verb == "QUIT") return;
                }
            }
        }

        public void Dispose() => _listener.Stop();
    }
}
