/*
 * Runs an HttpListener on a loopback port chosen by FreePort, with one background thread that
 * serves requests one at a time. Each request is added to Requests under a lock before the
 * handler's status and text go back as UTF-8. Tests make a request, poll with WaitFor until a
 * condition holds, then read Requests. Dispose closes the listener, which makes the pending
 * GetContext throw and ends the thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Tests.Common
{
    /// <summary>A one-route HTTP listener on 127.0.0.1 that records each request and answers with the handler's reply.</summary>
    public sealed class LocalHttp : IDisposable
    {
        public readonly string Url;
        /// <summary>
        /// Filled on the serving thread, under a lock on the list itself.
        /// </summary>
        public readonly List<(string Method, string Path, byte[] Body)> Requests = new List<(string, string, byte[])>();
        readonly HttpListener listener = new HttpListener();

        public LocalHttp(Func<HttpListenerRequest, byte[], (int Status, string Body)> handler)
        {
            Url = "http://127.0.0.1:" + FreePort() + "/";
            listener.Prefixes.Add(Url);
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext c;
                    // Once Dispose has closed the listener, GetContext throws, and returning here
                    // ends the serving thread.
                    try { c = listener.GetContext(); } catch { return; }
                    var body = new MemoryStream();
                    c.Request.InputStream.CopyTo(body);
                    lock (Requests) Requests.Add((c.Request.HttpMethod, c.Request.Url.PathAndQuery, body.ToArray()));
                    // The handler gets the same body bytes that were recorded; a null text is sent
                    // as an empty body.
                    var (status, text) = handler(c.Request, body.ToArray());
                    var bytes = System.Text.Encoding.UTF8.GetBytes(text ?? "");
                    c.Response.StatusCode = status;
                    c.Response.ContentLength64 = bytes.Length;
                    c.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    c.Response.Close();
                }
            }) { IsBackground = true }.Start();
        }

        public static int FreePort()
        {
            // Port 0 makes the system pick a free port, which is read back and released for the
            // caller to bind.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        public static void WaitFor(Func<bool> done, int ms = 10000)
        {
            // Polls every 50 ms, at most ms / 50 times (10000 gives 200 checks), and returns
            // quietly on timeout, so callers assert the condition afterwards.
            for (int i = 0; i < ms / 50 && !done(); i++) Thread.Sleep(50);
        }

        public void Dispose() { listener.Close(); }
    }
}
