/*
 * A dialog that edits one set_floatbutton_visible event command whose two parameters are "1"/"ON"
 * or "0"/"OFF". The constructors reuse a passed command of that code or build a new OFF command at
 * the given depth, and the radio buttons show its first parameter. OK writes the choice into
 * mainEC, changing a passed command in place, and sets OK; Cancel leaves both untouched. Callers
 * read OK and mainEC after the dialog closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MelvoBex.Dialog;
using MelvoBex.Root;
using DataStructure;

namespace MelvoBex.Dialog._11
{
    public class SwitchFloatButton : Form
    {
        public EventCommand mainEC;
        private Button btnOk;
        private GroupBox groupBox1;
        private RadioButton rbOff;
        private RadioButton rbOn;
        private Button btnCancel;
        public bool OK = false;
        private IContainer components = null;


        public SwitchFloatButton(int deep)
        {
            initEC(deep);
            InitializeComponent();

            // The designer checks rbOn, so a new command is shown as OFF explicitly here.
            rbOff.Checked = true;
            OK = false;
        }

        public SwitchFloatButton(EventCommand ec, int deep)
        {
            if (ec == null) initEC(deep);
            else if (ec.Code != EventCommand.EventID.set_floatbutton_visible) initEC(deep);
            else mainEC = ec;
            InitializeComponent();

            // Unchecking rbOff leaves the designer's rbOn checked, so any value but "0" shows ON.
            rbOff.Checked = mainEC.Parameter[0] == "0" ? true : false;
            OK = false;
        }

        public void initEC(int deep)
        {
            mainEC = new EventCommand(EventCommand.EventID.set_floatbutton_visible, deep, new string[] { "0", "OFF" }, 0, 0);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Parameter[1] always mirrors Parameter[0], e.g. "1" with "ON".
            mainEC.Parameter[0] = rbOn.Checked ? "1" : "0";
            mainEC.Parameter[1] = rbOn.Checked ? "ON" : "OFF";

            OK = true;
            Close();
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
            this.btnOk = new Button();
            this.groupBox1 = new GroupBox();
            this.rbOff = new RadioButton();
            this.rbOn = new RadioButton();
            this.btnCancel = new Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Location = new Point(11, 57);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(58, 23);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "确定";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rbOff);
            this.groupBox1.Controls.Add(this.rbOn);
            this.groupBox1.Location = new Point(11, 9);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(121, 42);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "操作";
            // 
            // rbOff
            // 
            this.rbOff.AutoSize = true;
            this.rbOff.Location = new Point(72, 20);
            this.rbOff.Name = "rbOff";
            this.rbOff.Size = new Size(35, 16);
            this.rbOff.TabIndex = 1;
            this.rbOff.TabStop = true;
            this.rbOff.Text = "关";
            this.rbOff.UseVisualStyleBackColor = true;
            // 
            // rbOn
            // 
            this.rbOn.AutoSize = true;
            this.rbOn.Checked = true;
            this.rbOn.Location = new Point(7, 20);
            this.rbOn.Name = "rbOn";
            this.rbOn.Size = new Size(35, 16);
            this.rbOn.TabIndex = 0;
            this.rbOn.TabStop = true;
            this.rbOn.Text = "开";
            this.rbOn.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new Point(74, 57);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(58, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // SwitchFloatButton
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(142, 87);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SwitchFloatButton";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "设置悬浮组件";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

    }
}
