/*
 * Imports and exports UI packages for the project held in TempVar.Pdata. A package is a
 * length-prefixed serialized UIInput block followed by the raw bytes of each image it carries, in
 * the order of its Files list. Import runs through LoadUI and LoadData. getUIData parses the block
 * and leaves the stream open, copyData merges the settings when the resolution matches, LoadFile
 * extracts the images from that same stream, and checkUIFiles reports referenced files the project
 * still lacks. Export runs through MakerUI and makerWriteData, which gather files through addFile
 * and makeExUIData, and then writeFiles. The data, stream, file-list, offset and missing-file
 * fields carry state between these steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DataStructure;
using System.IO;
using System.Drawing;
using MelvoBex.Dialog._1;
using MelvoBex.Dialog._2;
using System.Text;
using System.Drawing.Text;

namespace MelvoBex.Root
{
    /// <summary>
    /// Per-operation state lives in instance fields, so one import's getUIData and LoadFile calls
    /// must run on the same instance, in that order.
    /// </summary>
    public class UIClass
    {
        /// <summary>
        /// Package being imported or exported: getUIData replaces it, copyData and LoadFile read
        /// it, and MakerUI fills it before writeFiles serializes it.
        /// </summary>
        UIInput data = new UIInput();
        /// <summary>
        /// Absolute paths of the files to append to a package, kept in step with data.Files so
        /// writeFiles emits bytes in the order LoadFile later reads them.
        /// </summary>
        List<string> fileList;
        /// <summary>
        /// Running byte offset handed by ref to UIComExClass.makerItems while packing; MakerUI
        /// resets it to 0 before each export.
        /// </summary>
        long point = 0;
        /// <summary>
        /// Reader opened by getUIData and kept open so LoadFile can go on reading the file bytes
        /// that follow the data block; LoadFile closes it.
        /// </summary>
        StreamReader sr;
        /// <summary>
        /// Binary view over sr's stream; after getUIData it sits just past the data block.
        /// </summary>
        BinaryReader lbw;
        /// <summary>
        /// Optional extra picture name; when it is not empty, makeExUIData packs it from
        /// Graphics\UI.
        /// </summary>
        public string lifePath = "";
        /// <summary>
        /// Project-relative paths found missing by the last check or export; checkFileExisting and
        /// makerWriteData clear it before refilling it, and LoadUI, MakerUI and
        /// deleteNeedlessFileSettings read it.
        /// </summary>
        private List<string> missedProjFiles;
        private List<string> usingFiles;
        /// <summary>
        /// Optional list of extension UI file paths; when MakerUI sets it to a non-null list,
        /// makeExUIData packs these by file name instead of scanning the custom UIs.
        /// </summary>
        public List<string> uiList = new List<string>();

        /// <summary>
        /// 检查当前界面UI需要到文件在工程文件夹中是否存在
        /// </summary>
        /// <returns>是否文件均存在</returns>
        private bool checkUIFiles()
        {
            // Collects the project-relative path of each image the current system settings
            // reference; the folder prefixes must match those in deleteNeedlessFileSettings, which
            // looks entries up by the same strings.
            usingFiles = new List<string>();
            // The logo is only checked when the title is set to show one.
            if (TempVar.Pdata.System.Title.IsLogo)
            {
                usingFiles.Add("Graphics\\UI\\" + TempVar.Pdata.System.Title.LogoPic.name);
            }

            // Each button contributes both of its images.
            foreach (AvgButton b in TempVar.Pdata.System.Buttons)
            {
                usingFiles.Add("Graphics\\Button\\" + b.NoneImage.name);
                usingFiles.Add("Graphics\\Button\\" + b.MoveImage.name);
            }

            usingFiles.Add("Graphics\\UI\\" + TempVar.Pdata.System.CG.BackPic.name);
            usingFiles.Add("Graphics\\System\\" + TempVar.Pdata.System.CG.Nopic.name);
            usingFiles.Add("Graphics\\UI\\" + TempVar.Pdata.System.BGM.BackPic.name);
            usingFiles.Add("Graphics\\System\\" + TempVar.Pdata.System.BGM.NoPic.name);
            usingFiles.Add("Graphics\\Background\\" + TempVar.Pdata.System.Title.TitlePic.name);
            usingFiles.Add("Graphics\\UI\\" + TempVar.Pdata.System.GameMenu.BackPic.name);
            usingFiles.Add("Graphics\\UI\\" + TempVar.Pdata.System.Sldata.BackPic.name);
            usingFiles.Add("Graphics\\UI\\" + TempVar.Pdata.System.Talk.TalkWin.BackPic.name);
            usingFiles.Add("Graphics\\UI\\" + TempVar.Pdata.System.Talk.TalkWin.FacePic.name);
            usingFiles.Add("Graphics\\UI\\" + TempVar.Pdata.System.Talk.NameWinS.BackPic.name);
            usingFiles.Add("Graphics\\UI\\" + TempVar.Pdata.System.BackPlay.BackPic.name);
            usingFiles.Add("Graphics\\UI\\" + TempVar.Pdata.System.SystemMenu.BackPic.name);
            usingFiles.Add("Graphics\\UI\\" + TempVar.Pdata.System.SystemMenu.BarMove.name);
            usingFiles.Add("Graphics\\UI\\" + TempVar.Pdata.System.SystemMenu.BarNone.name);

            return checkFileExisting(usingFiles);
        }

        /// <summary>
        /// 检查文件是否存在
        /// </summary>
        /// <param name="usingFiles">文件列表</param>
        /// <returns>是否文件均存在</returns>
        private bool checkFileExisting(List<string> usingFiles)
        {
            bool re = true;
            // With nothing to check, the method returns true and leaves missedProjFiles untouched.
            if (usingFiles == null || usingFiles.Count == 0)
            {
                return re;
            }
            // The list is reused across calls and so is cleared here; after the loop it holds
            // exactly the paths that failed this check.
            if (missedProjFiles == null)
            {
                missedProjFiles = new List<string>();
            }
            else
            {
                missedProjFiles.Clear();
            }

            string fullPath;

            foreach (string file in usingFiles)
            {
                // Paths are resolved against the project folder, e.g. Graphics\UI\menu.png becomes
                // the project path plus \Graphics\UI\menu.png.
                fullPath = TempVar.Pdata.Project_path + "\\" + file;

                // A path that names an existing folder, as happens when a setting carries no file
                // name and only the category prefix remains, counts as nothing to check.
                if (Directory.Exists(fullPath))
                {
                    continue;
                }

                // A missing file fails the whole check, but the loop continues so that every
                // missing path is collected for the report.
                if (!File.Exists(fullPath))
                {
                    re = false;
                    missedProjFiles.Add(file);
                }
            }
            return re;
        }

        //读取UI
        public bool LoadUI(string filePath)
        {
            // LoadData parses the package and applies it only when its resolution matches the
            // project's; on a mismatch nothing is copied and the user is told why.
            if (LoadData(filePath))
            {
                // Must follow LoadData: the images are read from the same open stream, right after
                // the data block getUIData consumed, and this call closes that stream.
                LoadFile(filePath, TempVar.Pdata.Project_path);

                /* 检查由UI制作者设置，但是当前工程中没有的文件 */
                if (missedProjFiles == null)
                {
                    missedProjFiles = new List<string>();
                }
                else
                {
                    missedProjFiles.Clear();
                }
                // Runs after extraction, so only files that neither the project nor the package
                // supplied are reported.
                if (!checkUIFiles())
                {
                    if (missedProjFiles != null && missedProjFiles.Count > 0)
                    {
                        StringBuilder sb = new StringBuilder();
                        foreach (string file in missedProjFiles)
                        {
                            sb.Append(file);
                            sb.Append("\n");
                        }
                        // The first dialog only lists the missing paths, one per line; the yes/no
                        // question that follows decides whether the settings pointing at them are
                        // cleared.
                        new MessageBoxEx_Big("提示", "缺少UI指定的文件",
                            "虽然不会影响UI导入，但指定的文件中有部分柳丁没有找到哦……\n" +
                            "请联系UI制作者或手动在【游戏设置】中调整UI设置。\n" +
                            "点击【确定】可将UI中关于下列文件的设置删除：",
                            sb.ToString(), 0, 0, false, "", "取消", "确定")
                        { TopMost = true }.ShowDialog();
                        if (MessageBox.Show("是否清除此UI中多余的文件设置？\n" +
                            "这可能导致UI本身导入不完整，但不会损坏工程。", "提示",
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            deleteNeedlessFileSettings();
                        }
                    }
                }

                // The import counts as successful even when files are missing and their settings
                // are kept.
                return true;
            }
            else
            {
                // Reached whenever LoadData returns false, which its width and height test
                // produces.
                MessageBox.Show("分辨率不同，不能导入此UI", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
        }

        /// <summary>
        /// 丢弃UI中多余的当前工程中没有的文件（虽然这样可能导致UI不完整）
        /// </summary>
        private void deleteNeedlessFileSettings()
        {
            // Uses the list filled by the latest checkUIFiles, so it must run right after that
            // check; with nothing missing, it changes nothing and shows no message.
            if (missedProjFiles == null || missedProjFiles.Count == 0)
            {
                return;
            }

            // Each test rebuilds the same path string that checkUIFiles produced, so a setting is
            // reset only when its exact path was reported missing.
            if (TempVar.Pdata.System.Title.IsLogo &&
                missedProjFiles.Contains("Graphics\\UI\\" + TempVar.Pdata.System.Title.LogoPic.name))
            {
                // A missing setting is replaced by a FileName that EventClass.getUIFrom and
                // FileClass.getFileName build from empty input, instead of keeping a name that
                // points nowhere.
                TempVar.Pdata.System.Title.LogoPic =
                    new FileName(EventClass.getUIFrom(""), FileClass.getFileName(""));
            }

            // Buttons are checked per image, so a button keeps whichever of its two images exists.
            foreach (AvgButton b in TempVar.Pdata.System.Buttons)
            {
                if (missedProjFiles.Contains("Graphics\\Button\\" + b.NoneImage.name))
                {
                    b.NoneImage = new FileName(EventClass.getUIFrom(""), FileClass.getFileName(""));
                }
                if (missedProjFiles.Contains("Graphics\\Button\\" + b.MoveImage.name))
                {
                    b.MoveImage = new FileName(EventClass.getUIFrom(""), FileClass.getFileName(""));
                }
            }

            if (missedProjFiles.Contains("Graphics\\UI\\" + TempVar.Pdata.System.CG.BackPic.name))
            {
                TempVar.Pdata.System.CG.BackPic =
                    new FileName(EventClass.getUIFrom(""), FileClass.getFileName(""));
            }
            if (missedProjFiles.Contains("Graphics\\System\\" + TempVar.Pdata.System.CG.Nopic.name))
            {
                TempVar.Pdata.System.CG.Nopic =
                    new FileName(EventClass.getUIFrom(""), FileClass.getFileName(""));
            }
            if (missedProjFiles.Contains("Graphics\\UI\\" + TempVar.Pdata.System.BGM.BackPic.name))
            {
                TempVar.Pdata.System.BGM.BackPic =
                    new FileName(EventClass.getUIFrom(""), FileClass.getFileName(""));
            }
            if (missedProjFiles.Contains("Graphics\\System\\" + TempVar.Pdata.System.BGM.NoPic.name))
            {
                TempVar.Pdata.System.BGM.NoPic =
                    new FileName(EventClass.getUIFrom(""), FileClass.getFileName(""));
            }
            if (missedProjFiles.Contains("Graphics\\Background\\" + TempVar.Pdata.System.Title.TitlePic.name))
            {
                TempVar.Pdata.System.Title.TitlePic =
                    new FileName(EventClass.getUIFrom(""), FileClass.getFileName(""));
            }
            if (missedProjFiles.Contains("Graphics\\UI\\" + TempVar.Pdata.System.GameMenu.BackPic.name))
            {
                TempVar.Pdata.System.GameMenu.BackPic =
                    new FileName(EventClass.getUIFrom(""), FileClass.getFileName(""));
            }
            if (missedProjFiles.Contains("Graphics\\UI\\" + TempVar.Pdata.System.Sldata.BackPic.name))
            {
                TempVar.Pdata.System.Sldata.BackPic =
                    new FileName(EventClass.getUIFrom(""), FileClass.getFileName(""));
            }
            if (missedProjFiles.Contains("Graphics\\UI\\" + TempVar.Pdata.System.Talk.TalkWin.BackPic.name))
            {
                TempVar.Pdata.System.Talk.TalkWin.BackPic =
                    new FileName(EventClass.getUIFrom(""), FileClass.getFileName(""));
            }
            if (missedProjFiles.Contains("Graphics\\UI\\" + TempVar.Pdata.System.Talk.TalkWin.FacePic.name))
            {
                TempVar.Pdata.System.Talk.TalkWin.FacePic =
                    new FileName(EventClass.getUIFrom(""), FileClass.getFileName(""));
            }
            if (missedProjFiles.Contains("Graphics\\UI\\" + TempVar.Pdata.System.Talk.NameWinS.BackPic.name))
            {
                TempVar.Pdata.System.Talk.NameWinS.BackPic =
                    new FileName(EventClass.getUIFrom(""), FileClass.getFileName(""));
            }
            if (missedProjFiles.Contains("Graphics\\UI\\" + TempVar.Pdata.System.BackPlay.BackPic.name))
            {
                TempVar.Pdata.System.BackPlay.BackPic =
                    new FileName(EventClass.getUIFrom(""), FileClass.getFileName(""));
            }
            if (missedProjFiles.Contains("Graphics\\UI\\" + TempVar.Pdata.System.SystemMenu.BackPic.name))
            {
                TempVar.Pdata.System.SystemMenu.BackPic =
                    new FileName(EventClass.getUIFrom(""), FileClass.getFileName(""));
            }
            if (missedProjFiles.Contains("Graphics\\UI\\" + TempVar.Pdata.System.SystemMenu.BarMove.name))
            {
                TempVar.Pdata.System.SystemMenu.BarMove =
                    new FileName(EventClass.getUIFrom(""), FileClass.getFileName(""));
            }
            if (missedProjFiles.Contains("Graphics\\UI\\" + TempVar.Pdata.System.SystemMenu.BarNone.name))
            {
                TempVar.Pdata.System.SystemMenu.BarNone =
                    new FileName(EventClass.getUIFrom(""), FileClass.getFileName(""));
            }

            // Confirms completion even when no setting matched.
            MessageBox.Show("UI中不必要的文件设置清除完毕。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// 读取UI分辨率
        /// </summary>
        /// <param name="filePath">UI文件路径</param>
        /// <returns>是否相等</returns>
        private bool LoadData(string filePath)
        {
            // Reads with isClose left false so the stream stays open for LoadFile.
            getUIData(filePath);
            // 判断分辨率
            if (data.Width == TempVar.Pdata.Screen_hash.Width
                      && data.Height == TempVar.Pdata.Screen_hash.Height)
            {
                // Only a package built at the project's exact width and height is merged; e.g. an
                // 800x600 package going into a 1280x720 project returns false before copyData
                // runs.
                copyData();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Parses a package header: a 4-byte Int32, in BitConverter's platform byte order, gives
        /// the size of the serialized block, and that many bytes are handed to ReadData and
        /// UIInput. The readers stay in sr and lbw, positioned after the block so LoadFile can read
        /// the packed files, unless isClose asks for them to be closed. Any exception yields null;
        /// a failure before parsing completes leaves the data field holding whatever it held
        /// before.
        /// </summary>
        public UIInput getUIData(string path, bool isClose = false)
        {
            try
            {
                sr = new StreamReader(path);
                lbw = new BinaryReader(sr.BaseStream);
                byte[] midBytes = new byte[4];
                lbw.Read(midBytes, 0, midBytes.Length);
                // Example: the stored bytes 10 27 00 00 on a little-endian machine give len 10000,
                // so the next 10000 bytes form the settings block.
                int len = BitConverter.ToInt32(midBytes, 0);
                byte[] sour = new byte[len];
                lbw.Read(sour, 0, sour.Length);
                ReadData rd = new ReadData(sour);
                // Replaces the shared data field, so later copyData and LoadFile calls on this
                // instance act on this package.
                data = new UIInput(rd);
                if (isClose)
                {
                    sr.Close();
                    lbw.Close();
                }
                return data;
            }
            catch
            {
                return null;
            }
        }
        
        /// <summary>
        /// Merges the parsed package in data into TempVar.Pdata, deep-copying each part so that
        /// project and package share no objects. isNew replaces the buttons, variables, title
        /// picture and logo wholesale. Otherwise project buttons are merged with conflict prompts,
        /// only the variables the custom UIs use are copied, and the title picture and logo stay as
        /// they were. Custom UIs are merged in both modes under the same rules.
        /// </summary>
        public void copyData(bool isNew = false,bool isSys = false)
        {
            //字体名
            if (data.Sys.FontName == "宋体")
            {
                // The default font name is taken as is; any other name is kept only if it is
                // installed.
                TempVar.Pdata.System.FontName = data.Sys.FontName;
            }
            else
            {
                // Scans installed font families for an exact name match and falls back to the
                // default font name when none is found, so the project's font is either installed
                // on this machine or the default.
                InstalledFontCollection fonts = new InstalledFontCollection();
                FontFamily[] families = fonts.Families;
                bool FontContain = false;
                foreach (FontFamily subFamily in families)
                {
                    if (data.Sys.FontName == subFamily.Name)
                    {
                        FontContain = true;
                        break;
                    }
                }
                TempVar.Pdata.System.FontName = FontContain ? data.Sys.FontName : "宋体";
            }
            //字体大小
            TempVar.Pdata.System.FontSize = data.Sys.FontSize;
            //UI字体颜色
            TempVar.Pdata.System.FontColor_UI = data.Sys.FontColor_UI;
            //MSG字体颜色
            TempVar.Pdata.System.FontColor_MSG = data.Sys.FontColor_MSG;
            //标题上按钮
            TempVar.Pdata.System.Title.Buttons = (AvgButton[])ProjectClass.DeepCopy(data.Sys.Title.Buttons);
            TempVar.Pdata.System.Title.BIndex = (int[])ProjectClass.DeepCopy(data.Sys.Title.BIndex);
            //标题上按钮Ex
            if (data.Sys.Title.ButtonsEx == null)
            {
                // Packages without ButtonsEx get one built by pairing BIndex entries with each
                // title button's position; this needs BIndex to be at least as long as Buttons. It
                // fills the package object itself, so the deep copy below picks it up.
                data.Sys.Title.ButtonsEx = new AvgButtonIndex[data.Sys.Title.Buttons.Length];
                for (int i = 0; i < data.Sys.Title.ButtonsEx.Length; i++)
                {
                    data.Sys.Title.ButtonsEx[i] =
                        new AvgButtonIndex(data.Sys.Title.BIndex[i],
                            data.Sys.Title.Buttons[i].X, data.Sys.Title.Buttons[i].Y);
                }
            }
            TempVar.Pdata.System.Title.ButtonsEx = (AvgButtonIndex[])ProjectClass.DeepCopy(data.Sys.Title.ButtonsEx);
            // The title picture and logo come from the package only for a new project; an import
            // into an existing project keeps its own.
            if (isNew)
            {
                //标题图
                TempVar.Pdata.System.Title.TitlePic = (FileName)ProjectClass.DeepCopy(data.Sys.Title.TitlePic);
                //启动logo
                TempVar.Pdata.System.Title.LogoPic = (FileName)ProjectClass.DeepCopy(data.Sys.Title.LogoPic);
            }
            //游戏菜单
            TempVar.Pdata.System.GameMenu = (GameMenuData)ProjectClass.DeepCopy(data.Sys.GameMenu);
            //对话窗口
            TempVar.Pdata.System.Talk = (TalkData)ProjectClass.DeepCopy(data.Sys.Talk);
            //清理无用的人物头像文件
            if (TempVar.Pdata.System.Talk.FaceStyle != 1)
            {
                // With a face style other than 1, the talk window face picture is reset, so an
                // unused face image is neither referenced nor checked as missing.
                TempVar.Pdata.System.Talk.TalkWin.FacePic = new FileName(EventClass.getUIFrom(""), FileClass.getFileName(""));
            }
            if (isNew)
            {
                //按钮组
                TempVar.Pdata.System.Buttons = (List<AvgButton>)ProjectClass.DeepCopy(data.Sys.Buttons);
                // A new project takes the package's variable and string tables wholesale.
                TempVar.Pdata.GameVar = (GameVar)ProjectClass.DeepCopy(data.GameVar);
                TempVar.Pdata.GameVarEx = (GameVar)ProjectClass.DeepCopy(data.GameVarEx);
                TempVar.Pdata.GameStr = (GameStr)ProjectClass.DeepCopy(data.GameStr);
                for (int i = 0; i < data.Sys.CUIList.Count; i++)
                {
                    if (data.Sys.CUIList[i].Cuigs != null)
                    {
                        if (data.Sys.CUIList[i].Cuigs.TipsUIIndex != 0)
                        {
                            // Tips UI indexes are stored relative to their UI's own position
                            // (MakerUI subtracts it), so adding the current list length rebases
                            // them: for a CustomUI appended at 10, a stored 1 becomes 11.
                            // ShowTipsUI commands on buttons get the new index as their first
                            // parameter.
                            data.Sys.CUIList[i].Cuigs.TipsUIIndex += TempVar.Pdata.System.CUIList.Count;
                            for (int j = 0; j < data.Sys.CUIList[i].ControlList.Count; j++)
                            {
                                if (data.Sys.CUIList[i].ControlList[j].Type == CustomUIItem.controlType.Button)
                                {
                                    foreach (EventCommand e in data.Sys.CUIList[i].ControlList[j].EventList)
                                    {
                                        if (e.Code == EventFlag.ShowTipsUI)
                                            e.Parameter[0] = data.Sys.CUIList[i].Cuigs.TipsUIIndex.ToString();
                                    }
                                }
                            }
                        }
                    }
                    // ChaMenu and ItemMenu entries overwrite the project's entry of the same type
                    // found by getCUITypeIndex; -1 means there is none, and the entry is appended
                    // instead.
                    if (data.Sys.CUIList[i].Type == CustomUIData.customUIType.ChaMenu
                        || data.Sys.CUIList[i].Type == CustomUIData.customUIType.ItemMenu)
                    {
                        int index = UIComExClass.getCUITypeIndex(data.Sys.CUIList[i].Type);
                        if (index == -1)
                        {
                            TempVar.Pdata.System.CUIList.Add((CustomUIData)ProjectClass.DeepCopy(data.Sys.CUIList[i]));
                        }
                        else
                        {
                            TempVar.Pdata.System.CUIList[index] = (CustomUIData)ProjectClass.DeepCopy(data.Sys.CUIList[i]);
                        }
                    }
                    else
                    if (data.Sys.CUIList[i].Type == CustomUIData.customUIType.CustomUI)
                    {
                        // A CustomUI with no load events, no after events and no controls carries
                        // nothing, so it is skipped instead of appended.
                        if (data.Sys.CUIList[i].LoadEvent.Count == 0
                            && data.Sys.CUIList[i].AfterEvent.Count == 0
                            && data.Sys.CUIList[i].ControlList.Count == 0)
                        {
                            continue;
                        }
                        TempVar.Pdata.System.CUIList.Add((CustomUIData)ProjectClass.DeepCopy(data.Sys.CUIList[i]));
                    }
                }
            }
            else
            {
                // Indexes of project buttons that are fully set up and referenced by no system
                // screen; these are the ones an import may overwrite only after confirmation.
                List<int> nullBtn = getCustomBtnIndex();
                bool ok = false;
                bool isSame = false;
                for (int i = 0; i < data.Sys.Buttons.Count; i++)
                {
                    // An imported button landing on such an index is a conflict and needs
                    // confirmation; other indexes are overwritten or appended without asking.
                    if (nullBtn.IndexOf(i) >= 0)
                    {
                        // Once the dialog reports isSame, the remaining conflicts reuse the last
                        // ok answer without showing it again.
                        if (!isSame)
                        {
                            MessageBoxEx msgbox = new MessageBoxEx("提示", "导入冲突",
                            "导入按钮： " + data.Sys.Buttons[i].Name
                            + "\n当前自定义按钮： " + TempVar.Pdata.System.Buttons[i].Name + "\n\n是否替换？ "
                            , 0, 1, true, "", "取消", "确定");
                            msgbox.Owner = TempVar.MainForm;
                            msgbox.TopMost = true;
                            msgbox.ShowDialog();
                            ok = msgbox.ok;
                            isSame = msgbox.isSame;
                        }
                        // A declined conflict keeps the project's button.
                        if (!ok)
                        {
                            continue;
                        }
                    }
                    // Indexes past the end of the project list are appended, so e.g. 12 imported
                    // buttons going into a project with 10 overwrite 0–9 and add 10 and 11.
                    if (i < TempVar.Pdata.System.Buttons.Count)
                        TempVar.Pdata.System.Buttons[i] = (AvgButton)ProjectClass.DeepCopy(data.Sys.Buttons[i]);
                    else
                        TempVar.Pdata.System.Buttons.Add((AvgButton)ProjectClass.DeepCopy(data.Sys.Buttons[i]));
                }
                // Collects the distinct variable, extended variable and string indexes that the
                // imported custom UIs reference, so that only those entries are copied instead of
                // whole tables.
                List<int> useVar = new List<int>();
                List<int> useVarEx = new List<int>();
                List<int> useStr = new List<int>();
                List<int> useBtn = new List<int>();
                List<int> list_Int = new List<int>();
                for (int i = 0; i < data.Sys.CUIList.Count; i++)//获取UI中的变量列表
                {
                    list_Int = UIComExClass.getUseVar(data.Sys.CUIList[i]);
                    for (int j = 0; j < list_Int.Count; j++)
                    {
                        if (useVar.IndexOf(list_Int[j]) < 0)
                            useVar.Add(list_Int[j]);
                    }
                    list_Int = UIComExClass.getUseVarEx(data.Sys.CUIList[i]);
                    for (int j = 0; j < list_Int.Count; j++)
                    {
                        if (useVarEx.IndexOf(list_Int[j]) < 0)
                            useVarEx.Add(list_Int[j]);
                    }
                    list_Int = UIComExClass.getUseStrList(data.Sys.CUIList[i]);
                    for (int j = 0; j < list_Int.Count; j++)
                    {
                        if (useStr.IndexOf(list_Int[j]) < 0)
                            useStr.Add(list_Int[j]);
                    }
                    list_Int = UIComExClass.getUseButtonList(data.Sys.CUIList[i]);
                    for (int j = 0; j < list_Int.Count; j++)
                    {
                        if (useBtn.IndexOf(list_Int[j]) < 0)
                            useBtn.Add(list_Int[j]);
                    }
                }
                // Each index list is put in ascending order before going to the copy helpers.
                useVar.Sort();
                useVarEx.Sort();
                useStr.Sort();
                useBtn.Sort();

                // UIComExClass copies the referenced entries from the package tables into the
                // project's, given the package's custom UI list.
                UIComExClass.VarCopy(TempVar.Pdata.GameVar, data.GameVar, data.Sys.CUIList, useVar);
                UIComExClass.VarCopy(TempVar.Pdata.GameVarEx, data.GameVarEx, data.Sys.CUIList, useVarEx,true);
                UIComExClass.StrCopy(TempVar.Pdata.GameStr, data.GameStr, data.Sys.CUIList, useStr);
            }
            //系统菜单
            TempVar.Pdata.System.BackPlay = (BackPlay)ProjectClass.DeepCopy(data.Sys.BackPlay);
            //[CG]
            List<CGData> t_cg = TempVar.Pdata.System.CG.CGs;
            // The galleries take the package's layout but keep the project's own entries: the list
            // is saved, the object is replaced, and then a deep copy of the saved list is put
            // back.
            TempVar.Pdata.System.CG = (CGAppreciate)ProjectClass.DeepCopy(data.Sys.CG);
            TempVar.Pdata.System.CG.CGs = (List<CGData>)ProjectClass.DeepCopy(t_cg);
            //[BGM]
            List<BGMdata> t_bgm = TempVar.Pdata.System.BGM.BGMs;
            TempVar.Pdata.System.BGM = (BGMAppreciate)ProjectClass.DeepCopy(data.Sys.BGM);
            TempVar.Pdata.System.BGM.BGMs = (List<BGMdata>)ProjectClass.DeepCopy(t_bgm);
            //存读档UI
            TempVar.Pdata.System.Sldata = (FileData)ProjectClass.DeepCopy(data.Sys.Sldata);
            //注释菜单
            TempVar.Pdata.System.SystemMenu = (SystemMenu)ProjectClass.DeepCopy(data.Sys.SystemMenu);
            // The if guards the whole for loop: without isNew the custom UIs are merged only now,
            // after the variable copies, with the same rebasing, replacement and skipping rules as
            // the new-project loop.
            if (!isNew)
            for (int i = 0; i < data.Sys.CUIList.Count; i++)
            {
                if (data.Sys.CUIList[i].Cuigs != null)
                {
                    if (data.Sys.CUIList[i].Cuigs.TipsUIIndex != 0)
                    {
                        data.Sys.CUIList[i].Cuigs.TipsUIIndex += TempVar.Pdata.System.CUIList.Count;
                        for (int j = 0; j < data.Sys.CUIList[i].ControlList.Count; j++)
                        {
                            if (data.Sys.CUIList[i].ControlList[j].Type == CustomUIItem.controlType.Button)
                            {
                                foreach (EventCommand e in data.Sys.CUIList[i].ControlList[j].EventList)
                                {
                                    if (e.Code == EventFlag.ShowTipsUI)
                                        e.Parameter[0] = data.Sys.CUIList[i].Cuigs.TipsUIIndex.ToString();
                                }
                            }
                        }
                    }
                }
                if (data.Sys.CUIList[i].Type == CustomUIData.customUIType.ChaMenu
                    || data.Sys.CUIList[i].Type == CustomUIData.customUIType.ItemMenu)
                {
                    int index = UIComExClass.getCUITypeIndex(data.Sys.CUIList[i].Type);
                    if (index == -1)
                    {
                        TempVar.Pdata.System.CUIList.Add((CustomUIData)ProjectClass.DeepCopy(data.Sys.CUIList[i]));
                    }
                    else
                    {
                        TempVar.Pdata.System.CUIList[index] = (CustomUIData)ProjectClass.DeepCopy(data.Sys.CUIList[i]);
                    }
                }
                else
                if (data.Sys.CUIList[i].Type == CustomUIData.customUIType.CustomUI)
                {
                    if (data.Sys.CUIList[i].LoadEvent.Count == 0
                        && data.Sys.CUIList[i].AfterEvent.Count == 0
                        && data.Sys.CUIList[i].ControlList.Count == 0)
                    {
                        continue;
                    }
                    TempVar.Pdata.System.CUIList.Add((CustomUIData)ProjectClass.DeepCopy(data.Sys.CUIList[i]));
                }
            }
            // Runs in both modes once everything is merged.
            ProjectClass.VarCompatibility();
            // Refreshes SystemWin's copy of the system settings so it reflects the import.
            if (!isNew)
                SystemWin.systemData = (SystemData)ProjectClass.DeepCopy(TempVar.Pdata.System);
        }

        /// <summary>
        /// 获取当前系统按钮组中所有未被使用的可用按钮序号
        /// </summary>
        /// <returns>没被使用的且有效的按钮序号</returns>
        private List<int> getCustomBtnIndex()
        {
            //获取可用的没被使用的按钮的序号
            List<int> nullBtn = new List<int>();
            //一次遍历
            for (int i = 0; i < TempVar.Pdata.System.Buttons.Count; i++)
            {
                // A button counts only when it has a name and both images set, and isUse finds no
                // system screen that refers to its index.
                AvgButton btn = TempVar.Pdata.System.Buttons[i];
                //二次自定义过滤
                if (btn.Name != "" && btn.MoveImage.name != "" && btn.NoneImage.name != "" && !isUse(i))
                {
                    nullBtn.Add(i);
                }
            }
            return nullBtn;
        }

        /// <summary>
        /// 判断当前按钮是否为系统使用到的
        /// </summary>
        /// <param name="index">序号</param>
        /// <returns>如果当前使用则返回true，如果空闲则返回false</returns>
        private bool isUse(int index)
        {
            // Checks each index table of the system screens in turn, skipping any null table, and
            // returns at the first match; BackPlay holds a single index instead of an array.
            if (TempVar.Pdata.System.Title.BIndex != null)
                for (int i = 0; i < TempVar.Pdata.System.Title.BIndex.Length; i++)
                {
                    if (index == TempVar.Pdata.System.Title.BIndex[i]) return true;
                }
            if (TempVar.Pdata.System.GameMenu.BIndex != null)
                for (int i = 0; i < TempVar.Pdata.System.GameMenu.BIndex.Length; i++)
                {
                    if (index == TempVar.Pdata.System.GameMenu.BIndex[i]) return true;
                }
            if (TempVar.Pdata.System.Talk.TalkWin.BIndex != null)
                for (int i = 0; i < TempVar.Pdata.System.Talk.TalkWin.BIndex.Length; i++)
                {
                    if (index == TempVar.Pdata.System.Talk.TalkWin.BIndex[i]) return true;
                }
            if (index == TempVar.Pdata.System.BackPlay.ButtonIndex)
                return true;
            if (TempVar.Pdata.System.CG.BtnIndex != null)
                for (int i = 0; i < TempVar.Pdata.System.CG.BtnIndex.Length; i++)
                {
                    if (index == TempVar.Pdata.System.CG.BtnIndex[i]) return true;
                }
            if (TempVar.Pdata.System.BGM.BtnIndex != null)
                for (int i = 0; i < TempVar.Pdata.System.BGM.BtnIndex.Length; i++)
                {
                    if (index == TempVar.Pdata.System.BGM.BtnIndex[i]) return true;
                }
            if (TempVar.Pdata.System.SystemMenu.ButtonsIndex != null)
                for (int i = 0; i < TempVar.Pdata.System.SystemMenu.ButtonsIndex.Length; i++)
                {
                    if (index == TempVar.Pdata.System.SystemMenu.ButtonsIndex[i]) return true;
                }
            if (TempVar.Pdata.System.Sldata.BtnIndex != null)
                for (int i = 0; i < TempVar.Pdata.System.Sldata.BtnIndex.Length; i++)
                {
                    if (index == TempVar.Pdata.System.Sldata.BtnIndex[i]) return true;
                }
            return false;
        }

        /// <summary>
        /// Extracts the packed images from lbw into toPath's Graphics folders, reading them in
        /// data.Files order from where getUIData stopped, and then closes both readers. Background
        /// images are skipped unless isCopyTitle is set, which also creates that folder.
        /// </summary>
        public void LoadFile(string filePath, string toPath, bool isCopyTitle = false)
        {
            FileClass.BulidDir(toPath + "\\Graphics\\Button");
            FileClass.BulidDir(toPath + "\\Graphics\\System");
            FileClass.BulidDir(toPath + "\\Graphics\\UI");
            FileClass.BulidDir(toPath + "\\Graphics\\Other");
            if (isCopyTitle) FileClass.BulidDir(toPath + "\\Graphics\\Background");
            for (int j = 0; j < data.Files.Count; j++)
            {
                long length = data.Files[j].length;
                byte[] sourse = new byte[length];
                // Each file's bytes are read before any skip test so the stream stays aligned with
                // the next entry; skipping before the read would hand every later file the wrong
                // bytes.
                lbw.Read(sourse, 0, sourse.Length);
                if (FileClass.getFilePath(data.Files[j].name) == "\\Background" && !isCopyTitle)
                {
                    continue;
                }
                // The stored name is appended directly to toPath plus \Graphics.
                string distFile = toPath + "\\Graphics" + data.Files[j].name;
                // Entries whose name resolves outside Graphics, for instance through .. segments,
                // are not written.
                if (!isInsideFolder(toPath + "\\Graphics", distFile))
                {
                    continue;
                }
                // A name may hold '/' too (the default talk window's "\UI\/1/w.png"): its folder is made as well.
                FileClass.BulidDir(FileClass.getFilePath(distFile.Replace('/', '\\')));
                // An existing file with the same name is removed first, so the packaged version
                // replaces it.
                FileClass.DelFile(distFile);
                FileClass.ByteToFile(distFile, sourse);
            }
            // Closing here ends the import's use of the stream opened in getUIData.
            lbw.Close();
            sr.Close();
        }

        /// <summary>
        /// Resolves both paths with Path.GetFullPath, which collapses . and .. segments, and tests
        /// whether path lies under baseDir. The root gets exactly one trailing separator, so a
        /// sibling such as GraphicsX does not pass as inside Graphics. Example: base C:\P\Graphics
        /// and path C:\P\Graphics\..\a.png resolve to C:\P\Graphics\ and C:\P\a.png, giving false.
        /// The comparison ignores case, and any exception from an invalid path yields false.
        /// </summary>
        private static bool isInsideFolder(string baseDir, string path)
        {
            try
            {
                // The separator the full paths are given with (under Mono '/').
                string root = Path.GetFullPath(baseDir).TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
                string full = Path.GetFullPath(path);
                return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
            }
            catch
            {
                return false;
            }
        }

        //制作UI
        public bool MakerUI(string filePath, string uiName = "备份UI", Bitmap bm = null, List<int> listID = null,List<string> listPath = null)
        {
            // Builds a package from the current project and writes it to filePath. It returns
            // false when there is no preview image, when a referenced file is missing, or when
            // writing fails. listID keeps only the custom UIs at those indexes, and listPath
            // becomes uiList for makeExUIData.
            data.UiName = uiName;
            data.Bitmap = ImageClass.SaveImageByte(bm);
            // Nothing is written when the preview bitmap yields no bytes.
            if (data.Bitmap == null) return false;
            //屏幕大小
            data.Width = TempVar.Pdata.Screen_hash.Width;
            data.Height = TempVar.Pdata.Screen_hash.Height;
            //屏幕UI
            data.Sys = (SystemData)ProjectClass.DeepCopy(TempVar.Pdata.System);
            data.GameVar = (GameVar)ProjectClass.DeepCopy(TempVar.Pdata.GameVar);
            data.GameVarEx = (GameVar)ProjectClass.DeepCopy(TempVar.Pdata.GameVarEx);
            data.GameStr = (GameStr)ProjectClass.DeepCopy(TempVar.Pdata.GameStr);
            if (listID != null)
            {
                List<CustomUIData> list_tUI = new List<CustomUIData>();
                for (int i = 0; i < data.Sys.CUIList.Count; i++)
                {
                    // Each kept UI's tips index is made relative to its own original index by
                    // subtracting i, and copyData adds the list length back at import; e.g. a UI
                    // at 3 whose tips UI is at 4 stores 1.
                    if (listID.Contains(i))
                    {
                        if (data.Sys.CUIList[i].Cuigs != null && data.Sys.CUIList[i].Cuigs.TipsUIIndex != 0)
                            data.Sys.CUIList[i].Cuigs.TipsUIIndex -= i;
                        list_tUI.Add(data.Sys.CUIList[i]);
                    }
                }
                // The filtered list replaces the copy's CUIList and keeps the original order.
                data.Sys.CUIList = list_tUI;
            }
            //初始化
            data.Files = new List<UIInput.FileItem>();
            // Resets the per-export lists and offset so that files from an earlier export on this
            // instance are not carried over.
            fileList = new List<string>();
            point = 0;
            this.uiList = listPath;
            makerWriteData();
            // makerWriteData records missing files instead of stopping, so the full list can be
            // shown here; the export then returns before anything is written.
            if (missedProjFiles != null && missedProjFiles.Count > 0)
            {
                StringBuilder sb = new StringBuilder();
                foreach (string file in missedProjFiles)
                {
                    sb.Append(file);
                    sb.Append("\n");
                }
                new MessageBoxEx_Big("提示", "缺少必要文件",
                "QAQ 导出UI需要的部分文件柳丁没有找到哦……\n如果确实不需要，请在【游戏设置】中去掉多余的设定。",
                sb.ToString(), 2, 0, false, "", "取消", "确定")
                { TopMost = true }.ShowDialog();
                return false;
            }
            //写文件
            return writeFiles(filePath);
        }
        /// <summary>
        /// Queues one referenced file for packing. The project-relative name goes to the missing
        /// list for the report when the file is absent. The absolute path goes to fileList, while
        /// makerItems builds a matching data.Files entry and advances point. A missing file is
        /// still queued, but MakerUI returns before writeFiles whenever the missing list is not
        /// empty, so it is never read.
        /// </summary>
        private void addFile(string path, FileName fn)
        {
            string name = path + fn.name;
            string fullPath = TempVar.Pdata.Project_path + "\\" + path + fn.name;

            // A path that names an existing folder, as when a setting names no file, adds nothing.
            if (Directory.Exists(fullPath))
            {
                return;
            }

            if (!File.Exists(fullPath))
            {
                missedProjFiles.Add(name);
            }
            data.Files.Add(UIComExClass.makerItems(fullPath, ref point));
            fileList.Add(fullPath);
        }

        /// <summary>
        /// 制作需要写入的UI文件，并检查需要的文件是否存在
        /// </summary>
        private void makerWriteData()
        {
            // Creates the category folders in the project first, so a path made of a folder prefix
            // alone points to an existing folder and addFile skips it.
            FileClass.BulidDir(TempVar.Pdata.Project_path + "\\Graphics\\Button");
            FileClass.BulidDir(TempVar.Pdata.Project_path + "\\Graphics\\System");
            FileClass.BulidDir(TempVar.Pdata.Project_path + "\\Graphics\\UI");
            FileClass.BulidDir(TempVar.Pdata.Project_path + "\\Graphics\\Background");
            FileClass.BulidDir(TempVar.Pdata.Project_path + "\\Graphics\\Other");
            FileClass.BulidDir(TempVar.Pdata.Project_path + "\\Graphics\\Half");
            // Cleared per export so the report covers only this run.
            if (missedProjFiles == null)
            {
                missedProjFiles = new List<string>();
            }
            else
            {
                missedProjFiles.Clear();
            }

            // The files queued here are the ones checkUIFiles verifies on import, under the same
            // folder prefixes.
            if (TempVar.Pdata.System.Title.IsLogo)
            {
                addFile("Graphics\\UI\\", TempVar.Pdata.System.Title.LogoPic);
            }
            //按钮组
            foreach (AvgButton b in TempVar.Pdata.System.Buttons)
            {
                addFile("Graphics\\Button\\", b.NoneImage);
                addFile("Graphics\\Button\\", b.MoveImage);
            }
            //CG鉴赏
            addFile("Graphics\\UI\\", TempVar.Pdata.System.CG.BackPic);
            addFile("Graphics\\System\\", TempVar.Pdata.System.CG.Nopic);
            //BGM鉴赏
            addFile("Graphics\\UI\\", TempVar.Pdata.System.BGM.BackPic);
            addFile("Graphics\\System\\", TempVar.Pdata.System.BGM.NoPic);
            //标题图
            addFile("Graphics\\Background\\", TempVar.Pdata.System.Title.TitlePic);
            //游戏菜单
            addFile("Graphics\\UI\\", TempVar.Pdata.System.GameMenu.BackPic);
            //存读档
            addFile("Graphics\\UI\\", TempVar.Pdata.System.Sldata.BackPic);
            //对话窗口
            addFile("Graphics\\UI\\", TempVar.Pdata.System.Talk.TalkWin.BackPic);
            addFile("Graphics\\UI\\", TempVar.Pdata.System.Talk.TalkWin.FacePic);
            addFile("Graphics\\UI\\", TempVar.Pdata.System.Talk.NameWinS.BackPic);
            //系统菜单
            addFile("Graphics\\UI\\", TempVar.Pdata.System.BackPlay.BackPic);
            //注释菜单
            addFile("Graphics\\UI\\", TempVar.Pdata.System.SystemMenu.BackPic);
            addFile("Graphics\\UI\\", TempVar.Pdata.System.SystemMenu.BarMove);
            addFile("Graphics\\UI\\", TempVar.Pdata.System.SystemMenu.BarNone);
            // A package whose name contains the backup marker, as MakerUI's default name does,
            // stops here without the extension UI files.
            if (data.UiName.Contains("备份")) return;
            makeExUIData();
        }

        /// <summary>
        /// Queues the image files of the extension UIs. An explicit uiList is packed from
        /// Graphics\Other by file name; otherwise the custom UIs are scanned for ChaMenu images and
        /// for picture and checkbox controls. In both cases lifePath, when set, is added, along
        /// with the files UIComExClass.AddExtraFile finds for each custom UI.
        /// </summary>
        private void makeExUIData()
        {
            if (uiList != null)
            {
                foreach (string uiName in uiList)
                {
                    addFile("Graphics\\Other\\",
                        new FileName(FileName.typeF.other, FileClass.getSubFileName(uiName)));
                }
            }
            else
                //添加系统UI使用到的扩展UI
                foreach (CustomUIData uiData in data.Sys.CUIList)
                {
                    //立绘
                    if (uiData.Type == CustomUIData.customUIType.ChaMenu)
                    {
                        // ChaMenu image paths are taken relative to Graphics\ rather than
                        // Graphics\Other\.
                        addFile("Graphics\\", new FileName(FileName.typeF.other, uiData.ChaAttributes.HalfImage.ImagePath));
                        addFile("Graphics\\", new FileName(FileName.typeF.other, uiData.ChaAttributes.BgImage.ImagePath));
                    }
                    foreach (CustomUIItem cui in uiData.ControlList)
                    {
                        if (cui.Type == CustomUIItem.controlType.Picture)
                        {
                            //动态文本被设置为图片类控件的RichText，不需要处理
                            if (!cui.IsUserString)
                            {
                                addFile("Graphics\\Other\\", new FileName(FileName.typeF.other, cui.ImagePath1));
                            }
                            continue;
                        }
                        if (cui.Type == CustomUIItem.controlType.Checkbox)
                        {
                            // A checkbox packs both of its images.
                            addFile("Graphics\\Other\\", new FileName(FileName.typeF.other, cui.ImagePath1));
                            addFile("Graphics\\Other\\", new FileName(FileName.typeF.other, cui.ImagePath2));
                            continue;
                        }
                    }
                }
            if (!lifePath.Equals(""))
                addFile("Graphics\\UI\\", new FileName(FileName.typeF.other, lifePath));
            //添加扩展UI自身使用到的扩展UI
            foreach (CustomUIData uiData in data.Sys.CUIList)
            {
                // AddExtraFile gets the same Files, fileList and missing lists and point by ref,
                // so its entries continue the shared offsets and order.
                UIComExClass.AddExtraFile(uiData, data.Files, fileList, missedProjFiles, ref point);
            }
        }
        /// <summary>
        /// Writes the package: first the bytes of data.writeData, then each queued file's bytes
        /// back to back with no separators, in fileList order, which LoadFile reads back using the
        /// lengths stored in data.Files. FileMode.Create truncates an existing file.
        /// BinaryWriter.Write(byte[]) adds no length prefix, so for getUIData to read this back,
        /// the bytes from writeData have to begin with their own 4-byte length. Any exception
        /// returns false.
        /// </summary>
        private bool writeFiles(string filePath)
        {
            try
            {
                FileStream fs;
                fs = new FileStream(filePath, FileMode.Create);
                //初始化写入器
                BinaryWriter mbw = new BinaryWriter(fs);
                mbw.Seek(0, SeekOrigin.Begin);
                //写入数据
                mbw.Write(data.writeData());
                //写入文件
                for (int i = 0; i < fileList.Count; i++)
                {
                    // Each file is read whole from disk at write time, so its size must still
                    // match the length recorded when it was queued.
                    mbw.Write(FileClass.FileToByte(fileList[i]));
                }
                //输出
                mbw.Flush();
                //关闭
                mbw.Close();
                fs.Close();
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
