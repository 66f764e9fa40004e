/*
 * Drives the material browser's main window inside a test. An HttpListener on a free local port
 * serves a fixed catalogue, files named by MD5 and login replies, and logs every request path. A
 * private synchronization context on the UI thread is drained by a timer and by Pump, and
 * reflection reaches private fields, protected methods and the static ExecEnter instance. Run
 * wraps each test in a Browser, Open shows the window and waits for the first page, Until, When
 * and Click let the test act and wait, and Dispose waits for the request log to stop growing
 * before closing forms, the listener and the temp files.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Material;
using Material.Common;
using Material.Logic;
using Material.Proxy;
using Material.Search;
using Material.User;
using Tests.Common;
using Xunit;

namespace Tests.MaterialUI
{
    /// <summary>
    /// The material browser as the editor starts it (GlobalInfo "maingame"), against a small catalogue on a local
    /// listener: 网页 (WEB) › 网页模板 › 模板 with goods 1001 and 1002 one per page, and 画纸 › 纸娃娃 › 人物 with the
    /// doll 小红 (5001). ExecEnter cannot load its modules (their names are hidden strings, see the README), so the
    /// harness hands it the three modules it would create: Business, Query and Account. Each test runs on a UI
    /// thread of its own with a WinForms synchronization context, pumped until the step it waits for is done.
    /// </summary>
    internal sealed class Browser : IDisposable
    {
        /// <summary>
        /// Blank PNGs of different sizes, so each has its own MD5; the catalogue names them by that
        /// MD5 and the listener serves them under it.
        /// </summary>
        public static readonly byte[] Thumb = Png(40, 30), Manifest = Png(400, 300), Full = Png(192, 108), Body = Png(120, 160), Face = Png(20, 20);
        /// <summary>
        /// Used as a sound file; EventListTests appends sample bytes to it.
        /// </summary>
        public static readonly byte[] Wav = Encoding.ASCII.GetBytes("RIFF$\0\0\0WAVEfmt \u0010\0\0\0\u0001\0\u0001\0@\u001f\0\0@\u001f\0\0\u0001\0\b\0data\0\0\0\0");

        /// <summary>
        /// FreePort picks the port before the listener starts; the same Url is the listener prefix,
        /// the base of the URL setting and the file host the listener reports.
        /// </summary>
        public readonly string Url = "http://127.0.0.1:" + LocalHttp.FreePort() + "/";
        private readonly HttpListener _listener = new HttpListener();
        /// <summary>
        /// Each decoded PathAndQuery the listener has received, added on the listener thread and
        /// copied under the same lock by Paths.
        /// </summary>
        private readonly List<string> _paths = new List<string>();
        /// <summary>
        /// A fresh temp folder for each Browser, created in the constructor and deleted with its
        /// contents in Dispose.
        /// </summary>
        public readonly string ProjectRoot = Path.Combine(Path.GetTempPath(), "matui-" + Guid.NewGuid().ToString("N"));
        public MainWindow Window;
        /// <summary>
        /// Maps the MD5 of each fixture file to its bytes; /files/&lt;md5&gt; requests are answered
        /// from it.
        /// </summary>
        private readonly Dictionary<string, byte[]> _files = new Dictionary<string, byte[]>();
        // The windows of other tests on the shared UI thread (the task manager's bound window among them) stay open.
        private readonly List<Form> _formsBefore = Application.OpenForms.Cast<Form>().ToList();

        /// <summary>
        /// Runs test on the shared UI thread with a UiContext installed and drained every 10 ms,
        /// builds and disposes a Browser around it, and puts back the previous context and
        /// AutoInstall afterwards, also when the test throws.
        /// </summary>
        public static void Run(Action<Browser> test)
        {
            Tests.Common.Ui.Run(() =>
            {
                // Mono's WindowsFormsSynchronizationContext posts to the thread of the first one ever made,
                // so the test keeps a context of its own on the UI thread, drained by a timer (also in modal loops).
                SynchronizationContext before = SynchronizationContext.Current;
                // With AutoInstall off, controls created later do not install a WinForms context
                // over the UiContext.
                WindowsFormsSynchronizationContext.AutoInstall = false;
                UiContext context = new UiContext();
                SynchronizationContext.SetSynchronizationContext(context);
                System.Windows.Forms.Timer drain = new System.Windows.Forms.Timer { Interval = 10 };
                drain.Tick += (s, e) => context.Drain();
                drain.Start();
                try
                {
                    using (Browser browser = new Browser())
                    {
                        test(browser);
                    }
                }
                finally
                {
                    drain.Dispose();
                    WindowsFormsSynchronizationContext.AutoInstall = true;
                    SynchronizationContext.SetSynchronizationContext(before);
                }
            });
        }

        /// <summary>
        /// Post only queues the callback, so continuations run on the UI thread when the timer or
        /// Pump drains; Send runs the callback at once on the caller's thread.
        /// </summary>
        private sealed class UiContext : SynchronizationContext
        {
            private readonly System.Collections.Concurrent.ConcurrentQueue<Action> _posted = new System.Collections.Concurrent.ConcurrentQueue<Action>();

            public override void Post(SendOrPostCallback d, object state)
            {
                _posted.Enqueue(() => d(state));
            }

            public override void Send(SendOrPostCallback d, object state)
            {
                d(state);
            }

            public void Drain()
            {
                Action work;
                while (_posted.TryDequeue(out work)) work();
            }
        }

        /// <summary>
        /// The order matters: cached copies of the fixtures are removed first so the browser must
        /// download them, the listener starts before GlobalInfo points URL at it, and ExecEnter is
        /// set up last.
        /// </summary>
        private Browser()
        {
            foreach (byte[] file in new[] { Thumb, Manifest, Full, Body, Face, Wav })
            {
                _files[Md5(file)] = file;
                // Cached copies are named by MD5, so deleting them makes every run fetch the files
                // over HTTP.
                File.Delete(SysCache.GetSavePath() + Md5(file));
            }
            _listener.Prefixes.Add(Url);
            _listener.Start();
            new Thread(() =>
            {
                while (_listener.IsListening)
                {
                    HttpListenerContext c;
                    // GetContext throws once Dispose closes the listener, which ends this thread.
                    try { c = _listener.GetContext(); } catch { return; }
                    lock (_paths) _paths.Add(WebUtility.UrlDecode(c.Request.Url.PathAndQuery));
                    var (status, reply) = Serve(c.Request);
                    c.Response.StatusCode = status;
                    c.Response.ContentLength64 = reply.Length;
                    c.Response.OutputStream.Write(reply, 0, reply.Length);
                    c.Response.Close();
                }
            }) { IsBackground = true }.Start();
            Directory.CreateDirectory(ProjectRoot);
            // URL points at the listener's /material prefix, which Reply strips;
            // ResourceManager_Root is the temp project folder.
            GlobalInfo.Load(new Dictionary<string, string>
            {
                { "owner", "maingame" }, { "project_version", "1.0" }, { "Resolution", "1280*720" },
                { "ResourceManager_Root", ProjectRoot }, { "URL", Url + "material" },
                { "UserName", UiFunctions.SetStringToBase64("小明") }, { "Password", UiFunctions.SetStringToBase64("pw") },
                { "UID", "9" }, { "SessionID", "s9" },
            });
            // Both tables are static and outlive a test, so they are cleared to keep goods and
            // cached data from earlier tests out.
            GlobalInfo.HistoryGoodsGidsTable.Clear();
            SysCache.KeyValueTable.Clear();

            // GetUninitializedObject makes an ExecEnter without running its constructor; the three
            // module fields are set by hand and the instance goes into the static _execEnter field
            // for the code under test to use.
            ExecEnter execEnter = (ExecEnter)FormatterServices.GetUninitializedObject(typeof(ExecEnter));
            Set(execEnter, "_businessFuncHandle", new Business());
            Set(execEnter, "_queryFuncHandle", new Query());
            Set(execEnter, "_userFuncHandle", new Account());
            typeof(ExecEnter).GetField("_execEnter", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, execEnter);
        }

        /// <summary>Shows the main window and waits until the first goods page and its resources are there.</summary>
        public MainWindow Open()
        {
            Window = new MainWindow();
            Window.Show();
            // Waits for at least one goods control in flowLayoutGood and for the resources panel's
            // first view to be visible.
            Until(() => Goods().Count > 0 && Get<Control>(Get<object>(Window, "_resourcesShowPanel"), "resourcesShow1").Visible);
            return Window;
        }

        /// <summary>The goods shown in the goods view, in order.</summary>
        public List<int> Goods()
        {
            Control flow = Get<Control>(Get<object>(Window, "_goodShow"), "flowLayoutGood");
            // Each goods control carries its Goods object in Tag; the IDs come in the flow panel's
            // control order.
            return flow.Controls.Cast<Control>().Select(c => ((global::Material.Data.Goods)c.Tag).ID).ToList();
        }

        public List<string> Paths()
        {
            // Returns a copy, so the caller can enumerate it while the listener thread keeps
            // adding.
            lock (_paths) return _paths.ToList();
        }

        /// <summary>
        /// Pumps until done holds or ms pass (15 s by default), then checks done once more, so a
        /// step that completes on the last pump still passes.
        /// </summary>
        public static void Until(Func<bool> done, int ms = 15000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (!done() && DateTime.Now < end)
            {
                Pump();
            }
            Assert.True(done(), "the browser did not get there in time");
        }

        private static void Pump()
        {
            // DoEvents handles window messages and timers, draining the UiContext then runs posted
            // continuations, and the sleep keeps the loop from spinning.
            Application.DoEvents();
            ((UiContext)SynchronizationContext.Current).Drain();
            Thread.Sleep(10);
        }

        /// <summary>Runs act once, from a timer of this UI thread (so also inside a modal loop), when ready() holds.</summary>
        public static void When(Func<bool> ready, Action act)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 30 };
            // The timer keeps ticking while a modal dialog runs its own loop, so act can answer
            // that dialog; it stops and disposes itself before act, so act runs once.
            timer.Tick += (s, e) =>
            {
                if (!ready()) return;
                timer.Stop();
                timer.Dispose();
                act();
            };
            timer.Start();
        }

        /// <summary>The open form whose type is called typeName (Mono's message box is an internal MessageBoxForm).</summary>
        public static Form Shown(string typeName)
        {
            // Only visible forms count; the result is null when none matches.
            return Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == typeName && f.Visible);
        }

        public static T Get<T>(object o, string field)
        {
            // The field must be declared on the object's own runtime type; base types are not
            // searched here.
            return (T)o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        public static void Set(object o, string field, object value)
        {
            o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(o, value);
        }

        public static object Call(object o, string method, params object[] args)
        {
            // Walks from the runtime type up through its base types with DeclaredOnly, so a
            // protected handler of Control is found; the first method with that name and argument
            // count is invoked, and overloads are not told apart by parameter type.
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
                if (m != null) return m.Invoke(o, args);
            }
            throw new MissingMethodException(o.GetType().Name, method);
        }

        /// <summary>A left click as the user makes it (MouseClick, then Click).</summary>
        public static void Click(Control c)
        {
            // Calling the protected handlers raises the events without a window message; (1,1)
            // lies inside the control.
            Call(c, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
            Call(c, "OnClick", EventArgs.Empty);
        }

        public static Control Find(Control parent, string name)
        {
            // Single fails the test when the name is missing under parent or is used more than
            // once.
            return parent.Controls.Find(name, true).Single();
        }

        public static string Md5(byte[] data)
        {
            return Utils.GetStrMd5(data);
        }

        private static byte[] Png(int width, int height)
        {
            using (Bitmap bitmap = new Bitmap(width, height))
            using (MemoryStream ms = new MemoryStream())
            {
                bitmap.Save(ms, ImageFormat.Png);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// base_url ends with the thumbnail's MD5 after "x|", and the listener serves that file
        /// under /files/.
        /// </summary>
        private static string Goods(int id, string name, int hasDoll = 0)
        {
            return "{\"gid\":" + id + ",\"name\":\"" + name + "\",\"base_url\":\"x|" + Md5(Thumb) + "\",\"extra\":\"作者甲\",\"hasDoll\":" + hasDoll + "}";
        }

        private static string Category(int id, string name, string type, int count)
        {
            return "{\"id\":" + id + ",\"name\":\"" + name + "\",\"identify_name\":\"" + type + "\",\"pic_md5\":\"\",\"goods_count\":" + count + ",\"shown\":1,\"extra\":\"\"}";
        }

        private static string Resource(int id, int gid, string extra, byte[] file)
        {
            // Backslashes in extra are doubled for JSON, so BODY_身体\720_1_body.png is written as
            // BODY_身体\\720_1_body.png and parses back with one backslash.
            return "{\"id\":" + id + ",\"goods_id\":" + gid + ",\"resmd5\":\"" + Md5(file) + "\",\"extra\":\"" + extra.Replace("\\", "\\\\") + "\"}";
        }

        private static string Data(params string[] rows)
        {
            // The code 1 and data array envelope the list endpoints answer with.
            return "{\"code\":1,\"data\":[" + string.Join(",", rows) + "]}";
        }

        /// <summary>
        /// The catalogue. The third level 模板 claims 10,000,000 goods, so that even with the page size of a
        /// category type the browser does not know (see README) there is more than one page; page N holds one item.
        /// </summary>
        private (int, byte[]) Serve(HttpListenerRequest r)
        {
            // Reply gives bytes for files and the user face and a string for everything else;
            // strings are sent as UTF-8.
            var (status, reply) = Reply(r);
            return (status, reply as byte[] ?? Encoding.UTF8.GetBytes((string)reply));
        }

        private (int, object) Reply(HttpListenerRequest r)
        {
            // Paths under the /material prefix and bare paths share one table once the prefix is
            // removed.
            string path = r.Url.AbsolutePath.Replace("/material/", "/");
            var q = r.QueryString;
            // A /files/ path is answered only when its last segment is a known MD5; other file
            // paths end as 404.
            if (path.StartsWith("/files/") && _files.ContainsKey(Path.GetFileName(path)))
                return (200, _files[Path.GetFileName(path)]);
            switch (path)
            {
                case "/get_file_host": return (200, "{\"Content\":\"" + Url + "files\"}");
                case "/tool/goods_category/get_top_category_list":
                    return (200, Data(Category(1, "网页", "WEB", 3), Category(5, "画纸", "画纸", 1)));
                case "/tool/goods_category/get_child_category_list":
                    // Children are chosen by parent id and level, e.g. cid 11 at level 3 gives 模板
                    // (111).
                    switch (q["cid"] + "/" + q["level"])
                    {
                        case "1/2": return (200, Data(Category(11, "网页模板", "WEB", 3)));
                        case "11/3": return (200, Data(Category(111, "模板", "WEB", 10000000)));
                        case "5/2": return (200, Data(Category(51, "纸娃娃", "画纸", 1)));
                        case "51/3": return (200, Data(Category(511, "人物", "画纸", 1)));
                    }
                    break;
                case "/tool/goods_belongto_category/get_goodsnum_by_categoryid": return (200, "{\"code\":1,\"data\":\"0\"}");
                case "/tool/goods_belongto_category/get_goodsinfo_by_categoryid":
                    // Page 2 of 模板 gives 1002 and any other page gives 1001, one goods per page.
                    if (q["cid"] == "111") return (200, Data(q["page"] == "2" ? Goods(1002, "湖边") : Goods(1001, "森林")));
                    if (q["cid"] == "511") return (200, Data(Goods(5001, "小红", 1)));
                    break;
                // The position is always 2, the page where 1002 is served.
                case "/tool/goods_belongto_category/get_goods_page_postion": return (200, "{\"code\":1,\"data\":2}");
                case "/tool/goods_baseinfo/get_baseinfo_list": return (200, Data(Goods(1002, "湖边")));
                case "/tool/goods_baseinfo/get_goods_cid": return (200, Data("{\"1002\":{\"bigCid\":1,\"twoCid\":11,\"threeCid\":111}}"));
                case "/tool/goods_related_goods/get_goods_related_list":
                    return (200, Data("{\"gid\":1002,\"name\":\"湖边\",\"base_url\":\"x|" + Md5(Thumb) + "\"}"));
                case "/tool/goods_search/get_search_count": return (200, "{\"Success\":1,\"Msg\":\"1\"}");
                case "/tool/goods_search/get_search_list": return (200, "{\"Success\":1,\"ValueList\":[" + Goods(1002, "湖边") + "]}");
                case "/oapi_goods_resource.php":
                    // op 5 gets only a success code; otherwise the doll 5001 gets a body and a
                    // hair part, and any other gid gets the three images.
                    if (q["op"] == "5") return (200, "{\"code\":1}");
                    if (q["gid"] == "5001")
                        return (200, Data(Resource(500101, 5001, "BODY_身体\\720_1_body.png", Body), Resource(500102, 5001, "1_头发\\720_3_hair.png", Thumb)));
                    return (200, Data(Resource(100101, int.Parse(q["gid"]), "ACTIVE_1_a.png", Thumb),
                        Resource(100102, int.Parse(q["gid"]), "物种原创_x_manifest1080_cat.png", Manifest),
                        Resource(100103, int.Parse(q["gid"]), "物种原创_x_1080_cat.png", Full)));
                case "/o_login.php":
                    // Only a password equal to Utils.ToHex("secret1") signs in, as uid 501 with
                    // session sess501; any other gets code 180.
                    return q["password"] == Utils.ToHex("secret1") ? (200, "{\"code\":1,\"data\":{\"uid\":501,\"session_id\":\"sess501\"}}") : (200, "{\"code\":180}");
                case "/get_user_face": return (200, Face);
            }
            // Unknown paths and the unmatched queries that break out above end here as 404 with an
            // empty body.
            return (404, "");
        }

        public void Dispose()
        {
            // Lets the loads still under way finish before the listener goes, so none of them fails and logs.
            for (int count = -1; count != Paths().Count;)
            {
                count = Paths().Count;
                for (int i = 0; i < 30; i++) Pump();
            }
            // Only forms opened since this Browser was made are disposed; the ones in _formsBefore
            // stay open.
            foreach (Form form in Application.OpenForms.Cast<Form>().Except(_formsBefore).ToList())
            {
                form.Dispose();
            }
            if (Window != null) Window.Dispose();
            // Clears the static ExecEnter so the next test does not reach these modules.
            typeof(ExecEnter).GetField("_execEnter", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            _listener.Close();
            Directory.Delete(ProjectRoot, true);
            // Removes the downloaded copies from the cache folder and from the temp folder, both
            // named by MD5.
            foreach (string md5 in _files.Keys)
            {
                File.Delete(SysCache.GetSavePath() + md5);
                File.Delete(Path.Combine(Path.GetTempPath(), md5));
            }
        }
    }
}
