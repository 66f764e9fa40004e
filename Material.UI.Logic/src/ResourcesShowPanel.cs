/*
 * Shows the resources of one selected goods item, in either a paper-doll view or a general
 * resource list. BindData records the selection and loads the resource list on a worker thread
 * through LoadRes. It then shows exactly one of the two child controls, or neither when nothing
 * came back. Events from both children are re-raised as this panel's own events. Download events
 * from either child go through UpdateDataDownAfter, which reports the download to the server and
 * moves the goods ID to the front of a per-category history in GlobalInfo.
 */
using Material.Data;
using Material.Proxy;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Material.UI.Logic
{
    public class ResourcesShowPanel : UserControl
    {
        public ResourcesShowPanel()
        {
            this.components = null;
            this.InitializeComponent();
            // Must follow InitializeComponent, because it wires events on the child controls that
            // InitializeComponent creates.
            this.InitOfCustom();
        }

        public event MouseEventHandler OnClickPicBox;

        public event MouseEventHandler OnShowBackDoll;

        public event MouseEventHandler OnClickAuthor;

        public event MouseEventHandler OnClickRelate;

        public event EventHandler OnPlayMusic;

        public event MouseEventHandler SavePathIsNull;

        private Goods _goods;

        private ExecEnter _execEnter;

        private string _type;

        /// <summary>
        /// ID of the goods last passed to BindData, used to skip repeat binds and to drop stale
        /// loads; 0 means nothing is bound.
        /// </summary>
        public int _beforeGID;
        /// <summary>
        /// Category ID from the last BindData, or -1 when no category was given; passed to the
        /// children and used in history keys.
        /// </summary>
        private int _firstID;

        private IContainer components;

        private PaperDoll paperDoll1;

        private ResourcesShow resourcesShow1;

        /// <summary>
        /// All exceptions are swallowed, so a bad cast of goods or firstLabel leaves the panel
        /// unchanged with no error.
        /// </summary>
        public async Task BindData(object goods, string type, object firstLabel)
        {
            try
            {
                this.Tag = goods;

                var firstCategory = (Category)firstLabel;
                this._goods = (Goods)goods;
                this._type = type;

                if (firstCategory == null)
                {
                    this._firstID = -1;
                }
                else
                {
                    this._firstID = firstCategory.ID;
                }

                if (this._goods == null)
                {
                    this.paperDoll1.Visible = this.resourcesShow1.Visible = false;
                    // Resetting to 0 lets the same goods load again after the selection was
                    // cleared.
                    this._beforeGID = 0;
                }
                else
                {
                    // A repeat bind of the current goods returns at once. Because the ID is stored
                    // before loading, an empty or failed load is also not retried for the same
                    // goods.
                    if (this._beforeGID == this._goods.ID)
                    {
                        return;
                    }

                    this._beforeGID = this._goods.ID;

                    // Captured before the await so the check below can tell whether BindData was
                    // called for other goods meanwhile.
                    int loadGID = this._goods.ID;
                    List<GoodsResources> list = await this.LoadRes();

                    // A newer selection made while this load was running takes precedence.
                    if (this._beforeGID != loadGID)
                    {
                        return;
                    }

                    if (list == null || list.Count == 0)
                    {
                        this.paperDoll1.Visible = this.resourcesShow1.Visible = false;
                        return;
                    }


                    // The doll view is used only when the goods has a doll and the type equals the
                    // literal; otherwise the list view is shown, so exactly one child becomes
                    // visible.
                    this.paperDoll1.Visible = this._goods.IsHasDoll && this._type == "画纸";
                    this.resourcesShow1.Visible = !this.paperDoll1.Visible;


                    if (this._goods.IsHasDoll && this._type == "画纸")
                    {
                        this.paperDoll1.BindResources(list, this._goods, this._type, _firstID);
                    }
                    else
                    {
                        await this.resourcesShow1.BindResources(list, this._goods, this._type, _firstID);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Runs the request on the thread pool and replaces _execEnter with a fresh instance, which
        /// UpdateDownCount later reuses. Any exception yields an empty list, which BindData treats
        /// like no resources.
        /// </summary>
        private Task<List<GoodsResources>> LoadRes()
        {
            return Task.Run(() =>
            {
                List<GoodsResources> result;
                try
                {
                    this._execEnter = ExecEnter.Create();
                    this._execEnter.BusinessFuncHandle.ResourcesListByGIDUrlTemplate = GlobalInfo.AppBaseUrl + GlobalInfo.AppUrlInfo.GoodsByResource;
                    this._execEnter.BusinessFuncHandle.ToolVersion = GlobalInfo.Version;
                    result = this._execEnter.BusinessFuncHandle.GetResourcesListByGID(this._goods.ID, GlobalInfo.CurrentUserInfo.SessionID, GlobalInfo.CurrentUserInfo.UID);

                }
                catch (Exception)
                {
                    result = new List<GoodsResources>();
                }
                return result;
            });
        }

        /// <summary>
        /// Always reads the list view's items, even while the doll view is the one shown.
        /// </summary>
        public object GetAllResItem()
        {
            if (this.resourcesShow1 != null)
            {
                return this.resourcesShow1.RESList;
            }
            else
            {
                return new List<ResItem>();
            }
        }

        /// <summary>
        /// The sender of a download event is expected to be a four-item array: goods ID, resource
        /// ID, type string and category ID. Anything else is ignored, and a wrong item type throws
        /// from this async void method.
        /// </summary>
        public async void UpdateDataDownAfter(object objGidRid)
        {
            object[] objItems = (object[])objGidRid;
            if (objItems != null && objItems.Length == 4)
            {
                await this.UpdateDownCount((int)objItems[0], (int)objItems[1], (string)objItems[2], (int)objItems[3]);
            }
        }

        /// <summary>
        /// Relies on the _execEnter created by LoadRes; if no load has run yet, the access throws
        /// and the catch returns false.
        /// </summary>
        private Task<bool> UpdateDownCount(int gid, int rid, string type, int firstID)
        {
            return Task.Run(() =>
            {
                bool result;
                try
                {
                    this._execEnter.BusinessFuncHandle.UpdateResDownCountUrlTemplate = GlobalInfo.AppBaseUrl + GlobalInfo.AppUrlInfo.UpdateResDownCount;
                    this._execEnter.BusinessFuncHandle.ToolVersion = GlobalInfo.Version;
                    result = this._execEnter.BusinessFuncHandle.UpdateResourceDownCount(rid, GlobalInfo.CurrentUserInfo.SessionID, GlobalInfo.CurrentUserInfo.UID);
                    // History key is category ID and type joined by an underscore, e.g. category 3
                    // and type "x" give "3_x".
                    string ss = firstID + "_" + type;
                    // Keeps a most-recent-first list with no duplicates: stored "5,7,9" with gid 7
                    // becomes "5,9", then "7,5,9". The history is updated whether or not the
                    // server reported success, as long as nothing threw.
                    if (GlobalInfo.HistoryGoodsGidsTable.Contains(ss) && GlobalInfo.HistoryGoodsGidsTable[ss] != null)
                    {
                        string valueStr = GlobalInfo.HistoryGoodsGidsTable[ss].ToString();
                        List<string> ids = new List<string>(valueStr.Split(','));
                        ids.RemoveAll(id => id == gid.ToString());
                        ids.Insert(0, gid.ToString());
                        GlobalInfo.HistoryGoodsGidsTable[ss] = string.Join(",", ids);
                    }
                    else
                    {
                        string valueStr = gid.ToString();
                        GlobalInfo.HistoryGoodsGidsTable.Add(ss, valueStr);
                    }
                }
                catch (Exception)
                {
                    result = false;
                }
                return result;
            });
        }

        /// <summary>
        /// Reads from the list view only; the doll view has no part in music playback here.
        /// </summary>
        public ResItem GetCurrentPlayingMusic()
        {
            return this.resourcesShow1.CurrentPlayMusicResItem;
        }

        private void InitOfCustom()
        {
            this.paperDoll1.Dock = DockStyle.Fill;
            this.paperDoll1.OnClickAuthor += new MouseEventHandler(this.res_OnClickAuthor);
            this.paperDoll1.OnClickRelate += new MouseEventHandler(this.paperDoll1_OnClickRelate);
            this.paperDoll1.OnDownResource += new MouseEventHandler(this.paperDoll1_OnDownResource);
            this.paperDoll1.SavePathIsNull += new MouseEventHandler(this.paperDoll1_SavePathIsNull);

            this.resourcesShow1.Dock = DockStyle.Fill;
            this.resourcesShow1.OnClickPicBox += new EventHandler(this.resourcesShow1_OnClickPicBox);
            this.resourcesShow1.OnShowBackDoll += new EventHandler(this.resourcesShow1_OnShowBackDoll);
            this.resourcesShow1.OnDownResouce += new EventHandler(this.resourcesShow1_OnDownResouce);
            // Both children's save-path events go to the same forwarding handler.
            this.resourcesShow1.SavePathIsNull += new EventHandler(this.paperDoll1_SavePathIsNull);
            this.resourcesShow1.OnPlayMusic += new EventHandler(this.resourcesShow1_OnPlayMusic);
            this.resourcesShow1.OnClickAuthor += new EventHandler(this.res_OnClickAuthor);
        }

        /// <summary>
        /// Forwards the sender but replaces the event args with null, so subscribers to these mouse
        /// events must not read e. The other forwarders below work the same way.
        /// </summary>
        private void res_OnClickAuthor(object sender, EventArgs e)
        {
            if (this.OnClickAuthor != null)
            {
                this.OnClickAuthor(sender, null);
            }
        }

        private void paperDoll1_OnClickRelate(object sender, EventArgs e)
        {
            if (this.OnClickRelate != null)
            {
                this.OnClickRelate(sender, null);
            }
        }

        /// <summary>
        /// Both children's download events arrive here or in resourcesShow1_OnDownResouce, and both
        /// use the same update path.
        /// </summary>
        public void paperDoll1_OnDownResource(object sender, EventArgs e)
        {
            this.UpdateDataDownAfter(sender);
        }

        public void paperDoll1_SavePathIsNull(object sender, EventArgs e)
        {
            if (this.SavePathIsNull != null)
            {
                this.SavePathIsNull(sender, null);
            }
        }

        private void resourcesShow1_OnShowBackDoll(object sender, EventArgs e)
        {
            if (this.OnShowBackDoll != null)
            {
                this.OnShowBackDoll(sender, null);
            }
        }

        private void resourcesShow1_OnClickPicBox(object sender, EventArgs e)
        {
            if (this.OnClickPicBox != null)
            {
                this.OnClickPicBox(sender, null);
            }
        }

        private void resourcesShow1_OnDownResouce(object sender, EventArgs e)
        {
            this.UpdateDataDownAfter(sender);
        }

        private void resourcesShow1_OnPlayMusic(object sender, EventArgs e)
        {
            if (this.OnPlayMusic != null)
            {
                this.OnPlayMusic(sender, null);
            }
        }

        /// <summary>
        /// Draws the no-resource image centred on the panel when either child is hidden, e.g. a
        /// 285x559 panel with a 100x50 image draws it at (92,254).
        /// </summary>
        private void ResourcesShowPanel_Paint(object sender, PaintEventArgs e)
        {
            if (!this.paperDoll1.Visible || !this.resourcesShow1.Visible)
            {
                Bitmap bitmap = Properties.Resources.RES_no_res;
                e.Graphics.DrawImage(bitmap, (this.Width - bitmap.Width) / 2, (this.Height - bitmap.Height) / 2, bitmap.Width, bitmap.Height);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Both children start hidden, so the placeholder image is painted until BindData makes one
        /// of them visible.
        /// </summary>
        private void InitializeComponent()
        {
            this.resourcesShow1 = new ResourcesShow();
            this.paperDoll1 = new PaperDoll();
            base.SuspendLayout();
            this.resourcesShow1.BackColor = Color.FromArgb(227, 232, 233);
            this.resourcesShow1.CurrentPlayMusicResItem = null;
            this.resourcesShow1.Dock = DockStyle.Fill;
            this.resourcesShow1.Location = new Point(0, 0);
            this.resourcesShow1.Margin = new Padding(0);
            this.resourcesShow1.Name = "resourcesShow1";
            this.resourcesShow1.Size = new Size(285, 559);
            this.resourcesShow1.TabIndex = 1;
            this.resourcesShow1.Visible = false;
            this.paperDoll1.Dock = DockStyle.Fill;
            this.paperDoll1.Location = new Point(0, 0);
            this.paperDoll1.Name = "paperDoll1";
            this.paperDoll1.Size = new Size(285, 559);
            this.paperDoll1.TabIndex = 0;
            this.paperDoll1.Visible = false;
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.resourcesShow1);
            base.Controls.Add(this.paperDoll1);
            base.Name = "ResourcesShowPanel";
            base.Size = new Size(285, 559);
            base.Paint += new PaintEventHandler(this.ResourcesShowPanel_Paint);
            base.ResumeLayout(false);
        }
    }
}
