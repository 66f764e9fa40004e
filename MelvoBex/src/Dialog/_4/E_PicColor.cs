/*
 * Edits a scene-tint command. The constructor either keeps a command that has the tint code or
 * builds a default one. It loads the colour swatch and the frame spinner from the command's
 * parameters and renders one preview. Clicking the swatch opens a colour picker; if the user
 * accepts, the swatch changes and the preview is redrawn. OK replaces all four parameters of
 * returnEvent, sets isOk and closes, so isOk stays false whenever the form is closed any other
 * way.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using DataStructure;
using MelvoBex.Dialog._2;
using MelvoBex.Game;

namespace MelvoBex.Dialog._4
{
    /// <summary>
    /// 更改场景色调: adds a colour to the whole scene over a time: Parameter[0] the colour "r,g,b",
    /// [1] "0", [2] the time in frames, [3] the colour again (shown in the list), as the simple-mode
    /// effect blade writes it. The preview is the scene at the insert point with the colour added.
    /// </summary>
    public class E_PicColor : Form
    {
        /// <summary>
        /// Either the command passed in, changed in place on OK, or a new default one; on OK its
        /// Parameter array is replaced, not edited entry by entry.
        /// </summary>
        public EventCommand returnEvent;
        public bool isOk = false;
        private Bitmap scene;
        private PictureBox picPreview;
        private PictureBox picColor;
        private NumericUpDown nudTime;

        public E_PicColor(Bitmap scene, EventCommand eCmd, int deep)
        {
            this.scene = scene;
            // A null command, or one with another code, is replaced by a default: colour "0,0,0",
            // 60 frames, at the given depth.
            returnEvent = eCmd != null && eCmd.Code == EventCommand.EventID.gg更改场景色调 ? eCmd
                : new EventCommand(EventCommand.EventID.gg更改场景色调, deep, new string[] { "0,0,0", "0", "60", "0,0,0" }, 0, 0);
            picPreview = new PictureBox() { BackColor = Color.Black, Location = new Point(12, 12), Size = new Size(320, 180), SizeMode = PictureBoxSizeMode.Zoom };
            picColor = new PictureBox() { BorderStyle = BorderStyle.FixedSingle, Cursor = Cursors.Hand, Location = new Point(80, 202), Size = new Size(40, 21),
                BackColor = Game_Message.StringToColor(returnEvent.Parameter[0]) };
            picColor.Click += picColor_Click;
            int time;
            // The frame count falls back to 60 when the array has fewer than three entries or
            // Parameter[2] is not an integer.
            nudTime = DialogLayout.Num(80, 232, 0, 99999, returnEvent.Parameter.Length > 2 && int.TryParse(returnEvent.Parameter[2], out time) ? time : 60);
            DialogLayout.Finish(this, "更改场景色调", 344, 300, DialogLayout.Button("确定", 0, 0, btnOk_Click), picPreview,
                DialogLayout.Label("色调：", 12, 202), picColor, DialogLayout.Label("时间：", 12, 232), nudTime, DialogLayout.Label("帧", 166, 232));
            showPreview();
        }

        private void showPreview()
        {
            // With no scene image nothing is drawn and the preview box keeps its black background.
            if (scene == null) return;
            Color c = picColor.BackColor;
            // This is an identity matrix with the colour in the translation row, so each colour
            // component is added to every pixel. Red 51 adds 0.2 to every red channel, and red 255
            // adds 1.0, which saturates it; alpha is left as it is.
            ColorMatrix m = new ColorMatrix();
            m.Matrix40 = c.R / 255f;
            m.Matrix41 = c.G / 255f;
            m.Matrix42 = c.B / 255f;
            // Drawing into a new bitmap leaves the source scene unchanged, so each colour change
            // tints the original again rather than the previous preview.
            Bitmap b = new Bitmap(scene.Width, scene.Height);
            using (Graphics g = Graphics.FromImage(b))
            using (ImageAttributes a = new ImageAttributes())
            {
                a.SetColorMatrix(m);
                g.DrawImage(scene, new Rectangle(0, 0, b.Width, b.Height), 0, 0, scene.Width, scene.Height, GraphicsUnit.Pixel, a);
            }
            picPreview.Image = b;
        }

        private void picColor_Click(object sender, EventArgs e)
        {
            ColorDialogEX d = new ColorDialogEX(picColor.BackColor);
            d.ShowDialog();
            if (!d.ok) return;
            picColor.BackColor = d.returnColor;
            showPreview();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // One string is built once and written to both Parameter[0] and Parameter[3].
            string color = Game_Message.ColorToString(picColor.BackColor, true);
            // The frame count is cut to an int, and the second entry is always "0".
            returnEvent.Parameter = new string[] { color, "0", ((int)nudTime.Value).ToString(), color };
            isOk = true;
            Close();
        }
    }
}
