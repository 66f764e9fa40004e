/*
 * A dialog with on and off radio buttons, laid out by InitializeComponent, keeps its logic in
 * M_AutoPlay_F. The constructor builds the controls, fits the radios, then passes itself and the
 * command to the helper's init. Confirm calls setAuto, while cancel only closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DataStructure;
using MelvoBex.Dialog_F._3;

namespace MelvoBex.Dialog._3
{
    /// <summary>
    /// 自动播放剧情：turns auto play on or off; the command is built by M_AutoPlay_F.
    /// </summary>
    public class M_AutoPlay : Form
    {
        public M_AutoPlay_F function;
        public EventCommand returnEvent;
        public bool isok = false;
        public RadioButton rdoON;
        public RadioButton rdoOFF;
        private GroupBox groupBox1;
        private Button btnOk;
        private Button btnCancel;
        private IContainer components = null;

        public M_AutoPlay(EventCommand eCmd, int indent)
        {
            InitializeComponent();
            // FitRadios has to run after InitializeComponent, once the radio buttons exist.
            MelvoBex.Dialog.DialogLayout.FitRadios(this);
            function = new M_AutoPlay_F(this);
            function.init(eCmd, indent);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // OK is also the AcceptButton, so Enter reaches setAuto the same way.
            function.setAuto();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancel and Escape close the form without writing anything here.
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

        private void InitializeComponent()
        {
            this.groupBox1 = new GroupBox();
            this.rdoON = new RadioButton();
            this.rdoOFF = new RadioButton();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            this.groupBox1.Controls.Add(this.rdoON);
            this.groupBox1.Controls.Add(this.rdoOFF);
            this.groupBox1.Location = new Point(11, 9);
            this.groupBox1.Size = new Size(161, 46);
            this.groupBox1.Text = "自动播放";
            this.rdoON.AutoSize = true;
            this.rdoON.Location = new Point(12, 20);
            this.rdoON.Text = "开启";
            this.rdoOFF.AutoSize = true;
            this.rdoOFF.Location = new Point(88, 20);
            this.rdoOFF.Text = "关闭";
            this.btnOk.Location = new Point(21, 63);
            this.btnOk.Size = new Size(64, 23);
            this.btnOk.Text = "确定";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.btnCancel.Location = new Point(98, 63);
            this.btnCancel.Size = new Size(64, 23);
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(184, 96);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "M_AutoPlay";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "自动播放剧情";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
