using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MelvoBex.Control.SystemData;
using MelvoBex.Dialog_F._7;
using Button = System.Windows.Forms.Button;

namespace MelvoBex.Dialog._7
{
    /// <summary>
    /// 导出UI: writes the project's system UI, with the custom UIs ticked in the list, to an .oui
    /// file, with a preview picture; the work is UIOutBox_F's.
    /// </summary>
    public class UIOutBox : Form
    {
        public UIOutBox_F function;
        public DataGridView dataGridView1;
        public TextBox txtPath;
        public Button btnSelectPath;
        public TextBox txtUIName;
        public RadioButton rdoDefault;
        public RadioButton rdoPoint;
        public Panel panel1;
        public Panel panel2;
        public RadioButton rdoTitle;
        public RadioButton rdoMenu;
        public RadioButton rdoReplay;
        public RadioButton rdoCG;
        public RadioButton rdoBGM;
        public PictureBox picDefault;
        public TextBox txtPicPath;
        public PictureBox picBox;
        public TextButton LifeTextButton;
        public Button btnAddList;
        private Button btnSelectPic;
        private Button btnOk;
        private Button btnCancel;
        private IContainer components = null;

        public UIOutBox()
        {
            InitializeComponent();
            MelvoBex.Dialog.DialogLayout.FitRadios(this);
            function = new UIOutBox_F(this);
        }

        private void UIOutBox_Load(object sender, EventArgs e)
        {
            function.inite();
            function.getPreviewBitmap();
        }

        private void btnSelectPath_Click(object sender, EventArgs e) { function.selectPath(); }
        private void picType_CheckedChanged(object sender, EventArgs e) { if (function != null) function.selectPicType(); }
        private void btnSelectPic_Click(object sender, EventArgs e) { function.selectPic(); }
        private void preview_CheckedChanged(object sender, EventArgs e) { if (function != null && ((RadioButton)sender).Checked) function.getPreviewBitmap(); }
        private void btnAddList_Click(object sender, EventArgs e) { function.addListClick(); }
        private void btnOk_Click(object sender, EventArgs e) { function.outUI(); }
        private void btnCancel_Click(object sender, EventArgs e) { Close(); }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private static Label newLabel(string text, int x, int y)
        {
            Label l = new Label();
            l.AutoSize = true;
            l.Location = new Point(x, y);
            l.Text = text;
            return l;
        }

        private RadioButton newRadio(string text, int x, int y, EventHandler changed)
        {
            RadioButton r = new RadioButton();
            r.AutoSize = true;
            r.Location = new Point(x, y);
            r.Text = text;
            r.CheckedChanged += changed;
            return r;
        }

        private void InitializeComponent()
        {
            this.txtPath = new TextBox();
            this.btnSelectPath = new Button();
            this.txtUIName = new TextBox();
            this.LifeTextButton = new TextButton();
            this.rdoDefault = newRadio("系统界面", 80, 98, new EventHandler(this.picType_CheckedChanged));
            this.rdoPoint = newRadio("指定图片", 170, 98, new EventHandler(this.picType_CheckedChanged));
            this.panel1 = new Panel();
            this.rdoTitle = newRadio("标题", 0, 0, new EventHandler(this.preview_CheckedChanged));
            this.rdoMenu = newRadio("菜单", 56, 0, new EventHandler(this.preview_CheckedChanged));
            this.rdoReplay = newRadio("回放", 112, 0, new EventHandler(this.preview_CheckedChanged));
            this.rdoCG = newRadio("CG", 168, 0, new EventHandler(this.preview_CheckedChanged));
            this.rdoBGM = newRadio("BGM", 220, 0, new EventHandler(this.preview_CheckedChanged));
            this.picDefault = new PictureBox();
            this.panel2 = new Panel();
            this.txtPicPath = new TextBox();
            this.btnSelectPic = new Button();
            this.picBox = new PictureBox();
            this.btnAddList = new Button();
            this.dataGridView1 = new DataGridView();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            ((ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            this.txtPath.Location = new Point(80, 12);
            this.txtPath.ReadOnly = true;
            this.txtPath.Size = new Size(220, 21);
            this.btnSelectPath.Location = new Point(306, 11);
            this.btnSelectPath.Size = new Size(50, 23);
            this.btnSelectPath.Text = "浏览";
            this.btnSelectPath.Click += new EventHandler(this.btnSelectPath_Click);
            this.txtUIName.Location = new Point(80, 40);
            this.txtUIName.Size = new Size(220, 21);
            this.LifeTextButton.Location = new Point(80, 68);
            this.LifeTextButton.Size = new Size(220, 22);
            this.LifeTextButton.fileIn = "UI";
            this.rdoDefault.Checked = true;
            this.rdoTitle.Checked = true;
            this.picDefault.BackColor = Color.Black;
            this.picDefault.Location = new Point(0, 24);
            this.picDefault.Size = new Size(276, 156);
            this.picDefault.SizeMode = PictureBoxSizeMode.Zoom;
            this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] { this.rdoTitle, this.rdoMenu, this.rdoReplay, this.rdoCG, this.rdoBGM, this.picDefault });
            this.panel1.Location = new Point(80, 124);
            this.panel1.Size = new Size(276, 180);
            this.txtPicPath.Location = new Point(0, 0);
            this.txtPicPath.ReadOnly = true;
            this.txtPicPath.Size = new Size(220, 21);
            this.btnSelectPic.Location = new Point(226, 0);
            this.btnSelectPic.Size = new Size(50, 23);
            this.btnSelectPic.Text = "浏览";
            this.btnSelectPic.Click += new EventHandler(this.btnSelectPic_Click);
            this.picBox.BackColor = Color.Black;
            this.picBox.Location = new Point(0, 24);
            this.picBox.Size = new Size(276, 156);
            this.picBox.SizeMode = PictureBoxSizeMode.Zoom;
            this.panel2.Controls.AddRange(new System.Windows.Forms.Control[] { this.txtPicPath, this.btnSelectPic, this.picBox });
            this.panel2.Location = new Point(80, 124);
            this.panel2.Size = new Size(276, 180);
            this.panel2.Visible = false;
            this.btnAddList.Location = new Point(12, 316);
            this.btnAddList.Size = new Size(80, 23);
            this.btnAddList.Text = ">添加列表";
            this.btnAddList.Click += new EventHandler(this.btnAddList_Click);
            DataGridViewCheckBoxColumn colCheck = new DataGridViewCheckBoxColumn();
            colCheck.HeaderText = "导出";
            colCheck.Width = 40;
            DataGridViewTextBoxColumn colName = new DataGridViewTextBoxColumn();
            colName.DataPropertyName = "Name";
            colName.HeaderText = "高级UI";
            colName.ReadOnly = true;
            colName.Width = 220;
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AutoGenerateColumns = false;
            this.dataGridView1.BackgroundColor = Color.White;
            this.dataGridView1.Columns.AddRange(new DataGridViewColumn[] { colCheck, colName });
            this.dataGridView1.Location = new Point(372, 12);
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.Size = new Size(290, 327);
            this.btnOk.Location = new Point(204, 316);
            this.btnOk.Size = new Size(72, 23);
            this.btnOk.Text = "导出";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.btnCancel.Location = new Point(284, 316);
            this.btnCancel.Size = new Size(72, 23);
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(366, 350);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { newLabel("保存路径：", 12, 15), this.txtPath, this.btnSelectPath,
                newLabel("UI名称：", 12, 43), this.txtUIName, newLabel("生命图：", 12, 72), this.LifeTextButton,
                newLabel("预览图：", 12, 100), this.rdoDefault, this.rdoPoint, this.panel1, this.panel2, this.btnAddList,
                this.dataGridView1, this.btnOk, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UIOutBox";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "导出UI";
            this.Load += new EventHandler(this.UIOutBox_Load);
            ((ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
