/*
 * Reads cloud resource packs from the web service and shows them in a ResourcesList_Cloud control,
 * and also lists local audio files from the project folder. InitCloudResourceData fills four
 * per-kind pack lists. setListPic shows one icon per pack, and a double-click on a pack calls
 * BindPackToList, which fetches the pack's records page by page through async callbacks and caches
 * them by pack id. showRes then builds one list item per record and starts cache downloads whose
 * callbacks write thumbnails into the shared static images array. Drawing, hover, tip and drag
 * handlers read that array and each item's object[] Tag by item index, and they branch on resPath
 * and isInPack. InitCloudResourceData must run before setListPic, BindPackToList or DrawItem read
 * the pack lists.
 */
using MelvoBex.Control;
using MelvoBex.Root;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using RENVALOR.AsyncTask;
using RENVALOR.AsyncTaskEvent;

namespace MelvoBex.Control_F
{
    /// <summary>
    /// Holds the state behind one ResourcesList_Cloud control: the folder shown (resPath), whether
    /// a pack is open (isInPack) and the pictures for each item position. The control's event
    /// handlers call its public methods.
    /// </summary>
    public class ResourcesList_Cloud_F
    {
        /// <summary>
        /// One entry per local audio file listed by setListMusic, in the same order as the list
        /// items. DrawItemMusic and the loader methods index it by item index.
        /// </summary>
        public List<ViewItemS> vsList = new List<ViewItemS>();
        /// <summary>
        /// Static, so every instance shares it. Entry i is the picture drawn for list item i. Each
        /// list-building method replaces it with an array sized to its item count, including the
        /// trailing more slot where there is one.
        /// </summary>
        public static Image[] images;
        /// <summary>
        /// setListMusic and setListPic abort it and clear TempVar.ResourcesLock before they rebuild
        /// the list. The loader methods abort it when they finish.
        /// </summary>
        public Thread thread;

        /// <summary>
        /// False while pack icons or local files are listed. Double sets it to true when it opens a
        /// pack. Tips, dragging, hover previews and DrawItem's labels all branch on it.
        /// </summary>
        public bool isInPack = false;

        //背景文件夹
        ResourcesList_Cloud rl;

        /// <summary>
        /// Packs of each kind as read by InitCloudResourceData. setListPic sizes the list from the
        /// count for the current kind, and DrawItem reads names from here while no pack is open.
        /// </summary>
        List<PackItem> halfPack;//立绘
        List<PackItem> backgroundPack;//背景
        List<PackItem> sePack;//音效
        List<PackItem> bgmPack;//音乐

        /// <summary>
        /// Maps a pack id to the complete list of records fetched for it, so reopening that pack
        /// skips the web requests. updateDataCache clears it.
        /// </summary>
        Hashtable packResourceHash = new Hashtable();//临时表，存储包ID || resultList
        /// <summary>
        /// Records of the pack being loaded; page callbacks append to it. Its identity also tells a
        /// callback whether its request still belongs to the current pack.
        /// </summary>
        List<Hashtable> resultList = new List<Hashtable>();

        /// <summary>
        /// Display entries for the open pack of each kind. BindPackToList first copies the packs
        /// in, then showRes replaces them with the back entry, one entry per record and the more
        /// entry, so an entry's index matches its list item index in DrawItem.
        /// </summary>
        List<PackItem> halfItems;//立绘
        List<PackItem> backgroundItems;//背景
        List<PackItem> seItems;//音效
        List<PackItem> bgmItems;//音乐

        /// <summary>
        /// Position of the opened pack in its kind's pack list. showRes reads the pack name from it
        /// and does nothing when it is out of range.
        /// </summary>
        int currentPackIndex;

        /// <summary>
        /// Project-relative folder being shown, e.g. Graphics\\Half or Audio\\BGM. UpdateList,
        /// BindPackToList, showRes, the draw methods and the drops all choose their branch by
        /// substring tests on it.
        /// </summary>
        public static string resPath = "";//资源路径

        /// <summary>
        /// Cache path of the item MouseMove previewed last, so moving within the same item does not
        /// reload the preview. MouseLeave resets it to empty.
        /// </summary>
        string tempPath = "";

        /// <summary>
        /// Drawn instead of an audio item's own icon while that item's path equals soundPath.
        /// </summary>
        Image imagePlaying = MelvoBex.Properties.Resources.SeICO_play;

        /// <summary>
        /// Empty when nothing is being previewed. Double sets it to the cache path it starts
        /// playing and clears it when the same item is clicked again; Timer1Tick clears it when the
        /// track time is up.
        /// </summary>
        public static string soundPath = "";//存储着正在试听的音乐路径

        /// <summary>
        /// 创建实例
        /// </summary>
        public ResourcesList_Cloud_F()
        {
            // Creates the hover preview window, placed from the main form's left edge. MouseMove
            // and Double show and hide it.
            TempVar.Browsepic = new Dialog._1.BrowsePic(TempVar.MainForm.Left + 290);
            // The packs are read by ResourcesPlane.init, once the hosts are read (WebClass.ReadUrl):
            // the list is made with the main window, before them.
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <returns></returns>
        public bool InitCloudResourceData()
        {
            // Any exception, such as a network error or a missing key, returns false. Packs added
            // before the failure stay in the lists.
            try
            {
                //获取数据
                halfPack = new List<PackItem>();//立绘
                backgroundPack = new List<PackItem>();//背景
                sePack = new List<PackItem>();//音效
                bgmPack = new List<PackItem>();//音乐

                // New lists on every call, so a repeated init replaces everything read before.
                halfItems = new List<PackItem>();//立绘
                backgroundItems = new List<PackItem>();//背景
                seItems = new List<PackItem>();//音效
                bgmItems = new List<PackItem>();//音乐

                // The first request returns the categories. Each category's id is used in the
                // second request, and its name decides which pack list receives its packs.
                String filingInfo = WebClass.requestURL(WebClass.BASE_CG_URL + "tool/category_good/get_category_list");

                Hashtable hash = WebClass.jsonToHash(filingInfo);


                // If ret is not 1, every list stays empty and the method still returns true.
                if (hash["ret"].ToString() == "1")
                {
                    List<Hashtable> packList = new List<Hashtable>();

                    packList = WebClass.jsonItemToHash(hash["list"].ToString(), true);

                    for (int i = 0; i < packList.Count; i++)
                    {
                        // Only page=1 is requested for each category.
                        string filingInfo1 = WebClass.requestURL(WebClass.BASE_CG_URL + "tool/category_good/get_catgory_good_list?cid=" + packList[i]["id"].ToString() + "&page=1");

                        Hashtable hash1 = WebClass.jsonToHash(filingInfo1);


                        if (hash1["ret"].ToString() == "1")
                        {
                            // The list field holds another JSON object, and that object's own list
                            // field is the array of packs.
                            Hashtable hash2 = WebClass.jsonToHash(hash1["list"].ToString());

                            List<Hashtable> infoList = WebClass.jsonItemToHash(hash2["list"].ToString(), true);

                            foreach (Hashtable itemPack in infoList)
                            {
                                // Empty records are skipped.
                                if (itemPack.Count != 0)
                                {
                                    // base_url holds two URLs joined by '|': the first becomes
                                    // BaseUrlBig and the second BaseUrlLittle. A value without '|'
                                    // throws on index 1, which ends the whole init with false.
                                    String[] baseUrlArray = itemPack["base_url"].ToString().Split('|');
                                    // Categories named anything other than these four are ignored.
                                    switch (packList[i]["name"].ToString())
                                    {
                                        case "half":
                                            halfPack.Add(new PackItem(itemPack["id"].ToString(), itemPack["name"].ToString(), baseUrlArray[0], baseUrlArray[1]));
                                            break;
                                        case "background":
                                            backgroundPack.Add(new PackItem(itemPack["id"].ToString(), itemPack["name"].ToString(), baseUrlArray[0], baseUrlArray[1]));
                                            break;
                                        case "se":
                                            sePack.Add(new PackItem(itemPack["id"].ToString(), itemPack["name"].ToString(), baseUrlArray[0], baseUrlArray[1]));
                                            break;
                                        case "bgm":
                                            bgmPack.Add(new PackItem(itemPack["id"].ToString(), itemPack["name"].ToString(), baseUrlArray[0], baseUrlArray[1]));
                                            break;
                                    }
                                }
                            }
                        }
                    }

                }

            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 刷新列表【当资源完成添加或是删除时使用此方法，并提供相应的资源路径，例如Graphics\\Half】
        /// </summary>
        public void UpdateList()
        {
            // rl is set only by setListMusic or setListPic, so there is nothing to refresh before
            // a list has been shown once.
            if (rl == null) return;
            // Folders containing Audio are relisted as local files; any other folder as pack
            // icons.
            if (resPath.IndexOf("Audio") != -1)
            {
                setListMusic(rl, resPath);
            }
            else
            {
                setListPic(rl, resPath);
            }
        }

        /// <summary>
        /// 更新使用中状态
        /// </summary>
        public void updateDataCache()
        {
            // Dropping the cache makes BindPackToList fetch the open pack again from page 1. The
            // cache is rebuilt only while a pack is open.
            packResourceHash.Clear();

            if (isInPack)
            {
                BindPackToList(currentPackIndex, resPath);
            }
        }

        /// <summary>
        /// Set to 2 by setListMusic and to 0 by setListPic.
        /// </summary>
        public int DrawStyle = 0;//0-图片绘制方法，1-列表绘制方法，2-音频绘制方法

        /// <summary>
        /// 载入本地音频
        /// </summary>
        /// <param name="rl"></param>
        /// <param name="Path"></param>
        public void setListMusic(ResourcesList_Cloud rl, string Path)
        {
            // Listing local audio leaves pack mode.
            isInPack = false;

            DrawStyle = 2;

            // A running loader thread would write into images and vsList while they are rebuilt,
            // so it is stopped and its lock released first.
            if (thread != null)
            {
                thread.Abort();
                TempVar.ResourcesLock = false;
            }

            try
            {
                rl.Items.Clear();
                vsList.Clear();
                // p keeps the folder for choosing the icon below; resPath is the shared copy the
                // other methods read.
                string p = resPath = Path;

                this.rl = rl;

                // Sorted by full path, so the order stays the same from one refresh to the next.
                string[] files = FileClass.getFolderFiles(TempVar.ProjectPath + "\\" + Path);
                if (files.Length > 0) Array.Sort(files);

                // Keeps a file when the text from getEndFile contains wav or mp3 in any letter
                // case.
                foreach (string file in files)
                    if (Regex.IsMatch(FileClass.getEndFile(file), "((?i)wav)|((?i)mp3)"))
                    {
                        try
                        {
                            // Duration text from GetSongTime. If the call throws, the file is
                            // still listed with an empty duration.
                            vsList.Add(new ViewItemS(file, GetSongTime(file), null));
                        }
                        catch
                        {
                            vsList.Add(new ViewItemS(file, "", null));
                        }
                    }
                // One picture per listed file.
                images = new Image[vsList.Count];

                for (int i = 0; i < images.Length; i++)
                {
                    // Only these three folders get an icon; in any other Audio folder the entries
                    // stay null.
                    if (p == "Audio\\BGM")
                    {
                        images[i] = MelvoBex.Properties.Resources.MusicICO;
                    }
                    else if (p == "Audio\\SE")
                    {
                        images[i] = MelvoBex.Properties.Resources.SeICO;
                    }
                    else if (p == "Audio\\Voice")
                    {
                        images[i] = MelvoBex.Properties.Resources.VoiceICO;
                    }
                    vsList[i].image = images[i];
                }
                for (int i = 0; i < vsList.Count; i++)
                {
                    // Every item uses image index 0. DrawItemMusic reads images and vsList by item
                    // index instead.
                    var item = new ListViewItem("", 0);
                    item.Tag = vsList[i];
                    rl.Items.Add(item);
                }
                // Any exception during this listing is swallowed by the empty catch, which leaves
                // a partly filled list.
                rl.LargeImageList.ImageSize = new System.Drawing.Size(225, 20);
            }
            catch
            {
            }
        }

        /// <summary>
        /// 获取歌曲（本地）
        /// </summary>
        /// <param name="SongPath"></param>
        /// <returns></returns>
        public String GetSongTime(String SongPath)
        {
            // Reads the duration from the Windows shell details of the file, taking the first
            // h:mm:ss match in the text GetDetailsOf returns for column -1.
            try
            {
                string songDir = Path.GetDirectoryName(SongPath);
                string songFile = Path.GetFileName(SongPath);
                FileInfo fi = new FileInfo(SongPath);
                Shell32.ShellClass sh = new Shell32.ShellClass();
                Shell32.Folder dir = sh.NameSpace(songDir);
                Shell32.FolderItem item = dir.ParseName(songFile);
                String mp3Time = Regex.Match(dir.GetDetailsOf(item, -1), @"\d:\d{2}:\d{2}").Value;
                if (mp3Time != "")
                {
                    // Drops the hours part, then one leading zero. 0:03:25 becomes 03:25 and then
                    // 3:25; 0:12:05 becomes 12:05. Hours are discarded, so 1:02:03 gives 2:03.
                    mp3Time = mp3Time.Substring(mp3Time.IndexOf(":") + 1);
                    if (mp3Time.IndexOf("0") == 0)
                    {
                        mp3Time = mp3Time.Substring(1);
                    }
                    return mp3Time;
                }
                else
                {
                    // No match and any failure both give 0:00, for which Double uses a 500 ms
                    // timer.
                    return "0:00";
                }
            }
            catch
            {
                return "0:00";
            }
        }

        /// <summary>
        /// 加载背景数据至资源列表【本地素材】
        /// </summary>
        /// <param name="rl"></param>
        /// <param name="Path"></param>
        public void setListPic(ResourcesList_Cloud rl, string Path)
        {
            // Lists one cloud pack icon per pack of the kind named by Path, plus a final more
            // item. No files are read here.
            isInPack = false;

            DrawStyle = 0;

            // A loader thread still running would write into arrays rebuilt below, so it is
            // stopped first.
            if (thread != null)
            {
                thread.Abort();
                TempVar.ResourcesLock = false;
            }

            rl.Items.Clear();
            vsList.Clear();

            string p = resPath = Path;

            this.rl = rl;

            rl.Items.Clear();

            int imagesCount = 0;

            // Path may be the folder or its display name. Any other value leaves the count at
            // zero, so only the more item is shown.
            switch (Path)
            {
                case "立绘":
                case "Graphics\\Half":
                    imagesCount = halfPack.Count;
                    break;
                case "背景图":
                case "Graphics\\Background":
                    imagesCount = backgroundPack.Count;
                    break;
                case "音效":
                case "Audio\\SE":
                    imagesCount = sePack.Count;
                    break;
                case "音乐":
                case "Audio\\BGM":
                    imagesCount = bgmPack.Count;
                    break;
            }

            images = new Image[imagesCount];

            for (int i = 0; i < images.Length; i++)
            {
                images[i] = MelvoBex.Properties.Resources.cloudResPack;

                // Item i uses image index i and a null Tag. The null Tag marks a pack icon, so
                // DargStart and MouseMove ignore it.
                var item = new ListViewItem("", i);
                item.Tag = null;
                rl.Items.Add(item);
            }

            // The last item's image index equals the pack count, which is the slot appended below.
            ListViewItem lvi = new ListViewItem("", images.Length);
            rl.Items.Add(lvi);

            //添加【更多】图标
            images = (new List<Image>(images) { MelvoBex.Properties.Resources.cloudResPack }).ToArray();
            images[images.Length - 1] = MelvoBex.Properties.Resources.ico_6;

            ImageList il = new ImageList();
            if (images != null) il.Images.AddRange(images);
            // One size for every image in this list.
            il.ImageSize = new System.Drawing.Size(40, 55);

            rl.LargeImageList = il;
            rl.SmallImageList = il;
        }

        /// <summary>
        /// 对缓存预览图进行
        /// </summary>
        private void loadImageThread()
        {
            // Holds the resources lock while it runs. From index 4 on, it loads each picture from
            // its vsList path and refreshes after each one; a picture that fails to load is
            // skipped.
            TempVar.ResourcesLock = true;
            for (int i = 4; i < images.Length; i++)
            {
                string fileName = vsList[i].path;
                try
                {
                    loadListImage(fileName, i);
                }
                catch
                {
                    continue;
                }
                updateRlist();
            }
            TempVar.ResourcesLock = false;
            thread.Abort();
        }

        private void loadButtonThread()
        {
            TempVar.ResourcesLock = true;
            // From index 3 on, it builds each file path from the project folder, resPath and the
            // vsList name. Unlike loadImageThread, it does not catch exceptions, and it refreshes
            // once after the loop.
            for (int i = 3; i < vsList.Count; i++)
            {
                string fileName = TempVar.ProjectPath + "\\" + resPath + "\\" + vsList[i].path;
                loadListImage(fileName, i);
            }
            updateRlist();
            TempVar.ResourcesLock = false;
            thread.Abort();
        }

        /// <summary>
        /// Puts a thumbnail into images[num] and vsList[num].image. If loading gives null, it
        /// stores the load-failure picture and the size text 0 × 0 instead.
        /// </summary>
        private void loadListImage(string path, int num)
        {
            Image img = ImageClass.loadImage(path);

            if (img == null)
            {
                images[num] = MelvoBex.Properties.Resources.加载失败;
                vsList[num].size = "0 × 0";
            }
            else
            {
                // Grows the recorded maximum bitmap size: each side becomes the larger of the
                // current maximum and this image. A maximum of 1280×720 and an image of 1024×2048
                // give 1280×2048.
                if (img.Size.Width > ProjectClass.GetMaxBitmapWidth() || img.Size.Height > ProjectClass.GetMaxBitmapHeight())
                {
                    Size nSize = new Size(Math.Max(img.Size.Width, ProjectClass.GetMaxBitmapWidth()), Math.Max(img.Size.Height, ProjectClass.GetMaxBitmapHeight()));
                    ProjectClass.SetMaxBitmapSize(nSize);
                }
                // Button folders keep their existing size text.
                if (resPath.IndexOf("Button") == -1) vsList[num].size = img.Width + " × " + img.Height;

                Image nImg;

                // Backgrounds are scaled by 0.08 at screen width 800, so 800×600 becomes 64×48.
                // Everything else is fitted to imagesWidth×imagesHeight by ZoomBitmapEX.
                if (TempVar.Pdata.Screen_hash.Width == 800 && resPath == "Graphics\\Background")
                {
                    nImg = ImageClass.ZoomBitmap(img, 0.08f);
                }
                else
                {
                    nImg = ImageClass.ZoomBitmapEX(img, imagesWidth, imagesHeight);
                }
                if (nImg == null) return;
                // The thumbnail is drawn onto a new bitmap of its own size. Backgrounds are first
                // clipped to the rounded-top outline and then get a gray border along it.
                Bitmap showBitmap = new Bitmap(nImg.Width, nImg.Height);
                Graphics g = Graphics.FromImage(showBitmap);
                GraphicsPath gPath = ImageTopPath(new Rectangle(0, 0, nImg.Width - 1, nImg.Height - 1), 5);
                if (resPath == "Graphics\\Background") nImg = ImageClass.ClipBitmap(nImg, gPath);
                g.DrawImage(nImg, 0, 0, nImg.Width, nImg.Height);
                if (resPath == "Graphics\\Background") g.DrawPath(new Pen(Color.Gray), gPath);

                images[num] = showBitmap;
                vsList[num].image = showBitmap;
                g.Dispose();
            }
        }

        /// <summary>
        /// Outline with only the top-right corner rounded. It runs along the top edge, through a
        /// quarter arc of radius cornerRadius, down the right edge, along the bottom and up the
        /// left edge. For rect 0,0,74,55 with radius 5, the arc's box is 10×10 at x 64.
        /// </summary>
        public static GraphicsPath ImageTopPath(Rectangle rect, int cornerRadius)
        {
            GraphicsPath path = new GraphicsPath();
            path.AddLine(rect.X, rect.Y, rect.Right - cornerRadius * 2, rect.Y);
            path.AddArc(rect.X + rect.Width - cornerRadius * 2, rect.Y, cornerRadius * 2, cornerRadius * 2, 270, 90);
            path.AddLine(rect.Right, rect.Y + cornerRadius * 2, rect.Right, rect.Y + rect.Height - cornerRadius * 2);
            path.AddLine(rect.Right, rect.Bottom, rect.X, rect.Bottom);
            path.AddLine(rect.X, rect.Bottom, rect.X, rect.Y);
            path.CloseFigure();
            return path;
        }

        /// <summary>
        /// The loader threads call this. Off the UI thread it re-invokes itself through rl.Invoke,
        /// so Refresh runs on the control's own thread.
        /// </summary>
        private void updateRlist()
        {
            if (rl.InvokeRequired)
            {
                FlushRL d = new FlushRL(updateRlist);
                rl.Invoke(d);
            }
            else
            {
                rl.Refresh();
            }
        }

        /// <summary>
        /// Internal itemEx drags get Move. Data that is neither itemEx nor files gets None. File
        /// drags keep the effect they already have, which DragEnter sets to All.
        /// </summary>
        public void DargIng(object o, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(DataStructure.itemEx)))
                e.Effect = DragDropEffects.Move;
            else if (!e.Data.GetDataPresent(DataFormats.FileDrop))
                e.Effect = DragDropEffects.None;
            LogClass.AddLog(LogClass.操作类型.拖拽进行, "资源列表拖拽进行", "拖拽进行中");
        }

        public void DargEnd()
        {
            // Clears the scene's dragging flag and repaints the scene after a drag ends.
            TempVar.MainForm.gameScene1.function.isDraging = false;
            TempVar.MainForm.gameScene1.Refresh();
        }

        public void DargStart(object sender, ItemDragEventArgs e, ResourcesList_Cloud rl)
        {
            // Only resources inside an open pack can be dragged. Pack icons, the back item and the
            // more item all have null Tags.
            if (!isInPack) return;

            if (((ListViewItem)e.Item).Tag == null) return;
            // Tag[0] is the cache file path without an extension.
            String path = ((object[])((ListViewItem)e.Item).Tag)[0].ToString();
            string logString = "";
            string type = "";
            // Items whose image is the load-failure resource cannot be dragged.
            if (images[rl.Items.IndexOf((ListViewItem)e.Item)].Equals(MelvoBex.Properties.Resources.加载失败)) return;
            if (resPath.Contains("Background") || resPath.Contains("Half"))
            {
                // A pack item's path is its cache file, so the type is taken from its folder
                // (Tag[2]) as the drops do (getDragType): "Graphics\Background" gives "Background".
                type = ((object[])((ListViewItem)e.Item).Tag)[2].ToString().Replace("Graphics\\", "");
                if (File.Exists(path))
                {
                    try
                    {
                        // The drag image is the cached picture, toned and fitted into 150×150. If
                        // anything throws, a message box is shown instead.
                        TempVar.DargImage = ImageClass.ZoomBitmapEX(ImageClass.setTone(new Bitmap(ImageClass.loadImage(path)), 255, 255, 255, 0, 170), 150, 150);
                    }
                    catch
                    {
                        MessageBox.Show("电脑系统盘满了呢，橙娘没办法帮你显示云素材。", "提示");
                    }

                }
                // Picture drags need a drag image.
                if (TempVar.DargImage == null) return;
                logString = "拖拽背景图或立绘-" + FileClass.getFileNameEx(path);
            }
            else
                logString = "拖拽非背景图、立绘-" + FileClass.getFileNameEx(path);
            if (TempVar.DargImage == null && type != "") return;
            // The scene reads this type when the drop lands; audio drags leave it empty. The
            // item's Tag array is the drag data, which getDragType and copyDragged read back.
            TempVar.MainForm.gameScene1.function.type = type;
            ((ListView)sender).DoDragDrop(((ListViewItem)e.Item).Tag, DragDropEffects.All);
            LogClass.AddLog(LogClass.操作类型.拖拽开始, logString, "资源列表-拖拽-开始");
        }

        /// <summary>
        /// Only audio items inside an open pack get tip text; in every other case an empty string
        /// is shown.
        /// </summary>
        public void ShowTips(ResourcesList_Cloud rl, ListViewItemMouseHoverEventArgs e)
        {
            object[] o = e.Item.Tag as object[];
            string info = "";

            if (resPath.IndexOf("Audio") != -1 && isInPack)
            {
                info = "单击返回按钮返回上一层\n-点击图标试听音乐-\n-再次点击可停止";
                rl.Tag = null;
            }
            rl.ItemText.Show(info, rl);
        }

        /// <summary>
        /// Does nothing for local audio items, whose Tag is a ViewItemS, or when nothing is
        /// selected.
        /// </summary>
        public void Double()
        {
            if (rl.SelectedItems.Count > 0 && !(rl.SelectedItems[0].Tag is ViewItemS))
            {
                // The last item is the more item in every list this class builds. Without a
                // session it asks the user to log in and opens the store only once there is one.
                if (rl.SelectedItems[0].Index == rl.Items.Count - 1)//更多资源
                {
                    if (TempVar.uInfo == null || TempVar.uInfo.SessionId == null)
                    {
                        new Dialog._2.Offline().ShowDialog();
                    }
                    // Checked again after the dialog, because the dialog may have logged the user
                    // in.
                    if (TempVar.uInfo == null || TempVar.uInfo.SessionId == null) return;
                    Menu_F.supermarket();
                    TempVar.MainForm.resourcesPlane.list.UpdateData();
                }
                else
                {
                    if (isInPack)
                    {

                        // Index 0 inside a pack is the back item. It stops every pending download
                        // and detaches its handlers, so late results do not write into the
                        // pack-icon images, and then it relists the packs.
                        if (rl.SelectedItems[0].Index == 0)//返回到包列表
                        {
                            isInPack = false;
                            foreach (AsyncCacheTask ac in asyncCacheTaskList)
                            {
                                ac.stop();
                                ac.eventError -= ac_eventError;
                                ac.eventSuccess -= ac_eventSuccess;
                            }

                            asyncCacheTaskList.Clear();
                            setListPic(rl, resPath);
                            ResourcesList_Cloud.SendMessage(rl.Handle, 4149, 0, 4915284);
                            TempVar.Browsepic.Visible = false;
                            return;
                        }

                        if (resPath.IndexOf("Audio") != -1)//试听音乐
                        {
                            // Tag[3] is the cache path with the extension, the copy
                            // ac_eventSuccess makes for audio.
                            if (rl.SelectedItems[0].Tag == null) return;
                            string ps = ((object[])rl.SelectedItems[0].Tag)[3].ToString();

                            // If nothing is playing, soundPath is stale and is cleared, so a click
                            // on any item starts playback instead of stopping it.
                            if (!Obvario.Audio.BGM_IsPlayIng()) soundPath = "";
                            // Clicking the item that is playing stops it.
                            if (soundPath == ps)
                            {
                                rl.timer1.Stop();
                                Obvario.Audio.BGM_Stop();
                                soundPath = "";
                            }
                            else
                            {
                                // The timer interval is the track length in ms: 3:25 gives
                                // (3*60+25)*1000 = 205000. A 0:00 length gives 500 ms, since a
                                // WinForms Timer interval must be positive. When the timer fires,
                                // Timer1Tick clears the playing mark.
                                string[] time = GetSongTime(ps).Split(':');
                                int times = (Convert.ToInt32(time[0]) * 60 + Convert.ToInt32(time[1])) * 1000;
                                if (times == 0) rl.timer1.Interval = 500;
                                else rl.timer1.Interval = times;
                                rl.timer1.Start();//音乐播放计时器，防止白白的刷新
                                Obvario.Audio.BGM_Play(ps, 80);
                                soundPath = ps;
                            }
                            rl.Refresh();
                            LogClass.AddLog(LogClass.操作类型.鼠标双击, "资源列表双击", "试听音乐");
                            UserClass.AddAchievementValue(UserClass.a成就变量.yy音乐试听);
                        }
                        else
                            LogClass.AddLog(LogClass.操作类型.鼠标双击, "资源列表双击", "双击非音乐资源");
                    }
                    else
                    {
                        // A pack icon opens its pack. Its list index equals its position in the
                        // kind's pack list, because setListPic adds the icons in that order.
                        isInPack = true;
                        BindPackToList(rl.SelectedItems[0].Index, resPath);//绑定选择的包到资源列表
                    }
                }
            }
        }

        /// <summary>
        /// Clears the playing mark when the track time is up. If nothing is selected it returns
        /// early and leaves the timer running.
        /// </summary>
        public void Timer1Tick()
        {
            if (rl.SelectedItems == null || rl.SelectedItems.Count == 0) return;
            soundPath = "";
            rl.Refresh();
            rl.timer1.Stop();
        }


        /// <summary>
        /// 绑定选择的包到资源列表（selectedIndex：点击素材包的选择index，target:是所处的区域）
        /// </summary>
        /// <param name="selectedIndex"></param>
        /// <param name="target"></param>
        private void BindPackToList(int selectedIndex, string target)
        {
            // Copies the kind's packs into the matching items list, so selectedIndex resolves
            // against the same order setListPic used. Background is tested first, then Half, BGM
            // and SE.
            List<PackItem> selectedPack = new List<PackItem>();

            if (target.IndexOf("Background") != -1)
            {
                backgroundItems.Clear();
                backgroundItems.AddRange(backgroundPack);
                selectedPack = backgroundItems;

            }
            else if (target.IndexOf("Half") != -1)
            {
                halfItems.Clear();
                halfItems.AddRange(halfPack);
                selectedPack = halfItems;
            }
            else if (target.IndexOf("BGM") != -1)
            {
                bgmItems.Clear();
                bgmItems.AddRange(bgmPack);
                selectedPack = bgmItems;
            }
            else if (target.IndexOf("SE") != -1)
            {
                seItems.Clear();
                seItems.AddRange(sePack);
                selectedPack = seItems;
            }

            currentPackIndex = selectedIndex;

            // Success and error callbacks append to this field rather than to a local list.
            // Replacing it here means only pages of the newly selected pack collect from now on:
            // a page whose request carries an older list (Tag[4]) is dropped.
            resultList = new List<Hashtable>();

            // gid is the id of the selected pack. If nothing is cached for it, page 1 is requested
            // asynchronously and the callbacks take over; otherwise the cached records become
            // resultList and are shown at once.
            string gid = selectedPack[selectedIndex].Id;
            int pageNumber = 1;

            if (packResourceHash[gid] == null)
            {
                AsyncFetchurlTask aftGetRes = new AsyncFetchurlTask();
                aftGetRes.eventError += new TaskEventHandler(aftGetRes_eventError);
                aftGetRes.eventSuccess += new TaskEventHandler(aftGetRes_eventSuccess);
                // Tag layout read back by both callbacks: [0] pack id used as cache key, [1]
                // target folder path, [2] the item list that receives display names, [3] page
                // number just requested, [4] the result list its pages collect into.
                aftGetRes.Tag = new object[5] { gid, target, selectedPack, pageNumber, resultList };
                aftGetRes.load(WebClass.BASE_CG_URL + "tool/category_good/get_resource_list?gid=" + gid + "&page=" + pageNumber, false, false);
            }
            else
            {
                resultList = (List<Hashtable>)packResourceHash[gid];
                showRes(target, selectedPack);
            }
        }

        /// <summary>
        /// Collects one page of a pack's records and either requests the next page or caches and
        /// shows the whole pack.
        /// </summary>
        private void aftGetRes_eventSuccess(TaskEvent t)
        {
            object[] pList = (object[])t.Task.Tag;
            // A page of a pack that was left, or opened again since, is dropped.
            if (!isInPack || pList[4] != resultList) return;
            TaskEventFetchurl e = (TaskEventFetchurl)t;
            var hash = WebClass.jsonToHash(e.content);

            int pageNumber = Convert.ToInt32(pList[3].ToString());
            // A bad or empty reply discards every page collected so far and shows the pack empty,
            // with the back entry carrying the timeout label. Nothing is cached, so the next open
            // fetches again.
            if (hash == null || hash.Count == 0 || hash["ret"].ToString() != "1" || hash["list"] == null)
            {
                resultList.Clear();
                showRes(pList[1].ToString(), (List<PackItem>)pList[2]);
            }
            else
            {
                var hash2 = WebClass.jsonToHash(hash["list"].ToString());
                resultList.AddRange(WebClass.jsonItemToHash(hash2["list"].ToString(), true));

                // Page count at 100 records each: total 250 gives 2 + 1 = 3 pages and total 200
                // gives 2. Total 0 gives 0 pages, so page 1 ends the loading at once.
                int totalCount = Convert.ToInt32(hash2["total_count"].ToString());
                int totalPage = totalCount / 100 + (totalCount % 100 > 0 ? 1 : 0);

                // Last page: the collected list is cached under the pack id and shown.
                if (pageNumber >= totalPage)
                {
                    if (packResourceHash[pList[0]] == null)
                        packResourceHash.Add(pList[0], resultList);
                    else
                        packResourceHash[pList[0]] = resultList;

                    showRes(pList[1].ToString(), (List<PackItem>)pList[2]);
                }
                else
                {
                    // Otherwise the next page is requested with the same Tag and the same result
                    // list, so the currency check still passes.
                    pageNumber++;
                    AsyncFetchurlTask aftGetRes = new AsyncFetchurlTask();
                    aftGetRes.eventError += new TaskEventHandler(aftGetRes_eventError);
                    aftGetRes.eventSuccess += new TaskEventHandler(aftGetRes_eventSuccess);
                    aftGetRes.Tag = new object[5] { pList[0], pList[1], pList[2], pageNumber, pList[4] };
                    aftGetRes.load(WebClass.BASE_CG_URL + "tool/category_good/get_resource_list?gid=" + pList[0].ToString() + "&page=" + pageNumber, false, false);
                }
            }
        }

        /// <summary>
        /// A failed page caches whatever has been collected, possibly nothing, and shows it.
        /// Reopening the pack uses that cache until updateDataCache clears it.
        /// </summary>
        private void aftGetRes_eventError(TaskEvent t)
        {
            object[] pList = (object[])t.Task.Tag;
            if (!isInPack || pList[4] != resultList) return;
            if (packResourceHash[pList[0]] == null)
                packResourceHash.Add(pList[0], resultList);
            else
                packResourceHash[pList[0]] = resultList;

            showRes(pList[1].ToString(), (List<PackItem>)pList[2]);
        }

        /// <summary>
        /// Rebuilds the list from resultList for an open pack: the back item, one item per kept
        /// record, then the more item. The items list gets matching display entries so DrawItem's
        /// names line up by index.
        /// </summary>
        private void showRes(string target, List<PackItem> selectedPack)
        {
            if (currentPackIndex < 0 || currentPackIndex >= selectedPack.Count) return;
            string packName = selectedPack[currentPackIndex].Name;

            // Picture records are kept only if their extra text contains the screen height as
            // digits. With a height of 720, a record whose extra is x_720.png is kept.
            if (target.IndexOf("Background") != -1 || target.IndexOf("Half") != -1)
            {
                List<Hashtable> resultList1 = new List<Hashtable>();
                for (int i = 0; i < resultList.Count; i++)
                {
                    if (resultList[i]["extra"].ToString().Contains(TempVar.Pdata.Screen_hash.Height.ToString()))
                    {
                        resultList1.Add(resultList[i]);
                    }
                }

                // Two more slots than records: slot 0 holds the back icon and slot Count+1 the
                // more icon.
                images = new Image[resultList1.Count + 2];
                rl.Items.Clear();
                // Clears the list it was given, which is the kind's items list, not the pack list.
                selectedPack.Clear();

                ListViewItem lvi = new ListViewItem("返回", 0);
                rl.Items.Add(lvi);
                // The back entry gets the timeout label when no record was kept.
                selectedPack.Add(new PackItem("", resultList1.Count == 0 ? "超时请刷新" : "返回", "", ""));

                for (int i = 1; i < resultList1.Count + 1; i++)
                {
                    ListViewItem item = new ListViewItem("", i);
                    string[] test = resultList1[i - 1]["extra"].ToString().ToString().Split('.');
                    // The cache file name is resmd5 plus the extension taken from extra. resmd5
                    // ab12 and extra bg.png give the save path followed by ab12.png.
                    string ps = TempVar.Cache.getSavePath() + resultList1[i - 1]["resmd5"].ToString() + "." + test[test.Length - 1];
                    // Item Tag layout: [0] cache file path without extension, [1] server file
                    // name, [2] folder, [3] cache path with the file's extension, [4] pack name.
                    // MouseMove, DrawPic, Double, DargStart and the drops (getDragType,
                    // copyDragged) read these indexes.
                    item.Tag = new object[5] { TempVar.Cache.getSavePath() + resultList1[i - 1]["resmd5"].ToString(), resultList1[i - 1]["extra"].ToString(), resPath, ps, packName };
                    rl.Items.Add(item);
                    // Placeholder shown until the item's download finishes.
                    images[i] = MelvoBex.Properties.Resources.loading;
                }
                ListViewItem lvi1 = new ListViewItem("", resultList1.Count + 1);
                rl.Items.Add(lvi1);

                //添加【更多】图标
                ImageList il = new ImageList();
                il.ImageSize = new System.Drawing.Size(40, 55);
                images[0] = MelvoBex.Properties.Resources.cloudResBack;
                images[resultList1.Count + 1] = MelvoBex.Properties.Resources.ico_6;
                if (images != null)
                {
                    il.Images.AddRange(images);
                }
                rl.LargeImageList = il;

                asyncCacheTaskList.Clear();
                for (int i = 0; i < resultList1.Count; i++)
                {
                    selectedPack.Add(new PackItem("", resultList1[i]["extra"].ToString(), "", ""));

                    AsyncCacheTask ac = new AsyncCacheTask();
                    // Cache task Tag: [0] the size tag, [1] resmd5, [2] the item's list index (i +
                    // 1, after the back item), [3] the record count, [4] extra. The callbacks read
                    // [1], [2] and [4].
                    ac.Tag = new object[5] { "f_small", resultList1[i]["resmd5"].ToString(), i + 1, resultList1.Count, resultList1[i]["extra"].ToString() };
                    ac.eventSuccess += new TaskEventHandler(ac_eventSuccess);
                    ac.eventError += new TaskEventHandler(ac_eventError);
                    asyncCacheTaskList.Add(ac);
                    ac.load("", resultList1[i]["resmd5"].ToString(), true);
                }
                // Closes the items list with the more entry, matching the last list item.
                selectedPack.Add(new PackItem("", "【更多素材】", "", ""));

                rl.Refresh();
            }
            else if (target.IndexOf("BGM") != -1 || target.IndexOf("SE") != -1)
            {
                List<Hashtable> resultList1 = new List<Hashtable>();
                for (int i = 0; i < resultList.Count; i++)
                {
                    // Audio records are kept unless extra contains f_ or its escaped form f\\_.
                    if (!resultList[i]["extra"].ToString().Contains("f_") && !resultList[i]["extra"].ToString().Contains("f\\_"))
                    {
                        resultList1.Add(resultList[i]);
                    }
                }

                images = new Image[resultList1.Count + 2];
                rl.Items.Clear();
                selectedPack.Clear();

                ListViewItem lvi = new ListViewItem("返回", 0);
                rl.Items.Add(lvi);
                selectedPack.Add(new PackItem("", resultList1.Count == 0 ? "超时请刷新" : "返回", "", ""));

                for (int i = 1; i < resultList1.Count + 1; i++)
                {
                    ListViewItem item = new ListViewItem("", i);
                    string[] test = resultList1[i - 1]["extra"].ToString().ToString().Split('.');
                    string ps = TempVar.Cache.getSavePath() + resultList1[i - 1]["resmd5"].ToString() + "." + test[test.Length - 1];
                    item.Tag = new object[5] { TempVar.Cache.getSavePath() + resultList1[i - 1]["resmd5"].ToString(), resultList1[i - 1]["extra"].ToString(), resPath, ps, packName };
                    rl.Items.Add(item);
                    // Audio items show the fixed icon of their kind; their downloads only fill the
                    // cache.
                    if (target.IndexOf("BGM") != -1)
                        images[i] = MelvoBex.Properties.Resources.MusicICO;
                    else
                        images[i] = MelvoBex.Properties.Resources.SeICO;
                }
                ListViewItem lvi1 = new ListViewItem("", resultList1.Count + 1);
                rl.Items.Add(lvi1);

                //添加【更多】图标
                ImageList il = new ImageList();
                il.ImageSize = new System.Drawing.Size(40, 55);
                images[0] = MelvoBex.Properties.Resources.cloudResBack;
                images[resultList1.Count + 1] = MelvoBex.Properties.Resources.ico_6;
                if (images != null)
                {
                    il.Images.AddRange(images);
                }
                rl.LargeImageList = il;

                asyncCacheTaskList.Clear();
                for (int i = 0; i < resultList1.Count; i++)
                {
                    selectedPack.Add(new PackItem("", resultList1[i]["extra"].ToString(), "", ""));

                    AsyncCacheTask ac = new AsyncCacheTask();
                    ac.Tag = new object[5] { "f_small", resultList1[i]["resmd5"].ToString(), i + 1, resultList1.Count, resultList1[i]["extra"].ToString() };
                    ac.eventSuccess += new TaskEventHandler(ac_eventSuccess);
                    ac.eventError += new TaskEventHandler(ac_eventError);
                    asyncCacheTaskList.Add(ac);
                    ac.load("", resultList1[i]["resmd5"].ToString(), true);
                }
                selectedPack.Add(new PackItem("", "【更多素材】", "", ""));

                rl.Refresh();
            }
        }

        /// <summary>
        /// Downloads started by showRes. Double stops them and detaches their handlers when the
        /// user leaves a pack.
        /// </summary>
        List<AsyncCacheTask> asyncCacheTaskList = new List<AsyncCacheTask>();

        /// <summary>
        /// Stores the downloaded bytes in the cache under resmd5 before anything else.
        /// </summary>
        private void ac_eventSuccess(TaskEvent t)
        {
            object[] tagList = (object[])t.Task.Tag;

            TempVar.Cache.Add_Image(tagList[1].ToString(), ((TaskEventFetchurlRaw)t).content);

            if (resPath.Contains("BGM") || resPath.Contains("SE"))
            {
                // Audio also gets a copy named with the extension from extra, the path Double
                // plays from: resmd5 plus .mp3 for extra song.mp3. An existing copy is kept, and
                // copy errors are ignored.
                string[] testerArray = tagList[4].ToString().Split('.');
                string tester = "." + testerArray[testerArray.Length - 1];
                string tempX = TempVar.Cache.getSavePath();
                if (!File.Exists(tempX + tagList[1].ToString() + tester))
                {
                    try
                    {
                        File.Copy(tempX + tagList[1].ToString(), tempX + tagList[1].ToString() + tester, false);
                    }
                    catch
                    {
                    }
                }
            }
            else
            {
                Image img;

                // Index from the Tag. If it falls outside the current images array, e.g. after the
                // list was rebuilt smaller, the method only refreshes.
                int index = (int)tagList[2];

                if (index < 0 || index >= images.Length)
                {
                    rl.Refresh();
                    return;
                }

                if (resPath.Contains("Background"))
                {
                    // At screen width 800, background thumbnails shrink to 64×48. The fields keep
                    // this size for every later thumbnail, since nothing in this class sets them
                    // back.
                    if (TempVar.Pdata.Screen_hash.Width == 800)
                    {
                        imagesWidth = 64;
                        imagesHeight = 48;
                    }

                    img = ImageClass.ZoomBitmapEX(ImageClass.BytesToBitmap(((TaskEventFetchurlRaw)t).content), imagesWidth, imagesHeight);
                    Bitmap showBitmap = new Bitmap(img.Width, img.Height);
                    Graphics g = Graphics.FromImage(showBitmap);
                    GraphicsPath gPath = ImageTopPath(new Rectangle(0, 0, img.Width - 1, img.Height - 1), 5);
                    img = ImageClass.ClipBitmap(img, gPath);
                    g.DrawImage(img, 0, 0, img.Width, img.Height);
                    g.DrawPath(new Pen(Color.Gray), gPath);
                    images[index] = showBitmap;
                    g.Dispose();
                }
                else
                {
                    // Other pictures are fitted to imagesWidth×imagesHeight without the outline.
                    img = ImageClass.ZoomBitmapEX(ImageClass.BytesToBitmap(((TaskEventFetchurlRaw)t).content), imagesWidth, imagesHeight);
                    images[index] = img;
                }
            }

            rl.Refresh();


        }

        /// <summary>
        /// Puts the load-failure picture into the item's slot. The catch swallows an out-of-range
        /// index left by a rebuilt list. No refresh follows.
        /// </summary>
        private void ac_eventError(TaskEvent t)
        {
            try
            {
                object[] tagList = (object[])t.Task.Tag;
                images[(int)tagList[2]] = MelvoBex.Properties.Resources.加载失败;
            }
            catch
            {

            }
        }

        /// <summary>
        /// Thumbnail target size, 75×56 until ac_eventSuccess changes it for 800-wide backgrounds.
        /// </summary>
        private int imagesWidth = 75;

        private int imagesHeight = 56;

        /// <summary>
        /// 绘制图片容器
        /// </summary>
        /// <param name="rl"></param>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void DrawPic(ResourcesList_Cloud rl, object sender, DrawListViewItemEventArgs e)
        {
            // The focused item is drawn as selected, and the Hot state gets the lighter hover
            // fill. path is Tag[3], which DrawItem compares with soundPath to choose the playing
            // icon.
            Rectangle rect = e.Bounds;
            bool isSelect = e.ItemIndex == rl.Items.IndexOf(rl.FocusedItem);
            bool isMoveing = e.State == ListViewItemStates.Hot;
            string path = e.Item.Tag == null ? "" : ((object[])e.Item.Tag)[3].ToString();
            DrawItem(rect, e.Graphics, isSelect, isMoveing, e.ItemIndex, path, (e.ItemIndex == rl.Items.Count - 1 ? true : false));
        }

        /// <summary>
        /// 绘制图片容器
        /// </summary>
        /// <param name="rect"></param>
        /// <param name="g"></param>
        /// <param name="select"></param>
        /// <param name="IsMoveing"></param>
        /// <param name="index"></param>
        public void DrawItem(Rectangle rect, Graphics g, bool select, bool IsMoveing, int index, string path, bool isLast = false)
        {
            // The frame is inset 1 px on each side and is 4 px shorter in total.
            Rectangle br = new Rectangle(rect.X + 1, rect.Y + 1, rect.Width - 2, rect.Height - 4);
            if (select)
            {
                g.FillRectangle(new SolidBrush(Color.FromArgb(192, 220, 252)), br);
                g.DrawRectangle(new Pen(new SolidBrush(Color.FromArgb(127, 162, 206)), 1), br);
            }
            else if (IsMoveing)
            {
                g.FillRectangle(new SolidBrush(Color.FromArgb(100, 192, 220, 252)), br);
                g.DrawRectangle(new Pen(new SolidBrush(Color.FromArgb(100, 127, 162, 206)), 1), br);
            }

            // Audio items inside a pack are bottom-aligned 40 px below the frame top. The playing
            // one shows imagePlaying at the size of its own icon.
            if ((resPath.Contains("Audio\\SE") || resPath.Contains("Audio\\BGM")) && index != 0 && isInPack)
            {
                if (soundPath == path && soundPath != "")
                    g.DrawImage(imagePlaying, br.X + (br.Width - images[index].Width) / 2, br.Y + 40 - images[index].Height, images[index].Width, images[index].Height);
                else
                    g.DrawImage(images[index], br.X + (br.Width - images[index].Width) / 2, br.Y + 40 - images[index].Height, images[index].Width, images[index].Height);
            }
            else
            {
                // Half figures inside a pack are bottom-aligned at 54 px, so figures of different
                // heights share a baseline. Everything else is centred vertically, 3 px up.
                int imageLocationY = resPath.Contains("Graphics\\Half") && !isLast && isInPack ? br.Y + 54 - images[index].Height : br.Y + (br.Height - images[index].Height) / 2 - 3;

                g.DrawImage(images[index], br.X + (br.Width - images[index].Width) / 2, imageLocationY, images[index].Width, images[index].Height);
            }
            Font f = new Font("宋体", 9);
            string s = "";
            // The label comes from the items list inside a pack, or from the pack list outside
            // one, at the same index. The last item is labelled more.
            if (!isLast)
            {
                if (resPath.Contains("Graphics\\Half"))
                {
                    s = isInPack ? halfItems[index].Name : halfPack[index].Name;
                }
                if (resPath.Contains("Graphics\\Background"))
                {
                    s = isInPack ? backgroundItems[index].Name : backgroundPack[index].Name;
                }
                if (resPath.Contains("Audio\\SE"))
                {
                    s = isInPack ? seItems[index].Name : sePack[index].Name;
                }
                if (resPath.Contains("Audio\\BGM"))
                {
                    s = isInPack ? bgmItems[index].Name : bgmPack[index].Name;
                }
            }
            else
            {
                s = "【更多素材】";
            }
            // A name loses its extension by taking the second-to-last dot part, then keeps only
            // the part after the last underscore: bg_night.png becomes bg_night and then night.
            // The result is then limited to 6 by SetStringLength.
            if (s.Contains("."))
            {
                var ss = s.Split('.');
                if (ss != null) s = ss[ss.Length - 2];
            }
            if (s.Contains("_"))
            {
                var ss = s.Split('_');
                if (ss != null) s = ss[ss.Length - 1];
            }
            s = FileClass.SetStringLength(s, 6);
            Size sz = ImageClass.getTextSize(g, s, f);
            // The text is centred horizontally, 57 px below the frame top.
            g.DrawString(s, f, new SolidBrush(Color.Black), br.X + (br.Width - sz.Width) / 2, br.Y + 57);
        }


        /// <summary>
        /// 绘制音频容器
        /// </summary>
        /// <param name="rl"></param>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void DrawMusic(ResourcesList_Cloud rl, object sender, DrawListViewItemEventArgs e)
        {
            Rectangle rect = e.Bounds;
            bool isSelect = e.ItemIndex == rl.Items.IndexOf(rl.FocusedItem);
            bool isMoveing = e.State == ListViewItemStates.Hot;
            DrawItemMusic(rect, e.Graphics, isSelect, isMoveing, e.ItemIndex);
        }

        /// <summary>
        /// Draws a local audio row: the icon 5 px from the left, bottom-aligned at 32 px, with the
        /// text 35 px in. It reads images and vsList by index, so both need an entry for every
        /// item. Button folders show the size text instead of the file name.
        /// </summary>
        public void DrawItemMusic(Rectangle rect, Graphics g, bool select, bool IsMoveing, int index)
        {
            Rectangle br = new Rectangle(rect.X + 1, rect.Y + 1, rect.Width - 2, rect.Height - 4);
            if (select)
            {
                g.FillRectangle(new SolidBrush(Color.FromArgb(192, 220, 252)), br);
                g.DrawRectangle(new Pen(new SolidBrush(Color.FromArgb(127, 162, 206)), 1), br);
            }
            else if (IsMoveing)
            {
                g.FillRectangle(new SolidBrush(Color.FromArgb(100, 192, 220, 252)), br);
                g.DrawRectangle(new Pen(new SolidBrush(Color.FromArgb(100, 127, 162, 206)), 1), br);
            }

            g.DrawImage(images[index], br.X + 5, br.Y + 32 - images[index].Height, images[index].Width, images[index].Height);

            Font f = new Font("宋体", 9);

            String s = "";

            if (resPath.IndexOf("Button") != -1)
            {
                s = vsList[index].size;
            }
            else
            {
                s = FileClass.SetStringLength(FileClass.getFileNameEx(vsList[index].path), 13);
            }

            String s1 = "";
            s1 = vsList[index].size;


            Size sz = ImageClass.getTextSize(g, s, f);

            g.DrawString(s, f, new SolidBrush(Color.Black), br.X + 35, br.Y + 12);
        }

        /// <summary>
        /// 绘制tips的背景、边框、内容
        /// </summary>
        /// <param name="g"></param>
        /// <param name="e"></param>
        public void TipsDrawAll(Graphics g, DrawToolTipEventArgs e)
        {
            // Draws the standard background, border and text only while the tip control's Tag is
            // null; otherwise nothing is drawn.
            if (rl.ItemText.Tag != null)
            {

            }
            else
            {
                e.DrawBackground();
                e.DrawBorder();
                e.DrawText();
            }
        }

        /// <summary>
        /// 搜索资源包
        /// </summary>
        /// <param name="keyWords"></param>
        public void search(string keyWords = "")
        {

        }

        /// <summary>
        /// Previews the hovered picture inside a pack. It loads Tag[0] from the cache, fits it into
        /// 450×450 and shows it at the mouse height; audio items and the back item hide the
        /// preview.
        /// </summary>
        public void MouseMove(ResourcesList_Cloud rl, object sender, MouseEventArgs e)
        {
            ListViewItem item = this.rl.GetItemAt(e.X, e.Y);
            string path = "";
            string file = "";
            if (item == null) return;
            if (item.Tag is object[])
            {
                path = ((object[])item.Tag)[1].ToString();
                // The server file name is used only inside a pack and only when it has at least 3
                // characters.
                file = isInPack && path.Length >= 3 ? FileClass.getFileNameEx(path) : "";
            }
            string cacheFilePath = isInPack && item.Tag != null ? ((object[])item.Tag)[0].ToString() : null;
            // Outside a pack and on untagged items nothing changes, and hovering the same item
            // twice is skipped.
            if (tempPath == cacheFilePath || cacheFilePath == null) return;
            tempPath = cacheFilePath;
            if (item.Index != 0 && (!resPath.Contains("BGM") && !resPath.Contains("SE")))
            {
                TempVar.Browsepic.Visible = true;
                TempVar.Browsepic.SetImage(ImageClass.ZoomBitmapEX(ImageClass.loadImage(cacheFilePath), 450, 450), e.Y, file);
            }
            else
            {
                TempVar.Browsepic.Visible = false;
                TempVar.Browsepic.SetImage(null, 85, "");
            }
        }

        public void MouseLeave()
        {
            // Hides the preview and forgets the last item, so the next hover reloads it.
            TempVar.Browsepic.Visible = false;
            tempPath = "";
        }


        public void DragEnter(DragEventArgs e)
        {
            // Only file drags are accepted.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.All;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        public void DragDrop(DragEventArgs e)
        {
            string[] strArr = (string[])e.Data.GetData(DataFormats.FileDrop, false);
            for (int i = 0; i < strArr.Length; i++)
            {
                // Dropped files go into the project folder currently shown, under their own file
                // names (Mono gives the dropped paths with '/').
                string newPath = TempVar.ProjectPath + "\\" + resPath + "\\" + FileClass.getFileName(strArr[i].Replace('/', '\\'));
                // getCopyName keeps existing files: copying onto a taken name appends the copy
                // suffix until the name is free, so a.png becomes a.png followed by the suffix
                // once, then twice.
                FileClass.CopyFile(strArr[i], getCopyName(newPath), 1024);
            }
            // The list is rebuilt after copying. For a Button folder, a system dialog is also
            // shown.
            UpdateList();
            if (resPath.IndexOf("Button") != -1)
            {
                Dialog._2.SystemWin sw = new Dialog._2.SystemWin(3);
                sw.ShowDialog();
                sw.button1.dataList.SelectedIndex = sw.button1.dataList.Items.Count - 1;
            }
        }

        /// <summary>
        /// The kind of a cloud item dragged from a pack, from its folder (Tag[2]): "Background" or
        /// "Half" for pictures; "" when no pack item is dragged.
        /// </summary>
        public static string getDragType(IDataObject data)
        {
            // Graphics\\Half gives Half. An audio folder such as Audio\\BGM is returned unchanged.
            object[] tag = data.GetData(typeof(object[])) as object[];
            return tag == null ? "" : tag[2].ToString().Replace("Graphics\\", "");
        }

        /// <summary>
        /// Copies a dragged cloud picture (Tag[0], the cached file) into its project folder
        /// (Tag[2]) under its own name (Tag[1]) unless the project already holds it; gives the project file.
        /// </summary>
        public static string copyDragged(IDataObject data)
        {
            // Folder Graphics\\Background and name bg.png give the project folder's
            // Graphics\\Background\\bg.png. An existing file is returned as it is and not
            // overwritten.
            object[] tag = (object[])data.GetData(typeof(object[]));
            string path = TempVar.ProjectPath + "\\" + tag[2] + "\\" + FileClass.getFileName(tag[1].ToString());
            if (!File.Exists(path)) FileClass.CopyFile(tag[0].ToString(), path, 1024);
            return path;
        }

        /// <summary>
        /// The recursion ends at the first name not present on disk.
        /// </summary>
        private string getCopyName(String fileName)
        {
            if (File.Exists(fileName))
            {
                fileName = fileName + "-副本";
                return getCopyName(fileName);
            }
            else return fileName;
        }

        /// <summary>
        /// One local file entry: its path, its size or duration text and the picture drawn for it.
        /// </summary>
        public class ViewItemS
        {
            public string path;
            public string size;
            public Image image;
            public int index;

            public ViewItemS(string p, string s, Image i, int ind = -1)
            {
                path = p;
                size = s;
                image = i;
                index = ind;
            }
        }

        /// <summary>
        /// Used for server packs (id, name and two URLs) and, once a pack is open, for display
        /// entries with only Name set.
        /// </summary>
        public class PackItem
        {
            public String Id;//素材包ID
            public String Name;//素材包名
            public String BaseUrlBig;//大图
            public String BaseUrlLittle;//小图

            public PackItem(String id, String name, String baseurlBig, String baseurlLittle)
            {
                Id = id;
                Name = name;
                BaseUrlBig = baseurlBig;
                BaseUrlLittle = baseurlLittle;
            }
        }
        /// <summary>
        /// Signature updateRlist uses to marshal itself onto the UI thread.
        /// </summary>
        private delegate void FlushRL();
    }

}
