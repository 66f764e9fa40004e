using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DataStructure;
using MelvoBex.Dialog_F._11;

namespace MelvoBex.Dialog._11
{
    /// <summary>
    /// 强制存档读档：save to or load from a slot; the command is built by L_SaveLoad_F.
    /// </summary>
    public class L_SaveLoad : Form
    {
        public L_SaveLoad_F function;
        public EventCommand returnEvent;
        /// <summary>
        /// Stays false when the window is closed with Cancel, Esc or the close box.
        /// </summary>
        public bool isOk = false;
        public ComboBox cboSaveLoad;
        public ComboBox cboSaveNum;
        public CheckBox deleteChk;
        private Label label1;
        private Label label2;
        private Button btnOk;
        private Button btnCancel;
        private IContainer components = null;

        public L_SaveLoad(EventCommand eCmd, int deep)
        {
            InitializeComponent();
            function = new L_SaveLoad_F(this);
            // Called after InitializeComponent, so the combo boxes exist when the given command
            // and depth are loaded into them.
            function.init(eCmd, deep);
        }

        private void cboSaveLoad_SelectedIndexChanged(object sender, EventArgs e)
        {
            function.cboSaveLoadSelectedIndexChanged();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // The window is not closed here. Unlike Cancel, closing is left to SetSaveLoad.
            function.SetSaveLoad();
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
        /// Enter acts as 确定 and Esc as 取消, through AcceptButton and CancelButton.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label2 = new Label();
            this.cboSaveLoad = new ComboBox();
            this.cboSaveNum = new ComboBox();
            this.deleteChk = new CheckBox();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 15);
            this.label1.Text = "操作：";
            this.cboSaveLoad.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboSaveLoad.Location = new Point(70, 12);
            this.cboSaveLoad.Size = new Size(110, 20);
            this.cboSaveLoad.SelectedIndexChanged += new EventHandler(this.cboSaveLoad_SelectedIndexChanged);
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 44);
            this.label2.Text = "存档位：";
            this.cboSaveNum.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboSaveNum.Location = new Point(70, 41);
            this.cboSaveNum.Size = new Size(110, 20);
            this.deleteChk.AutoSize = true;
            this.deleteChk.Location = new Point(14, 72);
            this.deleteChk.Text = "读档后删除该存档";
            this.btnOk.Location = new Point(30, 100);
            this.btnOk.Size = new Size(64, 23);
            this.btnOk.Text = "确定";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.btnCancel.Location = new Point(108, 100);
            this.btnCancel.Size = new Size(64, 23);
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(196, 134);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.label1, this.cboSaveLoad, this.label2, this.cboSaveNum, this.deleteChk, this.btnOk, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "L_SaveLoad";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "存读档设定";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
