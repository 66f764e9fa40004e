/*
 * Form side of the string-variable picker: the controls live here, and every event goes straight
 * to StringDialog_F, which receives the form, the GameStr data and the start index. The function
 * object is built right after InitializeComponent, so the controls it uses already exist, while
 * its init waits for Load. lsbGroup picks a group and dataList the variables in it. The result
 * fields returnIndex, returnVar and isOk are never set by this class itself.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DataStructure;
using MelvoBex.Control.SystemData;
using MelvoBex.Dialog_F._2;
using Button = System.Windows.Forms.Button;

namespace MelvoBex.Dialog._2
{
    /// <summary>
    /// 字符串：picks a string variable, in pages of 25; names and the count can be edited.
    /// </summary>
    public class StringDialog : Form
    {
        public StringDialog_F function;
        public int returnIndex = -1;
        public GameStr.Str returnVar;
        public bool isOk = false;
        public ListBox lsbGroup;
        public DataList dataList;
        public TextBox txtName;
        public Button btnApp;
        private Label label1;
        private Button btnMax;
        private Button btnOk;
        private Button btnCancel;
        private IContainer components = null;

        public StringDialog(GameStr data, int index)
        {
            InitializeComponent();
            function = new StringDialog_F(this, data, index);
        }

        private void StringDialog_Load(object sender, EventArgs e)
        {
            // init runs before Apply is disabled, so Apply always starts off whatever init
            // changes.
            function.init();
            function.setAppEnabled(false);
        }

        private void lsbGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            function.groupChange(lsbGroup.SelectedIndex);
        }

        private void lsbGroup_DrawItem(object sender, DrawItemEventArgs e)
        {
            function.DrawItem(sender, e);
        }

        private void dataList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With several rows selected, SelectedIndex is the lowest of them.
            function.varListChange(dataList.SelectedIndex);
        }

        private void dataList_DoubleClick(object sender, EventArgs e)
        {
            function.selectOk(dataList.SelectedIndex);
        }

        private void dataList_copyEvent(object sender, EventArgs e)
        {
            function.Copy(dataList.SelectedItems);
        }

        private void dataList_pasteEvent(object sender, EventArgs e)
        {
            function.Paste(dataList.SelectedIndex);
        }

        private void dataList_delEvent(object sender, EventArgs e)
        {
            // Delete is ignored when nothing is selected.
            if (dataList.SelectedIndices.Count > 0) function.Del(dataList.SelectedIndices);
        }

        private void txtName_TextChanged(object sender, EventArgs e)
        {
            // The name box edits the variable at the list's selected index.
            function.changeName(dataList.SelectedIndex);
        }

        private void btnMax_Click(object sender, EventArgs e)
        {
            function.changeMax();
        }

        private void btnApp_Click(object sender, EventArgs e)
        {
            // Apply commits the edits and then disables itself.
            function.changeData();
            function.setAppEnabled(false);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Same path as a double-click; SelectedIndex is -1 when nothing is selected.
            function.selectOk(dataList.SelectedIndex);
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
        /// dataList is built with the components container. CancelButton is set but no
        /// AcceptButton, so Enter does not press 确定.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.lsbGroup = new ListBox();
            this.dataList = new DataList(this.components);
            this.label1 = new Label();
            this.txtName = new TextBox();
            this.btnMax = new Button();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.btnApp = new Button();
            this.SuspendLayout();
            this.lsbGroup.DrawMode = DrawMode.OwnerDrawFixed;
            this.lsbGroup.ItemHeight = 16;
            this.lsbGroup.Location = new Point(12, 12);
            this.lsbGroup.Size = new Size(130, 404);
            this.lsbGroup.SelectedIndexChanged += new EventHandler(this.lsbGroup_SelectedIndexChanged);
            this.lsbGroup.DrawItem += new DrawItemEventHandler(this.lsbGroup_DrawItem);
            this.dataList.DrawMode = DrawMode.OwnerDrawFixed;
            this.dataList.ItemHeight = 16;
            this.dataList.Location = new Point(150, 12);
            this.dataList.SelectionMode = SelectionMode.MultiExtended;
            this.dataList.Size = new Size(220, 404);
            this.dataList.SelectedIndexChanged += new EventHandler(this.dataList_SelectedIndexChanged);
            this.dataList.DoubleClick += new EventHandler(this.dataList_DoubleClick);
            this.dataList.copyEvent += new DataList.CopyEvent(this.dataList_copyEvent);
            this.dataList.pasteEvent += new DataList.PasteEvent(this.dataList_pasteEvent);
            this.dataList.delEvent += new DataList.DelEvent(this.dataList_delEvent);
            this.label1.AutoSize = true;
            this.label1.Location = new Point(378, 15);
            this.label1.Text = "名称：";
            this.txtName.Location = new Point(378, 33);
            this.txtName.Size = new Size(150, 21);
            this.txtName.TextChanged += new EventHandler(this.txtName_TextChanged);
            this.btnMax.Location = new Point(378, 64);
            this.btnMax.Size = new Size(150, 23);
            this.btnMax.Text = "更改最大值";
            this.btnMax.Click += new EventHandler(this.btnMax_Click);
            this.btnOk.Location = new Point(378, 335);
            this.btnOk.Size = new Size(72, 23);
            this.btnOk.Text = "确定";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.btnCancel.Location = new Point(456, 335);
            this.btnCancel.Size = new Size(72, 23);
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.btnApp.Location = new Point(456, 364);
            this.btnApp.Size = new Size(72, 23);
            this.btnApp.Text = "应用";
            this.btnApp.Click += new EventHandler(this.btnApp_Click);
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(540, 428);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.lsbGroup, this.dataList, this.label1, this.txtName, this.btnMax, this.btnOk, this.btnCancel, this.btnApp });
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StringDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "字符串";
            this.Load += new EventHandler(this.StringDialog_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
