/*
 * Drives the title-template picker: it syncs cover templates from a remote service into the local
 * RTP\Template folder, renders each one as a thumbnail button, pages them nine at a time and opens
 * the chosen one in TitleMake. getTitleTemplateData compares the remote version with the cached
 * one; on a mismatch ExecuteCompareAndDown lists remote names in batches of 99 and downloads the
 * missing files asynchronously, counting completions until showProResult reaches 100.
 * StartLoadFile then runs readAllTemplate on a background thread, which fills the
 * picHash/picBoxHash caches and hands buttons to the UI thread through setBar; drawAll, picMove
 * and picClick share selectBtnIndex and currentPageIndex.
 */
using System;
using System.Collections.Generic;
using MelvoBex.Dialog._11;
using System.Windows.Forms;
using System.Collections;
using MelvoBex.Root;
using System.Drawing;
using System.Threading;
using TitleTool;
using AxShockwaveFlashObjects;
using System.Xml.Serialization;
using DataStructure;
using System.IO;
using System.Text.RegularExpressions;
using System.Diagnostics;

namespace MelvoBex.Dialog_F._11
{
    /// <summary>
    /// Pairs an ImageViewEx with its stock image and an optional replacement; the view-taking
    /// constructor copies the view's name, marks the item as default, keeps the view's image as
    /// defaultImg and leaves selfImg null.
    /// </summary>
    [Serializable]
    public class halfItem//半身立绘Item
    {
        private string name;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        public ImageViewEx halfView;
        public bool isDefault;			//是否是默认立绘
        public Bitmap defaultImg;		//默认立绘图片
        public Bitmap selfImg;			//立绘图片
        public string selfImgName;		//图片名称
        public halfItem()
        {

        }
        public halfItem(ImageViewEx view)
        {
            halfView = view;
            name = view.Name;
            isDefault = true;
            defaultImg = view.Image;
            selfImg = null;
        }
        
    }
    public class TitleSelect_F
    {
        private TitleSelect main;
        /// <summary>
        /// Buttons that are currently drawn, replaced by setBar with a copy of loadingImage;
        /// indexes follow templatePathList order, so page p covers indexes p*9 to p*9+8.
        /// </summary>
        List<ImageButton> listImage;
        /// <summary>
        /// picBoxHash and picHash cache, per template file path, the deserialized PictureBoxEx and
        /// its thumbnail ImageButton; readAllTemplate clears both before each pass.
        /// </summary>
        Hashtable picBoxHash = new Hashtable();
        Hashtable picHash = new Hashtable();
        /// <summary>
        /// Hover state: an index into listImage, -2 for the right arrow, -3 for the left arrow, -1
        /// for nothing; picMove sets it and picClick dispatches on it.
        /// </summary>
        int selectBtnIndex = -1;
        private ImageButton imgBtnRight, imgBtnLeft;
        int currentPageIndex = 0;//当前的页数
        private delegate void Flush(string msg);
        private SystemData data;
        
        private Thread thread;
        /// <summary>
        /// 立绘模板列表
        /// </summary>
        private List<string> templatePathList;
        /// <summary>
        /// 页数统计
        /// </summary>
        private int pageTotal;
        /// <summary>
        /// 每页的资源数
        /// </summary>
        private int pageCount = 9;

        #region 线程队列，下载需要的文件

        private List<AsyncFetchurlTaskCloud> listDown;
        private List<PictureBoxEx> picboxList;

        private List<string> needDownLoadName;

        /// <summary>
        /// Holds the last remote template version; getTitleTemplateData reads the same path and
        /// ExecuteCompareAndDown rewrites it.
        /// </summary>
        private string path = TempVar.Cache.getSavePath() + "MallData\\version.von";

        private List<int> pageLoad = new List<int>();

        private Thread threadRead;
        private List<ImageButton> loadingImage;
        private readonly object readLock = new object();
        /// <summary>
        /// total is the number of downloads started and count the number finished, whether or not
        /// they succeeded; showProResult turns the ratio into a percentage.
        /// </summary>
        private int total;
        private int count;
        #endregion
        public TitleSelect_F(TitleSelect ts, SystemData system)
        {
            this.main = ts;
            this.data = system;
            listDown = new List<AsyncFetchurlTaskCloud>();
            picboxList = new List<PictureBoxEx>();
            needDownLoadName = new List<string>();
        }
        /// <summary>
        /// 初始化
        /// </summary>
        public void init()
        {
            templatePathList = new List<string>();
            main.txtGameName.Text = getGuessName();
            getTitleTemplateData();
            Image[] btnImagesLeft = {
                                    Properties.Resources.doll_right_btn1,Properties.Resources.doll_right_btn2
             };
            Image[] btnImagesRight={
                Properties.Resources.doll_lelft_btn1,Properties.Resources.doll_lelft_btn2
             };
            // The right arrow sits at picSelect's right edge (its width minus 23) and uses the
            // doll_right images, which are held in the array named btnImagesLeft.
            imgBtnRight = new ImageButton(
                btnImagesLeft, main.picSelect.Width - 23,
                160, true);
            imgBtnLeft = new ImageButton(
                btnImagesRight, 0,
                160, true);
        }
        /// <summary>
        /// 刷新界面
        /// </summary>
        /// <param name="g"></param>
        public void drawAll(Graphics g)
        {

            if (listImage != null)
            {
                // The upper bound uses a literal 9, equal to pageCount; with 20 buttons and page
                // index 2, only indexes 18 and 19 are drawn.
                int j = Math.Min(listImage.Count, (currentPageIndex * pageCount + 9));
                for (int i = currentPageIndex * pageCount; i < j; i++)
                {
                    if (listImage[i] == null) continue;
                    listImage[i].drawButton(g);
                }
            }
            // Arrows appear only when there are more templates than fit on one page: the right one
            // on every page but the last, the left one on every page but the first.
            if (templatePathList.Count > pageCount)
            {
                if (imgBtnRight != null && currentPageIndex < pageTotal - 1)
                    imgBtnRight.drawButton(g);
                if (imgBtnLeft != null && currentPageIndex > 0)
                {
                    imgBtnLeft.drawButton(g);
                }
            }
        }
        /// <summary>
        /// 鼠标移动事件
        /// </summary>
        /// <param name="e"></param>
        public void picMove(MouseEventArgs e)
        {
            //是否有选中
            if (listImage != null)
            {
                int j = Math.Min(listImage.Count, currentPageIndex * pageCount + 9);
                for (int i = currentPageIndex * pageCount; i < j; i++)
                {
                    if (listImage[i] == null) continue;
                    // The first thumbnail under the cursor wins and ends the search, so the arrows
                    // are tested only when no thumbnail is hit.
                    if (listImage[i].moveIn(e))
                    {
                        selectBtnIndex = i;
                        main.picSelect.Refresh();
                        return;
                    }

                }
            }
            // The arrows are hit-tested even when drawAll hides them; on a single page,
            // refreshClick's clamping then leaves the page unchanged.
            if (imgBtnRight.moveIn(e))
            {
                selectBtnIndex = -2;
                main.picSelect.Refresh();
                return;
            }
            else if (imgBtnLeft.moveIn(e))
            {
                selectBtnIndex = -3;
                main.picSelect.Refresh();
                return;
            }
            selectBtnIndex = -1;
            main.picSelect.Refresh();
        }
        /// <summary>
        /// 鼠标移开控件
        /// </summary>
        public void picLeave()
        {
            for(int i = 0; i < listImage.Count; i++)
            {
                listImage[i].moveOff();
            }
            selectBtnIndex = -1;
            main.picSelect.Refresh();
        }
        /// <summary>
        /// 点击
        /// </summary>

        public void picClick()
        {
            if (selectBtnIndex == -1) return;
            if (selectBtnIndex == -2)
            {
                refreshClick(true);
                return;
            }
            else if (selectBtnIndex == -3)
            {
                refreshClick(false);
                return;
            }
            if (listImage[selectBtnIndex] == null) return;
            openTemplate(listImage[selectBtnIndex].Tag.ToString());
        }
        /// <summary>
        /// 翻页
        /// </summary>
        public void refreshClick(bool isRight = true)
        {
            if (isRight)
            {
                // Steps one page and undoes any step past the last page: with pageTotal 3 on index
                // 2, a right click goes to 3 and back to 2. Only currentPageIndex changes, because
                // readAllTemplate has already built the buttons for every page.
                currentPageIndex++;
                if (currentPageIndex >= pageTotal)
                {
                    currentPageIndex--;
                }
                else
                {
                }
            }
            else
            {
                currentPageIndex--;
                if (currentPageIndex < 0)
                {
                    currentPageIndex = 0;
                }
                else
                {
                }
            }
        }
        /// <summary>
        /// 打开模板
        /// </summary>
        /// <param name="fileName"></param>
        private void openTemplate(string fileName)
        {
            // TitleMake gets the trimmed game name, which drops any trailing space left by
            // getGuessName. A confirmed result goes into main.newTitle and closes the picker; a
            // cancel clears newTitle and keeps the picker open.
            TitleMake tm = new TitleMake(main.txtGameName.Text.Trim(), fileName, data);
            tm.ShowDialog();
            if (tm.isOk)
            {
                main.newTitle = tm.newName;
                main.Close();
                return;
            }
            main.newTitle = "";
        }
        /// <summary>
        /// 给出游戏名
        /// </summary>
        /// <returns></returns>
        private string getGuessName()
        {
            string name = TempVar.Pdata.Story_tree.ProjectName;

            // Removes each bracketed segment of the four kinds 【】, [], () and full-width （）, each
            // matched lazily up to its nearest closer, so "Foo[demo](v2)" becomes "Foo". Spaces
            // are not trimmed, and a name that is all brackets falls back to the full project
            // name.
            name = Regex.Replace(name, @"\【.*?\】|\[.*?\]|\(.*?\)|\（.*?\）", "");
            if (name == "") return TempVar.Pdata.Story_tree.ProjectName;
            else return name;
        }
        /// <summary>
        /// 获得立绘模板
        /// </summary>
        private void getTemplateFileList()
        {
            templatePathList.Clear();
            string path = Application.StartupPath + "\\RTP\\Template";
            FileClass.BulidDir(path);
            string[] files = Directory.GetFiles(path);
            foreach (string file1 in files)
            {
                if (FileClass.getEndFile(file1) == "ovg")
                {
                    templatePathList.Add(file1);
                }
            }
            templatePathList.Sort();
            // Float division lets the ceiling work: 10 templates give 1.11, so 2 pages; 9 give 1;
            // none give 0.
            pageTotal = (int)Math.Ceiling(templatePathList.Count / (pageCount * 1f));
        }
        /// <summary>
        /// 设置进度条
        /// </summary>
        /// <param name="msg"></param>
        private void setBar(string msg)
        {
            if (main.InvokeRequired)
            {
                // Re-enters on the UI thread because readAllTemplate calls this from its worker
                // thread; msg is not used.
                main.Invoke(new Flush(setBar), new object[] { msg });
            }
            else
            {
                // The copy makes the drawn list a snapshot rather than the list the reader keeps
                // filling.
                listImage = new List<ImageButton>(loadingImage);
                selectBtnIndex = -1;

                ArrayList keys = new ArrayList(picBoxHash.Keys);
                // Keys are template paths, so picture boxes join the form's controls in sorted
                // path order, each one only once.
                keys.Sort();

                for (int i = 0; i < keys.Count; i++)
                {
                    string name2 = keys[i].ToString();
                    if (!main.Controls.Contains((PictureBoxEx)picBoxHash[name2])) main.Controls.Add((PictureBoxEx)picBoxHash[name2]);
                }
                updateAllPic();
                main.picSelect.Refresh();
                main.panelLoading.Visible = false;
            }
        }
        #region 下载模板
        private string GetNameFromFileName(string fileName)
        {
            // Takes the last backslash-separated segment and cuts it at the first dot, so
            // ...\Template\abc.v2.ovg gives abc.
            string[] strArray = fileName.Split('\\');


            string subFileName = strArray[strArray.Length - 1];

            string name = subFileName.Split('.')[0];


            return name;
        }

        /// <summary>
        /// 生成远程和本地不同的立绘名称列表
        /// </summary>
        /// <param name="hashtables"></param>
        /// <returns></returns>
        private List<string> GetDownLoadNames(List<Hashtable> hashtables)
        {
            List<string> names = new List<string>();
            for (int i = 0; i < hashtables.Count; i++)
            {
                bool exist = false;
                for (int j = 0; j < this.templatePathList.Count; j++)
                {
                    // A remote cover counts as present when its cover_name equals a local file's
                    // base name; every remote entry is checked against every local file, and a
                    // repeated remote name is added again.
                    if (GetNameFromFileName(this.templatePathList[j]) == hashtables[i]["cover_name"].ToString())
                    {
                        exist = true;
                        break;
                    }
                }
                if (!exist)
                {
                    names.Add(hashtables[i]["cover_name"].ToString());
                }
            }
            return names;
        }

        private void AddIntoList(List<string> destnation, List<string> origion)
        {
            for (int k = 0; k < origion.Count; k++)
            {
                destnation.Add(origion[k]);
            }
        }

        /// <summary>
        /// 对比本地和远程,并下载文件
        /// </summary>
        /// <param name="table"></param>
        private void ExecuteCompareAndDown(List<Hashtable> table)
        {
            getTemplateFileList();
            int coverCount =int.Parse(table[0]["cover_count"].ToString());

            //获取到的总次数
            int page = coverCount / 99 + ((coverCount % 99 == 0) ? 0 : 1);

            // Batches of 99: a coverCount of 250 gives 250/99 = 2, plus 1 for the remainder, so
            // pages 1, 2 and 3 are requested.
            for (int i = 0; i < page; i++)
            {
                //打包共有几份
                string url = WebClass.BASE_CG_URL + "interapi/cover/v1/templet/get_cover_name_list" + "?page=" + (i + 1) + "&limit=99";
                // These requests run outside getTitleTemplateData's try block, so a failure here
                // propagates to its caller.
                Hashtable resultTable1 = WebClass.jsonToHash(WebClass.requestURL(url));
                List<Hashtable> remoteResultTable = WebClass.jsonItemToHash(resultTable1["data"].ToString(), true);



                List<string> downLoads = GetDownLoadNames(remoteResultTable);

                // getTitleTemplateData clears needDownLoadName before calling this, so the list
                // gathers the missing names from all batches.
                AddIntoList(this.needDownLoadName, downLoads);

            }

            if (this.needDownLoadName.Count > 0)
            {
                downRemainingTemplate(this.needDownLoadName);
            }
            else
            {
                main.panelLoad.Visible = false;
                //直接启动文件加载过程
                StartLoadFile();
            }

            // The new version is written once the downloads have been started, without waiting for
            // them to finish.
            FileClass.BulidDir(FileClass.getFilePath(path));
            StreamWriter sw = new StreamWriter(path, false);

            sw.WriteLine(table[0]["new_version"]);
            sw.Close();
        }

        /// <summary>
        /// 获取立绘封装模板数据
        /// </summary>
        /// <param name="isAgain"></param>
        private void getTitleTemplateData(bool isAgain = false)
        {
            main.panelLoad.Visible = true;
            // Emptying listImage draws nothing until setBar hands over the new buttons.
            listImage = new List<ImageButton>();
            needDownLoadName.Clear();
            // This is a blocking network call on the UI thread during init. If the request or
            // JSON parsing fails, the local templates are loaded without a comparison.
            Hashtable resultTable;
            List<Hashtable> remoteResultTable;
            string remote_version;
            try
            {
                resultTable = WebClass.jsonToHash(WebClass.requestURL(WebClass.BASE_CG_URL + "interapi/cover/v1/templet/get_cover_templet_version"));
                remoteResultTable = WebClass.jsonItemToHash(resultTable["data"].ToString(), true);
                remote_version = remoteResultTable[0]["new_version"].ToString();
            }
            catch (Exception)
            {
                main.panelLoad.Visible = false;
                StartLoadFile();
                return;
            }
            string local_version_file = TempVar.Cache.getSavePath() + "MallData\\version.von";

            // A missing version file is handled like a version change, so a first run always
            // compares and downloads.
            if (!File.Exists(local_version_file))
            {
                 ExecuteCompareAndDown(remoteResultTable);
                
            }
            else
            {
                StreamReader sr = new StreamReader(local_version_file);
                string local_version = sr.ReadLine();
                sr.Close();
                if (remote_version != local_version)
                {
                    ExecuteCompareAndDown(remoteResultTable);
                }
                else
                {
                    main.panelLoad.Visible = false;
                    //直接启动文件加载过程
                    StartLoadFile();
                }
            }


        }



        void aftDown_eventSuccess(RENVALOR.AsyncTaskEvent.TaskEvent t)
        {
            // The count goes up before the write, so a failed or refused write still advances the
            // progress.
            count++;
            TaskEventCloudOpen e = (TaskEventCloudOpen)t;
            string name = e.FileName;
            string path = Application.StartupPath + "\\RTP\\Template";
            FileClass.BulidDir(path);
            // The file is written only when the joined path stays inside the template folder; a
            // name that resolves elsewhere is skipped without error.
            if (isInsideFolder(path, path + "\\" + name) && FileClass.ByteToFile(path + "\\" + name, e.content))
            {
                //文件写入成功;
            }
            showProResult(name);
        }
        /// <summary>
        /// 判断文件路径是否位于指定目录内
        /// </summary>
        private static bool isInsideFolder(string folder, string file)
        {
            try
            {
                // The trailing separator stops a sibling folder whose name only starts with the
                // same text, such as Template2, from matching; case is ignored, and a path that
                // Path.GetFullPath rejects gives false.
                string root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                return Path.GetFullPath(file).StartsWith(root, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }
        void aftDown_eventError(RENVALOR.AsyncTaskEvent.TaskEvent t)
        {
            // Errors count as finished downloads too, so the progress can still reach 100 and
            // start loading.
            count++;
            showProResult("");
            TaskEventCloudOpen te = (TaskEventCloudOpen)t;
        }
        /// <summary>
        /// 显示立绘模板加载进度条
        /// </summary>
        /// <param name="name"></param>
        private void showProResult(string name)
        {
            // Truncated percentage: 2 of 3 finished gives 66; only count equal to total reaches
            // exactly 100, which hides the panel and starts loading.
            int coefficient = (int)(((double)count / (double)total) * 100);
            if (coefficient > 100) coefficient = 100;
            main.progressBar1.Value = coefficient;
            if (coefficient == 100)
            {
                main.panelLoad.Visible = false;
                //读取文件
                StartLoadFile();

            }
        }

        private void StartLoadFile()
        {
            // The rescan comes first so that templates downloaded just now are included; the
            // background flag keeps the reader from holding the process open.
            getTemplateFileList();
            main.panelLoading.Visible = true;
            threadRead = new Thread(readAllTemplate);
            threadRead.IsBackground = true;
            threadRead.Start();
        }

        /// <summary>
        /// 下载剩余文件
        /// </summary>
        private void downRemainingTemplate(List<string> filesName)
        {
            listDown.Clear();
            count = 0;
            total = filesName.Count;
            for (int i = 0; i < total; i++)
            {
                AsyncFetchurlTaskCloud aft = new AsyncFetchurlTaskCloud();
                aft.eventError += new RENVALOR.AsyncTaskEvent.TaskEventHandler(aftDown_eventError);
                aft.eventSuccess += new RENVALOR.AsyncTaskEvent.TaskEventHandler(aftDown_eventSuccess);
                string name1 = filesName[i] + ".ovg";
                string url = WebClass.CLOUD_BASE_URL + "/spec/title/" + name1;
                // Current Unix time in seconds, appended as v so that each request URL differs.
                string timestamp = Convert.ToInt64((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds).ToString();
                aft.load(url + "?v=" + timestamp, name1, true);
                listDown.Add(aft);
            }
        }

        #endregion

        #region 读取模板
        /// <summary>
        /// 读取所有模板
        /// </summary>
        private void readAllTemplate()
        {
            // Serializes reader threads, because import can start one while another may still be
            // running; each pass rebuilds loadingImage and both caches from scratch.
            lock (readLock)
            try
            {
                loadingImage = new List<ImageButton>();
                picHash.Clear();
                picBoxHash.Clear();
                int marginTop = 35;
                int marginYStart = 5;
                int margin = marginTop;
                int marginY = marginYStart;

                // With no templates the UI still gets setBar, which shows an empty list and hides
                // the loading panel.
                if (templatePathList.Count == 0)
                {
                    setBar("");
                    return;
                }
                string name = templatePathList[currentPageIndex * pageCount];
                readSingleTemplate(name, margin, marginY, currentPageIndex * pageCount);
                int readNum = 1;
                for (int i = 1; i < templatePathList.Count; i++)
                {
                    // Three per row, starting at x 35, y 5, with 10 pixels between buttons; with
                    // the first page current, loadingImage[i - 1] is the previous button. If each
                    // thumbnail is 220 by 125, index 1 goes to x 265, index 2 to x 495 and index 3
                    // to (35, 140); every ninth index restarts at y 5 for a new page.
                    if (i % 3 == 0)//换行了
                    {
                        margin = marginTop;
                        if (i % pageCount == 0)
                        {
                            marginY = marginYStart;//新的一页
                        }
                        else
                        {
                            marginY += loadingImage[i - 1 - currentPageIndex * pageCount].getRect().Height + 10;
                        }
                    }
                    else
                    {
                        margin += loadingImage[i - 1 - currentPageIndex * pageCount].getRect().Width + 10;
                    }

                    readSingleTemplate(templatePathList[i], margin, marginY, i);
                    readNum++;
                    // After nine templates are read, setBar shows the first page while the rest
                    // keep loading; the final setBar then publishes the full list.
                    if (readNum == pageCount)
                    {
                        setBar("");
                    }
                }

                setBar("");
            }
            catch
            {
                // Any failure still calls setBar, so the loading panel is hidden with whatever has
                // been read.
                setBar("");
            }
        }

        private void readSingleTemplate(string name, int x, int y, int j)
        {
            // Both caches are cleared at the start of each pass, so the reuse branches apply only
            // when a path is read twice in one pass; a reused button keeps its first position.
            if (picHash[name] == null)
            {
                PictureBoxEx pic = new PictureBoxEx();
                if (picBoxHash[name] == null)
                {
                    pic.DeserializeChildren(name, true);
                    pic.Visible = true;
                    // The picture box takes the template index j as its x, and its top sits on the
                    // last pixel row of the dialog's client area.
                    pic.Location = new Point(j, main.ClientSize.Height - 1);

                }
                else
                {
                    pic = (PictureBoxEx)picBoxHash[name];
                }
                Image imgage = ImageClass.ZoomBitmapEX(pic.GetCombineImage(), 220, 125);
              
                ImageButton img = new ImageButton(
                    imgage,
                    x,
                    y);

                img.Tag = name;
                if (loadingImage.IndexOf(img) == -1) loadingImage.Add(img);
                if (picHash[name] == null) picHash.Add(name, img);
                if (picBoxHash[name] == null)
                {
                    picBoxHash.Add(name, pic);
                }
            }
            else
            {
                ImageButton img = (ImageButton)picHash[name];
                loadingImage.Add(img);

            }
        }
        #endregion
        /// <summary>
        /// 打开模板制作器
        /// </summary>
        public void showMaker()
        {
            // Changes the working directory of the whole process to the application folder before
            // starting TitleTool.exe by its relative name.
            Environment.CurrentDirectory = System.Windows.Forms.Application.StartupPath;
            Process process = new Process();            //定义新的进程对象
            process.StartInfo.CreateNoWindow = true;    //设置是否在新的窗口中启动新的进程
            process.StartInfo.FileName = "TitleTool.exe";
            process.Start();   //启动进程 
        }
        /// <summary>
        /// 导入模块
        /// </summary>
        public void import()
        {
            OpenFileDialog openFil = new OpenFileDialog();
            openFil.Filter = "星屿模板|*.ovg";
            if (openFil.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    FileClass.BulidDir(Application.StartupPath + "\\RTP\\Template");
                    // File.Copy does not overwrite, so a file whose name already exists in the
                    // folder throws, and the empty catch keeps the old template; the steps below
                    // run either way.
                    File.Copy(openFil.FileName, Application.StartupPath + "\\RTP\\Template\\" + Path.GetFileName(openFil.FileName));
                }
                catch
                { }
                currentPageIndex = 0;
                getTemplateFileList();
                threadRead = new Thread(readAllTemplate);
                threadRead.IsBackground = true;
                threadRead.Start();
                // The editor opens on the chosen source file, not on the copy, while the reader
                // thread rebuilds the list in the background.
                openTemplate(openFil.FileName);
            }
        }
        /// <summary>
        /// 更新所有的图片，以给出当前的名称刷新
        /// </summary>
        public void updateAllPic()
        {

            try
            {
                // Each cached picture box gets the current game name and is redrawn, and its
                // button gets a freshly zoomed thumbnail; any exception stops the update silently.
                string name = this.main.txtGameName.Text;
                foreach (string na in this.picBoxHash.Keys)
                {
                    PictureBoxEx pb = (PictureBoxEx)this.picBoxHash[na];
                    pb.changeText(name);
                    pb.Invalidate();
                    pb.Refresh();
                    if (this.picHash[na] != null)
                    {
                        ImageButton ib = (ImageButton)this.picHash[na];
                        ib.setImages(ImageClass.ZoomBitmapEX(pb.GetCombineImage(), 220, 125));
                        this.picHash[na] = ib;
                    }
                }
                this.main.picSelect.Refresh();
            }
            catch
            { }

        }
    }
}
