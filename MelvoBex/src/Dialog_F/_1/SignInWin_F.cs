/*
 * Runs the sign-in dialog for the main form. It restores a saved profile and sends the login
 * request without blocking the UI. On success it fetches the avatar, saves the profile, starts
 * timers that renew the session and measure cloud usage, and downloads the cloud file list page by
 * page. Control passes from init to SignIn, then aft_login_eventSuccess, then the face-fetch
 * handlers, then onLoginSuccess; every failure path ends in onLoginFailed, which shows the window
 * again. Almost all state is shared through TempVar (uInfo, IsSigIning, the timers, the file
 * manager), so the order of these steps matters. The class also handles grey placeholder text in
 * the input boxes and loads a captcha image on a worker thread once the server asks for one.
 */
using MelvoBex.Dialog._1;
using MelvoBex.Root;
using MelvoBex.Properties;
using CommunicationLibrary.SocketCommunication;
using DataStructure;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Text;
using RENVALOR.AsyncTask;
using RENVALOR.AsyncTaskEvent;
namespace MelvoBex.Dialog_F._1
{
    /// <summary>
    /// Holds no controls of its own; it reads and writes the controls of the SignInWin given to the
    /// constructor, so that window must exist before init or any other member is called.
    /// </summary>
    public class SignInWin_F
    {
        private SignInWin main;
        /// <summary>
        /// True when the dialog is opened from a session that is already signed in: init then shows
        /// the relogin layout, SignIn may skip the request, auto sign-in is blocked and OffLine
        /// logs a sign-out instead of offline use.
        /// </summary>
        public bool noInit;
        /// <summary>
        /// Captcha loader thread; getVimage replaces it on every call.
        /// </summary>
        private Thread thread;
        /// <summary>
        /// Captcha session id set by getVerificationImage and sent with the typed code by SignIn
        /// while isEnterCode is true.
        /// </summary>
        private string sid;

        /// <summary>
        /// Kept so that the cancel branch of SignIn can detach its handlers from the pending
        /// request.
        /// </summary>
        private AsyncFetchurlTask aft_login = null;
        private AsyncFetchurlTask aft_fetchface = null;
        /// <summary>
        /// Page-download tasks started for the cloud file list; a retry swaps the failed task for
        /// its replacement so ClearNetDiskAndTask stops the live one.
        /// </summary>
        private List<AsyncFetchurlTask> Listaft_DownNetFiles = new List<AsyncFetchurlTask>();
        /// <summary>
        /// X offset of the loading strip image; it starts at -60 so the image begins just off the
        /// left edge.
        /// </summary>
        private int load_x = -60;
        /// <summary>
        /// Auto sign-in attempts made by this instance; init tries automatically only while it is
        /// below 3, and onLoginFailed keeps quiet about failures until it reaches 3 unless the user
        /// clicked or auto sign-in is unchecked.
        /// </summary>
        private int count = 0;
        /// <summary>
        /// Set by error code 210 and never reset here; after that ShowWin shows the captcha row and
        /// SignIn sends verify and sid.
        /// </summary>
        private bool isEnterCode = false;
        /// <summary>
        /// When true, onLoginFailed shows its message even during an automatic attempt, then clears
        /// the flag.
        /// </summary>
        public bool isClickSignIn = false;
        /// <summary>
        /// Caption of button1 saved before CvUser(false) replaces it, so CvUser(true) can put it
        /// back.
        /// </summary>
        private string buttonName = "";
        /// <summary>
        /// Set in onLoginSuccess before the window closes and cleared by OffLine; the catch in
        /// onLoginSuccess reads it to tell a late error apart from a failed login.
        /// </summary>
        public bool IsSignInOK = false;
        /// <summary>
        /// Placeholder texts written in grey by the Leave*Box methods; the Enter*Box methods
        /// compare against them, so input equal to a placeholder is treated as empty.
        /// </summary>
        private string user_def = "你的 CALRANOR 用户名";
        private string password_def = "请输入密码";
        private string code_def = "请输入验证码";
        /// <summary>
        /// Only stores its arguments; no control is touched until init runs.
        /// </summary>
        public SignInWin_F(SignInWin sw, bool init)
        {
            main = sw;
            noInit = init;
        }
        /// <summary>
        /// Field initialisers run before the constructor body, so this path is ready in every
        /// method; it ends in a backslash, so file names are appended directly.
        /// </summary>
        private string userDataPath = TempVar.Cache.getSavePath() + "UserData\\";
        /// <summary>
        /// Prepares the dialog in one of two modes: relogin, filled from the in-memory user, or
        /// first open, filled from the saved profile, which may also sign in automatically.
        /// </summary>
        public void init()
        {
            // The profile and face.jpg are later written into this folder, so it must exist first.
            if (!Directory.Exists(userDataPath)) { FileClass.BulidDir(userDataPath); }
            // The Tag is used as the background image only when the marker's Name is "1"; the Tag
            // is cast to Image.
            if (TempVar.loginPic.Name == "1")
            {
                main.BackgroundImage = (Image)TempVar.loginPic.Tag;
            }
            // Relogin layout: Enter presses the relogin button, there is no Escape button, and
            // every field is filled from the current TempVar.uInfo.
            if (noInit && TempVar.uInfo != null)
            {
                main.button1.Text = "重新登录";
                main.button2.Text = "注销";
                main.AcceptButton = main.button1;
                main.CancelButton = null;
                main.tbPassword.PasswordChar = '●';
                this.main.tbUserName.Text = TempVar.uInfo.UserName;
                this.main.tbPassword.Text = TempVar.uInfo.PassWord;
                this.main.pictureBox1.Image = ImageClass.loadImage(TempVar.uInfo.Face);
                this.main.remberPsd.Checked = TempVar.uInfo.RemberPassword;
                this.main.AutoSignTo.Checked = TempVar.uInfo.AutoSignIn;
                main.tbUserName.Focus();
            }
            else
            {
                // The saved profile is read only if its file exists. If the loaded profile is null
                // or has no SessionId, nothing is filled in, but TempVar.uInfo keeps whatever
                // loadUser returned.
                if (File.Exists(userDataPath + "pelraZo.usr"))
                {
                    TempVar.uInfo = this.loadUser();
                    if (TempVar.uInfo != null && TempVar.uInfo.SessionId != null)
                    {
                        this.main.tbUserName.Text = TempVar.uInfo.UserName;
                        this.main.pictureBox1.Image = ImageClass.loadImage(TempVar.uInfo.Face);
                        // Uses the application icon when loadImage gives no image for the saved
                        // face path.
                        if (this.main.pictureBox1.Image == null) this.main.pictureBox1.Image = Resources.MainIco;

                        // Only profiles saved with "remember password" are restored; any other
                        // profile is dropped from memory, so the app starts signed out.
                        if (TempVar.uInfo.RemberPassword)
                        {
                            // The saved session is discarded, so a new login request is always
                            // needed to get a fresh SessionId.
                            TempVar.uInfo.SessionId = null;
                            this.main.AutoSignTo.Checked = TempVar.uInfo.AutoSignIn;
                            this.main.remberPsd.Checked = TempVar.uInfo.RemberPassword;
                            if (TempVar.uInfo.RemberPassword)
                            {
                                this.main.tbPassword.Text = TempVar.uInfo.PassWord;
                            }
                            // Auto sign-in runs only on a first open (not noInit) with the saved
                            // auto flag set and fewer than 3 tries. SignIn sends the request and
                            // the window is closed at once; if the login fails, onLoginFailed
                            // reopens it through ShowWin.
                            if (TempVar.uInfo != null && TempVar.uInfo.AutoSignIn && !noInit && count < 3)
                            {
                                count++;
                                SignIn();
                                main.Close();
                            }
                            else
                            {
                                // Without auto sign-in the user is forgotten in memory, while the
                                // restored name, password and check boxes stay in the fields.
                                TempVar.uInfo.SessionId = null;
                                TempVar.uInfo = null;
                            }
                            this.main.tbPassword.UseSystemPasswordChar = true;
                            main.tbUserName.Focus();
                        }
                        else
                        {
                            TempVar.uInfo = null;
                        }
                    }
                }
                // Any box that is still empty gets its grey placeholder.
                if (main.tbUserName.Text == "")
                {
                    LeaveUserBox();
                }
                if (main.tbPassword.Text == "")
                {
                    LeavePasswordBox();
                }
            }
        }
        /// <summary>
        /// Switches to offline use or signs out. It drops the user, lets the file manager react,
        /// stops session renewal, clears the cloud list and running page downloads, refreshes the
        /// side panel and closes the dialog.
        /// </summary>
        public void OffLine()
        {
            TempVar.uInfo = null;
            TempVar.Files.OnOffLine();
            // The logged action text depends on noInit: signing out an existing session versus
            // choosing offline use.
            LogClass.AddLog(LogClass.操作类型.鼠标单击, main.button2.Text, noInit ? "注销用户" : "离线使用了");
            //用户登录取消创建任务
            if (TempVar.att_session != null) { TempVar.att_session.stop(); TempVar.att_session = null; }
            //断开用户时，清空用户当前任务、清空云端文件列表
            ClearNetDiskAndTask();
            IsSignInOK = false;
            //创建任务或离线使用，皆更新离线任务面板
            TempVar.MainForm.userPanel.function.update(true);
            main.Close();
        }
        /// <summary>
        /// Handles the main button in three cases: reopened with the credentials unchanged, a
        /// request already pending (cancel), or a new login request.
        /// </summary>
        public void SignIn()
        {
            // If the dialog was reopened while signed in and the name and password match the
            // current session, only the check-box choices are saved; no request is sent.
            if (noInit && TempVar.uInfo != null && TempVar.uInfo.SessionId != null && main.tbUserName.Text == TempVar.uInfo.UserName && main.tbPassword.Text == TempVar.uInfo.PassWord)
            {
                TempVar.uInfo.AutoSignIn = main.AutoSignTo.Checked;
                TempVar.uInfo.RemberPassword = main.remberPsd.Checked;
                this.saveUser();
                main.Close();
            }
            else if (main.button1.Text == "取消")
            {//断开任务，标记计时任务停止，并停止
                // button1 shows this caption only while CvUser(false) is in effect, that is, while
                // a request is pending. Detaching both handlers means a late reply is ignored; the
                // UI is then unlocked.
                aft_login.eventError -= aft_login_eventError;
                aft_login.eventSuccess -= aft_login_eventSuccess;

                this.main.timer1.Stop();
                this.main.loadBar.Visible = false;
                CvUser(true);
            }
            else
            {
                // A relogin signs the current user out first, so the panel shows a signed-out
                // state while the request runs.
                if (noInit)
                {
                    TempVar.uInfo = null;
                    TempVar.MainForm.userPanel.function.update(true);
                }
                // A global guard against two logins at once: a second attempt shows a notice and
                // closes this dialog without sending anything.
                if (TempVar.IsSigIning)
                {
                    MessageBoxEx msgbox = new MessageBoxEx("请稍后", "已经在在登录啦", "已经在登录了哦，请稍等一下就好。", 0, 0, false, "", "取消", "确定");
                    msgbox.ShowDialog();
                    main.Close();
                    return;
                }
                // Cleared again by onLoginSuccess, onLoginFailed and the missing-ret branch of
                // aft_login_eventSuccess.
                TempVar.IsSigIning = true;
                TempVar.MainForm.userPanel.function.updatePanle();//登陆沟通GUI
                this.main.timer1.Start();
                this.main.loadBar.Visible = true;
                // Must be read before CvUser(false) replaces the caption with the cancel text.
                buttonName = this.main.button1.Text;

                //实名登录必须10.29开始(不审核也开，审核就跳转至完善信息界面，同样需要进行实名登录)
                CvUser(false);
                // Element 0 is passed to GetPutAction to build the request body; element 1 is the
                // address that load posts that body to.
                object[] urlParam = WebClass.GetPutUrl("/interapi/sso/v2/user/real_name_system_login?");
                string url = urlParam[0].ToString();
                string ip = urlParam[1].ToString();
                Hashtable hashtable = new Hashtable();
                // Name and password are sent hex-encoded through StrToHex, together with the tool
                // version and a fixed source of "0".
                hashtable["username"] = WebClass.StrToHex(main.tbUserName.Text);
                hashtable["password"] = WebClass.StrToHex(main.tbPassword.Text);
                hashtable["cv"] = ProjectClass.ToolVersion;
                hashtable["source"] = "0";
                // 输入验证码
                if (isEnterCode)
                {
                    // Added only after the server has demanded a captcha (error 210): the typed
                    // code and the sid from getVerificationImage.
                    hashtable["verify"] = main.tbCode.Text;
                    hashtable["sid"] = this.sid;
                }
                string output = WebClass.GetPutAction(hashtable, url);
                this.aft_login = new AsyncFetchurlTask();
                this.aft_login.eventError += this.aft_login_eventError;//以上登陆事件异常
                this.aft_login.eventSuccess += this.aft_login_eventSuccess;//获取头像并绑定用户信息
                                                                           //post方式发送，通过登陆接口
                aft_login.load(ip, false, true, output);
                // The dialog is hidden rather than closed while the reply is pending; a failure
                // shows it again through ShowWin, a success closes it through CloseWin.
                main.Hide();
            }
        }
        /// <summary>
        /// A transport failure maps to code -2, which onLoginFailed reports as a network problem.
        /// </summary>
        private void aft_login_eventError(TaskEvent t)
        {
            this.onLoginFailed(-2, "");
        }
        /// <summary>
        /// Parses the login reply. A missing ret is treated as an unknown account: the raw reply is
        /// shown and the window reopens. ret 1 with data builds the user and requests the avatar.
        /// Any other reply passes the server code and msg to onLoginFailed. Any exception, such as
        /// a bad cast or a missing key, becomes code -1.
        /// </summary>
        private void aft_login_eventSuccess(TaskEvent t)
        {//获取头像
            try
            {
                TaskEventFetchurl aftEvent = (TaskEventFetchurl)t;
                Hashtable hashtable = WebClass.jsonToHash(aftEvent.content);
                // This branch repeats the UI reset of onLoginFailed but skips its auto sign-in
                // check, so the message always appears.
                if (hashtable["ret"] == null)
                {//如果账户不存在弹出窗口
                    this.main.timer1.Stop();
                    this.main.loadBar.Visible = false;
                    this.load_x = -60;
                    CvUser(true);
                    MessageBox.Show("  QAQ登录失败\n\n  " + aftEvent.content, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    TempVar.IsSigIning = false;
                    ShowWin();
                    return;
                }
                if (hashtable["ret"] != null && (int)WebClass.JPropertyToObj(hashtable["ret"], typeof(int)) == 1)
                {
                    if (hashtable["data"] != null)
                    {                  //登陆返回成功时根据返回值修改
                        string output = hashtable["data"].ToString();
                        Hashtable hashtable1 = WebClass.jsonToHash(output);
                        // Name and password are taken from the text boxes; uid and session_id come
                        // from the reply. The check-box flags and face path are filled in
                        // afterwards by onLoginSuccess and saveUser.
                        TempVar.uInfo = new UserInfo(this.main.tbUserName.Text, this.main.tbPassword.Text,
                            (int)WebClass.JPropertyToObj(hashtable1["uid"], typeof(int)),
                            (string)WebClass.JPropertyToObj(hashtable1["session_id"], typeof(string))
                            , null, false, false);
                        // The nickname falls back to the typed user name when nick_name is absent
                        // or empty.
                        TempVar.uInfo.NickName = hashtable1.ContainsKey("nick_name") && !string.IsNullOrEmpty(hashtable1["nick_name"].ToString())
                            ? hashtable1["nick_name"].ToString() : main.tbUserName.Text;
                        TempVar.uInfo.UserSignLv = (uint)WebClass.JPropertyToObj(hashtable1["sauthor"], typeof(uint)); ;
                        //权限问题和是否允许操作
                        UserClass.init(WebClass.HexToStr((string)WebClass.JPropertyToObj(hashtable1["extra"], typeof(string))).Replace("[", "").Replace("]", ""), (int)WebClass.JPropertyToObj(hashtable1["exp"], typeof(int)));

                        // The netdisk quota comes as a string and is parsed as UInt64; a
                        // non-numeric value throws and ends in the -1 branch.
                        TempVar.uInfo.CloudDiskMax = Convert.ToUInt64((string)WebClass.JPropertyToObj(hashtable1["netdisk"], typeof(string)));
                        // Clears the project count and list so nothing from an earlier user
                        // remains.
                        TempVar.projectCount = 0;
                        if (TempVar.ProjectList != null) TempVar.ProjectList.Clear();
                        this.aft_fetchface = new AsyncFetchurlTask();
                        this.aft_fetchface.eventError += this.aft_fetchface_eventError;
                        this.aft_fetchface.eventSuccess += this.aft_fetchface_eventSuccess;
                        // Login is not complete yet: both face handlers end in onLoginSuccess. The
                        // success event is read as TaskEventFetchurlRaw holding raw bytes.
                        this.aft_fetchface.load(getFaceURL(), true, false, "");
                    }
                    else
                    {//登陆返回不成功
                        //登陆不成功显示信息
                        this.onLoginFailed((int)WebClass.JPropertyToObj(hashtable["code"], typeof(int)), (string)WebClass.JPropertyToObj(hashtable["msg"], typeof(string)));
                    }
                }
                else
                {
                    //登陆不成功显示信息
                    this.onLoginFailed((int)WebClass.JPropertyToObj(hashtable["code"], typeof(int)), (string)WebClass.JPropertyToObj(hashtable["msg"], typeof(string)));
                }
            }
            catch
            {
                //登陆不成功显示信息
                this.onLoginFailed(-1, "登录出现异常，请联系客服~");
            }
        }

        /// <summary>
        /// 获取填充头像失败时执行语句
        /// </summary>
        /// <param name="t"></param>
        private void aft_fetchface_eventError(TaskEvent t)
        {
            // A failed avatar download still finishes the login; null makes onLoginSuccess save
            // the application icon as the face.
            onLoginSuccess(null);//未获取头像
        }
        private void aft_fetchface_eventSuccess(TaskEvent t)
        {//获取头像数据
            try
            {
                // If the event is not the raw type, the cast throws and the login still completes
                // without an avatar.
                TaskEventFetchurlRaw aftEvent = (TaskEventFetchurlRaw)t;
                onLoginSuccess(aftEvent.content);
            }
            catch
            {
                onLoginSuccess(null);//未获取头像
            }
        }
        private static void canOpenCloudDisk()
        {
        }
        /// <summary>
        /// Called only from onLoginSuccess: it closes the dialog and adds the sign-in achievement
        /// value.
        /// </summary>
        public void CloseWin()
        {
            main.Close();

            UserClass.AddAchievementValue(UserClass.a成就变量.dl登录橙光);
        }
        /// <summary>
        /// Shows the dialog modally, so the caller blocks until it closes; once a captcha is
        /// required it first rearranges the layout.
        /// </summary>
        public void ShowWin()
        {
            main.StartPosition = FormStartPosition.CenterScreen;


            if (isEnterCode)
            {
                main.pictureBox2.Visible = true;
                main.tbCode.Visible = true;
                // Fixed pixel positions that move the password row, its label and both check boxes
                // to make room for the captcha box.
                main.tbPassword.Location = new Point(116, 96);
                main.label3.Location = new Point(307, 100);
                main.remberPsd.Location = new Point(127, 146);
                main.AutoSignTo.Location = new Point(202, 146);
                // Starts the captcha download on a worker thread before ShowDialog blocks, so the
                // image appears once it arrives.
                getVimage();
                if (main.tbCode.Text == "")
                {
                    LeaveCodeBox();
                }
            }
            main.ShowDialog();
        }
        /// <summary>
        /// Finishes a login. It saves the profile and face, starts the renewal and usage timers,
        /// marks success, runs any pending mall or backup action, closes the dialog, enables tools
        /// and loads the cloud file list.
        /// </summary>
        public void onLoginSuccess(byte[] szFaceImageData)
        {
            // The user may have been cleared meanwhile, for example by a sign-out; in that case
            // nothing is done.
            if (TempVar.uInfo == null) return;
            TempVar.uInfo.AutoSignIn = main.AutoSignTo.Checked;
            TempVar.uInfo.RemberPassword = main.remberPsd.Checked;
            // saveUser sets Face to face.jpg, and the next step writes that file.
            this.saveUser();

            //保存头像
            try
            {
                #region 保存头像

                if (szFaceImageData != null)
                    FileClass.ByteToFile(userDataPath + "face.jpg", szFaceImageData);
                else
                    ImageClass.SaveImage(Resources.MainIco, userDataPath + "face.jpg");
                #endregion

                // Renews the session every 8 * 60 * 1000 = 480000 ms through att_session_eventTick
                // and process_sessionnext.
                TempVar.att_session = new AsyncTimerTask();
                TempVar.att_session.eventTick += this.att_session_eventTick;
                TempVar.att_session.start(8 * 60 * 1000);//8分钟创建快速登陆session

                canOpenCloudDisk();

                // Every 5 * 60 * 1000 = 300000 ms att_scanusedfile_eventTick recomputes cloud disk
                // usage.
                TempVar.att_scanusedfile = new AsyncTimerTask();
                TempVar.att_scanusedfile.eventTick += this.att_scanusedfile_eventTick;
                TempVar.att_scanusedfile.start(5 * 60 * 1000);//5分钟定时执行计算云盘占用大小

                // Set before the remaining UI steps so that an exception after this point does not
                // count as a failed login in the catch below.
                IsSignInOK = true;//设置登陆标识为true
                TempVar.IsSigIning = false;
                TempVar.MainForm.userPanel.function.update(true);//更新左侧面板

                //根据登陆结果判断此登陆是打开素材商城或备份工程(我的草稿箱)
                if (TempVar.isMallSign)
                {
                    // These flags are set elsewhere before the login was requested; each is
                    // cleared after its action runs, so the next login does not repeat it.
                    Control_F.Menu_F.supermarketParentFormIsShowdialog = true;
                    Control_F.Menu_F.supermarket();
                    TempVar.isMallSign = false;
                }
                else if (TempVar.isOpenBackupSign)
                {
                    new Dialog._9.CloudOpen() { Owner = TempVar.MainForm }.ShowDialog();
                    TempVar.isOpenBackupSign = false;
                }

                TempVar.MainForm.timer1.Start();

                // The dialog is closed before the tools are enabled and the file list is
                // requested.
                CloseWin();//关闭当前窗口
                Control_F.Menu_F.setToolEnabled();

                LoadNetDiskFileList();//加载网盘文件列表

                LogClass.AddLog(LogClass.操作类型.鼠标单击, main.button1.Text, "登录成功");
            }
            catch
            {
                // Once signed in the window is closed, so a later failure is not a failed login.
                if (IsSignInOK) return;
                // An error before IsSignInOK was set discards the user and reports it as a failed
                // login with code -1.
                TempVar.uInfo = null;
                this.onLoginFailed(-1, "登录出现异常，请联系客服~");
            }
        }
        /// <summary>
        /// 发送请求查询用户云盘文件数量
        /// </summary>
        /// <param name="errorCount"></param>
        public void LoadNetDiskFileList(int errorCount = 0)
        {
            // Clears the old list and stops running page downloads before each query, including
            // retries.
            ClearNetDiskAndTask();
            if (TempVar.uInfo == null) return;

            AsyncFetchurlTask aft_q = new AsyncFetchurlTask();
            aft_q.eventError += aft_GetCount_eventError;
            aft_q.eventSuccess += aft_GetCount_eventSuccess;
            // The Tag carries the retry count that aft_GetCount_eventError reads back.
            aft_q.Tag = errorCount;
            aft_q.load(WebClass.GetDownFileInfoUrl(), false, false, "");
        }
        /// <summary>
        /// Clears the project list and the cloud file list and stops every page-download task still
        /// in Listaft_DownNetFiles; null entries are skipped.
        /// </summary>
        private void ClearNetDiskAndTask()
        {
            //清空文件列表
            if (TempVar.ProjectList != null) TempVar.ProjectList.Clear();
            TempVar.Files.ClearNetDiskList();
            //清空其他线程任务
            if (Listaft_DownNetFiles != null)
            {
                foreach (var n in Listaft_DownNetFiles)
                {
                    if (n != null)
                    {
                        n.stop();
                    }
                }
            }
        }
        //查询到数据后，解析数据，并开始多线程获取
        private void aft_GetCount_eventSuccess(TaskEvent t)
        {
            // Reads the paging plan; a reply whose ret is not "1" goes down the same retry path as
            // a transport error.
            TaskEventFetchurl e = (TaskEventFetchurl)t;
            Hashtable hashtable = WebClass.jsonToHash(e.content);
            if (hashtable["ret"] == null || hashtable["ret"].ToString() != "1")
            {
                aft_GetCount_eventError(e);
                return;
            }
            if (hashtable["data"] != null)
            {
                string output = hashtable["data"].ToString();
                Hashtable data = WebClass.jsonToHash(output);
                // One request is made per page; only the last page gets leftnum. For example,
                // times=3, limit=100, leftnum=42 gives (1,100,0), (2,100,0) and (3,100,42);
                // times=0 sends nothing.
                int times = Convert.ToInt32(data["times"].ToString());//次数
                int limit = Convert.ToInt32(data["limit"].ToString());//每次数
                int split = Convert.ToInt32(data["leftnum"].ToString());//最后一次条数
                int leftnum = 0;
                for (int i = 0; i < times; i++)
                {
                    AsyncFetchurlTask aft_q = new AsyncFetchurlTask();
                    aft_q.eventError += aft_DownNetFiles_eventError;
                    aft_q.eventSuccess += aft_DownNetFiles_eventSuccess;
                    int step = i + 1;
                    if (step >= times) leftnum = split;
                    // Tag layout is retry count, page, limit, last-page count, read back in this
                    // order by aft_DownNetFiles_eventError.
                    aft_q.Tag = new object[] { 0, step, limit, leftnum };
                    // All pages are started in this loop without waiting for earlier ones; each
                    // reply is parsed on its own by aft_DownNetFiles_eventSuccess.
                    aft_q.load(WebClass.GetDownFileUrl(step, limit, leftnum), false, false, "");
                    Listaft_DownNetFiles.Add(aft_q);
                }
            }
        }
        /// <summary>
        /// Retries the count query up to three times: counts 0, 1 and 2 lead to a new query, while
        /// 3 stops, so at most four requests are made.
        /// </summary>
        private void aft_GetCount_eventError(TaskEvent t)
        {
            TaskEventFetchurl e = (TaskEventFetchurl)t;
            // This local count is separate from the auto sign-in field of the same name.
            int count = Convert.ToInt32(e.Task.Tag.ToString());
            if (count >= 3) return;
            count++;
            LoadNetDiskFileList(count);
        }

        /// <summary>
        /// Adds one page of results to the cloud file list; a bad ret is retried like a transport
        /// error.
        /// </summary>
        private void aft_DownNetFiles_eventSuccess(TaskEvent t)
        {
            TaskEventFetchurl e = (TaskEventFetchurl)t;
            Hashtable hashtable = WebClass.jsonToHash(e.content);
            if (hashtable["ret"] == null || hashtable["ret"].ToString() != "1")
            {
                aft_DownNetFiles_eventError(e);
                return;
            }
            if (hashtable["data"] != null)
            {
                // The data value is cast to JToken, so jsonToHash must have stored it as one.
                JToken output = (JToken)hashtable["data"];
                WebClass.ParseJsonToNetDiskFileList(output);
            }
        }
        /// <summary>
        /// Rebuilds a failed page request from its Tag with the retry count raised by one, up to
        /// three retries per page. The new task replaces the old one in the list.
        /// </summary>
        private void aft_DownNetFiles_eventError(TaskEvent t)
        {
            AsyncFetchurlTask aft = (AsyncFetchurlTask)((TaskEventFetchurl)t).Task;
            object[] args = (object[])aft.Tag;
            // A Tag that is missing or too short cannot be rebuilt, so that page is dropped.
            if (args == null || args.Length < 4) return;
            int count = Convert.ToInt32(args[0]);
            int pn = Convert.ToInt32(args[1]);
            int limit = Convert.ToInt32(args[2]);
            int lastLimit = Convert.ToInt32(args[3]);
            if (count >= 3) return;
            count++;
            Listaft_DownNetFiles.Remove(aft);
            AsyncFetchurlTask aft_q = new AsyncFetchurlTask();
            aft_q.eventError += aft_DownNetFiles_eventError;
            aft_q.eventSuccess += aft_DownNetFiles_eventSuccess;
            aft_q.Tag = new object[] { count, pn, limit, lastLimit };
            aft_q.load(WebClass.GetDownFileUrl(pn, limit, lastLimit), false, false, "");
            Listaft_DownNetFiles.Add(aft_q);
        }

        /// <summary>
        /// Resets the loading UI, shows a message for the error code when allowed, clears the
        /// in-progress flag, refreshes the panel and reopens the dialog. For example, a first
        /// automatic attempt (count 1, auto checked, not clicked) fails silently and the window
        /// simply reappears.
        /// </summary>
        public void onLoginFailed(int iErrorCode, string msg = "")
        {
            main.timer1.Stop();
            main.loadBar.Visible = false;
            load_x = -60;
            CvUser(true);
            if (count >= 3 || !main.AutoSignTo.Checked || isClickSignIn)
            {
                isClickSignIn = false;
                // Each known server code maps to a fixed message; 181 also opens a web page
                // through JumpTo6RWeb, and 210 also turns on the captcha.
                if (iErrorCode == 180)
                {//服务器已经修改的话，改主流提示
                    MessageBox.Show("QAQ登录失败，账号或密码错误。(若确定输入的账号和密码正确，\n可将账号密码输入在记事本里，复制粘贴回登录框重新登录。)", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else if (iErrorCode == 181)
                {
                    MessageBox.Show("QAQ登录失败，您的不是最新版本，无法登录\n请在66RPG下载最新版本再试:>", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    WebClass.JumpTo6RWeb(51, main.Handle);
                }
                else if (iErrorCode == 12)
                {
                    MessageBox.Show("QAQ登录失败，您的账号注册时间少于3周。", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else if (iErrorCode == 4)
                {
                    MessageBox.Show("QAQ登录失败，您的账号出现异常，请联系客服。", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else if (iErrorCode == 1)
                {
                    MessageBox.Show("QAQ登录失败，验证不能为空。", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else if (iErrorCode == 210)
                {
                    // Set before ShowWin below, so the reopened dialog already shows the captcha
                    // row and loads an image.
                    isEnterCode = true;
                    MessageBox.Show("QAQ登录失败，您的账号登录失败次数过多，\r\n请输入验证码或更换账号登录。", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else if (iErrorCode == -1)
                {
                    // -1 comes from this class's catch blocks, which pass a ready-made message.
                    MessageBox.Show(msg, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else if (iErrorCode == -2)
                {
                    MessageBox.Show("QAQ登录请求失败，请检测网络后再重试~", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else
                {
                    // Unknown codes show the server's msg, or a generic network message with the
                    // code number when msg is empty.
                    if (msg == null || msg == "")
                    {
                        MessageBox.Show("QAQ登录失败，由于网络异常登录失败\n错误编号 : " + iErrorCode, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    else
                    {
                        MessageBox.Show(msg, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
            }
            LogClass.AddLog(LogClass.操作类型.鼠标单击, main.button1.Text, "登录失败");
            TempVar.IsSigIning = false;
            TempVar.MainForm.userPanel.function.update(true);
            // ShowDialog blocks here until the user closes the reopened window.
            ShowWin();
        }
        /// <summary>
        /// Recomputes cloud usage only while a project is open and the cloud disk is enabled; if
        /// either global object is missing it is created so a later tick can scan.
        /// </summary>
        private void att_scanusedfile_eventTick(TaskEvent t)
        {
            if (TempVar.UserTR != null && TempVar.Files != null)
            {
                if (TempVar.Opening && TempVar.UserTR.IsOpenCloudDisk)
                {//当工程在打开的情况下，才开始统计网盘大小，默认在余额足够的情况下
                    TempVar.Files.ScanGameUsedFiles(false);
                }
            }
            else
            {
                if (TempVar.UserTR == null) TempVar.UserTR = new UseToolRember();
                if (TempVar.Files == null) TempVar.Files = new UserFileManager();
            }
        }
        /// <summary>
        /// Ticks after sign-out do nothing, because this timer is not stopped when the user is
        /// cleared.
        /// </summary>
        private void att_session_eventTick(TaskEvent t)
        {
            if (TempVar.uInfo == null) return;
            process_sessionnext();
        }
        /// <summary>
        /// Renews the session by a GET with the current SessionId; a reply with ret "1" needs no
        /// action.
        /// </summary>
        private void process_sessionnext()
        {
            AsyncFetchurlTask aft = new AsyncFetchurlTask();
            aft.eventError += att_fastsession_eventError;
            aft.eventSuccess += att_fastsession_eventSuccess;
            aft.load(WebClass.getBaseUrl() + "o_fast_login.php?sessionid=" + TempVar.uInfo.SessionId, false, false, "");
        }
        private void att_fastsession_eventSuccess(TaskEvent t)
        {
            try
            {
                TaskEventFetchurl aftEvent = (TaskEventFetchurl)t;
                // AllHashToString turns every value into a string so the casts below work; an
                // unparsable code ends in the catch with -1.
                Hashtable hashtable = WebClass.AllHashToString(WebClass.jsonToHash(aftEvent.content));
                if ((string)hashtable["ret"] == "1") return;
                onSessionNextFailed(int.Parse((string)hashtable["code"]));
            }
            catch (Exception)
            {
                onSessionNextFailed(-1);
            }
        }
        private void att_fastsession_eventError(TaskEvent t)
        {
            onSessionNextFailed(-1);
        }
        /// <summary>
        /// 会话续期失败时清空登录信息并提示
        /// </summary>
        /// <param name="iErrorCode"></param>
        public void onSessionNextFailed(int iErrorCode)
        {
            // Acts only while a user is signed in; clearing uInfo here means later failed ticks
            // find no user and do not prompt again.
            if (TempVar.uInfo != null)
            {//断网(登陆状态时)清空信息
                TempVar.uInfo = null;
                TempVar.MainForm.userPanel.function.update(true);
                // With the material mall open, its cache is replaced and the mall window closed;
                // otherwise code 0 is reported as server maintenance and any other code as a
                // network break.
                if (TempVar.NewMallForm != null)
                {//关闭素材库窗口
                    MessageBox.Show("QAQ由于网络异常, 连接中断。\n\n请检查网络，重新登录打开素材库。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    TempVar.Cache = new Mall.ResCache();
                    TempVar.NewMallForm.Close();
                }
                else
                {
                    if (iErrorCode == 0)
                        MessageBox.Show("QAQ丢失连接，服务器维护中。", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    else
                        MessageBox.Show("QAQ由于网络异常, 连接中断。", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
        }
        /// <summary>
        /// Writes the profile to pelraZo.usr. When the password is not to be remembered it is
        /// blanked only for the write; the finally block restores it in memory even if saving
        /// throws.
        /// </summary>
        public void saveUser()
        {//设置登陆处保存用户登陆方式
            string path = userDataPath + "pelraZo.usr";
            // Face always points at face.jpg, whether or not that file has been written yet.
            TempVar.uInfo.Face = userDataPath + "face.jpg";
            string psd = TempVar.uInfo.PassWord;
            if (!TempVar.uInfo.RemberPassword) TempVar.uInfo.PassWord = "";
            try
            {
                ProjectClass.saveEntity(path, TempVar.uInfo, false);
            }
            finally
            {
                TempVar.uInfo.PassWord = psd;
            }
        }
        /// <summary>
        /// Returns whatever loadEntity gives for the profile path, cast to UserInfo.
        /// </summary>
        public UserInfo loadUser()
        {
            return (UserInfo)ProjectClass.loadEntity(userDataPath + "pelraZo.usr");
        }
        
        /// <summary>
        /// For example, UID 42 gives BASE_CG_URL + "get_user_face?uid=42&amp;size=big".
        /// </summary>
        private string getFaceURL()
        {
            string result = WebClass.BASE_CG_URL + "get_user_face?uid=" + TempVar.uInfo.UID + "&size=big";
            return result;
        }
        /// <summary>
        /// Fetches the same avatar URL through ImageClass.getImageFromUrl and returns the result
        /// directly to the caller.
        /// </summary>
        private Image getFace()
        {

            return ImageClass.getImageFromUrl(getFaceURL());
        }

        /// <summary>
        /// Saves the image as face.jpg and points Face at it; a null image changes nothing.
        /// </summary>
        private void setUserInfoFace(Image image)
        {//保存图片头像
            if (image == null) return;
            TempVar.uInfo.Face = userDataPath + "face.jpg";
            ImageClass.SaveImageJpg(image, userDataPath + "face.jpg");
        }

        /// <summary>
        /// Each call moves the strip 5 px and wraps it to -60 once it passes the window width. With
        /// width 400, the 93rd call from -60 reaches 405 and wraps. Refresh repaints loadBar.
        /// </summary>
        public void loadUpdate()
        {//记载过程，加载库加载过程
            load_x += 5;
            if (load_x > main.Width) load_x = -60;
            main.loadBar.Refresh();
        }
        /// <summary>
        /// Draws the loading image at the current offset; the y position is always 0.
        /// </summary>
        public void drawLoad(Graphics g)
        {
            g.DrawImage(Resources.signIn_load, load_x, 0);
        }

        /// <summary>
        /// 设置主界面相对应控件的可用性
        /// </summary>
        /// <param name="f"></param>
        public void CvUser(bool f)
        {
            // false locks the inputs and turns button1 into the cancel button that SignIn checks
            // for; true unlocks them and restores the saved caption. The captcha box is not
            // changed.
            this.main.tbUserName.Enabled = f;
            this.main.tbPassword.Enabled = f;
            this.main.AutoSignTo.Enabled = f;
            this.main.remberPsd.Enabled = f;
            this.main.button1.Text = f ? buttonName : "取消";
            this.main.button2.Enabled = f;
            this.main.label1.Enabled = f;
        }
        /// <summary>
        /// Opens registration modally. On success it copies the new phone number and password into
        /// the login boxes; in every case it logs the result and sends a tracking event.
        /// </summary>
        public void Registration()
        {
            RegistrationWin r = new RegistrationWin();
            r.Owner = TempVar.MainForm;
            r.ShowDialog();
            if (r.function.upTo)
            {
                this.main.tbUserName.Text = r.tbPhoneNumber.Text;
                // Masking is switched on before the password is written, so it never shows in
                // clear.
                this.main.tbPassword.UseSystemPasswordChar = true;
                this.main.tbPassword.Text = r.tbPassword.Text;
                this.main.pictureBox1.Image = Resources.MainIco;

                LogClass.AddLog(LogClass.操作类型.鼠标单击, main.label1.Text, "注册成功");
            }
            else
            {
                LogClass.AddLog(LogClass.操作类型.鼠标单击, main.label1.Text, "注册失败");
            }

            //【埋点RE】 其他类型(注册打开)
            EventParamInfo _E = new EventParamInfo();
            // The event records whether registration succeeded. IsLogin is always false, and
            // UserId is 0 when nobody is signed in.
            _E.actId = BuryingPointType.注册打开;
            _E.IsSuccess = r.function.upTo;
            _E.Parameters = null;
            _E.StartTime = DateTime.Now;

            _E.IsLogin = false; //是否已经登陆
            if (TempVar.uInfo == null)
            {
                _E.UserId = 0;
            }
            else
            {
                _E.UserId = TempVar.uInfo.UID;//使用ID
            }
            // The event is sent as serialized JSON together with the user id as a string and the
            // tool version.
            TempVar.BuryingPointSocketClient.SendMsg(Newtonsoft.Json.JsonConvert.SerializeObject(_E), _E.UserId.ToString(),ProjectClass.ToolVersion);
        }

        /// <summary>
        /// Removes the grey placeholder when the name box gets focus; real text is selected
        /// instead.
        /// </summary>
        public void EnterUserBox()
        {
            TextBox t = this.main.tbUserName;
            if (t.Text == user_def)
            {
                t.ForeColor = Color.Black;
                t.Text = "";
            }
            else
            {
                t.SelectAll();
            }
        }

        /// <summary>
        /// Puts back the grey placeholder when the name box loses focus while empty.
        /// </summary>
        public void LeaveUserBox()
        {
            TextBox t = this.main.tbUserName;
            if (t.Text == "")
            {
                t.ForeColor = Color.Gray;
                t.Text = this.user_def;
            }
        }

        public void EnterPasswordBox()
        {
            TextBox t = this.main.tbPassword;
            if (t.Text == password_def)
            {
                t.ForeColor = Color.Black;
                t.Text = "";
                // Masking is switched on only after the placeholder is removed; LeavePasswordBox
                // switches it off so the placeholder stays readable.
                t.UseSystemPasswordChar = true;
            }
        }

        public void LeavePasswordBox()
        {
            TextBox t = this.main.tbPassword;
            if (t.Text == "")
            {
                t.ForeColor = Color.Gray;
                t.Text = this.password_def;
                t.UseSystemPasswordChar = false;
            }
        }
        /// <summary>
        /// Same placeholder handling for the captcha box, without text selection.
        /// </summary>
        public void EnterCodeBox()
        {
            TextBox t = this.main.tbCode;
            if (t.Text == code_def)
            {
                t.ForeColor = Color.Black;
                t.Text = "";
            }
        }

        public void LeaveCodeBox()
        {
            TextBox t = this.main.tbCode;
            if (t.Text == "")
            {
                t.ForeColor = Color.Gray;
                t.Text = this.code_def;
            }
        }

        /// <summary>
        /// Keeps at most one loader thread by aborting the previous one; the new thread is a
        /// background thread, so it does not keep the process alive.
        /// </summary>
        public void getVimage()
        {
            if (thread != null) thread.Abort();
            thread = new Thread(new ThreadStart(getVimageRun));
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// Runs on the loader thread. It sets the image through Invoke when called off the UI
        /// thread and shows the Rerror image when no captcha could be fetched.
        /// </summary>
        public void getVimageRun()
        {
            Image image = getVerificationImage();

            if (main.pictureBox2.InvokeRequired)
            {
                flash fl = delegate { main.pictureBox2.Image = image ?? Properties.Resources.Rerror; };
                main.pictureBox2.Invoke(fl);
            }
            else
            {
                if (image != null)
                {
                    main.pictureBox2.Image = image;
                }
                else
                {
                    main.pictureBox2.Image = Properties.Resources.Rerror;
                }
            }
        }

        /// <summary>
        /// Gets a captcha in two synchronous steps: first a sid for the typed user name, which is
        /// stored for SignIn, then the image for that sid. A ret other than "1" or any exception
        /// returns null.
        /// </summary>
        public Image getVerificationImage()
        {
            try
            {
                // 获取验证码的sid和验证码图片
                object[] urlParam = WebClass.GetPutUrl("/interapi/sso/v1/user/get_code_sid?");
                string url1 = urlParam[0].ToString();
                string ip1 = urlParam[1].ToString();
                Hashtable requestParams = new Hashtable();
                requestParams["username"] = WebClass.StrToHex(main.tbUserName.Text);
                string output1 = WebClass.GetPutAction(requestParams, url1);
                // The body is sent as UTF-8, while the reply is decoded with Encoding.Default
                // before JSON parsing.
                byte[] result1 = RENVALOR.Utils.PutUrl(ip1, Encoding.UTF8.GetBytes(output1));
                Hashtable reply = WebClass.jsonToHash(Encoding.Default.GetString(result1));
                if (reply["ret"].ToString() == "1")
                {
                    // 以上取验证码的sid
                    this.sid = WebClass.jsonToHash(reply["data"].ToString())["sid"].ToString();
                    // 以下取验证码图片
                    urlParam = WebClass.GetPutUrl("/interapi/sso/v1/user/get_code_pic?");
                    url1 = urlParam[0].ToString();
                    ip1 = urlParam[1].ToString();
                    requestParams = new Hashtable();
                    requestParams["username"] = WebClass.StrToHex(main.tbUserName.Text);
                    requestParams["sid"] = this.sid;
                    output1 = WebClass.GetPutAction(requestParams, url1);
                    return ImageClass.getImageFromPutUrl(ip1, Encoding.UTF8.GetBytes(output1));
                }
                else
                {
                    return null;
                }


            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Parameterless delegate type used to pass the image update to Invoke.
        /// </summary>
        private delegate void flash();
    }
}
