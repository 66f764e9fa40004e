using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MelvoBex.Control.SystemData;
using MelvoBex.Dialog_F._7;
using Button = System.Windows.Forms.Button;

namespace MelvoBex.Dialog._7
{
    /// <summary>
    /// 导出额外资源: the system buttons and pictures an exported UI needs besides its own (for
    /// index and string bindings); the lists are UIExOutBox_F's.
    /// </summary>
    public class UIExOutBox : Form
    {
        public UIExOutBox_F function;
        public bool isOk = false;
        public TabControl tabControl1;
        public DataList dataListBtn;
        public DataList dataListBtnSelect;
        public ListBox listBoxPic;
        public ListBox listBoxSelectPic;
        private TabPage tabBtn;
        private TabPage tabPic;
        private Button btnAdd;
        private Button btnDel;
        private Button btnOk;
        private Button btnCancel;
        private IContainer components = null;

        public List<int> otherBtnIndexs { get { return function.otherBtnIndexs; } }
        public List<string> otherPicName { get { return function.otherPicName; } }

        public UIExOutBox()
        {
            InitializeComponent();
            function = new UIExOutBox_F(this);
        }

        private void UIExOutBox_Load(object sender, EventArgs e)
        {
            function.init();
        }

        private void btnAdd_Click(object sender, EventArgs e) { function.add(); }
        private void listBoxPic_DoubleClick(object sender, EventArgs e) { function.add(); }
        private void btnDel_Click(object sender, EventArgs e) { function.del(); }

        private void listBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index < 0) return;
            ListBox listBox = (ListBox)sender;
            e.DrawBackground();
            function.DrawThis(listBox, e.Graphics, e.Bounds, e.Index, e);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            isOk = true;
            function.saveUIEX();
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

        private ListBox newList(int x)
        {
            ListBox l = new ListBox();
            l.DrawMode = DrawMode.OwnerDrawFixed;
            l.ItemHeight = 16;
            l.Location = new Point(x, 6);
            l.SelectionMode = SelectionMode.MultiExtended;
            l.Size = new Size(200, 300);
            l.DrawItem += new DrawItemEventHandler(this.listBox_DrawItem);
            return l;
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.tabControl1 = new TabControl();
            this.tabBtn = new TabPage("额外按钮");
            this.tabPic = new TabPage("额外图片");
            this.dataListBtn = new DataList(this.components);
            this.dataListBtnSelect = new DataList(this.components);
            this.listBoxPic = newList(6);
            this.listBoxSelectPic = newList(260);
            this.btnAdd = new Button();
            this.btnDel = new Button();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.dataListBtn.DrawMode = DrawMode.OwnerDrawFixed;
            this.dataListBtn.ItemHeight = 16;
            this.dataListBtn.Location = new Point(6, 6);
            this.dataListBtn.SelectionMode = SelectionMode.MultiExtended;
            this.dataListBtn.Size = new Size(200, 300);
            this.dataListBtnSelect.DrawMode = DrawMode.OwnerDrawFixed;
            this.dataListBtnSelect.ItemHeight = 16;
            this.dataListBtnSelect.Location = new Point(260, 6);
            this.dataListBtnSelect.SelectionMode = SelectionMode.MultiExtended;
            this.dataListBtnSelect.Size = new Size(200, 300);
            this.listBoxPic.DoubleClick += new EventHandler(this.listBoxPic_DoubleClick);
            this.tabBtn.Controls.Add(this.dataListBtn);
            this.tabBtn.Controls.Add(this.dataListBtnSelect);
            this.tabPic.Controls.Add(this.listBoxPic);
            this.tabPic.Controls.Add(this.listBoxSelectPic);
            this.tabControl1.Controls.Add(this.tabBtn);
            this.tabControl1.Controls.Add(this.tabPic);
            this.tabControl1.Location = new Point(8, 8);
            this.tabControl1.Size = new Size(476, 340);
            this.btnAdd.Location = new Point(214, 120);
            this.btnAdd.Size = new Size(40, 23);
            this.btnAdd.Text = ">>";
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            this.btnDel.Location = new Point(214, 150);
            this.btnDel.Size = new Size(40, 23);
            this.btnDel.Text = "<<";
            this.btnDel.Click += new EventHandler(this.btnDel_Click);
            this.btnOk.Location = new Point(330, 356);
            this.btnOk.Size = new Size(72, 23);
            this.btnOk.Text = "确定";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.btnCancel.Location = new Point(410, 356);
            this.btnCancel.Size = new Size(72, 23);
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(492, 388);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.btnAdd, this.btnDel, this.tabControl1, this.btnOk, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UIExOutBox";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "导出额外资源";
            this.Load += new EventHandler(this.UIExOutBox_Load);
            this.ResumeLayout(false);
        }
    }
}
