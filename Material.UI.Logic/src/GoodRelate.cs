/*
 * A WinForms control that lists goods related to a given ID and previews the selected item's
 * image. IniteRelateList fetches the list on a background thread, and BindResource fills the
 * owner-drawn list box and selects the first entry. That selection runs the selection handler,
 * which takes an image key from BaseUrl and shows a cached image or downloads one. The button and
 * a double-click on the list both raise ClassifyClick for the host, and _gid tracks the selected
 * item's ID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading.Tasks;
using System.Windows.Forms;
using Material.Data;
using Material.Proxy;
using Material.UI.Logic.Properties;
using Encoding = System.Text.Encoding;

namespace Material.UI.Logic
{
    public class GoodRelate : UserControl
    {

        /// <summary>
        /// Set only by the selection handler, never from the gid passed to IniteRelateList.
        /// </summary>
        public int _gid;
        /// <summary>
        /// Last index the selection handler processed, so repeated events for the same index are
        /// skipped.
        /// </summary>
        private int _beforeSelectIndex;
        private GoodsRelate _goodsRelate;
        private List<GoodsRelate> _goodsRelateList;
        private ExecEnter _execEnter;

        public event EventHandler ClassifyClick;

        public GoodRelate()
        {
            InitializeComponent();
        }

        public async void IniteRelateList(int gid)
        {
            // Reset before loading so that selecting index 0 in the new list counts as a change
            // and its image is loaded.
            _beforeSelectIndex = -1;
            _goodsRelateList = await GetRelateList(gid);			
            BindResource();
        }

        public void BindResource()
        {
            // A null list leaves the list box and its current items untouched.
            if(_goodsRelateList == null) return;
            listBoxR.Items.Clear();
            for (var i = 0; i < _goodsRelateList.Count; i++)
            {
                if (_goodsRelateList[i] == null) continue;
                listBoxR.Items.Add(_goodsRelateList[i]);
            }
            if (listBoxR.Items.Count > 0)
            {
                // Selecting the first item raises SelectedIndexChanged, which loads that item's
                // preview.
                listBoxR.SelectedIndex = 0;
            }
            listBoxR.Refresh();
        }

        private async void listBoxR_SelectedIndexChange(object sender, EventArgs e)
        {
            if (listBoxR.Items.Count == 0 || _beforeSelectIndex == listBoxR.SelectedIndex) return;
            _beforeSelectIndex = listBoxR.SelectedIndex;
            if (listBoxR.SelectedItem == null)
            {
                // With nothing selected, _gid takes the ID of a new empty GoodsRelate and the
                // picture is left unchanged.
                _goodsRelate = new GoodsRelate();
                _gid = _goodsRelate.ID;
                return;
            }
            else
            {
                _goodsRelate = (GoodsRelate)listBoxR.SelectedItem;
            }
            _gid = _goodsRelate.ID;
            // BaseUrl needs at least one '|', because its second part is the key for both the
            // cache and the download. For example, "x|k" gives the key "k".
            var reListArrInfo = _goodsRelate.BaseUrl.Split(new[] {'|'});
            Image cacheImage = UiFunctions.GetCacheImage(reListArrInfo[1]);
            if (cacheImage != null)
            {
                pictureBox1.Image = cacheImage;
                return;
            }
            // The item is captured before the await. If the selection changes during the download,
            // the late result is dropped so it cannot overwrite the newer item's image.
            var requested = _goodsRelate;
            byte[] bytes = await GetImageByte(reListArrInfo[1]);
            if (bytes == null || !ReferenceEquals(requested, _goodsRelate)) return;

            pictureBox1.Image = UiFunctions.GetBytesToBitmap(bytes);
        }

        private void listBoxR_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index < 0) return;
            var listBox = (GoodsRelate)listBoxR.Items[e.Index];
            if (listBox == null) return;
            e.DrawBackground();
            // Selected rows get a dark vertical gradient with white text. Unselected rows with an
            // even index get a translucent tint, and odd rows keep the default background, which
            // gives a striped list.
            var isSelected = ((e.State & DrawItemState.Selected) == DrawItemState.Selected);
            if (isSelected)
            {
                var currentColorShadow = new LinearGradientBrush(e.Bounds, Color.DarkGray, Color.Gray, LinearGradientMode.Vertical);
                e.Graphics.FillRectangle(currentColorShadow, e.Bounds);
                e.Graphics.DrawString(listBox.Name, new Font(Utils.GetFontname(), 9, FontStyle.Regular), new SolidBrush(Color.White), 3, e.Bounds.Y);
            }
            else
            {
                if (e.Index % 2 == 0)
                {
                    e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(90, 160, 210, 210)), e.Bounds);
                }
                e.Graphics.DrawString(listBox.Name, new Font(Utils.GetFontname(), 9, FontStyle.Regular), new SolidBrush(Color.Black), 3, e.Bounds.Y);
            }
        }

        private void btnClassify_MouseMove(object sender, MouseEventArgs e)
        {
            btnClassify.BackgroundImage = Resources.mallGoto_2;
        }

        private void btnClassify_MouseLeave(object sender, EventArgs e)
        {
            btnClassify.BackgroundImage = Resources.mallGoto_1;
        }

        private void OnClassifyClick(object sender, EventArgs e)
        {
            ClassifyClick?.Invoke(sender, e);
        }

        private async void btnClassify_Click(object sender, System.EventArgs e)
        {
            OnClassifyClick(sender, e);
        }

        private void listBoxR_DoubleClick(object sender, EventArgs e)
        {
            // Double-click goes through the click path with a null sender, so ClassifyClick
            // handlers receive null here.
            btnClassify_Click(null, new EventArgs());
        }

        private async Task<List<GoodsRelate>> GetRelateList(int gid)
        {
            return await Task.Run(() =>
            {
                // Runs on a thread-pool thread. It creates a fresh ExecEnter and sets its URL
                // template and tool version before the request, using the current user's UID and
                // session.
                _execEnter = ExecEnter.Create();
                _execEnter.BusinessFuncHandle.GoodsRelateUrlTemplate = GlobalInfo.AppBaseUrl + GlobalInfo.AppUrlInfo.GoodsByRelated;
                _execEnter.BusinessFuncHandle.ToolVersion = GlobalInfo.Version;
                return _execEnter.BusinessFuncHandle.GetGoodsRelateListByGID(gid, GlobalInfo.CurrentUserInfo.UID, GlobalInfo.CurrentUserInfo.SessionID);
            });
        }

        /// <summary>
        /// The md5 argument is the second '|'-part of the selected item's BaseUrl.
        /// </summary>
        private async Task<byte[]> GetImageByte(string md5)
        {
            return await Task.Run(() =>
            {
                // Same pattern as GetRelateList: a new ExecEnter is stored in the shared field and
                // tagged with the tool version before downloading.
                _execEnter = ExecEnter.Create();
                _execEnter.BusinessFuncHandle.ToolVersion = GlobalInfo.Version;
                return _execEnter.BusinessFuncHandle.DownloadGoods(GlobalInfo.CurrentUserInfo.UID,
                    GlobalInfo.CurrentUserInfo.SessionID, md5);
            });
        }

        #region 组件设计器生成的代码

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
            this.btnClassify = new System.Windows.Forms.Button();
            this.listBoxR = new System.Windows.Forms.ListBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnClassify
            // 
            this.btnClassify.BackColor = System.Drawing.Color.Silver;
            this.btnClassify.BackgroundImage = global::Material.UI.Logic.Properties.Resources.mallGoto_1;
            this.btnClassify.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnClassify.Location = new System.Drawing.Point(275, 191);
            this.btnClassify.Name = "btnClassify";
            this.btnClassify.Size = new System.Drawing.Size(136, 40);
            this.btnClassify.TabIndex = 9;
            this.btnClassify.UseVisualStyleBackColor = false;
            this.btnClassify.Click += new System.EventHandler(this.btnClassify_Click);
            this.btnClassify.MouseLeave += new System.EventHandler(this.btnClassify_MouseLeave);
            this.btnClassify.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btnClassify_MouseMove);
            // 
            // listBoxR
            // 
            this.listBoxR.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.listBoxR.FormattingEnabled = true;
            this.listBoxR.ItemHeight = 12;
            this.listBoxR.Location = new System.Drawing.Point(17, 27);
            this.listBoxR.Name = "listBoxR";
            this.listBoxR.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.listBoxR.Size = new System.Drawing.Size(218, 196);
            this.listBoxR.TabIndex = 5;
            this.listBoxR.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.listBoxR_DrawItem);
            this.listBoxR.SelectedIndexChanged += new System.EventHandler(this.listBoxR_SelectedIndexChange);
            this.listBoxR.DoubleClick += new System.EventHandler(this.listBoxR_DoubleClick);
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(7, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(243, 223);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "相关商品";
            // 
            // groupBox2
            // 
            this.groupBox2.Location = new System.Drawing.Point(256, 8);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(170, 177);
            this.groupBox2.TabIndex = 8;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "商品展示";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(275, 27);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(136, 152);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 7;
            this.pictureBox1.TabStop = false;
            // 
            // GoodRelate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnClassify);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.listBoxR);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.Name = "GoodRelate";
            this.Size = new System.Drawing.Size(431, 242);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        public ListBox listBoxR;
        protected PictureBox pictureBox1;
        private GroupBox groupBox1;
        private Container components = null;
        private Button btnClassify;
        private GroupBox groupBox2;

        #endregion
    }
}
