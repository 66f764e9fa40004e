/*
 * A two-step import form. The step-2 and step-3 controls and a white progress panel share panel1
 * and all start hidden, with a button bar docked below them. Load, 下一步, 保存剧本 and 打开剧本 each call
 * the MessageAllInput2_F created after the controls. 保存剧本 starts hidden, and 取消 only closes the
 * form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MelvoBex.Dialog_F._10;

namespace MelvoBex.Dialog._10
{
    /// <summary>
    /// 批量导入文本: a script pasted as text becomes pages (step 2), then dialogue events in the
    /// selected or new stories; drafts are saved and opened as *.orgtext. The work is
    /// MessageAllInput2_F's.
    /// </summary>
    public class MessageAllInput2 : Form
    {
        public MessageAllInput2_F function;
        public bool ok = false;
        public MessageInput2_Step_2 messageInput2_Setp_21;
        public MessageInput2_Step_3 messageInput2_Step_31;
        public Button btnNextStep;
        public Button btnSave;
        public Button btnOpen;
        public Panel panel2;
        public ProgressBar progressBar1;
        public Label lblMsg;
        private Panel panel1;
        private Panel panelButtons;
        private Button btnCancel;
        private IContainer components = null;

        public MessageAllInput2()
        {
            InitializeComponent();
            function = new MessageAllInput2_F(this);
        }

        private void MessageAllInput2_Load(object sender, EventArgs e)
        {
            function.init();
        }

        private void btnNextStep_Click(object sender, EventArgs e)
        {
            function.nextStep();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            function.saveText();
        }

        private void btnOpen_Click(object sender, EventArgs e)
        {
            function.openText();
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
        /// panel1 is added before panelButtons, so the bottom bar is docked first and the filling
        /// panel takes the 600 pixels left above it (640 − 40).
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new Panel();
            this.messageInput2_Setp_21 = new MessageInput2_Step_2();
            this.messageInput2_Step_31 = new MessageInput2_Step_3();
            this.panel2 = new Panel();
            this.progressBar1 = new ProgressBar();
            this.lblMsg = new Label();
            this.panelButtons = new Panel();
            this.btnOpen = new Button();
            this.btnSave = new Button();
            this.btnNextStep = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.messageInput2_Setp_21.Visible = false;
            this.messageInput2_Step_31.Visible = false;
            this.progressBar1.Location = new Point(300, 270);
            this.progressBar1.Size = new Size(275, 20);
            this.lblMsg.AutoSize = true;
            this.lblMsg.Location = new Point(300, 250);
            this.panel2.BackColor = Color.White;
            this.panel2.Controls.Add(this.progressBar1);
            this.panel2.Controls.Add(this.lblMsg);
            this.panel2.Visible = false;
            // Sized before their children are added, so that the right-anchored buttons keep their
            // distance from the right edge when the panels are docked.
            this.panel1.Size = new Size(875, 600);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.messageInput2_Setp_21);
            this.panel1.Controls.Add(this.messageInput2_Step_31);
            this.btnOpen.Location = new Point(12, 8);
            this.btnOpen.Size = new Size(80, 25);
            this.btnOpen.Text = "打开剧本";
            this.btnOpen.Click += new EventHandler(this.btnOpen_Click);
            this.btnSave.Location = new Point(98, 8);
            this.btnSave.Size = new Size(80, 25);
            this.btnSave.Text = "保存剧本";
            this.btnSave.Visible = false;
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            this.btnNextStep.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnNextStep.Location = new Point(697, 8);
            this.btnNextStep.Size = new Size(80, 25);
            this.btnNextStep.Text = "下一步";
            this.btnNextStep.Click += new EventHandler(this.btnNextStep_Click);
            this.btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnCancel.Location = new Point(783, 8);
            this.btnCancel.Size = new Size(80, 25);
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.panelButtons.Size = new Size(875, 40);
            this.panelButtons.Dock = DockStyle.Bottom;
            this.panelButtons.Controls.AddRange(new System.Windows.Forms.Control[] { this.btnOpen, this.btnSave, this.btnNextStep, this.btnCancel });
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(875, 640);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panelButtons);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MessageAllInput2";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "批量导入文本";
            this.Load += new EventHandler(this.MessageAllInput2_Load);
            this.ResumeLayout(false);
        }
    }
}
