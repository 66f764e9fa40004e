/*
 * Lists the images in one Graphics subfolder and previews the highlighted one. selectFileName
 * follows the selection as it changes, not only on OK, so the caller should check ok before using
 * it.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MelvoBex.Root;

namespace MelvoBex.Dialog._2
{
    /// <summary>
    /// 选择图片: picks a picture of the project's Graphics\&lt;folder&gt; with a preview;
    /// selectFileName is its full path, null for (无).
    /// </summary>
    public class PictruesDialog : Form
    {
        public bool ok = false;
        public string selectFileName;
        private string dir;
        private ListBox lstFile;
        private PictureBox picPre;

        public PictruesDialog(string folder, string currentName)
        {
            dir = TempVar.ProjectPath + "\\Graphics\\" + folder;
            lstFile = new ListBox() { Location = new Point(12, 12), Size = new Size(200, 280) };
            picPre = new PictureBox() { BackColor = Color.Black, BorderStyle = BorderStyle.FixedSingle, Location = new Point(220, 12), Size = new Size(320, 280), SizeMode = PictureBoxSizeMode.Zoom };
            lstFile.Items.Add("(无)");
            if (Directory.Exists(dir))
            {
                foreach (string f in Directory.GetFiles(dir))
                {
                    string end = FileClass.getEndFile(f).ToLower();
                    // Only these four extensions are listed, compared lower-cased.
                    if (end == "png" || end == "jpg" || end == "bmp" || end == "gif") lstFile.Items.Add(Path.GetFileName(f));
                }
            }
            // The handler is attached before the start selection is set, so that assignment
            // already fills selectFileName and the preview.
            lstFile.SelectedIndexChanged += lstFile_SelectedIndexChanged;
            lstFile.DoubleClick += btnOk_Click;
            // currentName is compared with bare file names; -1 (not found) and 0 both select (无).
            int index = lstFile.Items.IndexOf(currentName ?? "");
            lstFile.SelectedIndex = index > 0 ? index : 0;
            DialogLayout.Finish(this, "选择图片 - " + folder, 552, 335, DialogLayout.Button("确定", 0, 0, btnOk_Click), lstFile, picPre);
        }

        private void lstFile_SelectedIndexChanged(object sender, EventArgs e)
        {
            // (无) at index 0 gives null and clears the preview.
            selectFileName = lstFile.SelectedIndex > 0 ? dir + "\\" + lstFile.SelectedItem : null;
            picPre.Image = selectFileName == null ? null : ImageClass.loadImage(selectFileName);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            ok = true;
            Close();
        }
    }
}
