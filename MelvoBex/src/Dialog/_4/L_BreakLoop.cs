/*
 * Holds the controls of the break-loop dialog while L_BreakLoop_F fills them and builds the
 * command. The form only forwards the OK click to makeEvent. Cancel, and Escape through
 * CancelButton, just close the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DataStructure;
using MelvoBex.Dialog_F._4;

namespace MelvoBex.Dialog._4
{
    /// <summary>
    /// 中断循环：how many enclosing loops to leave; the command is built by L_BreakLoop_F.
    /// </summary>
    public class L_BreakLoop : Form
    {
        public L_BreakLoop_F function;
        public EventCommand returnEvent;
        public bool isOk = false;
        public ComboBox cboLoop;
        public Button btnOK;
        private Button btnCancel;
        private Label label1;
        private IContainer components = null;

        public L_BreakLoop(EventCommand eCmd, int deep, int loopCount)
        {
            // The controls must exist before the helper is given this form, because init fills
            // cboLoop from the command, the depth and loopCount.
            InitializeComponent();
            function = new L_BreakLoop_F(this);
            function.init(eCmd, deep, loopCount);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            function.makeEvent();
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

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.cboLoop = new ComboBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 15);
            this.label1.Text = "中断循环：";
            this.cboLoop.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboLoop.Location = new Point(80, 12);
            this.cboLoop.Size = new Size(121, 20);
            this.btnOK.Location = new Point(45, 45);
            this.btnOK.Size = new Size(64, 23);
            this.btnOK.Text = "确定";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.Location = new Point(125, 45);
            this.btnCancel.Size = new Size(64, 23);
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(216, 80);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cboLoop);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "L_BreakLoop";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "中断循环";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
