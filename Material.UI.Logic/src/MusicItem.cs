/*
 * Row control for one music resource, driven by the ResItem placed in Tag before BindItem is
 * called. The play button toggles IsPlaying, then reports the click and asks the host to play the
 * Tag or to stop. The download button checks the project directory and fetches the resource by its
 * Md5ByResource off the UI thread. It then writes the bytes under the folder for Type and reports
 * the ids to the host, or shows a failure message. The host clears other rows through IsLost.
 */
using System;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using Material.Data;
using Material.Proxy;

namespace Material.UI.Logic
{
    /// <summary>
    /// 音乐资源的一行：播放/停止按钮、名称、下载按钮。Tag is the row's ResItem; its resource is Hash[Key].
    /// </summary>
    public class MusicItem : UserControl
    {
        // 单击这一行（播放也算），sender 为本行
        public event MouseEventHandler OnClickMusic;
        // 播放/停止，sender 为要播放的 ResItem，停止时为 null
        public event MouseEventHandler OnPlayMusic;
        // 已下载，sender 为 object[]{ 素材ID, 资源ID, 类型, 一级分类ID }
        public event MouseEventHandler OnDownMusic;
        // 项目目录为空
        public event MouseEventHandler SavePathIsNull;

        /// <summary>
        /// Backing field; the IsPlaying setter keeps the button glyph in step with it.
        /// </summary>
        private bool _isPlaying;
        private Button btnPlay;
        private Label labName;
        private Button btnDown;

        public MusicItem()
        {
            InitializeComponent();
        }

        public string Type { get; set; }

        public int FirstID { get; set; }

        public bool IsPlaying
        {
            get { return _isPlaying; }
            set
            {
                _isPlaying = value;
                btnPlay.Text = value ? "■" : "▶";
            }
        }

        /// <summary>
        /// Set when another row was clicked: this row no longer shows as playing.
        /// </summary>
        public bool IsLost
        {
            set
            {
                // Only true has an effect; setting false leaves the current play state as it is.
                if (value)
                {
                    IsPlaying = false;
                }
            }
        }

        public void BindItem()
        {
            // Tag must already hold a ResItem, or this cast throws.
            labName.Text = ((ResItem)Tag).Key;
        }

        private void Row_MouseClick(object sender, MouseEventArgs e)
        {
            OnClickMusic?.Invoke(this, e);
        }

        private void btnPlay_MouseClick(object sender, MouseEventArgs e)
        {
            OnClickMusic?.Invoke(this, e);
            // Toggled after OnClickMusic, so OnPlayMusic sees the new state: Tag when starting,
            // null when stopping.
            IsPlaying = !IsPlaying;
            OnPlayMusic?.Invoke(IsPlaying ? Tag : null, e);
        }

        private async void btnDown_MouseClick(object sender, MouseEventArgs e)
        {
            // The check only runs when a handler is attached; with no handler, an empty directory
            // falls through to the download.
            if (SavePathIsNull != null && string.IsNullOrEmpty(GlobalInfo.ProjectRootDirectory))
            {
                SavePathIsNull(this, e);
                return;
            }

            ResItem item = (ResItem)Tag;
            GoodsResources res = (GoodsResources)item.Hash[item.Key];
            // Built on the UI thread before the task starts; Type picks the folder, and item.Key
            // is the file name.
            string saveFileName = UiFunctions.GetNewNamePath(UiFunctions.GetSaveFloder(Type) + item.Key);
            // Disabled until the task returns, so a second click cannot start another download of
            // this row.
            btnDown.Enabled = false;
            bool isSave = await Task.Run(() =>
            {
                ExecEnter execEnter = ExecEnter.Create();
                execEnter.BusinessFuncHandle.MiniOssUrlTemplate = GlobalInfo.AppBaseUrl + GlobalInfo.AppUrlInfo.MiniOss;
                execEnter.BusinessFuncHandle.ToolVersion = GlobalInfo.Version;
                byte[] bytes = execEnter.BusinessFuncHandle.DownloadGoods(GlobalInfo.CurrentUserInfo.UID, GlobalInfo.CurrentUserInfo.SessionID, res.Md5ByResource);
                return UiFunctions.ByteToFile(saveFileName, bytes);
            });
            btnDown.Enabled = true;

            if (isSave)
            {
                OnDownMusic?.Invoke(new object[] { res.GoodsID, res.ID, Type, FirstID }, e);
            }
            else
            {
                MessageBox.Show("资源" + item.Key + "保存不成功,下载失败!", "信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void InitializeComponent()
        {
            btnPlay = new Button();
            labName = new Label();
            btnDown = new Button();
            SuspendLayout();
            // 
            // btnPlay
            // 
            btnPlay.Cursor = Cursors.Hand;
            btnPlay.Dock = DockStyle.Left;
            btnPlay.FlatStyle = FlatStyle.Flat;
            btnPlay.FlatAppearance.BorderSize = 0;
            btnPlay.Name = "btnPlay";
            btnPlay.Size = new Size(35, 35);
            btnPlay.Text = "▶";
            btnPlay.MouseClick += btnPlay_MouseClick;
            // 
            // labName
            // 
            labName.Dock = DockStyle.Fill;
            labName.Name = "labName";
            labName.TextAlign = ContentAlignment.MiddleLeft;
            labName.MouseClick += Row_MouseClick;
            // 
            // btnDown
            // 
            btnDown.Cursor = Cursors.Hand;
            btnDown.Dock = DockStyle.Right;
            btnDown.FlatStyle = FlatStyle.Flat;
            btnDown.FlatAppearance.BorderSize = 0;
            btnDown.Name = "btnDown";
            btnDown.Size = new Size(50, 35);
            btnDown.Text = "下载";
            btnDown.MouseClick += btnDown_MouseClick;
            // 
            // MusicItem
            // 
            BackColor = Color.FromArgb(244, 246, 246);
            Controls.Add(labName);
            Controls.Add(btnDown);
            Controls.Add(btnPlay);
            Name = "MusicItem";
            Size = new Size(280, 35);
            MouseClick += Row_MouseClick;
            ResumeLayout(false);
        }
    }
}
