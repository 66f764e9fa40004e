/*
 * Builds a dialog for laying out the CG gallery screen. It has a preview picture box and groups of
 * file pickers and number boxes. Every control only forwards its value to CGUISet_F, which holds
 * the gallery data being edited and draws and hit-tests the preview. The caller's CGAppreciate is
 * deep-copied before CGUISet_F gets it, so the caller's object stays unchanged whatever is edited
 * here.
 */
using System.Windows.Forms;
using DataStructure;
using MelvoBex.Root;
using static MelvoBex.Control.SystemData.PageLayout;

namespace MelvoBex.Control.SystemData
{
    /// <summary>
    /// The CG gallery screen editor opened from the CG tab. It edits a copy of the gallery data;
    /// OK (makeCG) hands the copy back through returnCG and isOk.
    /// </summary>
    public class CGUISet : Form
    {
        public CGUISet_F function;
        public bool isOk = false;
        public CGAppreciate returnCG;
        public PictureBox pictureBox1;
        public TextButton txtBtnBackPic, txtBtnBackBtn, txtBtnClose, txtBtnNonePic;
        public NumericUpDown nudMaxCol, nudRowSpan, nudColSpan, nudCloseX, nudCloseY, nudMsgX, nudMsgY, nudPicX, nudPicY, nudZoom,
            nudoX, nudoY, nudWidth, nudHeight;
        public CheckBox chbShowMsg;

        public CGUISet(CGAppreciate cg)
        {
            Text = "CG鉴赏界面设置";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(745, 395);
            pictureBox1 = Pic(this, 3, 3, 480, 270);
            // These handlers run only once the form is shown, and by then function has been
            // assigned at the end of the constructor.
            pictureBox1.Paint += (s, e) => function.DrawAll(e.Graphics);
            pictureBox1.MouseDown += (s, e) => function.mouseDown(pictureBox1, e);
            pictureBox1.MouseMove += (s, e) => function.mouseMove(pictureBox1, e);
            pictureBox1.MouseUp += (s, e) => function.mouseUp(pictureBox1);

            GroupBox g = Group(this, "界面", 490, 3, 250, 130);
            Label(g, "背景图", 8, 18); txtBtnBackPic = TextBtn(g, 95, 18, 1, "UI", (s, e) => function.setBackPic(txtBtnBackPic.returns[0]));
            // The button picker returns its choice as text, and it is parsed to an int index
            // before it reaches setCGBtn.
            Label(g, "鉴赏按钮", 8, 45); txtBtnBackBtn = TextBtn(g, 95, 45, 4, "Button", (s, e) => function.setCGBtn(int.Parse(txtBtnBackBtn.returns[0])));
            Label(g, "未开启图片", 8, 72); txtBtnNonePic = TextBtn(g, 95, 72, 1, "System", (s, e) => function.setPic(txtBtnNonePic.returns[0]));
            Label(g, "关闭按钮", 8, 99); txtBtnClose = TextBtn(g, 95, 99, 4, "Button", (s, e) => function.setCloseBtn(int.Parse(txtBtnClose.returns[0])));

            g = Group(this, "坐标", 490, 136, 250, 210);
            Label(g, "关闭按钮", 8, 18);
            // Each coordinate box has two handlers. The first sends both X and Y together. The
            // second passes setSelect the number of the part the box belongs to: 0 the viewport
            // area, 1 the close button, 2 the text, 3 the picture.
            nudCloseX = Num(g, 70, 18, -2000, 2000, (s, e) => function.setCloseXY((int)nudCloseX.Value, (int)nudCloseY.Value), (s, e) => function.setSelect(1));
            nudCloseY = Num(g, 130, 18, -2000, 2000, (s, e) => function.setCloseXY((int)nudCloseX.Value, (int)nudCloseY.Value), (s, e) => function.setSelect(1));
            chbShowMsg = Check(g, "文字介绍", 8, 45, (s, e) => function.setShowMsg(chbShowMsg.Checked));
            nudMsgX = Num(g, 90, 45, -2000, 2000, (s, e) => function.setMsgXY((int)nudMsgX.Value, (int)nudMsgY.Value), (s, e) => function.setSelect(2));
            nudMsgY = Num(g, 150, 45, -2000, 2000, (s, e) => function.setMsgXY((int)nudMsgX.Value, (int)nudMsgY.Value), (s, e) => function.setSelect(2));
            Label(g, "鉴赏图片", 8, 72);
            nudPicX = Num(g, 70, 72, -2000, 2000, (s, e) => function.setPicXY((int)nudPicX.Value, (int)nudPicY.Value), (s, e) => function.setSelect(3));
            nudPicY = Num(g, 130, 72, -2000, 2000, (s, e) => function.setPicXY((int)nudPicX.Value, (int)nudPicY.Value), (s, e) => function.setSelect(3));
            // The zoom is a percentage from 1 to 100, and changing it also selects the picture
            // (part 3).
            Label(g, "缩放%", 190, 72); nudZoom = Num(g, 190, 95, 1, 100, (s, e) => function.setPicZoom((int)nudZoom.Value), (s, e) => function.setSelect(3));
            Label(g, "限制区域", 8, 99);
            nudoX = Num(g, 70, 99, -2000, 2000, (s, e) => function.setViewportXY((int)nudoX.Value, (int)nudoY.Value), (s, e) => function.setSelect(0));
            nudoY = Num(g, 130, 99, -2000, 2000, (s, e) => function.setViewportXY((int)nudoX.Value, (int)nudoY.Value), (s, e) => function.setSelect(0));
            Label(g, "宽高", 8, 126);
            // Width and height start at 1, so the viewport cannot be set to zero size from here.
            nudWidth = Num(g, 70, 126, 1, 2000, (s, e) => function.setViewportWidth((int)nudWidth.Value), (s, e) => function.setSelect(0));
            nudHeight = Num(g, 130, 126, 1, 2000, (s, e) => function.setViewportHeight((int)nudHeight.Value), (s, e) => function.setSelect(0));
            // Column count and spacings are sent without their new value. CGUISet_F holds this
            // form, and these boxes are public fields.
            Label(g, "最大列数", 8, 153); nudMaxCol = Num(g, 70, 153, 1, 20, (s, e) => function.setBtnColumn());
            Label(g, "行/列间距", 8, 180);
            nudRowSpan = Num(g, 70, 180, -2000, 2000, (s, e) => function.setRowSpan());
            nudColSpan = Num(g, 130, 180, -2000, 2000, (s, e) => function.setColSpan());

            Btn(this, "复位", 3, 280, (s, e) => function.reNew());
            Btn(this, "预览", 83, 280, (s, e) => function.preview());
            Btn(this, "确定", 580, 360, (s, e) => function.makeCG());
            Btn(this, "取消", 660, 360, (s, e) => Close());
            // init is hooked to Load, so it runs only after every control above exists and
            // function is set.
            function = new CGUISet_F(this, (CGAppreciate)ProjectClass.DeepCopy(cg));
            Load += (s, e) => function.init();
        }
    }
}
