/*
 * Hosts the move-picture dialog's controls while E_PictureMove_F does the work. The helper
 * receives the form, reads hash and the controls, and gets every event the form forwards.
 * Selecting a list entry changes the picture, and the 640×360 preview is painted and dragged
 * through the helper. The position, zoom, opacity, mirror, anchor and left/centre/right controls
 * each call one helper method. rdoUseValue switches between the X/Y spinners and the n_x/n_y
 * variable pickers, and OK is left entirely to clickOk.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DataStructure;
using MelvoBex.Control.SystemData;
using MelvoBex.Dialog_F._4;
using Button = System.Windows.Forms.Button;

namespace MelvoBex.Dialog._4
{
    /// <summary>
    /// 移动图片：moves, zooms and fades a shown picture over a time; the preview and the command are
    /// driven by E_PictureMove_F.
    /// </summary>
    public class P_PictureMove : Form
    {
        public E_PictureMove_F function;
        public EventCommand main_event;
        /// <summary>
        /// This is the shown-picture table from the caller, read by the helper through the form.
        /// </summary>
        public Hashtable hash;
        public bool ok = false;
        public bool noData = false;
        public DataList dataList1;
        public PictureBox picPre;
        public Button btnOk;
        public NumericUpDown pic_ID;
        public NumericUpDown z_x;
        public NumericUpDown z_y;
        public NumericUpDown zoom_x;
        public NumericUpDown zoom_y;
        public NumericUpDown opactiy;
        public NumericUpDown time;
        public CheckBox mirror;
        public RadioButton rdoUseValue;
        public RadioButton rdoUseVar;
        public RadioButton rdoCenter;
        public RadioButton rdoLeftUp;
        public RadioButton rdoCustom;
        public TextButton n_x;
        public TextButton n_y;
        public Panel panelAnchor;
        private Button btnLeft;
        private Button btnCenter;
        private Button btnRight;
        private Button btnCancel;
        private IContainer components = null;

        public P_PictureMove(EventCommand eCmd, int deep, Hashtable picList, bool isAdd)
        {
            InitializeComponent();
            MelvoBex.Dialog.DialogLayout.FitRadios(this);
            // hash is stored before the helper is created and initialised, since the form is the
            // only thing the helper is given.
            hash = picList;
            function = new E_PictureMove_F(this);
            function.init(eCmd, deep, isAdd);
            // This is applied once after init because rdoUseValue starts checked, and
            // CheckedChanged fires only on a change.
            function.radioChange(rdoUseValue.Checked);
        }

        private void dataList1_SelectedIndexChanged(object sender, EventArgs e)
        {
            function.picChange();
        }

        private void picPre_Paint(object sender, PaintEventArgs e)
        {
            // The preview is drawn only by the helper during Paint, so anything that changes the
            // picture must lead to a repaint to be seen.
            function.drawAll(e.Graphics);
        }

        private void picPre_MouseDown(object sender, MouseEventArgs e)
        {
            function.mouseDown(e);
        }

        private void picPre_MouseMove(object sender, MouseEventArgs e)
        {
            function.mouseMove(sender, e);
        }

        private void picPre_MouseUp(object sender, MouseEventArgs e)
        {
            function.mouseUp();
        }

        private void pos_ValueChanged(object sender, EventArgs e)
        {
            function.setPicPos();
        }

        private void zoom_ValueChanged(object sender, EventArgs e)
        {
            function.setPicZoom();
        }

        private void opactiy_ValueChanged(object sender, EventArgs e)
        {
            // The spinner value is passed as an int within the spinner's 0–255 range.
            function.changeOpacity((int)opactiy.Value);
        }

        private void mirror_CheckedChanged(object sender, EventArgs e)
        {
            function.mirror();
        }

        private void rdoUseValue_CheckedChanged(object sender, EventArgs e)
        {
            function.radioChange(rdoUseValue.Checked);
        }

        private void anchor_CheckedChanged(object sender, EventArgs e)
        {
            // Each anchor switch raises CheckedChanged on both the old and the new radio, so this
            // runs twice. rdoCustom has no handler of its own and reaches here only through the
            // radio that loses its check.
            function.setAnchorPos();
            // Refresh repaints at once, so drawAll shows the new anchor without waiting for
            // another paint.
            picPre.Refresh();
        }

        private void btnLeft_Click(object sender, EventArgs e)
        {
            function.getLeft();
        }

        private void btnCenter_Click(object sender, EventArgs e)
        {
            function.getCenter();
        }

        private void btnRight_Click(object sender, EventArgs e)
        {
            function.getRight();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            function.clickOk();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a 62×21 spinner. Value is set before the handler is attached, so building it
        /// raises no change event that would reach the helper before it exists.
        /// </summary>
        private NumericUpDown newNum(int x, int y, int min, int max, int value, EventHandler changed)
        {
            NumericUpDown n = new NumericUpDown();
            n.Location = new Point(x, y);
            n.Size = new Size(62, 21);
            n.Minimum = min;
            n.Maximum = max;
            n.Value = value;
            if (changed != null) n.ValueChanged += changed;
            return n;
        }

        /// <summary>
        /// Builds an auto-sized label at a fixed point; these labels go straight into Controls and
        /// are kept in no field.
        /// </summary>
        private Label newLabel(string text, int x, int y)
        {
            Label l = new Label();
            l.AutoSize = true;
            l.Location = new Point(x, y);
            l.Text = text;
            return l;
        }

        /// <summary>
        /// The spinners use these ranges: X/Y −9999 to 9999 from 0, zoom 1 to 2000 % from 100,
        /// opacity 0 to 255 from 255, time 0 to 9999 frames from 20, and picture number 1 to 100.
        /// pic_ID and time have no change handler. The three anchor radios sit in panelAnchor,
        /// which keeps them a separate group from the value/variable pair on the form.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.dataList1 = new DataList(this.components);
            this.picPre = new PictureBox();
            this.pic_ID = newNum(300, 382, 1, 100, 1, null);
            this.rdoUseValue = new RadioButton();
            this.rdoUseVar = new RadioButton();
            this.z_x = newNum(876, 12, -9999, 9999, 0, new EventHandler(this.pos_ValueChanged));
            this.z_y = newNum(876, 38, -9999, 9999, 0, new EventHandler(this.pos_ValueChanged));
            this.n_x = new TextButton();
            this.n_y = new TextButton();
            this.zoom_x = newNum(876, 124, 1, 2000, 100, new EventHandler(this.zoom_ValueChanged));
            this.zoom_y = newNum(876, 150, 1, 2000, 100, new EventHandler(this.zoom_ValueChanged));
            this.opactiy = newNum(876, 176, 0, 255, 255, new EventHandler(this.opactiy_ValueChanged));
            this.time = newNum(876, 202, 0, 9999, 20, null);
            this.mirror = new CheckBox();
            this.panelAnchor = new Panel();
            this.rdoCenter = new RadioButton();
            this.rdoLeftUp = new RadioButton();
            this.rdoCustom = new RadioButton();
            this.btnLeft = new Button();
            this.btnCenter = new Button();
            this.btnRight = new Button();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.dataList1.DrawMode = DrawMode.OwnerDrawFixed;
            this.dataList1.ItemHeight = 18;
            this.dataList1.Location = new Point(12, 12);
            this.dataList1.Size = new Size(150, 390);
            this.dataList1.SelectedIndexChanged += new EventHandler(this.dataList1_SelectedIndexChanged);
            this.picPre.BackColor = Color.Black;
            this.picPre.Location = new Point(170, 12);
            this.picPre.Size = new Size(640, 360);
            this.picPre.Paint += new PaintEventHandler(this.picPre_Paint);
            this.picPre.MouseDown += new MouseEventHandler(this.picPre_MouseDown);
            this.picPre.MouseMove += new MouseEventHandler(this.picPre_MouseMove);
            this.picPre.MouseUp += new MouseEventHandler(this.picPre_MouseUp);
            this.rdoUseValue.AutoSize = true;
            this.rdoUseValue.Checked = true;
            this.rdoUseValue.Location = new Point(820, 66);
            this.rdoUseValue.Text = "数值";
            this.rdoUseValue.CheckedChanged += new EventHandler(this.rdoUseValue_CheckedChanged);
            this.rdoUseVar.AutoSize = true;
            this.rdoUseVar.Location = new Point(876, 66);
            this.rdoUseVar.Text = "变量";
            this.n_x.Location = new Point(820, 90);
            this.n_x.Size = new Size(56, 22);
            this.n_x.openType = TextButton.OpenType.NumInt;
            this.n_y.Location = new Point(882, 90);
            this.n_y.Size = new Size(56, 22);
            this.n_y.openType = TextButton.OpenType.NumInt;
            this.mirror.AutoSize = true;
            this.mirror.Location = new Point(820, 230);
            this.mirror.Text = "镜像";
            this.mirror.CheckedChanged += new EventHandler(this.mirror_CheckedChanged);
            this.panelAnchor.BorderStyle = BorderStyle.FixedSingle;
            this.panelAnchor.Location = new Point(820, 256);
            this.panelAnchor.Size = new Size(120, 74);
            this.rdoCenter.AutoSize = true;
            this.rdoCenter.Checked = true;
            this.rdoCenter.Location = new Point(4, 4);
            this.rdoCenter.Text = "中心锚点";
            this.rdoCenter.CheckedChanged += new EventHandler(this.anchor_CheckedChanged);
            this.rdoLeftUp.AutoSize = true;
            this.rdoLeftUp.Location = new Point(4, 26);
            this.rdoLeftUp.Text = "左上锚点";
            this.rdoLeftUp.CheckedChanged += new EventHandler(this.anchor_CheckedChanged);
            this.rdoCustom.AutoSize = true;
            this.rdoCustom.Location = new Point(4, 48);
            this.rdoCustom.Text = "自定义锚点";
            this.panelAnchor.Controls.Add(this.rdoCenter);
            this.panelAnchor.Controls.Add(this.rdoLeftUp);
            this.panelAnchor.Controls.Add(this.rdoCustom);
            this.btnLeft.Location = new Point(170, 380);
            this.btnLeft.Size = new Size(40, 23);
            this.btnLeft.Text = "左";
            this.btnLeft.Click += new EventHandler(this.btnLeft_Click);
            this.btnCenter.Location = new Point(212, 380);
            this.btnCenter.Size = new Size(40, 23);
            this.btnCenter.Text = "中";
            this.btnCenter.Click += new EventHandler(this.btnCenter_Click);
            this.btnRight.Location = new Point(254, 380);
            this.btnRight.Size = new Size(40, 23);
            this.btnRight.Text = "右";
            this.btnRight.Click += new EventHandler(this.btnRight_Click);
            this.btnOk.Location = new Point(820, 340);
            this.btnOk.Size = new Size(56, 23);
            this.btnOk.Text = "确定";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.btnCancel.Location = new Point(884, 340);
            this.btnCancel.Size = new Size(56, 23);
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(952, 414);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.dataList1, this.picPre, this.pic_ID,
                newLabel("X：", 820, 15), this.z_x, newLabel("Y：", 820, 41), this.z_y, this.rdoUseValue, this.rdoUseVar, this.n_x, this.n_y,
                newLabel("缩放X%：", 820, 127), this.zoom_x, newLabel("缩放Y%：", 820, 153), this.zoom_y,
                newLabel("不透明度：", 820, 179), this.opactiy, newLabel("时间(帧)：", 820, 205), this.time, this.mirror, this.panelAnchor,
                this.btnLeft, this.btnCenter, this.btnRight, newLabel("编号：", 260, 385), this.btnOk, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "P_PictureMove";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "移动图片";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
