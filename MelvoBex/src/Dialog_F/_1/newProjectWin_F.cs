/*
 * Backs the new-project dialog. It fills the resolution list from ProjectClass.GetScreenHash,
 * proposes a free project folder, validates the form and calls ProjectClass.bulidProject. Choosing
 * a resolution updates a hint label and rebuilds the UI list from .oui files in RTP\UI whose size
 * matches. UIList and OUIFileList are filled in step, so one cboUI index selects both the preview
 * data and the file path passed to the build. InitR_P_ must run first, because every other method
 * reaches the form through main.
 */
using MelvoBex.Dialog._1;
using MelvoBex.Root;
using DataStructure;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace MelvoBex.Dialog_F._1
{
    public class newProjectWin_F
    {
        private newProjectWin main;
        /// <summary>
        /// Parallel to OUIFileList: entry i of UIList was read from file i of OUIFileList.
        /// </summary>
        private List<UIInput> UIList = new List<UIInput>();
        private List<String> OUIFileList = new List<string>();

        /// <summary>
        /// 窗口初始化
        /// </summary>
        /// <param name="m"></param>
        public void InitR_P_(newProjectWin m)
        {
            main = m;

            string str;
            ScreenHash[] screenhash = ProjectClass.GetScreenHash();
            foreach (ScreenHash s in screenhash)
            {
                // Pads the scale to 6 columns and the width to 4 so entries line up, e.g. "16:9
                // 960  * 540". Items are added in ScreenHash order, so the combo index doubles as
                // the ScreenHash index used by selectChange and bulidProject.
                str = string.Format("{0,-6}", s.Scale) + string.Format("{0,-4}", s.Width) + " * " + string.Format("{0,-4}", s.Height);
                main.comboBox1.Items.Add(str + (s.Width == 960 ? "(推荐)" : s.Width == 540 ? "(竖版)" : ""));
            }

        }

        /// <summary>
        /// 获取第一个未被占用的游戏目录名
        /// </summary>
        /// <returns></returns>
        public string projectName() {
            RegistryUser reg = new RegistryUser();
            string workDir;
            int i;
            // A saved project root from the registry wins; otherwise the tool falls back to an
            // MelvoBex folder under the work directory.
            if (reg.readREG("saveProject") != null)
            {
                // Probes 我的游戏1, 我的游戏2 and onward, and returns the first path that is not an
                // existing directory; the loop ends only by returning.
                workDir = (string)reg.readREG("saveProject");
                i = 1;
                while (true)
                {
                    if (!System.IO.Directory.Exists(workDir + "\\我的游戏" + i))
                    {
                        return workDir + "\\我的游戏" + i;
                    }
                    i++;
                }
            }
            else
            {
                workDir = RegistryUser.GetWorkDir() + "\\MelvoBex";
                // The fallback root is created before probing.
                FileClass.BulidDir(workDir);
                i = 1;
                while (true)
                {
                    if (!System.IO.Directory.Exists(workDir + "\\我的游戏" + i))
                    {
                        return (workDir + "\\我的游戏" + i);
                    }
                    i++;
                }
            }
        }

        /// <summary>
        /// 处理输入和参数
        /// </summary>
        public void EnterClick(object sender, EventArgs e)
        {
            // Checks stop at the first problem: a resolution must be chosen, the title and path
            // must be non-empty, an existing folder needs confirmation, and the title must contain
            // no forbidden character.
            if (main.comboBox1.SelectedIndex < 0)
            {
                MessageBox.Show("请选择分辨率:>", "提醒", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            if (main.textBox1.Text.Length < 1)
            {
                MessageBox.Show("请填写游戏标题:>", "提醒", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            if (main.textBox2.Text.Length < 1)
            {
                MessageBox.Show("请输入正确工程路径:>", "提醒", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // An existing folder only triggers a warning; choosing OK continues to bulidProject on
            // the same path.
            if(System.IO.Directory.Exists(main.textBox2.Text))
            {
                    if(MessageBox.Show("已存在同名文件夹强行新建将会覆盖原来的工程\n" + "是否继续？",
                        "提醒", MessageBoxButtons.OKCancel,MessageBoxIcon.Warning) == DialogResult.Cancel)
                    {
                        return;
                    }
            }
            // The character class rejects @, $, /, :, *, ?, double quote, <, > and | anywhere in
            // the title.
            if(System.Text.RegularExpressions.Regex.IsMatch(main.textBox1.Text,@"[@$\/:*?""<>|]"))
            {
                MessageBox.Show("游戏名请不要使用 @$\\/:*?\"<>|", "提醒", 
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // Clearing the text when the box is unchecked makes the static
            // newProjectWin.signEncode empty in that case.
            if (!main.signEncodeCheckBox.Checked)
            { main.signEncodeText.Text = ""; }
            newProjectWin.signEncode = main.signEncodeText.Text;
            bool rtp = main.chbRTP.Checked;
            // The UI file is taken by cboUI's index from OUIFileList, or null when no UI matched
            // and only the placeholder is listed.
            main.OK = ProjectClass.bulidProject(main.textBox2.Text, main.textBox1.Text,
                main.comboBox1.SelectedIndex, rtp,OUIFileList.Count>0?OUIFileList[main.cboUI.SelectedIndex]:null);
        }

        /// <summary>
        /// 选择存储路径
        /// </summary>
        public void BrowPath() {

            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            folderBrowserDialog.ShowNewFolderButton = true;
            folderBrowserDialog.Description = "请选择新建工程路径";
            // Starts the browser at the current path cut after its last backslash; with no
            // backslash this is an empty string.
            folderBrowserDialog.SelectedPath = main.textBox2.Text.Substring(0,main.textBox2.Text.LastIndexOf("\\")+1);
            if(folderBrowserDialog.ShowDialog() == DialogResult.OK )
            {
                // When the first backslash is the last character, as in a drive root like D:\, the
                // title is appended directly; otherwise a separator is inserted.
                if (folderBrowserDialog.SelectedPath.IndexOf("\\") == folderBrowserDialog.SelectedPath.Length - 1)
                {
                    main.textBox2.Text = folderBrowserDialog.SelectedPath + main.textBox1.Text;
                }
                else
                {
                    main.textBox2.Text = folderBrowserDialog.SelectedPath + "\\" + main.textBox1.Text;
                }
                LogClass.AddLog(LogClass.操作类型.鼠标单击, "改变存储路径", "路径：" + main.textBox2.Text);
            }
            else
                LogClass.AddLog(LogClass.操作类型.鼠标单击, "改变存储路径", "取消");

        }

        public void selectChange()
        {
            int i= main.comboBox1.SelectedIndex;
            if (i < 0) return;
            ScreenHash sh = ProjectClass.GetScreenHash()[i];
            // Left is reset to 220 before each case shifts it, so offsets do not pile up across
            // selections.
            main.lblMsg.Left = 220;
            if (sh.Width == 960 && sh.Height == 540)
            {
                main.lblMsg.Text = "资源最全、最完美的分辨率";
            }
            else if (sh.Width == 1024 && sh.Height == 576)
            {
                main.lblMsg.Text = "此分辨率素材库资源少，默认UI请去库中下载";
                main.lblMsg.Left -= 48;
                main.lblMsg.ForeColor = Color.Red;
            }
            else if (sh.Width == 1280 && sh.Height == 720)
            {
                main.lblMsg.Text = "画面精致，但是游戏体积大，影响传播";
                main.lblMsg.Left -= 40;
            }
            else if (sh.Width == 1366 && sh.Height == 768)
            {
                main.lblMsg.Text = "此分辨率没有素材库和UI资源";
                main.lblMsg.Left += 132;
                main.lblMsg.ForeColor = Color.Red;
            }
            else if (sh.Width == 640 && sh.Height == 480)
            {
                main.lblMsg.Text = "尺寸较小，落后于时代，且没有素材库和UI资源";
                main.lblMsg.Left += 36;
                main.lblMsg.ForeColor = Color.Red;
            }
            else if (sh.Width == 800 && sh.Height == 600)
            {
                main.lblMsg.Text = "复古的分辨率，移动端体验欠佳";
                main.lblMsg.Left -= 5;
            }
            else if (sh.Width == 1024 && sh.Height == 768)
            {
                main.lblMsg.Text = "在部分设备上，无法看到全屏，且没有素材库和UI资源";
                main.lblMsg.ForeColor = Color.Red;
            }
            else if (sh.Width == 540 && sh.Height == 960)
            {
                main.lblMsg.Text = "竖版的分辨率和手机更配哦";
            }

            BindUIList(sh);
        }

        /// <summary>
        /// 绑定UI列表
        /// </summary>
        private void BindUIList(ScreenHash sh)
        {
            UIList.Clear();
            OUIFileList.Clear();
            main.cboUI.Items.Clear();
            string Dir = Application.StartupPath + "\\RTP\\UI";
            if (!System.IO.Directory.Exists(Dir))
            {
                FileClass.BulidDir(Dir);
            }
            // The final order comes from List.Sort with the default string comparer, so cboUI
            // lists matching UIs in sorted path order.
            string[] files = System.IO.Directory.GetFiles(Dir);
            string[] NewFiles = new string[files.Length];
            int start = 0;
            for (int i = files.Length - 1; i >= 0; i--)
            {
                NewFiles[start] = files[i];
                start++;
            }
            files = NewFiles;

            List<string> listStr = new List<string>();
            listStr.AddRange(files);
            listStr.Sort();
            files = listStr.ToArray();

            foreach (string fpath in files)
            {
                // Only files that getEndFile reports as oui are read; each is kept only when its
                // width and height equal the chosen resolution.
                if (FileClass.getEndFile(fpath) != "oui") continue;
                UIClass uic = new UIClass();
                UIInput ui = uic.getUIData(fpath, true);
                if (ui.Width == sh.Width && ui.Height == sh.Height)
                {
                    UIList.Add(ui);
                    OUIFileList.Add(fpath);
                }
            }
            for (int i = 0; i < UIList.Count; i++)
            {
                if (UIList[i] != null)
                    main.cboUI.Items.Add(UIList[i].UiName);
            }

            // With no match a placeholder item keeps index 0 selectable while UIList stays empty,
            // which priviewUI and EnterClick check.
            if (UIList.Count == 0)
                main.cboUI.Items.Add("无");
            main.cboUI.SelectedIndex = 0;
        }

        /// <summary>
        /// 预览UI
        /// </summary>
        public void priviewUI() {

            // Shows the selected UI's bitmap, scaled by ZoomBitmapEX with a 480x270 target, in a
            // borderless modal window; priviewUI returns once that window closes.
            if (UIList.Count == 0) return;
            UIInput ui = UIList[main.cboUI.SelectedIndex];
            Image image = ImageClass.BytesToBitmap(ui.Bitmap);
            Bitmap bm = ImageClass.ZoomBitmapEX(image, 480, 270);
            Form f = new Form();
            f.BackColor = Color.Black;
            f.FormBorderStyle = FormBorderStyle.None;
            f.Size = new Size(bm.Width, bm.Height);
            f.MaximizeBox = false;
            f.MinimizeBox = false;
            f.ShowInTaskbar = false;
            f.BackgroundImage = bm;
            // The window places itself on Load and closes as soon as the mouse leaves it.
            f.Load += preWin_Load;
            f.MouseLeave += preWin_MouseLeave;
            f.ShowDialog();


        }

        /// <summary>
        /// X follows the dialog's left edge plus the preview label's offset; Y is half the
        /// difference between the main form's height and the window's, e.g. 720 and 270 give 225.
        /// </summary>
        private void preWin_Load(object sender, EventArgs e)
        {
            ((Form)sender).Location = new Point(main.Left + main.lblPreviewUI.Left, (TempVar.MainForm.Height - ((Form)sender).Height) / 2);
        }

        /// <summary>
        /// 当预览窗中的鼠标离开时
        /// </summary>
        private void preWin_MouseLeave(object sender, EventArgs e)
        {
            ((Form)sender).Close();
        }

    }

}
