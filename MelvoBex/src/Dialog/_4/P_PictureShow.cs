/*
 * Edits one 显示图片 event command in a small form. The public constructors all lead into the private
 * one, which takes the given command only when its code is xs显示图片 and otherwise builds a fresh
 * eleven-entry parameter array. toInt fills each control from the parameter strings. The picture
 * is held in txtBtnPic.returns as a full path under the project's Graphics folder, and getFile
 * turns it back into a relative name for both the preview (showPic) and the OK handler. On 确定 the
 * whole parameter array is replaced and ok is set, so ok tells the caller whether main_evet was
 * rewritten.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DataStructure;
using MelvoBex.Control.SystemData;
using MelvoBex.Root;

namespace MelvoBex.Dialog._4
{
    /// <summary>
    /// 显示图片: shows a picture in a numbered slot: Parameter[0] the number, [1] the file under
    /// Graphics (e.g. "Half\a.png"), [2] "0" (the place is given in pixels), [3] x, [4] y, [5] and
    /// [6] zoom in %, [7] opacity 0–255, [8] mirrored "1", [9] "", [10] where the file comes from —
    /// the layout the simple list writes.
    /// </summary>
    public class P_PictureShow : Form
    {
        /// <summary>
        /// The command being edited; when the passed command's code matches, this is the caller's
        /// own object and the OK handler changes it in place.
        /// </summary>
        public EventCommand main_evet;
        public bool ok = false;
        private NumericUpDown nudID, nudX, nudY, nudZoomX, nudZoomY, nudOpacity;
        private CheckBox chbMirror;
        private TextButton txtBtnPic;
        private PictureBox picPre;

        /// <param name="type">the slot the blade's button stands for (1 far background, 2 background, 3 portrait, 23 foreground)</param>
        /// <param name="isBack">a background picture (Graphics\Background) rather than a portrait (Graphics\Half)</param>
        public P_PictureShow(int deep, int type, bool isBack)
            : this(new EventCommand(EventCommand.EventID.xs显示图片, deep, new string[] { type.ToString(), "", "0", "0", "0", "100", "100", "255", "0", "", "" }, 0, 0), deep, isBack ? "Background" : "Half")
        {
        }

        public P_PictureShow(EventCommand eCmd, int deep)
            : this(eCmd, deep, "Half")
        {
        }

        private P_PictureShow(EventCommand eCmd, int deep, string folder)
        {
            // A null command or one of another code is not edited: a new one starts at slot 1 with
            // no file, pixel placement, 100% zoom both ways and opacity 255.
            main_evet = eCmd != null && eCmd.Code == EventCommand.EventID.xs显示图片 ? eCmd
                : new EventCommand(EventCommand.EventID.xs显示图片, deep, new string[] { "1", "", "0", "0", "0", "100", "100", "255", "0", "", "" }, 0, 0);
            string[] p = main_evet.Parameter;
            // The file picker opens in the stored path's first folder, so "Background\sky.png"
            // opens Background even when the public constructor passed Half; a path with no
            // backslash keeps the passed folder.
            if (p[1].Contains("\\")) folder = p[1].Substring(0, p[1].IndexOf('\\'));
            nudID = DialogLayout.Num(80, 12, 1, 999, toInt(p, 0, 1));
            txtBtnPic = new TextButton() { Location = new Point(80, 42), Size = new Size(200, 22), openType = 1, fileIn = folder };
            if (p[1] != "") txtBtnPic.setText(TempVar.ProjectPath + "\\Graphics\\" + p[1], true);
            // An empty parameter keeps returns as "", so getFile yields "" and the preview stays
            // blank.
            txtBtnPic.returns = new string[] { p[1] == "" ? "" : TempVar.ProjectPath + "\\Graphics\\" + p[1] };
            // Each new pick redraws the preview.
            txtBtnPic.TextSetOver += delegate { showPic(); };
            nudX = DialogLayout.Num(80, 72, -9999, 9999, toInt(p, 3, 0), 70);
            nudY = DialogLayout.Num(180, 72, -9999, 9999, toInt(p, 4, 0), 70);
            nudZoomX = DialogLayout.Num(80, 102, 1, 2000, toInt(p, 5, 100), 70);
            nudZoomY = DialogLayout.Num(180, 102, 1, 2000, toInt(p, 6, 100), 70);
            nudOpacity = DialogLayout.Num(80, 132, 0, 255, toInt(p, 7, 255), 70);
            // Mirror is checked only when index 8 exists and is exactly "1".
            chbMirror = new CheckBox() { AutoSize = true, Location = new Point(180, 134), Text = "镜像", Checked = p.Length > 8 && p[8] == "1" };
            picPre = new PictureBox() { BackColor = Color.Black, BorderStyle = BorderStyle.FixedSingle, Location = new Point(292, 12), Size = new Size(160, 150), SizeMode = PictureBoxSizeMode.Zoom };
            DialogLayout.Finish(this, "显示图片", 464, 210, DialogLayout.Button("确定", 0, 0, btnOk_Click),
                DialogLayout.Label("图片编号：", 12, 12), nudID, DialogLayout.Label("图片：", 12, 42), txtBtnPic,
                DialogLayout.Label("X / Y：", 12, 72), nudX, nudY, DialogLayout.Label("缩放%：", 12, 102), nudZoomX, nudZoomY,
                DialogLayout.Label("不透明度：", 12, 132), nudOpacity, chbMirror, picPre);
            // Draws the preview for the initial file once all controls exist.
            showPic();
        }

        /// <summary>
        /// Gives p[i] as an int, or def when i is past the end or the text is not a whole number;
        /// e.g. toInt on "" at index 1 with def 0 returns 0.
        /// </summary>
        private static int toInt(string[] p, int i, int def)
        {
            int n;
            return i < p.Length && int.TryParse(p[i], out n) ? n : def;
        }

        private string getFile()
        {
            string path = txtBtnPic.returns != null && txtBtnPic.returns.Length > 0 ? txtBtnPic.returns[0] : "";
            // Removing the prefix keeps the stored path relative: ProjectPath\Graphics\Half\a.png
            // becomes Half\a.png, and a path outside that folder stays whole.
            return path == "" ? "" : path.Replace(TempVar.ProjectPath + "\\Graphics\\", "");
        }

        private void showPic()
        {
            string file = getFile();
            picPre.Image = file == "" ? null : ImageClass.loadImage(TempVar.ProjectPath + "\\Graphics\\" + file);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            string file = getFile();
            // Index 2 is written as "0" and index 9 as "". Decimal control values are cast to int.
            // Index 10 is what EventClass.getResourceFrom returns for the relative file.
            main_evet.Parameter = new string[] { ((int)nudID.Value).ToString(), file, "0", ((int)nudX.Value).ToString(), ((int)nudY.Value).ToString(),
                ((int)nudZoomX.Value).ToString(), ((int)nudZoomY.Value).ToString(), ((int)nudOpacity.Value).ToString(), chbMirror.Checked ? "1" : "0", "",
                EventClass.getResourceFrom(file) };
            ok = true;
            Close();
        }
    }
}
