/*
 * A bar that plays one audio resource at a time. SetPlay stops any current audio and records the
 * row, then downloads the resource on a worker thread into the temp folder under its MD5 name.
 * Playback starts only if that row is still the current one when the download ends; the stop
 * button clears the row.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using AudioSystem;
using Material.Data;
using Material.Proxy;

namespace Material.UI.Logic
{
    /// <summary>
    /// 音乐播放栏：显示正在播放的资源，可停止。SetPlay(ResItem) downloads the row's resource (Hash[Key]) and
    /// plays it; SetPlay(null) stops and hides the bar.
    /// </summary>
    public class MusicPlayList : UserControl
    {
        private Label labName;
        private Button btnStop;
        private ResItem _playItem;

        public MusicPlayList()
        {
            InitializeComponent();
        }

        public async void SetPlay(object resItem)
        {
            // Stopping comes first, so the previous track ends even when the new item is null.
            Audio.Stop();
            _playItem = (ResItem)resItem;
            Visible = _playItem != null;
            if (_playItem == null)
            {
                return;
            }

            // Captured in a local so that the check after the await compares against the row this
            // call started with.
            ResItem playItem = _playItem;
            GoodsResources res = (GoodsResources)playItem.Hash[playItem.Key];
            labName.Text = playItem.Key;
            // The download and file write run off the UI thread; if ByteToFile reports false, the
            // result is null and nothing plays.
            string file = await Task.Run(() =>
            {
                ExecEnter execEnter = ExecEnter.Create();
                execEnter.BusinessFuncHandle.MiniOssUrlTemplate = GlobalInfo.AppBaseUrl + GlobalInfo.AppUrlInfo.MiniOss;
                execEnter.BusinessFuncHandle.ToolVersion = GlobalInfo.Version;
                byte[] bytes = execEnter.BusinessFuncHandle.DownloadGoods(GlobalInfo.CurrentUserInfo.UID, GlobalInfo.CurrentUserInfo.SessionID, res.Md5ByResource);
                // The file is named by the resource hash, so replaying the same resource writes to
                // the same temp path.
                string path = Path.Combine(Path.GetTempPath(), res.Md5ByResource);
                return UiFunctions.ByteToFile(path, bytes) ? path : null;
            });

            // Another row may have been started while this one downloaded.
            if (file != null && _playItem == playItem)
            {
                Audio.Play(file);
            }
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            SetPlay(null);
        }

        private void InitializeComponent()
        {
            labName = new Label();
            btnStop = new Button();
            SuspendLayout();
            // 
            // labName
            // 
            labName.Dock = DockStyle.Fill;
            labName.ForeColor = Color.White;
            labName.Name = "labName";
            labName.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // btnStop
            // 
            btnStop.Cursor = Cursors.Hand;
            btnStop.Dock = DockStyle.Left;
            btnStop.FlatStyle = FlatStyle.Flat;
            btnStop.ForeColor = Color.White;
            btnStop.Name = "btnStop";
            btnStop.Size = new Size(50, 50);
            btnStop.Text = "■";
            btnStop.Click += btnStop_Click;
            // 
            // MusicPlayList
            // 
            BackColor = Color.FromArgb(49, 59, 69);
            Controls.Add(labName);
            Controls.Add(btnStop);
            Name = "MusicPlayList";
            Size = new Size(400, 50);
            ResumeLayout(false);
        }
    }
}
