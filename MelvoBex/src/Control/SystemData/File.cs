/*
 * Lays out the save/load screen editor. It has a preview picture box and groups for the
 * background, save button, close button, save area and what each save button shows. Each control
 * forwards its value to File_F. File_F is created only in update, so update must run before the
 * controls are used.
 */
using System.Windows.Forms;
using DataStructure;
using MelvoBex.Dialog._2;
using MelvoBex.Root;
using static MelvoBex.Control.SystemData.PageLayout;

namespace MelvoBex.Control.SystemData
{
    /// <summary>
    /// The save/load screen tab of SystemWin: a preview to drag the parts in and their settings.
    /// Every control forwards to File_F, which update() builds over SystemWin.systemData.Sldata.
    /// </summary>
    public class File : UserControl
    {
        public File_F function;
        /// <summary>
        /// The data as it was when the tab was first shown in this window; reNew goes back to it.
        /// </summary>
        public FileData beforeFileData;
        public PictureBox pictureBox1;
        public TextButton txtBtnBackPic, txtBtnSave, txtBtnClose;
        public NumericUpDown nudMaxSave, nudNameX, nudNameY, nudDateX, nudDateY, nudPicX, nudPicY, nudPicZoom,
            nudCloseX, nudCloseY, nudoX, nudoY, nudWidth, nudHeight, nudMaxCol, nudRowSpan, nudColSpan;
        public CheckBox chbShowName, chbShowDate, chbShowPic;

        public File()
        {
            Size = new System.Drawing.Size(740, 430);
            pictureBox1 = Pic(this, 3, 3, 480, 270);
            // Paint and MouseMove can fire before update has created function, so they do nothing
            // until then.
            pictureBox1.Paint += (s, e) => { if (function != null) function.DrawAll(e.Graphics); };
            pictureBox1.MouseDown += (s, e) => function.mouseDown(pictureBox1, e);
            pictureBox1.MouseMove += (s, e) => { if (function != null) function.mouseMove(pictureBox1, e); };
            pictureBox1.MouseUp += (s, e) => function.mouseUp(pictureBox1);

            GroupBox g = Group(this, "存档界面", 490, 3, 245, 100);
            Label(g, "背景图", 8, 18); txtBtnBackPic = TextBtn(g, 90, 18, 1, "UI", (s, e) => function.setBackPic(txtBtnBackPic.returns[0]));
            // The button picker returns its pick as text, and it is parsed to an int before it
            // reaches File_F.
            Label(g, "存档按钮", 8, 45); txtBtnSave = TextBtn(g, 90, 45, 4, "Button", (s, e) => function.setSaveBtn(int.Parse(txtBtnSave.returns[0])));
            Label(g, "最大存档数", 8, 72); nudMaxSave = Num(g, 90, 72, 1, 100, (s, e) => function.setMaxSave((int)nudMaxSave.Value));

            g = Group(this, "关闭按钮", 490, 106, 245, 75);
            txtBtnClose = TextBtn(g, 8, 18, 4, "Button", (s, e) => function.setCloseBtn(int.Parse(txtBtnClose.returns[0])));
            // The second handler on each coordinate box tells File_F which part the box belongs
            // to: 0 the save area, 1 the close button, 2 the story name, 3 the date, 4 the
            // thumbnail.
            Label(g, "X", 8, 46); nudCloseX = Num(g, 25, 46, -2000, 2000, (s, e) => function.setCloseXY((int)nudCloseX.Value, (int)nudCloseY.Value), (s, e) => function.setSelect(1));
            Label(g, "Y", 90, 46); nudCloseY = Num(g, 107, 46, -2000, 2000, (s, e) => function.setCloseXY((int)nudCloseX.Value, (int)nudCloseY.Value), (s, e) => function.setSelect(1));

            g = Group(this, "存档区域", 490, 184, 245, 130);
            Label(g, "X", 8, 18); nudoX = Num(g, 25, 18, -2000, 2000, (s, e) => function.setViewportXY((int)nudoX.Value, (int)nudoY.Value), (s, e) => function.setSelect(0));
            Label(g, "Y", 90, 18); nudoY = Num(g, 107, 18, -2000, 2000, (s, e) => function.setViewportXY((int)nudoX.Value, (int)nudoY.Value), (s, e) => function.setSelect(0));
            // Width and height are sent together and start at 1, so the save area cannot be set to
            // zero size here.
            Label(g, "宽", 8, 45); nudWidth = Num(g, 25, 45, 1, 2000, (s, e) => function.setViewportWH((int)nudWidth.Value, (int)nudHeight.Value), (s, e) => function.setSelect(0));
            Label(g, "高", 90, 45); nudHeight = Num(g, 107, 45, 1, 2000, (s, e) => function.setViewportWH((int)nudWidth.Value, (int)nudHeight.Value), (s, e) => function.setSelect(0));
            // Column count and both spacings call updateSaveBtns without a value, so the save
            // button grid is laid out again on each change.
            Label(g, "最大列数", 8, 72); nudMaxCol = Num(g, 70, 72, 1, 20, (s, e) => function.updateSaveBtns());
            Label(g, "行间距", 8, 99); nudRowSpan = Num(g, 70, 99, -2000, 2000, (s, e) => function.updateSaveBtns());
            Label(g, "列间距", 130, 99); nudColSpan = Num(g, 180, 99, -2000, 2000, (s, e) => function.updateSaveBtns());

            g = Group(this, "存档按钮内容", 3, 280, 480, 100);
            chbShowName = Check(g, "剧情名", 8, 18, (s, e) => function.setShowName(chbShowName.Checked));
            nudNameX = Num(g, 90, 18, -2000, 2000, (s, e) => function.setNameXY((int)nudNameX.Value, (int)nudNameY.Value), (s, e) => function.setSelect(2));
            nudNameY = Num(g, 150, 18, -2000, 2000, (s, e) => function.setNameXY((int)nudNameX.Value, (int)nudNameY.Value), (s, e) => function.setSelect(2));
            chbShowDate = Check(g, "日期", 8, 45, (s, e) => function.setShowDate(chbShowDate.Checked));
            nudDateX = Num(g, 90, 45, -2000, 2000, (s, e) => function.setDateXY((int)nudDateX.Value, (int)nudDateY.Value), (s, e) => function.setSelect(3));
            nudDateY = Num(g, 150, 45, -2000, 2000, (s, e) => function.setDateXY((int)nudDateX.Value, (int)nudDateY.Value), (s, e) => function.setSelect(3));
            chbShowPic = Check(g, "缩略图", 8, 72, (s, e) => function.setShowMinPic(chbShowPic.Checked));
            nudPicX = Num(g, 90, 72, -2000, 2000, (s, e) => function.setMinPicXY((int)nudPicX.Value, (int)nudPicY.Value), (s, e) => function.setSelect(4));
            nudPicY = Num(g, 150, 72, -2000, 2000, (s, e) => function.setMinPicXY((int)nudPicX.Value, (int)nudPicY.Value), (s, e) => function.setSelect(4));
            // The thumbnail zoom is a percentage from 1 to 100, and changing it also selects the
            // thumbnail (part 4).
            Label(g, "缩放%", 215, 72); nudPicZoom = Num(g, 260, 72, 1, 100, (s, e) => function.setMinPicZoom((int)nudPicZoom.Value), (s, e) => function.setSelect(4));

            Btn(this, "复位", 490, 320, (s, e) => function.reNew());
            Btn(this, "预览", 570, 320, (s, e) => function.preview());
        }

        public void update()
        {
            // Only the first call takes a copy. Later calls keep that earlier copy even if Sldata
            // has changed since.
            if (beforeFileData == null) beforeFileData = (FileData)ProjectClass.DeepCopy(SystemWin.systemData.Sldata);
            // Each update makes a new File_F over SystemWin.systemData.Sldata and runs init on it.
            function = new File_F(this, SystemWin.systemData.Sldata);
            function.init();
        }
    }
}
