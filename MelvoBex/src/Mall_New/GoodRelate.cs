/*
 * A fixed dialog lists related goods, shows a preview image for the selected one and, on
 * confirmation, fetches that good's three category ids into the OldGoodsItem it was given. The
 * constructor fills the owner-drawn list box and selects the first row. Each selection looks for
 * the preview first in ht, then in TempVar.Cache, and otherwise starts an AsyncCacheTask whose
 * success handler fills both caches. A double-click or the button starts an AsyncFetchurlTask on
 * the category URL. If the parsed JSON matches, its handler writes Gid, Bigcid, Typeid and Cid
 * into oldItem, sets isClick and closes the dialog; any other outcome leaves isClick false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using MelvoBex.Mall;
using static MelvoBex.Mall.Main_F_New;
using MelvoBex.Properties;
using MelvoBex.Root;
using DataStructure;
using Newtonsoft.Json.Linq;
using RENVALOR.AsyncTask;
using RENVALOR.AsyncTaskEvent;


namespace MelvoBex.Mall_New
{
    //自动关联_窗体
    public class GoodRelate : Form
    {
        //商品关联
        [Serializable]
        public class GoodsRelate
        {
            public int gid;
            public string name;
            public string base_url;

            public int Gid
            {
                get { return gid; }
                set { gid = value; }
            }

            public string Name
            {
                get { return name; }
                set { name = value; }
            }

            public string Base_url
            {
                get { return base_url; }
                set { base_url = value; }
            }

            public GoodsRelate()
            {
            }

            /// <summary>
            /// Reads the keys gid, name and base_url. A null table leaves the defaults, 0 and null.
            /// A missing gid gives 0 through Convert.ToInt32(null), while a missing name or
            /// base_url throws on ToString.
            /// </summary>
            public GoodsRelate(Hashtable ht)
            {
                if (ht == null)
                    return;

                gid = Convert.ToInt32(ht["gid"]);
                name = ht["name"].ToString();
                base_url = ht["base_url"].ToString();
            }
        }


        /// <summary>
        /// The constructor replaces both with its arguments. grse is replaced again on each
        /// selection change, so it refers to the row whose preview was last requested.
        /// </summary>
        List<GoodsRelate> gr = new List<GoodsRelate>();
        GoodsRelate grse = new GoodsRelate();

        /// <summary>
        /// ht caches downloaded previews for this dialog, keyed by Gid as a boxed int. Hashtable
        /// compares boxed ints by value, so the lookup with grse.Gid finds the key added from the
        /// task Tag.
        /// </summary>
        Hashtable ht = new Hashtable();


        int gid;

        // Not made here: an unseen second store would run its own start-up requests on the store's shared
        // state (isClassify, cid, the page cache) and could end the jump this dialog starts.
        MallMain_New mainF;
        OldGoodsItem oldItem;

        /// <summary>
        /// Becomes true only after a category response matched and oldItem was filled, just before
        /// Close. Every other way out of the dialog leaves it false.
        /// </summary>
        public bool isClick = false;
        /// <summary>
        /// Starts at 1000 so that index 0, set by BindResource, differs from it and loads a
        /// preview. Afterwards, a SelectedIndexChanged with an unchanged index is ignored.
        /// </summary>
        private int beforeSelectR = 1000;

        private IContainer components = null;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private Button btnClassfy;

        /// <summary>
        /// InitializeComponent must run before BindResource, which fills listBoxR. Setting
        /// SelectedIndex to 0 there raises SelectedIndexChanged, so the first preview request
        /// starts inside the constructor.
        /// </summary>
        public GoodRelate(OldGoodsItem item, int id, List<GoodsRelate> gr, GoodsRelate grse)
        {
            InitializeComponent();
            oldItem = item;
            this.gr = gr;
            this.grse = grse;
            gid = id;
            BindResource();
        }

        private void BindResource()
        {
            if (gr == null)
            {
                return;
            }

            listBoxR.Items.Clear();

            for (int it = 0; it < gr.Count; it++)
            {
                // Null entries are skipped, so list-box indices can differ from list indices: with
                // gr = [a, null, b], b appears at index 1.
                if (gr[it] == null)
                    continue;

                // The itemEx carries the display name and keeps the GoodsRelate in Tag, which the
                // selection, draw and confirm handlers cast back.
                listBoxR.Items.Add(new itemEx(gr[it].Name, gr[it]));
            }

            if (listBoxR.Items.Count > 0)
                listBoxR.SelectedIndex = 0;

            listBoxR.Refresh();
        }

        //选择元素改变 //加载预览图
        private void listBoxR_SelectedIndexChange(object sender, EventArgs e)
        {
            if (listBoxR.Items.Count == 0 || beforeSelectR == listBoxR.SelectedIndex)
                return;

            beforeSelectR = listBoxR.SelectedIndex;

            if (listBoxR.SelectedItem == null)
                grse = new GoodsRelate();
            else
            {
                grse = (GoodsRelate) ((itemEx) listBoxR.SelectedItem).Tag;
            }

            // A download starts only when both ht and the shared TempVar.Cache, keyed there by the
            // Gid as a string, have no image.
            if (ht[grse.Gid] != null)
            {
                Image img = (Image) ht[grse.Gid];
                pictureBox1.Image = img;
            }
            else if (TempVar.Cache.Get_Image(grse.Gid.ToString()) != null)
            {
                Image b = TempVar.Cache.Get_Image(grse.Gid.ToString());
                pictureBox1.Image = b;
            }
            else
            {
                AsyncCacheTask aic = new AsyncCacheTask();

                // The Gid travels in the task's Tag, so the success handler can key both caches
                // without reading grse, which may have changed by then.
                aic.Tag = new Object[] {grse.Gid};

                aic.eventSuccess += ac_eventSuccess;
                aic.eventError += ac_eventError;
                // The URL passed on is the text after the first '|' of Base_url, so "a|b|c" gives
                // "b". A Base_url with no '|' throws here.
                aic.load(TempVar.uInfo.SessionId, grse.Base_url.Split('|')[1], (uint) grse.Gid, "s", false);
            }
        }

        //缓存成功事件
        private void ac_eventSuccess(TaskEvent t)
        {
            Image bm = ((TaskEventCacheSuccess) t).content;

            Object[] ob = (Object[]) t.Task.Tag;

            // Add throws on a duplicate key, so Contains covers two downloads of the same Gid
            // finishing.
            if (!ht.Contains(ob[0]))
                ht.Add(ob[0], bm);

            // The same Image object is shown and stored in TempVar.Cache under the Gid string,
            // where the selection handler's second lookup finds it.
            pictureBox1.Image = bm;
            TempVar.Cache.Add_Image(ob[0].ToString(), bm);
        }

        private void ac_eventError(TaskEvent t)
        {
        }

        //重画每个元素
        private void listBoxR_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index < 0)
                return; //没有项时返回

            GoodsRelate gic = new GoodsRelate();

            gic = (GoodsRelate) ((itemEx) listBoxR.Items[e.Index]).Tag;
            if (gic == null)
                return;

            e.DrawBackground();
            bool IsSelected = (e.State & DrawItemState.Selected) == DrawItemState.Selected;

            if (IsSelected)
            {
                // Selected rows get a vertical gradient from dark grey to grey, with white text 3
                // px from the left at the row's top.
                LinearGradientBrush cBrush = new LinearGradientBrush(e.Bounds, Color.DarkGray, Color.Gray,
                                                 LinearGradientMode.Vertical);
                e.Graphics.FillRectangle(cBrush, e.Bounds);

                e.Graphics.DrawString(gic.Name, new Font("宋体", 9), new SolidBrush(Color.White),
                                      new PointF(3, e.Bounds.Y));
            }
            else
            {
                // Unselected even rows (0, 2, 4, ...) get a tint with alpha 90 while odd rows stay
                // plain, so rows alternate. Their text is black.
                if (e.Index%2 == 0)
                    e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(90, 160, 210, 210)), e.Bounds);

                e.Graphics.DrawString(gic.Name, new Font("宋体", 9), new SolidBrush(Color.Black),
                                      new PointF(3, e.Bounds.Y));
            }
        }

        private String relateUrl(int gid)
        {
            return WebClass.BASE_CG_URL + "tool/goods_related_goods/get_goods_related_list?uid=" + TempVar.uInfo.UID +
                   "&sessionid=" + TempVar.uInfo.SessionId + "&gid=" + gid;
        }

        /// <summary>
        /// Asks for the level-3 categories of one gid. The success handler expects each list entry
        /// to hold an object under that gid as a string.
        /// </summary>
        private String classfyUrl(int gid)
        {
            return WebClass.BASE_CG_URL + "tool/goods_baseinfo/get_goods_cid?sessionid=" + TempVar.uInfo.SessionId +
                   "&gids=" + gid + "&level=3";
        }

        //双击确定
        private void listBoxR_DoubleClick(object sender, EventArgs e)
        {
            btnClassfy_Click(null, new EventArgs());
        }

        //确定按钮 //获取分类ID
        private void btnClassfy_Click(object sender, EventArgs e)
        {
            if (listBoxR.SelectedItem == null || listBoxR.SelectedItems.Count == 0)
            {
                return;
            }

            // The list allows extended multi-selection, but only SelectedItem, the first selected
            // row, is confirmed.
            int itid = ((GoodsRelate) ((itemEx) listBoxR.SelectedItem).Tag).Gid;

            AsyncFetchurlTask aft = new AsyncFetchurlTask();

            aft.Tag = new Object[] {itid};

            aft.eventSuccess += aft_Classfy_eventSuccess;
            aft.eventError += aft_Classfy_eventError;
            aft.load(classfyUrl(itid), false, false, "");
        }

        //分类网页请求完成 //生成分类树type
        private void aft_Classfy_eventSuccess(TaskEvent t)
        {
            TaskEventFetchurl e = (TaskEventFetchurl) t;

            Hashtable htc = new Hashtable();
            Hashtable htMain = new Hashtable();

            int Bigcid = 0,
                Typeid = 0,
                Cid = 0;

            Object[] ob = (Object[]) t.Task.Tag;

            Hashtable ret = WebClass.jsonToHash(e.content);

            try
            {
                // Only a ret of 1 goes on. A missing or different ret closes the dialog with
                // isClick still false.
                if (ret["ret"] != null && (int) WebClass.JPropertyToObj(ret["ret"], typeof (Int32)) == 1)
                {
                    JToken jt = (JToken) ret["list"];

                    // A JSON null list returns without closing, so the dialog stays open; an empty
                    // list closes it with isClick false.
                    if (jt.Type == JTokenType.Null)
                        return;

                    JArray codeList = (JArray) jt;

                    if (codeList.Count == 0)
                    {
                        Close();
                        return;
                    }

                    // Each entry's object under the gid key is copied into htc as name to string
                    // value. htc is shared across iterations while htMain is rebuilt per entry, so
                    // with two entries htc holds the keys of both, with later values winning, and
                    // htMain holds only the last entry.
                    foreach (JToken jo in codeList)
                    {
                        var kv = (JObject) jo;

                        htMain = WebClass.jsonToHash(kv);
                        // If an entry lacks that key, jobj is null and the loop over it throws,
                        // which the catch handles by closing.
                        JObject jobj = (JObject) htMain[ob[0].ToString()];

                        foreach (JToken j2 in jobj.AsJEnumerable())
                        {
                            var jp = (JProperty) j2;
                            htc[jp.Name] = WebClass.JPropertyToObj(jp.Value, typeof(string));
                        }

                        htMain[ob[0].ToString()] = htc;
                    }
                }
                else
                {
                    Close();
                    return;
                }

                // The three ids come from the keys bigCid, twoCid and threeCid. A missing key
                // yields 0, because Convert.ToInt32(null) is 0.
                if (htMain != null && htMain[ob[0].ToString()] != null)
                {
                    oldItem.Gid = Convert.ToInt32(ob[0]);
                    oldItem.Bigcid = Convert.ToInt32(htc["bigCid"]);
                    oldItem.Typeid = Convert.ToInt32(htc["twoCid"]);
                    oldItem.Cid = Convert.ToInt32(htc["threeCid"]);

                    isClick = true;
                    Close();
                }
            }
            catch
            {
                // Any exception closes the dialog with isClick false, for example a failed cast or
                // a value that does not parse as an int. Fields of oldItem set before the failure
                // keep their new values.
                Close();
            }
        }

        //分类请求失败
        private void aft_Classfy_eventError(TaskEvent t)
        {
        }

        private void btnClassfy_MouseMove(object sender, MouseEventArgs e)
        {
            btnClassfy.BackgroundImage = Resources.mallGoto_2;
        }

        private void btnClassfy_MouseLeave(object sender, EventArgs e)
        {
            btnClassfy.BackgroundImage = Resources.mallGoto_1;
        }

        //手动销毁数据
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        //Windows 窗体设计器支持所必需的
        protected PictureBox pictureBox1;
        public ListBox listBoxR;

        /// <summary>
        /// 设计器生成的方法 - 不要
        /// </summary>
        private void InitializeComponent()
        {
            this.listBoxR = new System.Windows.Forms.ListBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnClassfy = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // listBoxR
            // 
            this.listBoxR.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.listBoxR.FormattingEnabled = true;
            this.listBoxR.ItemHeight = 12;
            this.listBoxR.Location = new System.Drawing.Point(22, 22);
            this.listBoxR.Name = "listBoxR";
            this.listBoxR.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.listBoxR.Size = new System.Drawing.Size(218, 196);
            this.listBoxR.TabIndex = 0;
            this.listBoxR.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.listBoxR_DrawItem);
            this.listBoxR.SelectedIndexChanged += new System.EventHandler(this.listBoxR_SelectedIndexChange);
            this.listBoxR.DoubleClick += new System.EventHandler(this.listBoxR_DoubleClick);
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(12, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(243, 223);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "关联商品列表";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(280, 22);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(136, 152);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 2;
            this.pictureBox1.TabStop = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Location = new System.Drawing.Point(261, 3);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(170, 177);
            this.groupBox2.TabIndex = 3;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "预览图";
            // 
            // btnClassfy
            // 
            this.btnClassfy.BackColor = System.Drawing.Color.Silver;
            this.btnClassfy.BackgroundImage = global::MelvoBex.Properties.Resources.mallGoto_1;
            this.btnClassfy.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnClassfy.Location = new System.Drawing.Point(280, 186);
            this.btnClassfy.Name = "btnClassfy";
            this.btnClassfy.Size = new System.Drawing.Size(136, 40);
            this.btnClassfy.TabIndex = 4;
            this.btnClassfy.UseVisualStyleBackColor = false;
            this.btnClassfy.Click += new System.EventHandler(this.btnClassfy_Click);
            this.btnClassfy.MouseLeave += new System.EventHandler(this.btnClassfy_MouseLeave);
            this.btnClassfy.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btnClassfy_MouseMove);
            // 
            // GoodRelate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(443, 229);
            this.Controls.Add(this.btnClassfy);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.listBoxR);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GoodRelate";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "关联商品";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
