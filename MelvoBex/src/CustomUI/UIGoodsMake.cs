/*
 * Dialog for one good that builds UIGoodsMake_F from the good list, the good, the screen data and
 * an index, then routes each editor's events to it. The constructor wires picUIGood's paint and
 * mouse events for dragging, plus the editors' change events. Load then fills the controls for a
 * new or an existing good, depending on isEdit. OK lets UIGoodsMake_F finish, copies its cuitem
 * back and sets isOk before closing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DataStructure;
using MelvoBex.Control.SystemData;

namespace MelvoBex.CustomUI
{
    /// <summary>
    /// Edits one good of a shop (UIMake's 添加商品 / 修改商品): its name, price and description
    /// texts with their fonts, the preview picture and the frame, laid out by dragging on
    /// picUIGood. On OK, isOk is set, cuitem holds the good and the screen data given gets the
    /// good's three controls (buy button, bought mark, price).
    /// </summary>
    public class UIGoodsMake : Form
    {
        public UIGoodsMake_F function;
        /// <summary>
        /// Stays false on Cancel, Esc or the close box; only the OK path sets it.
        /// </summary>
        public bool isOk = false;
        public CustomUIGoodItem cuitem;
        private bool isEdit;

        public PictureBox picUIGood;
        public TextBox TextName, TextExtra;
        public NumericUpDown price, fontSize, z_x, z_y;
        public CheckBox checkFram;
        public TextButton btnPre, txtBtnFont;
        public PictureBox picColor;
        private System.Windows.Forms.Button btnOk, btnCancel;
        private IContainer components = null;

        public UIGoodsMake(CustomUIGood cuigs, CustomUIGoodItem cuig, CustomUIData uiData, int cuIndex, bool isEdit)
        {
            InitializeComponent();
            this.isEdit = isEdit;
            // Handlers are attached after this point, so setup done in InitializeComponent raises
            // no calls into a function that does not exist yet. For example, fontSize's Minimum of
            // 6 pushes its Value up from 0 without reaching fontSizeValueChanged.
            function = new UIGoodsMake_F(this, cuigs, cuig, uiData, cuIndex);
            cuitem = function.cuitem;
            picUIGood.Paint += function.drawUIGood;
            picUIGood.MouseDown += function.picUIGoodMouseDown;
            picUIGood.MouseMove += function.picUIGoodMouseMove;
            picUIGood.MouseUp += function.picUIGoodMouseUp;
            TextName.TextChanged += delegate { function.textChanged(); };
            TextExtra.TextChanged += delegate { function.TextExtraTextChanged(); };
            price.ValueChanged += delegate { function.priceChanged(); };
            fontSize.ValueChanged += delegate { function.fontSizeValueChanged(); };
            // Both coordinates go to one method, so an X change and a Y change are handled alike.
            z_x.ValueChanged += delegate { function.z_xyValueChanged(); };
            z_y.ValueChanged += delegate { function.z_xyValueChanged(); };
            checkFram.CheckedChanged += delegate { function.framCheckChange(); };
            btnPre.TextSetOver += delegate { function.btnPreTextSetOver(btnPre); };
            txtBtnFont.TextSetOver += delegate { function.txtBtnFontTextSetOver(); };
            picColor.Click += delegate { function.fontColorChange(); };
        }

        private void UIGoodsMake_Load(object sender, EventArgs e)
        {
            if (isEdit) function.IniteEdite();
            else function.Inite();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // The result is not checked, so OK closes the dialog regardless. cuitem is read again
            // in case btnOkClick replaced the object.
            function.btnOkClick();
            cuitem = function.cuitem;
            isOk = true;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// A width of zero or less keeps the control's own width, which label relies on together
        /// with AutoSize.
        /// </summary>
        private T place<T>(T c, int x, int y, int w) where T : System.Windows.Forms.Control
        {
            c.Location = new Point(x, y);
            if (w > 0) c.Width = w;
            Controls.Add(c);
            return c;
        }

        private void label(string text, int x, int y)
        {
            // Shifted 4 pixels down so the text sits level with the input placed at the same y.
            Label l = place(new Label(), x, y + 4, 0);
            l.AutoSize = true;
            l.Text = text;
        }

        private NumericUpDown number(int x, int y, int min, int max)
        {
            NumericUpDown n = place(new NumericUpDown(), x, y, 70);
            n.Minimum = min;
            n.Maximum = max;
            return n;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(880, 390);
            this.picUIGood = place(new PictureBox(), 12, 12, 600);
            this.picUIGood.Height = 338;
            this.picUIGood.BackgroundImage = global::MelvoBex.Properties.Resources.back_open;
            this.picUIGood.BorderStyle = BorderStyle.FixedSingle;
            label("商品名：", 620, 12);
            this.TextName = place(new TextBox(), 690, 12, 178);
            label("价格：", 620, 40);
            this.price = number(690, 40, 0, 999999);
            label("简介：", 620, 68);
            this.TextExtra = place(new TextBox(), 690, 68, 178);
            label("预览图：", 620, 96);
            this.btnPre = place(new TextButton(), 690, 96, 178);
            this.btnPre.openType = 1;
            this.btnPre.fileIn = "Other";
            label("字体：", 620, 124);
            this.txtBtnFont = place(new TextButton(), 690, 124, 110);
            this.txtBtnFont.openType = 3;
            this.fontSize = number(806, 124, 6, 200);
            this.fontSize.Width = 62;
            label("颜色：", 620, 152);
            this.picColor = place(new PictureBox(), 690, 152, 40);
            this.picColor.Height = 22;
            this.picColor.BackColor = Color.Black;
            this.picColor.BorderStyle = BorderStyle.FixedSingle;
            this.picColor.Cursor = Cursors.Hand;
            this.checkFram = place(new CheckBox(), 620, 180, 200);
            this.checkFram.Text = "显示边框";
            label("所选 X：", 620, 208);
            this.z_x = number(690, 208, -9999, 9999);
            label("Y：", 764, 208);
            this.z_y = number(790, 208, -9999, 9999);
            this.z_x.Enabled = this.z_y.Enabled = false;
            this.btnOk = place(new System.Windows.Forms.Button(), 706, 355, 80);
            this.btnOk.Text = "确定";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.btnCancel = place(new System.Windows.Forms.Button(), 792, 355, 80);
            this.btnCancel.Text = "取消";
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // UIGoodsMake
            this.CancelButton = this.btnCancel;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UIGoodsMake";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "商品制作";
            this.Load += new EventHandler(this.UIGoodsMake_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
