/*
 * Hosts the custom screen page and forwards the user's actions to a MainForm_F built on the form
 * itself. Wherever an action concerns one screen, it passes the list's SelectedIndex. The form
 * keeps no data of its own: selecting, copying, pasting and deleting in the list, editing the
 * name, painting the preview and every command button except close each become one call on
 * function. MainForm_F reaches back through the public control fields. Load runs init once the
 * controls exist, and the preview is redrawn through picCUI's Paint event.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MelvoBex.Control.SystemData;

namespace MelvoBex.CustomUI
{
    /// <summary>
    /// The custom screen page (Menu_F.editUI): the project's screens on the left, the selected
    /// one's name and preview on the right, and the commands of MainForm_F below.
    /// </summary>
    public class MainForm : Form
    {
        public MainForm_F function;

        public DataList dataList1;
        public TextBox txtUIName;
        public PictureBox picCUI;
        public System.Windows.Forms.Button btnEdit;
        public System.Windows.Forms.Button btnUIMake;
        private System.Windows.Forms.Button btnMax;
        private System.Windows.Forms.Button btnInput;
        private System.Windows.Forms.Button btnOut;
        private System.Windows.Forms.Button btnPayID;
        private System.Windows.Forms.Button btnGameMenu;
        private System.Windows.Forms.Button btnClose;
        private Label label1;
        private IContainer components = null;

        public MainForm()
        {
            InitializeComponent();
            // Created after InitializeComponent, so the handlers wired there would hit a null
            // reference if any of them fired before the constructor ends.
            function = new MainForm_F(this);
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            function.init();
        }

        private void dataList1_SelectedIndexChanged(object sender, EventArgs e)
        {
            function.changeSelect(dataList1.SelectedIndex);
        }

        private void dataList1_copyEvent(object sender, EventArgs e)
        {
            function.copy(dataList1.SelectedIndex);
        }

        private void dataList1_pasteEvent(object sender, EventArgs e)
        {
            function.paste(dataList1.SelectedIndex);
        }

        private void dataList1_delEvent(object sender, EventArgs e)
        {
            function.del(dataList1.SelectedIndex);
        }

        private void txtUIName_TextChanged(object sender, EventArgs e)
        {
            // TextChanged fires on every keystroke and also whenever code sets Text, so changeName
            // sees each intermediate value.
            function.changeName(txtUIName.Text);
        }

        private void picCUI_Paint(object sender, PaintEventArgs e)
        {
            // The Graphics object is only valid during this event, and drawing lands on top of
            // picCUI's background image.
            function.DrawAll(e.Graphics);
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            function.editItem(dataList1.SelectedIndex);
        }

        private void btnUIMake_Click(object sender, EventArgs e)
        {
            function.mallEdite();
        }

        private void btnMax_Click(object sender, EventArgs e)
        {
            function.changeMax();
        }

        private void btnInput_Click(object sender, EventArgs e)
        {
            function.UIExInput();
        }

        private void btnOut_Click(object sender, EventArgs e)
        {
            function.UIExOut();
        }

        private void btnPayID_Click(object sender, EventArgs e)
        {
            function.addCuiItemPayID();
        }

        private void btnGameMenu_Click(object sender, EventArgs e)
        {
            function.ShowGameMenu();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Also reached by pressing Esc, because btnClose is the form's CancelButton.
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
        /// Builds a button 25 pixels high with its click handler already attached. The button is
        /// not added to the form here; InitializeComponent adds all of them at once through
        /// Controls.AddRange.
        /// </summary>
        private System.Windows.Forms.Button newButton(string text, int x, int y, int w, EventHandler click)
        {
            System.Windows.Forms.Button b = new System.Windows.Forms.Button();
            b.Location = new Point(x, y);
            b.Size = new Size(w, 25);
            b.Text = text;
            b.UseVisualStyleBackColor = true;
            b.Click += click;
            return b;
        }

        private void InitializeComponent()
        {
            this.dataList1 = new DataList();
            this.label1 = new Label();
            this.txtUIName = new TextBox();
            this.picCUI = new PictureBox();
            this.btnEdit = newButton("编辑界面", 206, 326, 90, this.btnEdit_Click);
            this.btnUIMake = newButton("商城制作", 302, 326, 90, this.btnUIMake_Click);
            this.btnGameMenu = newButton("游戏菜单转界面", 398, 326, 110, this.btnGameMenu_Click);
            this.btnPayID = newButton("生成付费ID", 514, 326, 90, this.btnPayID_Click);
            this.btnMax = newButton("更改最大值", 12, 388, 90, this.btnMax_Click);
            this.btnInput = newButton("导入高级UI", 206, 388, 90, this.btnInput_Click);
            this.btnOut = newButton("导出高级UI", 302, 388, 90, this.btnOut_Click);
            this.btnClose = newButton("关闭", 598, 388, 75, this.btnClose_Click);
            ((ISupportInitialize)(this.picCUI)).BeginInit();
            this.SuspendLayout();
            // dataList1
            this.dataList1.Location = new Point(12, 12);
            this.dataList1.Name = "dataList1";
            this.dataList1.Size = new Size(185, 370);
            this.dataList1.SelectedIndexChanged += new EventHandler(this.dataList1_SelectedIndexChanged);
            this.dataList1.copyEvent += new DataList.CopyEvent(this.dataList1_copyEvent);
            this.dataList1.pasteEvent += new DataList.PasteEvent(this.dataList1_pasteEvent);
            this.dataList1.delEvent += new DataList.DelEvent(this.dataList1_delEvent);
            // label1
            this.label1.AutoSize = true;
            this.label1.Location = new Point(206, 16);
            this.label1.Text = "界面名称：";
            // txtUIName
            this.txtUIName.Location = new Point(272, 12);
            this.txtUIName.Name = "txtUIName";
            this.txtUIName.Size = new Size(200, 21);
            this.txtUIName.TextChanged += new EventHandler(this.txtUIName_TextChanged);
            // picCUI
            this.picCUI.BackgroundImage = global::MelvoBex.Properties.Resources.back_open;
            this.picCUI.BorderStyle = BorderStyle.FixedSingle;
            this.picCUI.Location = new Point(206, 40);
            this.picCUI.Name = "picCUI";
            this.picCUI.Size = new Size(467, 280);
            this.picCUI.TabStop = false;
            this.picCUI.Paint += new PaintEventHandler(this.picCUI_Paint);
            // MainForm
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(685, 425);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.dataList1, this.label1, this.txtUIName, this.picCUI, this.btnEdit, this.btnUIMake, this.btnGameMenu, this.btnPayID, this.btnMax, this.btnInput, this.btnOut, this.btnClose });
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "高级UI";
            this.Load += new EventHandler(this.MainForm_Load);
            ((ISupportInitialize)(this.picCUI)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
