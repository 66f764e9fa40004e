/*
 * A modal chooser that opens the editor dialog for one UI component type for the ControlList
 * passed in. Each editor is built with that list and no existing item. The chooser closes when the
 * editor reports isOk and stays open otherwise, so the user can try another type.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DataStructure;
using MelvoBex.Properties;

namespace MelvoBex.CustomUI
{
    public class ControlSelect : Form
    {
        /// <summary>
        /// The list the chosen editor is given.
        /// </summary>
        ControlList main;

        private Panel panel1;
        private Button button1;
        private Button button2;
        private Button button6;
        private Button button5;
        private Button button4;
        private Button button3;
        private IContainer components = null;

        public ControlSelect(ControlList cl)
        {
            InitializeComponent();
            main = cl;
        }

        /// <summary>
        /// The confirm button also carries DialogResult.Cancel, so leaving through it reports
        /// Cancel to the caller.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// If the editor is cancelled, the chooser stays open.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            WButton w = new WButton(main, null);
            w.ShowDialog();
            if (w.isOk) Close();
        }

        private void button3_Click(object sender, EventArgs e)
        {
            WString w = new WString(main, null);
            w.ShowDialog();
            if (w.isOk) Close();
        }

        private void button4_Click(object sender, EventArgs e)
        {
            WVar w = new WVar(main, null);
            w.ShowDialog();
            if (w.isOk) Close();
        }

        private void button5_Click(object sender, EventArgs e)
        {
            WPic w = new WPic(main, null);
            w.ShowDialog();
            if (w.isOk) Close();
        }

        private void button6_Click(object sender, EventArgs e)
        {
            WBar w = new WBar(main, null);
            w.ShowDialog();
            if (w.isOk) Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.panel1 = new Panel();
            this.button6 = new Button();
            this.button5 = new Button();
            this.button4 = new Button();
            this.button3 = new Button();
            this.button2 = new Button();
            this.button1 = new Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // panel1
            this.panel1.BackColor = SystemColors.ControlLight;
            this.panel1.BorderStyle = BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.button6);
            this.panel1.Controls.Add(this.button5);
            this.panel1.Controls.Add(this.button4);
            this.panel1.Controls.Add(this.button3);
            this.panel1.Controls.Add(this.button2);
            this.panel1.Location = new Point(-23, -3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(383, 86);
            this.panel1.TabIndex = 0;
            // button6
            this.button6.Image = Resources.ico_bar;
            this.button6.ImageAlign = ContentAlignment.MiddleRight;
            this.button6.Location = new Point(142, 48);
            this.button6.Name = "button6";
            this.button6.Size = new Size(102, 28);
            this.button6.TabIndex = 4;
            this.button6.Text = "数值条";
            this.button6.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.button6.UseVisualStyleBackColor = true;
            this.button6.Click += new EventHandler(this.button6_Click);
            // button5
            this.button5.Image = Resources.ICO_backGround;
            this.button5.ImageAlign = ContentAlignment.MiddleRight;
            this.button5.Location = new Point(250, 14);
            this.button5.Name = "button5";
            this.button5.Size = new Size(102, 28);
            this.button5.TabIndex = 2;
            this.button5.Text = "图片";
            this.button5.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.button5.UseVisualStyleBackColor = true;
            this.button5.Click += new EventHandler(this.button5_Click);
            // button4
            this.button4.Image = Resources.ico_var;
            this.button4.ImageAlign = ContentAlignment.MiddleRight;
            this.button4.Location = new Point(34, 48);
            this.button4.Name = "button4";
            this.button4.Size = new Size(102, 28);
            this.button4.TabIndex = 3;
            this.button4.Text = "数值";
            this.button4.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new EventHandler(this.button4_Click);
            // button3
            this.button3.Image = Resources.ico_string;
            this.button3.ImageAlign = ContentAlignment.MiddleRight;
            this.button3.Location = new Point(142, 14);
            this.button3.Name = "button3";
            this.button3.Size = new Size(102, 28);
            this.button3.TabIndex = 1;
            this.button3.Text = "字符串";
            this.button3.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new EventHandler(this.button3_Click);
            // button2
            this.button2.Image = Resources.ICO_button;
            this.button2.ImageAlign = ContentAlignment.MiddleRight;
            this.button2.Location = new Point(34, 14);
            this.button2.Name = "button2";
            this.button2.Size = new Size(102, 28);
            this.button2.TabIndex = 0;
            this.button2.Text = "按钮";
            this.button2.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new EventHandler(this.button2_Click);
            // button1
            this.button1.DialogResult = DialogResult.Cancel;
            this.button1.Location = new Point(254, 89);
            this.button1.Name = "button1";
            this.button1.Size = new Size(75, 23);
            this.button1.TabIndex = 5;
            this.button1.Text = "确定";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // ControlSelect
            this.AcceptButton = this.button1;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(333, 115);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ControlSelect";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "选择界面组件";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
