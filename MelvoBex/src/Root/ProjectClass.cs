using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Windows.Forms;
using DataStructure;
using MelvoBex.Control_F;
using MelvoBex.Dialog._1;
using MelvoBex.Dialog._8;

namespace MelvoBex.Root
{
    /// <summary>
    /// The open project: new, open, save, close, the window title and the unsaved flag, and the
    /// checks and sizes that testing and publishing ask for.
    /// A project is a folder holding avgEditor.pelrazoO (the file the editor opens),
    /// Data\Story.data (the ProjectMain, serialized), Data\Game.bin and Data\Story.bin (the game's
    /// data, ProjectMain.writeData / StoryTree.writeIdData), Graphics\* and Audio\*.
    /// </summary>
    public static class ProjectClass
    {
        public const string ToolVersion = "3.0.0.0";
        public const string ProjectFile = "avgEditor.pelrazoO";
        /// <summary>
        /// The map a test starts at, -1 for the whole game (Menu_F.testGame).
        /// </summary>
        public static int TestMapID = -1;
        /// <summary>
        /// Set before a save that must also write the game's data for a test or a package.
        /// </summary>
        public static bool IsNeedMakeData = false;
        /// <summary>
        /// Port the material browser (mtrl.exe) sends its datagrams to (CommunicateRun); Material.Proxy's LocalPort.
        /// </summary>
        public static int CommunicatePort = 10088;
        private static bool unSave = false;
        private static Size maxBitmapSize = new Size(0, 0);

        #region 工程
        /// <summary>
        /// The project to open at this start, "" if none: the copy a save-as made (SaveOtherPro
        /// writes it as nextOpenPorject), once.
        /// </summary>
        public static string getBeforeProjectPath()
        {
            RegistryUser reg = new RegistryUser();
            object path = reg.readREG("nextOpenPorject");
            if (path == null || path.ToString() == "") return "";
            reg.writeREG("nextOpenPorject", "");
            return File.Exists(path.ToString()) ? path.ToString() : "";
        }

        /// <summary>
        /// Creates the project: its folders (and the stock assets when rtp), a ProjectMain of the
        /// chosen screen size, the UI template when one is given, then saves it and leaves it in
        /// TempVar.Pdata.
        /// </summary>
        public static bool bulidProject(string path, string name, int screenIndex, bool rtp, string uiFile)
        {
            try
            {
                path = path.TrimEnd('\\', '/');
                FileClass.BulidDir(path + "\\Data");
                foreach (string dir in new[] { "Background", "Half", "Face", "Mood", "Other", "Button", "UI", "System", "Transitions", "Oafs" })
                    FileClass.BulidDir(path + "\\Graphics\\" + dir);
                foreach (string dir in new[] { "BGM", "BGS", "SE", "Voice" })
                    FileClass.BulidDir(path + "\\Audio\\" + dir);
                new ProgressBarWin(path, screenIndex, rtp) { Owner = TempVar.MainForm }.ShowDialog();

                ProjectMain p = new ProjectMain();
                p.Screen_hash = GetScreenHash()[screenIndex];
                p.Story_tree.ProjectName = name;
                p.Project_path = path;
                p.ProjectHard.ID = "null_project";
                if (TempVar.uInfo != null) p.ProjectHard.UID = TempVar.uInfo.UID.ToString();
                p.Sign_encode = newProjectWin.signEncode;
                p.coverImage = "默认";
                File.WriteAllText(path + "\\" + ProjectFile, "");
                TempVar.Pdata = p;
                TempVar.ProjectPath = path;
                if (uiFile != null)
                {
                    UIClass ui = new UIClass();
                    ui.getUIData(uiFile);
                    ui.copyData(true);
                    ui.LoadFile(uiFile, path, true);
                }
                return saveProject();
            }
            catch (Exception e)
            {
                MessageBox.Show("新建工程失败：" + e.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                TempVar.Pdata = null;
                return false;
            }
        }

        /// <summary>
        /// Loads the project whose file (or folder) is given into TempVar.Pdata; null when it fails.
        /// </summary>
        public static void openProject(string file)
        {
            string dir = Directory.Exists(file) ? file : file.Substring(0, Math.Max(0, file.LastIndexOfAny(new[] { '\\', '/' })));
            ProjectMain p = loadEntity(dir + "\\Data\\Story.data") as ProjectMain;
            if (p == null)
            {
                TempVar.Pdata = null;
                MessageBox.Show("打开工程失败，没有找到工程数据：\n" + dir, "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            p.Project_path = dir;
            TempVar.ProjectPath = dir;
            TempVar.Pdata = p;
        }

        /// <summary>
        /// Shows the project now in TempVar.Pdata in the main window.
        /// </summary>
        public static void projectInit()
        {
            MainWindow form = TempVar.MainForm;
            TempVar.Opening = true;
            unSave = false;
            CloudWeb.isUpSysFile = false;   // the cloud backup queues this project's data files once too
            form.setProjectActive(true);
            form.storyTree.function.init(TempVar.Pdata.Story_tree);
            form.gameScene1.init();
            form.eventSetPanel.Init();
            form.resourcesPlane.init();
            form.mainToolsBar1.editCustomUI.Visible = form.mainToolsBar1.editFloatButton.Visible =
                TempVar.Pdata.Story_tree.List.Exists(m => m.IsHard);
            Menu_F.setToolEnabled();
            MakeClass.ClearRecord();
            MakeClass.InitInitialMap(TempVar.Pdata.Story_tree.List, EventClass.GetMapID(), TempVar.Pdata.Story_tree.Select_map_index);
            setText(false);
        }

        /// <summary>
        /// Closes the open project (the caller has asked about unsaved changes).
        /// </summary>
        public static void projectClose()
        {
            MainWindow form = TempVar.MainForm;
            TempVar.Opening = false;
            TempVar.Pdata = null;
            TempVar.ProjectPath = null;
            unSave = false;
            MakeClass.ClearRecord();
            form.storyTree.treeView1.Nodes.Clear();
            form.eventPanel.eventListEasy2.Items.Clear();
            form.eventPanel.eventListHard.Items.Clear();
            form.resourcesPlane.list.Items.Clear();
            form.setProjectActive(false);
            Menu_F.setToolEnabled();
            setText(true);
        }

        /// <summary>
        /// Writes Data\Story.data, Data\Game.bin and Data\Story.bin. Before a test of one map
        /// (IsNeedMakeData, TestMapID) the game starts at that map.
        /// </summary>
        public static bool saveProject()
        {
            if (TempVar.Pdata == null) return false;
            try
            {
                string data = TempVar.ProjectPath + "\\Data\\";
                FileClass.BulidDir(data);
                // A new project (null_project) gets its own id once its author is signed in.
                if (TempVar.Pdata.ProjectHard.ID == "null_project" && TempVar.uInfo != null) TempVar.Pdata.ProjectHard.ID = Guid.NewGuid().ToString("N");
                if (!saveEntity(data + "Story.data", TempVar.Pdata, false)) return false;
                ProjectMain game = TempVar.Pdata;
                if (IsNeedMakeData && TestMapID != -1)
                {
                    game = (ProjectMain)DeepCopy(TempVar.Pdata);
                    game.System.StartMapId = TestMapID;
                }
                FileClass.ByteToFile(data + "Game.bin", game.writeData(GetMaxBitmapWidth(), GetMaxBitmapHeight(), game.ProjectHard.ID));
                game.Story_tree.writeIdData(data + "Story.bin");
                // The game data of a test or a publish includes the file list (Map.bin) that publishing uploads.
                if (IsNeedMakeData) MakeMapbin();
                IsNeedMakeData = false;
                unSave = false;
                setText(false);
                return true;
            }
            catch (Exception e)
            {
                LogClass.AddLog(LogClass.操作类型.鼠标单击, "保存工程", "异常：" + e.Message);
                return false;
            }
        }

        /// <summary>
        /// Asks whether to save unsaved changes; false when the user cancels.
        /// </summary>
        public static bool showQuestion()
        {
            if (TempVar.Pdata == null || !unSave) return true;
            DialogResult r = MessageBox.Show("工程【" + TempVar.Pdata.Story_tree.ProjectName + "】尚未保存，是否保存？", "提示",
                MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            if (r == DialogResult.Cancel) return false;
            if (r == DialogResult.Yes) Menu_F.saveProject();
            return true;
        }

        /// <summary>
        /// The window title: the editor's name, and the project's name and folder when one is open.
        /// </summary>
        public static void setText(bool isNull)
        {
            string title = "MelvoBex " + ToolVersion;
            if (!isNull && TempVar.Pdata != null)
                title = (unSave ? "*" : "") + TempVar.Pdata.Story_tree.ProjectName + " - " + TempVar.ProjectPath + " - " + title;
            TempVar.MainForm.Text = title;
        }

        /// <summary>
        /// Marks the project changed.
        /// </summary>
        public static void setUnSaveText()
        {
            unSave = true;
            if (TempVar.Pdata != null) setText(false);
        }

        public static bool isProjectUnSave()
        {
            return unSave;
        }
        #endregion

        #region 序列化
        public static object DeepCopy(object obj)
        {
            if (obj == null) return null;
            using (MemoryStream ms = new MemoryStream())
            {
                BinaryFormatter bf = new BinaryFormatter();
                bf.Serialize(ms, obj);
                ms.Position = 0;
                return bf.Deserialize(ms);
            }
        }

        /// <summary>
        /// The object saved in the file, null when it is missing or unreadable.
        /// </summary>
        public static object loadEntity(string path)
        {
            try
            {
                using (Stream s = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
                    return new BinaryFormatter().Deserialize(s);
            }
            catch
            {
                return null;
            }
        }

        /// <param name="hide">Marks the file hidden.</param>
        public static bool saveEntity(string path, object obj, bool hide)
        {
            try
            {
                using (Stream s = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None))
                    new BinaryFormatter().Serialize(s, obj);
                if (hide) File.SetAttributes(path, File.GetAttributes(path) | FileAttributes.Hidden);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Turns every value of a parsed JSON table into its text.
        /// </summary>
        public static Hashtable HashToString(Hashtable hash)
        {
            Hashtable ht = new Hashtable();
            if (hash == null) return ht;
            foreach (DictionaryEntry d in hash)
                ht[d.Key] = d.Value == null ? null : d.Value.ToString();
            return ht;
        }
        #endregion

        #region 字体、画面
        /// <summary>
        /// The screen sizes a project can have, in the order of the new-project dialog.
        /// </summary>
        public static ScreenHash[] GetScreenHash()
        {
            return new ScreenHash[] {
                new ScreenHash(960, 540, "16:9"), new ScreenHash(1024, 576, "16:9"), new ScreenHash(1280, 720, "16:9"),
                new ScreenHash(1366, 768, "16:9"), new ScreenHash(640, 480, "4:3"), new ScreenHash(800, 600, "4:3"),
                new ScreenHash(1024, 768, "4:3"), new ScreenHash(540, 960, "9:16") };
        }

        public static Font getCorrectFont()
        {
            return getCorrectFont(false);
        }

        /// <summary>
        /// The game's text font, in pixels; editing takes the settings being edited
        /// (SystemWin.systemData). A font not installed falls back to the default one.
        /// </summary>
        public static Font getCorrectFont(bool editing)
        {
            SystemData sys = editing && Dialog._2.SystemWin.systemData != null ? Dialog._2.SystemWin.systemData : TempVar.Pdata.System;
            FontFamily family;
            try
            {
                family = new FontFamily(sys.FontName);
            }
            catch (ArgumentException)
            {
                family = FontFamily.GenericSansSerif;
            }
            return new Font(family, sys.FontSize > 0 ? sys.FontSize : 32, (FontStyle)sys.FontStyle, GraphicsUnit.Pixel);
        }

        /// <summary>
        /// The largest picture the game shows (written into Game.bin).
        /// </summary>
        public static int GetMaxBitmapWidth()
        {
            return Math.Max(maxBitmapSize.Width, TempVar.Pdata == null ? 0 : TempVar.Pdata.Screen_hash.Width);
        }

        public static int GetMaxBitmapHeight()
        {
            return Math.Max(maxBitmapSize.Height, TempVar.Pdata == null ? 0 : TempVar.Pdata.Screen_hash.Height);
        }

        public static void SetMaxBitmapSize(Size size)
        {
            maxBitmapSize = size;
        }

        /// <summary>
        /// A screen's background (folder, name) with its buttons drawn on it.
        /// </summary>
        public static Bitmap getSysBitmap(string pic, AvgButtonIndex[] buttons, string folder)
        {
            ScreenHash sh = TempVar.Pdata.Screen_hash;
            Bitmap bp = new Bitmap(sh.Width, sh.Height);
            using (Graphics g = Graphics.FromImage(bp))
            {
                Image back = ImageClass.SpeedLoadImage(folder, pic);
                if (back != null) g.DrawImage(back, 0, 0, back.Width, back.Height);
                if (buttons != null)
                    foreach (AvgButtonIndex b in buttons)
                    {
                        if (b == null || b.Index < 0 || b.Index >= TempVar.Pdata.System.Buttons.Count) continue;
                        Image img = ImageClass.SpeedLoadImage("Button", TempVar.Pdata.System.Buttons[b.Index].NoneImage.name);
                        if (img != null) g.DrawImage(img, b.X, b.Y, img.Width, img.Height);
                    }
            }
            return bp;
        }

        /// <summary>
        /// Shrinks the CG pictures to the thumbnails the CG gallery shows (Graphics\Other\cg_*.png).
        /// </summary>
        public static void makeCGSmall()
        {
            CGAppreciate cg = TempVar.Pdata.System.CG;
            foreach (CGData d in cg.CGs)
            {
                if (d.CGpath == null || d.CGpath.name == null || d.CGpath.name == "") continue;
                Image img = ImageClass.SpeedLoadImage("Background", d.CGpath.name);
                if (img == null) continue;
                int w = Math.Max(1, img.Width / 4), h = Math.Max(1, img.Height / 4);
                ImageClass.SaveImagePng(ImageClass.ZoomBitmapEX(img, w, h), TempVar.ProjectPath + "\\Graphics\\Other\\cg_" + FileClass.getFileName(d.CGpath.name));
            }
        }

        /// <summary>
        /// The cover (Graphics\System\web.jpg, what publishing uploads): the title screen as the game shows it.
        /// </summary>
        public static void makeTitleJPG()
        {
            Bitmap bp = getSysBitmap(TempVar.Pdata.System.Title.TitlePic.name, TempVar.Pdata.System.Title.ButtonsEx, "Background");
            ImageClass.SaveImageJpg(bp, TempVar.ProjectPath + "\\Graphics\\System\\web.jpg");
        }
        #endregion

        #region 检查
        /// <summary>
        /// A name is refused when it holds a character a folder name can't.
        /// </summary>
        public static bool checkName(string name)
        {
            return !System.Text.RegularExpressions.Regex.IsMatch(name, @"[@$\\/:*?""<>|]");
        }

        public static bool CheckProjectNameLength(string name)
        {
            return FileClass.getRealLength(name) <= 30;
        }

        public static bool isDefaultName()
        {
            return TempVar.Pdata.Story_tree.ProjectName.StartsWith("我的游戏");
        }

        public static bool isDefalutTitle()
        {
            return TempVar.Pdata.coverImage == null || TempVar.Pdata.coverImage == "默认";
        }

        public static bool ExistsMapId(int id)
        {
            return TempVar.Pdata.Story_tree.List.Exists(m => m.Id == id);
        }

        public static bool ExistsUI(int index)
        {
            return index >= 0 && index < TempVar.Pdata.System.CUIList.Count;
        }

        /// <summary>
        /// Whether the picture (under Graphics) or the sound (isAudio: under Audio) is in the project.
        /// </summary>
        public static bool ExistsFile(string file, bool isAudio = false)
        {
            return File.Exists(TempVar.ProjectPath + (isAudio ? "\\Audio\\" : "\\Graphics\\") + file);
        }

        /// <summary>
        /// The row of the map's event i in the list: in a simple-mode map one row holds several
        /// events, so it is the last row read from the events up to i.
        /// </summary>
        public static int getItemIndex(MapInfo map, int i)
        {
            if (map.IsHard) return i;
            return TempVar.MainForm.eventPanel.eventListEasy2.function.toRows(map.List.GetRange(0, i + 1)).Count - 1;
        }

        /// <summary>
        /// Whether a condition (its fields) can be edited in the condition dialog: it has its fields.
        /// </summary>
        public static bool IsCanEdit(string[] conditionPars)
        {
            return conditionPars != null && conditionPars.Length > 0;
        }

        /// <summary>
        /// Video events are for inner accounts; nothing here tells one, so none is.
        /// </summary>
        public static bool CheckInner()
        {
            return false;
        }

        /// <summary>
        /// Project files go to the cloud disk when a project is open, the user is signed in and has
        /// turned the cloud disk on; nothis skips the open-project condition.
        /// </summary>
        public static bool canUpFile(bool nothis)
        {
            return TempVar.uInfo != null && TempVar.UserTR != null && TempVar.UserTR.IsOpenCloudDisk && (nothis || TempVar.Opening);
        }

        /// <summary>
        /// After an import the two variable lists (first and later plays) have the same length.
        /// </summary>
        public static void VarCompatibility()
        {
            GameVar a = TempVar.Pdata.GameVar, b = TempVar.Pdata.GameVarEx;
            while (a.Data.Count < b.Data.Count) a.Data.Add(new GameVar.var(0, ""));
            while (b.Data.Count < a.Data.Count) b.Data.Add(new GameVar.var(0, ""));
        }

        public static void ShowTaskMsg()
        {
            MessageBox.Show("任务变量：在数值操作中设置任务编号和状态，游戏中可在任务界面查看。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        #endregion

        #region 统计、打包
        /// <summary>
        /// The words of all text events.
        /// </summary>
        public static int wordCount()
        {
            int count = 0;
            foreach (MapInfo map in TempVar.Pdata.Story_tree.List)
                foreach (EventCommand ec in map.List)
                    if (ec.Code == EventCommand.EventID.xs显示文章 && ec.Parameter != null)
                        foreach (string s in ec.Parameter)
                            if (s != null) count += s.Length;
            return count;
        }

        /// <summary>
        /// The project's size in KB.
        /// </summary>
        public static long ProjectSize()
        {
            long size = 0;
            foreach (string f in FileClass.getFileList(TempVar.ProjectPath, true))
                size += new FileInfo(f).Length;
            return size / 1024;
        }

        /// <summary>
        /// The package's pictures and sounds with their sizes, largest first.
        /// </summary>
        public static List<PackWarrayFileList.DataItem> ProjectFileSize(int target)
        {
            List<string> files = FileClass.getFileList(TempVar.ProjectPath + "\\Graphics", true);
            files.AddRange(FileClass.getFileList(TempVar.ProjectPath + "\\Audio", true));
            files.Sort((a, b) => new FileInfo(b).Length.CompareTo(new FileInfo(a).Length));
            return files.ConvertAll(f => new PackWarrayFileList.DataItem(f.Substring(TempVar.ProjectPath.Length + 1), FileClass.FileSizeEX((ulong)new FileInfo(f).Length)));
        }

        /// <summary>
        /// The flowers a player may give: one per thousand words, at least one.
        /// </summary>
        public static int GetUseFlowerMax()
        {
            return Math.Max(1, wordCount() / 1000);
        }

        /// <summary>
        /// Data\Map.bin, the list of the game's files: count, then each file's name (relative, lower
        /// case, '/'), size and md5.
        /// </summary>
        public static bool MakeMapbin()
        {
            try
            {
                List<string> files = new List<string>();
                files.Add(TempVar.ProjectPath + "\\Data\\Game.bin");
                foreach (string dir in new[] { "Graphics", "Audio", "Font" })
                    files.AddRange(FileClass.getFileList(TempVar.ProjectPath + "\\" + dir, true));
                List<byte> data = new List<byte>();
                WriteData.writeInt(data, files.Count, -1);
                foreach (string f in files)
                {
                    string name = f.Substring(TempVar.ProjectPath.Length + 1).Replace('\\', '/').ToLower();
                    WriteData.writeString(data, name, -1);
                    WriteData.writeInt(data, (int)new FileInfo(f).Length, -1);
                    WriteData.writeString(data, FileClass.GetMD5HashFromFile(f), -1);
                }
                return FileClass.ByteToFile(TempVar.ProjectPath + "\\Data\\Map.bin", WriteData.listToByte(data));
            }
            catch
            {
                return false;
            }
        }

        public static string getPackErrorMsg(int code)
        {
            switch (code)
            {
                case 181: return "工具版本过低，请升级后再打包";
                case 182: return "作品正在审核中，暂时不能打包";
                case 27: return "打包已经开始，不能取消";
                default: return "";
            }
        }

        /// <summary>
        /// Asks the server to package the game for target: 1 queued, 181/182 refused, 0 failed
        /// (msg holds the server's text).
        /// </summary>
        public static int MakerPakeStart(int target, ref string msg, int type)
        {
            Hashtable ht = HashToString(WebClass.jsonToHash(WebClass.requestURL(WebClass.getBaseUrl() + "o_pkg_start.php?sessionid=" + TempVar.uInfo.SessionId
                + "&pguid=" + TempVar.Pdata.ProjectHard.ID + "&target=" + target + "&type=" + type + "&ver=" + TempVar.Pdata.gameVersion)));
            msg = (string)ht["msg"] ?? "";
            if ((string)ht["ret"] == "1") return 1;
            int code = ht["code"] == null ? 0 : Convert.ToInt32(ht["code"]);
            return code == 181 || code == 182 ? code : 0;
        }

        public static bool MakerPakeStop(int target, ref int code)
        {
            Hashtable ht = HashToString(WebClass.jsonToHash(WebClass.requestURL(WebClass.getBaseUrl() + "o_pkg_stop.php?sessionid=" + TempVar.uInfo.SessionId
                + "&pguid=" + TempVar.Pdata.ProjectHard.ID + "&target=" + target)));
            if ((string)ht["ret"] == "1") return true;
            code = ht["code"] == null ? 0 : Convert.ToInt32(ht["code"]);
            return false;
        }
        #endregion

        #region 外部程序
        /// <summary>
        /// Starts a program of the project's folder (the game runtime).
        /// </summary>
        public static void OpenGame_EXE(string dir, string exe, string args)
        {
            try
            {
                if (!File.Exists(dir + "\\" + exe)) FileClass.CopyFile(Application.StartupPath + "\\" + exe, dir + "\\" + exe);
                Process p = new Process();
                p.StartInfo.FileName = dir + "\\" + exe;
                p.StartInfo.WorkingDirectory = dir;
                p.StartInfo.Arguments = args;
                p.Start();
            }
            catch (Exception e)
            {
                MessageBox.Show("启动" + exe + "失败：" + e.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Receives what the material browser (mtrl.exe) sends: an int type, an int length, then
        /// the UTF-8 path of a file it put into the project; the resource list is refreshed.
        /// </summary>
        public static void CommunicateRun()
        {
            using (UdpClient udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, CommunicatePort)))
            {
                IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                while (true)
                {
                    byte[] b = udp.Receive(ref from);
                    if (b.Length < 8) continue;
                    int len = BitConverter.ToInt32(b, 4);
                    string path = Encoding.UTF8.GetString(b, 8, Math.Min(len, b.Length - 8));
                    LogClass.AddLog(LogClass.操作类型.鼠标单击, "素材库", "下载：" + path);
                    TempVar.MainForm.BeginInvoke(new MethodInvoker(() =>
                    {
                        if (TempVar.Pdata != null) TempVar.MainForm.resourcesPlane.list.rf.UpdateList();
                    }));
                }
            }
        }
        #endregion
    }
}
