/*
 * Runs startup and shutdown for the main window and relays its window messages. init loads
 * services and user settings, ties the async task manager to the form handle and NotifyMsgID,
 * opens a project passed at launch, and starts background web fetches. Fetch results reach the
 * handlers below only after FMessage receives NotifyMsgID and calls DispatchAll; the handlers then
 * update shared static settings or open dialogs. FMessage also takes messages from helper
 * processes and hotkeys, and it asks before letting the window close. CloseMainForm saves settings
 * and pack data, kills the helper processes, stops background sessions and ends the process.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Security.Principal;
using System.Windows.Forms;
using System.Collections;
using MelvoBex.Root;
using System.Runtime.InteropServices;
using MelvoBex.Dialog._1;
using MelvoBex.Dialog._10;
using MelvoBex.Dialog._11;
using MelvoBex.Dialog._8;
using MelvoBex.Control;
using DataStructure;
using MelvoBex.Control_F;
using RENVALOR;
using RENVALOR.AsyncTask;
using RENVALOR.AsyncTaskEvent;
using System.Collections.Generic;
using RENVALOR.OSS;

namespace MelvoBex
{
    /// <summary>
    /// Holds only the form, the launch path, a cached handle, the guide control and a saved point.
    /// All other state lives in statics such as TempVar, UserClass and MiniOSS.
    /// </summary>
    public class MelvoBex_F
    {
        /// <summary>
        /// FMessage catches WM_CLOSE to ask the user first, and sends WM_DESTROY only after the
        /// user confirms.
        /// </summary>
        private const int WM_CLOSE = 0x10;
        private const int WM_DESTROY = 0x0002;
        
        /// <summary>
        /// Used to make sure a hotkey message arrives while this form is the foreground window.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetForegroundWindow")]
        public static extern IntPtr GetForegroundWindow();
        
        // 发送消息  
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern int SendMessage(int hwnd, int wMsg, int wParam, int lParam);
        
        /// <summary>
        /// Queues a message without waiting. It sends the position messages 0x507–0x509 to the
        /// window whose handle is stored in UserClass.Handle.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "PostMessage")]
        public static extern bool PostMessage(uint hwnd, int msg, int wParam, int lParam);
        
        /// <summary>
        /// Passed as the first argument when the async task manager is initialised.
        /// </summary>
        private static int MaxThreadNumber = 16;
        /// <summary>
        /// Given to the task manager together with the form handle. When this id arrives in
        /// FMessage, pending task events are dispatched, so fetch callbacks run inside the form's
        /// message processing.
        /// </summary>
        private static int NotifyMsgID = 0x777;
        
        private MainWindow UForm;
        
        private string OpenPath;
        private IntPtr h;
        private ToolGuide toolGuide1;
        /// <summary>
        /// Set by HideAm and posted back by ShowAm. If ShowAm runs before HideAm it still holds
        /// (0,0).
        /// </summary>
        private Point RmAmP = new Point();

        /// <summary>
        /// p is a project file to open during init, or null to start without a project.
        /// </summary>
        public MelvoBex_F(MainWindow main,string p)
        {
            UForm = main;
            OpenPath = p;
        }
        
        /// <summary>
        /// Order matters: the task manager must be ready before any AsyncFetchurlTask loads, and
        /// ToolUserRemberInit must fill TempVar.UserTR before update reads it.
        /// </summary>
        public void init()
        {
            Obvario.Main.init();
            WebClass.ReadUrl();
            AsyncTaskManager.Instance().InitFromMainHandle(
                MaxThreadNumber,
                NotifyMsgID,
                UForm.Handle,
                WebClass.getBaseUrl());
            TempVar.MallNew.oldGoodsRemberInit();
            ToolUserRemberInit();
            // Leaves 346 pixels for the right pane. For example, a container 1200 wide gets a
            // splitter distance of 854.
            UForm.splitContainer2.SplitterDistance = UForm.splitContainer2.Size.Width - 346;
            LogClass.Init();
            MakeClass.Init();
            CompressClass.Init();
            // The hotkeys are registered on the form handle. FMessage unregisters them when
            // another window is in front, and CloseMainForm unregisters them on exit.
            HotKeyClass.RHotKey(UForm.Handle);
            
            if (OpenPath != null)
            {
                // Closes any open project first, loads the file through the modal progress dialog,
                // then initialises the project only if loading set TempVar.Pdata.
                if (TempVar.Pdata != null) ProjectClass.projectClose();
                new SaveProBar(false) { isInite = true, openFile = OpenPath, StartPosition = FormStartPosition.CenterScreen }.ShowDialog();
                if (TempVar.Pdata != null) ProjectClass.projectInit();
            }
            else
            {
                ProjectClass.setText(true);
            }
            
            judgeSystemFont();
            
            //检查更新
            update();
            // Fetches the endpoint configuration as JSON; aft_eventSuccess applies it.
            AsyncFetchurlTask aft = new AsyncFetchurlTask();
            aft.eventSuccess += aft_eventSuccess;
            aft.load(WebClass.getBaseUrl()+"o_load_url.php", false, false);
        }

        /// <summary>
        /// Each key is optional, and a missing key leaves the current static value as it is.
        /// </summary>
        private void aft_eventSuccess(TaskEvent t)
        {
            TaskEventFetchurl tef = (TaskEventFetchurl)t;
            Hashtable FormData = WebClass.jsonToHash(tef.content);
            if (FormData["orange_goods_url"] != null)
            {
                MiniOSS.URL = FormData["orange_goods_url"].ToString();
            }

            // The server sends only the host, so the scheme is added here.
            if (FormData["cloud_url"] != null)
                WebClass.CLOUD_BASE_URL = "http://" + FormData["cloud_url"].ToString();

            // Strips brackets, braces, quotes and line breaks, then splits on commas. For example,
            // ["a","b"] becomes " a , b " after replacement, then "a , b" after Trim, which splits
            // into "a " and " b", and the loop trims those to "a" and "b".
            if (FormData["oss_url"] != null)
            {
                String qq = FormData["oss_url"].ToString().Replace('{', ' ');
                qq = qq.Replace('}', ' ');
                qq = qq.Replace('[', ' ');
                qq = qq.Replace(']', ' ');
                qq = qq.Replace("\n",string.Empty).Replace("\r",string.Empty);
                qq = qq.Replace('"', ' ');
                MiniOSS.OSS_LIST = new List<string>(qq.Trim().Split(','));
                for(int i=0;i<MiniOSS.OSS_LIST.Count;i++)
                {
                    MiniOSS.OSS_LIST[i] = MiniOSS.OSS_LIST[i].TrimStart().TrimEnd();
                }
                // NOW_OSS picks which list entry becomes the active host. If that entry is null, a
                // fixed default host is used.
                if (MiniOSS.OSS_LIST[MiniOSS.NOW_OSS] != null)
                {
                    MiniOSS.OSS_HOST = MiniOSS.OSS_LIST[MiniOSS.NOW_OSS];
                }
                else
                {
                    MiniOSS.OSS_HOST = "oss.aliyuncs.com";
                }
            }
        }

        /// <summary>
        /// mast forces the check even when the user turned off auto update. Nothing happens until
        /// user settings are loaded, and the modal Wait dialog does the actual checking.
        /// </summary>
        public static void update(bool mast = false)
        {
            if (TempVar.UserTR == null || (!mast && !TempVar.UserTR.AutoUpdate))return;//关闭了自动检查更新
            new Wait(mast){Owner = TempVar.MainForm}.ShowDialog();
        }

        /// <summary>
        /// Runs only when GetVersionShow reports a pending update notice. It shows the stored
        /// change message once, moves extension files out of the startup folder into their RTP
        /// subfolders, and unpacks the mall resource. Any exception ends the work silently, so
        /// files already moved stay moved.
        /// </summary>
        public void ShowVersion()
        {
            if (GetVersionShow())
            {
                RegistryUser ru = new RegistryUser();
                // Both registry values must exist, and the message must be non-empty, before
                // anything is shown or moved.
                if (ru.readREG("ORGVersionMsg") == null || ru.readREG("ORGVersion") == null) return;
                string Msg = ru.readREG("ORGVersionMsg").ToString();
                if (Msg == null || Msg == "") return;
                // Stores the current version before showing the notice, so later calls to
                // GetVersionShow compare against this version.
                ru.writeREG("ORGVersion", ProjectClass.ToolVersion);
                MessageBox.Show("已成功自动更新为" + ProjectClass.ToolVersion + "\n此版本更新内容为：\n" + Msg, "自动更新完成", MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    String[] strFiles = Directory.GetFiles(Application.StartupPath);
                    if (strFiles != null)
                    {
                        List<String> l1 = new List<string>();
                        List<String> l2 = new List<string>();
                        List<String> l3 = new List<string>();
                        String ding = "";
                        // Sorts the startup files: .ouiex files go to l1 or l2 depending on a
                        // fragment in the name, .oui files go to l3, and one named image goes to
                        // ding.
                        foreach (String sF in strFiles)
                        {
                            if (FileClass.getEndFile(sF) == "ouiex" && FileClass.getFileName(sF).IndexOf("好感") != -1)
                            {
                                l1.Add(sF);
                            }
                            if (FileClass.getEndFile(sF) == "ouiex" && FileClass.getFileName(sF).IndexOf("属性") != -1)
                            {
                                l2.Add(sF);
                            }
                            if (FileClass.getEndFile(sF) == "oui")
                            {
                                l3.Add(sF);
                            }
                            if (FileClass.getFileName(sF) == "气泡式默认图片.png")
                            {
                                ding = sF;
                            }
                        }
                        String sc = Application.StartupPath + @"\RTP\UIEX\";
                        FileClass.BulidDir(sc);
                        for (int i = 0; i < l1.Count; i++)
                        {
                            // Deletes the target first because File.Move throws when the
                            // destination file already exists.
                            FileClass.DelFile(sc + FileClass.getFileName(l1[i]));
                            File.Move(l1[i], sc + FileClass.getFileName(l1[i]));
                        }
                        sc = Application.StartupPath + @"\RTP\UIEX\AttributesPage\";
                        FileClass.BulidDir(sc);
                        for (int i = 0; i < l2.Count; i++)
                        {
                            FileClass.DelFile(sc + FileClass.getFileName(l2[i]));
                            File.Move(l2[i], sc + FileClass.getFileName(l2[i]));
                        }
                        sc = Application.StartupPath + @"\RTP\UI\";
                        FileClass.BulidDir(sc);
                        for (int i = 0; i < l3.Count; i++)
                        {
                            FileClass.DelFile(sc + FileClass.getFileName(l3[i]));
                            File.Move(l3[i], sc + FileClass.getFileName(l3[i]));
                        }
                        // ding is set only when the named image was found in the scan; otherwise
                        // this existence check skips the move.
                        if (File.Exists(ding))
                        {
                            sc = Application.StartupPath + @"\RTP\UI\";
                            FileClass.BulidDir(sc);
                            FileClass.DelFile(sc + FileClass.getFileName(ding));
                            File.Move(ding, sc + FileClass.getFileName(ding));
                        }
                    }
                    MakeMall();
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// The mall resource has this layout: a 4-byte header length N in machine byte order, N
        /// header bytes parsed by OUPItem, then the file bodies back to back in FileItems order.
        /// With N = 100 and files of 10 and 20 bytes, the bodies sit at 104–113 and 114–133. Errors
        /// are swallowed.
        /// </summary>
        void MakeMall()
        {
            try
            {
                byte[] bMall = Properties.Resources.mall;
                byte[] lengthBytes = new byte[4];
                Array.Copy(bMall, 0, lengthBytes, 0, lengthBytes.Length);
                int headerLength = BitConverter.ToInt32(lengthBytes, 0);
                byte[] headerBytes = new byte[headerLength];
                Array.Copy(bMall, 4, headerBytes, 0, headerBytes.Length);
                OUPItem op = new OUPItem(new ReadData(headerBytes));
                // now is the offset of the first file body, which is 4 + N. bodyBytes holds the same
                // tail bytes, but the loop below reads the bodies straight out of bMall.
                int now = lengthBytes.Length + headerBytes.Length;
                byte[] bodyBytes = new byte[bMall.Length - now];
                Array.Copy(bMall, now, bodyBytes, 0, bodyBytes.Length);
                //读取文件哦
                String sc = Application.StartupPath + @"\Mall\";
                FileClass.BulidDir(sc);
                int start = now;
                foreach (UIInput.FileItem fi in op.FileItems)
                {
                    //取文件
                    long length = fi.length;
                    byte[] FileEx = new byte[length];
                    Array.Copy(bMall, start, FileEx, 0, FileEx.Length);
                    // Moves the read position past this body. The header order must match the body
                    // order, or every later file gets the wrong bytes.
                    start += FileEx.Length;
                    FileClass.ByteToFile(sc + FileClass.getFileName(fi.name), FileEx);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// On first run it seeds the registry: ORGVersion gets the current version and ORGUpdate
        /// gets "0". It returns true only when VersionCompare(current, stored) is true and
        /// ORGUpdate is "1", so freshly written defaults give false.
        /// </summary>
        public bool GetVersionShow()
        {
            RegistryUser ru = new RegistryUser();
            if (ru.readREG("ORGVersion") == null)
            {
                ru.writeREG("ORGVersion", ProjectClass.ToolVersion);
            }
            if (ru.readREG("ORGUpdate") == null)
            {
                ru.writeREG("ORGUpdate", "0");
            }
            string v = ru.readREG("ORGVersion").ToString();
            string u = ru.readREG("ORGUpdate").ToString();
            if ((WebClass.VersionCompare(ProjectClass.ToolVersion, v))&& u == "1")
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Shows or hides the main panel and enables or disables the menu and tool bars together.
        /// ImageClass.Init runs only when the form is activated.
        /// </summary>
        public void activeForm(bool b)
        {
            UForm.MainPanel.Visible = b;
            UForm.mainMenuBar1.active(b);
            UForm.mainToolsBar1.active(b);
            if (b) ImageClass.Init();
        }
        
        public void showSignIn()
        {
            // Skips opening the dialog while a sign-in is already in progress.
            if (TempVar.IsSigIning) return;
            new SignInWin(false) { Owner = UForm }.ShowDialog();
        }
        
        public void OrangeGirlInit()
        {
            try
            {
                // Kills every running OranGirl process before starting a new one, so only one
                // instance stays attached.
                Process[] ps = Process.GetProcessesByName("OranGirl");
                foreach (Process item in ps)
                {
                    item.Kill();
                }
                // Points the working directory at the startup folder so the relative executable
                // name is looked up there.
                Environment.CurrentDirectory = Application.StartupPath;
                Process p_up = new Process();
                p_up.StartInfo.FileName = "OranGirl.exe";
                // Passes the main form's right edge, bottom edge and window handle as three
                // arguments separated by spaces.
                p_up.StartInfo.Arguments = TempVar.MainForm.Right+" "+ TempVar.MainForm.Bottom+" "+ TempVar.MainForm.Handle;
                p_up.Start();
            }
            catch
            {
                MessageBoxEx MsgBox = new MessageBoxEx("提示", "[引导模块_BATE1]加载失败", "您的window使用权限较低或遭到\n防火墙拦截，建议使用管理员身\n份打开,或添加信任程序。", 3, 0);
                MsgBox.ShowDialog();
            }
        }

        public void OpenUserWin()
        {
            try
            {
            }
            catch
            {
                MessageBoxEx MsgBox = new MessageBoxEx("提示", "[引导模块_BATE2]加载失败", "您的window使用权限较低或遭到\n防火墙拦截，建议使用管理员身\n份打开,或添加信任程序。", 3, 0);
                MsgBox.ShowDialog();
            }
        }

        public void updateVersion()
        {
            // Does nothing until the update download is flagged as finished.
            if (!TempVar.DownUpdateFileEnd) return;
            Environment.CurrentDirectory = Application.StartupPath;
            Process p_up = new Process();
            p_up.StartInfo.FileName = "Update2.exe";
            p_up.StartInfo.Arguments = TempVar.updateVersions;
            MessageBox.Show(TempVar.updateVersions);
            p_up.Start();
        }

        private delegate void flash();
        /// <summary>
        /// When called from a worker thread, it re-invokes itself on the UI thread through Invoke,
        /// so h is always read on the thread that owns the form.
        /// </summary>
        public void getHandle()
        {
            if (UForm.InvokeRequired)
            {
                flash f = getHandle;
                UForm.Invoke(f);//要使用UI元素
            }
            else
            {
                h = UForm.Handle;
            }
        }

        /*载入个人  win 设置*/

        public void ToolUserRemberInit()
        {
            // Reads the settings from Tool.000 in the cache save path. A missing file, a load
            // exception, or an object of another type (which as turns into null) all fall back to
            // fresh default settings.
            string p = TempVar.Cache.getSavePath() + "\\Tool.000";
            if (File.Exists(p))
            {
                try
                {
                    TempVar.UserTR = ProjectClass.loadEntity(p) as UseToolRember;
                }
                catch
                {
                    TempVar.UserTR = new UseToolRember();
                }
                if (TempVar.UserTR == null) TempVar.UserTR = new UseToolRember();
            }
            else
            {
                TempVar.UserTR = new UseToolRember();
            }
        }

        /// <summary>
        /// Saves settings and pack data first, then kills the helper processes, stops background
        /// sessions, unregisters hotkeys and ends the process. Environment.Exit(0) ends it even if
        /// other threads are still running. An exception in any step skips all the steps after it.
        /// </summary>
        public void CloseMainForm()
        {
            try
            {
                string p=TempVar.Cache.getSavePath()+"\\Tool.000";
                ProjectClass.saveEntity(p, TempVar.UserTR, false);
                saveAndroidIosPack();
                Process[] ps = Process.GetProcessesByName("OranGirl");
                foreach (Process item in ps)
                {
                    item.Kill();
                }
                Process[] ps2 = Process.GetProcessesByName("Achievement");
                foreach (Process item in ps2)
                {
                    item.Kill();
                }
                if (TempVar.att_session != null)
                {
                    TempVar.att_session.stop();
                    TempVar.att_session = null;
                }
                if (TempVar.att_scanusedfile != null)
                {
                    TempVar.att_scanusedfile.stop();
                    TempVar.att_scanusedfile = null;
                }
                HotKeyClass.UHotKey(UForm.Handle);
                Application.DoEvents();
                Application.ExitThread();
                Application.Exit();
                Environment.Exit(0);
            }
            catch
            {
            }
        }

        void saveAndroidIosPack()
        {
            // Without an open project there is nowhere to save, so it returns. Each platform
            // entity is written only if it exists, and its folder is created first.
            if (TempVar.Pdata == null) return;
            string p = TempVar.Pdata.Project_path + "\\Pack\\P_Android\\android.0000";
            if (TempVar.android != null)
            {
                FileClass.BulidDir(FileClass.getFilePath(p));
                ProjectClass.saveEntity(p, TempVar.android, false);
            }
            p = TempVar.Pdata.Project_path + "\\Pack\\P_IOS\\ios.0000";
            if (TempVar.ios != null)
            {
                FileClass.BulidDir(FileClass.getFilePath(p));
                ProjectClass.saveEntity(p, TempVar.ios, false);
            }
        }
        
        /// <summary>
        /// Positions the guide before adding it, so it appears centred in the content panel.
        /// </summary>
        public void addToolGuide()
        {
            toolGuide1 = new ToolGuide();
            setTGLocation();
            UForm.toolStripContainer1.ContentPanel.Controls.Add(toolGuide1);
        }
        
        private void setTGLocation()
        {
            if (toolGuide1 == null) return;
            // Centres the guide in the panel. For example, a panel 800 wide with a guide 300 wide
            // gives x = 250.
            int x = (UForm.toolStripContainer1.ContentPanel.Width - toolGuide1.Width) / 2;
            int y = (UForm.toolStripContainer1.ContentPanel.Height - toolGuide1.Height) / 2;
            toolGuide1.Location = new Point(x, y);
        }

        public void getAd()
        {
            AsyncFetchurlTask aft = new AsyncFetchurlTask();
            // The ad configuration is handled by ad_pic_eventSuccess.
            aft.eventSuccess += new TaskEventHandler(ad_pic_eventSuccess);
            aft.load(WebClass.GetADString(), false, false);
        }

        /// <summary>
        /// An AdVersion of 0 forces the ad to show. A new server version is recorded and its image
        /// downloaded. With the same version, an ad still flagged to show is taken from the cache
        /// by its MD5 name, and downloaded again if the cache has no copy.
        /// </summary>
        private void ad_pic_eventSuccess(TaskEvent t)
        {
            TaskEventFetchurl tef = (TaskEventFetchurl)t;
            Hashtable FormData = WebClass.jsonToHash(tef.content);
            // If isShow is missing or "0", the method returns and no ad is shown.
            if (FormData["isShow"] == null || FormData["isShow"].ToString() == "0")return;//版本过低没法从服务器获取
            if (FormData["picUrl"] != null && FormData["picPath"] != null)
            {
                int v = 0;
                if (FormData["version"] != null)
                {
                    v = Convert.ToInt32(FormData["version"].ToString());
                }
                string picPath = FormData["picPath"].ToString();
                string picUrl = FormData["picUrl"].ToString();
                if (TempVar.UserTR.AdVersion == 0)TempVar.UserTR.IsShowAd = true;
                if (v != TempVar.UserTR.AdVersion)
                {
                    TempVar.UserTR.AdVersion = v;
                    TempVar.UserTR.IsShowAd = true;
                    loadAd(picPath, picUrl);
                }
                else if (TempVar.UserTR.IsShowAd)
                {
                    byte[] b = FileClass.FileToByte(ThreadMode.ResCache.getSavePath() + TempVar.UserTR.AdImageMd5);
                    if (b == null)
                    {
                        loadAd(picPath, picUrl);
                    }
                    else
                    {
                        OrangeAD adf = new OrangeAD(picUrl,ImageClass.BytesToBitmap(b));
                        adf.ShowDialog();
                    }
                }
            }
        }

        /// <summary>
        /// The Tag carries the ad link to the success handler. A true second argument gives raw
        /// bytes, which is why the handler casts to TaskEventFetchurlRaw.
        /// </summary>
        private void loadAd(string picPath,string url)
        {
            AsyncFetchurlTask aft = new AsyncFetchurlTask();
            aft.eventSuccess += new TaskEventHandler(aft_adPic_eventSuccess);
            aft.Tag = url;
            aft.load(picPath, true, false);
        }

        private void aft_adPic_eventSuccess(TaskEvent t)
        {
            TaskEventFetchurlRaw tef = (TaskEventFetchurlRaw)t;
            Image adImage = ImageClass.BytesToBitmap(tef.content);
            // The image is cached under its MD5 hash, so a later start with the same ad version
            // can show it without downloading.
            TempVar.UserTR.AdImageMd5 = FileClass.GetMD5HashFromByte(tef.content);
            ThreadMode.ResCache.Add_Image(TempVar.UserTR.AdImageMd5, tef.content);
            string url = tef.Task.Tag.ToString();
            OrangeAD adw = new OrangeAD(url,adImage);
            adw.ShowDialog();
        }

        /// <summary>
        /// Every path ends in showSignIn. If the server doesn't enable a picture or a fetch fails,
        /// TempVar.loginPic is set to "0" with no image.
        /// </summary>
        public void getLoginPic()
        {
            AsyncFetchurlTask aft = new AsyncFetchurlTask();
            aft.eventSuccess += new TaskEventHandler(login_pic_eventSuccess);
            aft.eventError += new TaskEventHandler(login_pic_eventError);
            aft.load(WebClass.GetSignPicString(), false, false);
        }

        private void login_pic_eventSuccess(TaskEvent t)
        {
            TaskEventFetchurl tef = (TaskEventFetchurl)t;
            Hashtable FormData = WebClass.jsonToHash(tef.content);
            if (FormData["isShow"] != null && FormData["isShow"].ToString() == "1")
            {
                AsyncFetchurlTask aft = new AsyncFetchurlTask();
                aft.eventError += new TaskEventHandler(login_pic_eventError);
                aft.eventSuccess += new TaskEventHandler(aft_getPic_eventSuccess);
                aft.load(FormData["picPath"].ToString(), true, false);
            }
            else login_pic_eventError(null);
        }

        private void aft_getPic_eventSuccess(TaskEvent t)
        {
            TaskEventFetchurlRaw tef = (TaskEventFetchurlRaw)t;
            TempVar.loginPic = new itemEx("1", ImageClass.BytesToBitmap(tef.content));
            showSignIn();
        }

        private void login_pic_eventError(TaskEvent t)
        {
            TempVar.loginPic = new itemEx("0", null);
            showSignIn();
        }

        /// <summary>
        /// Returns false only when the user declines to close; every other message returns true.
        /// 0x401 and 0x501 carry helper window handles in LParam, 0x505 carries a guide step in
        /// WParam, and 0x506 asks to switch the guide on or off.
        /// </summary>
        public bool FMessage(ref Message m)
        {
            if (m.Msg == NotifyMsgID)
            {
                AsyncTaskManager.Instance().DispatchAll();
            }
            if (m.Msg == 0x401)
            {
                OrangeGirlClass.Init((uint)(int)m.LParam);
                OrangeGirlClass.IsVisible(TempVar.UserTR.OpenGirl);
                OrangeGirlClass.setStep(0);
            }
            if (m.Msg == 0x501)
            {
                UserClass.Handle=(uint)(int)m.LParam;
                UserClass.PostMsg();
            }
            if (m.Msg == 0x504+1)
            {//更新step
                OrangeGirlClass.setStep((int)m.WParam);
            }
            if (m.Msg == 0x504 + 2)
            {//手动关闭或打开
                // An LParam of 1 is ignored while the guide is off. Otherwise openGuide runs when
                // the WParam request differs from the stored state; for example, WParam 1 with
                // OpenGirl false calls openGuide.
                if ((int)m.LParam==1 && !TempVar.UserTR.OpenGirl) return true;
                if (((int)m.WParam == 1 && !TempVar.UserTR.OpenGirl) || ((int)m.WParam == 0 && TempVar.UserTR.OpenGirl))
                {
                    Menu_F.openGuide();
                }
            }
            
            // 0x0312 is WM_HOTKEY. It is acted on only while this form is in front; otherwise the
            // hotkeys are unregistered.
            if (m.Msg == 0x0312)
            {
                //检测活动窗口
                if (UForm.Handle == GetForegroundWindow())
                {
                    HotKeyClass.HotCallOut(m);
                }
                else
                {
                    HotKeyClass.UHotKey(UForm.Handle);
                }
            }
            if (m.Msg == WM_CLOSE)
            {
                // After the user confirms, it sends WM_DESTROY and records the accumulated usage
                // time in the achievement counter.
                if (ProjectClass.showQuestion())
                {
                    SendMessage((int)UForm.Handle, WM_DESTROY, (int)m.WParam, (int)m.LParam);
                    UserClass.AddAchievementValue(UserClass.a成就变量.lj累计时间);
                    return true;
                }
                else return false;
            }
            return true;
        }
        
        /// <summary>
        /// Re-centres the guide and, once a helper window handle is known, posts the form's new
        /// left and top to it.
        /// </summary>
        public void sizeChange()
        {
            setTGLocation();
            if(UserClass.Handle!=0)
                PostMessage(UserClass.Handle , 0x507,UForm.Left,UForm.Top);
        }
        
        public void HideAm()
        {
            // Saves a point at the form's right edge, 55 pixels below its top, for ShowAm. Posting
            // -2000,-2000 moves the helper window off screen.
            RmAmP = new Point(UForm.Left + UForm.Width, UForm.Top + 55);
            PostMessage(UserClass.Handle, 0x508,-2000,-2000);
        }
        
        public void ShowAm()
        {
            PostMessage(UserClass.Handle, 0x509, RmAmP.X, RmAmP.Y);
        }
        
        public void locationChange()
        {

        }
        
        /// <summary>
        /// Set to true when Ctrl, Shift or Alt is pressed; while it is true, F1 opens no help page.
        /// </summary>
        public bool other=false;
        
        public void openHelpText(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.ControlKey||e.KeyCode==Keys.ShiftKey||e.KeyCode==Keys.Alt) other = true;
            if (e.KeyCode == Keys.F1 && !other)
            {
                string path = "ORG.html";
                // The first panel found holding focus picks the page. The two event panels choose
                // the Hard or Easy page from the project mode, so they need TempVar.Pdata to be
                // set.
                if (UForm.storyTree.treeView1.ContainsFocus) path = "StroyTree.html";
                else if (UForm.resourcesPlane.ContainsFocus) path = "MaterialList.html";
                else if (UForm.eventSetPanel.ContainsFocus) path = TempVar.Pdata.HardMode ? @"Event\Hard.html" : @"Event\Easy.html";
                else if (UForm.eventPanel.ContainsFocus) path = TempVar.Pdata.HardMode ? @"EventList\Hard.html" : @"EventList\Easy.html";
                Menu_F.showHelpText(path);
            }
        }
        
        /// <summary>
        /// Adds one line for every system font size above 12, so the same line can appear several
        /// times. It adds a scaling line when the DPI is above 96, the default 100% scale, and
        /// shows the dialog only if at least one line was added.
        /// </summary>
        public void judgeSystemFont()
        {
            bool judge = false;//判断是否超级异常
            string info = "您的电脑可能存在以下问题：\n";
            foreach (var item in PcClass.GetAllSystemFontSize())
            {
                float v=item;
                if (v > 12)
                {
                    info += "【字体大小非默认数值】\n";
                    judge = true;
                }
            }
            if (PcClass.GetSystemDPI() > 96)
            {
                info += "【缩放数值非默认数值】\n";
                judge = true;
            }
            info += "可能会影响部分功能显示的说\n";
            info += "请重新设置一下吧。\n";
            if (judge)
            {
                new SetSystemFontDialog() { info = { Text = info } }.ShowDialog();
            }
        }
    }
}
