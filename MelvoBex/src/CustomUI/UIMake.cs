/*
 * Shop editor dialog that hands all its work to UIMake_F, which is built with the screen index and
 * then given the CustomUIData as mainData. The constructor routes picUI's paint and mouse events
 * and each editor's change event to it. The flower font, size and colour handlers live on the form
 * and rebuild the counter image after each change. Load fills the controls for a new or an
 * existing shop, and OK closes only when UIMake_F accepts the result.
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
    /// The shop maker (MainForm's 商城制作 / 编辑商城): the shop's pictures, flower counter and goods
    /// grid on the first tab, the "not enough flowers" tip on the second, the goods list below the
    /// preview. UIMake_F does the work; OK builds the screen into the CustomUIData given.
    /// </summary>
    public class UIMake : Form
    {
        internal UIMake_F function;
        private bool isEdit;

        public PictureBox picUI;
        public TabControl tabControl1;
        public TextButton btnBgImage, btnClose, btnBuy, btnBuyed, btnTipsF, btnTipOk, txtBtnFont;
        public CheckBox chbTipsF, chbTipsOk, checAll;
        public NumericUpDown g_width, g_height, g_x, g_y, dg_x, dg_y, g_count, z_x, z_y, fontSize;
        public PictureBox picColor;
        public DataGridView dataView_good;
        public System.Windows.Forms.Button btnAddGood, btnModGood, btnDel, btnOut, btnInput, btnOk, btnCancel;
        private TabPage tabPage1, tabPage2;
        private IContainer components = null;

        public UIMake(CustomUIData cui, int index, bool isEdit)
        {
            InitializeComponent();
            this.isEdit = isEdit;
            // mainData is set after construction, so UIMake_F must not need it before Load. cui is
            // also read directly for the title, so a null cui throws on the title line.
            function = new UIMake_F(this, index);
            function.mainData = cui;
            // With isEdit true and a shop named A, the title reads 编辑商城--A.
            Text = (isEdit ? "编辑商城--" : "商城制作--") + cui.Name;
            picUI.Paint += function.drawUI;
            picUI.MouseDown += function.picUIMouseDown;
            picUI.MouseMove += function.picUIMouseMove;
            picUI.MouseUp += function.picUIMouseUp;
            // Each picture slot passes its own number: close 0, buy 1, bought 2, background 3.
            // This order differs from their order on the tab.
            btnClose.TextSetOver += delegate { function.textOver(0, btnClose); };
            btnBuy.TextSetOver += delegate { function.textOver(1, btnBuy); };
            btnBuyed.TextSetOver += delegate { function.textOver(2, btnBuyed); };
            btnBgImage.TextSetOver += delegate { function.textOver(3, btnBgImage); };
            btnTipsF.TextSetOver += delegate { function.tipsTextSetOver(btnTipsF); };
            // Only the OK button picture passes true; the tip picture uses tipsTextSetOver's
            // default.
            btnTipOk.TextSetOver += delegate { function.tipsTextSetOver(btnTipOk, true); };
            chbTipsF.CheckedChanged += delegate { function.chbChanged(chbTipsF); };
            chbTipsOk.CheckedChanged += delegate { function.chbChanged(chbTipsOk); };
            g_width.ValueChanged += delegate { function.g_whValueChanged(); };
            g_height.ValueChanged += delegate { function.g_whValueChanged(); };
            g_x.ValueChanged += delegate { function.g_xyValueChanged(); };
            g_y.ValueChanged += delegate { function.g_xyValueChanged(); };
            // The goods count shares the spacing handler, so changing how many goods there are is
            // processed like a spacing change.
            dg_x.ValueChanged += delegate { function.dgxyValueChanged(); };
            dg_y.ValueChanged += delegate { function.dgxyValueChanged(); };
            g_count.ValueChanged += delegate { function.dgxyValueChanged(); };
            z_x.ValueChanged += delegate { function.z_xyValueChanged(); };
            z_y.ValueChanged += delegate { function.z_xyValueChanged(); };
            dataView_good.CellMouseClick += delegate { function.dataView_goodCellMouseClick(); };
            dataView_good.CellMouseDoubleClick += delegate { function.dataView_goodCellMouseDoubleClick(); };
        }

        private void UIMake_Load(object sender, EventArgs e)
        {
            if (isEdit) function.initeEdite();
            else function.inite();
        }

        /// <summary>
        /// The flower counter's label is drawn from the font, size and colour chosen here.
        /// </summary>
        private void txtBtnFont_TextSetOver(object sender, EventArgs e)
        {
            // The first entry of returns is taken as the font name.
            function.FontName = txtBtnFont.returns[0];
            function.getSurFlourImage();
        }

        private void fontSize_ValueChanged(object sender, EventArgs e)
        {
            // fontSize has no decimal places, so the cast keeps the whole value, which lies
            // between 6 and 200.
            function.font = (int)fontSize.Value;
            function.getSurFlourImage();
        }

        private void picColor_Click(object sender, EventArgs e)
        {
            // The colour must be stored before the image is rebuilt, or the counter would show the
            // old colour.
            function.fontColorChange();
            function.getSurFlourImage();
        }

        private void btnAddGood_Click(object sender, EventArgs e)
        {
            function.addGood();
        }

        private void btnModGood_Click(object sender, EventArgs e)
        {
            function.modGood();
        }

        private void btnDel_Click(object sender, EventArgs e)
        {
            function.delGood();
        }

        private void btnOut_Click(object sender, EventArgs e)
        {
            function.outGoodUI();
        }

        private void btnInput_Click(object sender, EventArgs e)
        {
            function.inputGoodUI();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // When btnOkClick returns false, the dialog stays open with its edits.
            if (function.btnOkClick()) Close();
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
        /// Takes a parent so the same helper can fill both the form and the tab pages. A width of
        /// zero or less keeps the default width.
        /// </summary>
        private static T place<T>(T c, System.Windows.Forms.Control parent, int x, int y, int w) where T : System.Windows.Forms.Control
        {
            c.Location = new Point(x, y);
            if (w > 0) c.Width = w;
            parent.Controls.Add(c);
            return c;
        }

        private static void label(System.Windows.Forms.Control parent, string text, int x, int y)
        {
            Label l = place(new Label(), parent, x, y + 4, 0);
            l.AutoSize = true;
            l.Text = text;
        }

        private static NumericUpDown number(System.Windows.Forms.Control parent, int x, int y, int min, int max, int value)
        {
            NumericUpDown n = place(new NumericUpDown(), parent, x, y, 60);
            // Minimum and Maximum are set before Value because the default Maximum is 100;
            // otherwise g_width's 500 would be rejected.
            n.Minimum = min;
            n.Maximum = max;
            n.Value = value;
            return n;
        }

        private static TextButton picture(System.Windows.Forms.Control parent, string text, int x, int y)
        {
            // The picker starts 70 pixels right of its label. For x = 6 it spans 76 to 256, inside
            // the 298-pixel-wide tab control.
            label(parent, text, x, y);
            TextButton tb = place(new TextButton(), parent, x + 70, y, 180);
            tb.openType = 1;
            tb.fileIn = "Other";
            return tb;
        }

        private System.Windows.Forms.Button button(string text, int x, int y, EventHandler click)
        {
            // This is an instance method, unlike the other helpers, because its buttons go on the
            // form itself.
            System.Windows.Forms.Button b = place(new System.Windows.Forms.Button(), this, x, y, 80);
            b.Height = 25;
            b.Text = text;
            b.UseVisualStyleBackColor = true;
            b.Click += click;
            return b;
        }

        /// <summary>
        /// Sets up layout only. fontSize, txtBtnFont and picColor get their handlers here, before
        /// function exists, so they must not fire until the constructor has finished. The two tip
        /// pickers start disabled, and the goods grid is read-only with single full-row selection.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(930, 560);
            // picUI
            this.picUI = place(new PictureBox(), this, 12, 12, 600);
            this.picUI.Height = 338;
            this.picUI.BackgroundImage = global::MelvoBex.Properties.Resources.back_open;
            this.picUI.BorderStyle = BorderStyle.FixedSingle;
            // tabControl1
            this.tabControl1 = place(new TabControl(), this, 620, 12, 298);
            this.tabControl1.Height = 338;
            this.tabPage1 = new TabPage("商城设置");
            this.tabPage2 = new TabPage("鲜花不足提示");
            this.tabControl1.TabPages.Add(this.tabPage1);
            this.tabControl1.TabPages.Add(this.tabPage2);
            this.btnBgImage = picture(this.tabPage1, "底图：", 6, 8);
            this.btnClose = picture(this.tabPage1, "关闭按钮：", 6, 36);
            this.btnBuy = picture(this.tabPage1, "购买按钮：", 6, 64);
            this.btnBuyed = picture(this.tabPage1, "已购买：", 6, 92);
            label(this.tabPage1, "鲜花字体：", 6, 120);
            this.txtBtnFont = place(new TextButton(), this.tabPage1, 76, 120, 110);
            this.txtBtnFont.openType = 3;
            this.txtBtnFont.TextSetOver += new TextButton.TextSetOverEvent(this.txtBtnFont_TextSetOver);
            this.fontSize = number(this.tabPage1, 192, 120, 6, 200, 20);
            this.fontSize.Width = 45;
            this.fontSize.ValueChanged += new EventHandler(this.fontSize_ValueChanged);
            this.picColor = place(new PictureBox(), this.tabPage1, 242, 120, 34);
            this.picColor.Height = 22;
            this.picColor.BackColor = Color.White;
            this.picColor.BorderStyle = BorderStyle.FixedSingle;
            this.picColor.Cursor = Cursors.Hand;
            this.picColor.Click += new EventHandler(this.picColor_Click);
            label(this.tabPage1, "商品数：", 6, 150);
            this.g_count = number(this.tabPage1, 76, 150, 1, 6, 3);
            label(this.tabPage1, "宽：", 6, 178);
            this.g_width = number(this.tabPage1, 76, 178, 1, 9999, 500);
            label(this.tabPage1, "高：", 146, 178);
            this.g_height = number(this.tabPage1, 186, 178, 1, 9999, 300);
            label(this.tabPage1, "商品区 X：", 6, 206);
            this.g_x = number(this.tabPage1, 76, 206, -9999, 9999, 0);
            label(this.tabPage1, "Y：", 146, 206);
            this.g_y = number(this.tabPage1, 186, 206, -9999, 9999, 0);
            label(this.tabPage1, "列间距：", 6, 234);
            this.dg_x = number(this.tabPage1, 76, 234, 0, 999, 0);
            label(this.tabPage1, "行间距：", 146, 234);
            this.dg_y = number(this.tabPage1, 186, 234, 0, 999, 0);
            label(this.tabPage1, "所选 X：", 6, 262);
            this.z_x = number(this.tabPage1, 76, 262, -9999, 9999, 0);
            label(this.tabPage1, "Y：", 146, 262);
            this.z_y = number(this.tabPage1, 186, 262, -9999, 9999, 0);
            this.checAll = place(new CheckBox(), this.tabPage1, 6, 288, 200);
            this.checAll.Text = "整体移动";
            this.chbTipsF = place(new CheckBox(), this.tabPage2, 6, 10, 250);
            this.chbTipsF.Text = "鲜花不足提示图";
            this.btnTipsF = place(new TextButton(), this.tabPage2, 6, 36, 270);
            this.chbTipsOk = place(new CheckBox(), this.tabPage2, 6, 70, 250);
            this.chbTipsOk.Text = "提示确定按钮";
            this.btnTipOk = place(new TextButton(), this.tabPage2, 6, 96, 270);
            foreach (TextButton tb in new TextButton[] { this.btnTipsF, this.btnTipOk })
            {
                tb.openType = 1;
                tb.fileIn = "Other";
                tb.Enabled = false;
            }
            // dataView_good
            this.dataView_good = place(new DataGridView(), this, 12, 358, 600);
            this.dataView_good.Height = 150;
            this.dataView_good.AllowUserToAddRows = false;
            this.dataView_good.AllowUserToDeleteRows = false;
            this.dataView_good.ReadOnly = true;
            this.dataView_good.RowHeadersVisible = false;
            this.dataView_good.MultiSelect = false;
            this.dataView_good.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataView_good.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dataView_good.Columns.Add("colName", "商品名");
            this.dataView_good.Columns.Add("colPrice", "价格");
            this.dataView_good.Columns.Add("colExtra", "简介");
            this.btnAddGood = button("添加商品", 620, 358, this.btnAddGood_Click);
            this.btnModGood = button("修改商品", 620, 388, this.btnModGood_Click);
            this.btnDel = button("删除商品", 620, 418, this.btnDel_Click);
            this.btnInput = button("导入商城", 12, 522, this.btnInput_Click);
            this.btnOut = button("导出商城", 98, 522, this.btnOut_Click);
            this.btnOk = button("确定", 752, 522, this.btnOk_Click);
            this.btnCancel = button("取消", 838, 522, this.btnCancel_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            // UIMake
            this.CancelButton = this.btnCancel;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UIMake";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "商城制作";
            this.Load += new EventHandler(this.UIMake_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
