/*
 * Drives a packaging panel that builds the project on a server for one target platform and reports
 * progress. The constructor sets the platform label, resets the controls and sends a first status
 * query. The reply either shows an idle or final result, or starts timer1 so that timerTick polls
 * the same query with a fresh fetch task. startPack runs a chain of checks and dialogs, waits on a
 * background thread until uploads finish, then calls startPack2 to request the build. Server
 * status numbers from 0 to 9 become step text from hash, a step string "n/8" and a bar percentage
 * from getV. After a finished target-2 build, tags collected by AuditInfo are saved to ORG.tag and
 * sent to the server with a signed request.
 */
using MelvoBex.Control;
using MelvoBex.Dialog;
using MelvoBex.Dialog._1;
using MelvoBex.Dialog._10;
using MelvoBex.Dialog._8;
using MelvoBex.Dialog._9;
using MelvoBex.Root;
using MelvoBex.Root.Root_Own;
using DataStructure;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using RENVALOR.AsyncTask;
using System.Text;
using System.IO;
using System.Text.RegularExpressions;
using System.Drawing;
using System.Web;
namespace MelvoBex.Dialog_F._8
{
    /// <summary>
    /// Every UI change goes through the MakePack_Platform panel passed in. Only Endupload and
    /// updateUploadNumber move to the panel's thread with Invoke; the other methods touch controls
    /// directly.
    /// </summary>
    public class MakePack_Platform_F
    {
        MakePack_Platform main;//主面板
        /// <summary>
        /// Maps a status number to its step text and is built once by getHash. Both success
        /// handlers index it with the raw status, so the keys run from -1 to 9.
        /// </summary>
        Hashtable hash;
        /// <summary>
        /// Platform code sent to the server and branched on throughout, matching the labels in
        /// setText: 1 PC, 2 general build, 4 Android, 10 iOS.
        /// </summary>
        public int target;
        /// <summary>
        /// Background thread that runs time2Start while files are still uploading; it ends once
        /// uploads are done.
        /// </summary>
        private Thread thread_upload;
        /// <summary>
        /// 是否经过了加标签的处理
        /// </summary>
        public bool isAddTag = false;
        /// <summary>
        /// Set only after a finished target-2 build, from downLoadUrl with its prefixes removed; it
        /// is then used as the game index for the tag requests.
        /// </summary>
        public string tag_gindex = "";
        /// <summary>
        /// World and activity tags come from the AuditInfo combo boxes, where the item "无" is
        /// stored as an empty string.
        /// </summary>
        public string tag_world = "";
        public string tag_activity = "";
        /// <summary>
        /// Chosen tag texts, each followed by a full-width comma; the last comma is trimmed before
        /// saving and upload.
        /// </summary>
        public string tag_list = "";
        /// <summary>
        /// 是否添加完结标签
        /// </summary>
        public bool userSerialEnd = false;
        /// <summary>
        /// Retries left for the first status query. aft_eventError decrements it and nothing resets
        /// it.
        /// </summary>
        private int restart_count = 20;
        /// <summary>
        /// Out-parameter of ReturnMsgToUserMsg that other methods read afterwards. It holds the
        /// download URL when progress is 7, otherwise the server message or a mapped error text.
        /// </summary>
        private string errorMsg = "";
        /// <summary>
        /// Copied from errorMsg whenever status 7 is seen. showFinishURL, openGame and the tag
        /// upload read it, and it is passed to AuditInfo.
        /// </summary>
        private string downLoadUrl = "";
        /// <summary>
        /// 0 for a release build, 1 for an internal test build; startPack2 sends it with the start
        /// request.
        /// </summary>
        private int type = 0;
        /// <summary>
        /// Retries left for startPack2 when the start request returns an unrecognized state. It is
        /// shared across calls and never reset.
        /// </summary>
        private int paly_count = 20;
        /// <summary>
        /// Shown in lblStep by setBar, so it is assigned before each setBar call to keep the step
        /// text and the bar in agreement.
        /// </summary>
        private string stepStr = "1/8";
        /// <summary>
        /// Fetch task used for polling; timerTick replaces it on every tick.
        /// </summary>
        private AsyncFetchurlTask aftld = new AsyncFetchurlTask();
        /// <summary>
        /// Order matters: hash must exist before any reply arrives, and init ends by firing
        /// statusInit, so the controls are reset before the query goes out.
        /// </summary>
        public MakePack_Platform_F(MakePack_Platform mp, int tar)
        {
            main = mp;
            this.target = tar;
            hash = getHash();
            setText();
            init();
        }

        /// <summary>
        /// Keys -1 and 0 map to empty text. Keys 1 to 7 are the build steps and show as steps 2/8
        /// to 8/8; key 8 is an error and key 9 a cancel.
        /// </summary>
        public Hashtable getHash()
        {
            Hashtable hash = new Hashtable() { 
                {-1,""},
                {0,""},
                {1,"准备打包\n\n正在服务器排队，一般需要60秒左右"},
                {2,"开始打包"},
                {3,"校验状态\n\n云端正在校验文件，检查游戏所需文件是否全部正常"},
                {4,"打包中\n\n云端正在提取并分析您的游戏资源" },
                {5,"压缩中\n\n正在编译为可执行的游戏……" },
                {6,"正在发布游戏\n\n将游戏上传到可下载（运行）的云空间" },
                {7,"打包完成\n\n您可以请点击下面的【下载】或【打开】按钮，"+"\n"+"将游戏下回本地或打开。" },
                {8,"打包出错" },
                {9,"打包取消" },
            };
            return hash;
        }

        /// <summary>
        /// Any other target value leaves lblTarget unchanged.
        /// </summary>
        private void setText()
        {
            if (target == 1) main.lblTarget.Text = "PC端发布";
            else if (target == 2) main.lblTarget.Text = "通用版发布";
            else if (target == 10) main.lblTarget.Text = "IOS端发布";
            else if (target == 4) main.lblTarget.Text = "Android端发布";
        }

        /// <summary>
        /// Start and Stop stay disabled until the first status reply decides what the user may do.
        /// groupBox2 is shown only for target 2.
        /// </summary>
        private void init()
        {
            main.progressBar1.Value = 0;
            main.lblStep.Text = "-/-";
            main.lblShow.Text = "正在读取打包状态请稍候...";
            main.btnStart.Enabled = false;
            main.btnStop.Enabled = false;
            main.btnDownLoad.Visible = false;
            main.groupBox2.Visible = target == 2;
            statusInit();
        }

        /// <summary>
        /// 状态初始化
        /// </summary>
        private void statusInit()
        {
            //服务器打包
            AsyncFetchurlTask aft = new AsyncFetchurlTask();
            // aft_eventError calls statusInit again, so each retry builds a new task with its own
            // handlers.
            aft.eventError += new RENVALOR.AsyncTaskEvent.TaskEventHandler(aft_eventError);
            aft.eventSuccess += new RENVALOR.AsyncTaskEvent.TaskEventHandler(aft_eventSuccess);
            // Same query as timerTick, carrying the session id, project id and target as query
            // parameters.
            string postURL = WebClass.getBaseUrl() + "o_pkg_query.php?sessionid=" + TempVar.uInfo.SessionId +
                "&pguid=" + TempVar.Pdata.ProjectHard.ID + "&target=" + target;
            aft.load(postURL, false, false, "");
        }

        /// <summary>
        /// 检验状态正常之后的方法
        /// </summary>
        /// <param name="t"></param>
        private void aft_eventSuccess(RENVALOR.AsyncTaskEvent.TaskEvent t)
        {
            // The cast expects a fetch event. status_value has a second element only when status
            // is 1.
            RENVALOR.AsyncTaskEvent.TaskEventFetchurl te = (RENVALOR.AsyncTaskEvent.TaskEventFetchurl)t;
            int[] status_value = ReturnMsgToUserMsg(te.content, ref errorMsg);
            int status = status_value[0];
            // A negative status means the server's ret field was not "1", and errorMsg then holds
            // the server text or a mapped error text.
            if (status < 0)
            {
                main.btnStart.Enabled = false;
                main.btnStop.Enabled = false;
                main.lblShow.Text = errorMsg;
            }
            else
            {
                // Idle or final states (0 never packed, 7 finished, 8 error, 9 cancelled)
                // re-enable Start and disable Stop, so a new build can be requested.
                if (status == 0 || status == 7 || status == 8 || status == 9)
                {
                    main.btnStart.Text = status == 0 ? "游戏打包" : "再次打包";
                    if (status == 7)
                    {
                        main.btnDownLoad.Visible = true;
                        main.btnDownLoad.Text = target == 2 ? "直接打开游戏" : "下载";
                        // For status 7, ReturnMsgToUserMsg placed the url field in errorMsg.
                        downLoadUrl = errorMsg;
                        showFinishURL();
                        main.lblShow.Text = "打包完成";
                    }
                    else if (status == 8)
                    {
                        // getMsg splits on '#', so the prefix becomes a title line and the server
                        // message is wrapped below it.
                        main.lblShow.Text = getMsg("打包错误：#" + errorMsg);
                        // 162 is the same position setResultShow uses for status 8; 102 is used
                        // otherwise.
                        if (target == 2) main.groupBox2.Top = 162;
                    }
                    else if (status == 9) main.lblShow.Text = "打包取消";
                    else if (status == 0)
                    {
                        main.lblStep.Text = "0/8";
                        main.lblShow.Text = "打包状态：未打包";
                    }
                    main.btnStart.Enabled = true;
                    main.btnStop.Enabled = false;
                }
                else
                {
                    // Statuses 1 to 6 mean a build is already under way, so the panel switches to
                    // the in-progress layout and resumes polling.
                    int waitCount = 0;
                    if (status == 1)
                        waitCount = status_value[1];
                    if (status >= 0)
                    {
                        // The shown step is status + 1, capped at 8. Status 1 gives "2/8" and
                        // getV(2) = 25%; status 6 gives "7/8" and getV(7) = 87%.
                        stepStr = ((status > 7 ? 7 : status) + 1) + "/8";
                        if (status == 1)
                        {
                            if (waitCount > 0) setBar(getV((status > 7 ? 7 : status) + 1), "正在排队，前面还有 " + waitCount + " 位用户呦。");
                            else setBar(getV((status > 7 ? 7 : status) + 1), "服务器正在处理您的打包请求……");
                        }
                        else setBar(getV((status > 7 ? 7 : status) + 1), hash[status].ToString());
                    }
                    // Same in-progress layout that startPack2 sets after a queued start, so a
                    // panel opened during a build resumes polling.
                    main.btnClose.Visible = true;
                    setMsgShow(true);
                    main.btnStart.Enabled = false;
                    main.btnStop.Enabled = true;
                    if (target == 2) main.groupBox2.Visible = false;
                    main.timer1.Start();
                }
            }
        }

        /// <summary>
        /// 连接服务器失败的后续事务
        /// </summary>
        /// <param name="t"></param>
        private void aft_eventError(RENVALOR.AsyncTaskEvent.TaskEvent t)
        {
            // restart_count starts at 20, so at most 20 immediate retries follow the first
            // failure, with the shown count running from 20 down to 1.
            if (restart_count > 0)
            {
                main.lblShow.Text = "网络异常，正在重试（" + restart_count + "/20" + " 次";
                restart_count--;
                statusInit();
            }
            else
            {
                // With no retries left, both buttons stay disabled on this panel instance.
                main.lblShow.Text = "网络异常....QAQ";
                main.btnStart.Enabled = false;
                main.btnStop.Enabled = false;
            }
        }

        /// <summary>
        /// panel1 follows rdoTest and panel2 follows rdoCheck.
        /// </summary>
        public void selectTerrace()
        {
            main.panel1.Visible = main.rdoTest.Checked;
            main.panel2.Visible = main.rdoCheck.Checked;
        }

        /// <summary>
        /// Runs its checks in order, and each can end packing by returning: missing files, listed
        /// file sizes, a phone tip, then project size for PC or button and picture sizes for the
        /// others, story endings, iOS or Android parameters, and the target-2 audit dialog. It then
        /// starts the upload-wait thread or calls startPack2 directly.
        /// </summary>
        public void startPack()
        {
            //type==0 发布游戏  type==1 内部测试游戏
            type = 0;
            // Status 1 falls into setResultShow's default case, which only resets the shared
            // controls: bar to 0, Start enabled, Stop disabled and the message area hidden.
            setResultShow(1);

            // A non-empty list opens PackWarrayFileList, and closing that dialog through is_close
            // aborts packing.
            List<PackWarrayFileList.DataItem> size = ProjectClass.ProjectFileSize(target);
            // Missing project files stop packing outright; the dialog only lists them.
            if (MakePake_F.missedProjFiles != null && MakePake_F.missedProjFiles.Count > 0)
            {
                List<String> missedFiles = MakePake_F.missedProjFiles;
                StringBuilder sb = new StringBuilder();
                foreach (var fileName in missedFiles)
                {
                    string file = fileName;
                    sb.Append(file);
                    sb.Append("\n");
                }

                MessageBoxEx_Big MsgBox = new MessageBoxEx_Big("提示", "缺少必要文件", "QAQ 那、那个，柳丁没有在您的工程文件夹中找到下面的文件哦……",
                    sb.ToString(), 2, 0);
                MsgBox.ShowDialog();
                return;
            }
            else
            {
                if (size.Count > 0)
                {
                    PackWarrayFileList pwfl = new PackWarrayFileList(size);
                    pwfl.ShowDialog();
                    if (pwfl.is_close) return;
                }

                //窖石发布提示
                if (target == 4 || target == 10)
                {
                    // Shown only for the phone targets 4 and 10, owned by the panel's parent form.
                    var wxTip = new ButtonForPhone() { Owner = main.ParentForm };
                    wxTip.ShowDialog();
                }
                if (target == 2)
                {
                    // Only the general build offers a test package; a checked rdoTest gives type
                    // 1.
                    type = main.rdoTest.Checked ? 1 : 0;
                }

                if (target == 1)
                {
                    long projectSize = ProjectClass.ProjectSize();
                    // PC projects over 60 MB (62,914,560 bytes), or whose size came back as -1,
                    // need confirmation in DataLengthWarray before continuing.
                    if (projectSize == -1 || projectSize > 60 * 1024 * 1024)
                    {
                        DataLengthWarray dlw = new DataLengthWarray();
                        dlw.ShowDialog();
                        if (!dlw.is_ok) return;
                    }
                }
                else
                {
                    //15-03-11检查按钮设置是否存在大范围设置的情况
                    if (!checkButton())
                        return;


                    // Non-PC targets also check picture size; each listed file has width plus
                    // height of 4000 or more (see addBorderPic).
                    List<String> picTooBig = getPicSize();
                    if (picTooBig.Count != 0)
                    {
                        StringBuilder sb = new StringBuilder();
                        foreach (var fileName in picTooBig)
                        {
                            string file = fileName;
                            sb.Append(file);
                            sb.Append("\n");
                        }
                        MessageBoxEx_Big MsgBox = new MessageBoxEx_Big("提示", "图片素材过大", "这、这个，您的工程中含有过大的图片了呢\n可能导致手机端无法正常运行的说……\n最好保证工程文件夹内每个图片自身的长宽合计小于4000哦",
                            sb.ToString(), 2, 1);
                        MsgBox.button2.Text = "继续打包";
                        MsgBox.button1.Text = "取消打包";
                        MsgBox.ShowDialog();
                        // Packing continues only when the user picked the continue button, which
                        // sets ok.
                        if (MsgBox == null || (MsgBox != null && !MsgBox.ok))
                            return;
                    }
                }

                //15-05-05 剧情分析检查  针对5.2版本更新   
                //检查剧情里是否每个结尾都有跳转
                List<String> endErr = searchMapHadEnd();
                if (endErr.Count > 0)
                {
                    StringBuilder sb = new StringBuilder();
                    foreach (var fileName in endErr)
                    {
                        string file = fileName;
                        sb.Append(file);
                        sb.Append("\n");
                    }
                    MessageBoxEx_Big MsgBox = new MessageBoxEx_Big("提示", "剧情分析提示", "柳丁发现如下剧情不包含任何跳转\n\n不知道是不是正确的呢？\n",
                        sb.ToString(), 0, 1);
                    MsgBox.button2.Text = "继续打包";
                    MsgBox.button1.Text = "取消打包";
                    MsgBox.ShowDialog();
                    if (MsgBox == null || (MsgBox != null && !MsgBox.ok))
                        return;
                }

                //ios发布
                if (target == 10)
                {
                    // iOS and Android each require their parameter dialog to be confirmed through
                    // isOk.
                    IOSParameter iospara = new IOSParameter();
                    iospara.ShowDialog();
                    if (!iospara.isOk)
                        return;
                }
                else if(target==4)//Android发布
                {
                    AndroidParameter andropara = new AndroidParameter();
                    andropara.ShowDialog();
                    if (!andropara.isOk)
                        return;
                }

                // UserTR is created on first use, and IsOpenCloudDisk is forced to true before
                // uploading.
                if (TempVar.UserTR == null)
                    TempVar.UserTR = new DataStructure.UseToolRember();

                //开启上传窗口,如果用户未连接云服务器，则不会被弹出。
                if (!TempVar.UserTR.IsOpenCloudDisk)
                {
                    TempVar.UserTR.IsOpenCloudDisk = true;
                }
                /**************************上传************************/
                if (target == 2)
                    main.groupBox2.Visible = false;

                if (target == 2)
                {
                    // AuditInfo collects tags, and its FormClosing handler fills the tag fields
                    // that setResultShow uploads after a finished build. downLoadUrl here is the
                    // previous build's address, if any.
                    AuditInfo audioInfo = new AuditInfo(downLoadUrl);
                    audioInfo.FormClosing += audioInfo_FormClosing;
                    if (audioInfo != null)
                        audioInfo.ShowDialog();
                }

                // Step 1 of 8, so getV(1) gives 12%.
                setBar(getV(1), "正在上传文件");
                // MakePack is three parents up from the panel; the code's own comments read a true
                // IsToPackGame as all files uploaded.
                if (!((MakePack)main.Parent.Parent.Parent).function.IsToPackGame())
                {
                    // Marked as background so the waiting loop does not keep the process alive.
                    thread_upload = new System.Threading.Thread(new ThreadStart(time2Start));
                    thread_upload.IsBackground = true;
                    thread_upload.Start();
                }
                else//已上传全部文件，直接开始打包
                    startPack2();
            }
        }

        /// <summary>
        /// Runs however the dialog closes. Only a Filled dialog sets isAddTag and the tags;
        /// otherwise earlier values, if any, stay.
        /// </summary>
        void audioInfo_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            if ((sender as AuditInfo).Filled)
            {
                isAddTag = true;
                // The combo item "无" means none and is stored as an empty string.
                tag_world = (sender as AuditInfo).cboWorlds.SelectedItem.ToString() == "无" ? "" : (sender as AuditInfo).cboWorlds.SelectedItem.ToString();
                tag_activity = (sender as AuditInfo).cboActivity.SelectedItem.ToString() == "无" ? "" : (sender as AuditInfo).cboActivity.SelectedItem.ToString();

                //添加完结标签的控制项目
                if ((sender as AuditInfo).rabYes.Checked)
                    userSerialEnd = true;

                tag_list = "";
                (sender as AuditInfo).tags.ForEach(x => { tag_list += x.text + "，"; });

                if (tag_world != null)
                {
                    // A world name containing one of these keywords appends an origin tag, 原创 for
                    // the first group or 衍生 for the second; other worlds add nothing.
                    if (tag_world.Contains("现代") || tag_world.Contains("古风") || tag_world.Contains("架空"))
                        tag_list += "原创，";
                    else if (tag_world.Contains("明星") || tag_world.Contains("小说") || tag_world.Contains("非遗") ||
                        tag_world.Contains("ACG") || tag_world.Contains("影视") || tag_world.Contains("音乐"))
                        tag_list += "衍生，";
                }
            }
        }


        /// <summary>
        /// 检验按钮设置是否合理
        /// </summary>
        /// <returns></returns>
        private bool checkButton()
        {
            var list = getButtonSmallPic();
            if (list == null || list.Count == 0)
                return true;

            StringBuilder sb = new StringBuilder();
            sb.Append("按钮选项：" + "\n");
            foreach (string s in list)
            {
                sb.Append(s);
                sb.Append("\n");
            }
            MessageBoxEx_Big MsgBox = new MessageBoxEx_Big("提示", "图片选项素材过小", "蓝屿检测到您的工程内图片选项设置的图片过小" + "\n" + "\n" +
                "可能会造成手机端游戏无法点到按钮……" + "\n" + "\n" +
                "工程内图片选项设置的图片尺寸规格尽量不小于(88*38、38*88)，建议您修改。",
                sb.ToString(), 2, 1);
            MsgBox.MessageInfo.Location = new System.Drawing.Point(MsgBox.MessageInfo.Location.X, MsgBox.MessageInfo.Location.Y + 20);
            MsgBox.MessageInfo.Height -= 20;
            MsgBox.button2.Text = "继续打包";
            MsgBox.button1.Text = "取消打包";
            MsgBox.ShowDialog();
            if (MsgBox == null || (MsgBox != null && MsgBox.ok))
                return true;
            return false;
        }

        /// <summary>
        /// 获取按钮文件过小的按钮
        /// </summary>
        /// <returns></returns>
        private List<string> getButtonSmallPic()
        {
            List<string> str = new List<string>();
            for (int i = 0; i < TempVar.Pdata.System.Buttons.Count; i++)
            {
                AvgButton but = TempVar.Pdata.System.Buttons[i];
                Image image = ImageClass.loadImage(TempVar.Pdata.Project_path + "\\Graphics\\Button\\" + but.NoneImage.name);
                if (image == null)
                {
                    continue;
                }
                // A button is flagged only when both sides are under the limit; a 100×30 image
                // passes.
                if (image.Width < 88 && image.Height < 88)
                {
                    str.Add(string.Format("{0:D3}", i + 1) + ":" + but.Name);
                    continue;
                }
                if (image.Height < 38 && image.Width < 38)
                {
                    str.Add(string.Format("{0:D3}", i + 1) + ":" + but.Name);
                    continue;
                }
            }
            return str;
        }

        /// <summary>
        /// gameVersion goes up before every start request, including each automatic retry. State 1
        /// means queued, 181 and 182 show refusal dialogs, and any other state retries.
        /// </summary>
        public void startPack2()
        {
            //服务器准备打包状态
            TempVar.Pdata.gameVersion++;
            int state = ProjectClass.MakerPakeStart(target, ref errorMsg,type);
            // Queued: this sets the same in-progress layout as aft_eventSuccess, and a bar left at
            // 100 from an earlier build is cleared.
            if (state == 1)
            {
                //正在排队准备打包状态
                main.txtWebURL.Visible = main.btnDownLoad.Visible = false;
                setMsgShow(true);
                main.btnStart.Enabled = false;
                main.btnStop.Enabled = true;
                if (main.progressBar1.Value == 100) main.progressBar1.Value = 0;
                main.btnClose.Visible = true;
                main.timer1.Start();

            }
            else if (state == 181)
            {
                VersionCanToMakePack test = new VersionCanToMakePack();
                test.ShowDialog();
            }
            else if (state == 182)
            {
                // State 182 refuses the request because the user is not the project's creator; the
                // bar returns to 0.
                MessageBoxEx msgs = new MessageBoxEx("提示", "柳丁发现您不能打包", "由于您不是工程的创建者，" + "\n" + "所以打包请求被拒绝了呢QAQ", 3, 0);
                msgs.ShowDialog();
                setBar(0, "未打包");
            }
            else
            {
                // Other states retry by recursion up to 20 times in total across calls, since
                // paly_count is never reset.
                if (paly_count > 0)
                {
                    paly_count--;
                    startPack2();
                    setBar(0, "打包状态请求失败" + "\n" + "正在自动重试(" + paly_count + "/20)");
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("网络连接异常……", "提示");
                }
            }
        }


        /// <summary>
        /// 上传成功
        /// </summary>
        public void Endupload()
        {
            if (main.InvokeRequired)
            {
                EndUpload EndUpload = Endupload;
                main.Invoke(EndUpload);//执行委托，在主线程中显示 
            }
            else
                startPack2();
        }

        /// <summary>
        /// Uses the EndUpload delegate type because both methods are parameterless and return void.
        /// </summary>
        public void updateUploadNumber()
        {
            if (main.InvokeRequired)
            {
                EndUpload EndUpload = updateUploadNumber;
                main.Invoke(EndUpload);//执行委托，在主线程中显示 
            }
            else
            {
                // Keeps the bar at step 1 (12%) and shows the count of files still to upload.
                setBar(getV((1)), "正在上传文件——剩余文件" + TempVar.Files.GetUpdloadNumber() + "个");
            }
        }

        /// <summary>
        /// Checks every 5 seconds and refreshes the remaining-file count each time. It leaves the
        /// loop only when IsToPackGame returns true, then hands over to Endupload.
        /// </summary>
        public void time2Start()
        {
            while (true)
            {
                if (((MakePack)main.Parent.Parent.Parent).function.IsToPackGame())//全部上传了，就可以请求打包
                {
                    Endupload();
                    break;
                }
                else//之上传未完全，就循环延期窗口
                {
                    updateUploadNumber();
                    Thread.Sleep(5000);
                }
            }
        }

        /// <summary>
        /// 是否可以打包游戏
        /// </summary>
        private bool canPackGame()
        {
            //当无法开启云存储
            if (TempVar.UserTR == null)
                TempVar.UserTR = new DataStructure.UseToolRember();

            if (!TempVar.UserTR.IsOpenCloudDisk)
                TempVar.UserTR.IsOpenCloudDisk = true;
            if (!TempVar.UserTR.IsOpenCloudDisk)
            {
                LogClass.AddLog(LogClass.操作类型.鼠标单击, "游戏发布", "云网盘未开启");
                MessageBoxEx MsgBox = new MessageBoxEx("打包提示", "工程及素材远程存储未开启", "请在【工具】菜单"
                    + "下【工具设置】" + "\n" + "开启工程及素材远程存储，并确定文件已上传~", 3, 1
                    , false, "", "返回", "直接开启");
                MsgBox.ShowDialog();
                if (MsgBox.ok)
                {
                    var ToolSetting = new MelvoBex.Dialog._5.ToolSet();
                    ToolSetting.ShowDialog();
                }
                return false;
            }
            //当文件没有上传完毕
            else if (!((MakePack)main.Parent.Parent.Parent).function.IsToPackGame())//未上传全部文件
            {
                LogClass.AddLog(LogClass.操作类型.鼠标单击, "游戏发布", "文件未上传");
                MessageBoxEx MsgBox = new MessageBoxEx("打包提示", "文件未上传或文件正上传", "当前工程存在未上传但却已使用的"
                    + "\n" + "文件，请等待文件上传完成后再次" + "\n" + "尝试打包。", 3, 1
                    , false, "", "返回", "查看工程素材");
                MsgBox.Owner = TempVar.MainForm;
                MsgBox.ShowDialog();
                if (MsgBox.ok)
                {
                    var cloudDisk = new CloudDisk(true);
                    cloudDisk.ShowDialog();
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// 定时器callback
        /// </summary>
        public void timerTick()
        {
            // Returns quietly when no user or project is loaded.
            if (TempVar.uInfo == null || TempVar.Pdata == null) return;
            //服务器打包
            if (aftld == null) aftld = new AsyncFetchurlTask();
            // Delegate removal matches by target and method, so these new delegates detach the
            // ones added before. A late reply to an earlier tick's task then raises no handler
            // here.
            aftld.eventError -= new RENVALOR.AsyncTaskEvent.TaskEventHandler(aftld_eventError);
            aftld.eventSuccess -= new RENVALOR.AsyncTaskEvent.TaskEventHandler(aftld_eventSuccess);
            aftld = new AsyncFetchurlTask();
            aftld.eventError += new RENVALOR.AsyncTaskEvent.TaskEventHandler(aftld_eventError);
            aftld.eventSuccess += new RENVALOR.AsyncTaskEvent.TaskEventHandler(aftld_eventSuccess);
            string postURL = WebClass.getBaseUrl() + "o_pkg_query.php?sessionid=" + TempVar.uInfo.SessionId +
                "&pguid=" + TempVar.Pdata.ProjectHard.ID + "&target=" + target;
            aftld.load(postURL, false, false, "");
        }

        /// <summary>
        /// timer底下的方法
        /// </summary>
        void aftld_eventSuccess(RENVALOR.AsyncTaskEvent.TaskEvent t)
        {
            // Same status mapping and bar update as aft_eventSuccess; a negative status skips the
            // bar update but still ends polling.
            RENVALOR.AsyncTaskEvent.TaskEventFetchurl te = (RENVALOR.AsyncTaskEvent.TaskEventFetchurl)t;
            if (te == null) return;
            int[] status_value = ReturnMsgToUserMsg(te.content, ref errorMsg);
            int status = status_value[0];
            int waitCount = 0;
            if (status == 1)
            {
                waitCount = status_value[1];
            }
            if (status >= 0)
            {
                stepStr = ((status > 7 ? 7 : status) + 1) + "/8";
                if (status == 1)
                {
                    if (waitCount > 0) setBar(getV((status > 7 ? 7 : status) + 1), "正在排队，前面还有 " + waitCount + " 位用户呦。");
                    else setBar(getV((status > 7 ? 7 : status) + 1), "服务器正在处理您的打包请求……");
                }
                else setBar(getV((status > 7 ? 7 : status) + 1), hash[status].ToString());
            }
            // Statuses 7, 8 and 9 and negative ones are final: the timer stops and setResultShow
            // shows the result. Statuses 0 to 6 keep polling.
            if (status >= 7 || status < 0)
            {
                main.timer1.Stop();
                setResultShow(status);
            }

            main.btnStart.Text = "再次打包";
            // For target 2, groupBox2 reappears only once a final non-negative status arrives.
            main.groupBox2.Visible = target == 2 && status >= 7;
        }

        /// <summary>
        /// Polling failures are ignored; the running timer tries again on the next tick.
        /// </summary>
        private void aftld_eventError(RENVALOR.AsyncTaskEvent.TaskEvent t)
        {
        }

        /// <summary>
        /// 返回状态
        /// </summary>
        /// <param name="msg"></param>
        private int[] ReturnMsgToUserMsg(string msg, ref string rm)
        {
            Hashtable json = ProjectClass.HashToString(WebClass.jsonToHash(msg));
            rm = (string)json["progress"] == "7" ? (string)json["url"] : (string)json["msg"];
            if (rm == null) rm = "";
            if ((string)json["ret"] == "1")
            {
                int progress = Convert.ToInt32((string)json["progress"]);
                if (progress == 1)
                {
                    int[] vs2 = new int[2];
                    vs2[0] = progress;
                    vs2[1] = int.Parse((string)json["wait_count"]);
                    return vs2;
                }
                else
                {
                    int[] vs1 = new int[1];
                    vs1[0] = progress;
                    return vs1;
                }
            }
            else
            {
                // Without a code field the result is -1 and rm keeps the msg text. With a code, a
                // non-empty text from getPackErrorMsg replaces rm.
                if (json["code"] == null) { int[] vs1 = new int[1]; vs1[0] = -1; return vs1; }
                string code = ProjectClass.getPackErrorMsg(Convert.ToInt32(json["code"].ToString()));
                if (code != "") rm = code;
                int[] vs = new int[1];
                vs[0] = -1;
                return vs;
            }
        }

        /// <summary>
        /// 结果显示
        /// </summary>
        public void setResultShow(int status)
        {
            switch (status)
            {
                case -2:
                // errorMsg has no '#' here, so getMsg returns the whole text as a title followed
                // by two newlines.
                case -1: main.lblShow.Text = getMsg(errorMsg); break;

                case 7:
                    main.lblShow.Text = "打包完成";
                    main.btnDownLoad.Text = target == 2 ? "直接打开游戏" : "下载";
                    main.btnDownLoad.Visible = true;
                    downLoadUrl = errorMsg;
                    showFinishURL();
                    addAchievement(target);
                    //游戏标签上传
                    if (isAddTag&&target==2)
                    {
                        // Strips the known prefixes so only the game index remains;
                        // Convert.ToInt32 below and DeleteAllNetTag expect it to be numeric.
                        string gameindex = downLoadUrl.Replace(TempVar.base66Url + "game/", "");
                        gameindex = gameindex.Replace("http://www.games.example/game/debug", "");
                        gameindex = gameindex.Replace("debug/", "");
                        tag_gindex = gameindex;
                        tag_list = tag_list.TrimEnd('，');
                        // ORG.tag holds four lines (index, world, activity, tag list) and is
                        // replaced on each finished build.
                        string rember = tag_gindex + "\r\n" +
                                        tag_world + "\r\n" +
                                        tag_activity + "\r\n" +
                                        tag_list;

                        UTF8Encoding utf8 = new UTF8Encoding();
                        Byte[] encodedBytes = utf8.GetBytes(rember);
                        string rember2 = utf8.GetString(encodedBytes);

                        if (File.Exists(TempVar.ProjectPath + "\\ORG.tag")) File.Delete(TempVar.ProjectPath + "\\ORG.tag");
                        using (StreamWriter wr = new StreamWriter(TempVar.ProjectPath + "\\ORG.tag", false, System.Text.Encoding.UTF8))
                        {
                            wr.WriteLine(rember2);
                        }

                        // A CheckAudited result of 2, 3 or -6 skips the tag upload.
                        int isAudit = Dialog._11.MakePack_New.CheckAudited(Convert.ToInt32(gameindex));
                        if (isAudit != 2 && isAudit != 3 && isAudit != -6)
                        {
                            //拼接URL
                            string baseMD5_URL = TempVar.baseurl;
                            // Full-width commas become ASCII commas, then world, activity and 完结
                            // are appended when present. With tag_list "A，B" and world W, this
                            // gives "A,B,W".
                            string md5_tags = tag_list.Replace('，', ',');
                            if (tag_world != null && tag_world != "") md5_tags += "," + tag_world;
                            if (tag_activity != null && tag_activity != "") md5_tags += "," + tag_activity;

                            //添加完结标签
                            if (userSerialEnd)
                                md5_tags+=",完结";

                            //在上传标签前先删除原先工程的所有标签
                            if (tag_gindex != null && tag_gindex.Length > 0)
                            {
                                DeleteAllNetTag(Convert.ToInt32(tag_gindex));
                            }

                            //已填合法信息，开始上传信息
                            string md5_temp = "action=put_tags&uid=" + TempVar.uInfo.UID + "&gindex=" + tag_gindex + "&tags=";

                        // URL-encodes one character at a time in UTF-8 and upper-cases only
                        // characters that changed, so ',' becomes "%2C" while letters and digits
                        // stay as they are.
                        StringBuilder sb = new StringBuilder();
                        for (int i = 0; i < md5_tags.Length; i++)
                        {
                            string t = md5_tags[i].ToString(); 
                            String k = HttpUtility.UrlEncode(t, System.Text.Encoding.UTF8);
                            if (t == k)
                            {
                                sb.Append(t);
                            }
                            else
                            {
                                sb.Append(k.ToUpper());
                            }
                        }

                        //创建签名
                        List<Dialog._11.MakePack_New.SortObject> signTemp = new List<Dialog._11.MakePack_New.SortObject>();
                        // The signature input uses the encoded tags in sb.
                        signTemp.Add(new Dialog._11.MakePack_New.SortObject("action", "put_tags"));
                        signTemp.Add(new Dialog._11.MakePack_New.SortObject("uid", TempVar.uInfo.UID.ToString()));
                        signTemp.Add(new Dialog._11.MakePack_New.SortObject("gindex", tag_gindex.ToString()));
                        signTemp.Add(new Dialog._11.MakePack_New.SortObject("tags", sb.ToString()));
                        // The key/value pairs are ordered by Dialog._11.MakePack_New.SortComparer before
                        // joining, so the signed string does not depend on the order in which they
                        // were added.
                        signTemp.Sort(new Dialog._11.MakePack_New.SortComparer());

                        string md5_sign = "";
                        for (int i = 0; i < signTemp.Count; i++)
                        {
                            if (i != 0) md5_sign += "&" + signTemp[i].Key + "=" + signTemp[i].Value;
                            else md5_sign += signTemp[i].Key + "=" + signTemp[i].Value;
                        }

                        var baseURL = baseMD5_URL + md5_temp + md5_tags+ "&sign=" + Dialog._11.MakePack_New.makeMd5(md5_sign);
                            var baseMD5_output = WebClass.requestURL(baseURL);

                            Hashtable tagBaseResult_Hash = WebClass.jsonToHash(baseMD5_output);

                        }
                    }
                    break;
                case 8:
                    main.lblShow.Text = getMsg("打包错误：#" + errorMsg);
                    if (target == 2) main.groupBox2.Top = 162;
                    break;
                case 9: main.lblShow.Text = "打包取消"; break;
                default:  break;
            }
            // Only a finished build keeps its bar value; every other status resets it to 0.
            if (status != 7)
            {
                main.progressBar1.Value = 0;
            }
            main.btnStart.Enabled = true;
            main.btnStart.Text = "再次打包";
            main.btnStop.Enabled = false;
            main.btnClose.Visible = false;
            setMsgShow(false);
            // groupBox2 sits lower (162) only after an error, otherwise at 102.
            if (target == 2) main.groupBox2.Top = status == 8 ? 162 : 102;
        }



        /// <summary>
        /// 根据GameIndex 删除游戏的标签
        /// </summary>
        /// <param name="gindex"></param>
        /// <returns></returns>
        public bool DeleteAllNetTag(int gindex)
        {
            string base_URL = TempVar.baseurl;
            try
            {
                List<Dialog._11.MakePack_New.SortObject> tempList = new List<Dialog._11.MakePack_New.SortObject>();
                tempList.Add(new Dialog._11.MakePack_New.SortObject("action", "del_game_tags"));
                tempList.Add(new Dialog._11.MakePack_New.SortObject("uid", TempVar.uInfo.UID.ToString()));
                tempList.Add(new Dialog._11.MakePack_New.SortObject("gindex", gindex.ToString()));
                tempList.Sort(new Dialog._11.MakePack_New.SortComparer());

                string md5_sign = "";
                for (int i = 0; i < tempList.Count; i++)
                {
                    if (i != 0)
                        md5_sign += "&" + tempList[i].Key + "=" + tempList[i].Value;
                    else md5_sign += tempList[i].Key + "=" + tempList[i].Value;
                }
                string body = "action=del_game_tags&uid=" + TempVar.uInfo.UID + "&gindex=" + gindex;

                string fullURL = base_URL + body + "&sign=" + Dialog._11.MakePack_New.makeMd5(md5_sign);

                string outJson = WebClass.requestURL(fullURL);

                Hashtable BaseResult_Hash = WebClass.jsonToHash(outJson);//基本接口的倒数第二级

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Converts step 1–8 to a percentage, truncated: 1 → 12, 3 → 37, 8 → 100.
        /// </summary>
        private int getV(int step)
        {
           int r = (int)((float)step / 8 * 100);
            return r;
        }

        /// <summary>
        /// 将数据改为每行42字的样式
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public string getMsg(string msg, int length = 42)
        {
            if (msg == null || msg == "") return "";
            string[] title = Regex.Split(msg, "#");
            int i = 0;
            string t = title[0] + "\n\n";
            string temp = "";
            msg = title.Length >= 2 ? title[1] : "";
            while (msg.Length > 0)
            {
                if (i < length)
                {
                    string tempstr = msg.Substring(0, 1);
                    byte[] strbyte = System.Text.Encoding.Default.GetBytes(tempstr);//采用系统默认的编码
                    if (strbyte.Length > 1) i += 2; else i++;
                    temp += tempstr; msg = msg.Remove(0, 1);
                }
                else { t = t + "    " + temp + "\n\n"; temp = ""; i = 0; }
            }
            if (temp != "") t = t + "    " + temp;
            return t;
        }

        /// <summary>
        /// Moves lblShow down 50 when lblMsg appears and back up when it hides. The visibility
        /// checks stop repeated calls from shifting it twice.
        /// </summary>
        private void setMsgShow(bool f)
        {
            if (f)
            {
                if (!main.lblMsg.Visible) main.lblShow.Top += 50;
            }
            else
            {
                if (main.lblMsg.Visible) main.lblShow.Top -= 50;
            }
            main.lblMsg.Visible = f;
        }

        /// <summary>
        /// value must fit the progress bar's range; callers pass getV results (0–100) or 0.
        /// </summary>
        public void setBar(int value, string msg)
        {
            main.lblShow.Text = "打包状态：" + msg;
            main.progressBar1.Value = value;
            main.lblStep.Text = stepStr;
        }

        /// <summary>
        /// 添加成就
        /// </summary>
        /// <param name="type"></param>
        private void addAchievement(int type)
        {
            //打包发布至WEB端
            if (type == 2) UserClass.AddAchievementValue(UserClass.a成就变量.db打包发布至WEB端);
        }

        /// <summary>
        /// 获取缺少结尾的问题（15-05-05）
        /// </summary>
        /// <returns></returns>
        private List<String> searchMapHadEnd()
        {
            List<MapInfo> maps = TempVar.Pdata.Story_tree.List;
            List<String> res = new List<String>();
            for (int i = 0; i < maps.Count; i++)
            {
                for (int j = 0; j < maps[i].List.Count; j++)
                {
                    //若有剧情跳转，则检测下一个地图
                    if (maps[i].List[j].Code == EventCommand.EventID.tz跳转剧情)
                    {
                        break;
                    }
                    if (j == maps[i].List.Count - 1)
                    {
                        res.Add(maps[i].Name);
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// 15-3-6开始 大尺寸图片统计
        /// </summary>
        /// <returns></returns>
        private List<string> getPicSize()
        {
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
        /// 判断图片格式
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        private bool judgeExtension(FileInfo file)
        {
            if (file.Extension == ".jpg" || file.Extension == ".JPG" ||
                file.Extension == ".png" || file.Extension == ".PNG" ||
                file.Extension == ".bmp" || file.Extension == ".BMP" ||
                file.Extension == ".jpge" || file.Extension == ".JPGE")
                return true;
            else return false;
        }

        /// <summary>
        /// 添加图片
        /// </summary>
        /// <param name="temp"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        private bool addBorderPic(List<string> temp, string path)
        {
            try
            {
                DirectoryInfo TheFolder = new DirectoryInfo(TempVar.ProjectPath + "\\Graphics\\" + path);
                FileInfo[] fileInfo = TheFolder.GetFiles();
                for (int i = 0; i < fileInfo.Length; i++)
                {
                    if (fileInfo.Length > 0 && judgeExtension(fileInfo[i]))
                    {
                        Image img = ImageClass.loadImage(fileInfo[i].DirectoryName + "\\" + fileInfo[i].Name);
                        if (img.Width + img.Height >= 4000)
                            temp.Add("/Graphics/" + path + "/" + fileInfo[i].Name.ToString());
                        img.Dispose();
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
        /// Shows downLoadUrl in txtWebURL, labelled for opening when target is 2 and for
        /// downloading otherwise.
        /// </summary>
        void showFinishURL()
        {
            var text = "游戏" + (target == 2 ? "打开" : "下载") + "地址可以直接分享给您的朋友哦~" + "\n" + "\n";
            main.txtWebURL.Visible = true;
            main.txtWebURL.Text = "游戏" + (target == 2 ? "打开" : "下载") + "地址：" + "\n" + downLoadUrl;
        }

        /// <summary>
        /// 打开游戏地址
        /// </summary>
        public void openGame()
        {
            WebClass.openNetwork(downLoadUrl, main.Handle);
            MelvoBex.Control_F.Menu_F.makeP.Close();
        }

        #region - 事件 -

        /// <summary>
        /// 中止打包
        /// </summary>
        public void stopPack()
        {
            // On success the panel returns to its idle layout and polling stops. Code 27 from
            // MakerPakeStop means the build can no longer be cancelled; other failures show
            // nothing.
            int code = 0;
            if (ProjectClass.MakerPakeStop(target, ref code))
            {
                //关闭成功
                main.btnClose.Visible = false;
                setMsgShow(false);
                main.btnStart.Enabled = true;
                main.btnStop.Enabled = false;
                stepStr = "0/8";
                setBar(0, "");
                // Appends whatever errorMsg last held from a status reply.
                main.lblShow.Text = "打包取消" + errorMsg;
                main.timer1.Stop();
                main.btnStart.Text = "再次打包";
                main.groupBox2.Top = 102;
                main.groupBox2.Visible = target == 2;
            }
            else if (code == 27)
            {
                MessageBoxEx msgs = new MessageBoxEx("提示", "打包提示", "进行到此步骤已经不能取消打包~ QAQ", 1, 0);
                msgs.ShowDialog();
            }
        }
        #endregion

        /// <summary>
        /// EndUpload serves both marshalled calls in Endupload and updateUploadNumber.
        /// </summary>
        private delegate void EndUpload();
        private delegate void updateUpload();
    }
}
