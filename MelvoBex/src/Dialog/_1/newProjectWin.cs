/*
 * A new-project form. After its controls are built, it takes the main form as Owner and hands
 * itself to a newProjectWin_F through InitR_P_; on Load it fills the path box from that helper's
 * projectName. Changing the resolution, browsing, the 预览 label and OK all pass to the helper. OK
 * closes the form only if the OK field is true after EnterClick returns, so a rejected entry
 * leaves the dialog open. The sign-code box is enabled only while its check box is ticked, and the
 * RTP box starts ticked.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MelvoBex.Dialog_F._1;

namespace MelvoBex.Dialog._1
{
    /// <summary>
    /// 新建工程：resolution, title, folder, UI template, RTP copy and sign code of a new project; the
    /// project is built by newProjectWin_F through ProjectClass.bulidProject.
    /// </summary>
    public class newProjectWin : Form
    {
        /// <summary>
        /// The sign code given with the last new project ("" when none).
        /// </summary>
        public static string signEncode = "";
        public newProjectWin_F function;
        public bool OK = false;
        public ComboBox comboBox1;
        public ComboBox cboUI;
        public TextBox textBox1;
        public TextBox textBox2;
        public CheckBox signEncodeCheckBox;
        public TextBox signEncodeText;
        public CheckBox chbRTP;
        public Label lblMsg;
        public Label lblPreviewUI;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Button btnBrowse;
        private Button btnOk;
        private Button btnCancel;
        private IContainer components = null;

        public newProjectWin(Form mainForm)
        {
            InitializeComponent();
            // Owner is set after InitializeComponent and before the helper is created, so it is
            // already in place when InitR_P_ runs.
            Owner = mainForm;
            function = new newProjectWin_F();
            function.InitR_P_(this);
        }

        private void newProjectWin_Load(object sender, EventArgs e)
        {
            textBox2.Text = function.projectName();
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            function.selectChange();
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            function.BrowPath();
        }

        private void lblPreviewUI_Click(object sender, EventArgs e)
        {
            function.priviewUI();
        }

        private void signEncodeCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            signEncodeText.Enabled = signEncodeCheckBox.Checked;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            function.EnterClick(sender, e);
            if (OK) Close();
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
        /// Returns an auto-sized label at a fixed point without adding it to Controls;
        /// InitializeComponent adds all controls in one AddRange.
        /// </summary>
        private static Label newLabel(string text, int x, int y)
        {
            Label l = new Label();
            l.AutoSize = true;
            l.Location = new Point(x, y);
            l.Text = text;
            return l;
        }

        private void InitializeComponent()
        {
            this.label1 = newLabel("分辨率：", 12, 15);
            this.comboBox1 = new ComboBox();
            this.lblMsg = newLabel("", 220, 36);
            this.label2 = newLabel("游戏标题：", 12, 62);
            this.textBox1 = new TextBox();
            this.label3 = newLabel("工程路径：", 12, 93);
            this.textBox2 = new TextBox();
            this.btnBrowse = new Button();
            this.label4 = newLabel("界面模板：", 12, 124);
            this.cboUI = new ComboBox();
            this.lblPreviewUI = newLabel("预览", 290, 124);
            this.chbRTP = new CheckBox();
            this.signEncodeCheckBox = new CheckBox();
            this.signEncodeText = new TextBox();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox1.Location = new Point(80, 12);
            this.comboBox1.Size = new Size(200, 20);
            this.comboBox1.SelectedIndexChanged += new EventHandler(this.comboBox1_SelectedIndexChanged);
            this.lblMsg.ForeColor = Color.Gray;
            this.textBox1.Location = new Point(80, 59);
            this.textBox1.Size = new Size(200, 21);
            this.textBox2.Location = new Point(80, 90);
            this.textBox2.Size = new Size(380, 21);
            this.btnBrowse.Location = new Point(466, 89);
            this.btnBrowse.Size = new Size(60, 23);
            this.btnBrowse.Text = "浏览";
            this.btnBrowse.Click += new EventHandler(this.btnBrowse_Click);
            this.cboUI.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboUI.Location = new Point(80, 121);
            this.cboUI.Size = new Size(200, 20);
            this.lblPreviewUI.Cursor = Cursors.Hand;
            this.lblPreviewUI.ForeColor = Color.Blue;
            this.lblPreviewUI.Click += new EventHandler(this.lblPreviewUI_Click);
            this.chbRTP.AutoSize = true;
            this.chbRTP.Checked = true;
            this.chbRTP.Location = new Point(14, 152);
            this.chbRTP.Text = "复制默认素材（RTP）";
            this.signEncodeCheckBox.AutoSize = true;
            this.signEncodeCheckBox.Location = new Point(14, 180);
            this.signEncodeCheckBox.Text = "签约码：";
            this.signEncodeCheckBox.CheckedChanged += new EventHandler(this.signEncodeCheckBox_CheckedChanged);
            this.signEncodeText.Enabled = false;
            this.signEncodeText.Location = new Point(100, 178);
            this.signEncodeText.Size = new Size(180, 21);
            this.btnOk.Location = new Point(372, 212);
            this.btnOk.Size = new Size(72, 23);
            this.btnOk.Text = "确定";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.btnCancel.Location = new Point(454, 212);
            this.btnCancel.Size = new Size(72, 23);
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(540, 246);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.label1, this.comboBox1, this.lblMsg, this.label2, this.textBox1,
                this.label3, this.textBox2, this.btnBrowse, this.label4, this.cboUI, this.lblPreviewUI, this.chbRTP, this.signEncodeCheckBox,
                this.signEncodeText, this.btnOk, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "newProjectWin";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "新建工程";
            this.Load += new EventHandler(this.newProjectWin_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
