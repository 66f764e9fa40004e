/*
 * Builds the title screen tab: a preview picture box drawn by Title_F, a group for the logo, title
 * picture and music, six button rows, and the coordinate boxes for the row or column layout and
 * for free placement. A mouse press in the preview chooses the drag mode: in free mode it grabs
 * the one button hit, otherwise it grabs the whole button group, and later mouse moves are
 * forwarded to the matching Title_F method until the button is released. update() creates the
 * Title_F and fills the controls while isInit is set, so the change handlers leave the data alone
 * during that fill.
 */
using System.Windows.Forms;
using MelvoBex.Dialog._2;
using static MelvoBex.Control.SystemData.PageLayout;

namespace MelvoBex.Control.SystemData
{
    /// <summary>
    /// The title screen tab of SystemWin: logo, title picture and music, and the six title
    /// buttons, placed as a row/column or one by one (free) by dragging them in the preview.
    /// </summary>
    public class Title : UserControl
    {
        public Title_F function;
        /// <summary>
        /// True while values are filled in from code; the change handlers then leave the data alone.
        /// </summary>
        public bool isInit = false;
        public PictureBox picBoxTitle, picBoxLogo;
        public TextButton txtBtnLogo, txtBtnPic, txtBtnMusic, textButton4, textButton5, textButton6, textButton7, textButton8, textButton9;
        public CheckBox checkBox1, checkBox4, checkBox5, checkBox6, checkBox7, checkBox8, chbRow, chbFree;
        public NumericUpDown startX, startY, spacing, singleX, singleY;
        public GroupBox gbAllXY, gbSingleXY;
        /// <summary>
        /// 0 no drag, 1 dragging one button (free), 2 dragging all buttons.
        /// </summary>
        private int moving = 0;

        public Title()
        {
            Size = new System.Drawing.Size(740, 430);
            picBoxTitle = Pic(this, 3, 3, 491, 275);
            picBoxTitle.Paint += (s, e) => { if (function != null) function.drawTitleMain(e.Graphics); };
            picBoxTitle.MouseDown += picBoxTitle_MouseDown;
            picBoxTitle.MouseMove += picBoxTitle_MouseMove;
            // Releasing any mouse button ends either kind of drag.
            picBoxTitle.MouseUp += (s, e) => moving = 0;

            GroupBox g = Group(this, "标题", 500, 3, 235, 150);
            // The LOGO switch writes to the data directly rather than through a Title_F method.
            checkBox1 = Check(g, "LOGO", 8, 18, (s, e) => { if (!isInit) function.data.IsLogo = checkBox1.Checked; });
            // returns[0] is the chosen file path, as the picture picker stores it.
            txtBtnLogo = TextBtn(g, 75, 18, 1, "UI", (s, e) => function.setLogo(txtBtnLogo.returns[0]));
            picBoxLogo = Pic(g, 75, 43, 139, 40);
            Label(g, "标题图形", 8, 90); txtBtnPic = TextBtn(g, 75, 90, 1, "Background", (s, e) => function.setTitlePic(txtBtnPic.returns[0]));
            // The whole returns array is passed: path and volume.
            Label(g, "标题音乐", 8, 117); txtBtnMusic = TextBtn(g, 75, 117, 2, "BGM", (s, e) => function.setMusic(txtBtnMusic.returns));

            g = Group(this, "按钮", 500, 156, 235, 190);
            // The start button has only a label and no switch; the slots after it are 1 to 5, and
            // the field names do not follow slot order (textButton7 is slot 2, textButton8 slot
            // 5).
            textButton4 = buttonRow(g, null, "开始", 0, 18);
            textButton5 = buttonRow(g, checkBox4 = Check(g, "载入", 8, 45, null), null, 1, 45);
            textButton7 = buttonRow(g, checkBox5 = Check(g, "设置", 8, 72, null), null, 2, 72);
            textButton6 = buttonRow(g, checkBox6 = Check(g, "画廊", 8, 99, null), null, 3, 99);
            textButton9 = buttonRow(g, checkBox8 = Check(g, "帮助", 8, 126, null), null, 4, 126);
            textButton8 = buttonRow(g, checkBox7 = Check(g, "退出", 8, 153, null), null, 5, 153);

            gbAllXY = Group(this, "整体坐标", 3, 284, 250, 80);
            chbRow = Check(gbAllXY, "横向排列", 8, 18, (s, e) => { if (!isInit) function.posChanged(); });
            // Unlike chbRow and spacing, these boxes call Title_F directly without checking
            // isInit.
            Label(gbAllXY, "X", 8, 45); startX = Num(gbAllXY, 25, 45, -2000, 2000, (s, e) => function.changeX((int)startX.Value));
            Label(gbAllXY, "Y", 85, 45); startY = Num(gbAllXY, 102, 45, -2000, 2000, (s, e) => function.changeY((int)startY.Value));
            Label(gbAllXY, "间距", 160, 18); spacing = Num(gbAllXY, 190, 45, -2000, 2000, (s, e) => { if (!isInit) function.posChanged(); }, null, 50);
            chbFree = Check(this, "自由坐标", 262, 284, (s, e) => { if (!isInit) function.setXYStyle(); });
            gbSingleXY = Group(this, "单个按钮坐标", 262, 304, 180, 60);
            // Single-button coordinates start disabled; update() enables either this group or
            // gbAllXY, depending on free mode.
            gbSingleXY.Enabled = false;
            Label(gbSingleXY, "X", 8, 22); singleX = Num(gbSingleXY, 25, 22, -2000, 2000, (s, e) => function.getTheValue());
            Label(gbSingleXY, "Y", 85, 22); singleY = Num(gbSingleXY, 102, 22, -2000, 2000, (s, e) => function.getTheValue());

            Btn(this, "复位", 500, 352, (s, e) => function.reNew());
            Btn(this, "预览", 580, 352, (s, e) => function.LookBigPic());
            Btn(this, "标题制作", 660, 352, (s, e) => function.makeTitle());
        }

        /// <summary>
        /// One title button: its switch (none for the start button), then the picker; the
        /// switch's Tag is the button's slot.
        /// </summary>
        private TextButton buttonRow(GroupBox g, CheckBox chb, string text, int slot, int y)
        {
            if (chb == null) Label(g, text, 8, y);
            else
            {
                // IsUseButton gets the slot through this Tag.
                chb.Tag = slot;
                // The box is checked before its handler is attached, so this first check does not
                // call IsUseButton.
                chb.Checked = true;
                chb.CheckedChanged += (s, e) => { if (!isInit) function.IsUseButton(chb, chb.Checked); };
            }
            // t is declared first so the picker's handler can pass the control being created; the
            // handler runs only after a pick, when t is set.
            TextButton t = null;
            t = TextBtn(g, 75, y, 4, "Button", (s, e) => function.setButton(t));
            return t;
        }

        public void update()
        {
            // The row and free check boxes are set during the fill, so posChanged and setXYStyle
            // are not called.
            isInit = true;
            function = new Title_F(this, SystemWin.systemData.Title);
            // The row setting is taken from the data before init() runs.
            chbRow.Checked = function.isRow();
            function.init();
            chbFree.Checked = function.IsFreeSet();
            gbAllXY.Enabled = !chbFree.Checked;
            gbSingleXY.Enabled = chbFree.Checked;
            isInit = false;
            // canset is turned on only after the fill ends and isInit is cleared.
            function.canset = true;
            picBoxTitle.Refresh();
        }

        private void picBoxTitle_MouseDown(object sender, MouseEventArgs e)
        {
            if (function == null) return;
            // Preview coordinates become screen coordinates by dividing by zoom: at 0.5, a press
            // at x 240 becomes 480.
            function.moveX1 = (int)(e.X / function.zoom);
            function.moveY1 = (int)(e.Y / function.zoom);
            // In free mode the press must hit a button; its stored position is kept as the drag
            // start and shown in the single-button boxes.
            if (chbFree.Checked && function.IsMoveTheButton(e))
            {
                moving = 1;
                function.moveX2 = function.data.ButtonsEx[function.SelectButtonIndex].X;
                function.moveY2 = function.data.ButtonsEx[function.SelectButtonIndex].Y;
                function.setShowXY(function.moveX2, function.moveY2);
            }
            else if (!chbFree.Checked && function.IsAllMove(e))
            {
                // Otherwise the whole group is dragged from the start position held in the X and Y
                // boxes.
                moving = 2;
                function.moveX2 = (int)startX.Value;
                function.moveY2 = (int)startY.Value;
            }
        }

        private void picBoxTitle_MouseMove(object sender, MouseEventArgs e)
        {
            if (moving == 1) function.MoveTheButton(e);
            else if (moving == 2) function.moveTheButtons(e);
            // The move cursor shows while dragging or while hovering over the button group outside
            // free mode.
            if (function != null) picBoxTitle.Cursor = moving != 0 || (!chbFree.Checked && function.IsAllMove(e)) ? Cursors.SizeAll : Cursors.Default;
        }
    }
}
