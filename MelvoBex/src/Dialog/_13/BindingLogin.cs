/*
 * Binds a third-party login identity to an existing account, then signs in with the typed
 * credentials. The button click sends the bind request synchronously; if it succeeds, SignIn posts
 * the credentials asynchronously, and the success handler builds TempVar.uInfo and fetches the
 * avatar. Either avatar outcome leads to onLoginSuccess, which saves the user and starts a
 * session-refresh timer and a used-file scan timer. It then loads the cloud file list in pages,
 * retrying each failed request. The shared state lives in TempVar: IsSigIning blocks a second
 * concurrent sign-in, and the failure and success paths clear it again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using RENVALOR.AsyncTask;
using RENVALOR.AsyncTaskEvent;
using MelvoBex.Control_F;
using MelvoBex.Root;
using MelvoBex.Dialog._1;
using MelvoBex.Root.Login;
using MelvoBex.Root.OtherLogin;
using MelvoBex.Root.SQLite;
using MelvoBex.Mall;
using DataStructure;

namespace MelvoBex.Dialog._13
{
    public class BindingLogin : Form
    {
        private TextBox textBoxUserName;
        private TextBox textBoxPassword;
        private Label label6;
        private Label label7;
        private Button buttonBindingLogin;
        private Timer timer1;
        private IContainer components = null;

        /// <summary>
        /// The constructor replaces this field's initial instance with the caller's object, so the
        /// click handler writes username, password and btype into the caller's instance.
        /// </summary>
        BindingUserInfo bindUserInfo = new BindingUserInfo();
        /// <summary>
        /// The trailing backslash lets file names be appended directly; the user entity file and
        /// face.jpg live in this folder.
        /// </summary>
        string userDataPath = TempVar.Cache.getSavePath() + "UserData\\";

        AsyncFetchurlTask aft_login = null;
        AsyncFetchurlTask aft_fetchface = null;

        /// <summary>
        /// Holds one task per page of the cloud file list so ClearNetDiskAndTask can stop them; a
        /// page retry swaps the failed task for its replacement.
        /// </summary>
        List<AsyncFetchurlTask> Listaft_DownNetFiles = new List<AsyncFetchurlTask>();

        int count = 0;

        /// <summary>
        /// These placeholder texts must equal the initial Text set in InitializeComponent, because
        /// the Enter and Leave handlers detect the placeholder by comparing against them.
        /// </summary>
        string user_def = "你的 CALRANOR 用户名";
        string password_def = "请输入密码";

        public BindingLogin(BindingUserInfo bind)
        {
            InitializeComponent();

            bindUserInfo = bind;
        }

        #region 页面关闭
        /// <summary>
        /// Closes every open SignInWin form, so the sign-in window that led here goes away once
        /// login finishes.
        /// </summary>
        private void CloseWin()
        {
            foreach (Form frm in Application.OpenForms)
            {
                if (frm is SignInWin) frm.Close();
            }
        }
        #endregion

        /// <summary>
        /// Trims both fields, marks the bind type as 1 and sends every bind field in one blocking
        /// call that returns a JSON string. A null parse or a missing ret ends silently with no
        /// message.
        /// </summary>
        private void buttonBindingLogin_Click(object sender, EventArgs e)
        {
            bindUserInfo.username = textBoxUserName.Text.Trim();
            bindUserInfo.password = textBoxPassword.Text.Trim();
            bindUserInfo.btype = 1;

            string str = UserFunction.GetOtherLoginBindingBackString(bindUserInfo.username, bindUserInfo.password, bindUserInfo.cv, bindUserInfo.nickname, bindUserInfo.openid, bindUserInfo.facename, bindUserInfo.stype, bindUserInfo.btype);

            Hashtable hash = WebClass.jsonToHash(str);
            if (hash == null)
            {
                return;
            }
            if (hash["ret"] == null)
            {
                return;
            }

            // For example, ret 0 with code -10 shows the already-bound message, and no sign-in
            // follows.
            if ((int)WebClass.JPropertyToObj(hash["ret"], typeof(int)) == 0)
            {
                if ((int)WebClass.JPropertyToObj(hash["code"], typeof(int)) == -1)
                {
                    MessageBox.Show("QAQ账号不存在，请仔细检查账号英文大小写。", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if ((int)WebClass.JPropertyToObj(hash["code"], typeof(int)) == -10)
                {
                    MessageBox.Show("QAQ账号已经存在，无需再次绑定。", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show("QAQ账号绑定失败。", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            // This is a separate check, not an else, so a ret other than 0 or 1 falls through with
            // no action. SignIn reads the text boxes again rather than the trimmed values stored
            // above.
            if ((int)WebClass.JPropertyToObj(hash["ret"], typeof(int)) == 1)
            {
                SignIn();
            }

        }

        public DataStructure.UserInfo loadUser()
        {
            // On first use no saved file is expected, so null is returned without touching the
            // disk.
            if (TempVar.IsFirstUse) return null;
            return (UserInfo)ProjectClass.loadEntity(userDataPath + "pelraZo.usr");
        }

        public void saveUser()
        {
            string path = userDataPath + "pelraZo.usr";
            TempVar.uInfo.Face = userDataPath + "face.jpg";
            // The password is blanked only for the save when it is not to be remembered. The
            // finally block restores it in memory even if saving throws.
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

        public void SignIn()
        {
            // IsSigIning blocks a second request while one is in flight. Each exit of
            // onLoginFailed, the ret-missing path and onLoginSuccess clears it.
            if (TempVar.IsSigIning)
            {
                MessageBoxEx me = new MessageBoxEx("请稍后", "已经在在登录啦", "已经在登录了哦，请稍等一下就好。");
                me.ShowDialog();
                return;
            }

            TempVar.IsSigIning = true;
            TempVar.MainForm.userPanel.function.updatePanle();

            // GetPutUrl returns a pair: element 0 is the post string and element 1 is the request
            // URL.
            object[] objParam = WebClass.GetPutUrl("/interapi/sso/v2/user/real_name_system_login?");
            string postString = objParam[0].ToString();
            string murl = objParam[1].ToString();

            Hashtable loginTable = new Hashtable();
            // Both credentials are sent hex-encoded through StrToHex.
            loginTable["username"] = WebClass.StrToHex(textBoxUserName.Text);
            loginTable["password"] = WebClass.StrToHex(textBoxPassword.Text);
            loginTable["cv"] = ProjectClass.ToolVersion;
            loginTable["source"] = "0";
            string acParam = WebClass.GetPutAction(loginTable, postString);

            // The request completes later on one of the two handlers; nothing here waits for it.
            aft_login = new AsyncFetchurlTask();
            aft_login.eventError += new TaskEventHandler(aft_login_eventError);
            aft_login.eventSuccess += new TaskEventHandler(aft_login_eventSuccess);
            aft_login.load(murl, false, true, acParam);
        }

        void aft_login_eventError(TaskEvent t)
        {
            onLoginFailed(-2);
        }

        void aft_login_eventSuccess(TaskEvent t)
        {
            // Any exception here, such as a null parse result or a field that cannot be cast,
            // lands in the catch and reports as code -1 with a generic message.
            try
            {
                TaskEventFetchurl fTask = t as TaskEventFetchurl;

                Hashtable hash = WebClass.jsonToHash(fTask.content);
                // A missing ret shows the raw response body and resets the sign-in state directly,
                // without going through onLoginFailed.
                if (hash["ret"] == null)
                {
                    MessageBox.Show("  QAQ登录失败\n\n  " + fTask.content, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    TempVar.IsSigIning = false;
                    TempVar.MainForm.userPanel.function.update(true);
                    return;
                }
                if (hash["ret"] != null && (int)WebClass.JPropertyToObj(hash["ret"], typeof(int)) == 1)
                {
                    if (hash["data"] != null)
                    {
                        string data = hash["data"].ToString();
                        Hashtable dataHash = WebClass.jsonToHash(data);


                        // The in-memory user is built from the typed name and password plus the
                        // uid and session_id returned by the server.
                        TempVar.uInfo = new UserInfo(textBoxUserName.Text,
                                                    textBoxPassword.Text,
                                                    (int)WebClass.JPropertyToObj(dataHash["uid"], typeof(int)),
                                                    (string)WebClass.JPropertyToObj(dataHash["session_id"], typeof(string))
                                                    );
                        // Falls back to the typed username when nick_name is absent or empty.
                        TempVar.uInfo.NickName = dataHash.ContainsKey("nick_name") && !string.IsNullOrEmpty(dataHash["nick_name"].ToString()) ? dataHash["nick_name"].ToString() : textBoxUserName.Text;
                        TempVar.uInfo.UserSignLv = (uint)WebClass.JPropertyToObj(dataHash["sauthor"], typeof(uint));

                        // The extra field is hex-decoded and its square brackets are stripped
                        // before init. For example, a decoded "[a,b]" becomes "a,b".
                        UserClass.init(WebClass.HexToStr((string)WebClass.JPropertyToObj(dataHash["extra"], typeof(string))).Replace("[", "").Replace("]", ""),
                            (int)WebClass.JPropertyToObj(dataHash["exp"], typeof(int)));

                        // netdisk arrives as a string and is parsed to UInt64; a non-numeric value
                        // throws into the catch.
                        TempVar.uInfo.CloudDiskMax = Convert.ToUInt64((string)WebClass.JPropertyToObj(dataHash["netdisk"], typeof(string)));
                        TempVar.projectCount = 0;

                        if (TempVar.ProjectList != null) TempVar.ProjectList.Clear();
                        aft_fetchface = new AsyncFetchurlTask();
                        aft_fetchface.eventError += new TaskEventHandler(aft_fetchface_eventError);
                        aft_fetchface.eventSuccess += new TaskEventHandler(aft_fetchface_eventSuccess);
                        // The avatar fetch is the last step of a good login. Both its success and
                        // error handlers call onLoginSuccess, so a missing avatar never blocks
                        // sign-in.
                        aft_fetchface.load(getFaceURL(), true, false, "");

                    }
                    else
                    {
                        // ret is 1 but carries no data, so this is treated as a failure and
                        // reported with the server's code and msg.
                        onLoginFailed((int)WebClass.JPropertyToObj(hash["code"], typeof(int)), (string)WebClass.JPropertyToObj(hash["msg"], typeof(string)));
                    }

                }
                else
                {
                    onLoginFailed((int)WebClass.JPropertyToObj(hash["code"], typeof(int)), (string)WebClass.JPropertyToObj(hash["msg"], typeof(string)));
                }
            }
            catch
            {
                onLoginFailed(-1, "登录出现异常，请联系客服~");
            }
        }

        /// <summary>
        /// Maps known server codes to fixed messages. -1 shows msg as given, and -2 is used for a
        /// failed request. It then logs the failure, clears IsSigIning and refreshes the user
        /// panel.
        /// </summary>
        public void onLoginFailed(int iErrorCode, string msg = "")
        {
            //需要被重定向，或者处理异常情况才调用此方法
            if (iErrorCode == 180)
            {
                MessageBox.Show("QAQ登录失败，账号或密码错误。(若确定输入的账号和密码正确，\n可将账号密码输入在记事本里，复制粘贴回登录框重新登录。)", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (iErrorCode == 181)
            {
                MessageBox.Show("QAQ登录失败，您的不是最新版本，无法登录\n请在66RPG下载最新版本再试:>", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Besides the message, code 181 also opens a web page via JumpTo6RWeb before the
                // common cleanup.
                WebClass.JumpTo6RWeb(51, this.Handle, "");
            }
            else if (iErrorCode == 12)
            {
                MessageBox.Show("QAQ登录失败，您的账号注册时间少于3周。", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (iErrorCode == 4)
            {
                MessageBox.Show("QAQ登录失败，您的账号出现异常，请联系客服。", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (iErrorCode == 1)
            {
                MessageBox.Show("QAQ登录失败，验证不能为空。", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (iErrorCode == 210)
            {
                MessageBox.Show("QAQ登录失败，您的账号登录失败次数过多，\r\n请输入验证码或更换账号登录。", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (iErrorCode == -1)
            {
                MessageBox.Show(msg, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (iErrorCode == -2)
            {
                MessageBox.Show("QAQ登录请求失败，请检测网络后再重试~", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                // For an unknown code with no message, the code number is appended to a generic
                // text. For example, code 99 with an empty msg shows the generic line ending in
                // 99.
                if (msg == null || msg == "")
                {
                    MessageBox.Show("QAQ登录失败，由于网络异常登录失败\n错误编号 : " + iErrorCode, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show(msg, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            #region 写入日志
            LogClass.AddLog(LogClass.操作类型.鼠标单击, buttonBindingLogin.Text, "登录失败");
            #endregion

            TempVar.IsSigIning = false;
            TempVar.MainForm.userPanel.function.update(true);
        }

        public void onLoginSuccess(byte[] szFaceImageData)
        {
            // Returns early if the user was cleared in the meantime; no save or timers happen
            // then.
            if (TempVar.uInfo == null) return;
            //登录成功，保存用户信息，读取云库
            saveUser();
            try
            {
                // With no avatar bytes, the bundled main icon is written as face.jpg instead, so
                // the Face path set by saveUser always points at a written file.
                if (szFaceImageData != null) FileClass.ByteToFile(userDataPath + "face.jpg", szFaceImageData);
                else ImageClass.SaveImage(MelvoBex.Properties.Resources.MainIco, userDataPath + "face.jpg");
                TempVar.att_session = new AsyncTimerTask();
                TempVar.att_session.eventTick += new TaskEventHandler(att_session_eventTick);
                // 1000 * 60 * 8 = 480000 ms, so the session is refreshed every 8 minutes.
                TempVar.att_session.start(1000 * 60 * 8);

                canOpenCloudDisk();

                TempVar.att_scanusedfile = new AsyncTimerTask();
                TempVar.att_scanusedfile.eventTick += new TaskEventHandler(att_scanusedfile_eventTick);
                // 1000 * 60 * 5 = 300000 ms, so the used-file scan runs every 5 minutes.
                TempVar.att_scanusedfile.start(1000 * 60 * 5);
                TempVar.IsSigIning = false;
                TempVar.MainForm.userPanel.function.update(true);
                // At most one follow-up runs: the mall takes priority over the backup dialog, and
                // each flag is cleared after its window is shown.
                if (TempVar.isMallSign == true)
                {
                    Menu_F.supermarketParentFormIsShowdialog = true;
                    Menu_F.supermarket();
                    TempVar.isMallSign = false;
                }
                else if (TempVar.isOpenBackupSign == true)
                {
                    // ShowDialog blocks, so the remaining steps run only after the backup dialog
                    // closes.
                    new MelvoBex.Dialog._9.CloudOpen() { Owner = TempVar.MainForm }.ShowDialog();
                    TempVar.isOpenBackupSign = false;
                }
                TempVar.MainForm.timer1.Start();
                Menu_F.setToolEnabled();
                //读取网络列表
                LoadNetDiskFileList();

                #region 写入日志
                LogClass.AddLog(LogClass.操作类型.鼠标单击, buttonBindingLogin.Text, "登录成功");
                #endregion

                //关闭页面
                Close();
                CloseWin();
            }
            catch
            {
                // If any step throws, the sign-in state is reset and both windows are still
                // closed.
                TempVar.IsSigIning = false;
                TempVar.MainForm.userPanel.function.update(true);
                MessageBox.Show("登录出现异常，请联系客服~", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Close();
                CloseWin();
            }
        }

        static void canOpenCloudDisk()
        {
        }

        /// <summary>
        /// When both TempVar.UserTR and TempVar.Files exist, a scan runs only while Opening and
        /// IsOpenCloudDisk are both true. Otherwise the missing objects are created, so scanning
        /// can start from a later tick.
        /// </summary>
        void att_scanusedfile_eventTick(TaskEvent t)
        {
            if (TempVar.UserTR != null && TempVar.Files != null)
            {
                if (TempVar.Opening && TempVar.UserTR.IsOpenCloudDisk)
                {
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
        /// Depends on TempVar.uInfo.UID, so it is only valid after the login response has built
        /// uInfo.
        /// </summary>
        string getFaceURL()
        {
            string strURL = "http://passport.example/user/avatar?uid=" + TempVar.uInfo.UID + "&size=big";
            return strURL;
        }

        void aft_fetchface_eventError(TaskEvent t)
        {
            // A failed avatar request still completes the login, falling back to the default icon.
            onLoginSuccess(null);
        }

        void aft_fetchface_eventSuccess(TaskEvent t)
        {
            try
            {
                // If the event is not a raw fetch result, fraw is null, the call throws, and the
                // catch completes the login with the default icon.
                TaskEventFetchurlRaw fraw = t as TaskEventFetchurlRaw;
                onLoginSuccess(fraw.content);
            }
            catch
            {
                onLoginSuccess(null);
            }
        }

        void att_session_eventTick(TaskEvent t)
        {
            // After onSessionNextFailed clears uInfo, later ticks return here without sending a
            // request, although the timer keeps running.
            if (TempVar.uInfo == null) return;
            process_sessionnext();
        }

        private void process_sessionnext()
        {
            AsyncFetchurlTask aft_sessionnext = new AsyncFetchurlTask();
            aft_sessionnext.eventError += new TaskEventHandler(att_fastsession_eventError);
            aft_sessionnext.eventSuccess += new TaskEventHandler(att_fastsession_eventSuccess);
            // Refreshes the session by passing the current session id in the query string.
            aft_sessionnext.load(WebClass.getBaseUrl() + "o_fast_login.php?sessionid=" + TempVar.uInfo.SessionId, false, false, "");
        }


        void att_fastsession_eventSuccess(TaskEvent t)
        {
            try
            {
                TaskEventFetchurl fTask = t as TaskEventFetchurl;
                // AllHashToString turns every value into a string, so ret is compared with "1" and
                // code is parsed with int.Parse. A missing or non-numeric code throws and reports
                // as -1.
                Hashtable hash = WebClass.AllHashToString(WebClass.jsonToHash(fTask.content));
                if ((string)hash["ret"] == "1")
                {
                    return;
                }
                else
                {
                    onSessionNextFailed(int.Parse((string)hash["code"]));
                }
            }
            catch (Exception)
            {
                onSessionNextFailed(-1);
            }
        }

        void att_fastsession_eventError(TaskEvent t)
        {
            onSessionNextFailed(-1);
        }

        public void onSessionNextFailed(int iErrorCode)
        {
            // Clearing uInfo first means only the first failure after a login shows a message;
            // later ticks see null and stop.
            if (TempVar.uInfo != null)
            {
                TempVar.uInfo = null;
                TempVar.MainForm.userPanel.function.update(true);
                // When the mall window is open, it gets its own message, a fresh resource cache
                // and closes; the error code is ignored in that case.
                if (TempVar.NewMallForm != null)
                {
                    MessageBox.Show("QAQ由于网络异常, 连接中断。\n\n请检查网络，重新登录打开素材库。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    TempVar.Cache = new ResCache();
                    TempVar.NewMallForm.Close();
                }
                else if (iErrorCode == 0)
                {
                    MessageBox.Show("QAQ丢失连接，服务器维护中。", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else MessageBox.Show("QAQ由于网络异常, 连接中断。", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public void LoadNetDiskFileList(int errorCount = 0)
        {
            // Clears the previous list and stops running page tasks before checking for a user, so
            // signing out still clears the list.
            ClearNetDiskAndTask();
            if (TempVar.uInfo == null) return;
            AsyncFetchurlTask aft_GetCount;
            aft_GetCount = new AsyncFetchurlTask();
            aft_GetCount.eventError += new TaskEventHandler(aft_GetCount_eventError);
            aft_GetCount.eventSuccess += new TaskEventHandler(aft_GetCount_eventSuccess);
            // The Tag carries the retry count. Starting at 0, errors retry with 1, 2 and 3, and a
            // failure at 3 stops, giving at most four attempts.
            aft_GetCount.Tag = errorCount;
            aft_GetCount.load(WebClass.GetDownFileInfoUrl(), false, false, "");
        }

        public void ClearNetDiskAndTask()
        {
            if (TempVar.ProjectList != null) TempVar.ProjectList.Clear();
            TempVar.Files.ClearNetDiskList();
            if (Listaft_DownNetFiles != null)
            {
                foreach (AsyncFetchurlTask asyTask in Listaft_DownNetFiles)
                {
                    if (asyTask != null)
                    {
                        asyTask.stop();
                    }
                }
            }
        }

        void aft_GetCount_eventSuccess(TaskEvent t)
        {
            TaskEventFetchurl fTask = t as TaskEventFetchurl;
            Hashtable hash = WebClass.jsonToHash(fTask.content);

            // A response without ret equal to "1" goes through the error path, so it uses the same
            // retry count as a network error.
            if (hash["ret"] == null || hash["ret"].ToString() != "1")
            {
                aft_GetCount_eventError(fTask);
            }
            else
            {
                if (hash["data"] != null)
                {
                    string data = hash["data"].ToString();
                    Hashtable datah = WebClass.jsonToHash(data);

                    // times is the number of pages, limit is the page size and leftnum is the
                    // remainder for the final page.
                    int times = Convert.ToInt32(datah["times"].ToString());
                    int pageSize = Convert.ToInt32(datah["limit"].ToString());
                    int last = Convert.ToInt32(datah["leftnum"].ToString());

                    int leftnum = 0;
                    for (int i = 0; i < times; i++)
                    {
                        AsyncFetchurlTask aft_DownNetFiles = new AsyncFetchurlTask();
                        aft_DownNetFiles.eventError += new TaskEventHandler(aft_DownNetFiles_eventError);
                        aft_DownNetFiles.eventSuccess += new TaskEventHandler(aft_DownNetFiles_eventSuccess);

                        int pageNum = i + 1;
                        // Only the last page gets the remainder; earlier pages send 0. For
                        // example, times 3, limit 50 and leftnum 20 request pages 1 and 2 with 0
                        // and page 3 with 20.
                        if (pageNum == times) leftnum = last;
                        // The Tag layout is {errorCount, pageNum, pageSize, leftnum};
                        // aft_DownNetFiles_eventError reads it back in that order.
                        aft_DownNetFiles.Tag = new object[] { 0, pageNum, pageSize, leftnum };
                        aft_DownNetFiles.load(WebClass.GetDownFileUrl(pageNum, pageSize, leftnum), false, false, "");
                        Listaft_DownNetFiles.Add(aft_DownNetFiles);
                    }
                }
            }
        }

        void aft_GetCount_eventError(TaskEvent t)
        {
            TaskEventFetchurl fTask = t as TaskEventFetchurl;
            // Reads the count stored by LoadNetDiskFileList; the next call clears the list again
            // before retrying.
            int errorCount = Convert.ToInt32(fTask.Task.Tag.ToString());
            if (!(errorCount < 3)) return;
            errorCount++;
            LoadNetDiskFileList(errorCount);
        }

        void aft_DownNetFiles_eventSuccess(TaskEvent t)
        {
            TaskEventFetchurl fTask = t as TaskEventFetchurl;
            Hashtable hash = WebClass.jsonToHash(fTask.content);

            if (hash["ret"] == null || hash["ret"].ToString() != "1")
            {
                aft_DownNetFiles_eventError(fTask);
            }
            else
            {
                if (hash["data"] != null)
                {

                    // The cast assumes jsonToHash keeps nested values as JSON tokens; the page's
                    // entries are appended by ParseJsonToNetDiskFileList.
                    Newtonsoft.Json.Linq.JToken ja = (Newtonsoft.Json.Linq.JToken)hash["data"];
                    WebClass.ParseJsonToNetDiskFileList(ja);
                }
            }
        }

        void aft_DownNetFiles_eventError(TaskEvent t)
        {
            AsyncFetchurlTask aft = (AsyncFetchurlTask)(t as TaskEventFetchurl).Task;
            object[] tagValues = (object[])aft.Tag;
            // A task without the four-slot Tag cannot be rebuilt, so it is dropped.
            if (tagValues == null || tagValues.Length < 4) return;
            int errorCount = Convert.ToInt32(tagValues[0]);
            int pageNum = Convert.ToInt32(tagValues[1]);
            int pageSize = Convert.ToInt32(tagValues[2]);
            int leftnum = Convert.ToInt32(tagValues[3]);

            // Each page gets the same limit as the count request, so at most four attempts are
            // made per page.
            if (!(errorCount < 3)) return;
            errorCount++;

            // The failed task is swapped for its replacement so the list keeps a handle that
            // ClearNetDiskAndTask can stop.
            Listaft_DownNetFiles.Remove(aft);
            AsyncFetchurlTask aft_DownNetFiles = new AsyncFetchurlTask();
            aft_DownNetFiles.eventError += new TaskEventHandler(aft_DownNetFiles_eventError);
            aft_DownNetFiles.eventSuccess += new TaskEventHandler(aft_DownNetFiles_eventSuccess);
            aft_DownNetFiles.Tag = new object[] { errorCount, pageNum, pageSize, leftnum };
            aft_DownNetFiles.load(WebClass.GetDownFileUrl(pageNum, pageSize, leftnum), false, false, "");
            Listaft_DownNetFiles.Add(aft_DownNetFiles);
        }

        //离开登录按钮时隐藏的一些东西已经重置,回复上次登录的状态
        public void LeaveUserBox()
        {
            // An emptied box gets the gray placeholder back.
            if (textBoxUserName.Text == "")
            {
                textBoxUserName.ForeColor = Color.Gray;
                textBoxUserName.Text = user_def;
            }
        }

        public void LeavePasswordBox()
        {
            if (textBoxPassword.Text == "")
            {
                textBoxPassword.ForeColor = Color.Gray;
                textBoxPassword.Text = password_def;
                // Masking is turned off so the placeholder text is readable rather than shown as
                // dots.
                textBoxPassword.UseSystemPasswordChar = false;
            }
        }

        //通过登录区域将一些东西改成初始状态
        private void textBoxUserName_Leave(object sender, EventArgs e)
        {
            LeaveUserBox();
        }

        private void textBoxUserName_Enter(object sender, EventArgs e)
        {
            // Clears the placeholder and switches to black for typing; real text is selected
            // instead so it can be overwritten.
            if (textBoxUserName.Text == user_def)
            {
                textBoxUserName.ForeColor = Color.Black;
                textBoxUserName.Text = "";
            }
            else textBoxUserName.SelectAll();
        }

        private void textBoxPassword_Enter(object sender, EventArgs e)
        {
            // Turns masking back on as the placeholder is removed, so the typed password is
            // hidden. Real text is left as is.
            if (textBoxPassword.Text == password_def)
            {
                textBoxPassword.ForeColor = Color.Black;
                textBoxPassword.Text = "";
                textBoxPassword.UseSystemPasswordChar = true;
            }
        }

        private void textBoxPassword_Leave(object sender, EventArgs e)
        {
            LeavePasswordBox();
        }

        protected override void Dispose(bool disposing)
        {
            // components owns timer1, so disposing it releases the timer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The gray color and the Text values set here put both boxes in their placeholder state,
        /// matching user_def and password_def.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.textBoxUserName = new TextBox();
            this.textBoxPassword = new TextBox();
            this.label6 = new Label();
            this.label7 = new Label();
            this.buttonBindingLogin = new Button();
            this.timer1 = new Timer(this.components);
            this.SuspendLayout();
            // 
            // textBoxUserName
            // 
            this.textBoxUserName.BorderStyle = BorderStyle.FixedSingle;
            this.textBoxUserName.ForeColor = Color.Gray;
            this.textBoxUserName.Location = new Point(147, 80);
            this.textBoxUserName.Name = "textBoxUserName";
            this.textBoxUserName.Size = new Size(157, 21);
            this.textBoxUserName.TabIndex = 1;
            this.textBoxUserName.Text = "你的 CALRANOR 用户名";
            this.textBoxUserName.Enter += new EventHandler(this.textBoxUserName_Enter);
            this.textBoxUserName.Leave += new EventHandler(this.textBoxUserName_Leave);
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.BorderStyle = BorderStyle.FixedSingle;
            this.textBoxPassword.ForeColor = Color.Gray;
            this.textBoxPassword.Location = new Point(147, 120);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.Size = new Size(157, 21);
            this.textBoxPassword.TabIndex = 2;
            this.textBoxPassword.Text = "请输入密码";
            this.textBoxPassword.Enter += new EventHandler(this.textBoxPassword_Enter);
            this.textBoxPassword.Leave += new EventHandler(this.textBoxPassword_Leave);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.BackColor = Color.Transparent;
            this.label6.Location = new Point(74, 85);
            this.label6.Name = "label6";
            this.label6.Size = new Size(65, 12);
            this.label6.TabIndex = 1;
            this.label6.Text = "注册账号：";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.BackColor = Color.Transparent;
            this.label7.Location = new Point(74, 124);
            this.label7.Name = "label7";
            this.label7.Size = new Size(65, 12);
            this.label7.TabIndex = 1;
            this.label7.Text = "登陆密码：";
            // 
            // buttonBindingLogin
            // 
            this.buttonBindingLogin.FlatStyle = FlatStyle.Flat;
            this.buttonBindingLogin.Location = new Point(293, 178);
            this.buttonBindingLogin.Name = "buttonBindingLogin";
            this.buttonBindingLogin.Size = new Size(75, 28);
            this.buttonBindingLogin.TabIndex = 3;
            this.buttonBindingLogin.Text = "账号绑定";
            this.buttonBindingLogin.UseVisualStyleBackColor = true;
            this.buttonBindingLogin.Click += new EventHandler(this.buttonBindingLogin_Click);
            // 
            // BindingLogin
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImage = MelvoBex.Properties.Resources.signIn1;
            this.ClientSize = new Size(380, 220);
            this.Controls.Add(this.textBoxPassword);
            this.Controls.Add(this.textBoxUserName);
            this.Controls.Add(this.buttonBindingLogin);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Name = "BindingLogin";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "用户身份绑定";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
