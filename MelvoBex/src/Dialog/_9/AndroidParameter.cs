/*
 * Defines the dialog where a work is set up for publishing to Android: its name, icon path,
 * description, default font choice and a list of preview pictures. The constructor builds the
 * controls, then creates an AndroidParameter_F helper and hands it this form. Nearly every event
 * handler forwards to that helper, which is why most controls are public fields it can reach. Only
 * the cancel button and the empty rdoUser handler act without it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MelvoBex.Dialog_F._9;

namespace MelvoBex.Dialog._9 {
    public class AndroidParameter : Form {
        /// <summary>
        /// Holds a reference to this form and receives every forwarded event.
        /// </summary>
        public AndroidParameter_F function;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label6;
        private GroupBox groupBox2;
        public TextBox txtICoPath;
        public TextBox txtName;
        public TextBox txtDirecte;
        public RadioButton rdoUser;
        public RadioButton rdoSys;
        public Panel panel1;
        public PictureBox picICO;
        public Button btnSelectICO;
        public Button btnAddPic;
        public ProgressBar progressBar1;
        public Label lblValue;
        public Label lblMsg;
        public Button btnOK;
        public Button btnClose;
        public Panel panel2;
        public MelvoBex.Control.PreviewPicEx previewPic1;
        private Label label5;
        public bool isOk = false;
        private IContainer components = null;
        /// <summary>
        /// 初始化
        /// </summary>
        public AndroidParameter() {
            InitializeComponent();
            // Runs after InitializeComponent, so every control field is already assigned when the
            // helper is given this form.
            function = new AndroidParameter_F(this);
        }

        #region 界面按钮
        //窗口载入
        private void AndroidParameter_Load(object sender, EventArgs e) {
            function.init();
        }
        //选择应用ICO
        private void btnSelectICO_Click(object sender, EventArgs e) {
            function.selectIco();
        }
        //文本框是否为空，判断是否允许创建
        private void txtICoPath_TextChanged(object sender, EventArgs e) {
            function.changeIco();
        }
        //添加目标文件
        private void btnAddPic_Click(object sender, EventArgs e) {
            function.addPrePic();
        }
        //删除预览图
        private void previewPic1_MouseDoubleClick(object sender, MouseEventArgs e) {
            function.delPrePic();
        }
        //改变字体色
        private void txtDirecte_Enter(object sender, EventArgs e) {
            function.enter();
        }
        //检测简介是否为空
        private void txtDirecte_Leave(object sender, EventArgs e) {
            function.leave();
        }
        //确认
        private void btnOK_Click(object sender, EventArgs e) {
            function.clickOk();
        }
        //取消
        private void btnClose_Click(object sender, EventArgs e) {
            // Closes without calling the helper, so isOk keeps whatever value it already has.
            this.Close();
        }
        //作品字体是否为系统字体
        private void rdoUser_CheckedChanged(object sender, EventArgs e) {

        }
        // 检查按键
        private void previewPic1_KeyDown(object sender, KeyEventArgs e) {
            // Pressing Delete and double-clicking the list both lead to the same delPrePic call.
            if (e.KeyCode == Keys.Delete) {
                function.delPrePic();
            }
        }
        #endregion

        protected override void Dispose(bool disposing) {
            // components is the container passed to previewPic1's constructor.
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// txtICoPath is disabled, so only code can change its text, which raises TextChanged and
        /// calls changeIco. panel1, holding the progress bar and labels, starts hidden.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.picICO = new PictureBox();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.groupBox2 = new GroupBox();
            this.rdoUser = new RadioButton();
            this.rdoSys = new RadioButton();
            this.txtDirecte = new TextBox();
            this.label6 = new Label();
            this.btnAddPic = new Button();
            this.label4 = new Label();
            this.btnSelectICO = new Button();
            this.txtICoPath = new TextBox();
            this.txtName = new TextBox();
            this.btnOK = new Button();
            this.btnClose = new Button();
            this.progressBar1 = new ProgressBar();
            this.panel1 = new Panel();
            this.lblValue = new Label();
            this.lblMsg = new Label();
            this.panel2 = new Panel();
            this.previewPic1 = new MelvoBex.Control.PreviewPicEx(this.components);
            this.label5 = new Label();
            ((ISupportInitialize)this.picICO).BeginInit();
            this.groupBox2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // picICO
            // 
            this.picICO.BackgroundImage = MelvoBex.Properties.Resources.back_open;
            this.picICO.BorderStyle = BorderStyle.FixedSingle;
            this.picICO.Image = MelvoBex.Properties.Resources.图标;
            this.picICO.Location = new Point(23, 19);
            this.picICO.Name = "picICO";
            this.picICO.Size = new Size(144, 144);
            this.picICO.SizeMode = PictureBoxSizeMode.Zoom;
            this.picICO.TabIndex = 0;
            this.picICO.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(177, 19);
            this.label1.Name = "label1";
            this.label1.Size = new Size(65, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "作品名称：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(177, 58);
            this.label2.Name = "label2";
            this.label2.Size = new Size(65, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "图标：";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(21, 176);
            this.label3.Name = "label3";
            this.label3.Size = new Size(89, 12);
            this.label3.TabIndex = 3;
            this.label3.Text = "作品说明介绍：";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.rdoUser);
            this.groupBox2.Controls.Add(this.rdoSys);
            this.groupBox2.Location = new Point(179, 117);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(214, 46);
            this.groupBox2.TabIndex = 8;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "作品默认字体";
            // 
            // rdoUser
            // 
            this.rdoUser.AutoSize = true;
            this.rdoUser.Location = new Point(101, 20);
            this.rdoUser.Name = "rdoUser";
            this.rdoUser.Size = new Size(107, 16);
            this.rdoUser.TabIndex = 1;
            this.rdoUser.Text = "工程自定义字体";
            this.rdoUser.UseVisualStyleBackColor = true;
            this.rdoUser.CheckedChanged += new EventHandler(this.rdoUser_CheckedChanged);
            // 
            // rdoSys
            // 
            this.rdoSys.AutoSize = true;
            this.rdoSys.Checked = true;
            this.rdoSys.Location = new Point(6, 20);
            this.rdoSys.Name = "rdoSys";
            this.rdoSys.Size = new Size(95, 16);
            this.rdoSys.TabIndex = 0;
            this.rdoSys.TabStop = true;
            this.rdoSys.Text = "安卓系统字体";
            this.rdoSys.UseVisualStyleBackColor = true;
            // 
            // txtDirecte
            // 
            this.txtDirecte.ForeColor = Color.DarkGray;
            this.txtDirecte.Location = new Point(21, 191);
            this.txtDirecte.Multiline = true;
            this.txtDirecte.Name = "txtDirecte";
            this.txtDirecte.ScrollBars = ScrollBars.Vertical;
            this.txtDirecte.Size = new Size(372, 193);
            this.txtDirecte.TabIndex = 7;
            this.txtDirecte.Text = "请简单介绍下自己的作品吧。";
            this.txtDirecte.Enter += new EventHandler(this.txtDirecte_Enter);
            this.txtDirecte.Leave += new EventHandler(this.txtDirecte_Leave);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new Point(397, 18);
            this.label6.Name = "label6";
            this.label6.Size = new Size(77, 12);
            this.label6.TabIndex = 11;
            this.label6.Text = "作品预览图：";
            // 
            // btnAddPic
            // 
            this.btnAddPic.Location = new Point(399, 338);
            this.btnAddPic.Name = "btnAddPic";
            this.btnAddPic.Size = new Size(225, 23);
            this.btnAddPic.TabIndex = 9;
            this.btnAddPic.Text = "添加预览图片(0/9)";
            this.btnAddPic.UseVisualStyleBackColor = true;
            this.btnAddPic.Click += new EventHandler(this.btnAddPic_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ForeColor = Color.Red;
            this.label4.Location = new Point(177, 97);
            this.label4.Name = "label4";
            this.label4.Size = new Size(203, 12);
            this.label4.TabIndex = 8;
            this.label4.Text = "*应用图标文件为144*144像素PNG格式";
            // 
            // btnSelectICO
            // 
            this.btnSelectICO.Location = new Point(361, 73);
            this.btnSelectICO.Name = "btnSelectICO";
            this.btnSelectICO.Size = new Size(32, 23);
            this.btnSelectICO.TabIndex = 6;
            this.btnSelectICO.Text = "...";
            this.btnSelectICO.UseVisualStyleBackColor = true;
            this.btnSelectICO.Click += new EventHandler(this.btnSelectICO_Click);
            // 
            // txtICoPath
            // 
            this.txtICoPath.Enabled = false;
            this.txtICoPath.Location = new Point(179, 73);
            this.txtICoPath.Name = "txtICoPath";
            this.txtICoPath.Size = new Size(176, 21);
            this.txtICoPath.TabIndex = 5;
            this.txtICoPath.TextChanged += new EventHandler(this.txtICoPath_TextChanged);
            // 
            // txtName
            // 
            this.txtName.Location = new Point(179, 34);
            this.txtName.Name = "txtName";
            this.txtName.Size = new Size(214, 21);
            this.txtName.TabIndex = 4;
            // 
            // btnOK
            // 
            this.btnOK.Location = new Point(458, 393);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new Point(539, 393);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.TabIndex = 6;
            this.btnClose.Text = "取消";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new Point(3, 4);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(217, 10);
            this.progressBar1.TabIndex = 7;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lblValue);
            this.panel1.Controls.Add(this.lblMsg);
            this.panel1.Controls.Add(this.progressBar1);
            this.panel1.Location = new Point(11, 393);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(439, 23);
            this.panel1.TabIndex = 8;
            this.panel1.Visible = false;
            // 
            // lblValue
            // 
            this.lblValue.AutoSize = true;
            this.lblValue.Location = new Point(226, 3);
            this.lblValue.Name = "lblValue";
            this.lblValue.Size = new Size(23, 12);
            this.lblValue.TabIndex = 9;
            this.lblValue.Text = "0/0";
            // 
            // lblMsg
            // 
            this.lblMsg.AutoSize = true;
            this.lblMsg.Location = new Point(255, 3);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new Size(101, 12);
            this.lblMsg.TabIndex = 8;
            this.lblMsg.Text = "准备上传资源……";
            // 
            // panel2
            // 
            this.panel2.BackColor = SystemColors.ControlLightLight;
            this.panel2.BorderStyle = BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.label5);
            this.panel2.Controls.Add(this.previewPic1);
            this.panel2.Controls.Add(this.picICO);
            this.panel2.Controls.Add(this.groupBox2);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Controls.Add(this.txtDirecte);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.label6);
            this.panel2.Controls.Add(this.label3);
            this.panel2.Controls.Add(this.btnAddPic);
            this.panel2.Controls.Add(this.txtName);
            this.panel2.Controls.Add(this.label4);
            this.panel2.Controls.Add(this.txtICoPath);
            this.panel2.Controls.Add(this.btnSelectICO);
            this.panel2.Location = new Point(-11, -7);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(645, 394);
            this.panel2.TabIndex = 9;
            // 
            // previewPic1
            // 
            this.previewPic1.DrawMode = DrawMode.OwnerDrawVariable;
            this.previewPic1.FormattingEnabled = true;
            this.previewPic1.IntegralHeight = false;
            this.previewPic1.ItemHeight = 12;
            this.previewPic1.Location = new Point(399, 34);
            this.previewPic1.Name = "previewPic1";
            this.previewPic1.Size = new Size(225, 298);
            this.previewPic1.TabIndex = 12;
            this.previewPic1.KeyDown += new KeyEventHandler(this.previewPic1_KeyDown);
            this.previewPic1.MouseDoubleClick += new MouseEventHandler(this.previewPic1_MouseDoubleClick);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.ForeColor = Color.Red;
            this.label5.Location = new Point(403, 367);
            this.label5.Name = "label5";
            this.label5.Size = new Size(203, 12);
            this.label5.TabIndex = 13;
            this.label5.Text = "*预览图片大小最好与作品分辨率相同";
            // 
            // AndroidParameter
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(621, 422);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AndroidParameter";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "发布Android端";
            this.Load += new EventHandler(this.AndroidParameter_Load);
            ((ISupportInitialize)this.picICO).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
