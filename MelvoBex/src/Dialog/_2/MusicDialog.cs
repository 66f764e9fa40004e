/*
 * Lists the playable sounds in one Audio subfolder, preselects the current one and returns the
 * chosen full path and volume through public fields. ok becomes true only after 确定 or a
 * double-click, and isClear only after 清除. A caller tells chosen, cleared and plainly closed apart
 * by these two flags.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MelvoBex.Root;

namespace MelvoBex.Dialog._2
{
    /// <summary>
    /// 选择音乐: picks a sound of the project's Audio\&lt;type&gt; (BGM, BGS, SE, Voice) and its
    /// volume; selectNamePath is its full path, "" for (无). 清除 closes with isClear.
    /// </summary>
    public class MusicDialog : Form
    {
        public bool ok = false;
        public bool isClear = false;
        public string selectNamePath = "";
        public int volume;
        private string dir;
        private ListBox lstFile;
        private TrackBar trackVolume;
        private Label lblVolume;

        public MusicDialog(string type, string path, int volume)
        {
            dir = TempVar.ProjectPath + "\\Audio\\" + type;
            // Clamped to 0..100 because assigning a TrackBar Value outside its Minimum and Maximum
            // throws; 150 becomes 100.
            this.volume = Math.Max(0, Math.Min(100, volume));
            lstFile = new ListBox() { Location = new Point(12, 12), Size = new Size(260, 230) };
            lstFile.Items.Add("(无)");
            if (Directory.Exists(dir))
            {
                foreach (string f in Directory.GetFiles(dir))
                {
                    string end = FileClass.getEndFile(f).ToLower();
                    // Only these four extensions are listed, compared lower-cased, so MP3 counts
                    // too.
                    if (end == "mp3" || end == "ogg" || end == "wav" || end == "mid") lstFile.Items.Add(Path.GetFileName(f));
                }
            }
            int index = lstFile.Items.IndexOf(FileClass.getFileName(path ?? ""));
            // IndexOf gives -1 when the current sound is not in the folder; that and (无) at 0 both
            // fall back to selecting (无).
            lstFile.SelectedIndex = index > 0 ? index : 0;
            lstFile.DoubleClick += btnOk_Click;
            trackVolume = new TrackBar() { Location = new Point(60, 248), Size = new Size(170, 45), Maximum = 100, TickFrequency = 10, Value = this.volume };
            lblVolume = new Label() { AutoSize = true, Location = new Point(234, 252), Text = this.volume.ToString() };
            trackVolume.ValueChanged += delegate { lblVolume.Text = trackVolume.Value.ToString(); };
            Button btnClear = DialogLayout.Button("清除", 12, 300, delegate { isClear = true; Close(); });
            DialogLayout.Finish(this, "选择音乐 - " + type, 284, 335, DialogLayout.Button("确定", 0, 0, btnOk_Click), lstFile,
                DialogLayout.Label("音量：", 12, 248), trackVolume, lblVolume, btnClear);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Index 0 is (无) and yields an empty path.
            selectNamePath = lstFile.SelectedIndex > 0 ? dir + "\\" + lstFile.SelectedItem : "";
            volume = trackVolume.Value;
            ok = true;
            Close();
        }
    }
}
