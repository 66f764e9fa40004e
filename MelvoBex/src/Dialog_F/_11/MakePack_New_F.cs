/*
 * Runs the logic behind the publish dialog. Construction reads the dialog's radio buttons to set
 * `target` and `type`, shows the background upload progress and a shortened cover name, then asks
 * the server for this project's pack status and version lock. `Pack` starts `TEnableBtn` on an STA
 * worker thread. That thread walks a chain of server steps and raises `uploadRate_p`, which the
 * timer-driven `checkUpFileStatus` displays. When `cboSavePublish` is checked, the chain pauses
 * for an asynchronous download-and-compare pass over the new `Map.bin` before `DownFileOver`
 * finishes the publish. `ProjectFileSize` and `CheckEventCommand` build the content-check list.
 * The tag, book and sign-code requests share one sorted, MD5-signed query scheme.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using MelvoBex.Root;
using MelvoBex.Game;
using System.Web;
using RENVALOR.OSS;
using System.IO;
using System.Security;
using MelvoBex.Dialog._11;
using MelvoBex.Dialog._1;
using System.Drawing;
using MelvoBex.Dialog_F._8;
using DataStructure;
using RENVALOR.AsyncTask;
using RENVALOR.AsyncTaskEvent;
using Newtonsoft.Json;
using CommunicationLibrary.SocketCommunication;
using CommunicationLibrary.UploadGameMap;
using DataItem = MelvoBex.Dialog._11.MakePack_New.DataItem;

namespace MelvoBex.Dialog_F._11 {
    /// <summary>
    /// One instance serves one `MakePack_New` dialog and reads and writes its controls directly.
    /// The static fields (`downLoadUrl`, `target`, the `tag_` values) are shared by every instance
    /// and outlive the dialog.
    /// </summary>
    public class MakePack_New_F {
        private MakePack_New main;
        /// <summary>
        /// Filled through the `ref` parameter of `ReturnMsgToUserMsg`: the game URL when the server
        /// reports progress 7, otherwise the server's message text.
        /// </summary>
        private string errorMsg = "";     //导出错误信息
        /// <summary>
        /// Set from the status query when progress is 7 and again in `packSuccessShow`. `addTag`,
        /// `bmNumber` and `packSuccessShow` strip the known URL prefixes from it to recover the
        /// game index.
        /// </summary>
        public static string downLoadUrl = "";
        /// <summary>
        /// Receives the server's `msg` from `GetGamePath` and is printed as the hint line of the
        /// success message.
        /// </summary>
        public static string messageTip = "";
        /// <summary>
        /// Read by `ProjectFileSize`: each entry becomes a "missing file" row, flagged true only
        /// when its extension is `oafx`.
        /// </summary>
        public static List<string> missedProjFiles;     //反编辑得到pack文件时丢失的工程文件
        /// <summary>
        /// `worlds`, `activitys` and `tag_list` are read by `addTag`. An `activitys` value of "无"
        /// means no activity tag is sent.
        /// </summary>
        public string worlds = "";
        public string activitys = "";
        public string tag_list = "";
        public static string tag_gindex = "";
        public static string tag_world = "";
        public static string tag_activity = "";
        /// <summary>
        /// The only assignments in this class set it to 2, which makes `showFinishURL` say 打开 and
        /// lets `addTag` and `bmNumber` send their requests.
        /// </summary>
        public static int target;      //0 为PC， 1 为網頁， 2 为网页可玩性测试   3 下载到本地
        /// <summary>
        /// Tally of how often each event command code occurs. `CheckEventCommand` fills the list,
        /// and `followOperation` serializes it to JSON and sends it with the game index.
        /// </summary>
        public class EventCount {
            private int eventId;    //事件标识
            private int eventSum;   // 事件数
            public int EventId {
                get { return eventId; }
                set { eventId = value; }
            }
            public int EventSum {
                get { return eventSum; }
                set { eventSum = value; }
            }
            public EventCount(int id, int count) {
                eventId = id;
                eventSum = count;
            }
        }
        /// <summary>
        /// Sent as `pmode` in the publish request. `getTarget` sets it to 1 when the offline option
        /// is chosen or the version is locked, otherwise 0.
        /// </summary>
        public int type;
        /// <summary>
        /// Entry count read from the head of the downloaded `Map.bin`.
        /// </summary>
        int fileCount = 0;
        /// <summary>
        /// Each element is a two-item array `[name, md5]` taken from one `Map.bin` entry. The md5
        /// part builds the download path, and the array's length is the total the verify pass waits
        /// for.
        /// </summary>
        List<string[]> down_list = new List<string[]>();
        private List<AsyncUploadTask> downUpLoadList = new List<AsyncUploadTask>();
        /// <summary>
        /// Space-separated names whose `Map.bin` entry could not be read. It is shown only when
        /// verification gives up after six rounds.
        /// </summary>
        private string getmd5_error_list = "";
        /// <summary>
        /// Names of files whose download was retried three times without matching. `DownFileOver`
        /// counts these as finished-but-failed.
        /// </summary>
        List<string> loadErrorList = new List<string>();
        /// <summary>
        /// Number of re-upload rounds so far. `DownFileOver` stops the publish when it reaches 6.
        /// </summary>
        int loadAgainCount = 0;
        /// <summary>
        /// When non-empty, the next verify pass downloads only these names.
        /// `aftDownMap_eventSuccess` clears it after using it.
        /// </summary>
        List<string> loadagain_list = new List<string>();
        /// <summary>
        /// Names listed in `Map.bin` during the quick (non-verifying) check. They are used only to
        /// look for required entries.
        /// </summary>
        List<string> _downUnSave_list = new List<string>();
        /// <summary>
        /// Progress of the publish steps, 0 to 100. `checkUpFileStatus` shows it whenever the
        /// background file upload is not running, and every failure path resets it to 0.
        /// </summary>
        private int uploadRate_p = 0;
        /// <summary>
        /// True while the editor's own background upload is under 100%. While it is true,
        /// `checkUpFileStatus` shows that upload's rate instead of `uploadRate_p`.
        /// </summary>
        private bool isLoadingFile = false; //记录通过后台是否进入了打包状态
        /// <summary>
        /// Set by the lock query. When true and the online option is chosen, the publish button
        /// stays disabled.
        /// </summary>
        public bool IsVerLocked = false;       //是否上锁
        /// <summary>
        /// `successCountLoadTotal` is reset only when a publish starts, so it keeps counting across
        /// re-download rounds and drives the progress bar. `successCountLoad` and
        /// `successCountUpLoad` restart with each round.
        /// </summary>
        private int successCountLoadTotal;
        private int successCountLoad;
        private int successCountUpLoad;
        /// <summary>
        /// `gameUrl`, `gIndex` and `mapBinMd5` come from `GetGamePath` and are reused by
        /// `GetResult`, `SendUpdateLog` and `upMapAndPoint`, so those must run after it.
        /// </summary>
        private string gameUrl = "";
        private string gIndex = "";
        private string mapBinMd5 = "";
        /// <summary>
        /// Concatenated dialogue text built by `getArgsInfo` and sent in `GetResult`.
        /// </summary>
        private string allText = "";
        //记录事件数列表
        List<EventCount> eventCountList = null;
        /// <summary>
        /// 初始化
        /// </summary>
        public MakePack_New_F(MakePack_New m) {
            // `main` must be assigned first because `getTarget` and `init` read and change the
            // dialog's controls.
            main = m;
            getTarget();
            init();
        }
        /// <summary>
        /// Maps the two radio buttons to `target` and `type`. With `rab_Yes` the lock label follows
        /// `IsVerLocked` and a lock forces type 1. With `rab_No` the lock label is hidden and type
        /// is always 1. If neither is checked, nothing changes.
        /// </summary>
        public void getTarget() {
            if (main.rab_Yes.Checked) {
                main.lblVerLockMsg.Visible = IsVerLocked;
                if (IsVerLocked) {
                    main.lblPublish.Enabled = false;
                }
                target = 2;       //0 为PC， 1 为網頁， 2 为网页可玩性测试   3 下载到本地  
                type = 0;
                if (IsVerLocked) {
                    type = 1;
                }
            }
            else if (main.rab_No.Checked) {
                main.lblVerLockMsg.Visible = false;
                // The button is usable only once the editor's background upload is complete and
                // the check list has no red item.
                main.lblPublish.Enabled = main.progressBar_Upload.Value == 100 && !main.isHaveRed;
                target = 2;       //0 为PC， 1 为網頁， 2 为网页可玩性测试   3 下载到本地
                type = 1;
            }
        }
        /// <summary>
        /// 访问的返回码对应内容
        /// </summary>
        public Hashtable getHash() {
            // Keys are the progress codes returned by the status query. Codes -1 and 0 map to
            // empty text, and 1 to 9 describe queueing, checking, packing, publishing, done, error
            // and cancelled.
            return new Hashtable() {
                    {-1, "" },{0, "" },{1, "准备打包\n\n正在服务器排队，一般需要60秒左右" },{2, "开始打包" },{3, "校验状态\n\n云端正在校验文件，检查作品所需文件是否全部正常" },
                    {4, "打包中\n\n云端正在提取并分析您的作品资源" },{5, "压缩中\n\n正在编译为可执行的作品……" },
                    {6, "正在发布作品\n\n将作品上传到可下载（运行）的云空间" },
                    {7, "打包完成\n\n您可以请点击下面的【下载】或【打开】按钮，\n将作品下回本地或打开。" },
                    {8, "打包出错"},
                    {9, "打包取消" }

            };
        }
        /// <summary>
        /// Order matters here: flowers first, then the upload list is cleared and the publish
        /// button is judged by `IsToPackGame`. After that come the progress bar, the cover label,
        /// and finally the two server queries, whose answers arrive later through callbacks.
        /// </summary>
        public void init() {
            initFlowers();
            TempVar.Files.clearUploadList();
            // The button needs both the lock rule (not locked, or offline chosen) and no pending
            // uploads.
            main.lblPublish.Enabled = (!IsVerLocked || !main.rab_Yes.Checked) && IsToPackGame();
            TempVar.Files.GetSysFileCount();
            int p = TempVar.Files.GetUploadRate();
            main.progressBar_Upload.Value = p;
            main.label_UploadRate.Text = p.ToString() + "%";
            // Anything below 100% means files are still going up. The timer then keeps calling
            // `checkUpFileStatus` until the rate reaches 100.
            if (p != 100) {
                isLoadingFile = true;
                main.timerUpFile.Start();
            }
            else {
                // When the upload is already complete, the red-warning state replaces the
                // pending-upload test for the button.
                main.lblPublish.Enabled = (!IsVerLocked || !main.rab_Yes.Checked) && !main.isHaveRed;
            }

            //封面图片处理
            int pyindex = 0, pynumber = 0, pyother = 0;     //中文拼音所占字数
            // A project with no cover gets the literal "默认". `Pack` and `AddImageFileUP` treat
            // that value as "generate a default cover".
            if (TempVar.Pdata.coverImage == null) {
                TempVar.Pdata.coverImage = "默认";
            }
            main.lblWeb.Tag = TempVar.Pdata.coverImage;
            foreach (char c in main.lblWeb.Tag.ToString()) {
                if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z')) {
                    pyindex++;
                }
                else if (c >= '0' && c <= '9') {
                    pynumber++;
                }
                else if (c == '\\' || c == '.' || c == ':' || c == '_' || c == '~' || c == '@' || c == '#' || c == '%' || c == '&' ||
                    c == '+' || c == '=' || c == '-' || c == '{' || c == '}') {
                    pynumber++;
                }
                else {
                    pyother++;
                }
                // Stops once the weighted width reaches 21, with integer halves. Fifty letters
                // stop after 42 characters (42/2 = 21), while 21 Chinese characters stop after 21.
                // A name shorter than the limit is read to its end.
                if (pyindex / 2 + pynumber / 2 + pyother >= 21) {
                    break;
                }
            }
            // The length is the number of characters processed, including the one that hit the
            // limit, so it never exceeds the string's length.
            main.lblWeb.Text = main.lblWeb.Tag.ToString().Substring(0, (pyindex + pynumber + pyother));

            main.lblMessage.Text = "-/-";
            main.lblMessage.Text += "\r\n正在读取打包状态请稍候...";
            main.lblMessage.Focus();
            //检测用户是否打包过该作品
            statusInit();


            // Also asynchronous. A locked answer switches the dialog to the offline option in
            // `aft_lock_eventSuccess`.
            InitVerLock();
        }

        /// <summary>
        /// Asks the project API whether this project's version is locked. The project ID is sent
        /// hex-encoded through `WebClass.StrToHex`.
        /// </summary>
        private void InitVerLock() {
            #region 获取指定作品是否版本上锁的信息
            AsyncFetchurlTask aft_lock = new AsyncFetchurlTask();
            aft_lock.eventSuccess += new TaskEventHandler(aft_lock_eventSuccess);
            aft_lock.load(WebClass.BASE_CG_URL + "/interapi/project/v1/list/get_lock_version_set?sessionid=" + TempVar.uInfo.SessionId + "&guid=" + WebClass.StrToHex(TempVar.Pdata.ProjectHard.ID), false, false, "");
            #endregion
        }
        /// <summary>
        /// Only a reply with `ret` "1" is used. `code` "1" means locked, and the offline option is
        /// then checked so a locked project is not published online by default.
        /// </summary>
        private void aft_lock_eventSuccess(TaskEvent t) {
            TaskEventFetchurl tef = (TaskEventFetchurl)t;
            Hashtable ht = WebClass.jsonToHash(tef.content);
            if (ht["ret"].ToString() == "1") {
                IsVerLocked = (ht["code"] != null && ht["code"].ToString() == "1");
                if (IsVerLocked) {
                    main.rab_No.Checked = true;
                }
            }
        }
        /// <summary>
        /// 初始化花朵参数
        /// </summary>
        private void initFlowers() {
            // `currentFlowers` is the computed maximum. If no check has been recorded
            // (`AutoCheckFlowers` -1 or `IsNewCheck` false), the spinner shows it with an info
            // label. Otherwise the user's saved value is shown, and a warning appears when the
            // computed maximum differs from the one stored at the last check.
            currentFlowers = ProjectClass.GetUseFlowerMax();
            if (TempVar.Pdata.AutoCheckFlowers == -1 || !TempVar.Pdata.IsNewCheck) {
                main.nudFlowerCount.Value = currentFlowers;
                main.lblFlowersInfo.Visible = true;
            }
            else {
                main.nudFlowerCount.Value = TempVar.Pdata.UserFowers;
                main.lblFlowersInfo.Visible = false;
                main.lblFlowerWarning.Visible = currentFlowers != TempVar.Pdata.AutoCheckFlowers;
            }
        }
        /// <summary>
        /// Called only on the success paths of a publish. It saves the chosen count and, on the
        /// first publish, records the computed maximum as the baseline `initFlowers` compares
        /// against later.
        /// </summary>
        private void SetFlowersResult() {
            TempVar.Pdata.UserFowers = (int)main.nudFlowerCount.Value;
            if (TempVar.Pdata.AutoCheckFlowers == -1 || !TempVar.Pdata.IsNewCheck) {
                TempVar.Pdata.AutoCheckFlowers = currentFlowers;
                TempVar.Pdata.IsNewCheck = true;
            }
        }

        /// <summary>
        /// May be called from a non-UI thread, so it re-enters itself on the dialog's thread
        /// through `Invoke`. A null or disposed dialog is ignored.
        /// </summary>
        public void showCheckResult() {
            if (main == null) {
                return;
            }
            if (main.IsDisposed) {
                return;
            }
            if (main.InvokeRequired) {
                main.Invoke(new Flush1(showCheckResult));
                return;
            }

            if (main.isHaveRed) {
                main.lblPublish.Enabled = false;    //如果已经显示了警告则发布按钮不可用
                main.lblMessage.Text = "您的作品存在错误呢QAQ，去检查一下吧~";
                // Switches the dialog to the second tab so the user sees the red items.
                main.TabClick(main.label_tab2, null);
            }
        }
        private delegate void EnableChangeDelegate();
        private delegate void Flush1();
        private delegate void packSuccess();
        private delegate void showMessage(string meg);
        /// <summary>
        /// Computed flower maximum from `initFlowers`, kept so `SetFlowersResult` can store it.
        /// </summary>
        private int currentFlowers;
        /// <summary>
        /// Worker thread started by `Pack`. `disopseThread` aborts it.
        /// </summary>
        private System.Threading.Thread packerthread;
        private EnableChangeDelegate ecd;
        private packSuccess pecd;
        /// <summary>
        /// `reader`, `name`, `md5` and `size` are scratch state while one `Map.bin` is parsed. The
        /// callbacks overwrite them on every pass.
        /// </summary>
        private ReadData reader;
        private string name;
        private string md5;
        private int size;
        private byte[] mapbinBytes;
        private showMessage secd;
        /// <summary>
        /// Download tasks still in flight during verification. Finished or retried tasks are
        /// removed, and `clearTask` stops whatever is left.
        /// </summary>
        List<AsyncFetchurlTaskCloud> downVerList;


        /// <summary>
        /// 判断是否对游戏进行了打包
        /// </summary>
        public bool IsToPackGame() {
            try {
                TempVar.Files.ScanGameUsedFiles(true);
            }
            catch {
                return false;
            }
            if (TempVar.Files.IsHaveUploadTask) {
                if (TempVar.Files.UpErrorList.Count > 0) {
                    TempVar.Files.ReStartAllErrorTask();
                }
                return false;
            }
            else {
                return true;
            }
        }

        /// <summary>
        /// Queries the pack status for this project and target. The reply is decoded in
        /// `aft_eventSuccess`, and a network failure goes to `aft_eventError`.
        /// </summary>
        private void statusInit() {
            AsyncFetchurlTaskCloud aft = new AsyncFetchurlTaskCloud();
            aft.eventError += new TaskEventHandler(aft_eventError);
            aft.eventSuccess += new TaskEventHandler(aft_eventSuccess);
            string url = WebClass.getBaseUrl() + "o_pkg_query.php?" +
                "sessionid=" + TempVar.uInfo.SessionId + "&" +
                "pguid=" + TempVar.Pdata.ProjectHard.ID + "&" +
                "target=" + target;

            aft.load(url, "", false);

        }
        void aft_eventSuccess(TaskEvent t) {
            TaskEventFetchurl tef = (TaskEventFetchurl)t;
            // Only element 0, the progress code, is used here. `errorMsg` now holds either the
            // game URL or the server message.
            int returnvalue = ReturnMsgToUserMsg(tef.content, ref errorMsg)[0];
            // The open and copy links appear only for a finished pack (code 7).
            main.lblCopyUrl.Visible = main.lblOpenGame.Visible = returnvalue == 7;
            // Negative codes mean the request failed. The button is disabled and the server's
            // explanation is appended.
            if (returnvalue < 0) {
                main.lblPublish.Enabled = false;
                main.lblMessage.Text += "\r\n" + errorMsg;
                return;
            }
            if (returnvalue == 7 || returnvalue == 8) {
                if (returnvalue == 7) {
                    main.lblMessage.Text = "打包完成";
                    downLoadUrl = errorMsg;
                    showFinishURL();
                }
                else if (returnvalue == 8) {
                    // `getMsg` splits at '#', so "打包错误：" becomes the heading and the server text
                    // is wrapped beneath it.
                    main.lblMessage.Text += "\r\n" + getMsg("打包错误：#" + errorMsg);
                }
            } else if (returnvalue == 0) {
                main.lblMessage.Text = "";
                downLoadUrl = "";                   // nothing published for this project: it has no game of its own yet
                MakePack_New.webindex = "-1";
            }
        }

        /// <summary>
        /// Each failure re-sends the status query while `restart_count` is above 0. Starting from
        /// 20, that allows 20 retries before the button is disabled and a network error is shown.
        /// </summary>
        void aft_eventError(TaskEvent t) {
            if (restart_count > 0) {
                main.lblMessage.Text = "\r\n网络异常，正在重试（" + restart_count + "/20 次）";
                restart_count--;
                statusInit();
            } else {
                main.lblMessage.Text = "\r\n网络异常....QAQ";
                main.lblPublish.Enabled = false;
            }

        }


        /// <summary>
        /// Retry budget for `statusInit`. It is never reset, so it covers the lifetime of this
        /// object.
        /// </summary>
        int restart_count = 20;
        /// <summary>
        /// 根据访问返回的信息处理，用户希望看到的打包情况
        /// </summary>
        /// <param name="msg">返回的信息</param>
        /// <param name="rm">返回的提示文本</param>
        /// <returns>返回的编码</returns>
        private int[] ReturnMsgToUserMsg(string msg, ref string rm) {
            string _msg = msg;
            // `HashToString` turns the parsed JSON values into strings so they can be cast and
            // compared as strings below.
            Hashtable ht = ProjectClass.HashToString(WebClass.jsonToHash(_msg));
            rm = (string)ht["progress"] == "7" ? (string)ht["url"] : (string)ht["msg"];
            // A missing `url` or `msg` leaves `rm` null, and callers concatenate it, so it is
            // normalised to empty.
            if (rm == null) rm = "";
            if (((string)ht["ret"]) == "1") {
                int progress = Convert.ToInt32((string)ht["progress"]);
                switch (progress) {
                    case 1:
                        return new int[2] { progress, int.Parse((string)ht["wait_count"]) };
                    default:
                        return new int[1] { progress };
                }
            }
            else {
                if (ht["code"] == null) {
                    return new int[1] { -1 };
                }
                string _rm = ProjectClass.getPackErrorMsg(Convert.ToInt32(ht["code"].ToString()));
                if (_rm != "") {
                    rm = _rm;
                }
                return new int[1] { -1 };
            }
        }

        private string msg = "";
        /// <summary>
        /// Set by `GetUserStatus` when the server's `super_flag` is 1. It switches `client_type` to
        /// "3" in the publish request.
        /// </summary>
        bool isSuperUser = false;   //是否具备超级用户权限
        /// <summary>
        /// Text before the first '#' becomes the heading, followed by a blank line. Text after it
        /// is wrapped into lines of at most `length` width units, each indented four spaces and
        /// separated by blank lines. Text after a second '#' is dropped. Without '#', the whole
        /// message is the heading. Null or empty input gives "".
        /// </summary>
        public string getMsg(string msg, int length = 42) {
            if (msg == null || msg == "") return "";
            string[] message_ = System.Text.RegularExpressions.Regex.Split(msg, "#");
            int index = 0;
            string msgRetrun = message_[0] + "\n\n";
            string msgLine = "";
            //用来保存每行文字的变量
            msg = message_.Length >= 2 ? message_[1] : "";
            //用来保存用户传递的msg
            while (msg.Length > 0) {
                // When a line is full, the else branch closes it without consuming a character, so
                // the next loop turn starts a fresh line with the same character.
                if (index < length) {
                    //如果该行没有填满
                    string word = msg.Substring(0, 1);  //先截取一个字符
                    //截取一个进行判断
                    byte[] byte_word = System.Text.Encoding.Default.GetBytes(word);
                    // A character that needs more than one byte in the system's default encoding
                    // counts as two units. A line can therefore reach 43 units when a wide
                    // character arrives at 41.
                    if (byte_word.Length > 1) index += 2;
                    else index++;
                    //补充该行
                    msgLine += word;
                    //截取之后删除
                    msg = msg.Remove(0, 1);
                }
                else {
                    //结束该行
                    msgRetrun += "    " + msgLine + "\n\n";
                    msgLine = "";
                    index = 0;
                }
            }
            if (msgLine != "") {
                //结束该行
                msgRetrun += "    " + msgLine;
            }
            return msgRetrun;
        }

        /// <summary>
        /// Called on the timer. While the editor's own upload runs it shows that rate. Otherwise it
        /// shows `uploadRate_p`, which the publish thread sets. Reaching 100 stops the timer and
        /// re-applies the lock and red-warning rule to the button.
        /// </summary>
        public void checkUpFileStatus() {
            //获得进度显示
            int progress = 0;
            if (isLoadingFile) {
                progress = TempVar.Files.GetUploadRate();
                // A background upload failure stops polling and takes the uploader offline. It
                // then shows a busy message in a modal box and closes the dialog, so nothing after
                // this point runs.
                if (TempVar.Files.isHasException()) {
                    //如果产生异常脱离后台状况
                    isLoadingFile = false;
                    main.lblPublish.Enabled = false;
                    main.timerUpFile.Stop();
                    TempVar.Files.OnOffLine();
                    MessageBoxEx mbe = new MessageBoxEx("打包提示", "", "橙娘的服务器现在有点忙，\n\n请休息一段时间再来打包。", 1, 0, false, "", "取消", "确定");
                    mbe.ShowDialog();
                    main.Close();
                    return;
                }
            }
            else {
                progress = uploadRate_p;
            }
            //显示进度
            main.progressBar_Upload.Value = progress;
            main.label_UploadRate.Text = progress.ToString() + "%";
            if (progress == 100) {
                isLoadingFile = false;
                main.lblPublish.Enabled = (!IsVerLocked || !main.rab_Yes.Checked) && !main.isHaveRed;
                main.timerUpFile.Stop();
            }
        }

        /// <summary>
        /// Appends the finished address to the status text. With `target` 2 it is labelled as an
        /// open address, otherwise as a download address.
        /// </summary>
        private void showFinishURL() {
            string info = "作品" + (target == 2 ? "打开" : "下载") + "地址可以直接分享给您的朋友哦~\n\n";
            main.lblMessage.Text += ("\r\n作品" + (target == 2 ? "打开" : "下载") + "地址：" + downLoadUrl);
        }

        /// <summary>
        /// 检测是否具备打包条件；
        /// </summary>
        /// <param name="tage">目标平台，有 1：PC，2：网页</param>
        public List<DataItem> ProjectFileSize(int tage) {
            List<DataItem> list = new List<DataItem>();
            // `allFile` is loaded but not read further in this method.
            List<MakePake_F.FileActive> allFile = MakePake_F.GameUserFiles();
            //各类检测功能
            if (tage == 4 || tage == 10) {
                //大小测试
                List<int> btns = Dialog._10.ButtonForPhone.GetUIButton();
                foreach (int item in btns) {
                    AvgButton btn = TempVar.Pdata.System.Buttons[item];
                    string oriName = TempVar.ProjectPath + "\\Graphics\\Button\\" + btn.MoveImage.name;
                    Bitmap oriImage = (Bitmap)ImageClass.loadImage(oriName);
                    if (oriImage != null) {
                        // A button image is flagged only when it is both narrower than 55 and
                        // lower than 45 pixels. A 50×60 image passes. Each image is disposed after
                        // measuring so the file is not held open.
                        if (oriImage.Width < 55 && oriImage.Height < 45) {
                            list.Add(new DataItem(btn.MoveImage.name, ("按钮" + btn.Name + "尺寸过小，在手机端无法点击"), true, "", -1));
                        }
                        oriImage.Dispose();
                    }
                    oriName = TempVar.ProjectPath + "\\Graphics\\Button\\" + btn.NoneImage.name;
                    oriImage = (Bitmap)ImageClass.loadImage(oriName);
                    if (oriImage != null) {
                        if (oriImage.Width < 55 && oriImage.Height < 45) {
                            list.Add(new DataItem(btn.NoneImage.name, ("按钮" + btn.Name + "尺寸过小，在手机端无法点击"), true, "", -1));
                        }
                        oriImage.Dispose();
                    }
                }
            }
            // Without a valid start map the game cannot begin, so this item is flagged `true`.
            if (!ProjectClass.ExistsMapId(TempVar.Pdata.System.StartMapId)) {
                list.Add(new DataItem("起始剧情：" + TempVar.Pdata.System.StartMapId, "起始剧情不存在", true, "", -1));
            }
            //系统页面项目名称
            if (ProjectClass.isDefaultName()) {
                list.Add(new DataItem("作品标题为：" + TempVar.Pdata.Story_tree.ProjectName, "建议给作品换个新颖的名字", false, "", -1));
            }
            //检查默认标题
            if (ProjectClass.isDefalutTitle()) {
                list.Add(new DataItem("作品标题界面为默认", "可以尝试换个标题界面", false, "", -1));
            }
            // Reset here so counts describe one full pass. `CheckEventCommand` needs this list to
            // be non-null.
            eventCountList = new List<EventCount>();
            foreach (MapInfo itemA in TempVar.Pdata.Story_tree.List) {
                // Story maps use type 0, which needs the map for labels and display indexes. The
                // UI, control and float-button passes below use types 1 to 4.
                list = CheckEventCommand(itemA.List, 0, list, itemA);
            }
            //高级UI界面
            foreach (CustomUIData itemA in TempVar.Pdata.System.CUIList) {
                list = CheckEventCommand(itemA.LoadEvent, 1, list, null, itemA);
                list = CheckEventCommand(itemA.AfterEvent, 2, list, null, itemA);
                int cuiiIndex = 0;
                foreach (CustomUIItem itemB in itemA.ControlList) {
                    // The counter increases for every control, not only buttons, so a message
                    // names the control's 1-based position in the full control list.
                    cuiiIndex++;
                    if (itemB.Type == CustomUIItem.controlType.Button) {
                        list = CheckEventCommand(itemB.EventList, 3, list, null, itemA, cuiiIndex);
                    }
                }
            }
            foreach (FloatButtonData itemFBD in TempVar.Pdata.System.FBtnList) {
                // Float-button events have no map and no custom UI, so null and 0 are passed and
                // the button data goes last.
                list = CheckEventCommand(itemFBD.EventList, 4, list, null, null/*本几种情况没有第一个参数（地图数据）*/, 0/*没有第五个参数（编号）*/, itemFBD);
            }

            if (missedProjFiles != null && missedProjFiles.Count > 0) {

                foreach (string item in missedProjFiles) {
                    string resPath = item;
                    // The extension is whatever follows the last '.'. A name without '.' yields
                    // the whole name.
                    string exName = (resPath.Substring(resPath.LastIndexOf(".") + 1));
                    if (exName.Equals("oafx")) {
                        list.Add(new DataItem(resPath, ("缺少必要文件"), true, "", -1));
                    }
                    else {
                        list.Add(new DataItem(resPath, ("缺少必要文件"), false, "", -1));
                    }
                }
            }


            if (tage == 1) {
                long result = ProjectClass.ProjectSize();
                // 62914560 bytes is 60 × 1024 × 1024. An unknown size (-1) is also reported.
                if (result == -1 || result > 62914560) list.Add(new DataItem("作品大于60MB", "PC端无法打包", false, "", -1));
            }
            else {
                List<string> pic = getPicSize();
                if (pic.Count != 0) {
                    StringBuilder sa = new StringBuilder();
                    foreach (string item in pic) {
                        string resPath = item;
                        // Entries arrive as "/Graphics/Half/x.png". Dropping the leading '/' and
                        // flipping slashes gives "Graphics\Half\x.png" for display.
                        string detail = resPath.Substring(1, resPath.Length - 1).Replace("/", "\\");
                        list.Add(new DataItem(detail, ("图片素材过大,可能导致手机端无法正常运行,最好保证工程文件夹内每个图片自身的长宽合计小于4000"), false, "", -1));
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// 参数集合列表中，如果发现特定的行为编码，则执行查找播放文件等内容
        /// </summary> 
        /// <param name="ecList">参数集合</param>
        /// <param name="type">事件类型（主剧情树/高级UI等模式）</param>
        /// <param name="list">检查结果列表</param>
        /// <param name="map">主剧情树模式下，使用此项结果表示当前地图数据结构模式</param>
        /// <param name="cuid">高级UI模式下，使用此项结果表示当前地图数据结构模式</param>
        /// <param name="cuiiIndex">高级UI模式下，使用此项作为当前高级UI控件的下标</param>
        private List<DataItem> CheckEventCommand(List<EventCommand> ecList, int type, List<DataItem> list, MapInfo map = null, CustomUIData cuid = null, int cuiiIndex = 0, FloatButtonData fbd = null) {
            EventCommand ecTemp = null;
            bool haveJump = false;
            string errMsgParent = "";
            switch (type) {
                case 0: errMsgParent = "剧情树:" + map.Id.ToString(); break;
                case 1: errMsgParent = "高级UI:" + cuid.Name + "的界面初始化事件"; break;
                case 2: errMsgParent = "高级UI中:" + cuid.Name + "的界面生成事件"; break;
                case 3: errMsgParent = "高级UI:" + cuid.Name + "的第" + cuiiIndex.ToString() + "个控件的事件"; break;
                case 4: errMsgParent = "悬浮按钮:" + fbd.Name + "的事件"; break;
            }
            for (int i = 0; i < ecList.Count; i++) {
                EventCommand ec = ecList[i];
                // Linear search by code. The first occurrence adds an entry with count 1, and
                // later ones increment it.
                EventCount ecCount = eventCountList.Find(t => t.EventId == (int)ec.Code);
                if (ecCount != null) {
                    ecCount.EventSum += 1;
                }
                else {
                    eventCountList.Add(new EventCount((int)ec.Code, 1));
                }
                if (ec.Code == EventCommand.EventID.JumpMapIndex || ec.Code == EventCommand.EventID.JumpTitle) {
                    haveJump = true;
                }
                if (ec.Code == EventCommand.EventID.JumpMapIndex || ec.Code == EventCommand.EventID.Continue) {
                    if (ProjectClass.ExistsMapId(Convert.ToInt32(ec.Parameter[0])) == false) {
                        // Story maps report the row index from `ProjectClass.getItemIndex`. Other
                        // lists report the raw position `i`.
                        int itemIndex = type == 0 ? ProjectClass.getItemIndex(map, i) : i;
                        // The label is the command code's name without its first two characters,
                        // plus the target's display parameter (index 2 for `JumpMapIndex`, 1 for
                        // `Continue`).
                        list.Add(new DataItem(ec.Code.ToString().Substring(2) + ec.Parameter[ec.Code == EventCommand.EventID.JumpMapIndex ? 2 : 1], "剧情不存在", true, errMsgParent, itemIndex));
                    }
                }
                else if (ec.Code == EventCommand.EventID.LoadUIEvent) {
                    if (ProjectClass.ExistsUI(Convert.ToInt32(ec.Parameter[0])) == false) {
                        int itemIndex = type == 0 ? ProjectClass.getItemIndex(map, i) : i;
                        // The UI number is shown 1-based and zero-padded to four digits, so
                        // parameter "0" displays as "0001".
                        list.Add(new DataItem("呼叫界面" + string.Format("{0:D4}", (Convert.ToInt32(ec.Parameter[0]) + 1)), "呼叫界面不存在", true, errMsgParent, itemIndex));
                    }
                }
                else if (ec.Code == EventCommand.EventID.ShowImage) {
                    // When a twelfth parameter exists and equals "1", the image file is not
                    // checked.
                    if (ec.Parameter.Length > 11 && ec.Parameter[11] == "1") {
                        continue;
                    }
                    else if (ProjectClass.ExistsFile(ec.Parameter[1]) == false) {
                        int itemIndex = type == 0 ? ProjectClass.getItemIndex(map, i) : i;
                        list.Add(new DataItem(ec.Parameter[1], ec.Code.ToString().Substring(2) + "文件不存在", true, errMsgParent, itemIndex));
                    }
                }
                else if (ec.Code == EventCommand.EventID.MovieEvent) {
                    // An empty name, or one for which `FileClass.getEndFile` returns a string as
                    // long as the whole parameter, skips the movie file check.
                    if (ec.Parameter[1] == "") {
                        continue;
                    }
                    else if (FileClass.getEndFile(ec.Parameter[1]).Length == ec.Parameter[1].Length) {
                        continue;
                    }
                    else if (ProjectClass.ExistsFile(ec.Parameter[1]) == false) {
                        int itemIndex = type == 0 ? ProjectClass.getItemIndex(map, i) : i;
                        list.Add(new DataItem(ec.Parameter[1], ec.Code.ToString().Substring(2) + "文件不存在", true, errMsgParent, itemIndex));
                    }
                }
                else if (ec.Code == EventCommand.EventID.PlayBGM || ec.Code == EventCommand.EventID.PlayBGS || ec.Code == EventCommand.EventID.PlaySE || ec.Code == EventCommand.EventID.PlayVoice) {
                    if (ec.Parameter[0] == "") {
                        continue;
                    }
                    else if (!ProjectClass.ExistsFile(ec.Parameter[0], true)) {
                        int itemIndex = type == 0 ? ProjectClass.getItemIndex(map, i) : i;
                        list.Add(new DataItem(ec.Parameter[0], "音乐文件不存在", true, errMsgParent, itemIndex));
                    }
                }

                else if (EventClass.IsEiffStart(ec) || ec.Code == EventCommand.EventID.Round) {
                    ecTemp = ec;
                    for (int j = i + 1; j < ecList.Count; j++) {
                        EventCommand ec1 = ecList[j];
                        // Finding the match clears `ecTemp`. A non-null `ecTemp` after the loop
                        // therefore means no end was found.
                        if (EventClass.ReturnEventEnd(ecTemp.Code) == ec1.Code && ec1.Indent == ecTemp.Indent) {
                            ecTemp = null;
                            break;
                        }
                    }
                    //未找到结束项
                    if (ecTemp != null) {
                        int itemIndex = type == 0 ? ProjectClass.getItemIndex(map, i) : i;
                        string _ecTemp = "";

                        switch (ec.Code) {
                            case EventCommand.EventID.ImageChoice: _ecTemp = "图片选项未找到选项结束项"; break;
                            case EventCommand.EventID.TextOption: _ecTemp = "文本分歧未找到选项结束项"; break;
                            case EventCommand.EventID.Choice: _ecTemp = "文本分歧未找到选项结束项"; break;
                            case EventCommand.EventID.Condition: _ecTemp = "条件分歧未找到[分歧结束项]"; break;
                            case EventCommand.EventID.ChoiceWindow: _ecTemp = "条件分歧未找到[分歧结束项]"; break;
                            case EventCommand.EventID.TextOptionWithCover: _ecTemp = "文本分歧未找到选项结束项"; break;
                            case EventCommand.EventID.Round: _ecTemp = "循环未找到[以上反复]项"; break;
                            default: break;
                        }

                        list.Add(new DataItem("结束项丢失", _ecTemp, true, errMsgParent, itemIndex));
                    }
                    //判断[除此之外项]
                    if (ec.Code == EventCommand.EventID.Condition || ec.Code == EventCommand.EventID.ChoiceWindow) {
                        if (
                            ec.Code == EventCommand.EventID.Condition && ec.Parameter[4] == "1" ||
                            ec.Code == EventCommand.EventID.ChoiceWindow && ec.Parameter[1] == "1"
                            ) {
                            ecTemp = ec;
                            for (int j = i + 1; j < ecList.Count; j++) {
                                EventCommand ec1 = ecList[j];
                                if (ec1.Code == EventCommand.EventID.Else && ec1.Indent == ecTemp.Indent) {
                                    ecTemp = null;
                                    break;
                                }
                            }
                        }
                    }
                    // `ecTemp` is non-null here when one of the searches above found no match.
                    if (ecTemp != null) {
                        int itemIndex = type == 0 ? ProjectClass.getItemIndex(map, i) : i;
                        list.Add(new DataItem("条件分歧项丢失", "条件分歧未找到[除此之外项]", true, errMsgParent, itemIndex));
                    }
                }
                else if (ec.Code == EventCommand.EventID.People) {
                    // A People command with no text id, or a negative one, is given the next
                    // TextIndex. Running the check therefore changes project data. Plain
                    // dialogues (nine fields, as the batch import writes them) have no id field.
                    int textId;
                    if (ec.Parameter.Length > 18 && (!int.TryParse(ec.Parameter[18], out textId) || textId < 0)) {
                        // For example, with `TextIndex` at 40 the command receives "40" and the
                        // counter moves to 41.
                        ec.Parameter[18] = TempVar.Pdata.TextIndex.ToString();
                        TempVar.Pdata.TextIndex++;
                    }

                    // An empty face field means no portrait, so there is nothing to check.
                    if (ec.Parameter[3] == "") {
                        //无图片
                        continue;
                    }
                    else if (!ProjectClass.ExistsFile("Face\\" + ec.Parameter[3])) {
                        int itemIndex = type == 0 ? ProjectClass.getItemIndex(map, i) : i;
                        list.Add(new DataItem(("Face\\" + ec.Parameter[3]), ec.Code.ToString().Substring(2) + "头像不存在", true, errMsgParent, itemIndex));
                    }
                }
                // For story maps only, the no-jump advice is added once, when the last command is
                // reached and none of the earlier ones jumped. An empty map adds nothing because
                // the loop never runs.
                if (type == 0) {
                    if (i == map.List.Count - 1 && haveJump == false) {
                        list.Add(new DataItem(map.Name, "该剧情不包含剧情跳转", false, errMsgParent, 0));
                    }
                }
            }
            return list;
        }
        /// <summary>
        /// 检测要打包的文件夹内图片大小是否会超过手机最大值
        /// </summary>
        private List<string> getPicSize() {
            //创建文件
            FileClass.BulidDir(TempVar.ProjectPath + "\\Graphics\\Background");
            FileClass.BulidDir(TempVar.ProjectPath + "\\Graphics\\Other");
            FileClass.BulidDir(TempVar.ProjectPath + "\\Graphics\\Half");
            FileClass.BulidDir(TempVar.ProjectPath + "\\Graphics\\Button");

            List<string> temp = new List<string>();

            addBorderPic(temp, "Background");
            addBorderPic(temp, "Other");
            addBorderPic(temp, "Half");
            addBorderPic(temp, "Button");

            return temp;
        }

        /// <summary>
        /// 检测图片大小，如果大于手机应用可兼容的尺寸的则 添加进该列表（temp）
        /// </summary>
        /// <param name="temp">存储文件相对工程文件的link列表</param>
        /// <param name="path">文件类型</param>
        private bool addBorderPic(List<string> temp, string path) {
            try {
                DirectoryInfo root = new DirectoryInfo(TempVar.ProjectPath + "\\Graphics\\" + path);
                FileInfo[] list = root.GetFiles();
                for (int i = 0; i < list.Length; i++) {
                    if (list.Length > 0 && judgeExtension(list[i])) {
                        System.Drawing.Image bitSource = ImageClass.loadImage(list[i].DirectoryName + "\\" + list[i].Name);
                        if (bitSource.Width + bitSource.Height >= 4000)
                            temp.Add("/Graphics/" + path + "/" + list[i].Name.ToString());
                        // Disposing releases the file handle the image load holds.
                        bitSource.Dispose();
                    }
                }
                return true;
            }
            catch {
                return false;
            }
        }
        /// <summary>
        /// 格式过滤
        /// </summary>
        private bool judgeExtension(FileInfo file) {
            if (file.Extension == ".jpg" || file.Extension == ".JPG" || file.Extension == ".png" || file.Extension == ".PNG"
                || file.Extension == @".bmp" || file.Extension == @".BMP" || file.Extension == @".jpge" || file.Extension == @".JPGE"
                ) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sends `add_book_game`, or `edit_book_game` when `hadBook` is true. The signature is
        /// `MakePack_New.makeMd5` over the four parameters sorted by `SortComparer` and joined as
        /// "key=value&amp;key=value". The URL itself keeps a fixed order. The reply is parsed but
        /// not inspected, so any completed request returns true. An exception shows a message and
        /// returns false.
        /// </summary>
        public bool addBook(int index, int gindex, bool hadBook = false) {
            string strURL = MakePack_New.baseUrl;
            try {
                if (!hadBook) {
                    List<Dialog._11.MakePack_New.SortObject> list = new List<Dialog._11.MakePack_New.SortObject>();
                    list.Add(new Dialog._11.MakePack_New.SortObject("action", "add_book_game"));
                    list.Add(new Dialog._11.MakePack_New.SortObject("uid", TempVar.uInfo.UID.ToString()));
                    list.Add(new Dialog._11.MakePack_New.SortObject("gindex", gindex.ToString()));
                    list.Add(new Dialog._11.MakePack_New.SortObject("bookid", index.ToString()));

                    list.Sort(new Dialog._11.MakePack_New.SortComparer());
                    string sortStr = "";
                    for (int i = 0; i < list.Count; i++) {
                        if (i != 0)
                            sortStr += "&" + list[i].Key + "=" + list[i].Value;
                        else
                            sortStr += list[i].Key + "=" + list[i].Value;
                    }
                    string param = "action=add_book_game&uid=" + TempVar.uInfo.UID + "&gindex=" + gindex + "&bookid=" + index;
                    string postUrl = strURL + param + "&sign=" + Dialog._11.MakePack_New.makeMd5(sortStr);
                    string result = WebClass.requestURL(postUrl);
                    System.Collections.Hashtable ht = WebClass.jsonToHash(result);
                }
                else {
                    List<Dialog._11.MakePack_New.SortObject> list = new List<Dialog._11.MakePack_New.SortObject>();
                    list.Add(new Dialog._11.MakePack_New.SortObject("action", "edit_book_game"));
                    list.Add(new Dialog._11.MakePack_New.SortObject("uid", TempVar.uInfo.UID.ToString()));
                    list.Add(new Dialog._11.MakePack_New.SortObject("gindex", gindex.ToString()));
                    list.Add(new Dialog._11.MakePack_New.SortObject("bookid", index.ToString()));

                    list.Sort(new Dialog._11.MakePack_New.SortComparer());
                    string sortStr = "";
                    for (int i = 0; i < list.Count; i++) {
                        if (i != 0)
                            sortStr += "&" + list[i].Key + "=" + list[i].Value;
                        else
                            sortStr += list[i].Key + "=" + list[i].Value;
                    }
                    string param = "action=edit_book_game&uid=" + TempVar.uInfo.UID + "&gindex=" + gindex + "&bookid=" + index;
                    string postUrl = strURL + param + "&sign=" + Dialog._11.MakePack_New.makeMd5(sortStr);
                    string result = WebClass.requestURL(postUrl);
                    System.Collections.Hashtable ht = WebClass.jsonToHash(result);
                }
                return true;
            }
            catch {
                MessageBox.Show("网络异常或您需要先发布一下作品呢");
                return false;
            }
        }
        /// <summary>
        /// 标签发布
        /// </summary>
        public void addTag() {
            // Tags can be sent only after a publish has produced an address on the expected base
            // host.
            if (downLoadUrl == null || !downLoadUrl.Contains(TempVar.base66Url)) {
                MessageBox.Show("您可能还没有发布过作品呢~请先尝试重新发布作品吧~");
                return;
            }
            if (target == 2) {
                // Removing the known prefixes leaves the game index, which is used as `gindex` and
                // as the number for the audit query.
                string temp = downLoadUrl.Replace(TempVar.base66Url + "game/", "");
                temp = temp.Replace("http://www.calranor.com/game/debug", "");
                temp = temp.Replace("debug/", "");
                tag_gindex = temp;
                tag_world = worlds;
                if (activitys != "无") {
                    tag_activity = activitys;
                }
                else {
                    tag_activity = "";
                }
                tag_list = "";
                foreach (var item in main.checkBoxCheckedText) {
                    tag_list += item + "，";
                }
                tag_list = tag_list.TrimEnd('，');
                // The tag file has four lines: index, world, activity, and the comma-joined tag
                // list.
                string testt = tag_gindex + "\r\n" + tag_world + "\r\n" + tag_activity + "\r\n" + tag_list;
                System.Text.UTF8Encoding u = new System.Text.UTF8Encoding();
                string tagFileText = u.GetString(u.GetBytes(testt));

                // The old file is removed and rewritten as UTF-8. `Encoding.UTF8` makes
                // `StreamWriter` emit a byte order mark.
                if (File.Exists(TempVar.ProjectPath + "\\ORG.tag"))
                    File.Delete(TempVar.ProjectPath + "\\ORG.tag");
                StreamWriter sw = new StreamWriter(TempVar.ProjectPath + "\\ORG.tag", false, Encoding.UTF8);
                try {
                    sw.WriteLine(tagFileText);
                }
                finally {
                    if (sw != null)
                        ((IDisposable)sw).Dispose();
                }

                //去官方检查该作品是否在审核状态内(2013.12.05-补充审核中状态-3)
                int auditStatus = -1;
                // A failing audit query counts as status 0, which lets the tags be sent.
                try {
                    auditStatus = Dialog._11.MakePack_New.CheckAudited(Convert.ToInt32(temp));
                }
                catch {
                    auditStatus = 0;
                }
                // `&&` binds tighter than `||`: tags are sent when the status is none of 2, 3 or
                // -6, or whenever `main.isEnd` is false.
                if (auditStatus != 2 && auditStatus != 3 && auditStatus != -6 || !main.isEnd) {
                    System.Collections.Hashtable ht = null;
                    string strURL = MakePack_New.baseUrl;
                    // The full-width commas used for display become ASCII commas before sending.
                    string temp_list = tag_list.Replace('，', ',');
                    if (tag_world != null && tag_world != "") {
                        temp_list += "," + tag_world;
                    }
                    if (tag_activity != null && tag_activity != "") {
                        temp_list += "," + tag_activity;
                    }
                    if (main.rabYes.Checked) {
                        temp_list += ",完结";
                    }
                    if (main.cboBooks.Text != "无" && main.cboBooks.Text != null && main.rabNoBook.Enabled) {
                        temp_list += "," + main.cboBooks.Text + ",小说";
                    }
                    if (!main.rabNoBook.Enabled) {
                        if (main.cboBooks.Text != "无" && main.cboBooks.Text != null)
                            temp_list += "," + main.cboBooks.Text + ",小说";
                        else
                            temp_list += ",小说";
                    }

                    string param = "action=put_tags&uid=" + TempVar.uInfo.UID + "&gindex=" + tag_gindex + "&screen_type=" + getScreenType() + "&tags=";
                    StringBuilder t1Builder = new StringBuilder();
                    // Each character is URL-encoded on its own, and encoded ones are upper-cased.
                    // For example, ',' becomes "%2c" and is appended as "%2C". Characters that
                    // encode to themselves are kept.
                    for (int j = 0; j < temp_list.Length; j++) {
                        string t = temp_list[j].ToString();
                        string k = HttpUtility.UrlEncode(t, Encoding.UTF8);
                        if (t == k) {
                            t1Builder.Append(t);
                        }
                        else {
                            t1Builder.Append(k.ToUpper());
                        }
                    }
                    List<MakePack_New.SortObject> list = new List<MakePack_New.SortObject>();
                    list.Add(new MakePack_New.SortObject("action", "put_tags"));
                    list.Add(new MakePack_New.SortObject("uid", TempVar.uInfo.UID.ToString()));
                    list.Add(new MakePack_New.SortObject("gindex", tag_gindex.ToString()));
                    list.Add(new MakePack_New.SortObject("screen_type", getScreenType().ToString()));
                    // The signed `tags` value is the same encoded string that goes into the URL,
                    // so the signature and the query agree.
                    list.Add(new MakePack_New.SortObject("tags", t1Builder.ToString()));

                    list.Sort(new MakePack_New.SortComparer());
                    string sortStr = "";
                    for (int i = 0; i < list.Count; i++) {
                        if (i != 0)
                            sortStr += "&" + list[i].Key + "=" + list[i].Value;
                        else
                            sortStr += list[i].Key + "=" + list[i].Value;
                    }


                    string signGet = Dialog._11.MakePack_New.makeMd5(sortStr);
                    string postUrl = strURL + param + t1Builder.ToString() + "&sign=" + signGet;

                    string result = WebClass.requestURL(postUrl);
                    ht = WebClass.jsonToHash(result);
                }
            }
            // `saveAddShow` and `noCheck` choose the closing message. Both are cleared so the next
            // save starts fresh.
            if (main.saveAddShow && main.noCheck) {
                MessageBox.Show("活动报名码还没检查哦，其他都保存成功！=。=", "提示");
            }
            else if (main.saveAddShow && !main.noCheck) {
                MessageBox.Show("保存成功！", "提示");
            }
            main.saveAddShow = false;
            main.noCheck = false;
        }
        /// <summary>
        /// 添加报名码填写（已用到的报名码）
        /// </summary>
        public void bmNumber() {
            //获得gindex
            string temp = downLoadUrl.Replace(TempVar.base66Url + "game/", "");
            temp = temp.Replace("http://www.calranor.com/game/debug", "");
            temp = temp.Replace("debug/", "");
            tag_gindex = temp;
            if (tag_gindex.ToString() == "") {
                return;
            }
            //去除填写报名码前后两端的“空格”
            TempVar.Pdata.sign_encode = TempVar.Pdata.sign_encode.Trim();
            if (target == 2) {
                string param = "action=set_student_game&uid=" + TempVar.uInfo.UID + "&gindex=" + tag_gindex + "&sign_encode=" + TempVar.Pdata.sign_encode;
                string strURL = MakePack_New.baseUrl;
                //排序
                List<MakePack_New.SortObject> list = new List<MakePack_New.SortObject>();
                list.Add(new MakePack_New.SortObject("action", "set_student_game"));
                list.Add(new MakePack_New.SortObject("uid", TempVar.uInfo.UID.ToString()));
                list.Add(new MakePack_New.SortObject("gindex", tag_gindex.ToString()));
                list.Add(new MakePack_New.SortObject("sign_encode", TempVar.Pdata.sign_encode));

                list.Sort(new MakePack_New.SortComparer());
                string sortStr = "";
                for (int i = 0; i < list.Count; i++) {
                    if (i != 0)
                        sortStr += "&" + list[i].Key + "=" + list[i].Value;
                    else
                        sortStr += list[i].Key + "=" + list[i].Value;
                }


                string signGet = Dialog._11.MakePack_New.makeMd5(sortStr);
                string postUrl = strURL + param + "&sign=" + signGet;

                string result = WebClass.requestURL(postUrl);
                System.Collections.Hashtable ht = WebClass.jsonToHash(result);
            }
        }
        /// <summary>
        /// Portrait screens (width less than height) give 1. Landscape and square screens give 0.
        /// </summary>
        private int getScreenType() {
            if (TempVar.Pdata.Screen_hash.Width < TempVar.Pdata.Screen_hash.Height) {
                return 1;
            }
            else {
                return 0;
            }
        }
        /// <summary>
        /// 打包
        /// </summary>
        public void Pack() {
            //重新判断封面是否存在
            if (!File.Exists(main.lblWeb.Tag.ToString())) {
                // Only the label text changes. `AddImageFileUP` decides from the `Tag` value
                // whether a default cover is generated.
                main.lblWeb.Text = "默认";
            }
            main.lblMessage.Text = "发布中...";
            main.lblCopyUrl.Enabled = main.lblOpenGame.Enabled = false;
            main.label2.Text = "打包进度";
            uploadRate_p = 0;

            if (main.checklist != null) {
                foreach (var temp in main.checklist) {
                    if (temp == null) {
                        continue;
                    }
                    if (temp.isRed) {
                        main.lblPublish.Enabled = false;
                        main.lblMessage.Text = "您的作品存在错误呢QAQ，\r\n\r\n请用内容检查来检查并修改一下吧。";
                        return;
                    }
                }
            }

            packerthread = new System.Threading.Thread(new ThreadStart(TEnableBtn));
            //设置打包按钮不可用
            main.lblPublish.Enabled = false;
            packerthread.SetApartmentState(System.Threading.ApartmentState.STA);
            packerthread.Start();
        }
        /// <summary>
        /// The body runs only when `InvokeRequired` is true, which holds on the worker thread
        /// `Pack` starts. Each step raises `uploadRate_p` by 11, from 11 to 55. A failing step
        /// calls `ShutReturn`, resets progress to 0 and stops.
        /// </summary>
        private void TEnableBtn() {
            try {
                if (main.lblPublish.InvokeRequired) {
                    //判断是否绑定手机号
                    bool bindphone = BindPhone("正在检测您是否绑定过手机号...");
                    if (!bindphone) {
                        ShutReturn(); uploadRate_p = 0; return;
                    }
                    uploadRate_p = 11;
                    // 判断工程创建者
                    int shutBack = GetUserStatus("正在验证用户信息...");
                    if (shutBack == -1) {
                        ShutReturn(); uploadRate_p = 0; return;
                    }
                    uploadRate_p = 22;
                    //获得版本 
                    HeadVersion = GetHeadVersion("正在从服务器获得最新版本...");
                    if (HeadVersion == -1) {
                        ShutReturn(); uploadRate_p = 0; return;
                    }
                    uploadRate_p = 33;
                    //生成并上传Mapbin
                    if (!ProjectClass.MakeMapbin()) {
                        ShutReturn(); uploadRate_p = 0; return;
                    }
                    if (!uploadMapBin("正在生成数据文件...")) {
                        MessageBox.Show("打包失败QAQ，上传数据文件失败.", "提示");
                        ShutReturn(); uploadRate_p = 0; return;
                    }
                    uploadRate_p = 44;
                    //上传系统文件
                    if (!uploadSysFile("正在上传数据文件...")) {
                        MessageBox.Show("打包失败QAQ，上传系统文件失败", "提示");
                        ShutReturn(); uploadRate_p = 0; return;
                    }
                    uploadRate_p = 55;

                    // With the save-publish option, the chain continues asynchronously through the
                    // verify callbacks. Without it, `followOperation` runs directly on this
                    // thread.
                    if (main.cboSavePublish.Checked) {
                        loadagain_list.Clear();
                        loadAgainCount = 0;
                        successCountLoadTotal = 0;
                        uploadCheck("正在校验...(请耐心等候一下哦)", true);

                    }
                    else { followOperation(); }
                }
            }
            catch (Exception ex) {
                // A failure after the success step (100) is not reported as a failed publish.
                if (!(ex is ThreadAbortException) && uploadRate_p != 100) {
                    MessageBox.Show("打包失败QAQ，请尝试重新打包", "提示");
                    ShutReturn();
                }
                uploadRate_p = 0;
                return;
            }
        }
        

        /// <summary>
        /// Second half of the publish: cover upload (66), publish request (77), command-count
        /// upload, statistics (88), flower baseline and update log, then 100, the map and tracking
        /// upload, and the success display.
        /// </summary>
        private void followOperation() {
            uploadRate_p = 66;
            if (!AddImageFileUP(TempVar.ProjectPath + "\\Graphics\\System\\web.jpg", HeadVersion + 1, "正在上传封面图...")) {
                ShutReturn(); uploadRate_p = 0; return;
            }
            uploadRate_p = 77;
            gameUrl = GetGamePath(HeadVersion + 1, ref messageTip, "橙娘正在努力地发布作品呢...");
            // An empty URL means the publish request failed. `msg` holds the server's reason and
            // is cleared after it is shown.
            if (gameUrl == "") {
                ShutReturn(); uploadRate_p = 0;
                MessageBox.Show("打包失败QAQ，发布作品失败-" + msg, "提示");
                msg = "";
                return;
            }
            #region 上传事件信息
            string json1 = "";

            if (eventCountList != null && eventCountList.Count > 0) {
                json1 = JsonConvert.SerializeObject(eventCountList);
                WebClass.UpEventSumMsg(json1, gIndex);
            }
            #endregion
            uploadRate_p = 88;
            bool mark = GetResult("正在取得发布信息...");
            SetFlowersResult();
            // Black text marks a real log. Gray is the placeholder colour set by `txtBox_Leave`.
            if (main.txtUpdateLog.Text.Trim() != "" && main.txtUpdateLog.ForeColor == Color.Black) {
                if (!SendUpdateLog(main.txtUpdateLog.Text.Trim(), gIndex, "")) {
                    MessageBox.Show("更新日志提交失败了，可以在网站个人中心后台重新编辑更新日志。", "提示");
                }
            }
            uploadRate_p = 100;
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "点击发布按钮", "客户端发布作品信息");
            // The map and the tracking packet go out before 发布完成 shows: closing the dialog aborts this thread.
            upMapAndPoint(mark);
            successReturn();
        }
        /// <summary>
        /// After a publish: the story map is uploaded (to the sign-in host of the settings) when the
        /// result was sent, and the release's tracking packet is sent.
        /// </summary>
        private void upMapAndPoint(bool b) {
            //上传地图数据
            if (b) {
                UploadHelper uploadHelper = new UploadHelper() { BaseUrl = WebClass.BASE_CG_URL + ApplicationConst.THE_POST_URL };
                // `int.Parse` requires the `gIndex` returned by `GetGamePath` to be numeric. The
                // story tree is sent as JSON with the new version number and the user id.
                uploadHelper.UploadJsonData(JsonConvert.SerializeObject(TempVar.Pdata.Story_tree), int.Parse(gIndex), (HeadVersion + 1).ToString(), TempVar.uInfo.UID);
                Console.WriteLine("地图文件上传结果：" + uploadHelper.StatusCode);
            }

            EventParamInfo eventParamInfo = new EventParamInfo();
            //埋点类型
            eventParamInfo.actId = BuryingPointType.ToolGameRelease;
            //是否发布成功
            eventParamInfo.IsSuccess = b;
            //参数的意思分别为：发布类型（0:联机发布，1:单机发布）、是否仅发布近修改的文件、使用的花币值、是否填写封面图片
            eventParamInfo.Parameters = new string[4] { main.rab_Yes.Checked ? "0" : "1", main.cboSavePublish.Checked.ToString(), main.nudFlowerCount.Value.ToString(), String.IsNullOrEmpty(TempVar.Pdata.coverImage) ? "false" : "true" };
            //开始时间
            eventParamInfo.StartTime = DateTime.Now;
            //是否登录
            eventParamInfo.IsLogin = TempVar.IsSigIning;
            // With no signed-in user, the tracking packet uses user id 0.
            if (TempVar.uInfo == null) {
                eventParamInfo.UserId = 0;
            }
            else {
                eventParamInfo.UserId = TempVar.uInfo.UID;
            }
            TempVar.BuryingPointSocketClient.SendMsg(JsonConvert.SerializeObject(eventParamInfo), eventParamInfo.UserId.ToString(), ProjectClass.ToolVersion);
        }
        /// <summary>
        /// `Invoke` waits until `EnableBtn` has run on the UI thread, so the button state is
        /// restored before the worker continues or returns.
        /// </summary>
        private void ShutReturn() {
            ecd = new EnableChangeDelegate(EnableBtn);
            main.lblPublish.Invoke(ecd);
        }
        /// <summary>
        /// Re-enables the button unless the version is locked with the online option chosen, then
        /// posts the failure text to the status label.
        /// </summary>
        private void EnableBtn() {
            if (IsVerLocked && main.rab_Yes.Checked) {
                main.lblPublish.Enabled = false;
            }
            else {
                main.lblPublish.Enabled = true;
            }
            secd = new showMessage(showMsg);
            main.lblMessage.BeginInvoke(secd, "打包失败QAQ.");
        }
        /// <summary>
        /// Runs `packSuccessShow` synchronously on the UI thread.
        /// </summary>
        private void successReturn() {
            pecd = new packSuccess(packSuccessShow);
            main.lblPublish.Invoke(pecd);
        }
        /// <summary>
        /// Shows the address and hint, reveals the open and copy links, stores the game index in
        /// `MakePack_New.webindex`, and restores the button under the lock rule. It then binds
        /// tags, and sends the sign-up code when the project has one.
        /// </summary>
        private void packSuccessShow() {
            downLoadUrl = gameUrl;
            secd = new showMessage(showMsg);
            main.lblMessage.BeginInvoke(secd, string.Format("发布完成！\r\n作品地址：{0}\r\n提示：{1}", downLoadUrl, messageTip));
            main.lblOpenGame.Visible = main.lblCopyUrl.Visible = main.lblOpenGame.Enabled = main.lblCopyUrl.Enabled = true;

            //保存下GINDEX
            MakePack_New.webindex = downLoadUrl.Replace(TempVar.base66Url + "game/", "");
            MakePack_New.webindex = MakePack_New.webindex.Replace("http://www.calranor.com/game/debug", "");
            MakePack_New.webindex = MakePack_New.webindex.Replace("debug/", "");
            if (IsVerLocked && main.rab_Yes.Checked) {
                main.lblPublish.Enabled = false;
            }
            else {
                main.lblPublish.Enabled = true;
            }
            //绑定标签
            main.PublishTag();
            //添加报名码填写（已用到的报名码）
            if (TempVar.Pdata.sign_encode != "" && TempVar.Pdata.sign_encode != null) {
                bmNumber();
                main.getTagList();
                main.signEcBindAc();
            }

        }
        /// <summary>
        /// 判断是否绑定过手机号
        /// </summary>
        public bool BindPhone(string message = "") {
            try {
                secd = new showMessage(showMsg); main.lblMessage.BeginInvoke(secd, message);
                #region 获得对应URL地址
                object[] urlparam = WebClass.GetPutUrl("/interapi/sso/v1/user/check_user_bind?");
                string pathstr = urlparam[0].ToString();
                string URL = urlparam[1].ToString();
                #endregion

                #region 提交上传函数
                //构造Hashtable对象
                Hashtable ht = new Hashtable();
                ht["uid"] = TempVar.uInfo.UID;
                //请求url参数
                string sb = WebClass.GetPutAction(ht, pathstr);
                // The request body is built by `WebClass.GetPutAction` and sent as UTF-8. The
                // reply bytes are decoded with the system default encoding before JSON parsing.
                Hashtable ht_rls = WebClass.jsonToHash(Encoding.Default.GetString(RENVALOR.Utils.PutUrl(URL, Encoding.UTF8.GetBytes(sb.ToString()))));
                #endregion

                if (ht_rls["ret"] != null && ht_rls["ret"].ToString() != "" && ht_rls["ret"].ToString() == "1" && ht_rls["data"] != null && ht_rls["data"].ToString() != "") {
                    //检测用户绑定手机号
                    secd = new showMessage(showMsg); main.lblMessage.BeginInvoke(secd, message);
                    Hashtable htData = WebClass.jsonToHash(ht_rls["data"].ToString());
                    if (htData["status"].ToString() == "1") {

                        Dialog._13.BindPhoneNumber phone = new Dialog._13.BindPhoneNumber();
                        phone.ShowDialog();  //弹出绑定手机
                        if (phone.isBindPhoneNumber == true) {
                            secd = new showMessage(showMsg); main.lblMessage.BeginInvoke(secd, "绑定手机号成功...");
                            return true;
                        }
                        else {
                            MessageBox.Show("打包失败QAQ，绑定手机号失败。", "提示");
                            return false;
                        }
                    }
                    else {
                        secd = new showMessage(showMsg); main.lblMessage.BeginInvoke(secd, "检测到您已绑定过手机号...");
                        return true;
                    }
                }
                else {
                    if (ht_rls["msg"].ToString() != "该账号已绑定手机") {
                        MessageBox.Show(ht_rls["msg"].ToString(), "提示");
                        return false;
                    }
                    else {
                        secd = new showMessage(showMsg); main.lblMessage.BeginInvoke(secd, "检测到您已绑定过手机号...");
                        return true;
                    }
                }


            }
            catch (Exception ex) {
                string URL = retutnURL() + "/pkg/game/check_proj_auth?guid=" + TempVar.Pdata.ProjectHard.ID + "&sessionid=***&target=" + target;
                Dictionary<string, string> param = new Dictionary<string, string>();
                param.Add("guid", TempVar.Pdata.ProjectHard.ID);
                param.Add("sessionid", "***");
                param.Add("target", target.ToString());
                ThreadMode.LogSvr.SendErrorLog(ProjectClass.ToolVersion, "打包：绑定手机号异常！\r\n" + ex.Message, 1, URL, param, "0", TempVar.uInfo.UID.ToString(), 1, false);
                System.Windows.Forms.MessageBox.Show("打包失败QAQ，绑定手机号异常。");
                return false;
            }
        }
        //判断工程创建者
        private int GetUserStatus(string message = "") {
            try {
                secd = new showMessage(showMsg); main.lblMessage.BeginInvoke(secd, message);
                string URL = retutnURL() + "/pkg/game/check_proj_auth?guid=" + TempVar.Pdata.ProjectHard.ID + "&sessionid=" + TempVar.uInfo.SessionId + "&target=" + target;

                Hashtable ht = WebClass.jsonToHash(WebClass.requestURL(URL));
                int ret = Convert.ToInt32(ht["ret"].ToString());

                if (ret == 1) {
                    int userStatus = Convert.ToInt32(ht["ret"].ToString());
                    if (Convert.ToInt32(ht["super_flag"].ToString()) == 1) {
                        isSuperUser = true;
                    }
                    return userStatus;
                }
                else if (ret == 0) {
                    int code = Convert.ToInt32(ht["code"].ToString());
                    if (code == 182) {
                        MessageBox.Show("打包失败QAQ，您不是工程的创建者呢。", "提示");
                    }
                    else if (code == 28) {
                        MessageBox.Show("打包失败QAQ，工程不存在。", "提示");
                    }
                    else {
                        MessageBox.Show("打包失败QAQ，校验工程创建者异常。", "提示");
                    }
                    return -1;
                }
                else {
                    MessageBox.Show("打包失败QAQ，校验工程创建者异常。", "提示");
                    return -1;
                }
            }
            catch (Exception ex) {
                string URL = retutnURL() + "/pkg/game/check_proj_auth?guid=" + TempVar.Pdata.ProjectHard.ID + "&sessionid=***&target=" + target;
                Dictionary<string, string> param = new Dictionary<string, string>();
                param.Add("guid", TempVar.Pdata.ProjectHard.ID);
                param.Add("sessionid", "***");
                param.Add("target", target.ToString());
                ThreadMode.LogSvr.SendErrorLog(ProjectClass.ToolVersion, "打包：获得用户登录身份异常！\r\n" + ex.Message, 1, URL, param, "0", TempVar.uInfo.UID.ToString(), 1, false);
                MessageBox.Show("打包失败QAQ，校验工程创建者异常。");
                return -1;
            }
        }
        /// <summary>
        /// Latest published version as reported by the server, or -1 when unknown.
        /// </summary>
        int HeadVersion;
        /// <summary>
        /// Reads `version` from the first element of `data`. A reply whose `ret` is not 1 returns
        /// -1 without a message. An exception is logged with the session masked, shown, and returns
        /// -1.
        /// </summary>
        private int GetHeadVersion(string message = "") {
            int version = -1;
            try {
                secd = new showMessage(showMsg); main.lblMessage.BeginInvoke(secd, message);
                string URL = retutnURL() + "/pkg/game/get_game_version?" +
                    "guid=" + TempVar.Pdata.ProjectHard.ID + "&" +
                    "sessionid=" + TempVar.uInfo.SessionId;

                Hashtable ht = WebClass.jsonToHash(WebClass.requestURL(URL));
                if (Convert.ToInt32(ht["ret"].ToString()) == 1) {
                    List<Hashtable> ht_g = WebClass.jsonItemToHash(ht["data"].ToString());
                    version = Convert.ToInt32(ht_g[0]["version"].ToString());
                }
                return version;
            }
            catch (Exception ex) {
                string URL = retutnURL() + "/pkg/game/get_game_version?" +
                    "guid=" + TempVar.Pdata.ProjectHard.ID + "&" +
                    "sessionid=***";

                Dictionary<string, string> param = new Dictionary<string, string>();
                param.Add("guid", TempVar.Pdata.ProjectHard.ID);
                param.Add("sessionid", "***");
                ThreadMode.LogSvr.SendErrorLog(ProjectClass.ToolVersion, "打包：从服务器获得最新版本号异常！\r\n" + ex.Message, 1, URL, param, "0", TempVar.uInfo.UID.ToString(), 1, false);
                MessageBox.Show("打包失败QAQ，获取最新版本号错误");
                return -1;
            }
        }
        /// <summary>
        /// `Map.bin` is uploaded as a project file, not shared, under the project id and version
        /// `HeadVersion + 1`. A missing file is generated first. A failed upload is logged with the
        /// file's MD5, and an MD5 that cannot be computed is logged as empty.
        /// </summary>
        public bool uploadMapBin(string message = "") {
            secd = new showMessage(showMsg); main.lblMessage.BeginInvoke(secd, message);
            string path = TempVar.ProjectPath + @"\Data\Map.bin";
            if (!File.Exists(path)) {
                ProjectClass.MakeMapbin();
            }
            bool uploaded = uploadShareFile(path, "data/map.bin", false, TempVar.Pdata.ProjectHard.ID, HeadVersion + 1);
            if (!uploaded) {
                string hash = RENVALOR.Utils.MD5(path);
                if (hash == null) {
                    hash = string.Empty;
                }
                string url = WebClass.getBaseUrl() + "o_req_put_sign.php?op=3&sessionid=***&content_md5=" + hash + "&filename=" + WebClass.StrToHex("data/map.bin") + "&shared=0&guid=" + string.Empty + "&ver=0";
                IDictionary<string, string> param = new Dictionary<string, string>();
                param.Add("op", "3");
                param.Add("sessionid", "***");
                param.Add("content_md5", hash);
                param.Add("filename", WebClass.StrToHex("data/map.bin"));
                param.Add("shared", "0");
                param.Add("guid", string.Empty);
                param.Add("ver", "0");
                ThreadMode.LogSvr.SendErrorLog(ProjectClass.ToolVersion, "打包：生成并上传Map.bin异常。", 1, url, param, "0", TempVar.uInfo.UID.ToString(), 1, false);
            }
            return uploaded;
        }
        /// <summary>
        /// `Game.bin` must succeed. `Story.bin` is sent, but its result is not checked. `OAF.bin`
        /// is optional, but must succeed when present. Every file in the Font folder is then
        /// uploaded as "other/" plus its lower-cased name, and the first failure returns false.
        /// </summary>
        public bool uploadSysFile(string message = "") {
            secd = new showMessage(showMsg); main.lblMessage.BeginInvoke(secd, message);
            bool uploaded = false;
            //gamebin file
            uploaded = uploadShareFile(TempVar.ProjectPath + @"\Data\Game.bin", "bin/Game.bin", true, "", 0, false);
            if (!uploaded) {
                return false;
            }
            else {
                uploadShareFile(TempVar.ProjectPath + @"\Data\Story.bin", "bin/Story.bin", true, "", 0, false);
            }
            bool result;
            if (File.Exists(TempVar.ProjectPath + @"\Data\OAF.bin")) {
                result = false;
                result = uploadShareFile(TempVar.ProjectPath + @"\Data\OAF.bin", "bin/OAF.bin", true, "", 0, false);
                if (!result) {
                    return result;
                }
            }
            //Font
            // The game's font list, made when the texts changed (or never made) as a test does.
            if (TempVar.isNeedMakeBitmapFont || !System.IO.Directory.Exists(TempVar.ProjectPath + @"\Font")) ImageClass.MakerBitmapFont();
            string[] files_font = System.IO.Directory.GetFiles(TempVar.ProjectPath + @"\Font");
            foreach (var item in files_font) {
                string sourceFileName = item;
                uploaded = uploadShareFile(sourceFileName, "other/" + FileClass.getFileName(sourceFileName).ToLower(), true, "", 0);
                if (!uploaded) {
                    String hash = RENVALOR.Utils.MD5(sourceFileName);
                    if (hash == null) {
                        hash = string.Empty;
                    }
                    string URL = WebClass.getBaseUrl() + "o_req_put_sign.php?op=3&sessionid=***&content_md5=" + hash + "&filename=" + WebClass.StrToHex("other/" + FileClass.getFileName(sourceFileName).ToLower()) + "&shared=1";
                    IDictionary<string, string> param = new Dictionary<string, string>();
                    param.Add("op", "3");
                    param.Add("sessionid", "***");
                    param.Add("content_md5", hash);
                    param.Add("filename", WebClass.StrToHex("data/map.bin"));
                    param.Add("shared", "1");
                    ThreadMode.LogSvr.SendErrorLog(ProjectClass.ToolVersion, "打包：上传系统文件Game.bin异常。", 1, URL, param, "0", TempVar.uInfo.UID.ToString(), 1, false);
                    return false; //发现上传不成功              
                }
            }
            return true;
        }
        /// <summary>
        /// 共享上传函数
        /// </summary>
        public bool uploadShareFile(string _fullpath, string shortname, bool isShare, string guid = "", int ver = 0, bool isStoryBin = false) {
            try {

                long len = (long)RENVALOR.Utils.FileSize(_fullpath);
                string hash = RENVALOR.Utils.MD5(_fullpath);
                if (hash == null)
                    return false;
                string url = WebClass.getBaseUrl() + "o_req_put_sign.php?op=3" +
                    "&sessionid=" + TempVar.uInfo.SessionId + "&content_md5=" + hash +
                    "&filename=" + WebClass.StrToHex(shortname) + "&shared=" + (isStoryBin ? "2" : (isShare ? "1" : "0"));
                if (!isShare)
                    url += "&guid=" + guid + "&ver=" + ver;
                Hashtable htDownUrl = RENVALOR.Utils.FetchUrlAsHash(url);
                if (htDownUrl == null)
                    return false;
                string ret = (string)htDownUrl["ret"];
                if (ret == "0")
                    return false;

                if (ret == "2")   //已经存在相同文件
                {
                    return true;
                }

                string bucketname = (string)htDownUrl["bucketname"];
                string objectname = (string)htDownUrl["objectname"];
                string sign = (string)htDownUrl["sign"];
                string date = (string)htDownUrl["date"];

                // The bucket, object name, signature and date come from the signing reply and must
                // be passed unchanged.
                bool flg = RENVALOR.OSS.MiniOSS.put_object(bucketname, objectname, _fullpath, sign, date, null, null);

                if (!flg)
                    return false;
                return true;

            }
            catch {
                return false;
            }


        }
        #region 行为分析
        /// <summary>
        /// Downloads the new version's `Map.bin` from the cloud. `isSavePublish` selects full
        /// verification (`aftDownMap_` handlers) or the quick presence check (`aftDownMapUnSave_`
        /// handlers). The numeric `Tag` counts download retries.
        /// </summary>
        public void uploadCheck(string message = "", bool isSavePublish = false) {
            secd = new showMessage(showMsg); main.lblMessage.BeginInvoke(secd, message);
            downVerList = new List<AsyncFetchurlTaskCloud>();

            AsyncFetchurlTask aft = new AsyncFetchurlTask();
            if (isSavePublish) {
                aft.eventError += new TaskEventHandler(aftDownMap_eventError);
                aft.eventSuccess += new TaskEventHandler(aftDownMap_eventSuccess);
            }
            else {
                aft.eventError += new TaskEventHandler(aftDownMapUnSave_eventError);
                aft.eventSuccess += new TaskEventHandler(aftDownMapUnSave_eventSuccess);
            }
            aft.Tag = 0;
            aft.load(WebClass.CLOUD_BASE_URL + "/web/" + TempVar.Pdata.ProjectHard.ID + "/" + (HeadVersion + 1) + "/Map.bin", true, false, "");
        }
        /// <summary>
        /// Reads `Map.bin` as an int count followed by a name string, size int and md5 string per
        /// entry. The game data entry is skipped. When `loadagain_list` is set, only those names
        /// are queued. Each queued file is then downloaded by content hash, and its result reaches
        /// `aftDownFile_eventSuccess` or `aftDownFile_eventError`.
        /// </summary>
        private void aftDownMap_eventSuccess(TaskEvent t) {
            mapbinBytes = ((TaskEventFetchurlRaw)t).content;
            if (mapbinBytes != null) {
                reader = new ReadData(mapbinBytes);
                fileCount = reader.ReadInt();
                loadErrorList.Clear();
                getmd5_error_list = "";
                down_list.Clear();
                successCountLoad = 0;
                successCountUpLoad = 0;
                for (int i = 0; i < fileCount; i++) {
                    try {
                        name = reader.ReadString();
                        size = reader.ReadInt();
                        md5 = reader.ReadString();
                        if (name == "data/game.bin") {
                            continue;
                        }
                        if (loadagain_list.Count != 0) {
                            foreach (string item in loadagain_list) {
                                if (item == name) {
                                    down_list.Add((name + "|" + md5).Split('|'));
                                }
                            }
                        }
                        else {
                            down_list.Add((name + "|" + md5).Split('|'));
                        }

                    }
                    catch {
                        // A failed read is recorded and the loop moves on, so one unreadable entry
                        // does not stop the others.
                        getmd5_error_list = getmd5_error_list + name + " ";
                    }
                }


                loadagain_list.Clear();
                AsyncFetchurlTaskCloud aft;
                foreach (var item in down_list) {
                    aft = new AsyncFetchurlTaskCloud();
                    aft.eventError += new TaskEventHandler(aftDownFile_eventError);
                    aft.eventSuccess += new TaskEventHandler(aftDownFile_eventSuccess);
                    // The task's tag is `[expected md5, md5-mismatch retries, other retries]`, and
                    // `reStartError` updates it.
                    aft.Tag = new object[] { item[1], 0, 0 };
                    // Shared files live under a folder named after the first two hash characters.
                    // A hash "ab12…" is fetched from "/shareres/ab/ab12…".
                    aft.load(WebClass.CLOUD_BASE_URL + "/shareres/" + item[1].Substring(0, 2) + "/" + item[1], item[0], true);
                    downVerList.Add(aft);
                }
            }
        }
        /// <summary>
        /// Only checks that the uploaded `Map.bin` lists the game data, the font list and at least
        /// one `.xfi` font file. A missing one fails the publish, and passing continues with
        /// `followOperation`.
        /// </summary>
        private void aftDownMapUnSave_eventSuccess(TaskEvent t) {
            mapbinBytes = ((TaskEventFetchurlRaw)t).content;
            if (mapbinBytes != null) {
                reader = new ReadData(mapbinBytes);
                fileCount = reader.ReadInt();
                loadErrorList.Clear();
                getmd5_error_list = "";
                down_list.Clear();
                _downUnSave_list.Clear();
                successCountLoad = 0;
                successCountUpLoad = 0;
                for (int i = 0; i < fileCount; i++) {
                    try {
                        name = reader.ReadString();
                        size = reader.ReadInt();
                        md5 = reader.ReadString();
                        _downUnSave_list.Add(name);
                    }
                    catch {

                    }
                }
                loadagain_list.Clear();
                if (!_downUnSave_list.Contains("data/game.bin")) {
                    ShutReturn(); uploadRate_p = 0;
                    MessageBox.Show("打包失败QAQ，请尝试重新打包", "提示");
                    return;
                }
                if (!_downUnSave_list.Contains("font/font.list")) {
                    ShutReturn(); uploadRate_p = 0;
                    MessageBox.Show("打包失败QAQ，请尝试重新打包", "提示");
                    return;
                }
                int fontCount = 0;
                foreach (string item in _downUnSave_list) {
                    string exName = item.Substring(item.LastIndexOf(".") + 1);
                    if (exName == "xfi") {
                        fontCount++;
                    }
                }
                if (fontCount <= 0) {
                    ShutReturn(); uploadRate_p = 0;
                    MessageBox.Show("打包失败QAQ，请尝试重新打包", "提示");
                    return;
                }
                followOperation();
            }
        }
        /// <summary>
        /// A lost login ends the publish. Otherwise the `Map.bin` download is retried.
        /// </summary>
        private void aftDownMap_eventError(TaskEvent t) {
            if (TempVar.uInfo == null) {
                ShutReturn(); uploadRate_p = 0;
                MessageBox.Show("连接中断，请重新登录打开", "提示");
            }
            else {
                reStartDownMapbin(t);
            }
        }
        private void aftDownMapUnSave_eventError(TaskEvent t) {
            if (TempVar.uInfo == null) {
                ShutReturn(); uploadRate_p = 0;
                MessageBox.Show("连接中断，请重新登录打开", "提示");
            }
            else {
                ShutReturn(); uploadRate_p = 0;
                MessageBox.Show("打包失败QAQ，请尝试重新打包", "提示");
            }
        }
        /// <summary>
        /// `Tag` counts attempts. At 6, a message is shown and no further request is made, so there
        /// are at most six retries after the first download.
        /// </summary>
        private void reStartDownMapbin(TaskEvent t) {
            int tag = Convert.ToInt32(((TaskEventCloudOpen)t).Task.Tag.ToString());
            if (tag >= 6) {
                MessageBox.Show("下载map.bin文件失败，请尝试重试", "提示");
                return;
            }
            tag++;
            AsyncFetchurlTask aft = new AsyncFetchurlTask();
            aft.eventError += new TaskEventHandler(aftDownMap_eventError);
            aft.eventSuccess += new TaskEventHandler(aftDownMap_eventSuccess);
            aft.Tag = tag;
            aft.load(WebClass.CLOUD_BASE_URL + "/web/" + TempVar.Pdata.ProjectHard.ID + "/" + (HeadVersion + 1) + "/Map.bin", true, false, "");
        }
        /// <summary>
        /// A download passes only when its MD5 matches the hash listed in `Map.bin` and, when the
        /// lengths are equal, its bytes match the local project file, found by case-insensitive
        /// path. A hash mismatch is retried under the hash counter, and a byte mismatch under the
        /// other counter.
        /// </summary>
        private void aftDownFile_eventSuccess(TaskEvent t) {
            byte[] stream = null;
            byte[] streamBackup = ((TaskEventCloudOpen)t).content;
            object[] objTag = (object[])((TaskEventCloudOpen)t).Task.Tag;
            string radm5 = objTag[0].ToString();
            string fileMd5 = FileClass.GetMD5HashFromByte(streamBackup);

            bool mark = false;
            string filename = ((TaskEventCloudOpen)t).FileName;
            string fnUp = FileClass.getFileList(TempVar.ProjectPath).Find(f => f.Replace('\\', '/').ToLower() == filename);
            if (File.Exists(TempVar.ProjectPath + "\\" + fnUp))
                stream = FileClass.FileToByte(TempVar.ProjectPath + "\\" + fnUp);
            if (stream.Length == streamBackup.Length) {
                for (int i = 0; i < stream.Length; i++) {
                    if (stream[i] != streamBackup[i]) {
                        mark = true;
                        break;
                    }
                }
            }

            if (radm5 != fileMd5) {
                if (TempVar.uInfo == null) {
                    clearTask();
                    ShutReturn(); uploadRate_p = 0;
                    MessageBox.Show("连接中断，请重新登录打开", "提示");
                }
                else {

                    reStartError(t, true);
                }
                return;
            }
            //文件不同，但是md5相等
            if (radm5 == fileMd5 && mark) {
                if (TempVar.uInfo == null) {
                    clearTask();
                    ShutReturn(); uploadRate_p = 0;
                    MessageBox.Show("连接中断，请重新登录打开", "提示");
                }
                else {
                    reStartError(t, false);
                }
                return;
            }
            if (radm5 == fileMd5 && !mark) {
                successCountLoad++;
                successCountLoadTotal++;
                downVerList.Remove((AsyncFetchurlTaskCloud)((TaskEventCloudOpen)t).Task);
                // Verification covers 12.5 points of progress. For example, 4 of 8 files gives 55
                // + (int)(12.5 × 4 / 8) = 61.
                uploadRate_p = 55 + (int)(12.5f * successCountLoadTotal / down_list.Count);
                DownFileOver();
                return;
            }
        }
        /// <summary>
        /// A lost login stops every download task and ends the publish. Any other failure is
        /// retried.
        /// </summary>
        private void aftDownFile_eventError(TaskEvent t) {
            if (TempVar.uInfo == null) {
                clearTask();
                ShutReturn(); uploadRate_p = 0;
                MessageBox.Show("连接中断，请重新登录打开", "提示");
            }
            else {
                reStartError(t, false);
            }
        }
        /// <summary>
        /// 下载中断重试函数
        /// </summary>
        private void reStartError(TaskEvent t, bool isMd5) {
            TaskEventCloudOpen tc = (TaskEventCloudOpen)t;
            downVerList.Remove((AsyncFetchurlTaskCloud)tc.Task);
            object[] objTag = (object[])tc.Task.Tag;
            int errorCount = Convert.ToInt32(objTag[2].ToString());
            if (isMd5) {
                errorCount = Convert.ToInt32(objTag[1].ToString());
            }
            if (errorCount >= 3) {
                loadErrorList.Add(tc.FileName);
                DownFileOver();
                return;
            }
            errorCount++;
            if (isMd5) {
                objTag[1] = errorCount;
            }
            else {
                objTag[2] = errorCount;
            }

            AsyncFetchurlTaskCloud aft = new AsyncFetchurlTaskCloud();
            aft.eventError += new TaskEventHandler(aftDownFile_eventError);
            aft.eventSuccess += new TaskEventHandler(aftDownFile_eventSuccess);
            aft.Tag = objTag;
            aft.load(tc.URL, tc.FileName, true);
            downVerList.Add(aft);

        }
        /// <summary>
        /// Stops every download task still listed, so no callback continues after the publish has
        /// been ended.
        /// </summary>
        private void clearTask() {
            if (downVerList != null) {
                foreach (AsyncFetchurlTaskCloud item in downVerList) {
                    if (item != null)
                        item.stop();
                }
            }
        }
        /// <summary>
        /// Acts only when every queued file has either passed or been given up on. With no
        /// failures, the publish completes with progress 62, 75, 87 and 100. Failures trigger a
        /// re-upload round until six rounds have run, and then the publish stops.
        /// </summary>
        private void DownFileOver() {
            if (successCountLoad + loadErrorList.Count == down_list.Count) {
                if (loadErrorList.Count == 0) {
                    uploadRate_p = 62;
                    if (!AddImageFileUP(TempVar.ProjectPath + "\\Graphics\\System\\web.jpg", HeadVersion + 1, "正在上传封面图...")) {
                        ShutReturn(); uploadRate_p = 0; return;
                    }
                    uploadRate_p = 75;
                    gameUrl = GetGamePath(HeadVersion + 1, ref messageTip, "橙娘正在努力地发布作品呢...");
                    if (gameUrl == "") {
                        ShutReturn(); uploadRate_p = 0;
                        MessageBox.Show("打包失败QAQ，发布作品失败-" + msg, "提示");
                        msg = "";
                        return;
                    }
                    uploadRate_p = 87;
                    bool mark = GetResult("正在取得发布信息...");
                    uploadRate_p = 100;
                    SetFlowersResult();
                    if (main.txtUpdateLog.Text.Trim() != "" && main.txtUpdateLog.ForeColor == Color.Black) {
                        if (!SendUpdateLog(main.txtUpdateLog.Text.Trim(), gIndex, "")) {
                            MessageBox.Show("更新日志提交失败了，可以在网站个人中心后台重新编辑更新日志。", "提示");
                        }
                    }
                    uploadRate_p = 100;
                    LogClass.AddLog(LogClass.操作类型.鼠标单击, "点击发布按钮", "客户端发布作品信息");
                    upMapAndPoint(mark);
                    successReturn();
                }
                else if (loadAgainCount == 6) {
                    if (getmd5_error_list != "")
                        MessageBox.Show("校验失败:" + getmd5_error_list + "\n以上文件map.bin转md5失败.重来一遍吧=。=", "提示");
                    uploadRate_p = 0;
                    ShutReturn();
                    return;
                }
                else {
                    loadAgainCount++;
                    uploadSaveSix();
                }
            }
        }
        /// <summary>
        ///校验后六个没下载好的文件 
        /// </summary>
        public void uploadSaveSix() {
            string item;
            foreach (var item1 in loadErrorList) {
                item = item1;
                loadagain_list.Add(item);
            }
            foreach (string item1 in loadagain_list) {
                item = item1;
                string filename = "";
                if (item == "data/game.bin") filename = "bin/Game.bin";
                else if (item.Split('/')[0] == "font") filename = "other/" + item.Split('/')[1];
                else filename = item;//AUDIO/BGSE
                string filepath = TempVar.ProjectPath + "\\" + FileClass.FileNameToUpper(item);
                AsyncUploadTask aut = new AsyncUploadTask();
                aut.eventSuccess += new TaskEventHandler(autUpLoadFile_eventSuccess);
                aut.eventError += new TaskEventHandler(autUpLoadFile_eventError);
                aut.Tag = 0;
                //上传文件  
                aut.upload(TempVar.uInfo.SessionId, filepath, TempVar.Pdata.ProjectHard.ID + "/" + filename, false);
                downUpLoadList.Add(aut);
            }
        }
        /// <summary>
        /// 重新上传成功
        /// </summary>
        private void autUpLoadFile_eventSuccess(TaskEvent t) {
            successCountUpLoad++;
            if (successCountUpLoad == loadagain_list.Count) {
                //上传mapbin
                if (!ProjectClass.MakeMapbin()) {
                    return;
                }
                if (!uploadMapBin("正在生成数据文件...")) {
                    MessageBox.Show("打包失败QAQ，上传数据文件失败.", "提示");
                    return;
                }
                //再次下载
                uploadCheck("正在校验文件...", true);

            }
        }
        /// <summary>
        /// Reports the error code and message from the upload task. A lost login also ends the
        /// publish.
        /// </summary>
        private void autUpLoadFile_eventError(TaskEvent t) {
            TaskEventError ted = (TaskEventError)t;
            if (TempVar.uInfo == null) {
                ShutReturn(); uploadRate_p = 0;
                MessageBox.Show("连接中断，请重新登录打开", "提示");
            }
            else if (ted != null) {
                string msg = ted.ErrMsg;
                int errcode = ted.ErrCode;
                MessageBox.Show(msg + "文件上传错误，错误编号为" + errcode + "。请尝试重新上传=。=", "提示");
                ted = null;
            }
            else {
                MessageBox.Show("重新上传文件返回值为空。请尝试重新上传=。=", "提示");
                downUpLoadList.Clear();
            }
        }
        #endregion
        /// <summary>
        /// Prepares the cover. A chosen existing file is copied to `filePath` (unless it is already
        /// that file) and remembered. Otherwise a title image is generated and "默认" is stored. It
        /// then asks for an upload signature with the file's length and uploads the file as
        /// "&lt;path&gt;&lt;project id&gt;_&lt;new version&gt;.jpg". Every failure shows a message
        /// and returns false.
        /// </summary>
        private bool AddImageFileUP(string filePath, int version, string message = "") {
            try {
                secd = new showMessage(showMsg);
                #region 上传封面
                // The status text is best-effort. A failure to post it does not stop the upload.
                try {
                    main.lblMessage.BeginInvoke(secd, message);
                }
                catch {
                }
                if (File.Exists(main.lblWeb.Tag.ToString()) && main.lblWeb.Tag.ToString() != "默认") {
                    if (main.lblWeb.Tag.ToString() != filePath)
                        FileClass.CopyFile(main.lblWeb.Tag.ToString(), filePath);
                    TempVar.Pdata.coverImage = main.lblWeb.Tag.ToString();
                }
                else {
                    ProjectClass.makeTitleJPG();
                    TempVar.Pdata.coverImage = "默认";
                }
                int length = Convert.ToInt32(FileClass.FileSizeByte(filePath));
                #region 获取
                string url2 = retutnURL() + "/pkg/upload_image/upload_pic_sign?" +
                    "guid=" + TempVar.Pdata.ProjectHard.ID + "&" +
                    "ver=" + version + "&" +
                    "length=" + length + "&" +
                    "sessionid=" + TempVar.uInfo.SessionId;
                Hashtable htDownData2 = WebClass.jsonToHash(WebClass.requestURL(url2));
                #endregion
                if (Convert.ToInt32(htDownData2["ret"].ToString()) == 1) {
                    string signget = htDownData2["sign"].ToString();
                    string dateget = htDownData2["date"].ToString();
                    string bucketget = htDownData2["bucket"].ToString();
                    string pathget = htDownData2["path"].ToString();
                    string upyunguid_ret = "";

                    if (MiniOSS.put_objectToUPYUN(bucketget, pathget + TempVar.Pdata.ProjectHard.ID + "_" + (HeadVersion + 1).ToString() + ".jpg", filePath, signget, dateget,
                        ref upyunguid_ret)) {
                        return true;
                    }
                    MessageBox.Show("打包失败QAQ，上传封面图失败", "提示");
                    return false;
                }
                else {
                    MessageBox.Show("打包失败QAQ，请求上传封面图失败", "提示");
                    return false;
                }
                #endregion
            }
            catch {
                MessageBox.Show("打包失败QAQ，上传封面图错误", "提示");
                return false;
            }

        }

        /// <summary>
        /// Sends the publish request with screen size, mode, word count, project size, `Map.bin`
        /// MD5 and the flower count. On `ret` 1 it stores the game URL, game index and hint, and
        /// returns the URL. Otherwise it keeps the server message in `msg` and returns "". An
        /// exception is logged with the session masked, shown, and also returns "".
        /// </summary>
        private string GetGamePath(int version, ref string mesgTip, string message = "") {
            string gameUrl = "";
            int gindex = 0;
            string k = "";
            try {
                secd = new showMessage(showMsg); main.lblMessage.BeginInvoke(secd, message);
                mapBinMd5 = FileClass.GetMD5HashFromFile(TempVar.ProjectPath + @"\Data\Map.bin");
                #region 获取
                // The local is named `gindex` but holds the spinner's flower count, rounded, which
                // is sent as `flower_unlock`.
                gindex = (int)Math.Round(main.nudFlowerCount.Value);
                string url = retutnURL() + "/pkg/game/get_game_path?" +      //（发布打包请求URL）
                    "guid=" + TempVar.Pdata.ProjectHard.ID + "&" +          //作品唯一标识
                    "ver=" + version + "&" +                                //作品数据库版本，第一次发布初始版本号为0，之后每次发包加一
                    "target=" + target + "&" +                              // 0为PC，1为页，2为页可玩性测试 
                    "width=" + TempVar.Pdata.Screen_hash.Width + "&" +      //游戏目标平台显示宽
                    "height=" + TempVar.Pdata.Screen_hash.Height + "&" +    //游戏目标平台显示高
                    "pmode=" + type + "&" +                               //0为标准模式,1为增强模式
                    "word=" + ProjectClass.wordCount() + "&" +
                    "size=" + Convert.ToInt32(ProjectClass.ProjectSize()) + "&" +
                    "client_type=" + (isSuperUser ? "3" : "0") + "&" +              //003开发版
                    "content_md5=" + mapBinMd5 + "&" +          //map.bin的md5值 
                    "sessionid=" + TempVar.uInfo.SessionId + "&" +                   //用户登录sessionid
                    "proj_name=" + HttpUtility.UrlEncode(TempVar.Pdata.Story_tree.ProjectName) + "&" +      //工程项目名称 
                    "flower_unlock=" + gindex;  //要解锁的花朵数
                k = url;          //发布url
                Hashtable htDownData = WebClass.jsonToHash(WebClass.requestURL(url));
                if (Convert.ToInt32(htDownData["ret"].ToString()) == 1) {
                    gameUrl = htDownData["game_url"].ToString();
                    gIndex = htDownData["gindex"].ToString();
                    mesgTip = htDownData["msg"].ToString();
                }
                else {
                    msg = htDownData["msg"].ToString();
                    return "";
                }
                #endregion
            }
            catch (Exception ex) {
                #region 请求地址和参数
                Dictionary<string, string> param = new Dictionary<string, string>();
                param.Add("guid", TempVar.Pdata.ProjectHard.ID);
                param.Add("ver", version.ToString());
                param.Add("target", target.ToString());
                param.Add("word", ProjectClass.wordCount().ToString());
                param.Add("size", Convert.ToInt32(ProjectClass.ProjectSize()).ToString());
                param.Add("client_type", isSuperUser ? "3" : "0");
                param.Add("content_md5", mapBinMd5);
                param.Add("sessionid", "***");
                param.Add("proj_name", TempVar.Pdata.Story_tree.ProjectName);
                param.Add("flower_unlock", gindex.ToString());
                ThreadMode.LogSvr.SendErrorLog(ProjectClass.ToolVersion, "打包：向主站发布作品异常。\r\n" + ex.Message, 1, hideSessionId(k), param, "0", TempVar.uInfo.UID.ToString(), 1, false);

                #endregion
                MessageBox.Show("打包失败QAQ，获取最新版本号错误");
                return "";
            }
            return gameUrl;
        }
        /// <summary>
        /// 获得发布结果，向服务器上传统计内容
        /// </summary>
        /// <returns>true表示成功 false 失败</returns>
        private bool GetResult(string message = "") {
            string k = "";
            int word = 0;
            try {
                secd = new showMessage(showMsg); main.lblMessage.BeginInvoke(secd, message);
                #region 获取
                string url = retutnURL() + "/pkg/game/get_result?" +  //（结果统计上传请求URL）
                    "info=" + WebClass.StrToHex("{\"url\":\"" + gameUrl + "\"}") + "&" +
                    "guid=" + TempVar.Pdata.ProjectHard.ID + "&" +          //作品唯一标识
                    "target=" + target + "&" +
                    "gindex=" + gIndex + "&" +
                    "content_md5=" + mapBinMd5 + "&" +
                    "cur_version=" + (HeadVersion + 1) + "&" +
                    "sessionid=" + TempVar.uInfo.SessionId;                   //用户登录sessionid
                k = url;
                // `getArgsInfo` must run first: it fills the counters and `allText` that the body
                // below reads.
                getArgsInfo();
                word = ProjectClass.wordCount();
                string baseArgs = WebClass.StrToHex(Convert.ToString(HeadVersion + 1)) + "&" +               //"21"为第几版
                    WebClass.StrToHex(ProjectClass.ProjectSize().ToString()) + "&" +           //"12"为kb
                    WebClass.StrToHex(TempVar.Pdata.Story_tree.ProjectName) + "&" +            //"earth"为工程名
                    WebClass.StrToHex(TempVar.Pdata.DataVersion.ToString()) + "&" +            //"32"为数据机制版本
                    WebClass.StrToHex(gameUrl) + "&" +          //游戏地址
                    "" + "&" + WebClass.StrToHex("test8.22") + "&" + WebClass.StrToHex(word.ToString());
                string postArgs = baseArgs;
                // Long text is hex-encoded in 100-character pieces joined without separators. For
                // example, 250 characters are sent as pieces of 100, 100 and 50, forming one field
                // just as short text would.
                if (allText.Length >= 100) {
                    postArgs += ("&");
                    int index = 0;
                    while (allText.Length - index > 0) {
                        //分割成百份
                        string temp = allText.Substring(index, allText.Length - index >= 100 ? 100 : allText.Length - index);
                        index += (allText.Length - index >= 100 ? 100 : allText.Length - index);
                        postArgs += WebClass.StrToHex(temp);
                    }
                }
                else {
                    postArgs = baseArgs + "&" + WebClass.StrToHex(allText);
                }
                postArgs += ("&" + WebClass.StrToHex(TempVar.Pdata.System.CG.CGs.Count.ToString()) + "&" +
                    WebClass.StrToHex(TempVar.Pdata.System.BGM.BGMs.Count.ToString()) + "&" +
                    WebClass.StrToHex(picCount.ToString()) + "&" +
                    WebClass.StrToHex(faceCount.ToString()) + "&" +
                    WebClass.StrToHex(modCount.ToString()) + "&" +
                    WebClass.StrToHex(bgmCount.ToString()) + "&" +
                    WebClass.StrToHex(bgsCount.ToString()) + "&" +
                    WebClass.StrToHex(seCount.ToString()) + "&" +
                    WebClass.StrToHex(voiceCount.ToString()));
                byte[] htDownData = RENVALOR.Utils.PutUrl(url, Encoding.UTF8.GetBytes(postArgs));

                string buff = Encoding.UTF8.GetString(htDownData);
                Hashtable ht = WebClass.jsonToHash(buff);
                if (ht.Count == 0) return false;
                int ret = (int)WebClass.JPropertyToObj(ht["ret"], typeof(int));
                if (ret == 1) {
                    return true;
                }
                return false;
                #endregion
            }
            catch (Exception ex) {
                #region 请求地址和参数
                Dictionary<string, string> param = new Dictionary<string, string>();
                string part = allText.Length == 0 ? "" : allText.Substring(0, allText.Length > 20 ? 20 : allText.Length);
                part += (part.Length == allText.Length ? "" : "...");
                param.Add("0", WebClass.StrToHex(Convert.ToString(HeadVersion + 1)));               //"21"为第几版
                param.Add("1", WebClass.StrToHex(ProjectClass.ProjectSize().ToString()));           //"12"为kb
                param.Add("2", WebClass.StrToHex(TempVar.Pdata.Story_tree.ProjectName));            //"earth"为工程名
                param.Add("3", WebClass.StrToHex(TempVar.Pdata.DataVersion.ToString()));            //"32"为数据机制版本
                param.Add("4", WebClass.StrToHex(gameUrl));          //游戏地址
                param.Add("5", ""); //not use now
                param.Add("6", WebClass.StrToHex("test07.20"));
                param.Add("7", WebClass.StrToHex(word.ToString()));
                param.Add("8", WebClass.StrToHex("all words ：" + part));
                param.Add("9", WebClass.StrToHex(TempVar.Pdata.System.CG.CGs.Count.ToString()));
                param.Add("10", WebClass.StrToHex(TempVar.Pdata.System.BGM.BGMs.Count.ToString()));
                param.Add("11", WebClass.StrToHex(picCount.ToString()));
                param.Add("12", WebClass.StrToHex(faceCount.ToString()));
                param.Add("13", WebClass.StrToHex(modCount.ToString()));
                param.Add("14", WebClass.StrToHex(bgmCount.ToString()));
                param.Add("15", WebClass.StrToHex(bgsCount.ToString()));
                param.Add("16", WebClass.StrToHex(seCount.ToString()));
                param.Add("17", WebClass.StrToHex(voiceCount.ToString()));
                ThreadMode.LogSvr.SendErrorLog(ProjectClass.ToolVersion, "打包：获得作品发布结果，向服务器发送统计内容异常。\r\n" + ex.Message, 3, hideSessionId(k), param, "0", TempVar.uInfo.UID.ToString(), 1, false);

                #endregion
                return true;
            }

        }
        //发布更新日志
        private bool SendUpdateLog(string updateMsg, string gIndex, string message = "") {
            #region 请求地址
            string url = retutnURL() + "/pkg/game/add_update_log?" +
                                    "sessionid=" + TempVar.uInfo.SessionId;
            #endregion
            try {
                secd = new showMessage(showMsg); main.lblMessage.BeginInvoke(secd, message);
                #region 请求及返回
                string param1 = "log_intro=" + WebClass.StrToHex(updateMsg) + "&gindex=" + WebClass.StrToHex(gIndex);
                byte[] htDownData = RENVALOR.Utils.PutUrl(url, Encoding.UTF8.GetBytes(param1));
                string buff = Encoding.UTF8.GetString(htDownData);
                Hashtable htDownLogData = WebClass.jsonToHash(buff);
                if (htDownLogData.Count == 0) return false;
                int ret = (int)WebClass.JPropertyToObj(htDownLogData["ret"], typeof(int));
                #endregion
                return ret == 1;
            }
            catch (Exception ex) {
                Dictionary<string, string> param1 = new Dictionary<string, string>();
                param1.Add("log_intro", WebClass.StrToHex(updateMsg));
                param1.Add("gindex", WebClass.StrToHex(gIndex));
                ThreadMode.LogSvr.SendErrorLog(ProjectClass.ToolVersion, "打包：发布更新日志异常。\r\n" + ex.Message, 3, hideSessionId(url), param1, "0", TempVar.uInfo.UID.ToString(), 1, false);
                return false;
            }
        }
        /// <summary>
        /// Replaces the user's session id with "***" before a URL is logged. The URL is returned
        /// unchanged when it is empty or no session exists.
        /// </summary>
        private string hideSessionId(string url) {
            if (string.IsNullOrEmpty(url) || TempVar.uInfo == null || string.IsNullOrEmpty(TempVar.uInfo.SessionId)) {
                return url;
            }
            return url.Replace(TempVar.uInfo.SessionId, "***");
        }
        /// <summary>
        /// Touches a control, so it must run on the UI thread. Callers reach it through
        /// `BeginInvoke` on the label.
        /// </summary>
        void showMsg(string msg) {
            main.lblMessage.Text = msg;
        }
        string retutnURL() {
            return TempVar.cgUrl;
        }

        int picCount, faceCount, modCount, bgmCount, bgsCount, seCount, voiceCount;
        /// <summary>
        /// 统计游戏各类数量
        /// </summary>
        public void getArgsInfo() {
            voiceCount = seCount = bgsCount = bgmCount = modCount = faceCount = picCount = 0;
            allText = "";
            foreach (MapInfo mapinfo in TempVar.Pdata.Story_tree.List) {
                foreach (EventCommand item in mapinfo.List) {
                    if (item == null) {
                        continue;
                    }
                    if (item.Code == EventCommand.EventID.ShowImage) picCount++;
                    else if (item.Code == EventCommand.EventID.ShowBgGraph) modCount++;
                    else if (item.Code == EventCommand.EventID.MovieEvent) modCount++;
                    else if (item.Code == EventCommand.EventID.PlayBGM) bgmCount++;
                    else if (item.Code == EventCommand.EventID.PlayBGS) bgsCount++;
                    else if (item.Code == EventCommand.EventID.PlaySE) seCount++;
                    else if (item.Code == EventCommand.EventID.PlayVoice) voiceCount++;
                    else if (item.Code == EventCommand.EventID.People) {
                        if (item.Parameter[3] != "") faceCount++;
                        string temp = item.Parameter[2];
                        Game_Message.textAToNull(ref temp);
                        allText += temp;
                    }
                }
            }
        }
        /// <summary>
        /// Aborting raises a `ThreadAbortException` in `TEnableBtn`, whose catch skips the failure
        /// message for it.
        /// </summary>
        public void disopseThread() {
            if (packerthread != null)
                packerthread.Abort();
        }
        /// <summary>
        /// Opens the published address and then closes the menu's publish dialog.
        /// </summary>
        public void openGame() {
            WebClass.openNetwork(downLoadUrl, main.Handle);
            Control_F.Menu_F.makeP_New.Close();
        }


        /// <summary>
        /// Sets the tooltip of the cell under the mouse from its row's `FileData`. Red rows say the
        /// item must be fixed before publishing, and others say it is optional. Negative row or
        /// column indexes, such as the header row, are ignored.
        /// </summary>
        public void dataGridView1MouseEnter(object sender, DataGridViewCellEventArgs e) {
            if (main.dataGridView1.CurrentRow == null) return;
            int invalColumnIndex = -1, invalRowIndex = -1;
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
                return;
            invalColumnIndex = e.ColumnIndex;
            invalRowIndex = e.RowIndex;
            if (invalColumnIndex >= 0 && invalRowIndex >= 0) {
                MakePack_New.FileData fdTmp = (MakePack_New.FileData)main.dataGridView1.Rows[invalRowIndex].DataBoundItem;
                if (fdTmp != null && fdTmp.isRed) {
                    main.dataGridView1[invalColumnIndex, invalRowIndex].ToolTipText = "红色警告不修改不可以发布哦！=。=";
                }
                else {
                    main.dataGridView1[invalColumnIndex, invalRowIndex].ToolTipText = "黄色警告不修改也可以发布=。=";
                }
            }

        }

        /// <summary>
        /// Draws a light-gray outline, from the dialog's `getRetPath`, into a bitmap slightly
        /// larger than the box, then copies it onto `drawG`. Both the bitmap and its graphics are
        /// disposed after drawing.
        /// </summary>
        public void drawUpdateLogBorder(TextBox txtBox, Graphics drawG) {
            Bitmap btmp = new Bitmap(txtBox.Width + 5, txtBox.Height + 5);
            Graphics gBtmp = Graphics.FromImage(btmp);
            gBtmp.DrawPath(Pens.LightGray, main.getRetPath(new Rectangle(0, 0, txtBox.Width + 2, txtBox.Height + 2), 1));
            drawG.DrawImage(btmp, 0, 0, btmp.Width, btmp.Height);
            gBtmp.Dispose(); btmp.Dispose();
        }

        /// <summary>
        /// Gray text marks the placeholder. Entering the box clears it and switches to black for
        /// real input.
        /// </summary>
        public void txtBox_Enter(TextBox txtBox) {
            if (txtBox.ForeColor == Color.Gray) {
                txtBox.Text = "";
                txtBox.ForeColor = Color.Black;
            }
        }

        /// <summary>
        /// An empty box returns to the placeholder: gray text taken from the box's `Tag`.
        /// `followOperation` relies on this colour to skip sending a placeholder log.
        /// </summary>
        public void txtBox_Leave(TextBox txtBox) {
            if (txtBox.Text == "") {
                txtBox.ForeColor = Color.Gray;
                txtBox.Text = txtBox.Tag.ToString();
            }
        }
    }
}
