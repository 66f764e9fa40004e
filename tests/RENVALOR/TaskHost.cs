/*
 * Starts, once per process, a loopback HTTP server and a shown window on the shared UI thread, and
 * binds the async task manager to that window so finished tasks are dispatched there. Requests are
 * served on pool threads: fixed text and byte pages, an echo for POST bodies, a get-sign and a
 * put-sign interface, and an object store under /oss/ that accepts only the Sign and Date
 * constants those interfaces hand out. Tests share the store's dictionary and counters, locking
 * Objects when they touch it. Received gathers the events a test waits for.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using RENVALOR;
using RENVALOR.AsyncTaskEvent;
using RENVALOR.OSS;
using Xunit;

namespace Tests.RENVALOR
{
    /// <summary>
    /// The editor's set-up in small, shared by every RENVALOR test (the task manager is one per process):
    /// a main window on its own UI thread whose WndProc hands the notify message to DispatchAll, as
    /// MelvoBex_F.FMessage does, and a web server on 127.0.0.1 with plain pages, the two sign interfaces
    /// and a path-style object store checking the Date and Authorization it handed out.
    /// </summary>
    internal sealed class TaskHost
    {
        /// <summary>
        /// Message id the window treats as the manager's notification; passed to InitFromMainHandle
        /// below.
        /// </summary>
        public const int NotifyMsgID = 0x777;
        public const string Text = "你好, text";
        public const string Sign = "OSS test:c2lnbg==";
        public static readonly byte[] Raw = { 0, 1, 2, 0xEF, 0xFF, 0x80 };
        /// <summary>
        /// Computed once, in RFC 1123 form, so every sign reply and the store's header check use
        /// the same date.
        /// </summary>
        public static readonly string Date = DateTime.UtcNow.ToString("R");
        private static TaskHost instance;
        // Made after the class is initialised: the UI thread runs this constructor's steps.
        public static TaskHost Instance { get { lock (typeof(TaskHost)) return instance ?? (instance = new TaskHost()); } }

        public Form Main;
        public readonly string Root;
        public readonly Dictionary<string, byte[]> Objects = new Dictionary<string, byte[]>();
        /// <summary>
        /// Incremented with Interlocked on pool threads; tests read them before and after a task.
        /// </summary>
        public int SignRequests;
        public int PutRequests;
        public string LastPutSignQuery;

        private sealed class MainWindow : Form
        {
            protected override void WndProc(ref Message m)
            {
                // Draining the manager's queue here is what delivers task events on this window's
                // thread.
                if (m.Msg == NotifyMsgID)
                    AsyncTaskManager.Instance().DispatchAll();
                base.WndProc(ref m);
            }
        }

        private TaskHost()
        {
            // Binding to port 0 gets a free port from the system; the listener is stopped so
            // HttpListener can take that port.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            Root = "http://127.0.0.1:" + port + "/";
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(Root);
            listener.Start();
            // Each request goes to the thread pool so a slow reply does not hold up the accept
            // loop; the loop thread is background so it does not keep the process alive.
            new Thread(() => { while (true) { HttpListenerContext c = listener.GetContext(); ThreadPool.QueueUserWorkItem(_ => Serve(c)); } }) { IsBackground = true }.Start();
            MiniOSS.OSS_HOST = "127.0.0.1:" + port + "/oss";

            // The window is created on the UI thread, whose message loop then runs its WndProc.
            Tests.Common.Ui.Run(() =>
            {
                Main = new MainWindow();
                Main.Show();
                AsyncTaskManager.Instance().InitFromMainHandle(4, NotifyMsgID, Main.Handle, Root + "api/");
            });
            // The manager is bound once per process: another host may have bound it first.
            MiniOSS.API_BASE_URL = Root + "api/";
        }

        public string Url(string path)
        {
            return Root + path;
        }

        private void Serve(HttpListenerContext c)
        {
            string path = c.Request.Url.AbsolutePath;
            var q = c.Request.QueryString;
            byte[] body;
            // Read before dispatching on the path, since POST /echo and PUT both use the body.
            using (MemoryStream ms = new MemoryStream()) { c.Request.InputStream.CopyTo(ms); body = ms.ToArray(); }
            byte[] reply = null;
            if (path == "/text")
                reply = Encoding.UTF8.GetBytes(Text);
            else if (path == "/raw")
                reply = Raw;
            else if (path == "/echo" && c.Request.HttpMethod == "POST")
                reply = body;
            else if (path == "/api/o_req_get_sign.php")
            {
                Interlocked.Increment(ref SignRequests);
                // A session id of expired yields ret 0 with code 7; any other gets a sign for res/
                // plus the requested MD5.
                reply = Encoding.UTF8.GetBytes(q["sessionid"] == "expired"
                    ? "{\"ret\":\"0\",\"code\":\"7\",\"msg\":\"session expired\"}"
                    : SignReply("res/" + q["content_md5"]));
            }
            else if (path == "/api/o_req_put_sign.php")
            {
                LastPutSignQuery = c.Request.Url.Query;
                bool stored;
                // Values are copied to a list under the lock. If any stored object has the
                // requested MD5 the reply is ret 2; otherwise it is a sign for the name decoded
                // from the hex filename.
                lock (Objects) stored = new List<byte[]>(Objects.Values).Exists(o => Utils.MD5(o) == q["content_md5"]);
                reply = Encoding.UTF8.GetBytes(stored ? "{\"ret\":2}" : SignReply(Encoding.UTF8.GetString(FromHex(q["filename"]))));
            }
            else if (path.StartsWith("/oss/"))
            {
                // Strips the /oss/ prefix and unescapes, so the key is bucket/object with
                // non-ASCII names restored.
                string key = Uri.UnescapeDataString(path.Substring(5));
                if (c.Request.Headers["Authorization"] != Sign || c.Request.Headers["Date"] != Date)
                    c.Response.StatusCode = 403;
                else if (c.Request.HttpMethod == "PUT")
                {
                    Interlocked.Increment(ref PutRequests);
                    lock (Objects) Objects[key] = body;
                    reply = new byte[0];
                }
                else
                    lock (Objects) Objects.TryGetValue(key, out reply);
                if (reply != null)
                    c.Response.AddHeader("ETag", "\"" + Utils.MD5(reply).ToUpper() + "\"");
            }
            // Only a status still at 200 becomes 404, so a 403 from the header check is kept.
            if (reply == null && c.Response.StatusCode == 200)
                c.Response.StatusCode = 404;
            if (reply != null)
                c.Response.OutputStream.Write(reply, 0, reply.Length);
            c.Response.Close();
        }

        private static string SignReply(string obj)
        {
            return "{\"ret\":\"1\",\"bucketname\":\"b\",\"objectname\":\"" + obj + "\",\"sign\":\"" + Sign + "\",\"date\":\"" + Date + "\"}";
        }

        private static byte[] FromHex(string hex)
        {
            // Two hex digits per byte: 0aff gives the bytes 10 and 255.
            byte[] b = new byte[hex.Length / 2];
            for (int i = 0; i < b.Length; i++)
                b[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            return b;
        }
    }

    /// <summary>
    /// Collects the events a handler gets, and whether each came on the UI thread.
    /// </summary>
    internal sealed class Received
    {
        public readonly List<TaskEvent> Events = new List<TaskEvent>();
        public bool AllOnUiThread = true;

        public void Handler(TaskEvent t)
        {
            lock (this)
            {
                // Compared with the shared UI thread; one event off it turns the flag false for
                // good.
                AllOnUiThread &= Thread.CurrentThread == Tests.Common.Ui.Thread;
                Events.Add(t);
                Monitor.PulseAll(this);
            }
        }

        public void WaitFor(int count)
        {
            // Each wait gives up after ten seconds without a new event, failing the test.
            lock (this)
                while (Events.Count < count)
                    Assert.True(Monitor.Wait(this, 10000), "timed out waiting for task events");
        }
    }
}
