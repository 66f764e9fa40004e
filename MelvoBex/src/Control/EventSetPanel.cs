/*
 * Holds two overlapping editor panels and shows the one matching the mode of the map selected in
 * the story tree.
 */
using MelvoBex.Root;
using DataStructure;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MelvoBex.Control
{
    public class EventSetPanel : UserControl
    {
        public EventEasy eventEasy;
        public EventHard eventHard;

        private IContainer components = null;

        public EventSetPanel()
            : base()
        {
            InitializeComponent();
        }

        public void Init()
        {
            //初始化
            if (TempVar.Pdata == null)
                return;
            // With no selected map, only the easy panel is made visible and the hard panel keeps
            // its current visibility. Otherwise IsHard picks exactly one panel.
            MapInfo mainMap = TempVar.MainForm.storyTree.function.getSelectMapInfo();
            if (mainMap == null)
                this.eventEasy.Visible = true;
            else
            {
                this.eventHard.Visible = mainMap.IsHard;
                this.eventEasy.Visible = !mainMap.IsHard;
            }
            // Both panels fill the whole control, so the visible one covers the same area in
            // either mode.
            this.eventHard.Dock = this.eventEasy.Dock = DockStyle.Fill;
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
            this.eventHard = new EventHard();
            this.eventEasy = new EventEasy();
            this.SuspendLayout();
            // 
            // eventHard
            // 
            this.eventHard.BackColor = System.Drawing.Color.Orange;
            this.eventHard.BackgroundImage = global::MelvoBex.Properties.Resources.Oback;
            this.eventHard.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.eventHard.Location = new System.Drawing.Point(330, 3);
            this.eventHard.Name = "eventHard";
            this.eventHard.Size = new System.Drawing.Size(314, 118);
            this.eventHard.TabIndex = 0;
            this.eventHard.Visible = false;
            // 
            // eventEasy
            // 
            this.eventEasy.BackColor = System.Drawing.Color.Orange;
            this.eventEasy.BackgroundImage = global::MelvoBex.Properties.Resources.Oback;
            this.eventEasy.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.eventEasy.Location = new System.Drawing.Point(3, -3);
            this.eventEasy.Name = "eventEasy";
            this.eventEasy.Size = new System.Drawing.Size(321, 124);
            this.eventEasy.TabIndex = 1;
            this.eventEasy.Visible = false;
            // 
            // EventSetPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.eventEasy);
            this.Controls.Add(this.eventHard);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "EventSetPanel";
            this.Size = new System.Drawing.Size(647, 118);
            this.ResumeLayout(false);

        }
    }
}
