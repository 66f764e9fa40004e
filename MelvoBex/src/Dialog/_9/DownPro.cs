/*
 * Downloads a project from cloud storage into SavePath and then opens it, showing progress in a
 * small fixed dialog. On the isNew path, Load splits the project's file list and a background
 * thread fetches the Shared "0" data files one at a time; it also picks the newest Story file that
 * deserializes. setBar1 then queues asynchronous fetches of Shared "1" resources by MD5, and their
 * callbacks count toward fileCount through setBarRes. Otherwise Load fetches the published Map.bin
 * list and downVerFile queues its entries; when showProResult sees them all done, setBar2 merges
 * Game.bin into the newest Story.data and saves it. successCount and fileCount are shared by the
 * worker thread, the task callbacks and the UI, and failed fetches go through reStart for up to
 * three retries.
 */
using System;
using System.IO;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using MelvoBex.Root;
using DataStructure;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization;
using MelvoBex.Dialog._1;
using MelvoBex.Dialog._11;
using System.Threading;

namespace MelvoBex.Dialog._9
{
    using RENVALORAsyncTask = RENVALOR.AsyncTask;

    public partial class DownPro : Form
    {
        /// <summary>
        /// Set to true only by CopyBaseFile, after the project files are laid out and the marker
        /// file is written.
        /// </summary>
        public bool isOk = false;
        private Hashtable htGUID = new Hashtable();
        /// <summary>
        /// Storage bucket for the blocking CloudClass downloads. The constructor switches it to the
        /// test bucket when BASE_CG_URL contains "test". getStoryName does not use it and picks its
        /// own bucket from TempVar.base66Url.
        /// </summary>
        private string bucket = "ouser";
        private int UID;
        private string GUID;
        private string Version;
        private string SavePath;
        private bool isNew;
        private string newStory = null;
        /// <summary>
        /// True fetches only Game.bin and the newest Story file and hands the folder to
        /// WebClass.openNetwork. False fetches every file and finishes through CopyBaseFile.
        /// </summary>
        private bool isDownStroy;
        private ProjectItem projectItem;

        /// <summary>
        /// Total that progress is measured against: the project file count on the isNew path, the
        /// Map.bin entry count otherwise, and forced to 1 by showProResult when isDownStroy is set.
        /// </summary>
        private int fileCount;
        /// <summary>
        /// Completed-file counter shared by the worker thread, the task callbacks and the UI. It is
        /// reset at each phase change, so what it counts depends on the phase.
        /// </summary>
        private int successCount = 0;
        private List<FileItem2> allOtherFileList;
        /// <summary>
        /// Asynchronous fetches still in flight. reStart swaps a failed task for its retry in this
        /// list, and clearTask stops everything in it.
        /// </summary>
        private List<AsyncFetchurlTaskCloud> downFileTaskList;
        /// <summary>
        /// Keeps the lost-login message from showing more than once when several callbacks notice
        /// the lost login.
        /// </summary>
        private bool isOpen = false;
        private Thread thread;

        /// <summary>
        /// Shared "0" files of the project, fetched one by one on the worker thread before any
        /// shared resource is queued.
        /// </summary>
        private List<FileItem> DataList;
        private List<FileItem> storyList;
        private List<FileItem> files;
        private Thread eeThread;
        /// <summary>
        /// Concurrency limit and window-message id, handed to the async task manager together with
        /// this form's handle.
        /// </summary>
        private static int MaxThreadNumber = 10;
        private static int NotifyMsgID = 1911;

        /// <summary>
        /// cpi must be non-null on both paths, because Load reads its FileList and the isNew branch
        /// reads its Guid. Passing this.Handle to the task manager creates the window handle here,
        /// before the form is shown.
        /// </summary>
        public DownPro(int uid, string guid, string ver, string path, bool isNew = false, ProjectItem cpi = null, bool isDownStory = true)
        {
            InitializeComponent();
            //设定任务并发数为10线程 worker hanlder.hwnd为主线程句柄
            RENVALOR.AsyncTaskManager.Instance().InitFromMainHandle(MaxThreadNumber, NotifyMsgID, this.Handle, WebClass.BASE_URL);
            UID = uid;
            GUID = guid;
            Version = ver;
            SavePath = path;
            isDownStroy = isDownStory;
            projectItem = cpi;
            // On the isNew path the uid and guid arguments are replaced by the logged-in user's
            // UID and the project's own Guid.
            if (isNew)
            {
                UID = TempVar.uInfo.UID;
                GUID = projectItem.Guid;
                this.isNew = isNew;
            }
            if (WebClass.BASE_CG_URL.IndexOf("test") != -1)
            {
                bucket = "test-ouser";
            }
        }

        /// <summary>
        /// Both branches build the story list from projectItem.FileList. The non-new branch later
        /// replaces files with the list parsed from Map.bin.
        /// </summary>
        private void DownPro_Load(object sender, EventArgs e)
        {
            successCount = 0;
            files = projectItem.FileList;
            getStoryList();
            // isNew does the whole data-then-shared download from here. The other branch only
            // starts the Map.bin fetch, and work continues in AftMapbin_eventSuccess or
            // AftMapbin_eventError.
            if (isNew)
            {
                fileCount = files.Count;
                successCount = 0; 
                downNewProject();
            }
            else
            {
                lblShow.Text = "正在下载文件列表……";
                RENVALORAsyncTask.AsyncFetchurlTask aftMapbin;
                aftMapbin = new RENVALORAsyncTask.AsyncFetchurlTask();
                aftMapbin.eventError += new RENVALOR.AsyncTaskEvent.TaskEventHandler(AftMapbin_eventError);
                aftMapbin.eventSuccess += new RENVALOR.AsyncTaskEvent.TaskEventHandler(AftMapbin_eventSuccess);
                aftMapbin.load(WebClass.CLOUD_BASE_URL + "/web/" + GUID + "/" + Version + "/Map.bin", true, false, "");
            }
        }

        /// <summary>
        /// Collects Shared "0" files whose name contains "Story" for getStoryName; the IndexOf
        /// check keeps an item from being added twice.
        /// </summary>
        private void getStoryList()
        {
            storyList = new List<FileItem>();
            foreach (FileItem file in files)
            {
                if (file.Shared == "0" && file.Name.IndexOf("Story") != -1)
                {
                    if (storyList.IndexOf(file) == -1)
                        storyList.Add(file);
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread. It validates the list, splits out the data files and hands the
        /// sequential downloading to a background thread so the dialog keeps repainting.
        /// </summary>
        private void downNewProject()
        {
            lblShow.Text = "准备下载……";
            DataList = new List<FileItem>();
            // storyList is rebuilt here by the same rule getStoryList used, alongside DataList.
            storyList = new List<FileItem>();
            if (files == null || files.Count == 0)
            {
                MessageBox.Show("下载失败，工程文件为空。\n\n制作过程中，请确保工程素材都已经上传。才能正常打开备份工程。",
                    "提示");
                this.Close();
                return;
            }

            // Only Shared "0" files go to DataList. Shared "1" files are queued later by setBar1,
            // once every data file has been counted.
            foreach (FileItem file in files)
            {
                if (file.Shared == "0")
                {
                    if (DataList.IndexOf(file) == -1)
                        DataList.Add(file);
                    if (file.Name.IndexOf("Story") != -1)
                    {
                        if (storyList.IndexOf(file) == -1)
                            storyList.Add(file);
                    }
                }
            }
            // A project of data files only (no shared material) counts those, so that setBar1
            // opens it once they are down.
            if (fileCount == 0)
                fileCount = DataList.Count;

            // Aborting any earlier worker keeps two threads from writing the same files and the
            // same counter.
            if (thread != null) thread.Abort();
            thread = new Thread(new ThreadStart(downDataFile));
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// Body of the worker thread. It downloads with blocking CloudClass calls and reports only
        /// through setBar1, which marshals to the UI thread. setBar1 runs before each increment, so
        /// the last increment is only seen on the following call.
        /// </summary>
        private void downDataFile()
        {
            successCount = 0;
            try
            {
                setBar1("重要的数据文件. 会有点慢哦，请耐心等待~:)");

                //由于发布时间戳，先下载数据文件，获取storyname list
                newStory = FileClass.getFileName(getNewDownStoryName());
#region 打开失败检测
                // getNewDownStoryName writes the chosen story to Data\Story.data, so a missing
                // file means no story could be fetched and the download stops here. SavePath must
                // end with a path separator, because it is joined directly with "Data\\".
                if (!File.Exists(SavePath + "Data\\Story.data"))
                {
                    MessageBox.Show("下载失败，工程文件为空。",
                                    "提示");
                    thread.Abort();
                    return;
                }
#endregion
                string name;
                CloudClass cloud;
                byte[] bt;
             
                foreach (FileItem file in DataList)
                {
                    // getSaveName turns the cloud key into a local path; for example
                    // "<GUID>/bin/Game.bin" becomes "Data\\Game.bin".
                    name = getSaveName(file.Name);
                    cloud = new CloudClass();
                    //判断是主工程下载还是备份工程下载
                    if (isDownStroy)
                    {
                        // In this mode only Game.bin and the file matching the chosen story name
                        // are fetched, so successCount reaches 2 and setBar1 opens the project.
                        if (file.Name.IndexOf("Game.bin") == -1 && file.Name.IndexOf(newStory) == -1)
                        { continue; }
                        setBar1(name);
                        bt = cloud.down_file(UID + "/" + file.Name, bucket);
                        FileClass.BulidDir(SavePath + "\\" + FileClass.getFilePath(name));
                        FileClass.ByteToFile(SavePath + "\\" + name, bt);
                        successCount++;
                    }
                    else
                    {
                        // Story versions, the web image, Map.bin and font files are not downloaded
                        // in this mode. They still count toward successCount, so the data phase
                        // can reach DataList.Count.
                        bool isStorys = file.Name.IndexOf("other/Story") != -1;
                        bool timeNote = file.Name.IndexOf("web/web.jpg") != -1
                                     || file.Name.IndexOf("Map.bin") != -1
                                     || file.Name.IndexOf("font") != -1
                                     || name.IndexOf("Font") != -1;
                        if (isStorys || timeNote)
                        {
                            setBar1("Data\\Story.data");
                            successCount++;
                        }
                        else 
                        {
                            setBar1(name);
                            bt = cloud.down_file(UID + "/" + file.Name, bucket);
                            FileClass.BulidDir(SavePath + "\\" + FileClass.getFilePath(name));
                            FileClass.ByteToFile(SavePath + "\\" + name, bt);
                            successCount++;
                        }
                    }
                }
                // This extra call lets setBar1 see the last increment. With 2 files done in
                // isDownStroy mode it opens the project; otherwise it starts the shared-resource
                // phase.
                setBar1("保存工程中...");
            }
            catch (ThreadAbortException)
            {
                // setBar1 closed the window once the project opened, which ends this thread.
            }
            catch
            {
                MessageBox.Show("下载失败，获取数据异常。", 
                    "提示");
                thread.Abort();
            }
        }

        /// <summary>
        /// Chooses the newest story by cloud date, downloads it and keeps it only if it
        /// deserializes, writing each candidate to Data\Story.data. Example: with Story5, Story4
        /// and Story3 by date, an unreadable Story5 is replaced by Story4, then by Story3. The loop
        /// stops after three replacements whatever the result, and the returned name is the last
        /// one tried even if it also failed to load.
        /// </summary>
        public string getNewDownStoryName()
        {
            CloudClass cloud = new CloudClass();
            string storyname = getStoryName(storyList);
            List<string> noStoryname = new List<string>();
            noStoryname.Add(storyname);
            byte[] bt = cloud.down_file(UID + "/" + storyname, bucket);
            string fileName = "";
            // A newest name containing "StoryNew" yields null before anything is written; setBar2
            // treats null as a project this path refuses to open.
            if (storyname.Contains("StoryNew"))
                return null;
            fileName = SavePath + "Data\\Story.data";
            FileClass.BulidDir(SavePath + "\\Data");
            FileClass.ByteToFile(fileName, bt);
            int trys = 0;
            // loadEntity returns null for any file it cannot deserialize, so it serves as the
            // validity test. noStoryname keeps every name already tried out of the next choice.
            while (loadEntity(fileName) == null)
            {
                storyname = getStoryName(storyList, noStoryname);
                noStoryname.Add(storyname);
                bt = cloud.down_file(UID + "/" + storyname, bucket);
                FileClass.BulidDir(SavePath + "\\Data");
                FileClass.ByteToFile(SavePath + "Data\\Story.data", bt);
                trys++;
                if (trys >= 3)
                    break;
            }
            return storyname;
        }

        delegate void Flush1(string msg);
        /// <summary>
        /// Progress handler for the isNew data phase. Calls from the worker are run again on the UI
        /// thread through a blocking Invoke.
        /// </summary>
        private void setBar1(string msg)
        {
            if (progressBar1.InvokeRequired)
            {
                progressBar1.Invoke(new Flush1(setBar1), new object[] { msg });
            }
            else
            {
                if (isDownStroy)
                {
                    // Fixed total of two files: 1 done gives (1 / 2.0) * 100 = 50.
                    progressBar1.Value = (int)((successCount / 2.0) * 100);
                    lblMsg.Text = successCount + "/2";
                    lblShow.Text = "正在下载：" + msg;
                    if (successCount == 2)
                    {
                        WebClass.openNetwork(SavePath, this.Handle);
                        Close();
                    }
                }
                else
                {
                    // Example: 3 of 8 gives (3.0 / 8.0) * 100 = 37. Values above 100 are skipped,
                    // because the bar's default range ends at 100.
                    int send = (int)(((double)successCount / (double)fileCount) * 100);
                    if (send <= 100)
                    {
                        progressBar1.Value = send;
                        lblMsg.Text = successCount + "/" + fileCount;
                        lblShow.Text = "正在下载：" + msg;
                        //下载非工程文件
                        if (successCount >= DataList.Count)
                        {
                            // A project with only data files has nothing shared to fetch, so it
                            // finishes right away.
                            if (files.Count - DataList.Count == 0)
                            {
                                CopyBaseFile();
                                Close();
                                return;
                            }
                            downFileTaskList = new List<AsyncFetchurlTaskCloud>();
                            // The counter restarts so that the data files are counted once more
                            // below and the shared downloads add to them; 3 data files and 2
                            // shared files reach 5 of 5.
                            successCount = 0;
                            foreach (FileItem file in files)
                            {
                                // Data files already on disk are only counted, each shown as
                                // Data\Story.data, after checking that the user is still logged
                                // in.
                                if (DataList.IndexOf(file) != -1)
                                {
                                    if (TempVar.uInfo == null)
                                    {
                                        if (!isOpen)
                                            MessageBox.Show("连接中断，请重新登录！", "提示");
                                        isOpen = true;
                                        this.Close();
                                        return;
                                    }
                                    successCount++;
                                    setBarRes("Data\\Story.data");
                                    continue;
                                }
                                // Files whose Shared value is neither "0" nor "1" are skipped here
                                // and not counted.
                                if (file.Shared != "1")
                                    continue;
                                AsyncFetchurlTaskCloud task = new AsyncFetchurlTaskCloud();
                                task.eventError += new RENVALOR.AsyncTaskEvent.TaskEventHandler(aftDownNewFile_eventError);
                                task.eventSuccess += new RENVALOR.AsyncTaskEvent.TaskEventHandler(aftDownNewFile_eventSuccess);
                                task.Tag = 0;
                                // Shared resources are addressed by MD5, with its first two
                                // characters as a folder, e.g. "/shareres/ab/ab12…". file.Name
                                // travels with the task so the callback knows where to save the
                                // file, and Tag 0 starts the retry count.
                                task.load(WebClass.CLOUD_BASE_URL + "/shareres/" + file.Md5.Substring(0, 2) + "/" + file.Md5, file.Name, true);
                                downFileTaskList.Add(task);
                            }
                        }
                    }
                }
            }
        }

        delegate void Flush(string msg);
        /// <summary>
        /// Completion of an isNew shared-resource fetch. The payload is written under SavePath and
        /// counted; a write that fails goes to reStart, just like a network error.
        /// </summary>
        private void aftDownNewFile_eventSuccess(RENVALOR.AsyncTaskEvent.TaskEvent t)
        {
            TaskEventCloudOpen csdt = (TaskEventCloudOpen)t;
            // isNew names go through getSaveName. Other names only get their folder case fixed by
            // getFileSaveName, after slashes become backslashes.
            string savePath = isNew ? getSaveName(csdt.FileName) : getFileSaveName(csdt.FileName.Replace('/', '\\'));
            string fileName = SavePath + savePath;
            FileClass.BulidDir(FileClass.getFilePath(fileName));
            if (FileClass.ByteToFile(fileName, csdt.content))
            {
                successCount++;
                setBarRes(savePath);
            }
            else
            {
                reStart(t);
            }
        }

        private void aftDownNewFile_eventError(RENVALOR.AsyncTaskEvent.TaskEvent t)
        {
            reStart(t);
        }

        /// <summary>
        /// Progress handler for the shared-resource phase, marshalled to the UI thread like
        /// setBar1. When successCount reaches fileCount it lays out the base files and closes the
        /// form.
        /// </summary>
        private void setBarRes(string msg)
        {
            if (progressBar1.InvokeRequired)
            {
                progressBar1.Invoke(new Flush(setBarRes), new object[] { msg });
            }
            else
            {
                int send = (int)(((double)successCount / (double)fileCount) * 100);
                if (send <= 100)
                {
                    progressBar1.Value = send;
                    lblMsg.Text = successCount + "/" + fileCount;
                    lblShow.Text = "正在下载：" + msg;
                    if (successCount >= fileCount)
                    {
                        CopyBaseFile();
                        Close();
                    }
                }
                return;
            }
        }

        /// <summary>
        /// Maps an isNew cloud key to a local path: the GUID prefix is dropped and slashes become
        /// backslashes. Every "other\\" name containing "data" collapses to Data\Story.data, so
        /// story versions overwrite each other. Other "other\\" files go to Font\ under their file
        /// name, and everything else goes through getFileSaveName.
        /// </summary>
        private string getSaveName(string name)
        {
            name = name.Replace(GUID + "/", "").Replace("/", "\\");
            if (name.IndexOf("bin\\Game.bin") == 0)
                name = "Data\\Game.bin";
            else if (name.IndexOf("other\\") == 0)
            {
                if (name.IndexOf("data") != -1)
                    name = "Data\\Story.data";
                else//Font
                { name = "Font\\" + FileClass.getFileName(name); }
            }
            else
                name = getFileSaveName(name);
            return name;
        }

        /// <summary>
        /// Map.bin has arrived. Its entries replace the project's file list, their count becomes
        /// the progress total, and downVerFile queues the downloads.
        /// </summary>
        private void AftMapbin_eventSuccess(RENVALOR.AsyncTaskEvent.TaskEvent t)
        {
            RENVALOR.AsyncTaskEvent.TaskEventFetchurlRaw csdt = (RENVALOR.AsyncTaskEvent.TaskEventFetchurlRaw)t;
            files = getFileItems(csdt.content);
            fileCount = files.Count;
            downVerFile();
        }

        private void AftMapbin_eventError(RENVALOR.AsyncTaskEvent.TaskEvent t)
        {
            MessageBox.Show("打开失败\n\n下载文件列表数据失败或您未发布Web端作品。",
                "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            Close();
        }
        /// <summary>
        /// Queues one async fetch per Map.bin entry, addressed by MD5. When isDownStroy is set,
        /// only the first name containing lowercase "game.bin" is queued and the loop stops; the
        /// story then comes from setBar2's call to getNewDownStoryName.
        /// </summary>
        private void downVerFile()
        {
            downFileTaskList = new List<AsyncFetchurlTaskCloud>();
            successCount = 0;
            foreach (FileItem file in files)
            {
                if (isDownStroy && file.Name.IndexOf("game.bin") == -1) { }
                else
                {
                    AsyncFetchurlTaskCloud task = new AsyncFetchurlTaskCloud();
                    task.eventError += new RENVALOR.AsyncTaskEvent.TaskEventHandler(aftDownFile_eventError);
                    task.eventSuccess += new RENVALOR.AsyncTaskEvent.TaskEventHandler(aftDownFile_eventSuccess);
                    task.Tag = 0;
                    task.load(WebClass.CLOUD_BASE_URL + "/shareres/" + file.Md5.Substring(0, 2) + "/" + file.Md5, file.Name, true);
                    downFileTaskList.Add(task);
                    if (isDownStroy)
                        break;
                }
            }
        }

        /// <summary>
        /// Stops every task in the list; used when the login is lost and when the form closes.
        /// </summary>
        private void clearTask()
        {
            if (downFileTaskList != null)
            {
                foreach (AsyncFetchurlTaskCloud task in downFileTaskList)
                {
                    if (task != null)
                        task.stop();
                }
            }
        }

        /// <summary>
        /// Saves the file the same way as the isNew handler, but reports progress through
        /// showProResult, which ends by starting the Story.data merge.
        /// </summary>
        private void aftDownFile_eventSuccess(RENVALOR.AsyncTaskEvent.TaskEvent t)
        {
            TaskEventCloudOpen csdt = (TaskEventCloudOpen)t;
            string savePath = isNew ? getSaveName(csdt.FileName) : getFileSaveName(csdt.FileName.Replace('/', '\\'));
            string fileName = SavePath + savePath;
            FileClass.BulidDir(FileClass.getFilePath(fileName));
            if (FileClass.ByteToFile(fileName, csdt.content))
            {
                successCount++;
                showProResult(savePath);
            }
            else
            {
                reStart(t);
            }
        }

        private void aftDownFile_eventError(RENVALOR.AsyncTaskEvent.TaskEvent t)
        {
            reStart(t);
        }

        /// <summary>
        /// Failure path shared by both task kinds. A missing login stops everything and closes the
        /// form. Otherwise the failed task leaves the list and its Tag, the retry count, decides
        /// what happens next. Tags 0, 1 and 2 each launch a new task on the same URL with the tag
        /// one higher; a failure at tag 3 is counted as done. So each file gets four attempts, and
        /// a file that is never fetched still lets the progress finish.
        /// </summary>
        private void reStart(RENVALOR.AsyncTaskEvent.TaskEvent t)
        {
            if (TempVar.uInfo == null)
            {
                clearTask();
                if (!isOpen)
                    MessageBox.Show("连接中断，请重新登录打开", "提示");
                isOpen = true;
                Close();
                return;
            }
            TaskEventCloudOpen csdt = (TaskEventCloudOpen)t;
            downFileTaskList.Remove((AsyncFetchurlTaskCloud)csdt.Task);
            int attempt = Convert.ToInt32(((AsyncFetchurlTaskCloud)csdt.Task).Tag.ToString());
            if (attempt >= 3)
            {
                successCount++;
                string savePath = isNew ? getSaveName(csdt.FileName) : getFileSaveName(csdt.FileName.Replace('/', '\\'));
                if (isNew)
                    setBarRes(savePath);
                else
                    showProResult(savePath);
            }
            else
            {
                attempt++;
                AsyncFetchurlTaskCloud task = new AsyncFetchurlTaskCloud();
                // The retry reuses the handlers of the phase it came from, chosen by isNew.
                if (isNew)
                {
                    task.eventError += new RENVALOR.AsyncTaskEvent.TaskEventHandler(aftDownNewFile_eventError);
                    task.eventSuccess += new RENVALOR.AsyncTaskEvent.TaskEventHandler(aftDownNewFile_eventSuccess);
                }
                else
                {
                    task.eventError += new RENVALOR.AsyncTaskEvent.TaskEventHandler(aftDownFile_eventError);
                    task.eventSuccess += new RENVALOR.AsyncTaskEvent.TaskEventHandler(aftDownFile_eventSuccess);
                }
                task.Tag = attempt;
                task.load(csdt.URL, csdt.FileName, true);
                downFileTaskList.Add(task);
            }
        }

        /// <summary>
        /// Progress for the Map.bin phase, run directly on the callback's thread. The total is
        /// fileCount + 1, which reserves one step for the Story.data merge: 2 of 4 files shows 2/5
        /// and 40 percent.
        /// </summary>
        private void showProResult(string name)
        {
            // With isDownStroy only Game.bin was queued, so both values are pinned to 1, which
            // shows 1/2 and 50 percent and starts the merge at once.
            if (isDownStroy)
            {
                fileCount = successCount = 1;
            }
            int send = (int)(((double)successCount / (double)(fileCount + 1)) * 100);
            if (send <= 100)
            {
                progressBar1.Value = send;
                lblMsg.Text = successCount + "/" + (fileCount + 1);
                lblShow.Text = "正在下载：" + name;
                // All listed files are done, so the merge starts. eeThread only calls setBar2,
                // which re-enters on the UI thread through Invoke, so the merge itself runs on the
                // UI thread once that thread is free.
                if (successCount >= fileCount)
                {
                    lblShow.Text = "正在下载：" + "Data/Story.data";
                    if (eeThread != null) eeThread.Abort();
                    eeThread = new Thread(new ThreadStart(setBar2));
                    eeThread.IsBackground = true;
                    eeThread.Start();
                }
            }
            return;
        }

        delegate void Flush2();
        /// <summary>
        /// Merges the freshly fetched Game.bin into the newest Story.data, saves the result and
        /// opens it. Game.bin supplies System, gameVersion, Screen_hash and the story tree.
        /// Story.data keeps its other fields, its CUI names and its per-node IsHard, Order and
        /// Parent_id. Any exception ends in the old-version dialog, and the form closes afterwards,
        /// except on the empty-ID return.
        /// </summary>
        private void setBar2()
        {
            if (progressBar1.InvokeRequired)
            {
                progressBar1.Invoke(new Flush2(setBar2), new object[] { });
            }
            else
            {
                try
                {
                    #region 文件是否都存在检测
                    // This call downloads the story and writes Data\Story.data. Null means the
                    // newest story is a "StoryNew" one.
                    if (getNewDownStoryName() == null)
                    {
                        MessageBox.Show("打开失败\n\n请用2.0版工具打开。",
                            "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        Close();
                        return;
                    }
                    #region 工程文件检测
                    // Game.bin is read through ReadData into a ProjectMain; any read error lands
                    // in the catch below.
                    ProjectMain oldStory = new ProjectMain(new ReadData(SavePath + "Data\\Game.bin"));
                    ProjectMain newStory = (ProjectMain)loadEntity(SavePath + "Data\\Story.data");
                    if (oldStory != null)
                    {
                        #region 保留原数据
                        // An unreadable Story.data still yields a project, built from Game.bin
                        // alone.
                        if (newStory == null)
                            newStory = new ProjectMain();
                        #region 拷贝原用户自定义参数
                        // CUI names are copied by index from Story.data onto Game.bin's list,
                        // stopping at the shorter list, so they survive the System copy that
                        // follows.
                        if (oldStory.System.CUIList != null)
                        {
                            for (int i = 0; i < oldStory.System.CUIList.Count; i++)
                            {
                                if (i >= newStory.System.CUIList.Count)
                                    break;
                                oldStory.System.CUIList[i].Name = newStory.System.CUIList[i].Name;
                            }
                        }
                        #endregion
                        #endregion
                        #region 覆盖原stroy信息，修正工程参数
                        //后来者居上
                        newStory.System = (SystemData)ProjectClass.DeepCopy(oldStory.System);
                        newStory.gameVersion = oldStory.gameVersion;
                        // Every Game.bin node starts with IsHard true. A node with the same Id in
                        // Story.data takes that node's IsHard, Order and Parent_id. Nodes found
                        // only in Story.data are lost when the tree is replaced below.
                        for (int i = 0; i < oldStory.Story_tree.List.Count; i++)
                        {
                            oldStory.Story_tree.List[i].IsHard = true;
                            for (int x = 0; x < newStory.Story_tree.List.Count; x++)
                            {
                                if (oldStory.Story_tree.List[i].Id == newStory.Story_tree.List[x].Id)
                                {
                                    oldStory.Story_tree.List[i].IsHard = newStory.Story_tree.List[x].IsHard;
                                    oldStory.Story_tree.List[i].Order = newStory.Story_tree.List[x].Order;
                                    oldStory.Story_tree.List[i].Parent_id = newStory.Story_tree.List[x].Parent_id;
                                }
                            }
                        }
                        // The project ID always ends up as GUID. The next check fails only when
                        // GUID itself is null or empty, and its return leaves the form open.
                        if (newStory.ProjectHard.ID == null || newStory.ProjectHard.ID == ""
                            || newStory.ProjectHard.ID != GUID)
                        {
                            newStory.ProjectHard.ID = GUID;
                        }
                        if (newStory.ProjectHard.ID == null || newStory.ProjectHard.ID == "")
                        {
                            MessageBoxEx mbb1 = new MessageBoxEx("打开提示", "打开失败", "获取工程标识信息错误，\n\n请尝试关闭工具后重新登录打开", 2, 0, false, "", "取消", "确定");
                            mbb1.Owner = this;
                            mbb1.ShowDialog();
                            return;
                        }
                        // Screens and the story tree are replaced whole by deep copies from
                        // Game.bin, after the node fields were carried over above.
                        newStory.Screen_hash = (ScreenHash)ProjectClass.DeepCopy(oldStory.Screen_hash);
                        newStory.Story_tree = (StoryTree)ProjectClass.DeepCopy(oldStory.Story_tree);
                        #region 保存工程Story.data
                        // saveStory overwrites Data\Story.data. On failure a message is shown, and
                        // the form still closes.
                        if (saveStory(SavePath + "Data\\Story.data", newStory))
                        {
                            if (isDownStroy)
                            {
                                WebClass.openNetwork(SavePath, this.Handle);
                            }
                            else
                            {
                                CopyBaseFile();
                            }
                        }
                        else
                        {
                            MessageBox.Show("打开失败\n\n下载Story.data失败，请重试", "提示",
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        #endregion
                        #endregion
                    }
                    else
                    {
                        MessageBoxEx mbb1 = new MessageBoxEx("打开提示", "打开失败", "由于作品版本过旧，\n\n柳丁已经无法帮你找回工程数据。", 2, 0, false, "", "取消", "确定");
                        mbb1.Owner = this;
                        mbb1.ShowDialog();
                    }
                    #endregion
                    #endregion
                }
                catch
                {
                    MessageBoxEx mbb1 = new MessageBoxEx("打开提示", "打开失败！", "由于作品版本过旧，\n\n柳丁已经无法帮你找回工程数据。", 2, 0, false, "", "取消", "确定");
                    mbb1.Owner = this;
                    mbb1.ShowDialog();
                }
                Close();
            }
        }

        /// <summary>
        /// Parses Map.bin: an int count, followed by that many records of name string, size int and
        /// MD5 string. A record that throws while being read is dropped and the loop moves on.
        /// </summary>
        private List<FileItem> getFileItems(byte[] bt)
        {
            List<FileItem> list = new List<FileItem>();
            ReadData rd = new ReadData(bt);
            int count = rd.ReadInt();
            for (int i = 0; i < count; i++)
            {
                try
                {
                    string name = rd.ReadString(); ;
                    int size = rd.ReadInt();
                    string md5 = rd.ReadString(); ;
                    list.Add(new FileItem(name, (ulong)size, md5, "", false));
                }
                catch { }
            }
            return list;
        }

        /// <summary>
        /// Returns the name of the story with the latest cloud date, skipping names in noCompare,
        /// or "Story0.data" when none qualifies. The parameter is only checked for being empty; the
        /// loop walks the storyList field and makes one get_file_date call per story.
        /// </summary>
        private string getStoryName(List<FileItem> storys, List<string> noCompare = null)
        {
            string name = "Story0.data";
            if (storys == null || storys.Count == 0)
                return name;
            DateTime maxData = new DateTime(1900, 1, 1);
            CloudClass cloud = new CloudClass();
            foreach (FileItem story in storyList)
            {
                if (noCompare != null && noCompare.IndexOf(story.Name) != -1)
                {
                    continue;
                }
                // The bucket is chosen on each pass from TempVar.base66Url, not from the bucket
                // field.
                string tmpBucket = "ouser";
                if (TempVar.base66Url.IndexOf("test") != -1)
                    tmpBucket = "test-ouser";
                object[] result = cloud.get_file_date(tmpBucket, UID + "/" + story.Name);
                DateTime newData = (DateTime)result[0];
                // Only strictly later dates win, so of two equal dates the one earlier in the list
                // is kept.
                if (DateTime.Compare(newData, maxData) > 0)
                {
                    maxData = newData;
                    name = story.Name;
                }
            }
            return name;
        }

        /// <summary>
        /// Finishes a full download. It copies fmodex.dll into Library and OrangeSim.exe next to
        /// the project, then writes a file holding one empty line, which SaveProBar is told to
        /// open. After that it sets isOk, shows SaveProBar modally, and re-initializes the project
        /// when TempVar.Pdata is set.
        /// </summary>
        private void CopyBaseFile()
        {
            FileClass.BulidDir(SavePath + "Library");
            FileClass.CopyFile(Application.StartupPath + "\\fmodex.dll", SavePath + "\\Library\\fmodex.dll", 1024);
            FileClass.CopyFile(Application.StartupPath + "\\OrangeSim.exe", SavePath + "\\OrangeSim.exe", 1024);
            StreamWriter sw = new StreamWriter(SavePath + "\\avgEditor.pelrazoO");
            sw.WriteLine();
            sw.Flush();
            sw.Close();
            isOk = true;
            new SaveProBar(false)
            {
                isInite = true,
                openFile = SavePath + "avgEditor.pelrazoO",
                StartPosition = FormStartPosition.CenterScreen
            }.ShowDialog();
            if (TempVar.Pdata != null)
                ProjectClass.projectInit();
        }

        private void adst_eventError(RENVALOR.AsyncTaskEvent.TaskEvent t)
        {
            MessageBox.Show("打开失败\n\n下载Story.data失败=_=", "提示",
                MessageBoxButtons.OK, MessageBoxIcon.Information);
            Close();
        }

        /// <summary>
        /// Writes obj with BinaryFormatter, truncating any existing file, and returns true only if
        /// serialization finished. Exceptions are swallowed, and the stream is closed on both
        /// paths; the second Close after a success has no further effect.
        /// </summary>
        private bool saveStory(string FileName, object obj)
        {
            bool Flag = false;
            Stream aFileStream = null;
            try
            {
                aFileStream = new FileStream(FileName, FileMode.Create, FileAccess.Write, FileShare.None);
                IFormatter aFormatter = new BinaryFormatter();
                aFormatter.Serialize(aFileStream, obj);
                aFileStream.Flush();
                aFileStream.Close();
                Flag = true;
            }
            catch
            {
            }
            if (aFileStream != null)
                aFileStream.Close();
            return Flag;
        }

        /// <summary>
        /// Returns the deserialized object, or null for a missing, locked or unreadable file.
        /// </summary>
        public static object loadEntity(string FileName)
        {
            object Obj = null;
            try
            {
                IFormatter aFormatter = new BinaryFormatter();
                using (Stream aFileStream = new FileStream(FileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    Obj = aFormatter.Deserialize(aFileStream);
                    aFileStream.Close();
                }
            }
            catch (Exception)
            {
            }
            return Obj;
        }

        /// <summary>
        /// Fixes the case of known cloud folder names for local paths; for example
        /// "audio\\bgm\\a.ogg" becomes "Audio\\BGM\\a.ogg". Matching is case-sensitive and may hit
        /// anywhere in the string. Only the first matching branch is applied, and unknown paths
        /// come back unchanged.
        /// </summary>
        private string getFileSaveName(string name)
        {
            if (name.IndexOf("audio\\bgm\\") != -1)
            {
                name = name.Replace("audio\\bgm\\", "Audio\\BGM\\");
            }
            else if (name.IndexOf("audio\\se\\") != -1)
            {
                name = name.Replace("audio\\se\\", "Audio\\SE\\");
            }
            else if (name.IndexOf("audio\\voice\\") != -1)
            {
                name = name.Replace("audio\\voice\\", "Audio\\Voice\\");
            }
            else if (name.IndexOf("audio\\bgs\\") != -1)
            {
                name = name.Replace("audio\\bgs\\", "Audio\\BGS\\");
            }
            else if (name.IndexOf("data\\game.bin") != -1)
            {
                name = name.Replace("data\\game.bin", "Data\\Game.bin");
            }
            else if (name.IndexOf("data\\map.bin") != -1)
            {
                name = name.Replace("data\\map.bin", "Data\\Map.bin");
            }
            else if (name.IndexOf("font\\") != -1)
            {
                name = name.Replace("font\\", "Font\\");
            }
            else if (name.IndexOf("graphics\\background\\") != -1)
            {
                name = name.Replace("graphics\\background\\", "Graphics\\Background\\");
            }
            else if (name.IndexOf("graphics\\button\\") != -1)
            {
                name = name.Replace("graphics\\button\\", "Graphics\\Button\\");
            }
            else if (name.IndexOf("graphics\\face\\") != -1)
            {
                name = name.Replace("graphics\\face\\", "Graphics\\Face\\");
            }
            else if (name.IndexOf("graphics\\half\\") != -1)
            {
                name = name.Replace("graphics\\half\\", "Graphics\\Half\\");
            }
            else if (name.IndexOf("graphics\\mood\\") != -1)
            {
                name = name.Replace("graphics\\mood\\", "Graphics\\Mood\\");
            }
            else if (name.IndexOf("graphics\\other\\") != -1)
            {
                name = name.Replace("graphics\\other\\", "Graphics\\Other\\");
            }
            else if (name.IndexOf("graphics\\system\\") != -1)
            {
                name = name.Replace("graphics\\system\\", "Graphics\\System\\");
            }
            else if (name.IndexOf("graphics\\transitions\\") != -1)
            {
                name = name.Replace("graphics\\transitions\\", "Graphics\\Transitions\\");
            }
            else if (name.IndexOf("graphics\\ui\\") != -1)
            {
                name = name.Replace("graphics\\ui\\", "Graphics\\UI\\");
            }
            return name;
        }
        /// <summary>
        /// Closing at any point stops the work: the data worker is aborted and every queued async
        /// fetch is stopped.
        /// </summary>
        private void DownPro_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (thread != null) thread.Abort();
            clearTask();
        }
    }
}
