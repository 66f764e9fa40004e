/*
 * Builds a BladeEvent in code with the advanced tab set and colours and hosts it in this panel.
 * After each resize the blade is re-centred within a clamped width. setEnable only forwards to the
 * blade.
 */
using System;
using System.Windows.Forms;

namespace MelvoBex.Control
{
    /// <summary>
    /// The advanced-mode event toolbar: the same frame as EventEasy with the advanced blade pages.
    /// </summary>
    public class EventHard : UserControl
    {
        public BladeEvent bladeEvent1;

        public EventHard()
        {
            bladeEvent1 = new BladeEvent();
            bladeEvent1.BackColor = System.Drawing.Color.WhiteSmoke;
            bladeEvent1.blackColor1 = System.Drawing.Color.FromArgb(199, 20, 20);
            bladeEvent1.blackColor2 = System.Drawing.Color.FromArgb(155, 39, 15);
            bladeEvent1.bladeFont = new System.Drawing.Font("黑体", 10.5F);
            bladeEvent1.BladeList = new string[] { "消 息", "逻 辑", "效 果", "图 像", "音 乐" };
            bladeEvent1.bladeWeight = 25;
            bladeEvent1.FlashSpeed = 10;
            bladeEvent1.fontColor = System.Drawing.Color.Black;
            bladeEvent1.frameColor = System.Drawing.Color.Black;
            bladeEvent1.Location = new System.Drawing.Point(29, 1);
            bladeEvent1.Margin = new Padding(0);
            bladeEvent1.mouseColor1 = System.Drawing.Color.FromArgb(255, 115, 41);
            bladeEvent1.mouseColor2 = System.Drawing.Color.FromArgb(237, 75, 11);
            bladeEvent1.MoveImage = global::MelvoBex.Properties.Resources.blade_button2;
            bladeEvent1.NoneImage = global::MelvoBex.Properties.Resources.blade_button1;
            bladeEvent1.Size = new System.Drawing.Size(583, 119);
            Controls.Add(bladeEvent1);
            // Resize is attached only after this, so the constructor's Location (29, 1) and width
            // 583 stay in place until the first later resize.
            Size = new System.Drawing.Size(647, 118);
            // On Load the blade takes the panel's BackColor in place of WhiteSmoke, so it matches
            // whatever colour the host gave the panel.
            Load += (s, e) => bladeEvent1.BackColor = BackColor;
            Resize += EventHard_Resize;
        }

        private void EventHard_Resize(object sender, EventArgs e)
        {
            // Same rule as EventEasy: the blade grows with the panel between 347 and 587 wide.
            bladeEvent1.Width = Math.Max(347, Math.Min(587, Width - 3));
            bladeEvent1.Left = (Width - bladeEvent1.Width) / 2;
        }

        public void setEnable()
        {
            bladeEvent1.setEnable();
        }
    }
}
