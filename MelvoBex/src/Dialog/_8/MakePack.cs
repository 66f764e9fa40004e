using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MelvoBex.Dialog_F._8;

namespace MelvoBex.Dialog._8
{
    /// <summary>
    /// 游戏发布（旧）: the list of platforms on the left, each platform's packing panel
    /// (MakePack_Platform) on the right; the work is MakePake_F's.
    /// </summary>
    public class MakePack : Form
    {
        public MakePake_F function;
        public ListBox listBox1;
        public Panel panel2;
        private Panel panel1;
        private IContainer components = null;

        public MakePack()
        {
            InitializeComponent();
            function = new MakePake_F(this);
        }

        private void MakePack_Load(object sender, EventArgs e)
        {
            function.load();
        }

        private void listBox1_DrawItem(object sender, DrawItemEventArgs e)
        {
            function.DrawItems(e.Graphics, e);
        }

        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            function.selectChange();
        }

        private void MakePack_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (function.pc != null) function.stopQueryAll();
            function.closeAll();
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
            this.listBox1 = new ListBox();
            this.panel1 = new Panel();
            this.panel2 = new Panel();
            this.SuspendLayout();
            this.listBox1.BorderStyle = BorderStyle.None;
            this.listBox1.Dock = DockStyle.Left;
            this.listBox1.DrawMode = DrawMode.OwnerDrawFixed;
            this.listBox1.ItemHeight = 30;
            this.listBox1.Items.AddRange(new object[] { "", "PC端", "通用版" });
            this.listBox1.Width = 110;
            this.listBox1.DrawItem += new DrawItemEventHandler(this.listBox1_DrawItem);
            this.listBox1.SelectedIndexChanged += new EventHandler(this.listBox1_SelectedIndexChanged);
            // MakePack_Platform finds this form as its Parent.Parent.Parent: panel2 sits in panel1.
            this.panel2.Dock = DockStyle.Fill;
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Controls.Add(this.panel2);
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(560, 340);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.listBox1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MakePack";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "游戏发布";
            this.Load += new EventHandler(this.MakePack_Load);
            this.FormClosing += new FormClosingEventHandler(this.MakePack_FormClosing);
            this.ResumeLayout(false);
        }
    }
}
