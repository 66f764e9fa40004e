/*
 * Wraps the event list editor in a modal dialog. The constructor hands the list to WEvent_F; OK
 * calls fixOk before closing, and any other close first goes through WEvent_F's wantToClose with
 * the closing arguments.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DataStructure;
using MelvoBex.Control;

namespace MelvoBex.CustomUI
{
    /// <summary>
    /// Edits an event list of a custom screen (a button's click events, the screen's load and
    /// close events). WEvent_F works on a copy; button3 (OK) writes it back into the list.
    /// </summary>
    public class WEvent : Form
    {
        public WEvent_F function;
        public bool isOk = false;

        public EventListHard eventListHard1;
        public System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button button1;
        private Label label1;
        private IContainer components = null;

        public WEvent(List<EventCommand> list)
        {
            InitializeComponent();
            // This runs after InitializeComponent, so eventListHard1 and button3 already exist
            // when WEvent_F receives this form.
            function = new WEvent_F(this, list);
        }

        private void button3_Click(object sender, EventArgs e)
        {
            function.fixOk();
            // Set before Close, so the FormClosing handler skips wantToClose for a confirmed
            // close.
            isOk = true;
            Close();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void WEvent_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!isOk) function.wantToClose(e);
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
            this.eventListHard1 = new EventListHard();
            this.button3 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.label1 = new Label();
            this.SuspendLayout();
            // label1
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 9);
            this.label1.Name = "label1";
            this.label1.TabIndex = 0;
            this.label1.Text = "事件列表（双击添加事件）：";
            // eventListHard1
            this.eventListHard1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.eventListHard1.Location = new Point(12, 27);
            this.eventListHard1.Name = "eventListHard1";
            this.eventListHard1.Size = new Size(649, 330);
            this.eventListHard1.TabIndex = 1;
            // button3
            this.button3.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.button3.Enabled = false;
            this.button3.Location = new Point(505, 363);
            this.button3.Name = "button3";
            this.button3.Size = new Size(75, 23);
            this.button3.TabIndex = 2;
            this.button3.Text = "确定";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new EventHandler(this.button3_Click);
            // button1
            this.button1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.button1.Location = new Point(586, 363);
            this.button1.Name = "button1";
            this.button1.Size = new Size(75, 23);
            this.button1.TabIndex = 3;
            this.button1.Text = "取消";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // WEvent
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(673, 398);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.eventListHard1);
            this.Controls.Add(this.label1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WEvent";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "事件编辑";
            this.FormClosing += new FormClosingEventHandler(this.WEvent_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
