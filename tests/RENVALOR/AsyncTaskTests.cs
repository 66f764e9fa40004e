/*
 * Exercises the RENVALOR async tasks (fetch, cache, upload and timer) and the MiniOSS and Utils
 * helpers against the shared TaskHost server. Each task test subscribes Received handlers to the
 * task's events, starts the task, then blocks in WaitFor until the expected count arrives. Events
 * reach handlers only when the host window's WndProc dispatches them, so AllOnUiThread checks that
 * delivery happened on that UI thread. Tests read host.Objects and the host's request counters
 * before a task starts and compare them afterwards to see what reached the server.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using RENVALOR;
using RENVALOR.AsyncTask;
using RENVALOR.AsyncTaskEvent;
using RENVALOR.OSS;
using ThreadMode;
using Xunit;

namespace Tests.RENVALOR
{
    public class AsyncTaskTests
    {
        /// <summary>
        /// Reading Instance here builds the server and window once, when this class is first used;
        /// every test shares them.
        /// </summary>
        private static readonly TaskHost host = TaskHost.Instance;

        private static byte[] RandomBytes(int n)
        {
            byte[] b = new byte[n];
            new Random().NextBytes(b);
            return b;
        }

        [Fact]
        public void Fetch_DeliversTextBytesAndPostReplyOnTheUiThread()
        {
            Received ok = new Received(), err = new Received();
            AsyncFetchurlTask text = new AsyncFetchurlTask(), raw = new AsyncFetchurlTask(), post = new AsyncFetchurlTask();
            foreach (AsyncFetchurlTask t in new[] { text, raw, post })
            {
                t.eventSuccess += ok.Handler;
                t.eventError += err.Handler;
            }
            // The second argument selects byte content (TaskEventFetchurlRaw) over text; the third
            // makes a POST whose body /echo returns as the reply.
            text.load(host.Url("text"), false, false);
            raw.load(host.Url("raw"), true, false, "");
            post.load(host.Url("echo"), false, true, "auth=中");
            ok.WaitFor(3);

            Assert.Equal(TaskHost.Text, ((TaskEventFetchurl)ok.Events.Find(e => e.Task == text)).content);
            Assert.Equal(TaskHost.Raw, ((TaskEventFetchurlRaw)ok.Events.Find(e => e.Task == raw)).content);
            Assert.Equal("auth=中", ((TaskEventFetchurl)ok.Events.Find(e => e.Task == post)).content);
            Assert.True(ok.AllOnUiThread);
            Assert.Empty(err.Events);
        }

        [Fact]
        public void Fetch_FailureReachesEventErrorInTheModesEventType()
        {
            Received ok = new Received(), err = new Received();
            AsyncFetchurlTask text = new AsyncFetchurlTask(), raw = new AsyncFetchurlTask();
            foreach (AsyncFetchurlTask t in new[] { text, raw })
            {
                t.eventSuccess += ok.Handler;
                t.eventError += err.Handler;
            }
            text.load(host.Url("missing"), false, false);
            raw.load(host.Url("missing"), true, false);
            err.WaitFor(2);

            // A failed text fetch reports an empty string, a failed raw fetch a null array.
            Assert.Equal("", ((TaskEventFetchurl)err.Events.Find(e => e.Task == text)).content);
            Assert.Null(((TaskEventFetchurlRaw)err.Events.Find(e => e.Task == raw)).content);
            Assert.True(err.AllOnUiThread);
            Assert.Empty(ok.Events);
        }

        [Fact]
        public void Manager_LaterInitFromADialogKeepsTheMainWindow()
        {
            // DownPro re-inits with its own window and message 1911, which its WndProc never handles.
            host.Main.Invoke((MethodInvoker)delegate
            {
                Form dialog = new Form();
                // The base URL given here is one nothing in these tests serves, so it would break
                // fetches if it replaced the host's.
                AsyncTaskManager.Instance().InitFromMainHandle(10, 1911, dialog.Handle, "http://127.0.0.1:9/");
            });
            Received ok = new Received();
            AsyncFetchurlTask t = new AsyncFetchurlTask();
            t.eventSuccess += ok.Handler;
            t.load(host.Url("text"), false, false);
            ok.WaitFor(1);

            Assert.True(ok.AllOnUiThread);
            // The later init's base URL must not replace the one the host set.
            Assert.Equal(host.Url("api/"), MiniOSS.API_BASE_URL);
        }

        [Fact]
        public void Cache_SecondLoadComesFromTheCache()
        {
            byte[] png;
            using (Bitmap bmp = new Bitmap(3, 2))
            using (MemoryStream ms = new MemoryStream())
            {
                // A random first pixel makes the PNG, and so its MD5, differ between runs, so no
                // cache file from an earlier run can answer the first load.
                bmp.SetPixel(0, 0, Color.FromArgb(new Random().Next()));
                bmp.Save(ms, ImageFormat.Png);
                png = ms.ToArray();
            }
            string md5 = Utils.MD5(png);
            // The key is bucket b plus res/ and the MD5, matching the object name the get-sign
            // reply builds from content_md5 and the path-style /oss/ request.
            lock (host.Objects) host.Objects["b/res/" + md5] = png;
            try
            {
                Received first = new Received(), second = new Received(), err = new Received();
                int signs = host.SignRequests;
                AsyncCacheTask image = new AsyncCacheTask();
                image.eventSuccess += first.Handler;
                image.eventError += err.Handler;
                // The first load goes through the get-sign interface and the store, so
                // SignRequests rises by one.
                image.load("sid", md5, 7, "s", false);
                first.WaitFor(1);
                Image img = ((TaskEventCacheSuccess)first.Events[0]).content;
                Assert.Equal(new Size(3, 2), img.Size);
                Assert.Equal(signs + 1, host.SignRequests);

                AsyncCacheTask bytes = new AsyncCacheTask();
                bytes.eventSuccess += second.Handler;
                bytes.eventError += err.Handler;
                // Same MD5, asked for as bytes; SignRequests staying unchanged shows this came
                // from the cache file the first load wrote.
                bytes.load("sid", md5, true);
                second.WaitFor(1);
                Assert.Equal(png, ((TaskEventFetchurlRaw)second.Events[0]).content);
                Assert.Equal(signs + 1, host.SignRequests);
                Assert.True(first.AllOnUiThread && second.AllOnUiThread);
                Assert.Empty(err.Events);
            }
            finally
            {
                // The cache file the first load wrote is named by the MD5 under
                // ResCache.getSavePath().
                File.Delete(ResCache.getSavePath() + md5);
            }
        }

        [Fact]
        public void Cache_RefusedSignOrMissingObjectReachesEventError()
        {
            Received ok = new Received(), err = new Received();
            AsyncCacheTask refused = new AsyncCacheTask(), missing = new AsyncCacheTask();
            foreach (AsyncCacheTask t in new[] { refused, missing })
            {
                t.eventSuccess += ok.Handler;
                t.eventError += err.Handler;
            }
            // The session id expired makes the get-sign interface answer ret 0 with code 7 and its
            // message, which must reach ErrCode and ErrMsg unchanged.
            refused.load("expired", Utils.MD5(RandomBytes(8)), true);
            // A valid sign for an MD5 no object has makes the store answer 404, reported as
            // ERR_DOWNFILE.
            missing.load("sid", Utils.MD5(RandomBytes(8)), true);
            err.WaitFor(2);

            TaskEventError r = (TaskEventError)err.Events.Find(e => e.Task == refused);
            Assert.Equal(7, r.ErrCode);
            Assert.Equal("session expired", r.ErrMsg);
            Assert.Equal((int)TaskErrorCode.ERR_DOWNFILE, ((TaskEventError)err.Events.Find(e => e.Task == missing)).ErrCode);
            Assert.Empty(ok.Events);
        }

        [Fact]
        public void Upload_ReportsProgressThenSuccess()
        {
            // Sized so the upload has to report progress more than once.
            byte[] data = RandomBytes(200 * 1024);
            string path = Path.GetTempFileName();
            File.WriteAllBytes(path, data);
            try
            {
                Received progress = new Received(), ok = new Received(), err = new Received();
                AsyncUploadTask t = new AsyncUploadTask();
                t.eventProgress += progress.Handler;
                t.eventSuccess += ok.Handler;
                t.eventError += err.Handler;
                // The put-sign request carries the object name hex-encoded in filename; the host
                // decodes and signs that name, so the object lands under b/proj/<md5>.bin.
                t.upload("sid", path, "proj/" + Utils.MD5(data) + ".bin", false);
                ok.WaitFor(1);

                Assert.True(progress.Events.Count > 1);
                TaskEventUploadProgress last = (TaskEventUploadProgress)progress.Events[progress.Events.Count - 1];
                Assert.Equal(data.Length, last.CurrValue);
                Assert.Equal(data.Length, last.MaxValue);
                Assert.Equal(data.Length, ((TaskEventUploadSuccess)ok.Events[0]).FileSize);
                lock (host.Objects) Assert.Equal(data, host.Objects["b/proj/" + Utils.MD5(data) + ".bin"]);
                Assert.True(progress.AllOnUiThread && ok.AllOnUiThread);
                Assert.Empty(err.Events);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void Upload_AlreadyStoredFileSucceedsWithoutAPut()
        {
            byte[] data = RandomBytes(1000);
            // Stored under another key: the put-sign interface answers ret 2 when any stored
            // object has the same MD5, whatever its name.
            lock (host.Objects) host.Objects["b/other/" + Utils.MD5(data)] = data;
            string path = Path.GetTempFileName();
            File.WriteAllBytes(path, data);
            int puts = host.PutRequests;
            Received ok = new Received();
            AsyncUploadTask t = new AsyncUploadTask();
            t.eventSuccess += ok.Handler;
            // The trailing arguments reach the put-sign query as shared=1, guid=g1 and ver=3,
            // checked below.
            t.uploadWeb("sid", path, "proj/x.bin", true, "g1", 3);
            ok.WaitFor(1);
            File.Delete(path);

            Assert.Equal(1000, ((TaskEventUploadSuccess)ok.Events[0]).FileSize);
            // No PUT reached the store, yet success still reports the full file size.
            Assert.Equal(puts, host.PutRequests);
            Assert.EndsWith("&shared=1&guid=g1&ver=3", host.LastPutSignQuery);
        }

        [Fact]
        public void Timer_TicksOnTheUiThreadUntilStopped()
        {
            Received ticks = new Received();
            AsyncTimerTask t = new AsyncTimerTask();
            t.eventTick += ticks.Handler;
            // Added after ticks.Handler, so the count already includes the current tick; the timer
            // is stopped on the third.
            t.eventTick += e => { if (ticks.Events.Count == 3) ((AsyncTimerTask)e.Task).stop(); };
            t.start(100);
            ticks.WaitFor(3);
            // Four more intervals pass after the third tick; the count must still be three, so no
            // tick follows stop.
            Thread.Sleep(400);

            Assert.Equal(3, ticks.Events.Count);
            Assert.Equal(100, ((TaskEventTimerElapse)ticks.Events[2]).Milliseconds);
            Assert.True(ticks.AllOnUiThread);
        }

        [Fact]
        public void MiniOSS_PutThenGetGivesTheSameObject()
        {
            byte[] data = RandomBytes(150 * 1024);
            Assert.True(MiniOSS.put_object("b", "x/中.bin", data, TaskHost.Sign, TaskHost.Date, null, null, null));

            MemoryStream got = new MemoryStream();
            int blocks = 0;
            MiniOSS.GetObjectInfos info = MiniOSS.get_object("b", "x/中.bin", TaskHost.Sign, TaskHost.Date,
                (block, cur, max, buf) => { Assert.Equal(blocks++, block); got.Write(buf, 0, buf.Length); Assert.Equal(got.Length, cur); }, null, null);

            Assert.Equal(data, got.ToArray());
            // The store's ETag hash is uppercase, so it is lowered before comparing with
            // Utils.MD5.
            Assert.Equal(Utils.MD5(data), info.MD5.ToLower());
        }

        [Fact]
        public void MiniOSS_RefusedOrMissingObjectFails()
        {
            // A wrong Authorization header gets 403 from the store, so put_object returns false; a
            // missing key gets 404, so get_object returns null.
            Assert.False(MiniOSS.put_object("b", "x/y.bin", new byte[10], "OSS wrong", TaskHost.Date, null, null, null));
            Assert.Null(MiniOSS.get_object("b", "x/none.bin", TaskHost.Sign, TaskHost.Date, null, null));
        }

        [Fact]
        public void Utils_SigningHelpers()
        {
            Assert.Equal("61E4B8AD", Utils.HexEncode("a中"));
            Assert.Equal("", Utils.HexEncode(""));
            // Pairs are sorted by key, so ts, skey, device_code, nt come out as device_code, nt,
            // skey, ts.
            Assert.Equal("device_code=W&nt=get&skey=0&ts=5", Utils.GetSortString("ts=5&skey=0&device_code=W&nt=get"));
            // Pairs become JSON string members, plus r: the first ten characters of the MD5 of the
            // second argument.
            Assert.Equal("{\"openid\":\"6F\",\"stype\":\"2\",\"r\":\"" + Utils.MD5FromString("1700").Substring(0, 10) + "\"}",
                Utils.InterfaceStringToJson("openid=6F&stype=2", "1700"));
        }
    }
}
