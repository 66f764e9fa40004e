/*
 * Drives a game-publishing dialog: it puts two platform panels into the dialog and switches
 * between them as the list selection changes, and it owner-draws the list entries. Before packing,
 * it saves the story data, makes sure the title image and font folder exist, checks for required
 * files, and queues them as upload tasks on the shared TempVar.Files object. GameUserFiles walks
 * the system settings, custom UI events and every story command to collect the project files the
 * game references. Each file found on disk becomes a FileActive entry, and each missing one is
 * recorded in the static missedProjFiles. load must run before selectChange or stopQueryAll,
 * because it creates the pc and web panels.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

using MelvoBex.Dialog._1;
using MelvoBex.Dialog._8;
using MelvoBex.Root;
using DataStructure;
using MelvoBex.Dialog._6;

namespace MelvoBex.Dialog_F._8
{
    public class MakePake_F
    {
        #region 初始化


        //引用
        MakePack main;
        /// <summary>
        /// Panel created in load with argument 1; selectChange shows it for list entry 1.
        /// </summary>
        public MakePack_Platform pc;
        /// <summary>
        /// Panel created in load with argument 2; selectChange shows it for list entry 2.
        /// </summary>
        public MakePack_Platform web;



        /// <summary>
        /// Only stores the owning dialog; the panels do not exist until load is called.
        /// </summary>
        public MakePake_F(MakePack m)
        {
            main = m;
        }

        public void load()
        {
            // A null session id shows a notice and closes the dialog.
            if (TempVar.uInfo.SessionId == null)
            {
                MessageBox.Show("网络中断，请重新登录。", "提示", MessageBoxButtons.OK);
                main.Close();
            }
            pc = new MakePack_Platform(1);
            web = new MakePack_Platform(2);

            // Both panels share panel2; selectChange and closeAll control which one is visible.
            main.panel2.Controls.Add(pc);
            main.panel2.Controls.Add(web);

            // Starts on list entry 2, which selectChange maps to the web panel.
            main.listBox1.SelectedIndex = 2;
        }
        #endregion

        /// <summary>
        /// 游戏初始化打包时的检查工程
        /// </summary>
        /// <returns></returns>
        public bool IsToPackGameInit()
        {
            // When a project is open, the current Pdata is written to Data\Story.data before the
            // required-file checks, so the result is false only when SystUserFiles reports missing
            // files.
            if (TempVar.Opening) 
                ProjectClass.saveEntity(TempVar.ProjectPath + "\\Data\\Story.data", TempVar.Pdata, true);

            if (!SystUserFiles())
                return false;

            return true;
        }
        /// <summary>
        /// Returns true only when the scan finishes without an exception and no upload task is
        /// pending; while uploads remain, any failed tasks are restarted and false is returned so
        /// the caller can check again later.
        /// </summary>
        public bool IsToPackGame()
        {
            //扫描要上传的文件，若云上有错误列表，重新传
            try
            {
                TempVar.Files.ScanGameUsedFiles(true);
            }
            catch 
            {
                return false;
            }
            if (TempVar.Files.IsHaveUploadTask)
            {

                if (TempVar.Files.UpErrorList.Count > 0)
                {
                    TempVar.Files.ReStartAllErrorTask();
                }
                return false;
            }

            


            return true;
        }
        /// <summary>
        /// 添加游戏程序使用的必需文件传输列表
        /// </summary>
        public bool SystUserFiles()
        {

            // Generation steps come first, so the existence checks below see any title image or
            // font files they produce.
            checkTitleJPG();
            // The bitmap font is built only when the whole Font folder is absent; an existing but
            // empty folder is left as it is.
            if (!Directory.Exists(TempVar.ProjectPath + "\\Font"))
            {
                FileClass.BulidDir(TempVar.ProjectPath + "\\Font");
                ImageClass.MakerBitmapFont();
            }


            //判断是否有缺少的文件
            List<string> MissFiles = new List<string>();
            // web.jpg can still be missing here only if checkTitleJPG did not produce it.
            if (!File.Exists(TempVar.ProjectPath + "\\Graphics\\System\\web.jpg"))
            {
                MissFiles.Add("Graphics\\System\\web.jpg");
            }
            if (!File.Exists(TempVar.ProjectPath + "\\Data\\Game.bin"))
            {
                MissFiles.Add("\\Data\\Game.bin");
            }
            if (!File.Exists(TempVar.ProjectPath + "\\Font\\font.list"))
            {
                MissFiles.Add("\\Font\\font.list");
            }
            // When anything is missing, a dialog lists the names and nothing is queued. For
            // example, missing Game.bin and font.list gives the text
            // "\n\Data\Game.bin\n\Font\font.list".
            if (MissFiles.Count > 0)
            {
                StringBuilder txt = new StringBuilder();
                foreach (string item in MissFiles)
                {
                    txt.Append("\n");
                    txt.Append(item);
                }
                MessageBoxEx_Big mbe = new MessageBoxEx_Big("提示", "缺少必要文件"
                    , "QAQ 那、那个，柳丁没有在您的工程文件夹中找到下面的文件哦……"
                    , txt.ToString(), 2, 0, false, "", "取消", "确定");
                mbe.ShowDialog();
                return false;
            }


            // Each local file is paired with a remote object name under mbin/, bin/ or font/.
            TempVar.Files.AddUploadTask(TempVar.ProjectPath + "\\Data\\Map.bin"
                , "mbin/Map.bin", false, false);
            TempVar.Files.AddUploadTask(TempVar.ProjectPath + "\\Data\\Game.bin"
                , "bin/Game.bin", false, false);
            TempVar.Files.AddUploadTask(TempVar.ProjectPath + "\\Font\\font.list"
                , "font/font.list", false, false);
            // Every file in the Font folder, font.list included, is also queued a second time
            // under other/ plus the name returned by FileClass.getFileName.
            string[] pathxxx = Directory.GetFiles(TempVar.ProjectPath + "\\Font");
            foreach (string p in pathxxx)
            {
                TempVar.Files.AddUploadTask(p
                    , "other/" + FileClass.getFileName(p), false, false);
            }
            return true;
        }

        /// <summary>
        /// Generates the title image only when Graphics\System\web.jpg does not already exist.
        /// </summary>
        public void checkTitleJPG()
        {
            if(File.Exists(TempVar.ProjectPath + "\\Graphics\\System\\web.jpg"))
                return;

            //以防万一生成标题图片
            ProjectClass.makeTitleJPG();
        }

        #region 扫描文件池

        /// <summary>
        /// Relative names of referenced files that were not found on disk. The list is static, so
        /// it is shared by all instances, and it is rebuilt at the start of each GameUserFiles
        /// call.
        /// </summary>
        public static List<string> missedProjFiles;
        /// <summary>
        /// Returns the entries with duplicates removed by absolute path, and no nulls. An empty
        /// list comes back when Pdata or its System is null; missedProjFiles is still reset in that
        /// case.
        /// </summary>
        public static List<FileActive> GameUserFiles()
        {
            missedProjFiles = new List<string>();

            //添加标题音效
            List<FileActive> ret = new List<FileActive>();
            if (TempVar.Pdata == null || TempVar.Pdata.System == null) return ret;
            // This overload builds the path from a folder prefix plus FileName.name and takes
            // IsWeb from the FileName type.
            addFA(@"Audio\SE\", TempVar.Pdata.System.EnterSE.Name, ret);
            addFA(@"Audio\SE\", TempVar.Pdata.System.CancelSE.Name, ret);
            addFA(@"Audio\SE\", TempVar.Pdata.System.MoveSE.Name, ret);
            addFA(@"Audio\SE\", TempVar.Pdata.System.WarningSE.Name, ret);

            if (TempVar.Pdata.System.Title.IsLogo)
            {
                addFA(@"Graphics\UI\"
                    , TempVar.Pdata.System.Title.LogoPic, ret);
            }

            addFA(@"Graphics\Background\"
                , TempVar.Pdata.System.Title.TitlePic, ret);
            addFA(@"Audio\BGM\"
                , TempVar.Pdata.System.Title.TitleBGM.Name, ret);

            //CG 需要资源  背景图 背景音乐
            addFA(@"Graphics\UI\"
                , TempVar.Pdata.System.GameMenu.BackPic, ret);


            addFA(@"Graphics\UI\"
                , TempVar.Pdata.System.CG.BackPic, ret);
            addFA(@"Graphics\System\"
                , TempVar.Pdata.System.CG.Nopic, ret);



            // Each CG adds its picture and also a "_S" variant in Graphics\System built from
            // getFileNameEx plus "_S." plus getEndFile. If those return cg1 and png, the second
            // file is cg1_S.png.
            foreach (CGData item in TempVar.Pdata.System.CG.CGs)
            {
                addFA(@"Graphics\Background\"
                    , item.CGpath, ret);

                // No variant is built for an empty name, or when getEndFile returns the whole name
                // unchanged.
                if (item.CGpath.name == "" 
                    || FileClass.getEndFile(item.CGpath.name) == item.CGpath.name)
                {
                    continue;
                }

                addFA(@"Graphics\System\"
                    , new FileName(FileName.typeF.sys,
                    FileClass.getFileNameEx(item.CGpath.name) + "_S."
                    + FileClass.getEndFile(item.CGpath.name))
                    , ret);
            }

            //BGM 需要资源 背景图
            addFA(@"Graphics\UI\"
                , TempVar.Pdata.System.BGM.BackPic, ret);
            addFA(@"Graphics\System\"
                , TempVar.Pdata.System.BGM.NoPic, ret);
            foreach (BGMdata item in TempVar.Pdata.System.BGM.BGMs)
            {
                addFA(@"Audio\BGM\"
                    , item.BgmPath, ret);

                addFA(@"Graphics\System\"
                    , item.BitmapPath, ret);
            }

            //SaveLoad 需要资源 背景图
            addFA(@"Graphics\UI\"
                , TempVar.Pdata.System.Sldata.BackPic, ret);

            //Talk 需要资源 人名框背景图 对话框背景图 脸框背景图
            addFA(@"Graphics\UI\"
                , TempVar.Pdata.System.Talk.TalkWin.BackPic, ret);

            addFA(@"Graphics\UI\"
                , TempVar.Pdata.System.Talk.TalkWin.FacePic, ret);
            addFA(@"Graphics\UI\"
                , TempVar.Pdata.System.Talk.NameWinS.BackPic, ret);

            //背景剧情显示 需要资源 背景图
            addFA(@"Graphics\UI\"
                , TempVar.Pdata.System.BackPlay.BackPic, ret);

            //主菜单面板 需要资源 背景图
            addFA(@"Graphics\UI\"
                , TempVar.Pdata.System.SystemMenu.BackPic, ret);

            addFA(@"Graphics\UI\"
                , TempVar.Pdata.System.SystemMenu.BarMove, ret);

            addFA(@"Graphics\UI\"
                , TempVar.Pdata.System.SystemMenu.BarNone, ret);

            //游戏使用的图片按钮
            foreach (AvgButton item in TempVar.Pdata.System.Buttons)
            {

                addFA(@"Graphics\Button\"
                    , item.NoneImage, ret);

                addFA(@"Graphics\Button\"
                    , item.MoveImage, ret);
            }

            //游戏其他资源


            List<string> files;

            // Files in Graphics\Other are taken without any reference from project data, provided
            // their ending matches wav, mp3, jpg, png or oaf in any letter case, for example
            // "PNG".
            if (Directory.Exists(TempVar.ProjectPath + "\\Graphics\\Other\\"))
            {
                files = FileClass.getFileList(TempVar.ProjectPath + "\\Graphics\\Other\\", false);
                foreach (var item in files)
                {
                    if (Regex.IsMatch(FileClass.getEndFile(item), @"((?i)wav)|((?i)mp3)|((?i)jpg)|((?i)png)|((?i)oaf)"))
                    {
                        // Added as non-web, so each one must exist on disk.
                        addFA(item, false, ret);
                    }
                }
            }

            #region 自定义声音图片
            // A null CUIList is replaced in the project data itself, so later code sees an empty
            // list.
            if (TempVar.Pdata.System.CUIList == null)
                TempVar.Pdata.System.CUIList = new List<CustomUIData>();
            // In the load events, after events and each control's events, the four sound commands
            // add Audio\ plus Parameter[0]. The entry is web unless Parameter[3] is "2", and web
            // entries skip the on-disk checks in addFA.
            foreach (CustomUIData item in TempVar.Pdata.System.CUIList)
            {
                foreach (EventCommand item2 in item.LoadEvent)
                {
                    EventCommand command = item2;
                    if (command.Code == EventCommand.EventID.声音播放)
                    {
                        addFA(@"Audio\" + command.Parameter[0]
                    , command.Parameter[3] != "2", ret);
                    }
                    else if (command.Code == EventCommand.EventID.Ogg播放)
                    {
                         addFA(@"Audio\" + command.Parameter[0]
                    , command.Parameter[3] != "2", ret);
                    }
                    else if (command.Code == EventCommand.EventID.声音淡入)
                    {
                        addFA(@"Audio\" + command.Parameter[0]
                    , command.Parameter[3] != "2", ret);
                    }
                    else if (command.Code == EventCommand.EventID.音效循环淡入播放)
                    {
                        addFA(@"Audio\" + command.Parameter[0]
                    , command.Parameter[3] != "2", ret);
                    }
                }
                foreach (EventCommand item2 in item.AfterEvent)
                {
                    EventCommand command = item2;
                    if (command.Code == EventCommand.EventID.声音播放)
                    {
                        addFA(@"Audio\" + command.Parameter[0]
                    , command.Parameter[3] != "2", ret);
                    }
                    else if (command.Code == EventCommand.EventID.Ogg播放)
                    {
                        addFA(@"Audio\" + command.Parameter[0]
                    , command.Parameter[3] != "2", ret);
                    }
                    else if (command.Code == EventCommand.EventID.声音淡入)
                    {
                        addFA(@"Audio\" + command.Parameter[0]
                    , command.Parameter[3] != "2", ret);
                    }
                    else if (command.Code == EventCommand.EventID.音效循环淡入播放)
                    {
                        addFA(@"Audio\" + command.Parameter[0]
                    , command.Parameter[3] != "2", ret);
                    }
                }
                foreach (CustomUIItem item2 in item.ControlList)
                {
                    foreach (EventCommand item3 in item2.EventList)
                    {
                        EventCommand command = item3;
                        if (command.Code == EventCommand.EventID.声音播放)
                        {
                            addFA(@"Audio\" + command.Parameter[0]
                        , command.Parameter[3] != "2", ret);
                        }
                        else if (command.Code == EventCommand.EventID.Ogg播放)
                        {
                            addFA(@"Audio\" + command.Parameter[0]
                        , command.Parameter[3] != "2", ret);
                        }
                        else if (command.Code == EventCommand.EventID.声音淡入)
                        {
                            addFA(@"Audio\" + command.Parameter[0]
                        , command.Parameter[3] != "2", ret);
                        }
                        else if (command.Code == EventCommand.EventID.音效循环淡入播放)
                        {
                            addFA(@"Audio\" + command.Parameter[0]
                        , command.Parameter[3] != "2", ret);
                        }
                    }
                }
            }
            #endregion


            //遍历全部命令 添加必需文件

            foreach (MapInfo item in TempVar.Pdata.Story_tree.List)
            {
                // Story commands are scanned in map order; null commands are skipped.
                foreach (EventCommand item2 in item.List)
                {
                    EventCommand command = item2;
                    if (command == null) continue;
                    if (command!=null && command.Code == EventCommand.EventID.对话事件)
                    {
                        // An 8-parameter dialogue command is widened in place to 9 by appending
                        // "2", so Parameter[8] can be read and defaults to non-web. This changes
                        // the stored command.
                        if (command.Parameter.Length == 8)
                        {
                            List<string> strs = new List<string>();
                            strs.AddRange(command.Parameter);
                            strs.Add("2");
                            command.Parameter = new string[9];
                            strs.CopyTo(command.Parameter);
                        }
                        // An empty face name in Parameter[3] adds nothing.
                        if (command.Parameter[3] != "")
                        {
                            addFA(@"Graphics\Face\" + command.Parameter[3],
                                 command.Parameter[8] != "2", ret);
                        }
                        if (command.Parameter.Length >= 17 && command.Parameter[16] != null)
                        {
                            // Parameter[16] holds '|'-separated parts, each split on ','. Only the
                            // first part can add a file, when its first field is not "0" and it
                            // has a second field. For example, "1,body.png|..." adds
                            // Graphics\UI\body.png.
                            string[] gzs1 = command.Parameter[16].Split(new char[] { '|' });  //各个立绘部分
                            if (gzs1 != null && gzs1.Length > 0)
                            {
                                for (int i = 0; i < gzs1.Length; i++)
                                {
                                    string[] czs1 = gzs1[i].Split(new char[] { ',' });   //立绘的参数部分
                                    if (i == 0 && czs1.Length > 1 && czs1[0] != "0")
                                    {
                                         addFA(@"Graphics\UI\" + czs1[1],
                                 command.Parameter[8] != "2", ret);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    else if (command.Code == EventCommand.EventID.开始说书模式)
                    {
                        // A command with 10 or fewer parameters gets one "2" appended in place.
                        // From 10 parameters this gives 11, and Parameter[10] becomes "2", meaning
                        // non-web.
                        if (command.Parameter.Length <= 10)
                        {
                            List<string> strs = new List<string>();
                            strs.AddRange(command.Parameter);
                            strs.Add("2");
                            string[] strs2 = strs.ToArray();
                            command.Parameter = strs2;
                        }
                        addFA(@"Graphics\" + command.Parameter[1],
                                 command.Parameter[10] != "2", ret);
                    }
                    else if (command.Code == EventCommand.EventID.打开菜单)
                    {
                        // Same widening for menus: 7 parameters become 8, with Parameter[7] set to
                        // "2".
                        if (command.Parameter.Length <= 7)
                        {
                            List<string> strs = new List<string>();
                            strs.AddRange(command.Parameter);
                            strs.Add("2");
                            string[] strs2 = strs.ToArray();
                            command.Parameter = strs2;
                        }
                        addFA(@"Graphics\" + command.Parameter[1],
                                 command.Parameter[7] != "2", ret);
                    }
                    else if (command.Code == EventCommand.EventID.声音播放)
                    {
                        addFA(@"Audio\" + command.Parameter[0]
                    , command.Parameter[3] != "2", ret);
                    }
                    else if (command.Code == EventCommand.EventID.Ogg播放)
                    {
                        addFA(@"Audio\" + command.Parameter[0]
                    , command.Parameter[3] != "2", ret);
                    }
                    else if (command.Code == EventCommand.EventID.声音淡入)
                    {
                        addFA(@"Audio\" + command.Parameter[0]
                    , command.Parameter[3] != "2", ret);
                    }
                    else if (command.Code == EventCommand.EventID.音效循环淡入播放)
                    {
                        addFA(@"Audio\" + command.Parameter[0]
                    , command.Parameter[3] != "2", ret);
                    }
                    else if (command.Code == EventCommand.EventID.放出新图片)
                    {
                        // With at least 14 parameters, the picture in Parameter[13] is added as
                        // well. Both pictures use the web flag in Parameter[10].
                        if (command.Parameter.Length >= 14)
                        {
                            addFA(@"Graphics\" + command.Parameter[1]
                            , command.Parameter[10] != "2", ret);
                            addFA(@"Graphics\" + command.Parameter[13]
                            , command.Parameter[10] != "2", ret);
                        }
                        else
                        {
                            addFA(@"Graphics\" + command.Parameter[1]
                            , command.Parameter[10] != "2", ret);
                        }
                    }
                    else if (command.Code == EventCommand.EventID.切换界面)
                    {
                        // Only when Parameter[9] is "1" is Parameter[10] added, as a sys-type name
                        // under Graphics\UI\, which makes it non-web.
                        if (command.Parameter[9] == "1")
                        {
                            addFA(@"Graphics\UI\",
                                new FileName(DataStructure.FileName.typeF.sys, command.Parameter[10]), ret);
                        }
                    }
                    else if (command.Code == EventCommand.EventID.创建界面图片元素)
                    {
                        // UI image elements and animations are always added as non-web, so they
                        // must exist locally.
                        addFA(@"Graphics\UI\" + command.Parameter[4],
                                false, ret);
                    }
                    else if(command.Code == EventCommand.EventID.显示动画)
                    {
                        addFA(@"Graphics\" + command.Parameter[0],
                                false, ret);
                    }
                }
            }
            
            // Drops null entries, so callers get a list without nulls.
            ListToSimple(ret);

            return ret;
        }
        /// <summary>
        /// 清除列表中的空项
        /// </summary>
        static void ListToSimple(List<FileActive> list)
        {
            // Walks backwards so RemoveAt does not shift entries that are still to be visited.
            for (int i = list.Count - 1; i >= 0; i--)
            {
                if (list[i] == null) list.RemoveAt(i);
            }

        }

        /// <summary>
        /// Ignores an empty name and a path that is a directory. A missing file goes to
        /// missedProjFiles by its relative name. A path already in the list (compared by absolute
        /// path) is skipped, using a linear scan for each add.
        /// </summary>
        static void addFA(string path, DataStructure.FileName fn, List<FileActive> list)
        {
            if (fn.name == "") return;
            FileActive fa = new FileActive(fn, path);
            if (Directory.Exists(fa.filePath)) { return; }
            if (!File.Exists(fa.filePath)) 
            { 
                missedProjFiles.Add(fa.objectname);
                return;
            }
            foreach (FileActive item in list)
            {
                if (item.filePath == fa.filePath) return;
            }
            list.Add(fa);
        }

        /// <summary>
        /// A web entry skips both the directory and the existence checks, so it is added even when
        /// absent on disk. Duplicate removal by absolute path still applies.
        /// </summary>
        static void addFA(string Path, bool web, List<FileActive> list)
        {
            if (Path == "") return;
            FileActive fa = new FileActive(Path, web);
            if (!web && Directory.Exists(fa.filePath)) { return; }
            if (!web && !File.Exists(fa.filePath)) 
            { 
                missedProjFiles.Add(fa.objectname);
                return;
            }
            foreach (FileActive item in list)
            {
                if (item.filePath == fa.filePath) return;
            }
            list.Add(fa);
        }
        #endregion
        /// <summary>
        /// Owner-draw handler for the list. Entry 0 is not painted at all, entry 2 uses bold text,
        /// and a selected entry gets a vertical dark-orange-to-orange-red fill with white text.
        /// </summary>
        public void DrawItems(Graphics g,DrawItemEventArgs e)
        {
            if (e.Index == 0) return;
            e.DrawBackground();
            Rectangle bounds = e.Bounds;
            bool IsSelected = (e.State &DrawItemState.Selected) == DrawItemState.Selected;

            // The width used for centring is always measured with the regular font, even when the
            // text is drawn bold.
            Font f = e.Index == 2 ? new Font("宋体", 9, FontStyle.Bold) : new Font("宋体", 9);
            Color co = Color.Black;

            if (IsSelected)//画选择块
            {
                LinearGradientBrush _hotBkBrush = new LinearGradientBrush(bounds, Color.DarkOrange, Color.OrangeRed, LinearGradientMode.Vertical);
                g.FillRectangle(_hotBkBrush, bounds);

                // x is (bounds.Width − text width) / 2 and y is the item top plus 9. For example,
                // width 120 and text width 48 give x = 36.
                g.DrawString(main.listBox1.Items[e.Index].ToString(), f
                    , new SolidBrush(Color.White),
                    new PointF(
                    (bounds.Width - ImageClass.getTextSize(g, main.listBox1.Items[e.Index].ToString()
                    , new Font("宋体", 9)).Width) / 2, bounds.Y + 9));
            }
            else
            {
                g.DrawString(main.listBox1.Items[e.Index].ToString(), f
                    , new SolidBrush(co),
                    new PointF(
                    (bounds.Width - ImageClass.getTextSize(g, main.listBox1.Items[e.Index].ToString()
                    , new Font("宋体", 9)).Width) / 2, bounds.Y + 9));
            }

        }
        public void selectChange()
        {

            // Entry 0 cannot stay selected; the selection moves to entry 1 and the method returns
            // without changing the panels.
            if (main.listBox1.SelectedIndex == 0)
            {
                main.listBox1.SelectedIndex = 1;
                return;
            }
            // Both panels are hidden and the title is reset before the chosen panel and its title
            // suffix are applied.
            closeAll();
            main.Text = "游戏发布";
            switch (main.listBox1.SelectedIndex)
            {
                case 1:
                    pc.Visible = true;
                    pc.panel3.Visible = true;
                    pc.Dock = DockStyle.Fill;
                    main.Text += "--PC端";
                    break;
                case 2:
                    web.Visible = true;
                    // For the web view, the PC panel's panel3 is also hidden; case 1 shows it
                    // again.
                    pc.panel3.Visible = false;
                    web.Dock = DockStyle.Fill;
                    main.Text += "--通用版";
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Null checks let this run before load has created the panels.
        /// </summary>
        public void closeAll()
        {
            if (pc != null)
            {
                pc.Visible = false;
            }

            if (web != null)
            {
                web.Visible = false;
            }
        }
        /// <summary>
        /// Requires load to have run, since pc and web are used without null checks; it stops both
        /// panels' timer1.
        /// </summary>
        public void stopQueryAll()
        {
            pc.timer1.Stop();
            web.timer1.Stop();

        }
        /// <summary>
        /// One upload candidate: objectname is the path relative to the project, filePath is the
        /// absolute path under TempVar.ProjectPath, and IsWeb is the flag addFA uses to skip the
        /// local checks.
        /// </summary>
        public class FileActive
        {
            public string objectname;
            public string filePath;
            public bool IsWeb;
            /// <summary>
            /// IsWeb is true only for the game FileName type. For example, prefix "Audio\SE\" with
            /// name "ok.wav" gives objectname "Audio\SE\ok.wav" and filePath
            /// ProjectPath\Audio\SE\ok.wav.
            /// </summary>
            public FileActive(DataStructure.FileName fn, string path)
            {
                objectname = path + fn.name;
                filePath = TempVar.ProjectPath + "\\" + objectname;
                IsWeb = fn.type == DataStructure.FileName.typeF.game;
            }
            /// <summary>
            /// The relative path and web flag are stored as given; only filePath gets the
            /// project-folder prefix.
            /// </summary>
            public FileActive(string Path, bool web)
            {
                objectname = Path;
                filePath = TempVar.ProjectPath + "\\" + Path;
                IsWeb = web;
            }
        }
    }
}
