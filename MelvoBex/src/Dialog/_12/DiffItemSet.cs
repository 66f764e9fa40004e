using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MelvoBex.Control.SystemData;
using Button = System.Windows.Forms.Button;
using MelvoBex.Dialog_F._12;

namespace MelvoBex.Dialog._12
{
    /// <summary>
    /// 选项个性化：one option's highlight picture and offsets; OK returns DialogResult.OK with itemPars,
    /// 清除 returns with isClear.
    /// </summary>
    public class DiffItemSet : Form
    {
        private DiffItemSet_F function;
        public string[] itemPars;
        public bool isClear = false;
        public TextButton txtBtnPic;
        public NumericUpDown numPicX;
        public NumericUpDown numPicY;
        public NumericUpDown numTextX;
        public NumericUpDown numTextY;
        public CheckBox chbTextCenter;
        private Label label1;
        private Label label2;
        private Label label3;
        private Button btnOk;
        private Button btnClear;
        private Button btnCancel;
        private IContainer components = null;

        public DiffItemSet(string[] pars)
        {
            InitializeComponent();
            // Created after InitializeComponent because it fills the controls from pars.
            function = new DiffItemSet_F(this, pars);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // btnOk carries DialogResult.OK, so the form closes only after this handler returns,
            // and itemPars is already set when the caller reads the result.
            function.makePars();
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            // The caller tells 清除 apart from 取消 by isClear, because this button sets no
            // DialogResult.
            isClear = true;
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
        /// The four offset boxes share this size and the range -9999 to 9999.
        /// </summary>
        private static NumericUpDown newNum(int x, int y)
        {
            NumericUpDown n = new NumericUpDown();
            n.Location = new Point(x, y);
            n.Size = new Size(60, 21);
            n.Maximum = 9999;
            n.Minimum = -9999;
            return n;
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.txtBtnPic = new TextButton();
            this.numPicX = newNum(90, 40);
            this.numPicY = newNum(160, 40);
            this.chbTextCenter = new CheckBox();
            this.numTextX = newNum(90, 96);
            this.numTextY = newNum(160, 96);
            this.btnOk = new Button();
            this.btnClear = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 15);
            this.label1.Text = "高亮图片：";
            this.txtBtnPic.Location = new Point(90, 11);
            this.txtBtnPic.Size = new Size(130, 22);
            this.txtBtnPic.openType = 4;
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 43);
            this.label2.Text = "图片偏移：";
            this.chbTextCenter.AutoSize = true;
            this.chbTextCenter.Location = new Point(14, 72);
            this.chbTextCenter.Text = "文字居中";
            this.label3.AutoSize = true;
            this.label3.Location = new Point(12, 99);
            this.label3.Text = "文字偏移：";
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Location = new Point(12, 132);
            this.btnOk.Size = new Size(64, 23);
            this.btnOk.Text = "确定";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.btnClear.Location = new Point(84, 132);
            this.btnClear.Size = new Size(64, 23);
            this.btnClear.Text = "清除";
            this.btnClear.Click += new EventHandler(this.btnClear_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(156, 132);
            this.btnCancel.Size = new Size(64, 23);
            this.btnCancel.Text = "取消";
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(234, 166);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.label1, this.txtBtnPic, this.label2, this.numPicX, this.numPicY,
                this.chbTextCenter, this.label3, this.numTextX, this.numTextY, this.btnOk, this.btnClear, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DiffItemSet";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "选项个性化";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
