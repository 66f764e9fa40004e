/*
 * Drives the custom UI export dialog. The grid lists the system's CUIList with a check cell in
 * column 0, and the user picks a save path, a name and a preview image. The preview comes either
 * from getPreviewBitmap, which renders a system screen, or from selectPic, which loads a file;
 * both store it in the shared bitmap field that outUI passes on. outUI checks its inputs and
 * collects the checked row indices. If any checked UI contains an index or string control, it
 * first runs UIExOutBox to gather extra pictures, and then calls UIClass.MakerUI.
 */
using System;
using System.Collections.Generic;
using MelvoBex.Root;
using DataStructure;
using System.Windows.Forms;
using MelvoBex.Control.SystemData;
using MelvoBex.Dialog._7;
using System.Drawing;

namespace MelvoBex.Dialog_F._7
{
    public class UIOutBox_F
    {
        /// <summary>
        /// 主窗口
        /// </summary>
        private MelvoBex.Dialog._7.UIOutBox main;
        /// <summary>
        /// 临时变量
        /// </summary>
        private Bitmap bitmap;
        public int defaultI = 0;

        /// <summary>
        /// 构造函数 初始化实例对象
        /// </summary>
        /// <param name="uib"></param>
        public UIOutBox_F(MelvoBex.Dialog._7.UIOutBox uib)
        {
            main = uib;
        }

        /// <summary>
        /// 初始化窗口
        /// </summary>
        public void inite()
        {
            bindData();
        }

        /// <summary>
        /// 数据绑定
        /// </summary>
        private void bindData()
        {
            // Grid row i shows CUIList[i], and outUI relies on that pairing when it turns checked
            // rows into indices.
            main.dataGridView1.DataSource = TempVar.Pdata.System.CUIList;
        }

        /// <summary>
        /// 选择路径
        /// </summary>
        public void selectPath()
        {
            // Nothing is written here; the chosen path goes into txtPath and its name, taken
            // through FileClass.getFileNameEx, prefills the UI name.
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "橙光UI文件 (*.oui)|*.oui";
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                main.txtPath.Text = sfd.FileName;
                main.txtUIName.Text = FileClass.getFileNameEx(sfd.FileName);
            }
        }

        /// <summary>
        /// 选择预览图类型
        /// </summary>
        public void selectPicType()
        {
            // Each panel is shown only while its radio button is checked.
            main.panel1.Visible = main.rdoDefault.Checked;
            main.panel2.Visible = main.rdoPoint.Checked;
        }

        /// <summary>
        /// 选择预览图
        /// </summary>
        public void selectPic()
        {
            OpenFileDialog sfd = new OpenFileDialog();
            sfd.Filter = "图像文件(*.png,*.jpg,*.bmp,*.ico)|*.png;*.jpg;*.bmp;*.ico";
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                main.txtPicPath.Text = FileClass.getFileName(sfd.FileName);

                // The loaded image is both displayed and kept in bitmap, so the picture-mode
                // export has it.
                Bitmap tmpBitmap = (Bitmap)ImageClass.loadImage(sfd.FileName);
                main.picBox.Image = tmpBitmap;
                bitmap = tmpBitmap;
            }
        }

        /// <summary>
        /// 输出UI
        /// </summary>
        public void outUI()
        {
            // Checks run in order (path, then name, then preview image), and the first failure
            // shows a message and stops. Text made only of spaces counts as empty.
            if (main.txtPath.Text.Trim() == "")
            {
                MessageBox.Show("请选择保存路径~");
                main.btnSelectPath.Focus();
            }
            else if (main.txtUIName.Text.Trim() == "")
            {
                MessageBox.Show("赐给UI个名称吧~");
                main.txtUIName.Focus();
            }
            else
            {
                // In default mode, bitmap is whatever getPreviewBitmap or selectPic last stored,
                // and it is null if neither has run.
                if (main.rdoDefault.Checked)
                {
                }
                else
                {
                    if (main.picBox.Image == null)
                    {
                        MessageBox.Show("预览图不能为空~");
                        return;
                    }
                    bitmap = (Bitmap)main.picBox.Image;
                }

                UIClass ui = new UIClass();
                // lifePath comes from the LifeTextButton text, passed through
                // FileClass.getFileName.
                ui.lifePath = FileClass.getFileName(main.LifeTextButton.TextEX);

                List<int> list = new List<int>();
                for (int i = 0; i < main.dataGridView1.RowCount; i++)
                {
                    // Column 0 is the check cell, and a null value counts as unchecked. The row
                    // number is stored as the CUIList index.
                    if (main.dataGridView1.Rows[i].Cells[0].Value != null && (bool)main.dataGridView1.Rows[i].Cells[0].Value)
                        list.Add(i);
                }

                bool useIndex = false;
                // The loop checks every selected UI, so one matching UI is enough. For example,
                // with rows 0 and 3 checked and only row 3 using an index button, useIndex becomes
                // true.
                for (int i = 0; i < list.Count; i++)
                {//判断
                    if (isUseIndex(TempVar.Pdata.System.CUIList[list[i]]))
                    {
                        useIndex = true;
                    }
                }

                if (useIndex)
                {//目标是否使用下标
                    UIExOutBox uiex = new UIExOutBox();
                    // The extra dialog is modal. If it closes without isOk, the export is
                    // abandoned without a message.
                    uiex.ShowDialog();
                    //无选择则终止
                    if (!uiex.isOk) return;

                    List<string> picPaths = uiex.otherPicName;

                    // Only this path passes extra picture paths; the branch below passes null in
                    // their place.
                    if (ui.MakerUI(main.txtPath.Text.Trim(), main.txtUIName.Text.Trim(), bitmap, list, picPaths))
                    {
                        // Success closes this dialog, while failure leaves it open so the user can
                        // retry.
                        MessageBox.Show("导出成功！", "提示");
                        main.Close();
                    }
                    else
                    {
                        MessageBox.Show("导出失败！", "提示");
                    }
                }
                else if (ui.MakerUI(main.txtPath.Text.Trim(), main.txtUIName.Text.Trim(), bitmap, list, null))
                {
                    MessageBox.Show("导出成功！", "提示");
                    main.Close();
                }
                else
                {
                    MessageBox.Show("导出失败！", "提示");
                }
            }
        }

        /// <summary>
        /// 判断是否使用下标按钮
        /// </summary>
        /// <param name="uiData"></param>
        /// <returns></returns>
        private bool isUseIndex(CustomUIData uiData)
        {
            // Returns true at the first control that is a ShineButton or StateButton with
            // IsUserIndex, or an Input with IsUserString; otherwise it returns false.
            foreach (CustomUIItem uiItem in uiData.ControlList)
            {
                if (uiItem.Type == CustomUIItem.controlType.ShineButton
                    && uiItem.IsUserIndex)
                {
                    return true;
                }
                if (uiItem.Type == CustomUIItem.controlType.Input
                    && uiItem.IsUserString)
                {
                    return true;
                }
                if (uiItem.Type == CustomUIItem.controlType.StateButton
                    && uiItem.IsUserIndex)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 获取预览图
        /// </summary>
        public void getPreviewBitmap()
        {
            // When no screen radio is checked, bp stays null and the preview and bitmap are both
            // cleared.
            Bitmap bp = null;
            if (main.rdoTitle.Checked)
            {//标题
                // The title screen draws from the "Background" folder, and every other screen
                // draws from "UI".
                bp = ProjectClass.getSysBitmap(TempVar.Pdata.System.Title.TitlePic.name
                    , TempVar.Pdata.System.Title.ButtonsEx, "Background");
            }
            else if (main.rdoMenu.Checked)
            {//菜单
                bp = ProjectClass.getSysBitmap(TempVar.Pdata.System.GameMenu.BackPic.name
                    , TempVar.Pdata.System.GameMenu.ButtonsEx, "UI");
            }
            else if (main.rdoReplay.Checked)
            {//回放
                AvgButtonIndex[] gbtns = {
                    TempVar.Pdata.System.BackPlay.CloseEx                     
                };
                bp = ProjectClass.getSysBitmap(TempVar.Pdata.System.BackPlay.BackPic.name
                    , gbtns, "UI");
            }
            else if (main.rdoCG.Checked)
            {//CG
                // One button per column, each starting from ProjectClass.DeepCopy of BackButtonEx.
                // Column i sits at button X + i × SpanCol + Viewport.X; for example, X 10, SpanCol
                // 100 and Viewport.X 20 give 30, 130 and 230. Every copy's Y is button Y +
                // Viewport.Y.
                AvgButtonIndex[] gbtns = new AvgButtonIndex[TempVar.Pdata.System.CG.Column];
                for (int i = 0; i < gbtns.Length; i++)
                {
                    gbtns[i] = (AvgButtonIndex)ProjectClass.DeepCopy(TempVar.Pdata.System.CG.BackButtonEx);
                    gbtns[i].X = TempVar.Pdata.System.CG.BackButtonEx.X
                        + i * TempVar.Pdata.System.CG.SpanCol
                        + TempVar.Pdata.System.CG.Viewport.X;
                    gbtns[i].Y = TempVar.Pdata.System.CG.BackButtonEx.Y
                        + TempVar.Pdata.System.CG.Viewport.Y;
                }
                bp = ProjectClass.getSysBitmap(TempVar.Pdata.System.CG.BackPic.name
                    , gbtns, "UI");
            }
            else if (main.rdoBGM.Checked)
            {
                // The BGM screen lays out its buttons with the same per-column offset formula as
                // the CG screen.
                AvgButtonIndex[] gbtns = new AvgButtonIndex[TempVar.Pdata.System.BGM.Column];
                for (int i = 0; i < gbtns.Length; i++)
                {
                    gbtns[i] = (AvgButtonIndex)ProjectClass.DeepCopy(TempVar.Pdata.System.BGM.ButtonEx);
                    gbtns[i].X = TempVar.Pdata.System.BGM.ButtonEx.X
                        + i * TempVar.Pdata.System.BGM.SpanCol
                        + TempVar.Pdata.System.BGM.Viewport.X;
                    gbtns[i].Y = TempVar.Pdata.System.BGM.ButtonEx.Y
                        + TempVar.Pdata.System.BGM.Viewport.Y;
                }
                bp = ProjectClass.getSysBitmap(TempVar.Pdata.System.BGM.BackPic.name
                    , gbtns, "UI");
            }

            // The rendered image is shared with bitmap so that a default-mode export uses it.
            main.picDefault.Image = bitmap = bp;
            main.picDefault.Refresh();
        }

        /// <summary>
        /// 自定义按钮点击
        /// </summary>
        public void addListClick()
        {
            // The window widens by 308 pixels and moves left by 154, so it grows evenly on both
            // sides; collapsing reverses both steps. For example, X 400 and width 500 become X 246
            // and width 808. The button text decides which direction applies.
            int w = 308;
            if (main.btnAddList.Text == ">添加列表")
            {
                main.btnAddList.Text = "<添加列表";
                main.Width += w;
                main.Location = new Point(main.Location.X - w / 2, main.Location.Y);
            }
            else
            {
                main.btnAddList.Text = ">添加列表";
                main.Width -= w;
                main.Location = new Point(main.Location.X + w / 2, main.Location.Y);
            }
        }
    }
}
