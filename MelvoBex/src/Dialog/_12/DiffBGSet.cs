using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MelvoBex.Control.SystemData;
using Button = System.Windows.Forms.Button;
using MelvoBex.Dialog_F._12;
using MelvoBex.Root;

namespace MelvoBex.Dialog._12
{
    /// <summary>
    /// 选项底图：picture and position under the options, with the history of earlier pictures;
    /// OK returns DialogResult.OK with setPars, 清除 returns with isClear.
    /// </summary>
    public class DiffBGSet : Form
    {
        private DiffBGSet_F function;
        public string[] setPars;
        public bool isOk = false;
        public bool isClear = false;
        public TextButton txtBtnPic;
        public NumericUpDown numPicX;
        public NumericUpDown numPicY;
        public ListBox listHistory;
        private Label label1;
        private Label label2;
        private Label label3;
        private Button btnDel;
        private Button btnOk;
        private Button btnClear;
        private Button btnCancel;
        private IContainer components = null;

        public DiffBGSet(string[] pars)
        {
            InitializeComponent();
            // Created after InitializeComponent because it fills the controls from pars.
            function = new DiffBGSet_F(this, pars);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // makePars has to run first: it fills setPars, which the join below reads.
            function.makePars();
            // A used picture goes to the history that BindHistory lists, once.
            string pars = string.Join(",", setPars);
            // The joined parameters are the history key, so the same settings are never stored
            // twice; a new entry goes to the top, at index 0.
            if (setPars[0] == "1" && !TempVar.Pdata.UserRm.BottomPicList.Contains(pars))
                TempVar.Pdata.UserRm.BottomPicList.Insert(0, pars);
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            // This button has no DialogResult, so the caller has to check isClear rather than the
            // dialog result.
            isClear = true;
            Close();
        }

        private void btnDel_Click(object sender, EventArgs e)
        {
            function.delHistory();
        }

        private void listHistory_SelectedIndexChanged(object sender, EventArgs e)
        {
            function.changeSelect();
        }

        private void listHistory_DrawItem(object sender, DrawItemEventArgs e)
        {
            function.DrawItem(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.txtBtnPic = new TextButton();
            this.numPicX = new NumericUpDown();
            this.numPicY = new NumericUpDown();
            this.listHistory = new ListBox();
            this.btnDel = new Button();
            this.btnOk = new Button();
            this.btnClear = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 15);
            this.label1.Text = "底图：";
            this.txtBtnPic.Location = new Point(70, 11);
            this.txtBtnPic.Size = new Size(200, 22);
            this.txtBtnPic.openType = 1;
            this.txtBtnPic.fileIn = "Other";
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 43);
            this.label2.Text = "X：";
            this.numPicX.Location = new Point(70, 40);
            this.numPicX.Maximum = 9999;
            this.numPicX.Minimum = -9999;
            this.numPicX.Size = new Size(70, 21);
            this.label3.AutoSize = true;
            this.label3.Location = new Point(150, 43);
            this.label3.Text = "Y：";
            this.numPicY.Location = new Point(175, 40);
            this.numPicY.Maximum = 9999;
            this.numPicY.Minimum = -9999;
            this.numPicY.Size = new Size(70, 21);
            this.listHistory.DrawMode = DrawMode.OwnerDrawFixed;
            this.listHistory.ItemHeight = 16;
            this.listHistory.Location = new Point(12, 70);
            this.listHistory.Size = new Size(258, 116);
            this.listHistory.SelectedIndexChanged += new EventHandler(this.listHistory_SelectedIndexChanged);
            this.listHistory.DrawItem += new DrawItemEventHandler(this.listHistory_DrawItem);
            this.btnDel.Location = new Point(12, 192);
            this.btnDel.Size = new Size(90, 23);
            this.btnDel.Text = "删除记录";
            this.btnDel.Click += new EventHandler(this.btnDel_Click);
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Location = new Point(60, 224);
            this.btnOk.Size = new Size(64, 23);
            this.btnOk.Text = "确定";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.btnClear.Location = new Point(132, 224);
            this.btnClear.Size = new Size(64, 23);
            this.btnClear.Text = "清除";
            this.btnClear.Click += new EventHandler(this.btnClear_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(204, 224);
            this.btnCancel.Size = new Size(64, 23);
            this.btnCancel.Text = "取消";
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(282, 258);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.label1, this.txtBtnPic, this.label2, this.numPicX, this.label3, this.numPicY,
                this.listHistory, this.btnDel, this.btnOk, this.btnClear, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DiffBGSet";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "选项底图";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
