/*
 * Runs server.py under python3 as a child process on a loopback port and talks to it over HTTP.
 * The constructor finds the script by walking up from the test assembly's folder and reserves two
 * ports. It then starts the process and tries TCP connects until the server accepts or the process
 * exits. Send and Json make requests against BaseUrl, and SignIn chains Json calls to the vercode,
 * register and login endpoints. Dispose stops the process and deletes DataDir.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web.Script.Serialization;

namespace Tests.WebStandIn
{
    /// <summary>
    /// Starts the web stand-in (stubs/web/server.py) on free ports of 127.0.0.1 with a temporary data folder,
    /// and stops it again. Tests that need the editor's or the material browser's services point their
    /// settings at BaseUrl.
    /// </summary>
    public sealed class WebStandInFixture : IDisposable
    {
        public readonly string BaseUrl;
        public readonly int TrackingPort;
        public readonly string DataDir;
        private readonly Process server;

        public WebStandInFixture()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // If no folder above has the script, dir becomes null and Path.Combine throws.
            while (!File.Exists(Path.Combine(dir, "stubs", "web", "server.py")))
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            DataDir = Path.Combine(Path.GetTempPath(), "webstandin-" + Guid.NewGuid().ToString("N"));
            // Both listeners stay open together, so the two ports differ. They are closed again so
            // the server can bind them.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0), freeToo = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            freeToo.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            TrackingPort = ((IPEndPoint)freeToo.LocalEndpoint).Port;   // not 10086, which may be taken
            free.Stop();
            freeToo.Stop();
            BaseUrl = "http://127.0.0.1:" + port + "/";
            // The paths are quoted in case they contain spaces. UseShellExecute false runs python3
            // directly.
            server = Process.Start(new ProcessStartInfo("python3",
                "\"" + Path.Combine(dir, "stubs", "web", "server.py") + "\" --port " + port + " --tracking-port " + TrackingPort + " --data \"" + DataDir + "\"")
                { UseShellExecute = false });
            // Up to 100 tries, 100 ms apart, which is about ten seconds. The loop returns on the
            // first accepted connect and gives up early if the process has exited.
            for (int i = 0; i < 100; i++)
            {
                try { new TcpClient("127.0.0.1", port).Close(); return; }
                catch (SocketException) { if (server.HasExited) break; Thread.Sleep(100); }
            }
            throw new InvalidOperationException("the web stand-in did not start");
        }

        /// <summary>GET, or with a body a PUT; returns the status code and the body.</summary>
        public int Send(string pathAndQuery, out string body, byte[] put = null, string date = null, string authorization = null)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(BaseUrl + pathAndQuery.TrimStart('/'));
            // The date is parsed and converted to UTC, then sent as the Date header.
            if (date != null) request.Date = DateTime.Parse(date).ToUniversalTime();
            if (authorization != null) request.Headers["Authorization"] = authorization;
            if (put != null)
            {
                request.Method = "PUT";
                using (Stream s = request.GetRequestStream()) s.Write(put, 0, put.Length);
            }
            HttpWebResponse response;
            try { response = (HttpWebResponse)request.GetResponse(); }
            catch (WebException e) when (e.Response != null) { response = (HttpWebResponse)e.Response; }
            using (response)
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                body = reader.ReadToEnd();
                return (int)response.StatusCode;
            }
        }

        public Dictionary<string, object> Json(string pathAndQuery, string ssoAuthJson = null)
        {
            string body;
            // With ssoAuthJson, the body is "auth=" plus the URL-escaped Base64 of the JSON's
            // UTF-8 bytes, sent as a PUT.
            Send(pathAndQuery, out body, ssoAuthJson == null ? null
                : Encoding.UTF8.GetBytes("auth=" + Uri.EscapeDataString(Convert.ToBase64String(Encoding.UTF8.GetBytes(ssoAuthJson)))));
            return (Dictionary<string, object>)new JavaScriptSerializer().DeserializeObject(body);
        }

        public static string Hex(string text)
        {
            // "ab" becomes the bytes 0x61 and 0x62, which are written as "61-62" and then "6162".
            return BitConverter.ToString(Encoding.UTF8.GetBytes(text)).Replace("-", "");
        }

        /// <summary>Registers the account (the verification code is read from the stand-in's sms folder) and signs in; returns the login reply's data.</summary>
        public Dictionary<string, object> SignIn(string phone, string password)
        {
            string sms = Path.Combine(DataDir, "sms", phone + ".txt");
            // Registration runs only if the vercode reply's ret is "1". Otherwise login is tried
            // directly.
            if ((string)Json("interapi/sso/v1/user/get_vercode?", "{\"addr\":\"" + Hex(phone) + "\",\"mod\":\"mobile\",\"used\":\"register\"}")["ret"] == "1")
                Json("interapi/sso/v2/user/real_name_system_register?", "{\"username\":\"" + Hex(phone) + "\",\"password\":\"" + Hex(password)
                    + "\",\"nickname\":\"\",\"answer\":\"" + File.ReadAllText(sms) + "\",\"source\":\"0\"}");
            return (Dictionary<string, object>)Json("interapi/sso/v2/user/real_name_system_login?",
                "{\"username\":\"" + Hex(phone) + "\",\"password\":\"" + Hex(password) + "\",\"cv\":\"\",\"source\":\"0\"}")["data"];
        }

        public void Dispose()
        {
            if (!server.HasExited) server.Kill();
            // Waiting for the exit lets the process release its files before DataDir is deleted.
            server.WaitForExit(5000);
            if (Directory.Exists(DataDir)) Directory.Delete(DataDir, true);
        }
    }
}
