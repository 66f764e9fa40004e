/*
 * Runs the publish dialog logic for a game project on behalf of the MakePack_New form it holds,
 * reading and writing that form's controls. The constructor picks target and type from the radio
 * buttons, then init loads the flower count, upload progress and cover text and asynchronously
 * queries package status and version lock. Pack rejects check lists with red rows and starts the
 * TEnableBtn worker, which uploads data, optionally verifies uploaded files through an
 * asynchronous download-compare-reupload loop ending in DownFileOver, then uploads the cover and
 * requests the game URL. Progress travels through uploadRate_p into checkUpFileStatus, and
 * worker-side UI changes go through Invoke or BeginInvoke.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Web;
using System.Text.RegularExpressions;
using System.Threading;
using RENVALOR;
using RENVALOR.OSS;
using RENVALOR.AsyncTask;
using RENVALOR.AsyncTaskEvent;
using DataStructure;
using MelvoBex.Root;
using MelvoBex.Dialog_F._8;
using MelvoBex.Dialog._10;
using MelvoBex.Dialog._11;
using MelvoBex.Dialog._1;
using MelvoBex.Dialog._13;
using MelvoBex.Control_F;
using CommunicationLibrary;
using CommunicationLibrary.SocketCommunication;
using CommunicationLibrary.UploadGameMap;
using Newtonsoft.Json;
using ThreadMode;
using DataItem = MelvoBex.Dialog._11.MakePack_New.DataItem;

namespace MelvoBex.Dialog_F._11
{
    /// <summary>
    /// 制作游戏包父OBj()
    /// </summary>
    public class MakePack_New_F
    {
        /// <summary>
        /// Owning dialog, set by the constructor before anything else runs; methods here read and
        /// write its controls directly, so none of them can be used before construction finishes.
        /// </summary>
        private MakePack_New main = null;
        /// <summary>
        /// 加载工程时丢失的文件列表（检查内容时会加载一遍 同时提供给制作游戏包检查用）
        /// </summary>
        public static List<string> missedProjFiles = null;

        /// <summary>
        /// Static, so it is shared by every instance of this class. getTarget sets it to 2 in both
        /// branches, and it is sent as the target parameter of the status, auth, game path and
        /// result requests and picks the 打开 (open) wording in showFinishURL.
        /// </summary>
        public static int target = 0;
        /// <summary>
        /// 游戏类型 0打包为单机游戏 1打包为联机游戏
        /// </summary>
        public int type = 0;
        #region 加载变量
        /// <summary>
        /// 加载总数
        /// </summary>
        int successCountLoadTotal = 0;
        /// <summary>
        /// 加载成功计数
        /// </summary>
        int successCountLoad = 0;
        /// <summary>
        /// 上传成功计数
        /// </summary>
        int successCountUpLoad = 0;
        /// <summary>
        /// 任务列表
        /// </summary>
        List<AsyncFetchurlTaskCloud> downVerList = null;
        /// <summary>
        /// map.bin
        /// </summary>
        byte[] mapbinBytes = null;
        #endregion

        #region 加载错误列表
        /// <summary>
        /// 文件计数
        /// </summary>
        int fileCount = 0;
        #endregion

        #region 任务列表
        /// <summary>
        /// Collects the AsyncUploadTask objects started by uploadSaveSix for re-upload rounds;
        /// autUpLoadFile_eventError clears it when the error event arrives as null.
        /// </summary>
        List<AsyncUploadTask> downUpLoadList = new List<AsyncUploadTask>();//重新上传的文件
        #endregion

        #region 校验
        /// <summary>
        /// 打包状态返回的信息
        /// </summary>
        string errorMsg = "";

        /// <summary>
        /// 服务器返回的错误信息
        /// </summary>
        string msg = "";


        /// <summary>
        /// 应该发布的flower个数
        /// </summary>
        private int currentFlowers;


        /// <summary>
        /// 读取md5失败的文件列表
        /// </summary>
        string getmd5_error_list = "";

        /// <summary>
        /// 每次加载使用的数组
        /// </summary>
        List<string> loadErrorList = new List<string>();
        /// <summary>
        /// 重新上传的累计次数（用来限制最大次数）
        /// </summary>
        int loadAgainCount = 0;

        /// <summary>
        /// 存储重新加载的文件列表，用来统计
        /// </summary>
        List<string> loadagain_list = new List<string>();

        /// <summary>
        /// 多次尝试需要重新下载的文件列表
        /// </summary>
        List<String[]> down_list = new List<string[]>();
        #endregion

        #region 进度条
        /// <summary>
        /// 打包进度
        /// </summary>
        int uploadRate_p = 0;

        /// <summary>
        /// 获取文件上传情况
        /// </summary>
        bool isLoadingFile = false;

        /// <summary>
        /// 打包线程
        /// </summary>
        System.Threading.Thread packerthread = null;
        #endregion

        #region 委托器
        /// <summary>
        /// Delegates are kept in fields so ShutReturn and successReturn can marshal EnableBtn and
        /// packSuccessShow onto the UI thread with Invoke from the worker thread.
        /// </summary>
        EnableChangeDelegate ecd;
        packSuccess pecd;
        #endregion

        #region 获取作品信息
        /// <summary>
        /// 获得游戏客户端运行地址
        /// </summary>
        string gameUrl = "";
        /// <summary>
        /// 游戏序列号
        /// </summary>
        string gIndex = "";
        /// <summary>
        /// Reader over the downloaded Map.bin bytes, created in aftDownMap_eventSuccess and
        /// consumed entry by entry while the verification list is built.
        /// </summary>
        ReadData reader = null;
        /// <summary>
        /// Overwritten per Map.bin entry while parsing; when a read throws, name still holds the
        /// most recently read entry name, which is what gets recorded in getmd5_error_list.
        /// </summary>
        string name, md5;
        /// <summary>
        /// Entry size read from Map.bin to keep the reader aligned; it is not compared against the
        /// downloaded data.
        /// </summary>
        int size;
        /// <summary>
        /// Replaced with a new showMessage bound to showMsg before each BeginInvoke in this class,
        /// then used to post status text to lblMessage from the worker thread.
        /// </summary>
        MakePack_New_F.showMessage secd;
        #endregion

        #region 游戏下载地址
        /// <summary>
        /// 游戏最后下载地址
        /// </summary>
        public static string downLoadUrl = "";
        #endregion

        #region 校验方法
        /// <summary>
        /// 服务器上的版本号
        /// </summary>
        int HeadVersion = 0;

        /// <summary>
        /// 是否为超级用户
        /// </summary>
        bool isSuperUser = false;

        /// <summary>
        /// map.bin的md5
        /// </summary>
        string mapBinMd5 = "";

        /// <summary>
        /// 世界观标签
        /// </summary>
        public string worlds = "";
        /// <summary>
        /// Activity tag chosen in the form; addTag turns the literal value 无 (none) into an empty
        /// tag_activity so no activity tag is sent.
        /// </summary>
        public string activitys = "";

        /// <summary>
        /// 校验计数防止大于20次
        /// </summary>
        int restart_count = 20;
        #endregion

        #region 制作总数
        /// <summary>
        /// 提交图片数目
        /// </summary>
        int picCount = 0;
        /// <summary>
        /// 头像数目
        /// </summary>
        int faceCount = 0;
        /// <summary>
        /// mod数目
        /// </summary>
        int modCount = 0;
        /// <summary>
        /// 地图bgm数目
        /// </summary>
        int bgmCount = 0;
        /// <summary>
        /// 地图bgs数目
        /// </summary>
        int bgsCount = 0;
        /// <summary>
        /// 地图se数目
        /// </summary>
        int seCount = 0;
        /// <summary>
        /// 地图语音数目
        /// </summary>
        int voiceCount = 0;
        #endregion

        #region 版本锁定
        /// <summary>
        /// 版本锁定
        /// </summary>
        public bool IsVerLocked = false;
        #endregion

        /// <summary>
        /// Dialogue text gathered by getArgsInfo from Headimg_Show commands and sent hex-encoded by
        /// GetResult; getArgsInfo resets it at the start of every call, so it reflects the latest
        /// scan only.
        /// </summary>
        string allText = "";
        /// <summary>
        /// 给标签列表赋值string
        /// </summary>
        public string tag_list = "";


        /// <summary>
        /// Last values written by addTag (and tag_gindex also by bmNumber); being static they
        /// outlive this instance and are reachable through the class from other code.
        /// </summary>
        public static string tag_gindex = "";
        public static string tag_world = "";
        public static string tag_activity = "";

        #region 构造函数
        /// <summary>
        /// 制作游戏包构造函数
        /// </summary>
        /// <param name="m"></param>
        public MakePack_New_F(MakePack_New m)
        {
            // getTarget has to run before init: statusInit, called from init, puts the static
            // target into its query string, and init's button enabling reads the radio state that
            // getTarget has just applied.
            main = m;
            getTarget();
            init();
        }
        #endregion
        /// <summary>
        /// 获得游戏类型
        /// </summary>
        public void getTarget()
        {
            // rab_Yes keeps type 0 unless the version is locked, in which case type becomes 1 and
            // publishing is disabled; rab_No gives type 1. type is later sent as pmode by
            // GetGamePath. IsVerLocked starts false and this class sets it in
            // aft_lock_eventSuccess, so a call from the constructor shows no lock message.
            if (main.rab_Yes.Checked)
            {
                main.lblVerLockMsg.Visible = IsVerLocked;
                if (IsVerLocked)
                {
                    main.lblPublish.Enabled = false;
                }
                target = 2;
                type = 0;
                if (IsVerLocked)
                {
                    type = 1;
                }
            }
            else if (main.rab_No.Checked)
            {
                main.lblVerLockMsg.Visible = false;
                // Without a lock, publishing needs the upload bar at exactly 100 and no red item
                // reported by the content check.
                main.lblPublish.Enabled = main.progressBar_Upload.Value == 100 && !main.isHaveRed;
                target = 2; type = 1;
            }
        }

        /// <summary>
        /// 获得状态码对应的列表
        /// 不赋具体值，控制run的时候显示和该函数保持一致
        /// 其次，此处不输出error status 因为为0时返回的是空
        /// </summary>
        /// <returns></returns>
        public Hashtable getHash()
        {
            // Keys are the server progress codes that ReturnMsgToUserMsg extracts: -1 and 0 map to
            // empty text, 1 to 6 are the in-progress stages, 7 is finished, 8 failed and 9
            // cancelled. Callers look the code up to show the stage text with a blank line before
            // the explanation.
            return new Hashtable
            {
                {-1,""},
                {0,""},
                {1,"准备打包\n\n正在服务器排队，一般需要60秒左右"},
                {2,"开始打包"},
                {3,"校验状态\n\n云端正在校验文件，检查游戏所需文件是否全部正常"},
                {4,"打包中\n\n云端正在提取并分析您的游戏资源"},
                {5,"压缩中\n\n正在编译为可执行的游戏……"},
                {6,"正在发布游戏\n\n将游戏上传到可下载（运行）的云空间"},
                {7,"打包完成\n\n您可以请点击下面的【下载】或【打开】按钮，\n将游戏下回本地或打开。"},
                {8,"打包出错"},
                {9,"打包取消"} 
            };
        }



        #region 初始化
        int currentCount;
        /// <summary>
        /// 初始化
        /// 初始化相应对象
        /// 固定项目文本
        /// </summary>
        public void init()
        {
            initFlowers();

            // Upload queue is emptied before IsToPackGame, a few lines below, rescans the files
            // the game uses.
            TempVar.Files.clearUploadList();//清除上传队列

            // Publishing is allowed only when the locked single-play combination is not selected
            // and IsToPackGame reports no pending uploads.
            main.lblPublish.Enabled = (!IsVerLocked || !main.rab_Yes.Checked) && IsToPackGame();

            TempVar.Files.GetSysFileCount();//计算总数
            // A rate below 100 means background uploads are still running: isLoadingFile makes
            // checkUpFileStatus read GetUploadRate, and that method stops timerUpFile once the
            // rate reaches 100 or an upload exception is reported.
            int rate = TempVar.Files.GetUploadRate();//获取上传状况
            main.progressBar_Upload.Value = rate;//给上传进度条赋值
            main.label_UploadRate.Text = rate.ToString() + "%";//给label上传状态赋值
            if (rate != 100)
            {
                isLoadingFile = true;
                main.timerUpFile.Start();//如果上传状况100则不再赋值
            }
            else
            {
                // At 100% the pending-upload test is replaced by the red-item test from the
                // content check.
                main.lblPublish.Enabled = (!IsVerLocked || !main.rab_Yes.Checked) && (!main.isHaveRed);
            }

            // Shortens the cover path for the label by a weighted width: ASCII letters, and digits
            // plus the listed path punctuation, each count half (integer division per group),
            // other characters count one, and the loop stops after the character that brings the
            // width to 21. E.g. a path of 60 lowercase letters stops at letter 42 because 42/2 =
            // 21, so the label shows 42 letters; a 10-letter path is shown whole.
            int letter = 0, number = 0, other = 0;
            // A null cover becomes the 默认 (default) marker, which AddImageFileUP treats as a
            // request to build the default title cover instead of copying a file.
            if (TempVar.Pdata.coverImage == null) TempVar.Pdata.coverImage = "默认";
            // Tag holds the full cover path and Text only the shortened form, so file checks
            // elsewhere read Tag, not Text.
            main.lblWeb.Tag = TempVar.Pdata.coverImage;
            foreach (char ch in main.lblWeb.Tag.ToString())
            {
                if ((ch >= 'a' && ch <= 'z') || (ch >= 'A' && ch <= 'Z')) letter++;
                else if (ch >= '0' && ch <= '9') number++;
                else if (ch == '\\' | ch == '.' | ch == ':' | ch == '_' | ch == '~' | ch == '@' | ch == '#' | ch == '%' | ch == '&' | ch == '+' | ch == '=' | ch == '-' | ch == '{' | ch == '}') number++;
                else other++;

                if (letter / 2 + number / 2 + other < 21) continue;
                break;
            }
            main.lblWeb.Text = main.lblWeb.Tag.ToString().Substring(0, letter + number + other);
            //对文本赋值
            main.lblMessage.Text = "-/-";
            // Placeholder text stays until the asynchronous status query answers; its callbacks
            // replace or extend it.
            main.lblMessage.Text += "\r\n正在读取打包状态请稍候...";
            main.lblMessage.Focus();
            // Starts the asynchronous package status query; results arrive in aft_eventSuccess or
            // aft_eventError after init has returned.
            statusInit();//程序运行前对状态码赋值

            // Also asynchronous: a locked project may switch the selection to rab_No after init
            // has finished.
            InitVerLock();
        }

        // 版本锁
        private void InitVerLock()
        {
            // Fire-and-forget GET with the project ID hex encoded; only a success handler is
            // attached, so a failed request leaves IsVerLocked at false.
            AsyncFetchurlTask aft_lcok = new AsyncFetchurlTask();
            aft_lcok.eventSuccess += new TaskEventHandler(aft_lock_eventSuccess);
            aft_lcok.load(WebClass.BASE_CG_URL + "/interapi/project/v1/list/get_lock_version_set?sessionid=" + TempVar.uInfo.SessionId + "&guid=" + WebClass.StrToHex(TempVar.Pdata.ProjectHard.ID));
        }

        private void aft_lock_eventSuccess(TaskEvent t)
        {
            // Lock applies when both ret and code are 1; a locked project is pushed onto the
            // rab_No option so the single-play publish is not offered.
            TaskEventFetchurl e = (TaskEventFetchurl)t;
            Hashtable ht = WebClass.jsonToHash(e.content);
            if (ht["ret"].ToString() == "1")
            {
                IsVerLocked = ht["code"] != null && ht["code"].ToString() == "1";
                if (IsVerLocked)
                {
                    main.rab_No.Checked = true;
                }
            }
        }

        private void initFlowers()
        {
            // currentFlowers is the computed maximum. AutoCheckFlowers of -1 or IsNewCheck false
            // means no earlier choice is stored, so the maximum is shown with the info label;
            // otherwise the stored user value comes back, and a warning appears when today's
            // maximum differs from the one recorded when that choice was saved.
            currentFlowers = ProjectClass.GetUseFlowerMax();
            if (TempVar.Pdata.AutoCheckFlowers == -1 || !TempVar.Pdata.IsNewCheck)
            {
                main.nudFlowerCount.Value = currentFlowers;
                main.lblFlowersInfo.Visible = true;
            }
            else
            {
                main.nudFlowerCount.Value = TempVar.Pdata.UserFowers;
                main.lblFlowersInfo.Visible = false;
                main.lblFlowerWarning.Visible = currentFlowers != TempVar.Pdata.AutoCheckFlowers;
            }
        }

        private void SetFlowersResult()
        {
            // Called after a successful publish: it stores the chosen value and, on the first
            // stored choice, records the current maximum as the baseline initFlowers compares
            // with. E.g. a first publish with maximum 30 saves AutoCheckFlowers 30; if the maximum
            // later becomes 35, lblFlowerWarning is shown.
            TempVar.Pdata.UserFowers = (int)main.nudFlowerCount.Value;
            if ((TempVar.Pdata.AutoCheckFlowers == -1 || !TempVar.Pdata.IsNewCheck))
            {
                TempVar.Pdata.AutoCheckFlowers = currentFlowers;
                TempVar.Pdata.IsNewCheck = true;
            }
        }
        #endregion

        #region 内容检查完成后，改变提交游戏按钮状态
        /// <summary>
        /// 检查状态是否有问题
        /// </summary>
        public void showCheckResult()
        {
            // Returns quietly once the dialog is gone. Off the UI thread it re-enters itself
            // through Invoke, which waits, so disabling publish and switching to the check tab
            // always happen on the UI thread.
            if (main == null || main.IsDisposed == true)
            {
                return;
            }
            if (main.InvokeRequired)
            {
                main.Invoke(new Flush1(showCheckResult), null);
            }
            else
            {
                if (main.isHaveRed)
                {
                    main.lblPublish.Enabled = false;
                    main.lblMessage.Text = "您的游戏存在错误呢QAQ，去检查一下吧~";
                    main.TabClick(main.label_tab2, null);
                }
            }
        }
        #endregion

        #region functions
        /// <summary>
        /// 确定文件是否到齐
        /// </summary>
        /// <returns></returns>
        public bool IsToPackGame()
        {
            try
            {
                // A scan that throws counts as not ready. When upload tasks are still pending,
                // errored tasks are restarted and the result is false, so publishing stays
                // disabled until checkUpFileStatus sees 100%.
                TempVar.Files.ScanGameUsedFiles(true);
            }
            catch
            {
                return false;
            }

            if (TempVar.Files.IsHaveUploadTask)
            {
                if (TempVar.Files.UpErrorList.Count > 0) TempVar.Files.ReStartAllErrorTask();
                return false;
            }
            else
                return true;
        }

        private void statusInit()
        {
            // Queries package progress for this project and target; success goes to
            // aft_eventSuccess and failure to aft_eventError, which calls this method again while
            // restart_count lasts.
            AsyncFetchurlTaskCloud aft = new AsyncFetchurlTaskCloud();
            aft.eventError += new TaskEventHandler(aft_eventError);
            aft.eventSuccess += new TaskEventHandler(aft_eventSuccess);
            string url = WebClass.getBaseUrl() + "o_pkg_query.php?sessionid=" + TempVar.uInfo.SessionId + "&pguid=" + TempVar.Pdata.ProjectHard.ID + "&target=" + target;
            aft.load(url, "");
        }

        private void aft_eventSuccess(TaskEvent t)
        {
            TaskEventFetchurl e = (TaskEventFetchurl)t;
            // back[0] is the progress code, or -1 on failure; errorMsg receives the game URL for
            // code 7, otherwise the server or mapped error message.
            int[] back = ReturnMsgToUserMsg(e.content, ref errorMsg);
            int normMsg = back[0];
            // Copy and open links appear only for a finished package (code 7); codes 1 to 6 and 9
            // leave the message text as it is.
            main.lblCopyUrl.Visible = main.lblOpenGame.Visible = normMsg == 7 ? true : false;
            if (normMsg < 0)
            {
                main.lblPublish.Enabled = false;
                main.lblMessage.Text += "\r\n" + errorMsg;
            }
            else if (normMsg == 7 || normMsg == 8)
            {
                if (normMsg == 7)
                {
                    main.lblMessage.Text = "打包完成";
                    // Saved statically so openGame, addTag and bmNumber can later open the game or
                    // derive its index from this address.
                    downLoadUrl = errorMsg;
                    showFinishURL();
                }
                else if (normMsg == 8) main.lblMessage.Text += "\r\n" + getMsg("打包错误：#" + errorMsg);
            }
            else if (normMsg == 0)
            {
                main.lblMessage.Text = "";
            }
        }

        private void aft_eventError(TaskEvent t)
        {
            // restart_count starts at 20 and drops by one per retry, so the label counts down
            // 20/20, 19/20 … 1/20; when it reaches 0 the next error gives up and disables
            // publishing. The counter is not reset in this class, so later status failures share
            // the same budget.
            if (restart_count > 0)
            {
                main.lblMessage.Text = "\r\n网络异常，正在重试（" + restart_count + "/20 次）";
                restart_count--;
                statusInit();
            }
            else
            {
                main.lblMessage.Text = "\r\n网络异常....QAQ";
                main.lblPublish.Enabled = false;
            }
        }

        private int[] ReturnMsgToUserMsg(string msg, ref string rm)
        {
            // HashToString turns the JSON values into strings before the casts below. rm gets url
            // when progress is "7", otherwise msg, and an empty string when that field is missing.
            string back = msg;
            Hashtable htemp = ProjectClass.HashToString(WebClass.jsonToHash(back));
            rm = (string)htemp["progress"] == "7" ? (string)htemp["url"] : (string)htemp["msg"]; if (rm == null) rm = "";
            // Success returns [progress], or [1, wait_count] while queued; e.g. {ret:1,
            // progress:1, wait_count:3} gives [1, 3]. A non-numeric progress makes Convert.ToInt32
            // throw a FormatException.
            if ((string)htemp["ret"] == "1")
            {
                int progress = System.Convert.ToInt32((string)htemp["progress"]);
                if (progress == 1) return new int[2] { progress, int.Parse((string)htemp["wait_count"]) };
                return new int[1] { progress };
            }
            else//在此获取错误信息
            {
                // Failure yields [-1]; when a code is present, a non-empty text from
                // getPackErrorMsg replaces the server's message.
                if (htemp["code"] == null) return new int[1] { -1 };
                //根据code码获得msg
                string fm = ProjectClass.getPackErrorMsg(System.Convert.ToInt32(htemp["code"].ToString()));
                if (fm != "") rm = fm;
                return new int[1] { -1 };
            }
        }
        /// <summary>
        /// 将消息修改为用户可视
        /// #前为主标题 #后为附加消息（主标题 附加消息顺序可换）
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        public string getMsg(string msg, int length = 42)
        {
            // Empty or null input gives an empty string. Text before the first # becomes the title
            // followed by a blank line, the text after it is wrapped, and pieces after a second #
            // are dropped.
            if (msg == null || msg == "") return "";
            string[] s = Regex.Split(msg, "#");
            // leng counts display width: a character that encodes to more than one byte under
            // Encoding.Default counts 2, others 1. Once leng reaches length, the line is flushed
            // with four leading spaces and a blank line. E.g. with length 42, 50 ASCII characters
            // become lines of 42 and 8, while double-width characters give 21 per line.
            int leng = 0;
            string retMsg = s[0] + "\n\n";
            string text = "";
            msg = s.Length >= 2 ? s[1] : "";
            while (msg.Length > 0)
            {
                if (leng < length)
                {
                    string n = msg.Substring(0, 1);
                    byte[] bn = Encoding.Default.GetBytes(n);
                    if (bn.Length > 1) leng += 2; else leng++;
                    text += n;
                    msg = msg.Remove(0, 1);
                }
                else
                {
                    retMsg += "    " + text + "\n\n";
                    text = "";
                    leng = 0;
                }
            }
            // The last partial line is appended without trailing blank lines.
            if (text != "") retMsg = retMsg + "    " + text;
            return retMsg;
        }

        /// <summary>
        /// 检查上传文件情况（包括进度条 和 UIlabel状态显示）
        /// </summary>
        public void checkUpFileStatus()
        {
            // Two sources feed the bar: while isLoadingFile is set it shows the background file
            // upload rate, otherwise it shows uploadRate_p, the packing progress written by the
            // worker thread and the verification callbacks.
            int rate = 0;
            if (isLoadingFile)
            {
                rate = TempVar.Files.GetUploadRate();
                // An upload exception ends the session: polling stops, the file manager goes
                // offline, a busy-server dialog is shown and the form is closed.
                if (TempVar.Files.isHasException())
                {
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
            else rate = uploadRate_p;
            main.progressBar_Upload.Value = rate;
            main.label_UploadRate.Text = rate.ToString() + "%";
            // Reaching 100 ends polling and re-enables publishing unless the lock or red check
            // items forbid it.
            if (rate == 100)
            {
                isLoadingFile = false;
                main.lblPublish.Enabled = (!IsVerLocked || !main.rab_Yes.Checked) && (!main.isHaveRed);
                main.timerUpFile.Stop();
            }
        }

        private void showFinishURL()
        {
            // target is 2 after getTarget, so the 打开 (open) wording is used; the address is
            // appended below the existing status text.
            string p_msg = "游戏" + (target == 2 ? "打开" : "下载") + "地址可以直接分享给您的朋友哦~\n\n";

            main.lblMessage.Text += "\r\n游戏" + (target == 2 ? "打开" : "下载") + "地址：\n" + downLoadUrl;
        }

        /// <summary>
        /// 检查错误
        /// </summary>
        /// <returns></returns>
        public List<DataItem> ProjectFileSize(int tage)
        {
            // Builds the check list shown in the dialog. tage chooses the extra checks: 4 or 10
            // add the mobile button size check, 1 adds the 60 MB size check, and any other value
            // adds the large image check. The boolean passed to DataItem separates errors (true,
            // e.g. a missing start map) from suggestions (false, e.g. a default title).
            List<DataItem> list = new List<DataItem>();
            List<MakePake_F.FileActive> files = MakePake_F.GameUserFiles();
            if (tage == 4 || tage == 10)
            {
                List<int> list1 = ButtonForPhone.GetUIButton();

                #region 检测悬浮按钮是否过小
                // A button image is flagged only when both sides are small: 50×40 is flagged,
                // 50×60 is not. Both the move and the none image of each button are checked; a
                // null load is skipped and loaded bitmaps are disposed.
                foreach (int a in list1)
                {
                    DataStructure.AvgButton btn = TempVar.Pdata.System.Buttons[a];
                    string path1 = TempVar.ProjectPath + "\\Graphics\\Button\\" + btn.MoveImage.name;
                    Bitmap img1 = (Bitmap)ImageClass.loadImage(path1);
                    if (img1 != null)
                    {
                        if (img1.Width < 55 && img1.Height < 45)
                        {
                            list.Add(new DataItem(btn.MoveImage.name, "按钮" + btn.Name + "尺寸过小，在手机端无法点击", true, "", -1));
                        }
                        img1.Dispose();
                    }

                    path1 = TempVar.ProjectPath + "\\Graphics\\Button\\" + btn.NoneImage.name;
                    img1 = (Bitmap)ImageClass.loadImage(path1);
                    if (img1 != null)
                    {
                        if (img1.Width < 55 && img1.Height < 45)
                        {
                            list.Add(new DataItem(btn.NoneImage.name, "按钮" + btn.Name + "尺寸过小，在手机端无法点击", true, "", -1));
                        }
                        img1.Dispose();
                    }
                }
                #endregion
            }

            // A missing start map is an error; the default game name and the default title screen
            // are only suggestions.
            if (!ProjectClass.ExistsMapId(TempVar.Pdata.System.StartMapId)) list.Add(new DataItem("起始剧情：" + TempVar.Pdata.System.StartMapId, "起始剧情不存在", true, "", -1));
            if (ProjectClass.isDefaultName()) list.Add(new DataItem("游戏标题为：" + TempVar.Pdata.Story_tree.ProjectName, "建议给游戏换个新颖的名字", false, "", -1));
            if (ProjectClass.isDefalutTitle()) list.Add(new DataItem("游戏标题界面为默认", "可以尝试换个标题界面", false, "", -1));

            #region 获得事件列表里的相关信息
            // Story trees, advanced UI load and after events, button controls inside advanced UIs,
            // and floating buttons are scanned with type codes 0 to 4, which CheckEventCommand
            // turns into the location text.
            foreach (MapInfo map in TempVar.Pdata.Story_tree.List)
            {
                list = this.CheckEventCommand(map.List, 0, list, map, null, 0);
            }

            foreach (CustomUIData cuid in TempVar.Pdata.System.CUIList)
            {
                list = this.CheckEventCommand(cuid.LoadEvent, 1, list, null, cuid, 0);
                list = this.CheckEventCommand(cuid.AfterEvent, 2, list, null, cuid, 0);
                // ci is 1-based and counts every control, not just buttons, so the reported number
                // matches the control's position in ControlList.
                int ci = 0;
                foreach (CustomUIItem cui in cuid.ControlList)
                {
                    ci++;
                    if (cui.Type == CustomUIItem.controlType.AvgButton)
                    {
                        list = this.CheckEventCommand(cui.EventList, 3, list, null, cuid, ci);
                    }
                }
            }

            foreach (FloatButtonData fbd in TempVar.Pdata.System.FBtnList)
            {
                list = this.CheckEventCommand(fbd.EventList, 4, list, null, null, 0, fbd);
            }
            #endregion

            #region 丢失文件
            // Files reported missing when the project was loaded are listed as suggestions, not
            // errors.
            if (missedProjFiles != null && missedProjFiles.Count > 0)
            {
                foreach (string filepath in missedProjFiles)
                {
                    string thePath = filepath;
                    list.Add(new DataItem(thePath, "缺少必要文件", false, "", -1));
                }
            }
            #endregion

            #region 游戏文件太大
            if (tage == 1)
            {
                long size = ProjectClass.ProjectSize();
                // 62914560 is 60 × 1024 × 1024 bytes; a size of -1 (unknown) is reported the same
                // way as an oversized project.
                if (size == -1 || size > 62914560) list.Add(new DataItem("游戏大于60MB", "PC端无法打包", false, "", -1));
            }
            else
            {
                // Paths come back as "/Graphics/Half/a.png" and become "Graphics\Half\a.png" once
                // the leading slash is cut and slashes are swapped.
                List<string> pics = getPicSize();
                if (pics.Count != 0)
                {
                    StringBuilder sbe = new StringBuilder();
                    foreach (string path in pics)
                    {
                        string thePath = path;
                        string s = thePath.Substring(1, thePath.Length - 1).Replace("/", "\\");
                        list.Add(new DataItem(s, "图片素材过大,可能导致手机端无法正常运行,最好保证工程文件夹内每个图片自身的长宽合计小于4000", false, "", -1));
                    }
                }
            }
            #endregion

            return list;
        }
        /// <summary>
        /// 检查事件列表中错误
        /// </summary>
        /// <param name="ecList"></param>
        /// <param name="type"></param>
        /// <param name="list"></param>
        /// <param name="map"></param>
        /// <param name="cuid"></param>
        /// <param name="cuiiIndex"></param>
        /// <param name="fbd"></param>
        /// <returns></returns>
        private List<DataItem> CheckEventCommand(List<EventCommand> ecList, int type, List<DataItem> list, MapInfo map = null, CustomUIData cuid = null, int cuiiIndex = 0, FloatButtonData fbd = null)
        {
            #region 寻找对应的结束项->检查结束项是否丢失
            // Appends to and returns the list it received. type 0 expects map, 1 to 3 expect cuid
            // and 4 expects fbd; the location label is built from that argument, so passing null
            // for it throws.
            EventCommand ec = null;
            bool hasChangeSence = false;
            string event_msg = "";
            switch (type)
            {
                case 0:
                    event_msg = "剧情树:" + map.Id.ToString();
                    break;
                case 1:
                    event_msg = "高级UI:" + cuid.Name + "的界面初始化事件";
                    break;
                case 2:
                    event_msg = "高级UI中:" + cuid.Name + "的界面生成事件";
                    break;
                case 3:
                    event_msg = "高级UI:" + cuid.Name + "的第" + cuiiIndex.ToString() + "个控件的事件";
                    break;
                case 4:
                    event_msg = "悬浮按钮:" + fbd.Name + "的事件";
                    break;
            }

            // For each finding, pos is the story-tree position from getItemIndex when type is 0,
            // and the raw list index otherwise.
            for (int i = 0; i < ecList.Count; i++)
            {
                EventCommand t = ecList[i];

                // Any Change_Map or Back_Title seen so far counts as a scene change for the
                // end-of-tree warning at the bottom of the loop.
                if (t.Code == EventCommand.EventID.Change_Map || t.Code == EventCommand.EventID.Back_Title) hasChangeSence = true;

                #region 跳转剧情
                if (t.Code == EventCommand.EventID.Change_Map || t.Code == EventCommand.EventID.Call_Map)
                {
                    // Parameter[0] holds the target map id; the label uses Parameter[2] for
                    // Change_Map and Parameter[1] for Call_Map, prefixed by the enum name without
                    // its first two characters.
                    if (!ProjectClass.ExistsMapId(Convert.ToInt32(t.Parameter[0]))) //剧情不存在
                    {
                        int pos = type == 0 ? ProjectClass.getItemIndex(map, i) : i;
                        list.Add(new DataItem(t.Code.ToString().Substring(2) + t.Parameter[t.Code == EventCommand.EventID.Change_Map ? 2 : 1], "剧情不存在", true, event_msg, pos));
                    }
                }
                #endregion

                #region 呼叫游戏界面
                else if (t.Code == EventCommand.EventID.Choose_Image)
                {
                    if (!ProjectClass.ExistsUI(Convert.ToInt32(t.Parameter[0]))) //呼叫界面不存在
                    {
                        int pos = type == 0 ? ProjectClass.getItemIndex(map, i) : i;
                        // UI ids are shown 1-based with four digits: a Parameter[0] of "4" is
                        // displayed as 0005.
                        list.Add(new DataItem("呼叫游戏界面" + string.Format("{0:D4}", (Convert.ToInt32(t.Parameter[0]) + 1)), "呼叫游戏界面不存在", true, event_msg, pos));

                    }
                }
                #endregion

                #region 过场图片不存在
                else if (t.Code == EventCommand.EventID.Pass_Image)
                {
                    // A Parameter[11] of "1" skips the file check for this pass image; shorter
                    // parameter arrays are checked normally.
                    if (t.Parameter.Length > 11 && t.Parameter[11] == "1") continue;
                    if (!ProjectClass.ExistsFile(t.Parameter[1], false))//图片不存在
                    {
                        int pos = type == 0 ? ProjectClass.getItemIndex(map, i) : i;
                        list.Add(new DataItem(t.Parameter[1], t.Code.ToString().Substring(2) + "文件不存在", true, event_msg, pos));
                    }
                }
                #endregion

                #region 角色立绘不存在
                else if (t.Code == EventCommand.EventID.Show_Job)
                {
                    // An empty character image means none was set. The check is also skipped when
                    // FileClass.getEndFile returns a string as long as the parameter itself.
                    if (t.Parameter[1] == "") continue;
                    if (FileClass.getEndFile(t.Parameter[1]).Length == t.Parameter[1].Length) continue;
                    if (!ProjectClass.ExistsFile(t.Parameter[1], false))
                    {
                        int pos = type == 0 ? ProjectClass.getItemIndex(map, i) : i;
                        list.Add(new DataItem(t.Parameter[1], t.Code.ToString().Substring(2) + "文件不存在", true, event_msg, pos));
                    }
                }
                #endregion

                #region 音乐文件不存在
                else if (t.Code == EventCommand.EventID.BGM_Play || t.Code == EventCommand.EventID.BGS_Play || t.Code == EventCommand.EventID.SE_Play || t.Code == EventCommand.EventID.VOICE_Play)
                {
                    // An empty audio name means no file; audio is looked up with ExistsFile's
                    // second argument true, unlike the image checks.
                    if (t.Parameter[0] == "") continue;
                    if (!ProjectClass.ExistsFile(t.Parameter[0], true))
                    {
                        int pos = type == 0 ? ProjectClass.getItemIndex(map, i) : i;
                        list.Add(new DataItem(t.Parameter[0], "音乐文件不存在", true, event_msg, pos));
                    }
                }
                #endregion

                #region 条件判断->查找结束项
                else if (EventClass.IsEiffStart(t) || t.Code == EventCommand.EventID.Loop_Again)
                {
                    // For a branch or loop start, the end command given by ReturnEventEnd must
                    // appear later at the same indent; commands at other indents are ignored. ec
                    // remains non-null when no match is found, and that drives the report below.
                    ec = t;
                    for (int j = i + 1; j < ecList.Count; j++)
                    {
                        EventCommand t2 = ecList[j];
                        if (EventClass.ReturnEventEnd(ec.Code) == t2.Code && t2.Indent == ec.Indent)
                        {
                            ec = null;
                            break;
                        }
                    }
                    //未找到结束项
                    if (ec != null)
                    {
                        int position = type == 0 ? ProjectClass.getItemIndex(map, i) : i;
                        string desc = "";
                        switch (t.Code)
                        {
                            case EventCommand.EventID.If_Next: case EventCommand.EventID.If_Next_Ex: desc = "条件分歧未找到[分歧结束项]"; break;
                            case EventCommand.EventID.Select_Chosen: desc = "图片选项未找到选项结束项"; break;
                            case EventCommand.EventID.Text_Select: case EventCommand.EventID.Text_Select_Vip: case EventCommand.EventID.Text_Select_Ex: desc = "文本分歧未找到选项结束项"; break;
                            case EventCommand.EventID.Loop_Again: desc = "循环未找到[以上反复]项"; break;
                        }
                        list.Add(new DataItem("结束项丢失", desc, true, event_msg, position));
                    }

                    //未找到 [除此之外项]
                    if (t.Code == EventCommand.EventID.If_Next || t.Code == EventCommand.EventID.If_Next_Ex)
                    {
                        // If_Next with Parameter[4] "1" or If_Next_Ex with Parameter[1] "1"
                        // declares an else part, which needs a Select_Other at the same indent
                        // later in the list.
                        if ((t.Code == EventCommand.EventID.If_Next && t.Parameter[4] == "1") || (t.Code == EventCommand.EventID.If_Next_Ex && t.Parameter[1] == "1"))
                        {
                            ec = t;
                            for (int j = i + 1; j < ecList.Count; j++)
                            {
                                EventCommand t2 = ecList[j];
                                if (t2.Code == EventCommand.EventID.Select_Other && t2.Indent == ec.Indent)
                                {
                                    ec = null;
                                    break;
                                }
                            }
                        }
                    }

                    // Reports the missing else part whenever ec is still set after the searches
                    // above.
                    if (ec != null)
                    {
                        int position = type == 0 ? ProjectClass.getItemIndex(map, i) : i;
                        list.Add(new DataItem("条件分歧项丢失", "条件分歧未找到[除此之外项]", true, event_msg, position));
                    }
                }
                #endregion

                #region 改变人物立绘->检查头像图片是否存在
                else if (t.Code == EventCommand.EventID.Headimg_Show)
                {
                    // Face images live under Face\; an empty Parameter[3] means the command shows
                    // no face.
                    if (t.Parameter[3] == "") continue;
                    if (!ProjectClass.ExistsFile("Face\\" + t.Parameter[3], false))//头像不存在
                    {
                        int pos = type == 0 ? ProjectClass.getItemIndex(map, i) : i;
                        list.Add(new DataItem("Face\\" + t.Parameter[3], t.Code.ToString().Substring(2) + "头像不存在", true, event_msg, pos));
                    }
                }
                #endregion

                #region 剧情树事件后应有剧情跳转
                // On the last command of a story tree, a tree with no Change_Map or Back_Title
                // gets a suggestion pointing at position 0. An empty command list produces no
                // entry here.
                if (type == 0)
                {
                    if (i == map.List.Count - 1 && !hasChangeSence) list.Add(new DataItem(map.Name, "该剧情不包含剧情跳转", false, event_msg, 0));
                }
                #endregion

            }
            #endregion
            return list;
        }

        /// <summary>
        /// 获得长宽合计大于等于4000的图片（图片越小，手机端运行效果越不卡顿）
        /// </summary>
        /// <returns></returns>
        private List<string> getPicSize()
        {
            // Creating the four folders first keeps DirectoryInfo.GetFiles from failing on a
            // project that lacks one of them.
            FileClass.BulidDir(TempVar.ProjectPath + "\\Graphics\\Background");
            FileClass.BulidDir(TempVar.ProjectPath + "\\Graphics\\Other");
            FileClass.BulidDir(TempVar.ProjectPath + "\\Graphics\\Half");
            FileClass.BulidDir(TempVar.ProjectPath + "\\Graphics\\Button");
            List<string> outList = new List<string>();
            // Results follow the folder order Background, Other, Half, Button.
            addBorderPic(outList, "Background");
            addBorderPic(outList, "Other");
            addBorderPic(outList, "Half");
            addBorderPic(outList, "Button");
            return outList;
        }
        /// <summary>
        /// 遍历加入大于4000
        /// </summary>
        /// <param name="temp"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        private bool addBorderPic(List<string> temp, string path)
        {
            // Any exception, such as an unreadable image, stops this folder's scan and returns
            // false; entries added before it stay in temp. getPicSize ignores the return value.
            try
            {
                DirectoryInfo TheFolder = new DirectoryInfo(TempVar.ProjectPath + "\\Graphics\\" + path);
                FileInfo[] _files = TheFolder.GetFiles();
                for (int j = 0; j < _files.Length; j++)
                {
                    if (_files.Length > 0 && this.judgeExtension(_files[j]))
                    {
                        Image image = Image.FromFile(_files[j].DirectoryName + "\\" + _files[j].Name);
                        // Width plus height is measured, not area: 3000×1000 sums to 4000 and is
                        // listed, 2000×1999 sums to 3999 and is not.
                        if (image.Width + image.Height >= 4000) temp.Add("/Graphics/" + path + "/" + _files[j].Name.ToString());
                        image.Dispose();
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 判断文件是否为图片(判断方法 后缀名匹配)
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        private bool judgeExtension(FileInfo file)
        {
            // Each extension is compared exactly against the listed spellings, so mixed case such
            // as ".Png" returns false.
            if (file.Extension == ".jpg" || file.Extension == ".JPG" ||
                file.Extension == ".png" || file.Extension == ".PNG" ||
                file.Extension == ".bmp" || file.Extension == ".BMP" ||
                file.Extension == ".jpge" || file.Extension == ".JPGE") return true;
            else return false;
        }
        /// <summary>
        /// 添加图书
        /// </summary>
        /// <param name="index"></param>
        /// <param name="gindex"></param>
        /// <param name="hadBook"></param>
        /// <returns></returns>
        public bool addBook(int index, int gindex, bool hadBook = false)
        {
            // Runs synchronously on the caller's thread; hadBook selects the edit action instead
            // of add. The reply is parsed but not inspected, so true means only that no exception
            // occurred; an exception shows a network or publish-first notice and returns false.
            string url = MakePack_New.baseUrl;
            try
            {
                if (!hadBook)
                {
                    List<AuditInfo.SortObject> aso = new List<AuditInfo.SortObject>();
                    aso.Add(new AuditInfo.SortObject("action", "add_book_game"));
                    aso.Add(new AuditInfo.SortObject("uid", TempVar.uInfo.UID.ToString()));
                    aso.Add(new AuditInfo.SortObject("gindex", gindex.ToString()));
                    aso.Add(new AuditInfo.SortObject("bookid", index.ToString()));
                    // The signature covers the pairs sorted by SortComparer and joined as k=v&k=v,
                    // hashed with AuditInfo.makeMd5; the query string itself keeps a fixed
                    // parameter order.
                    aso.Sort(new AuditInfo.SortComparer());
                    string message = "";
                    for (int i = 0; i < aso.Count; i++)
                    {
                        if (i != 0) message += "&" + aso[i].Key + "=" + aso[i].Value;
                        else message += aso[i].Key + "=" + aso[i].Value;
                    }
                    string parameter = "action=add_book_game&uid=" + TempVar.uInfo.UID + "&gindex=" + gindex + "&bookid=" + index;
                    string u = url + parameter + "&sign=" + AuditInfo.makeMd5(message);
                    string msg = WebClass.requestURL(u);
                    Hashtable back = WebClass.jsonToHash(msg);
                }
                else
                {
                    List<AuditInfo.SortObject> aso = new List<AuditInfo.SortObject>();
                    aso.Add(new AuditInfo.SortObject("action", "edit_book_game"));
                    aso.Add(new AuditInfo.SortObject("uid", TempVar.uInfo.UID.ToString()));
                    aso.Add(new AuditInfo.SortObject("gindex", gindex.ToString()));
                    aso.Add(new AuditInfo.SortObject("bookid", index.ToString()));
                    aso.Sort(new AuditInfo.SortComparer());
                    string message = "";
                    for (int i = 0; i < aso.Count; i++)
                    {
                        if (i != 0) message += "&" + aso[i].Key + "=" + aso[i].Value;
                        else message += aso[i].Key + "=" + aso[i].Value;
                    }
                    string parameter = "action=edit_book_game&uid=" + TempVar.uInfo.UID + "&gindex=" + gindex + "&bookid=" + index;
                    string u = url + parameter + "&sign=" + AuditInfo.makeMd5(message);
                    string msg = WebClass.requestURL(u);
                    Hashtable back = WebClass.jsonToHash(msg);
                }
                return true;
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("网络异常或您需要先发布一下游戏呢");
                return false;
            }
        }

        #region 手动添加标签
        /// <summary>
        /// 点击发布游戏后（要把信息保存起来――学习模式-标签）
        /// </summary>
        public void addTag()
        {
            // Needs a published address: downLoadUrl must contain the expected host text,
            // otherwise a publish-first notice is shown and nothing is saved.
            if (downLoadUrl == null || !downLoadUrl.Contains("calranor"))
            {
                System.Windows.Forms.MessageBox.Show("您可能还没有发布过游戏呢~请先尝试重新发布游戏吧~");
                return;
            }
            //将标签保存到文件夹
            if (target == 2)
            {
                // The game index is what remains after removing the known address prefixes; e.g.
                // base66Url + "game/12345" gives "12345".
                string gindex = downLoadUrl.Replace(TempVar.base66Url + "game/", "");
                gindex = gindex.Replace("http://www.calranor.com/game/debug", "");
                gindex = gindex.Replace("debug/", "");
                tag_gindex = gindex;
                tag_world = this.worlds;

                if (activitys != "无") tag_activity = activitys;
                else tag_activity = "";

                // tag_list joins the checked box texts with full-width commas and trims the
                // trailing one, so checked A and B give A，B.
                tag_list = "";
                foreach (string s in main.checkBoxCheckedText)
                    tag_list = tag_list + s + "，";
                tag_list = tag_list.TrimEnd(new char[] { '，' });
                // ORG.tag holds four lines: game index, world, activity and tag list. The old file
                // is deleted first and the new one written as UTF-8.
                string save = tag_gindex + "\r\n" + tag_world + "\r\n" + tag_activity + "\r\n" + tag_list;
                UTF8Encoding utf8 = new UTF8Encoding();
                string v = utf8.GetString(utf8.GetBytes(save));

                //在工程目录下写入标签文件
                if (File.Exists(TempVar.ProjectPath + "\\ORG.tag"))
                    File.Delete(TempVar.ProjectPath + "\\ORG.tag");
                using (StreamWriter w = new StreamWriter(TempVar.ProjectPath + "\\ORG.tag", false, Encoding.UTF8))
                {
                    w.WriteLine(v);
                }


                // A failure reading the audit status counts as 0. Server tags are skipped when the
                // audit status is 2, 3 or -6 and main.isEnd is set; otherwise they are posted.
                int check = -1;
                //审核状态
                try
                {
                    check = AuditInfo.CheckAudited(Convert.ToInt32(gindex));
                }
                catch
                {
                    check = 0;
                }
                if (!((check == 2 || check == 3 || check == -6) && main.isEnd))
                {
                    string url = MakePack_New.baseUrl;

                    string a = "";
                    //全角逗号替换为半角逗号
                    a = this.tag_list.Replace('，', ',');

                    //添加工程级世界观标签(带逗号）
                    if (tag_world != null && tag_world != "")
                        a = a + "," + tag_world;
                    if (tag_activity != null && tag_activity != "")
                        a = a + "," + tag_activity;
                    // rabYes adds the 完结 (finished) tag.
                    if (main.rabYes.Checked)
                        a += ",完结";

                    // With rabNoBook enabled, the book tag is added only when a book is chosen;
                    // with it disabled, the 小说 tag is added in either case, together with the book
                    // name when one is chosen.
                    if (this.main.cboBooks.Text != "无" && this.main.cboBooks.Text != null && main.rabNoBook.Enabled)
                        a = a + "," + this.main.cboBooks.Text + ",小说";
                    if (!main.rabNoBook.Enabled)
                    {
                        if (this.main.cboBooks.Text != "无" && this.main.cboBooks.Text != null)
                            a = a + "," + this.main.cboBooks.Text + ",小说";
                        else
                            a += ",小说";
                    }

                    string parameter = "action=put_tags&uid=" + TempVar.uInfo.UID + "&gindex=" + tag_gindex + "&screen_type=" + getScreenType() + "&tags=";
                    StringBuilder tags = new StringBuilder();
                    // Each character is URL-encoded on its own and escapes are uppercased;
                    // unchanged characters pass through. E.g. "," becomes %2C and a space becomes
                    // +.
                    for (int i = 0; i < a.Length; i++)
                    {
                        string n = a[i].ToString();
                        string encoded = HttpUtility.UrlEncode(n, Encoding.UTF8);
                        if (n == encoded) tags.Append(n);
                        else tags.Append(encoded.ToUpper());
                    }

                    // The same encoded tags string is placed in the signed pairs and in the URL,
                    // so the signature matches the text actually sent.
                    List<MakePack_New.SortObject> aso = new List<MakePack_New.SortObject>();
                    aso.Add(new MakePack_New.SortObject("action", "put_tags"));
                    aso.Add(new MakePack_New.SortObject("uid", TempVar.uInfo.UID.ToString()));
                    aso.Add(new MakePack_New.SortObject("gindex", tag_gindex.ToString()));
                    aso.Add(new MakePack_New.SortObject("screen_type", getScreenType().ToString()));
                    aso.Add(new MakePack_New.SortObject("tags", tags.ToString()));
                    aso.Sort(new MakePack_New.SortComparer());
                    string message = "";
                    for (int i = 0; i < aso.Count; i++)
                    {
                        if (i != 0) message += "&" + aso[i].Key + "=" + aso[i].Value;
                        else message += aso[i].Key + "=" + aso[i].Value;
                    }
                    string sign = AuditInfo.makeMd5(message);

                    // The request runs synchronously; the reply is parsed but not checked.
                    string u = url + parameter + tags.ToString() + "&sign=" + sign;
                    string msg = WebClass.requestURL(u);
                    Hashtable back = WebClass.jsonToHash(msg);
                }
            }
            // saveAddShow and noCheck are form flags for this save; both are cleared afterwards
            // whether or not a message was shown.
            if (main.saveAddShow && main.noCheck)
                System.Windows.Forms.MessageBox.Show("活动报名码还没检查哦，其他都保存成功！=。=", "提示");
            else if (main.saveAddShow && !main.noCheck)
                System.Windows.Forms.MessageBox.Show("保存成功！", "提示");
            main.saveAddShow = false;
            main.noCheck = false;
        }
        #endregion

        #region 报名信息添加
        public void bmNumber()
        {
            // Same index derivation as addTag; with no index nothing is sent. sign_encode is
            // trimmed in the project data itself before being sent and signed.
            string gindex = downLoadUrl.Replace(TempVar.base66Url + "game/", "");
            gindex = gindex.Replace("http://www.calranor.com/game/debug", "");
            gindex = gindex.Replace("debug/", "");
            tag_gindex = gindex;

            //没有游戏序列号时不提交
            if (tag_gindex.ToString() == "")
            {
                return;
            }

            TempVar.Pdata.sign_encode = TempVar.Pdata.sign_encode.Trim();


            if (target == 2)
            {
                // Signed synchronous request; the signed string is built from the sorted pairs
                // while the URL keeps its fixed order, and the reply is parsed but not checked.
                string parameter = "action=set_student_game&uid=" + TempVar.uInfo.UID + "&gindex="
                + tag_gindex + "&sign_encode=" + TempVar.Pdata.sign_encode;
                string url = MakePack_New.baseUrl;

                List<MakePack_New.SortObject> aso = new List<MakePack_New.SortObject>();
                aso.Add(new MakePack_New.SortObject("action", "set_student_game"));
                aso.Add(new MakePack_New.SortObject("uid", TempVar.uInfo.UID.ToString()));
                aso.Add(new MakePack_New.SortObject("gindex", tag_gindex.ToString()));
                aso.Add(new MakePack_New.SortObject("sign_encode", TempVar.Pdata.sign_encode));
                aso.Sort(new MakePack_New.SortComparer());
                string message = "";
                for (int i = 0; i < aso.Count; i++)
                {
                    if (i != 0) message += "&" + aso[i].Key + "=" + aso[i].Value;
                    else message += aso[i].Key + "=" + aso[i].Value;
                }
                string md5 = AuditInfo.makeMd5(message);

                string u = url + parameter + "&sign=" + md5;
                string msg = WebClass.requestURL(u);
                Hashtable back = WebClass.jsonToHash(msg);
            }
        }
        #endregion

        /// <summary>
        /// 获得屏幕方向（竖屏1 横屏0）
        /// </summary>
        /// <returns></returns>
        private int getScreenType()
        {
            // Equal width and height count as landscape, so only a strictly taller screen gives 1.
            return TempVar.Pdata.Screen_hash.Width < TempVar.Pdata.Screen_hash.Height ? 1 : 0;
        }

        /// <summary>
        /// 打包开始
        /// </summary>
        public void Pack()
        {
            # region 封面图片是否被清除
            //先判断封面图片地址是否存在
            if (!File.Exists(main.lblWeb.Tag.ToString())) main.lblWeb.Text = "默认";
            #endregion

            //发布开始

            main.lblMessage.Text = "发布中...";
            // Copy and open links are disabled during publishing so the old address cannot be used
            // while a new version is built.
            main.lblCopyUrl.Enabled = main.lblOpenGame.Enabled = false;

            main.label2.Text = "打包进度";

            // Progress restarts at 0 so checkUpFileStatus shows packing progress from the
            // beginning when not in file-upload mode.
            uploadRate_p = 0;

            #region 判断是否有不能打包的错误
            // Any red row in main.checklist stops publishing before the worker starts; null rows
            // are passed over.
            if (main.checklist != null)
            {
                foreach (DataItem row in main.checklist)
                {
                    if (row == null)
                    {

                    }
                    else if (row.isRed)
                    {
                        main.lblPublish.Enabled = false;
                        main.lblMessage.Text = "您的游戏存在错误呢QAQ，\r\n\r\n请用内容检查来检查并修改一下吧。";
                        return;
                    }
                }
            }
            #endregion

            // Worker thread; the field lets disopseThread abort it. The STA apartment is set
            // because the worker opens modal windows itself, the BindPhoneNumber dialog and
            // message boxes.
            packerthread = new Thread(new ThreadStart(TEnableBtn));//设置启用按钮线程
            main.lblPublish.Enabled = false;
            packerthread.SetApartmentState(ApartmentState.STA);
            packerthread.Start();
        }


        /// <summary>
        /// 进度更新方法
        /// </summary>
        private void TEnableBtn()
        {
            try
            {
                // The steps run only off the UI thread, where InvokeRequired is true; called on
                // the UI thread the method does nothing. Each failed step calls ShutReturn and
                // zeroes uploadRate_p, and progress advances 11, 22, 33, 44, 55 as steps pass.
                if (!main.lblPublish.InvokeRequired)
                {

                }
                else
                {
                    //1判定是否绑定手机号
                    bool isBindPhone = this.BindPhone("正在检测您是否绑定过手机号...");
                    if (!isBindPhone)
                    {
                        ShutReturn();
                        uploadRate_p = 0;
                        return;
                    }
                    //进度10%--------------
                    uploadRate_p = 11;
                    //1验证用户信息
                    int isProjectOwner = GetUserStatus("正在验证用户信息...");
                    if (isProjectOwner == -1)
                    {
                        ShutReturn();
                        uploadRate_p = 0;
                        return;
                    }
                    //进度20%--------------
                    uploadRate_p = 22;
                    // HeadVersion is the server's current version; the publish uses HeadVersion +
                    // 1 for Map.bin, the cover, the game path and the result report. E.g. server
                    // version 5 publishes version 6.
                    HeadVersion = GetHeadVersion("正在从服务器获得最新版本...");
                    if (HeadVersion == -1)
                    {
                        ShutReturn();
                        uploadRate_p = 0;
                        return;
                    }
                    //进度30%--------------
                    uploadRate_p = 33;
                    //1生成并上传map.bin
                    if (!ProjectClass.MakeMapbin())
                    {
                        ShutReturn();
                        uploadRate_p = 0;
                        return;
                    }
                    //进度40%--------------
                    //1上传数据文件map.bin
                    if (!uploadMapBin("正在生成数据文件..."))
                    {
                        MessageBox.Show("打包失败QAQ，上传数据文件失败.", "提示");
                        ShutReturn();
                        uploadRate_p = 0;
                        return;
                    }
                    //进度50%--------------
                    uploadRate_p = 44;
                    //系统文件game.bin等
                    if (!uploadSysFile("正在上传数据文件..."))
                    {
                        MessageBox.Show("打包失败QAQ，上传系统文件失败", "提示");
                        ShutReturn();
                        uploadRate_p = 0;
                        return;
                    }
                    //进度60%--------------
                    uploadRate_p = 55;
                    // With cboSavePublish checked the worker ends here, and the verification chain
                    // uploadCheck → aftDownMap_eventSuccess → aftDownFile_* → DownFileOver
                    // finishes the publish from asynchronous callbacks. The counters reset here
                    // carry across its re-upload rounds.
                    if (main.cboSavePublish.Checked)
                    {
                        loadagain_list.Clear();
                        loadAgainCount = 0;
                        successCountLoadTotal = 0;
                        uploadCheck("正在校验...(请耐心等候一下哦)");
                        return;
                    }
                    //进度70%--------------
                    uploadRate_p = 66;
                    //1添加封面图片信息
                    if (!AddImageFileUP(TempVar.ProjectPath + "\\Graphics\\System\\web.jpg", HeadVersion + 1, "正在上传封面图..."))
                    {
                        ShutReturn();
                        uploadRate_p = 0;
                        return;
                    }
                    //进度80%--------------
                    uploadRate_p = 77;
                    //1返回游戏地址信息
                    gameUrl = GetGamePath(HeadVersion + 1, "橙娘正在努力地发布游戏呢...");
                    // An empty URL means GetGamePath failed; msg carries the server text for the
                    // dialog and is cleared after display.
                    if (gameUrl == "")
                    {
                        ShutReturn();
                        uploadRate_p = 0;
                        MessageBox.Show("打包失败QAQ，发布游戏失败-" + msg, "提示");
                        msg = "";
                        return;
                    }
                    //进度90%--------------
                    uploadRate_p = 88;
                    //发送统计结果
                    bool b = GetResult("正在取得发布信息...");
                    // The flower choice is saved before the update log and success display.
                    // GetResult's outcome b does not stop the publish, but it decides whether the
                    // story tree JSON is uploaded and what success flag telemetry reports.
                    SetFlowersResult();
                    
                    //发布成功后更新日志数据
                    if (main.txtUpdateLog.Text.Trim() != "" && main.txtUpdateLog.ForeColor == Color.Black)
                    {
                        // The update log is sent only for real text: black ForeColor tells typed
                        // text apart from the gray placeholder restored by txtBox_Leave.
                        if (!SendUpdateLog(main.txtUpdateLog.Text.Trim(), gIndex, ""))
                        {
                            MessageBox.Show("更新日志提交失败了，可以在网站个人中心后台重新编辑更新日志。","提示");
                        }
                    }

                    //进度100%--------------
                    uploadRate_p = 100;

                    //点击发布按钮
                    LogClass.AddLog(LogClass.操作类型.鼠标单击, "点击发布按钮", "客户端发布游戏信息");
                    // successReturn runs packSuccessShow synchronously on the UI thread, so
                    // downLoadUrl is set before the uploads that follow.
                    successReturn();

                    //上传地图数据
                    if (b)
                    {
                        // The story tree, serialized with Json.NET, goes up with the game index
                        // and the published version; int.Parse throws if gIndex is not numeric,
                        // and the outer catch then resets progress without the failure text
                        // because progress is already 100.
                        UploadHelper uploadHelper = new UploadHelper();
                        uploadHelper.UploadJsonData(JsonConvert.SerializeObject(TempVar.Pdata.Story_tree), int.Parse(gIndex), (HeadVersion + 1).ToString(), TempVar.uInfo.UID);
                        Console.WriteLine("地图文件上传结果：" + uploadHelper.StatusCode);
                    }

                    // Telemetry record for the release: Parameters are publish mode (0 for
                    // rab_Yes, 1 otherwise), the save-publish flag, the flower count and whether a
                    // cover is set.
                    EventParamInfo eventParamInfo = new EventParamInfo();
                    //埋点类型
                    eventParamInfo.actId = CommunicationLibrary.SocketCommunication.BuryingPointType.ToolGameRelease;
                    //是否发布成功
                    eventParamInfo.IsSuccess = b;
                    //参数的意思分别为：发布类型（0:联机发布，1:单机发布）、是否仅发布近修改的文件、使用的花币值、是否填写封面图片
                    eventParamInfo.Parameters = new string[4] { main.rab_Yes.Checked ? "0" : "1", main.cboSavePublish.Checked.ToString(), main.nudFlowerCount.Value.ToString(), String.IsNullOrEmpty(TempVar.Pdata.coverImage) ? "false" : "true" };
                    //开始时间
                    eventParamInfo.StartTime = DateTime.Now;
                    //是否登录
                    eventParamInfo.IsLogin = TempVar.IsSigIning;
                    // UserId falls back to 0 when no user info is present.
                    if (TempVar.uInfo == null)
                    {
                        eventParamInfo.UserId = 0;
                    }
                    else
                    {
                        eventParamInfo.UserId = TempVar.uInfo.UID;
                    }
                    TempVar.BuryingPointSocketClient.SendMsg(JsonConvert.SerializeObject(eventParamInfo), eventParamInfo.UserId.ToString(), ProjectClass.ToolVersion);
                }
            }
            catch (ThreadAbortException)
            {
                // Abort from disopseThread lands here; progress resets without touching the UI.
                uploadRate_p = 0;
            }
            catch
            {
                // A failure before the success step restores the button and shows the failure text.
                if (uploadRate_p != 100)
                {
                    // After the success step (progress 100) a later failure does not show the
                    // failure text; the inner try keeps a closed form from throwing out of the
                    // catch.
                    try { ShutReturn(); } catch { }
                }
                uploadRate_p = 0;
            }
        }

        private void ShutReturn()
        {
            // Invoke blocks the worker until EnableBtn has run on the UI thread.
            ecd = new EnableChangeDelegate(EnableBtn);
            main.lblPublish.Invoke(ecd);
        }

        /// <summary>
        /// 状态UI释放
        /// </summary>
        private void EnableBtn()
        {
            // Publishing stays disabled in the locked single-play combination; the failure text is
            // queued with BeginInvoke and is shown after this call returns.
            if (IsVerLocked && main.rab_Yes.Checked)
            {
                main.lblPublish.Enabled = false;
            }
            else
            {
                main.lblPublish.Enabled = true;
            }
            secd = new MakePack_New_F.showMessage(this.showMsg);
            main.lblMessage.BeginInvoke(secd, "打包失败QAQ.");
        }

        /// <summary>
        /// 发布成功后
        /// </summary>
        private void successReturn()
        {
            // Invoke waits for packSuccessShow, so the success display and the follow-up requests
            // finish before the worker continues.
            pecd = new packSuccess(packSuccessShow);
            main.lblPublish.Invoke(pecd);
        }

        private void packSuccessShow()
        {
            // gameUrl from GetGamePath becomes the static downLoadUrl used by openGame, addTag and
            // bmNumber.
            downLoadUrl = gameUrl;
            secd = new MakePack_New_F.showMessage(this.showMsg);
            main.lblMessage.BeginInvoke(secd, "发布完成！\r\n游戏地址：\r\n" + downLoadUrl);
            main.lblCopyUrl.Visible = main.lblOpenGame.Visible = main.lblOpenGame.Enabled = main.lblCopyUrl.Enabled = true;

            // webindex on the form gets the same prefix-stripped game index that addTag and
            // bmNumber compute.
            MakePack_New.webindex = downLoadUrl.Replace(TempVar.base66Url + "game/", "");
            MakePack_New.webindex = MakePack_New.webindex.Replace("http://www.calranor.com/game/debug", "");
            MakePack_New.webindex = MakePack_New.webindex.Replace("debug/", "");

            if (IsVerLocked && main.rab_Yes.Checked)
            {
                main.lblPublish.Enabled = false;
            }
            else
            {
                main.lblPublish.Enabled = true;
            }

            // PublishTag on the form runs first; when a sign code is set, bmNumber submits it
            // synchronously on the UI thread before the form refreshes its tag list and binding.
            main.PublishTag();

            //有填写服务码
            if (TempVar.Pdata.sign_encode != "" && TempVar.Pdata.sign_encode != null)
            {
                bmNumber();
                main.getTagList();
                main.signEcBindAc();
            }
        }
        /// <summary>
        /// 1绑定手机号
        /// </summary>
        /// <returns></returns>
        public bool BindPhone(string message = "")
        {
            // Runs on the worker thread: status text goes through BeginInvoke, while the
            // BindPhoneNumber dialog and message boxes open from this thread. Returns true when
            // the account is already bound or the dialog reports a new binding, false otherwise.
            try
            {
                secd = new MakePack_New_F.showMessage(this.showMsg);
                main.lblMessage.BeginInvoke(secd, new object[] { message });

                // GetPutUrl returns the signed URL and the PUT target; the body is the action
                // string built from the uid, and the reply is decoded with Encoding.Default.
                Object[] u = WebClass.GetPutUrl("/interapi/sso/v1/user/check_user_bind?");
                string url = u[0].ToString();
                string put = u[1].ToString();
                Hashtable pu = new Hashtable();
                pu["uid"] = TempVar.uInfo.UID;
                string postData = WebClass.GetPutAction(pu, url);
                string backMsg = Encoding.Default.GetString(Utils.PutUrl(put, Encoding.UTF8.GetBytes(postData)));
                Hashtable sendBackMsg = WebClass.jsonToHash(backMsg);

                if (sendBackMsg["ret"] != null && sendBackMsg["ret"].ToString() != "" && sendBackMsg["ret"].ToString() == "1"
                    && sendBackMsg["data"] != null && sendBackMsg["data"].ToString() != "")
                {
                    secd = new MakePack_New_F.showMessage(this.showMsg);
                    main.lblMessage.BeginInvoke(secd, new object[] { message });
                    Hashtable jsondata = WebClass.jsonToHash(sendBackMsg["data"].ToString());

                    // A status of "1" opens the modal binding dialog, and its isBindPhoneNumber
                    // flag decides the result; any other status is treated as already bound.
                    if (jsondata["status"].ToString() == "1")
                    {
                        BindPhoneNumber bindPhoneNumber = new BindPhoneNumber();
                        bindPhoneNumber.ShowDialog();
                        //弹出绑定手机号窗口（关闭的时候设置一个状态表示是否绑定成功，打开的时候显示当前账户下是否绑定过手机号，如果没有则绑定手机号）；
                        if (bindPhoneNumber.isBindPhoneNumber)
                        {
                            secd = new MakePack_New_F.showMessage(this.showMsg);
                            main.lblMessage.BeginInvoke(secd, new object[] { "绑定手机号成功..." });
                            return true;
                        }
                        else
                        {
                            MessageBox.Show("打包失败QAQ，绑定手机号失败。", "提示");
                            return false;
                        }
                    }
                    else
                    {
                        secd = new MakePack_New_F.showMessage(this.showMsg);
                        main.lblMessage.BeginInvoke(secd, new object[] { "检测到您已绑定过手机号..." });
                        return true;
                    }
                }
                else
                {
                    // A failed reply whose msg equals the already-bound text still counts as
                    // bound; a missing msg field throws and lands in the catch below.
                    if (sendBackMsg["msg"].ToString() != "该账号已绑定手机")
                    {
                        MessageBox.Show(sendBackMsg["msg"].ToString(), "提示");
                        return false;
                    }
                    else
                    {

                        secd = new MakePack_New_F.showMessage(this.showMsg);
                        main.lblMessage.BeginInvoke(secd, new object[] { "检测到您已绑定过手机号..." });
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                // The catch logs the exception with project, session and target through LogSvr,
                // shows a failure dialog and fails the step.
                string url = string.Concat(retutnURL(), "/pkg/game/check_proj_auth?guid=", TempVar.Pdata.ProjectHard.ID,
                                        "&sessionid=", TempVar.uInfo.SessionId,
                                        "&target=", target);

                System.Collections.Generic.IDictionary<string, string> postBodyDic = new System.Collections.Generic.Dictionary<string, string>();

                postBodyDic.Add("guid", TempVar.Pdata.ProjectHard.ID);
                postBodyDic.Add("sessionid", TempVar.uInfo.SessionId);
                postBodyDic.Add("target", target.ToString());

                ThreadMode.LogSvr.SendErrorLog(ProjectClass.ToolVersion, "打包：绑定手机号异常！\r\n" + ex.Message, (int)ErrorTypeEnum.HTTP_POST, url, postBodyDic, "0", TempVar.uInfo.UID.ToString(), 1, false);

                MessageBox.Show("打包失败QAQ，绑定手机号异常。");
                return false;
            }
        }

        /// <summary>
        /// 2查找当前打包用户是否是该工程创建者0非创建者 1创建者 -1未知
        /// </summary>
        /// <returns></returns>
        private int GetUserStatus(string message = "")
        {
            // Returns 1 for ret 1 and -1 otherwise; the worker tests only for -1. super_flag 1
            // sets isSuperUser, which later sends client_type 3 in GetGamePath, and a missing
            // super_flag throws and is handled as a failure. For ret 0, codes 182 and 28 get
            // specific messages.
            try
            {
                secd = new MakePack_New_F.showMessage(this.showMsg);
                main.lblMessage.BeginInvoke(secd, new object[] { message });

                string url = string.Concat(retutnURL(), "/pkg/game/check_proj_auth?guid=", TempVar.Pdata.ProjectHard.ID,
                                        "&sessionid=", TempVar.uInfo.SessionId,
                                        "&target=", target);
                Hashtable back = WebClass.jsonToHash(WebClass.requestURL(url));
                int s = Convert.ToInt32(back["ret"].ToString());
                if (s == 1)
                {
                    int s_level = Convert.ToInt32(back["ret"].ToString());
                    if (Convert.ToInt32(back["super_flag"].ToString()) == 1)
                    {
                        isSuperUser = true;
                    }
                    return s_level; //1创建者
                }
                else if (s == 0)
                {
                    int c = Convert.ToInt32(back["code"].ToString());
                    if (c == 182)
                    {
                        MessageBox.Show("打包失败QAQ，您不是工程的创建者呢。", "提示");
                    }
                    else if (c == 28)
                    {
                        MessageBox.Show("打包失败QAQ，游戏不存在。", "提示");
                    }
                    else
                    {
                        MessageBox.Show("打包失败QAQ，校验工程创建者异常。", "提示");
                    }
                    return -1;
                }
                MessageBox.Show("打包失败QAQ，校验工程创建者异常。", "提示");
                return -1;
            }
            catch (Exception ex)
            {
                string url = string.Concat(retutnURL(), "/pkg/game/check_proj_auth?guid=", TempVar.Pdata.ProjectHard.ID,
                                        "&sessionid=", TempVar.uInfo.SessionId,
                                        "&target=", target);

                System.Collections.Generic.IDictionary<string, string> postBodyDic = new System.Collections.Generic.Dictionary<string, string>();

                postBodyDic.Add("guid", TempVar.Pdata.ProjectHard.ID);
                postBodyDic.Add("sessionid", TempVar.uInfo.SessionId);
                postBodyDic.Add("target", target.ToString());

                ThreadMode.LogSvr.SendErrorLog(ProjectClass.ToolVersion, "打包：获得用户登录身份异常！\r\n" + ex.Message, (int)ErrorTypeEnum.HTTP_POST, url, postBodyDic, "0", TempVar.uInfo.UID.ToString(), 1, false);

                MessageBox.Show("打包失败QAQ，校验工程创建者异常。");
                return -1;
            }
        }

        /// <summary>
        /// 3获取客户端版本号
        /// </summary>
        /// <returns></returns>
        private int GetHeadVersion(string message = "")
        {
            // Starts at -1, so a reply with ret other than 1 returns -1 without a message, while
            // an exception (including empty data) shows a dialog and returns -1. On success the
            // version of the first data entry is used.
            int backgetVer = -1;
            try
            {
                secd = new MakePack_New_F.showMessage(this.showMsg);
                main.lblMessage.BeginInvoke(secd, new object[] { message });

                string url = string.Concat(retutnURL(), "/pkg/game/get_game_version?guid=", TempVar.Pdata.ProjectHard.ID,
                                        "&sessionid=", TempVar.uInfo.SessionId);
                Hashtable back = WebClass.jsonToHash(WebClass.requestURL(url));
                if (Convert.ToInt32(back["ret"].ToString()) == 1)
                {
                    List<Hashtable> datas = WebClass.jsonItemToHash(back["data"].ToString(), true);

                    backgetVer = Convert.ToInt32(datas[0]["version"].ToString());
                }
            }
            catch (Exception ex)
            {
                string url = string.Concat(retutnURL(), "/pkg/game/get_game_version?guid=", TempVar.Pdata.ProjectHard.ID,
                                        "&sessionid=", TempVar.uInfo.SessionId);

                System.Collections.Generic.IDictionary<string, string> postBodyDic = new System.Collections.Generic.Dictionary<string, string>();
                postBodyDic.Add("guid", TempVar.Pdata.ProjectHard.ID);
                postBodyDic.Add("sessionid", TempVar.uInfo.SessionId);
                ThreadMode.LogSvr.SendErrorLog(ProjectClass.ToolVersion, "打包：从服务器获得最新版本号异常！\r\n" + ex.Message, (int)ErrorTypeEnum.HTTP_POST, url, postBodyDic, "0", TempVar.uInfo.UID.ToString(), 1, false);

                MessageBox.Show("打包失败QAQ，获取最新版本号错误");
                return -1;
            }

            return backgetVer;
        }

        /// <summary>
        /// 上传Map.bin
        /// </summary>
        /// <returns></returns>
        public bool uploadMapBin(string message = "")
        {
            // Relies on HeadVersion, so GetHeadVersion must have run. A missing Map.bin is rebuilt
            // first, the file goes up as a non-shared object tied to the project ID and
            // HeadVersion + 1, and a failure is logged with the request details.
            secd = new MakePack_New_F.showMessage(this.showMsg);
            main.lblMessage.BeginInvoke(secd, new object[] { message });

            string path = TempVar.ProjectPath + "\\Data\\Map.bin";

            if (!File.Exists(path))
            {
                ProjectClass.MakeMapbin();
            }

            bool boolRetBack = uploadShareFile(path, "data/map.bin", false, TempVar.Pdata.ProjectHard.ID, HeadVersion + 1);
            if (!boolRetBack)
            {
                string md5Code = Utils.MD5(path);
                if (md5Code == null)
                {
                    md5Code = string.Empty;
                }
                string url = string.Concat(WebClass.getBaseUrl(), "o_req_put_sign.php?op=3&sessionid=", TempVar.uInfo.SessionId,
                    "&content_md5=", md5Code,
                    "&filename=", WebClass.StrToHex("data/map.bin"),
                    "&shared=", "0",
                    "&guid=", string.Empty,
                    "&ver=", "0");
                System.Collections.Generic.IDictionary<string, string> postBodyDic = new System.Collections.Generic.Dictionary<string, string>();

                postBodyDic.Add("op", "3");
                postBodyDic.Add("sessionid", TempVar.uInfo.SessionId);
                postBodyDic.Add("content_md5", md5Code);
                postBodyDic.Add("filename", WebClass.StrToHex("data/map.bin"));
                postBodyDic.Add("shared", "0");
                postBodyDic.Add("guid", string.Empty);
                postBodyDic.Add("ver", "0");

                ThreadMode.LogSvr.SendErrorLog(ProjectClass.ToolVersion, "打包：生成并上传Map.bin异常。", (int)ErrorTypeEnum.HTTP_POST, url, postBodyDic, "0", TempVar.uInfo.UID.ToString(), 1, false);
            }
            return boolRetBack;
        }

        /// <summary>
        /// 上传系统文件Game.bin等
        /// </summary>
        /// <returns></returns>
        public bool uploadSysFile(string message = "")
        {
            secd = new MakePack_New_F.showMessage(this.showMsg);
            main.lblMessage.BeginInvoke(secd, new object[] { message });

            // Game.bin must succeed, Story.bin's result is ignored, and each file in Font goes up
            // shared as other/ plus its lowercase name; the first font failure is logged and ends
            // the step. Directory.GetFiles throws when the Font folder is missing, and that
            // exception reaches TEnableBtn's catch.
            bool boolRetBack = false;

            //1上传系统文件game.bin
            boolRetBack = uploadShareFile(TempVar.ProjectPath + "\\Data\\Game.bin", "bin/Game.bin", true);
            if (!boolRetBack) return false;

            //上传故事书
            uploadShareFile(TempVar.ProjectPath + "\\Data\\Story.bin", "bin/Story.bin", true);

            //上传字体文件
            string[] files = Directory.GetFiles(TempVar.ProjectPath + "\\Font");
            for (int i = 0; i < files.Length; i++)
            {
                string a = files[i];
                boolRetBack = uploadShareFile(a, "other/" + FileClass.getFileName(a).ToLower(), true);
                if (!boolRetBack)
                {
                    string md5Code = Utils.MD5(a);
                    if (md5Code == null)
                    {
                        md5Code = string.Empty;
                    }
                    string url = string.Concat(WebClass.getBaseUrl(), "o_req_put_sign.php?op=3&sessionid=", TempVar.uInfo.SessionId,
                    "&content_md5=", md5Code,
                    "&filename=", WebClass.StrToHex("other/" + FileClass.getFileName(a).ToLower()),
                    "&shared=", "1");

                    System.Collections.Generic.IDictionary<string, string> postBodyDic = new System.Collections.Generic.Dictionary<string, string>();
                    postBodyDic.Add("op", "3");
                    postBodyDic.Add("sessionid", TempVar.uInfo.SessionId);
                    postBodyDic.Add("content_md5", md5Code);
                    postBodyDic.Add("filename", WebClass.StrToHex("data/map.bin"));
                    postBodyDic.Add("shared", "1");

                    ThreadMode.LogSvr.SendErrorLog(ProjectClass.ToolVersion, "打包：上传系统文件Game.bin异常。", (int)ErrorTypeEnum.HTTP_POST, url, postBodyDic, "0", TempVar.uInfo.UID.ToString(), 1, false);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 上传地图文件中的任何一个文件
        /// _fullpath
        /// shortname
        /// </summary>
        /// <returns>true 上传成功 false 上传失败</returns>
        public bool uploadShareFile(string _fullpath, string shortname, bool isShare, string guid = "", int ver = 0)
        {
            try
            {
                #region 准备数据
                // A null MD5 fails at once. Shared uploads send content MD5, hex file name and
                // shared=1; non-shared ones add guid and ver.
                long size = Utils.FileSize(_fullpath);//文件的大小byte
                string md5Code = Utils.MD5(_fullpath);//md5校验码
                if (md5Code == null)
                    return false;

                //基本请求
                string url = WebClass.getBaseUrl() +
                    "o_req_put_sign.php" +
                    "?op=3" +
                    "&sessionid=" + TempVar.uInfo.SessionId +
                    "&content_md5=" + md5Code +
                    "&filename=" + WebClass.StrToHex(shortname) +
                    "&shared=" + (isShare ? "1" : "0");
                if (!isShare)
                {
                    url = url +
                    "&guid=" + guid +
                    "&ver=" + ver;
                }

                //服务器告知是否已有 返回Hashtable
                Hashtable backTable = Utils.FetchUrlAsHash(url);
                if (backTable == null)
                {
                    return false;
                }

                //0服务器发生错误 2服务器表示该文件已存在 1服务器要求上传
                string restr = (string)backTable["ret"];
                // ret "0" fails and "2" means the server already holds the content; any other
                // value, including a missing one, proceeds to upload with the returned bucket,
                // object name, sign and date through MiniOSS.
                if (restr == "0")
                {
                    return false;
                }
                else if (restr == "2")
                {
                    return true;
                }

                string bucketname = (string)backTable["bucketname"];
                string objectname = (string)backTable["objectname"];
                string sign = (string)backTable["sign"];
                string date = (string)backTable["date"];

                //上传过程
                if (!MiniOSS.put_object(bucketname, objectname, _fullpath, sign, date))
                {
                    return false;
                }
                return true;
                #endregion
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 上传校验
        /// </summary>
        public void uploadCheck(string message = "")
        {
            // Downloads the just-published Map.bin from cloud storage for verification; Tag 0 is
            // the retry counter read by reStartDownMapbin. downVerList is replaced so tasks of an
            // earlier round are no longer tracked.
            secd = new MakePack_New_F.showMessage(this.showMsg);
            main.lblMessage.BeginInvoke(secd, new object[] { message });

            downVerList = new List<AsyncFetchurlTaskCloud>();
            AsyncFetchurlTask aften = new AsyncFetchurlTask();
            aften.eventError += new TaskEventHandler(aftDownMap_eventError);
            aften.eventSuccess += new TaskEventHandler(aftDownMap_eventSuccess);
            aften.Tag = 0;
            aften.load(WebClass.CLOUD_BASE_URL + "/web/" + TempVar.Pdata.ProjectHard.ID + "/" + (HeadVersion + 1) + "/Map.bin", true);
        }

        private void aftDownMap_eventSuccess(TaskEvent t)
        {
            // Map.bin starts with an entry count, then holds per entry a name string, a size int
            // and an MD5 string. A null payload ends the handler without further callbacks.
            mapbinBytes = ((TaskEventFetchurlRaw)t).content;
            if (((TaskEventFetchurlRaw)t).content != null)
            {
                reader = new DataStructure.ReadData(mapbinBytes);
                fileCount = reader.ReadInt();
                // Per-round lists and counters are reset before parsing so DownFileOver counts
                // only this round.
                loadErrorList.Clear(); getmd5_error_list = ""; down_list.Clear();
                successCountLoad = 0; successCountUpLoad = 0;
                for (int j = 0; j < fileCount; j++)
                {
                    try
                    {
                        name = reader.ReadString();
                        size = reader.ReadInt();
                        md5 = reader.ReadString();
                        if (name == "data/game.bin") continue;//bin文件夹文件不作校检
                        // On a re-upload round loadagain_list is non-empty and only names found in
                        // it are queued again; on the first round every parsed entry is queued.
                        if (loadagain_list.Count != 0)
                        {
                            foreach (string s in loadagain_list) if (s == name) down_list.Add((name + "|" + md5).Split('|'));
                        }
                        else down_list.Add((name + "|" + md5).Split('|'));
                    }
                    catch
                    {
                        // A read failure records the name most recently read, which is the
                        // previous entry's name when reading the name itself failed.
                        getmd5_error_list += name + " ";
                    }
                }

                // Cleared after filtering so uploadSaveSix can refill it for the next round.
                loadagain_list.Clear();
                //异步方式循环中因为 变量不会立即更新所以 赋为数组
                foreach (String[] what in down_list)
                {
                    AsyncFetchurlTaskCloud af = new AsyncFetchurlTaskCloud();
                    af.eventError += new TaskEventHandler(aftDownFile_eventError);
                    af.eventSuccess += new TaskEventHandler(aftDownFile_eventSuccess);
                    af.Tag = new object[3] { what[1], 0, 0 };//Path
                    // Files are fetched by content address: an MD5 of "ab12…" maps to
                    // /shareres/ab/ab12…. Tag holds the expected MD5, the MD5-mismatch retry count
                    // and the error retry count.
                    af.load(WebClass.CLOUD_BASE_URL + "/shareres/" + what[1].Substring(0, 2) + "/" + what[1], what[0], true);
                    downVerList.Add(af);
                }
            }
        }

        private void aftDownMap_eventError(TaskEvent t)
        {
            // No user info means the session ended, and the publish is abandoned; otherwise the
            // download is retried.
            if (TempVar.uInfo == null)
            {
                ShutReturn();
                uploadRate_p = 0;
                MessageBox.Show("连接中断，请重新登录打开", "提示");
                return;
            }
            reStartDownMapbin(t);
        }

        private void reStartDownMapbin(TaskEvent t)
        {
            // Tag counts retries: the first download has 0, each retry adds 1, and a failure of
            // the retry carrying Tag 6 gives up, so at most seven downloads are tried before the
            // retry message.
            int reDown = System.Convert.ToInt32(((TaskEventCloudOpen)t).Task.Tag.ToString());
            if (reDown >= 6)
            {
                MessageBox.Show("下载map.bin文件失败，请尝试重试", "提示");
                return;
            }
            reDown += 1;
            AsyncFetchurlTask aft = new AsyncFetchurlTask();
            aft.eventError += new TaskEventHandler(aftDownMap_eventError);
            aft.eventSuccess += new TaskEventHandler(aftDownMap_eventSuccess);
            aft.Tag = reDown;
            aft.load(WebClass.CLOUD_BASE_URL + "/web/" + TempVar.Pdata.ProjectHard.ID + "/" + (HeadVersion + 1) + "/Map.bin", true);
        }

        private void aftDownFile_eventSuccess(TaskEvent t)
        {
            // Compares the downloaded bytes with the expected MD5 and with the local project file
            // (name mapped by FileNameToUpper). The byte comparison runs only when the lengths
            // match, so a missing local file or a different length counts as unchanged.
            byte[] oldByte = null;
            byte[] getByte = ((TaskEventCloudOpen)t).content;

            object[] tag = (object[])((TaskEventCloudOpen)t).Task.Tag;
            string md5 = tag[0].ToString();
            string getmd5 = FileClass.GetMD5HashFromByte(getByte);
            bool isChange = false;

            string path = ((TaskEventCloudOpen)t).FileName;
            string pathe = FileClass.FileNameToUpper(path);
            if (File.Exists(TempVar.ProjectPath + "\\" + pathe)) oldByte = FileClass.FileToByte(TempVar.ProjectPath + "\\" + pathe);
            if (oldByte != null && oldByte.Length == getByte.Length) for (int i = 0; i < oldByte.Length; i++) if (oldByte[i] != getByte[i]) { isChange = true; break; }
            // An MD5 mismatch retries on the MD5 counter; a matching MD5 with differing local
            // bytes retries on the error counter.
            if (md5 != getmd5)
            {
                if (TempVar.uInfo == null)
                {
                    clearTask();
                    ShutReturn();
                    uploadRate_p = 0;
                    MessageBox.Show("连接中断，请重新登录打开", "提示");

                    return;
                }
                reStartError(t, true);
            }
            else if (md5 == getmd5 && isChange)
            {
                if (TempVar.uInfo == null)
                {
                    clearTask();
                    ShutReturn();
                    uploadRate_p = 0;
                    MessageBox.Show("连接中断，请重新登录打开", "提示");

                    return;
                }
                reStartError(t, false);
            }
            else if (md5 == getmd5 && !isChange)
            {
                successCountLoad += 1;
                successCountLoadTotal += 1;
                downVerList.Remove((AsyncFetchurlTaskCloud)((TaskEventCloudOpen)t).Task);
                // Verification moves progress from 55 towards 67: 12.5 × done / queued, truncated.
                // E.g. 4 of 8 files gives 55 + 6 = 61.
                uploadRate_p = 55 + (int)(12.5f * successCountLoadTotal / down_list.Count);
                DownFileOver();
            }
        }

        private void aftDownFile_eventError(TaskEvent t)
        {
            if (TempVar.uInfo == null)
            {
                clearTask();
                ShutReturn();
                uploadRate_p = 0;
                MessageBox.Show("连接中断，请重新登录打开", "提示");

                return;
            }
            reStartError(t, false);
        }

        private void reStartError(TaskEvent t, bool isMd5)
        {
            // The failed task leaves downVerList and a new one carrying the same Tag takes its
            // place. The two counters are separate: after three retries on the chosen counter the
            // file goes to loadErrorList and counts toward completion in DownFileOver.
            TaskEventCloudOpen e = (TaskEventCloudOpen)t; downVerList.Remove((AsyncFetchurlTaskCloud)e.Task);
            object[] tag = (object[])e.Task.Tag;

            int restartCount = System.Convert.ToInt32(tag[2].ToString());
            if (isMd5) restartCount = System.Convert.ToInt32(tag[1].ToString());
            if (restartCount >= 3)
            {
                loadErrorList.Add(e.FileName);
                DownFileOver(); return;
            }
            restartCount += 1;
            if (isMd5) tag[1] = restartCount; else tag[2] = restartCount;
            AsyncFetchurlTaskCloud af = new AsyncFetchurlTaskCloud();
            af.eventError += new TaskEventHandler(aftDownFile_eventError);
            af.eventSuccess += new TaskEventHandler(aftDownFile_eventSuccess);
            af.Tag = tag;
            af.load(e.URL, e.FileName, true);
            downVerList.Add(af);
        }

        private void clearTask()
        {
            // Stops the verification downloads still tracked in downVerList; called when the
            // session ends mid-check.
            if (downVerList != null)
            {
                foreach (AsyncFetchurlTaskCloud aftc in downVerList)
                {
                    if (aftc != null) aftc.stop();
                }
            }
        }

        private void DownFileOver()
        {
            // Runs after each finished file; the round completes when successes plus failures
            // equal the queued count. A clean round finishes the publish like TEnableBtn's direct
            // path, with progress 62, 75, 87 and 100, but without checking GetResult and without
            // the story-tree upload and telemetry.
            if (successCountLoad + loadErrorList.Count == down_list.Count)
            {
                if (loadErrorList.Count == 0)
                {
                    //检查完成,map.bin下载与计算md5获得匹配全部成功
                    uploadRate_p = 62;
                    if (!AddImageFileUP(TempVar.ProjectPath + "\\Graphics\\System\\web.jpg", HeadVersion + 1, "正在上传封面图..."))
                    {
                        ShutReturn(); uploadRate_p = 0; return;
                    }

                    //进度80%
                    uploadRate_p = 75;
                    //获得最终链接
                    gameUrl = GetGamePath(HeadVersion + 1, "橙娘正在努力地发布游戏呢...");
                    if (gameUrl == "")
                    {
                        ShutReturn(); uploadRate_p = 0; MessageBox.Show("打包失败QAQ，发布游戏失败-" + msg, "提示"); msg = ""; return;
                    }
                    //进度90%
                    uploadRate_p = 87;
                    //发送统计结果
                    GetResult("正在取得发布信息...");
                    //进度100%
                    uploadRate_p = 100;
                    //输出成功信息
                    SetFlowersResult();
                    
                    //发布成功后更新日志数据
                    if (main.txtUpdateLog.Text.Trim() != "" && main.txtUpdateLog.ForeColor == Color.Black)
                    {
                        if (!SendUpdateLog(main.txtUpdateLog.Text.Trim(), gIndex,""))
                        {
                            MessageBox.Show("更新日志提交失败了，可以在网站个人中心后台重新编辑更新日志。","提示");
                        }
                    }
                    
                    LogClass.AddLog(LogClass.操作类型.鼠标单击, "点击发布按钮", "客户端发布游戏信息");
                    successReturn();
                }
                else
                {
                    // Failures start re-upload rounds: loadAgainCount goes from 0 up to 6 through
                    // uploadSaveSix, and at 6 the publish stops, naming Map.bin read failures when
                    // there are any.
                    if (loadAgainCount == 6)
                    {
                        if (getmd5_error_list != "") MessageBox.Show("校验失败:" + getmd5_error_list + "\n以上文件map.bin转md5失败.重来一遍吧=。=", "提示");
                        uploadRate_p = 0; ShutReturn();
                    }
                    else
                    {
                        loadAgainCount++;
                        uploadSaveSix();
                    }
                }
            }
        }

        /// <summary>
        /// 重新配置，符合上传方法参数类型
        /// </summary>
        /// <returns></returns>
        public void uploadSaveSix()
        {
            // Failed names of this round are added to loadagain_list, which
            // aftDownMap_eventSuccess later uses to re-verify only these files. Server names map
            // back to upload names: data/game.bin becomes bin/Game.bin, font/x becomes other/x,
            // others stay as they are.
            foreach (string s in loadErrorList)
            {
                string str = s;
                loadagain_list.Add(str);
            }

            foreach (string s in loadagain_list)
            {
                string str = s;
                String shrink = "";
                if (str == "data/game.bin") shrink = "bin/Game.bin";
                else if (str.Split('/')[0] == "font") shrink = "other/" + str.Split('/')[1];
                else shrink = str;

                // The local path comes from FileNameToUpper on the server name; the upload target
                // is the project ID followed by the mapped name.
                string filenamePath = TempVar.ProjectPath + "\\" + FileClass.FileNameToUpper(str);

                AsyncUploadTask uploadTask = new AsyncUploadTask();
                uploadTask.eventSuccess += new TaskEventHandler(autUpLoadFile_eventSuccess);
                uploadTask.eventError += new TaskEventHandler(autUpLoadFile_eventError);
                uploadTask.Tag = 0;
                uploadTask.upload(TempVar.uInfo.SessionId, filenamePath, TempVar.Pdata.ProjectHard.ID + "/" + shrink);
                downUpLoadList.Add(uploadTask);
            }
        }


        private void autUpLoadFile_eventSuccess(TaskEvent t)
        {
            // successCountUpLoad is reset when Map.bin is parsed; once it equals the re-upload
            // count, Map.bin is rebuilt and uploaded and uploadCheck starts the next verification
            // round. A failed MakeMapbin ends the chain here.
            successCountUpLoad++;
            if (successCountUpLoad == loadagain_list.Count)
            {
                //重新上传工作全部完成,尝试重新生成map
                if (!ProjectClass.MakeMapbin()) return;
                if (!uploadMapBin("正在生成数据文件..."))
                {
                    MessageBox.Show("打包失败QAQ，上传数据文件失败.", "提示");
                }
                else uploadCheck("正在校验文件...");
            }
        }

        private void autUpLoadFile_eventError(TaskEvent t)
        {
            // With a live session, the task's error text and code are shown to the user and the
            // round does not resume from this handler.
            TaskEventError e = (TaskEventError)t;
            if (TempVar.uInfo == null)
            {
                ShutReturn();
                uploadRate_p = 0;
                MessageBox.Show("连接中断，请重新登录打开", "提示");

                return;
            }
            if (e != null)
            {
                string msg = e.ErrMsg; int code = e.ErrCode;
                MessageBox.Show(msg + "文件上传错误，错误编号为" + code + "。请尝试重新上传=。=", "提示"); e = null;
            }
            else { MessageBox.Show("重新上传文件返回值为空。请尝试重新上传=。=", "提示"); downUpLoadList.Clear(); }
        }


        /// <summary>
        /// 添加封面图片信息
        /// </summary>
        /// <returns></returns>
        private bool AddImageFileUP(string filePath, int version, string message = "")
        {
            try
            {
                // The status message is posted in its own try so a failure there does not stop the
                // cover upload.
                secd = new MakePack_New_F.showMessage(this.showMsg);
                try
                {
                    main.lblMessage.BeginInvoke(secd, new object[] { message });
                }
                catch
                {

                }
                // A real cover file chosen in the dialog is copied over filePath (web.jpg);
                // otherwise makeTitleJPG builds the default cover and coverImage records the 默认
                // marker.
                if (File.Exists(main.lblWeb.Tag.ToString()) && main.lblWeb.Tag.ToString() != "默认")
                {
                    //用打包工具里的封面图片替换 封面图片
                    FileClass.CopyFile(main.lblWeb.Tag.ToString(), filePath);
                    TempVar.Pdata.coverImage = main.lblWeb.Tag.ToString();
                }
                else
                {
                    ProjectClass.makeTitleJPG();
                    TempVar.Pdata.coverImage = "默认";
                }

                // The byte length goes into the signing request; Convert.ToInt32 throws above the
                // int range, which the outer catch reports as an upload error.
                int length = System.Convert.ToInt32(FileClass.FileSizeByte(filePath));

                //查询上传封面图的签名
                string url = string.Concat(retutnURL(), "/pkg/upload_image/upload_pic_sign?guid=",
                TempVar.Pdata.ProjectHard.ID, "&ver=", version, "&length=", length,
                "&sessionid=", TempVar.uInfo.SessionId);

                Hashtable back = WebClass.jsonToHash(WebClass.requestURL(url));
                if (Convert.ToInt32(back["ret"].ToString()) == 1)
                {
                    string sign = back["sign"].ToString();
                    string requestData = back["date"].ToString();
                    string UpYunStoreBucket = back["bucket"].ToString();
                    string path = back["path"].ToString();

                    string print = "";

                    // The object name is the project ID, an underscore and HeadVersion + 1 with
                    // .jpg, under the returned path; callers pass HeadVersion + 1 as version, so
                    // it matches the signed ver.
                    if (MiniOSS.put_objectToUPYUN(UpYunStoreBucket, path + TempVar.Pdata.ProjectHard.ID + "_" + (HeadVersion + 1).ToString() + ".jpg", filePath, sign, requestData, out print))
                    {
                        return true;
                    }

                    MessageBox.Show("打包失败QAQ，上传封面图失败", "提示");
                    return false;
                }

                MessageBox.Show("打包失败QAQ，请求上传封面图失败", "提示");
                return false;
            }
            catch
            {
                MessageBox.Show("打包失败QAQ，上传封面图错误", "提示");
                return false;
            }
        }

        /// <summary>
        /// 获得游戏客户端运行地址
        /// </summary>
        /// <returns></returns>
        private string GetGamePath(int version, string message = "")
        {
            // Map.bin's MD5 is stored in mapBinMd5 for GetResult. The flower count is rounded to
            // an int, pmode carries type and client_type is 3 for a super user, else 0. Success
            // stores gindex in gIndex for the update log and map upload; a failed reply keeps the
            // server msg for the caller's dialog and returns empty.
            string gamePath = "";
            int outFlower = 0;
            string url = "";
            try
            {
                secd = new MakePack_New_F.showMessage(this.showMsg);
                main.lblMessage.BeginInvoke(secd, new object[] { message });

                mapBinMd5 = FileClass.GetMD5HashFromFile(TempVar.ProjectPath + "\\Data\\Map.bin");

                outFlower = (int)Math.Round(main.nudFlowerCount.Value);
                url = string.Concat(retutnURL(), "/pkg/game/get_game_path?guid=", TempVar.Pdata.ProjectHard.ID,
                                        "&ver=", version,
                                        "&target=", target,
                                        "&width=", TempVar.Pdata.Screen_hash.Width,
                                        "&height=", TempVar.Pdata.Screen_hash.Height,
                                        "&pmode=", type,
                                        "&word=", ProjectClass.wordCount(),
                                        "&size=", Convert.ToInt32(ProjectClass.ProjectSize()),
                                        "&client_type=", isSuperUser ? "3" : "0",
                                        "&content_md5=", mapBinMd5,
                                        "&sessionid=", TempVar.uInfo.SessionId,
                                        "&proj_name=", TempVar.Pdata.Story_tree.ProjectName,
                                        "&flower_unlock=", outFlower);
                Hashtable back = WebClass.jsonToHash(WebClass.requestURL(url));
                if (Convert.ToInt32(back["ret"].ToString()) == 1)
                {
                    gamePath = back["game_url"].ToString();
                    gIndex = back["gindex"].ToString();
                }
                else
                {
                    msg = back["msg"].ToString();
                    return "";
                }
            }
            catch (Exception ex)
            {
                System.Collections.Generic.IDictionary<string, string> postBodyDic = new System.Collections.Generic.Dictionary<string, string>();

                postBodyDic.Add("guid", TempVar.Pdata.ProjectHard.ID);
                postBodyDic.Add("ver", version.ToString());
                postBodyDic.Add("target", target.ToString());
                postBodyDic.Add("word", ProjectClass.wordCount().ToString());
                postBodyDic.Add("size", Convert.ToInt32(ProjectClass.ProjectSize()).ToString());
                postBodyDic.Add("client_type", isSuperUser ? "3" : "0");
                postBodyDic.Add("content_md5", mapBinMd5);
                postBodyDic.Add("sessionid", TempVar.uInfo.SessionId);
                postBodyDic.Add("proj_name", TempVar.Pdata.Story_tree.ProjectName);
                postBodyDic.Add("flower_unlock", outFlower.ToString());

                ThreadMode.LogSvr.SendErrorLog(ProjectClass.ToolVersion, "打包：向主站发布游戏异常。\r\n" + ex.Message, (int)ErrorTypeEnum.HTTP_POST, url, postBodyDic, "0", TempVar.uInfo.UID.ToString(), 1, false);

                MessageBox.Show("打包失败QAQ，获取最新版本号错误");
                return "";
            }

            return gamePath;
        }

        /// <summary>
        /// 发送统计结果
        /// </summary>
        /// <returns></returns>
        private bool GetResult(string message = "")
        {

            // Sends publish statistics: the URL carries identifiers, the PUT body carries
            // hex-encoded counts and text gathered by getArgsInfo.
            string message_auth = "";
            int count = 0;
            string advURL = "";
            string data = "";
            byte[] responseByte;
            string responseData;
            string protect_msg;
            Hashtable back;
            Hashtable errorPostDic = null;
            try
            {
                secd = new MakePack_New_F.showMessage(this.showMsg);
                main.lblMessage.BeginInvoke(secd, new object[] { message });

                // info is the hex-encoded JSON {"url":"…"} holding the game address.
                advURL = string.Concat(retutnURL(), "/pkg/game/get_result?info=", WebClass.StrToHex("{\"url\":\"" + gameUrl + "\"}"),
                    "&guid=", TempVar.Pdata.ProjectHard.ID,
                    "&target=", target,
                    "&gindex=", gIndex,
                    "&content_md5=", mapBinMd5,
                    "&cur_version=", HeadVersion + 1,
                    "&sessionid=", TempVar.uInfo.SessionId);

                // getArgsInfo must run here: it refreshes the counters and allText that the body
                // sends.
                getArgsInfo();
                count = ProjectClass.wordCount();

                // Body fields are hex-encoded and joined by &; the pair && leaves one field empty.
                data = WebClass.StrToHex("" + (HeadVersion + 1)) + "&" + WebClass.StrToHex("" + ProjectClass.ProjectSize()) + "&" + WebClass.StrToHex(TempVar.Pdata.Story_tree.ProjectName) + "&" + WebClass.StrToHex("" + TempVar.Pdata.DataVersion)
                + "&" + WebClass.StrToHex(gameUrl) + "&" + "&" + WebClass.StrToHex("test8.22") + "&" + WebClass.StrToHex("" + count);

                #region 字符填充
                // Text of 100 characters or more is hex-encoded in consecutive 100-character
                // chunks written back to back into one field; the loop runs while at least 100
                // remain, e.g. 250 characters give chunks covering the first 200. Shorter text
                // goes in whole.
                if (allText.Length >= 100)
                {
                    data += "&";
                    for (int i = 0; allText.Length - i >= 100;)
                    {
                        string n = allText.Substring(i, (allText.Length - i) >= 100 ? 100 : (allText.Length - i));
                        i += (allText.Length - i) >= 100 ? 100 : (allText.Length - i);
                        data += WebClass.StrToHex(n);
                    }
                }
                else
                {
                    data += "&" + WebClass.StrToHex(allText);
                }
                data += "&" + WebClass.StrToHex("" + TempVar.Pdata.System.CG.CGs.Count) + "&" + WebClass.StrToHex("" + TempVar.Pdata.System.BGM.BGMs.Count)
                    + "&" + WebClass.StrToHex("" + picCount) + "&" + WebClass.StrToHex("" + faceCount) + "&" + WebClass.StrToHex("" + modCount)
                + "&" + WebClass.StrToHex("" + bgmCount) + "&" + WebClass.StrToHex("" + bgsCount) + "&" + WebClass.StrToHex("" + seCount) + "&" + WebClass.StrToHex("" + voiceCount);
                #endregion

                // The UTF-8 body goes out with Utils.PutUrl; an empty reply hash returns false,
                // otherwise ret 1 decides.
                responseByte = Utils.PutUrl(advURL, Encoding.UTF8.GetBytes(data));
                responseData = Encoding.UTF8.GetString(responseByte);
                back = WebClass.jsonToHash(responseData);
                if (back.Count == 0) return false;
                if ((int)WebClass.JPropertyToObj(back["ret"], typeof(int)) == 1)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {

                System.Collections.Generic.IDictionary<string, string> postBodyDic = new System.Collections.Generic.Dictionary<string, string>();
                //取前20个字符
                protect_msg = allText.Length == 0 ? "" : allText.Substring(0, allText.Length > 20 ? 20 : allText.Length);
                protect_msg += protect_msg.Length == protect_msg.Length ? "" : "...";

                postBodyDic.Add("0", WebClass.StrToHex("" + (HeadVersion + 1)));
                postBodyDic.Add("1", WebClass.StrToHex("" + ProjectClass.ProjectSize()));
                postBodyDic.Add("2", WebClass.StrToHex(TempVar.Pdata.Story_tree.ProjectName));
                postBodyDic.Add("3", WebClass.StrToHex("" + TempVar.Pdata.DataVersion));
                postBodyDic.Add("4", WebClass.StrToHex(gameUrl));
                postBodyDic.Add("5", "");
                postBodyDic.Add("6", WebClass.StrToHex("test07.20"));
                postBodyDic.Add("7", WebClass.StrToHex("" + count));
                postBodyDic.Add("8", WebClass.StrToHex("all words ：" + protect_msg));
                postBodyDic.Add("9", WebClass.StrToHex("" + TempVar.Pdata.System.CG.CGs.Count));
                postBodyDic.Add("10", WebClass.StrToHex("" + TempVar.Pdata.System.BGM.BGMs.Count));
                postBodyDic.Add("11", WebClass.StrToHex("" + picCount));
                postBodyDic.Add("12", WebClass.StrToHex("" + faceCount));
                postBodyDic.Add("13", WebClass.StrToHex("" + modCount));
                postBodyDic.Add("14", WebClass.StrToHex("" + bgmCount));
                postBodyDic.Add("15", WebClass.StrToHex("" + bgsCount));
                postBodyDic.Add("16", WebClass.StrToHex("" + seCount));
                postBodyDic.Add("17", WebClass.StrToHex("" + voiceCount));



                ThreadMode.LogSvr.SendErrorLog(ProjectClass.ToolVersion, "打包：获得游戏发布结果，向服务器发送统计内容异常。\r\n" + ex.Message, (int)ErrorTypeEnum.HTTP_POST_REQUEST, advURL, postBodyDic, "0", TempVar.uInfo.UID.ToString(), 1, false);

                return true;
            }
        }

        private bool SendUpdateLog(string updateMsg, string gIndex, string message = "")
        {
            // The gIndex parameter hides the field of the same name; text and index are
            // hex-encoded in the body. Returns true only for ret 1, and an exception is logged and
            // gives false.
            string url = retutnURL() + "/pkg/game/add_update_log?sessionid=" + TempVar.uInfo.SessionId;
            try
            {
                secd = new MakePack_New_F.showMessage(this.showMsg);
                main.lblMessage.BeginInvoke(secd, new object[] { message });
                
                string data = "log_intro="+WebClass.StrToHex(updateMsg)+"&gindex="+WebClass.StrToHex(gIndex);
                byte[] responseByte = Utils.PutUrl(url, Encoding.UTF8.GetBytes(data));
                string responseData = Encoding.UTF8.GetString(responseByte);
                Hashtable back = WebClass.jsonToHash(responseData);
                if (back.Count == 0) return false;
                if ((int)WebClass.JPropertyToObj(back["ret"], typeof(int)) == 1)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                System.Collections.Generic.IDictionary<string, string> postBodyDic = new System.Collections.Generic.Dictionary<string, string>();
                postBodyDic.Add("log_intro", WebClass.StrToHex(updateMsg));
                postBodyDic.Add("gindex", WebClass.StrToHex(gIndex));
                ThreadMode.LogSvr.SendErrorLog(ProjectClass.ToolVersion, "打包：发布更新日志异常。\r\n" + ex.Message, (int)ErrorTypeEnum.HTTP_POST_REQUEST, url, postBodyDic, "0", TempVar.uInfo.UID.ToString(), 1, false);
                return false;
            }
        }

        /// <summary>
        /// 输出消息
        /// </summary>
        /// <param name="msg"></param>
        private void showMsg(string msg)
        {
            // Runs on the UI thread through BeginInvoke from the worker and callbacks, replacing
            // the whole message text.
            main.lblMessage.Text = msg;
        }

        /// <summary>
        /// 获取接口地址
        /// </summary>
        /// <returns></returns>
        private string retutnURL()
        {
            // Base address for the pkg endpoints used by auth, version, cover, game path, result
            // and update log requests.
            return TempVar.cgUrl;
        }


        public void getArgsInfo()
        {
            // Counts event kinds across story trees only; advanced UI and floating button events
            // are not counted. Headimg_Show adds a face when Parameter[3] is set and appends
            // Parameter[2], after textAToNull, to allText.
            modCount = bgmCount = bgsCount = seCount = voiceCount = faceCount = picCount = 0; allText = "";
            foreach (DataStructure.MapInfo map in TempVar.Pdata.Story_tree.List)
            {
                foreach (EventCommand eventData in map.List)
                {
                    if (eventData == null) { }
                    else if (eventData.Code == EventCommand.EventID.Pass_Image) picCount++;
                    else if (eventData.Code == EventCommand.EventID.Show_Job) modCount++;
                    else if (eventData.Code == EventCommand.EventID.Show_Job_And_Pos) modCount++;
                    else if (eventData.Code == EventCommand.EventID.BGM_Play) bgmCount++;
                    else if (eventData.Code == EventCommand.EventID.BGS_Play) bgsCount++;
                    else if (eventData.Code == EventCommand.EventID.SE_Play) seCount++;
                    else if (eventData.Code == EventCommand.EventID.VOICE_Play) voiceCount++;
                    else if (eventData.Code == EventCommand.EventID.Headimg_Show)
                    {
                        if (eventData.Parameter[3] != "") faceCount++;
                        string words = eventData.Parameter[2];
                        Game.Game_Message.textAToNull(ref words);
                        allText += words;
                    }
                }
            }
        }

        #endregion

        #region 销毁
        /// <summary>
        /// 销毁打包线程
        /// </summary>
        public void disopseThread()
        {
            // Abort raises ThreadAbortException inside TEnableBtn, which resets progress there;
            // tasks started by the verification chain are not stopped by this call.
            if (packerthread != null) packerthread.Abort();
        }
        /// <summary>
        /// 在游戏中打开
        /// </summary>
        public void openGame()
        {
            //在线运行
            WebClass.openNetwork(downLoadUrl, main.Handle);
            // Opens downLoadUrl through WebClass.openNetwork with the dialog's handle, then closes
            // the dialog instance held by Menu_F.
            Menu_F.makeP_New.Close();
        }

        #endregion

        #region 系列方法(dataGridView1等)
        /// <summary>
        /// 鼠标侵入则打出tip
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void dataGridView1MouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            // No current row, or a header cell with a negative index, leaves the tooltip
            // unchanged.
            if (main.dataGridView1.CurrentRow == null) return;
            int ColumnIndex = -1, RowIndex = -1;
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;

            ColumnIndex = e.ColumnIndex;
            RowIndex = e.RowIndex;
            if (ColumnIndex >= 0 && RowIndex >= 0)
            {
                // The FileData bound to the row decides between the red (must fix) and yellow (may
                // publish) tooltip.
                MakePack_New.FileData fd = (MakePack_New.FileData)main.dataGridView1.Rows[RowIndex].DataBoundItem;
                if (fd != null && fd.isRed)
                {
                    main.dataGridView1[ColumnIndex, RowIndex].ToolTipText = "红色警告不修改不可以发布哦！=。=";
                }
                else
                {
                    main.dataGridView1[ColumnIndex, RowIndex].ToolTipText = "黄色警告不修改也可以发布=。=";
                }
            }
        }

        #region 文本框 改变文字显示
        /// <summary>
        /// 获得文本插件的白色背景边框
        /// </summary>
        /// <returns></returns>
        public void drawUpdateLogBorder(System.Windows.Forms.TextBox txtBox, Graphics drawG)
        {
            // The rounded path from main.getRetPath is drawn on an offscreen bitmap 5 px larger
            // than the box, then copied onto drawG at the origin; both are disposed afterwards.
            Image bitTemp = new Bitmap(txtBox.Width + 5, txtBox.Height + 5);
            Graphics g = Graphics.FromImage(bitTemp);
            g.DrawPath(Pens.LightGray, main.getRetPath(new Rectangle(0, 0, txtBox.Width + 2, txtBox.Height + 2), 1));
            drawG.DrawImage(bitTemp, 0, 0, bitTemp.Width, bitTemp.Height);
            g.Dispose();
            bitTemp.Dispose();
        }
        /// <summary>
        /// 通用方法 文本框获得光条
        /// </summary>
        /// <param name="txtBox"></param>
        public void txtBox_Enter(System.Windows.Forms.TextBox txtBox)
        {
            // Gray text marks the placeholder: entering clears it and switches to black, which
            // TEnableBtn's update-log test relies on.
            if (txtBox.ForeColor == System.Drawing.Color.Gray)
            {
                txtBox.Text = "";
                txtBox.ForeColor = Color.Black;
            }
        }
        /// <summary>
        /// 通用方法 文本框失去光条
        /// </summary>
        /// <param name="txtBox"></param>
        public void txtBox_Leave(System.Windows.Forms.TextBox txtBox)
        {
            // An empty box gets its placeholder text back from Tag in gray, so the update log is
            // treated as not filled in.
            if (txtBox.Text == "")
            {
                txtBox.ForeColor = System.Drawing.Color.Gray;
                txtBox.Text = txtBox.Tag.ToString();
            }
        }
        #endregion
        #endregion

        #region 静态委托
        /// <summary>
        /// 状态更新
        /// </summary>
        private delegate void EnableChangeDelegate();
        /// <summary>
        /// 检测后刷新面板事件
        /// </summary>
        private delegate void Flush1();
        /// <summary>
        /// 发布成功的静态委托
        /// </summary>
        private delegate void packSuccess();
        /// <summary>
        /// 修改打包状态为中文委托
        /// </summary>
        /// <param name="meg"></param>
        private delegate void showMessage(string meg);
        #endregion

    }
}
