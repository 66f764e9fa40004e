/*
 * These tests run SocketClientHelper against a raw TcpListener peer and UploadHelper against
 * LocalHttp. Packet checks the framing on the wire: a decimal length, then a JSON object with that
 * many characters. The upload tests build a story tree the way the editor serialises it. They then
 * check the posted body, the status code that is reached, and the log that Dispose writes after a
 * failed upload.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using CommunicationLibrary.SocketCommunication;
using CommunicationLibrary.UploadGameMap;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Tests.Common;
using Xunit;

namespace Tests.CommunicationLibrary
{
    public class SocketClientHelperTests
    {
        static string Receive(Socket s)
        {
            // A single Receive of up to 64 KiB with a 5 s timeout expects a whole packet to arrive
            // in one read.
            var buf = new byte[65536];
            s.ReceiveTimeout = 5000;
            int n = s.Receive(buf);
            return Encoding.UTF8.GetString(buf, 0, n);
        }

        static JObject Packet(string text)
        {
            // For example, the JSON {"a":1} is 7 characters long, so it is framed as 7{"a":1}.
            var m = Regex.Match(text, @"^(\d+)(\{.*\})$", RegexOptions.Singleline);
            Assert.True(m.Success, text);
            // The prefix is compared with the character count of the decoded text, not with its
            // UTF-8 byte count.
            Assert.Equal(int.Parse(m.Groups[1].Value), m.Groups[2].Value.Length);
            return JObject.Parse(m.Groups[2].Value);
        }

        [Fact]
        public void SendsSignedEventAndHeartbeat_ResendsOnLowRet()
        {
            var server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            var client = new SocketClientHelper("127.0.0.1", ((IPEndPoint)server.LocalEndpoint).Port);
            try
            {
                Socket peer = server.AcceptSocket();
                // The peer sends nothing until the client reports it is connected, so the reply
                // below meets the receive that started at connect time.
                LocalHttp.WaitFor(client.IsConnect);
                // The receive started at connect time carries no packet: a reply to it is never resent.
                peer.Send(Encoding.UTF8.GetBytes("{\"ret\":5}"));
                // The pause lets the client take that reply before the event goes out, so the
                // reply isn't paired with the event.
                Thread.Sleep(300);

                string msg = JsonConvert.SerializeObject(new EventParamInfo { actId = BuryingPointType.ToolGameRelease, IsSuccess = false, UserId = 7 });
                // "7" comes back as UserToken and "2.0" as Data.ModelVersion.
                client.SendMsg(msg, "7", "2.0");
                string first = Receive(peer);
                JObject ev = Packet(first);
                Assert.Equal("7", (string)ev["UserToken"]);
                Assert.Equal("2.0", (string)ev["Data"]["ModelVersion"]);
                // Msg holds the event as a JSON string inside the packet, so it is parsed a second
                // time.
                JObject sent = JObject.Parse((string)ev["Data"]["Msg"]);
                // ToolGameRelease is sent as its number, 103.
                Assert.Equal(103, (int)sent["actId"]);
                Assert.False((bool)sent["IsSuccess"]);

                // A reply with ret <= 1000000 to a sent packet makes the client send it again.
                peer.Send(Encoding.UTF8.GetBytes("{\"ret\":5}"));
                // The resent packet must match the first one exactly, byte for byte.
                Assert.Equal(first, Receive(peer));
                // A higher ret is accepted: the heartbeat that follows is the next packet.
                peer.Send(Encoding.UTF8.GetBytes("{\"ret\":2000000}"));
                // The pause lets the client accept the ret before the heartbeat is asked for.
                Thread.Sleep(300);
                // With no arguments, SendMsg sends a heartbeat: an empty Msg and the UserId
                // "sec_1".
                client.SendMsg();
                JObject beat = Packet(Receive(peer));
                Assert.Equal("", (string)beat["Data"]["Msg"]);
                Assert.Equal("sec_1", (string)beat["UserId"]);
            }
            finally
            {
                client.Dispose();
                server.Stop();
            }
        }

        [Fact]
        public void SignsNonAsciiTextByItsUtf8Bytes()
        {
            // The Msg of an event packet is signed as text and sent as UTF-8.
            Assert.Equal(global::CommunicationLibrary.CommonTools.MD5Encrypt(Encoding.UTF8.GetBytes("雨声")), global::CommunicationLibrary.CommonTools.MD5Encrypt("雨声"));
            // Different text gives a different digest, so the signature depends on what the text
            // says.
            Assert.NotEqual(global::CommunicationLibrary.CommonTools.MD5Encrypt("雨声"), global::CommunicationLibrary.CommonTools.MD5Encrypt("风声"));
        }
    }

    public class UploadHelperTests
    {
        // A story tree as the editor serialises it (StoryTree → List of MapInfo → List of EventCommand).
        static string StoryTreeJson()
        {
            // Anonymous objects with the editor's property names. Only the Code 206 command, with
            // parameters "2" and "Forest", should become a node; the Code 100 line and the empty
            // second story add none.
            return JsonConvert.SerializeObject(new
            {
                Id = 0,
                Select_map_index = 1,
                ProjectName = "Demo",
                List = new object[]
                {
                    new { IsHard = false, Order = 0, Name = "Opening", Parent_id = 0, Id = 1, List = new object[]
                    {
                        new { Code = 100, Indent = 0, Parameter = new[] { "Hello" }, IsFold = 0, FoldIndent = 0 },
                        new { Code = 206, Indent = 0, Parameter = new[] { "2", "Forest" }, IsFold = 0, FoldIndent = 0 },
                    } },
                    new { IsHard = false, Order = 1, Name = "Forest", Parent_id = 1, Id = 2, List = new object[0] },
                },
            });
        }

        [Fact]
        public void PostsTheJumpNodesOfAStoryTree()
        {
            using (var http = new LocalHttp((r, b) => (200, "")))
            {
                var up = new UploadHelper();
                // LocalHttp answers on any path, so the post path is simply added to its root.
                up.BaseUrl = http.Url + ApplicationConst.THE_POST_URL;
                up.UploadJsonData(StoryTreeJson(), 3, "1.2", 42);
                // The upload runs in the background, so the test waits for the status code.
                LocalHttp.WaitFor(() => up.StatusCode == ApplicationConst.RESULT_CODE_GSDEFAULT);
                Assert.Equal(ApplicationConst.RESULT_CODE_GSDEFAULT, up.StatusCode);

                var (method, path, body) = Assert.Single(http.Requests);
                Assert.Equal("POST", method);
                string text = Encoding.UTF8.GetString(body);
                // The arguments appear in the prefix as 42_3_1.2, between two copies of the file
                // suffix.
                Assert.StartsWith("CG" + ApplicationConst.DEFAULT_FILE_LAST_FIX + "42_3_1.2" + ApplicationConst.DEFAULT_FILE_LAST_FIX, text);
                // The JSON starts at the first '{' after that prefix.
                JObject map = JObject.Parse(text.Substring(text.IndexOf('{')));
                Assert.Equal(3, (int)map["GameIndexNum"]);
                var node = Assert.Single((JArray)map["NodeList"]);
                Assert.Equal("1_1", (string)node["NodeId"]);
                Assert.Equal("Opening", (string)node["StoryName"]);
                Assert.Equal("Forest", ((string)node["NodeContent"]).Trim());
                Assert.Equal("206", (string)node["NodeType"]);
                up.Dispose();
            }
        }

        [Fact]
        public void AnEmptyGameVersionIsRefused_AndNothingIsUploaded()
        {
            using (var http = new LocalHttp((r, b) => (200, "")))
            {
                var up = new UploadHelper();
                up.BaseUrl = http.Url + ApplicationConst.THE_POST_URL;
                up.UploadJsonData(StoryTreeJson(), 3, "", 42);
                // The test passes only if this wait times out, so it is cut to 2 s.
                LocalHttp.WaitFor(() => http.Requests.Count > 0, 2000);
                Assert.Empty(http.Requests);
                Assert.Equal(ApplicationConst.DATA_DENGROUS, up.StatusCode);
            }
        }

        [Fact]
        public void FailedUploadIsLoggedOnDispose()
        {
            var up = new UploadHelper();
            // No one listens on this free port, so the POST can't connect and the status becomes
            // RESULT_CODE_DELFAIL.
            up.BaseUrl = "http://127.0.0.1:" + LocalHttp.FreePort() + "/";
            up.UploadJsonData(StoryTreeJson(), 3, "1.2", 42);
            LocalHttp.WaitFor(() => up.StatusCode == ApplicationConst.RESULT_CODE_DELFAIL);
            Assert.Equal(ApplicationConst.RESULT_CODE_DELFAIL, up.StatusCode);
            string log = AppDomain.CurrentDomain.BaseDirectory + ApplicationConst.LOG_FILE_NAME + DateTime.Now.ToString("yyyy-MM-dd") + ApplicationConst.LOG_FILE_FIX;
            // The day's log is deleted before Dispose, so the text asserted below can only have
            // been written by Dispose.
            File.Delete(log);
            up.Dispose();
            Assert.Contains("Upload happen error", File.ReadAllText(log));
            File.Delete(log);
        }
    }
}
