/*
 * Fills the store's resource list for one goods item, downloads its thumbnails, draws each list
 * entry and runs the preview window for downloading and skin use. init groups the item's resources
 * by a main key parsed from each Extra string (GetMain) and a tag within the group (GetKey).
 * ImageInit turns the groups into list items with placeholder images. LoadImage then starts four
 * chains of thumbnail downloads that share the LoadIndex cursor and fill s_images, which DrawMain
 * reads when the list paints. ShowBigBrowse opens the preview form F, whose Load event fetches the
 * full resource; its buttons then save files under the project folder or, for oui, cache a skin
 * and load it with UIClass. Nearly every step branches on main.type: background, half, bgm, se or
 * oui.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using MelvoBex.Properties;
using MelvoBex.Root;
using RENVALOR.AsyncTask;
using RENVALOR.AsyncTaskEvent;
using MelvoBex.Mall_New;

namespace MelvoBex.Mall {
    /// <summary>
    /// Logic of the new store's resource list (CGoods_New): CGoods_F of the old store for
    /// MallClassNew resources of the goods item CGoods_New shows (main.good), with the store's
    /// no_pic and download record.
    /// </summary>
    public class CGoods_F_New {
        /// <summary>
        /// Res列表
        /// </summary>
        public List<ResItem> ResList;

        /// <summary>
        /// 小素材对象数组
        /// </summary>
        private Hashtable s_images;

        /// <summary>
        /// 异步任务队列
        /// </summary>
        private List<AsyncCacheTask> acts = new List<AsyncCacheTask>();
        /// <summary>
        /// 大素材对象数组
        /// </summary>
        private Hashtable b_images;

        /// <summary>
        /// 移动标签
        /// </summary>
        ListViewItem tempitem = null;

        /// <summary>
        /// 放大窗口
        /// </summary>
        public Form F = new Form();
        /// <summary>
        /// 图片
        /// </summary>
        PictureBox p = new PictureBox();
        /// <summary>
        /// 下载按钮
        /// </summary>
        Button b = new Button();
        /// <summary>
        /// 播放按钮
        /// </summary>
        Button play = new Button();
        /// <summary>
        /// 文本框
        /// </summary>
        TextBox textB = new TextBox();
        /// <summary>
        /// 皮肤名字的标签
        /// </summary>
        Label label = new Label();
        /// <summary>
        /// OUI界面的确定按钮
        /// </summary>
        Button Use = new Button();
        /// <summary>
        /// OUI界面的返回按钮
        /// </summary>
        Button Down = new Button();

        /// <summary>
        /// 控件
        /// </summary>
        CGoods_New main;

        /// <summary>
        /// 失败的图片
        /// </summary>
        private Bitmap null_bitmap;

        /// <summary>
        /// 物品ID
        /// </summary>
        public int GID;
        /// <summary>
        /// 临时物品ID
        /// </summary>
        public int TEMPGID;
        /// <summary>
        /// 素材加载索引
        /// </summary>
        int LoadIndex;
        /// <summary>
        /// 通用Key
        /// </summary>
        List<string> resKeys;

        /// <summary>
        /// Download panel of a background or half preview, built in acb_eventSuccess once the big
        /// image arrives; b_Click and downRes read its chosen screens and name box.
        /// </summary>
        PicInfo pi;

        public CGoods_F_New(CGoods_New cg) {
            ResList = new List<ResItem>();
            main = cg;
            // Tags that GetKey keeps for background and half files; any other first part is turned
            // into l2.
            resKeys = new List<string>() { "540", "600", "720", "l2" };
        }

        /// <summary>
        /// isDoll and isVoice are what the goods grid knows of the goods item; the list is built
        /// the same way for them.
        /// </summary>
        public void init(List<MallClassNew.Resources> g, int gid, bool isDoll, bool isVoice) {
            // A null list leaves the current contents in place.
            if (null == g) return;
            GID = gid;
            // The same goods item is not rebuilt. TEMPGID is set only after ImageInit has run, so
            // a build that threw is retried on the next call.
            if (GID == TEMPGID) {
                return;
            }
            try {
                // Placeholder shown for each thumbnail until its download arrives, and in the
                // preview before the full image loads.
                null_bitmap = main.type == "background" || main.type == "oui" ? Properties.Resources.RES_load_back : Properties.Resources.RES_load_half2;
                ResList.Clear();
                main.main.no_pic.Visible = false;
                // oui pairs one base resource with each f resource. The first loop keeps the first
                // resource whose main key is not f; ResList is still empty here, so GetResItem
                // finds nothing. For example, x_y_540_skin.oui has tag 540, and f_small_a.oui has
                // main key f and tag f_small.
                if (main.type == "oui") {
                    ResItem temp = null;
                    foreach (MallClassNew.Resources r in g) {
                        MallClassNew.Resources r_temp = r;
                        string main_key = GetMain(r_temp.Extra);
                        ResItem data = GetResItem(main_key);
                        string tag = GetKey(r_temp.Extra);
                        if (main_key != "f" && null == data) {
                            Hashtable hash = new Hashtable();
                            hash[tag] = r_temp;
                            temp = new ResItem(main_key, hash);
                            break;
                        }
                    }
                    // Each f resource gets its own ResItem under the base key, holding the base
                    // entry plus its own, so two f files give two list entries.
                    foreach (MallClassNew.Resources r in g) {
                        MallClassNew.Resources r_temp = r;
                        string main_key = GetMain(r_temp.Extra);
                        ResItem data = GetResItem(main_key);
                        string tag = GetKey(r_temp.Extra);
                        if (main_key == "f" && null != temp) {
                            Hashtable hash = (Hashtable)MelvoBex.Root.ProjectClass.DeepCopy(temp.hash);
                            hash[tag] = r_temp;
                            ResList.Add(new ResItem(temp.key, hash));
                        }
                    }
                    // Without any f resource the base item is listed alone.
                    if (ResList.Count == 0)//Graphics/UI/x.oui
                        ResList.Add(temp);
                } else {
                    // Other types merge by main key. For background, f_small_forest.jpg (tag
                    // f_small) and 540_forest.jpg (tag 540) both parse to forest.jpg and land in
                    // one hash.
                    foreach (MallClassNew.Resources r in g) {
                        MallClassNew.Resources r_temp = r;
                        string main_key = GetMain(r_temp.Extra);
                        ResItem data = GetResItem(main_key);
                        string tag = GetKey(r_temp.Extra);
                        if (null == data) {
                            Hashtable hash = new Hashtable();
                            hash[tag] = r_temp;
                            ResList.Add(new ResItem(main_key, hash));
                        } else {
                            // A later resource with the same tag replaces the earlier one in that
                            // group.
                            data.hash[tag] = r_temp;
                        }
                    }
                }
                ImageInit();
                TEMPGID = GID;
                // An empty list hides the control and shows the store's no_pic image instead.
                if (main.Items.Count <= 0) {
                    main.Visible = false;
                    main.main.no_pic.Visible = true;
                    return;
                }
                // Thumbnails are requested only once list items exist, because DrawMain looks them
                // up per item.
                LoadImage();
                main.Visible = true;
            } catch {
            }
        }

        /// <summary>
        /// 加载部分的图片
        /// </summary>
        public void ImageInit() {
            ListViewItem lvi;
            main.Items.Clear();
            // Rebuilding discards all loaded thumbnails. The new tables start with placeholders
            // under the item keys.
            s_images = new Hashtable();
            b_images = new Hashtable();
            foreach (ResItem r in ResList) {
                string scr = GetScreenStr();
                // oui items are listed only when they have a resource for the project's screen
                // string, for example 540 at width 960.
                if (main.type == "oui") {
                    if (null == r.hash[scr])
                        continue;
                    lvi = new ListViewItem(FileClass.getStringByLength(r.key, 11, false), 0);
                    lvi.Tag = r.hash;
                    main.Items.Add(lvi);
                    s_images[r.key] = null_bitmap;
                } else if (r.hash.Count > 1) {
                    if (null != r.hash["f_small"]) {
                        lvi = new ListViewItem(FileClass.getStringByLength(r.key, 11, false), 0);
                        lvi.Tag = r.hash;
                        main.Items.Add(lvi);
                        MallClassNew.Resources r_big = (MallClassNew.Resources)r.hash["f_small"];
                        string md5 = r_big.Resmd5;
                        s_images[r.key] = null_bitmap;
                    } else if (r.hash.Count == 2) {
                        lvi = new ListViewItem(FileClass.getStringByLength(r.key, 11, false), 0);
                        lvi.Tag = r.hash;
                        main.Items.Add(lvi);
                    }
                } else if (r.hash.Count == 2 && main.type != "oui") {
                    lvi = new ListViewItem(FileClass.getStringByLength(r.key, 11, false), 0);
                    lvi.Tag = r.hash;
                    main.Items.Add(lvi);
                }
            }
        }

        /// <summary>
        /// 审核素材加载  并显示图片
        /// </summary>
        public void LoadImage() {
            LoadIndex = -1;
            // Pending tasks from an earlier list are stopped and forgotten before the cursor
            // restarts at -1.
            foreach (AsyncCacheTask act in acts) {
                act.stop();
            }
            acts.Clear();
            // Starts four chains at indexes 0 to 3. Each finished or failed download advances the
            // shared LoadIndex and requests the next, so up to four downloads run at once.
            for (int i = 0; i < 4; i++) {
                LoadIndex++;
                LoadImageSimple();
            }
        }

        /// <summary>
        /// 审核素材加载  并显示图片
        /// </summary>
        public bool LoadImageSimple() {
            // Past the end, the chain stops and the list repaints. A null entry, which oui can
            // produce, ends the chain without a repaint.
            if (!(LoadIndex < ResList.Count)) {
                main.Refresh();
                return false;
            } else if (ResList[LoadIndex] == null)
                return false;
            ResItem r = ResList[LoadIndex];
            AsyncCacheTask ac = new AsyncCacheTask();
            MallClassNew.Resources res_f = (MallClassNew.Resources)r.hash["f_small"];
            // An oui item without f_small fetches one thumbnail for the whole goods item from the
            // first '|' part of Base_url. It is stored under f_small, which DrawOui tries first.
            if (main.type == "oui" && res_f == null) {
                ac.Tag = "f_small";
                ac.eventSuccess += ac_eventSuccess;
                ac.eventError += ac_eventError;
                var good = main.good;
                // Without a goods item or a logged-in user the chain ends here.
                if (good == null || TempVar.uInfo == null)
                    return false;
                ac.load(TempVar.uInfo.SessionId, good.Base_url.Split('|')[0], (uint)GID, "s", false);
                acts.Add(ac);
                return true;
            }
            // The task tag becomes the s_images key. For other types it is the item key. For oui
            // it is the main key of the screen resource joined by '_' to GetName of f_small, the
            // same key DrawOui and F_Load read.
            if (res_f != null && (main.type != "oui" || r.hash[GetScreenStr()] != null)) {
                ac.Tag = main.type == "oui" ? GetMain(((MallClassNew.Resources)r.hash[GetScreenStr()]).Extra) + "_" + GetName(res_f.Extra) : r.key;
                ac.eventSuccess += ac_eventSuccess;
                ac.eventError += ac_eventError;
                if (TempVar.uInfo == null)
                    return false;
                ac.load(TempVar.uInfo.SessionId, res_f.Resmd5, (uint)GID, res_f.Id + "", false);
                acts.Add(ac);
            } else {
                // An item without a usable thumbnail is skipped within the same chain.
                LoadIndex++;
                LoadImageSimple();
            }
            return true;
        }

        /// <summary>
        /// A failed thumbnail keeps its placeholder and the chain moves on.
        /// </summary>
        void ac_eventError(TaskEvent t) {
            acts.Remove((AsyncCacheTask)t.Task);
            LoadIndex++;
            LoadImageSimple();
        }

        void ac_eventSuccess(TaskEvent t) {
            Image i = ((TaskEventCacheSuccess)t).content;
            // Wide oui images are scaled to 640 by 360 before they are stored.
            if (main.type == "oui" && i.Width > 640)
                i = Root.ImageClass.ZoomBitmapEX(i, 640, 360);
            s_images[(string)t.Task.Tag] = i;
            // Repaints only when the cursor is a multiple of ten, for example at 10 or 20. The end
            // of the list forces a final repaint.
            if (LoadIndex % 10 == 0)
                main.Refresh();
            AsyncCacheTask ac = (AsyncCacheTask)t.Task;
            acts.Remove(ac);
            LoadIndex++;
            LoadImageSimple();
        }

        /// <summary>
        /// 获取屏幕尺寸标示
        /// </summary>
        private string GetScreenStr() {
            // Audio always uses f. Images follow the project screen width: 960 gives 540, 800
            // gives 600 and 1280 gives 720. Other widths give 540 for background and half, and
            // empty for oui. An exception, such as a null TempVar.Pdata, also gives empty.
            string str = "";
            try {
                if (main.type == "se" || main.type == "bgm") {
                    str = "f";
                } else if (TempVar.Pdata.Screen_hash.Width == 960) {
                    str = "540";
                } else if (TempVar.Pdata.Screen_hash.Width == 800) {
                    str = "600";
                } else if (TempVar.Pdata.Screen_hash.Width == 1280) {
                    str = "720";
                } else if (main.type == "background" || main.type == "half") {
                    str = "540";
                }
            } catch {
            }
            return str;
        }

        /// <summary>
        /// 根据Key获取素材
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public ResItem GetResItem(string key) {
            // Looks first for an exact key match. Failing that, it returns an item whose 540
            // resource has GetName equal to key, and otherwise null.
            ResItem o;
            foreach (ResItem o_temp in ResList) {
                o = o_temp;
                if (o.key == key)
                    return o;
            }
            foreach (ResItem o_temp in ResList) {
                o = o_temp;
                if (null != o.hash["540"]) {
                    string str = GetName(((MallClassNew.Resources)o.hash["540"]).Extra);
                    if (str == key)
                        return o;
                }
            }
            return null;
        }

        /// <summary>
        /// 获取Main
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        private string GetMain(string filename) {
            // For oui, f_small_a.oui gives f. x_y_540_skin.oui passes names[3] to getFileNameEx,
            // a_b.oui passes names[1], and a name without '_' fails on names[1] and gives empty.
            string[] names = filename.Split('_');
            if (main.type == "oui") {
                //f_small_名称1.oui
                if (names[0] == "f") return names[0];
                else {
                    if (names.Length > 3)
                        return FileClass.getFileNameEx(names[3]);
                    else {
                        try {
                            return FileClass.getFileNameEx(names[1]);
                        } catch {
                            return "";
                        }
                    }
                }
            } else if (names[0] == "f") {
                if (names.Length > 2) return names[2];
                else return names[1];
            } else {
                // 540_forest.jpg gives forest.jpg. For background and half a 720 in the second
                // part moves the name to the third, so l2_720_forest.jpg also gives forest.jpg. A
                // single part is returned whole.
                if (names.Length > 1) {
                    if ((main.type == "background" || main.type == "half") && names[1] == "720") {
                        return names[2];
                    }
                    else return names[1];
                } else {
                    return names[0];
                }
            }
        }

        /// <summary>
        /// 获取Key
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        private string GetKey(string filename) {
            // For oui, x_y_540_skin.oui gives 540 and f_small_a.oui gives f_small. Other f names
            // give f for audio and their first two parts otherwise, such as f_small or f_big.
            // Remaining names give their first part, except that background and half turn any
            // first part outside resKeys into l2, so abc_forest.jpg gives l2.
            string[] names = filename.Split('_');
            if (main.type == "oui") {
                //f_small_名称1.oui
                //xxxx_名称1.oui
                if (names.Length > 3) return names[2];
                else return names[0] + "_" + names[1];
            } else if (names[0] == "f") {
                if (main.type == "se" || main.type == "bgm") {
                    return names[0];
                } else {
                    return names[0] + "_" + names[1];
                }
            } else {
                if (main.type=="background"||main.type=="half") {
                    if (resKeys.IndexOf(names[0]) == -1)
                        return "l2";
                }
                return names[0];
            }
        }

        /// <summary>
        /// 获取文件名
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private string GetName(string fileName) {
            // Four-part f names give the fourth part. Three-part f names give the third for oui,
            // so f_small_a.oui gives a.oui, and the second otherwise. Other names give the second
            // part, or the third for half; a single part is returned whole.
            string[] names = fileName.Split('_');
            if (names[0] == "f") {
                if (names.Length > 3) return names[3];
                else if (main.type == "oui") return names[2];
                else return names[1];
            } else {
                if (names.Length > 1) {
                    if (main.type == "half") {
                        return names[2];
                    } else return names[1];
                } else {
                    return names[0];
                }
            }
        }

        /// <summary>
        /// 绘制主体
        /// </summary>
        /// <param name="g"></param>
        /// <param name="rect"></param>
        /// <param name="index"></param>
        /// <param name="isMoveing"></param>
        public void DrawMain(Graphics g, Rectangle rect, int index, bool isSelect, bool IsMoveing) {
            // Called for each list item by the owning control; a type outside these five draws
            // nothing.
            if (main.type == "background" || main.type == "half") {
                DrawPic(g, rect, index, isSelect, IsMoveing);
            } else if (main.type == "bgm" || main.type == "se") {
                DrawMusic(g, rect, index, isSelect, IsMoveing);
            } else if (main.type == "oui") {
                DrawOui(g, rect, index, isSelect, IsMoveing);
            }
        }

        /// <summary>
        /// 绘制背景和半身像
        /// </summary>
        /// <param name="g"></param>
        /// <param name="rect"></param>
        /// <param name="index"></param>
        /// <param name="isMoveing"></param>
        public void DrawPic(Graphics g, Rectangle rect, int index, bool isSelect, bool IsMoveing) {
            // The thumbnail sits under the item's grouping key, which GetMain of its f_small
            // resource reproduces. An item without f_small draws nothing.
            Hashtable temp_hash = (Hashtable)main.Items[index].Tag;
            MallClassNew.Resources r = (MallClassNew.Resources)temp_hash["f_small"];
            if (r == null) return;
            Image temp_image = (Image)s_images[GetMain(r.Extra)];
            Rectangle r1 = new Rectangle(rect.X, rect.Y, rect.Width, rect.Height);
            // Drawn at its own size from the cell's top-left corner, so the placeholder shows
            // until the download lands.
            if (null != temp_image)
                g.DrawImage(temp_image, r1.X, r1.Y,temp_image.Width,temp_image.Height);

            if (isSelect || IsMoveing)
                g.DrawRectangle(new Pen(Color.Black), new Rectangle(r1.X, r1.Y, temp_image.Width - 1, temp_image.Height));
        }


        /// <summary>
        /// 绘制音乐
        /// </summary>
        /// <param name="g"></param>
        /// <param name="rect"></param>
        /// <param name="index"></param>
        /// <param name="isMoveing"></param>
        public void DrawMusic(Graphics g, Rectangle rect, int index, bool isSelect, bool IsMoveing) {
            // A selected item gets an opaque blue fill and border, and a moving one the same
            // colours at alpha 100. Then a 16-pixel sound icon is drawn with the name from the f
            // resource; f_song.mp3, for example, passes song.mp3 to getFileNameEx.
            Hashtable temp_hash = (Hashtable)main.Items[index].Tag;
            MallClassNew.Resources r = (MallClassNew.Resources)temp_hash["f"];
            Rectangle r1 = new Rectangle(rect.X + 1, rect.Y + 1, rect.Width - 2, rect.Height - 4);
            if (isSelect) {
                g.FillRectangle(new SolidBrush(Color.FromArgb(192, 220, 252)), r1);
                g.DrawRectangle(new Pen(new SolidBrush(Color.FromArgb(127, 162, 206)), (float)1), r1);
            } else if (IsMoveing) {
                g.FillRectangle(new SolidBrush(Color.FromArgb(100, 192, 220, 252)), r1);
                g.DrawRectangle(new Pen(new SolidBrush(Color.FromArgb(100, 127, 162, 206)), (float)1), r1);
            }
            g.DrawImage(Resources.ICO_sound, r1.X + 2, r1.Y + 10, 16, 16);
            g.DrawString(FileClass.getFileNameEx(r.Extra.Split('_')[1]), new Font("宋体", 9), new SolidBrush(System.Drawing.Color.Black), new Point(r1.X + 22, r1.Y + 12));
        }
        public void DrawOui(Graphics g, Rectangle rect, int index, bool isSelect, bool IsMoveing) {
            // The goods-wide f_small thumbnail wins over the per-item one, and each is scaled to
            // 320 by 180. The placeholder is drawn at that size when neither exists. The frame is
            // always 320 by 180: black when selected or moving, dark grey otherwise.
            Hashtable temp_hash = (Hashtable)main.Items[index].Tag;
            MallClassNew.Resources r = (MallClassNew.Resources)temp_hash[GetScreenStr()];
            MallClassNew.Resources res_f = (MallClassNew.Resources)temp_hash["f_small"];
            if (r == null && res_f == null) return;
            Image temp_image = Root.ImageClass.ZoomBitmapEX((Image)s_images["f_small"], 320, 180);
            if (temp_image == null && r != null && res_f != null) temp_image = Root.ImageClass.ZoomBitmapEX((Image)s_images[GetMain(r.Extra) + "_" + GetName(res_f.Extra)], 320, 180);
            Rectangle r1 = new Rectangle(rect.X + 12, rect.Y + 1, rect.Width - 2, rect.Height - 2);         
            
            if (temp_image != null)
                g.DrawImage(temp_image, r1.X, r1.Y, temp_image.Width, temp_image.Height);
            else
                g.DrawImage((Image)null_bitmap, r1.X, r1.Y, 320, 180); 
            
            if (isSelect || IsMoveing)
                g.DrawRectangle(new Pen(Color.Black), new Rectangle(r1.X, r1.Y, 320, 180));
            else
                g.DrawRectangle(new Pen(Color.DarkGray), new Rectangle(r1.X, r1.Y, 320, 180));
        }




        /// <summary>
        /// 获取提示信息
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        public string getName(ListViewItemMouseHoverEventArgs e) {
            return "";
        }

        /// <summary>
        /// 图片预览
        /// </summary>
        public void ShowBigBrowse() {
            // Reopens the preview only when the focused item changed or the preview is hidden, so
            // repeated calls for the same item do nothing. main.lvi must also be set.
            if (null == main.SelectedItems || null == main.FocusedItem) return;
            if ((tempitem != main.FocusedItem || (!F.Visible)) && main.lvi != null) {
                tempitem = main.FocusedItem;
                Hashtable hash = (Hashtable)main.FocusedItem.Tag;
                // The item's text, set from its key in ImageInit, becomes the key of the ResItem
                // that the preview works on.
                string name = main.FocusedItem.Text;
                if (main.type == "oui") {
                    ShowFormByOUI(new ResItem(name, hash));
                }
                else
                    ShowForm(new ResItem(name, hash));
            }
        }

        private void ShowForm(ResItem r) {
            // Each preview replaces the previous form. Its controls are new objects, and b, p,
            // play and textB now point at them, so later handlers act on this window.
            F.Close();
            F = new Form();
            F.Tag = r;
            // Places the right edge 690 pixels right of the owner's left edge, using the new
            // form's default width until it is resized.
            F.Location = new Point(main.main.Location.X + 690 - F.Width, main.main.Location.Y + 35);
            F.StartPosition = FormStartPosition.Manual;
            F.FormBorderStyle = FormBorderStyle.FixedSingle;
            b = new Button();
            // Stays disabled until acb_eventSuccess receives the full resource.
            b.Enabled = false;
            p = new PictureBox();
            b.Click += new EventHandler(b_Click);
            play = new Button();
            textB = new TextBox();
            textB.Location = new Point(20, F.Height - textB.Height - 20);
            textB.Width = 50;

            F.Owner = main.main;
            F.ShowInTaskbar = false;
            F.ShowIcon = false;
            F.MaximizeBox = false;
            F.MinimizeBox = false;
            // Sizes the window around the placeholder first; the layout is redone when the real
            // image arrives.
            SetImageAndFrom(null_bitmap);
            // F_Load starts the download, so loading begins only after Show.
            F.Load += new EventHandler(F_Load);
            p.Visible = main.type == "background" || main.type == "half" || main.type == "oui";
            play.Visible = main.type == "bgm" || main.type == "se";
            play.Tag = null;
            play.Click += new EventHandler(play_Click);
            F.Controls.Add(p);
            F.Controls.Add(b);
            F.Controls.Add(textB);
            F.Controls.Add(play);

            F.Show();
        }

        /// <summary>
        /// OUI界面
        /// </summary>
        /// <param name="r"></param>
        private void ShowFormByOUI(ResItem r) {
            // Replaces the preview as ShowForm does, but with Use and Down instead of the download
            // controls. Both stay disabled until SetOUIForm shows an image.
            F.Close();
            F = new Form();
            F.Tag = r;
            F.Location = new Point(main.main.Location.X + 690 - F.Width, main.main.Location.Y + 35);
            F.StartPosition = FormStartPosition.Manual;
            F.FormBorderStyle = FormBorderStyle.FixedSingle;
            p = new PictureBox();
            Use = new Button();
            Down = new Button();
            Use.Enabled = Down.Enabled = false;
            label = new Label();
            label.Location = new Point(20, F.Height - label.Height - 20);
            label.AutoSize = true;
            Down.Text = "关闭";
            // Down_Click hands over to b_Click, which closes the window while the text is 关闭 and
            // downloads otherwise.
            Down.Click += Down_Click;
            Down.Location = new Point(F.Width - Down.Width - 18, F.Height - Down.Height - 35);
            Use.Text = "使用";
            Use.Click += Use_Click;
            Use.Location = new Point(F.Width - Use.Width - 100, F.Height - Use.Height - 35);

            F.Owner = main.main;
            F.ShowInTaskbar = false;
            F.ShowIcon = false;
            F.MaximizeBox = false;
            F.MinimizeBox = false;
            F.Load += new EventHandler(F_Load);
            F.Controls.Add(p);
            F.Controls.Add(Use);
            F.Controls.Add(Down);
            F.Controls.Add(label);
            F.Show();
        }

        private void Use_Click(object sender, EventArgs e) {
            try {
                ResItem r = (ResItem)F.Tag;
                // Uses the resource for the project's screen string. If the goods item has a
                // non-empty Extra, the user must accept it in AuthorCopyright first.
                MallClassNew.Resources res = (MallClassNew.Resources)r.hash[GetScreenStr()];
                if (main.good.Extra != null && main.good.Extra.Length != 0) {
                    AuthorCopyright dlg = new AuthorCopyright(main.good.Extra);
                    dlg.ShowDialog();
                    if (!dlg.AcceptOrNot()) return;
                }
                // An uncached skin is downloaded and cached before appOUI applies it, showing
                // 使用中.. with Use disabled meanwhile. A cached skin is applied at once.
                if (!TempVar.Cache.Cache_Exits(res.Resmd5)) {
                    Use.Text = "使用中..";
                    Use.Enabled = false;
                    AsyncCacheTask ac = new AsyncCacheTask();
                    ac.eventSuccess += new TaskEventHandler(actDOUI_eventSuccess);
                    ac.eventError += new TaskEventHandler(actDOUI_eventError);
                    ac.load(TempVar.uInfo.SessionId, res.Resmd5, (uint)GID,res.Id+"", true);
                } else {
                    appOUI(res.Resmd5);
                }
            } catch {
                MessageBox.Show("游戏皮肤替换失败！", "提示");
            }
        }
        void actDOUI_eventError(TaskEvent t) {
            MessageBox.Show("游戏皮肤替换失败！", "提示");
        }

        void actDOUI_eventSuccess(TaskEvent t) {
            try {
                // Stores the raw bytes under the resource md5 so that appOUI can read them from
                // the cache folder.
                byte[] s_b = ((TaskEventFetchurlRaw)t).content;
                ResItem r = (ResItem)F.Tag;
                MallClassNew.Resources res = (MallClassNew.Resources)r.hash[GetScreenStr()];
                TempVar.Cache.Add_Image(res.Resmd5, s_b);
                appOUI(res.Resmd5);
            } catch {
                MessageBox.Show("游戏皮肤替换失败！", "提示");
            }
        }


        private void Down_Click(object sender, EventArgs e) {
            b_Click(sender, e);
        }

        private void appOUI(string md5) {
            Use.Text = "使用中..";
            Use.Enabled = false;
            // Loads the skin from the cache folder path plus md5, after passing the new UIClass to
            // CGoods_F.BackupUI. On success it refreshes the scene's message box from the
            // project's Talk settings, marks the scene for redraw and the project unsaved, and
            // closes the preview.
            string str = TempVar.Cache.getSavePath() + md5;
            bool s = false, e = false;
            UIClass x = new UIClass();
            s = e = CGoods_F.BackupUI(x);
            if (x.LoadUI(str)) {
                MessageBox.Show("游戏皮肤替换完成！", "提示");
                Use.Text = "使用";
                Use.Enabled = true;
                TempVar.MainForm.gameScene1.function.message.Update(TempVar.Pdata.System.Talk);
                TempVar.MainForm.gameScene1.function.IsUpdate = true;
                TempVar.MainForm.gameScene1.Refresh();
                ProjectClass.setUnSaveText();
                F.Close();
            } else {
                MessageBox.Show("游戏皮肤替换失败！", "提示");
            }
        }

        void F_Load(object sender, EventArgs e) {
            try {
                // Audio previews get a fixed 295 by 310 window with a large, disabled play button
                // showing a loading text. The window is centred vertically on the scene when it is
                // taller than the owner.
                if (main.type == "bgm" || main.type == "se") {
                    F.Width = 295;
                    F.Height = 310;
                    textB.Location = new Point(20, F.Height - textB.Height - 60);
                    play.Text = "     加载中，请稍后...";
                    play.Enabled = false;
                    play.Top = 20;
                    play.Left = 20;
                    play.Width = textB.Width = 250;
                    play.Height = 200;
                    play.BackgroundImage = Properties.Resources.paly;
                    b.Location = new Point(F.Width - b.Width - 25, F.Height - textB.Height - 35);
                    b.Text = "下载并使用";
                    label.Location = new Point(20, F.Height - label.Height);

                    if (F.Height > main.main.Height) {
                        F.Location = new Point(main.main.Location.X + 690 - F.Width, (MelvoBex.Root.WindowClass.GetSceneSize().Height - F.Height) / 2);
                    } else {
                        F.Location = new Point(main.main.Location.X + 690 - F.Width, main.main.Location.Y + 35);
                    }
                }
                ResItem r = (ResItem)F.Tag;
                LogClass.AddLog(LogClass.操作类型.鼠标按下, "素材预览", "预览内容-" + main.type + "-" + r.key);
                AsyncCacheTask ac = new AsyncCacheTask();
                // The item key also becomes the b_images key in acb_eventSuccess.
                ac.Tag = r.key;
                ac.eventSuccess += acb_eventSuccess;
                MallClassNew.Resources res = null;
                // Picks what to fetch: f_big for background and half, the f resource for audio,
                // and the f_small thumbnail for oui. For oui, a composite key already present in
                // s_images means no download is needed.
                if (main.type == "background" || main.type == "half")
                    res = (MallClassNew.Resources)r.hash["f_big"];
                else if (main.type == "bgm" || main.type == "se")
                    res = (MallClassNew.Resources)r.hash[GetScreenStr()];
                else if (main.type == "oui") {
                    res = (MallClassNew.Resources)r.hash["f_small"];
                    if (res != null) {
                        string key = GetMain(((MallClassNew.Resources)r.hash[GetScreenStr()]).Extra) + "_" + GetName(res.Extra);
                        if (s_images[key] != null) {
                            SetOUIForm(Root.ImageClass.ZoomBitmapEX((Image)s_images[key], 640, 360));
                            return;
                        }
                    } else {
                        // Without f_small, the goods-wide thumbnail from Base_url is fetched
                        // instead.
                        var good = main.good;
                        ac.load(TempVar.uInfo.SessionId, good.Base_url.Split('|')[0], (uint)GID, "s", true);
                        return;
                    }
                }
                // An exception here, such as a missing f_big resource, leaves the placeholder and
                // the download button disabled.
                string md5 = res.Resmd5;
                ac.load(TempVar.uInfo.SessionId, md5, (uint)GID, res.Id + "", true);
            } catch {
            }
        }

        void acb_eventSuccess(TaskEvent t) {
            b.Enabled = true;
            if (main.type == "background" || main.type == "half") {
                var s_b = ((TaskEventFetchurlRaw)t).content;
                var temp_image = Root.ImageClass.BytesToBitmap(s_b);
                // Images taller than 480 are passed to ZoomBitmapEX with the same width and a
                // height of 480, so 800 by 600 is asked for as 800 by 480.
                int mh = 480;
                if (temp_image.Height > mh) {
                    temp_image = Root.ImageClass.ZoomBitmapEX(temp_image, temp_image.Width, mh);
                }
                b_images[(string)t.Task.Tag] = temp_image;
                // Must run before PicInfo is built, because it sets the name in textB.Text and the
                // extension in textB.Tag that PicInfo receives.
                SetImageAndFrom(temp_image);
                ResItem r = (ResItem)F.Tag;
                MallClassNew.Resources res = (MallClassNew.Resources)r.hash[GetScreenStr()];
                pi = new PicInfo(main.type, new string[] { textB.Text, textB.Tag.ToString() }, r.hash, GetScreenStr());
                pi.Width = F.Width - 20;
                pi.Location = new Point(10, p.Location.Y + p.Height + 5);
                // PicInfo's own download button takes over from textB and b, and its click goes to
                // b_Click, which reads the screens it selects.
                pi.DownClick += b_Click;
                F.Controls.Add(pi);
                F.Height = p.Height + pi.Height + 40;
                textB.Visible = b.Visible = false;

            } else if (main.type == "bgm" || main.type == "se") {
                // Sets the extension in textB.Tag that this BGM_Play call and each later replay
                // pass along.
                SetMusicAndFrom();
                Obvario.Audio.BGM_Play(((TaskEventFetchurlRaw)t).content, 80, textB.Tag.ToString());
                // The bytes stay on the play button for play_Click and AudioTimerTick.
                play.Tag = ((TaskEventFetchurlRaw)t).content;
                play.Text = "";
                play.Enabled = true;
            } else if (main.type == "oui") {
                var s_b = ((TaskEventFetchurlRaw)t).content;
                var temp_image = Root.ImageClass.BytesToBitmap(s_b);
                b_images[(string)t.Task.Tag] = temp_image;
                SetOUIForm(temp_image);
            }
        }

        /// <summary>
        /// Plays the previewed music again once it has ended.
        /// </summary>
        public void AudioTimerTick() {
            // Does nothing until the audio bytes have arrived in play.Tag.
            if (play.Tag != null && !Obvario.Audio.BGM_IsPlayIng())
                Obvario.Audio.BGM_Play((byte[])play.Tag, 80, textB.Tag.ToString());
        }

        private void play_Click(object sender, EventArgs e) {
            // Toggles: stops playback if anything is playing, and otherwise plays the stored bytes
            // with the same 80 used in each BGM_Play call here.
            if (Obvario.Audio.BGM_IsPlayIng()) {
                Obvario.Audio.BGM_Stop();
            } else {
                Obvario.Audio.BGM_Play((byte[])play.Tag, 80, textB.Tag.ToString());
            }
        }

        /// <summary>
        /// 下载资源
        /// </summary>
        /// <param name="sender"></param>
        private void b_Click(object sender, EventArgs e) {
            // Shared by b, Down and PicInfo's DownClick. A button showing 关闭 closes the preview;
            // any other text starts the download and shows 下载中.. until it ends.
            Button button = (Button)sender;
            if (button.Text== "关闭") {
                F.Close();
            } else {
                try {
                    ResItem r = (ResItem)F.Tag;
                    if (null == r) return;
                    button.Text = "下载中..";
                    button.Enabled = false;
                    if (main.type == "background" || main.type == "half") {
                        // Pictures download one file per screen chosen in PicInfo.
                        List<string> Screen_list = pi.getDownScr();
                        foreach (string screen in Screen_list) {
                            downRes(r, screen);
                        }
                    } else {
                        string screen = GetScreenStr();
                        // Audio takes the first hash key other than f in Hashtable order. When
                        // there is none it stays on the f resource.
                        if (main.type == "bgm" || main.type == "se") {
                            foreach (string str in r.hash.Keys) {
                                if (str != "f") {
                                    screen = str;
                                    break;
                                }
                            }
                        }
                        downRes(r, screen, false);                        
                    }
                } catch {
                    // Any failure, such as no resource for the screen, marks the button as failed;
                    // for oui, Down is also re-enabled.
                    if(main.type=="oui")    Down.Enabled= true;
                    button.Text = "下载失败";
                }
            }
        }

        private void downRes(ResItem r, string scr, bool ispic = true) {
            MallClassNew.Resources res = (MallClassNew.Resources)r.hash[scr];
            string md5 = res.Resmd5;
            AsyncCacheTask ac = new AsyncCacheTask();
            // The task tag carries the item, target file name, extension and resource id to
            // actD_eventSuccess. Pictures use PicInfo's name plus '_' and the screen, so forest
            // and 540 give forest_540. Others use textB's text or, when it is empty, the name from
            // Extra.
            if (ispic ? pi.txtPicName == null : textB == null)
                ac.Tag = new object[] { r, "", "", res.Id };
            else
                ac.Tag = new object[] { r, (ispic ? pi.txtPicName.Text : textB.Text == "" ? MelvoBex.Root.FileClass.getFileNameEx(res.Extra) : textB.Text) + (ispic ? "_" + scr : ""), textB.Tag, res.Id };
            ac.eventSuccess += actD_eventSuccess;
            ac.eventError += actD_eventError;
            ac.load(TempVar.uInfo.SessionId, md5, (uint)GID, res.Id + "", true);
            LogClass.AddLog(LogClass.操作类型.鼠标按下, "素材下载", "下载内容-" + main.type + "-" + r.key);
        }

        private void actD_eventError(TaskEvent t) {
            // Reports the failure on the button that started the download: Down for oui, PicInfo's
            // button for pictures, and b for audio.
            if (main.type == "oui")
            {
                Down.Enabled = true;
                Down.Text = "下载失败";
            }
            else
            {
                if (main.type == "background" || main.type == "half")
                    pi.btnDown.Text = "下载失败";
                else
                    b.Text = "下载失败";
            }
        }

        private void actD_eventSuccess(TaskEvent t) {
            if (null == t || null == t.Task || null == t.Task.Tag) return;
            object[] o = ((object[])t.Task.Tag);
            if (null == o) return;
            ResItem r = (ResItem)o[0];
            string name = (string)o[1];
            // An empty name takes the file name from the item's resource for the current screen
            // string.
            if (name == "") name = FileClass.getFileNameEx(((MallClassNew.Resources)r.hash[GetScreenStr()]).Extra);
            string end = (string)o[2];
            byte[] s_b = ((TaskEventFetchurlRaw)t).content;
            // Builds the target path from the type. For example, background with name forest_540
            // and extension .jpg gives ProjectPath\Graphics\Background\forest_540.jpg; a null
            // extension falls back to .jpg, .png, .mp3 or .ogg by type.
            string str = TempVar.ProjectPath + "\\";
            if (main.type == "background") {
                str += @"Graphics\Background\" + name + (end != null ? end : ".jpg");
            } else if (main.type == "half") {
                str += @"Graphics\Half\" + name + (end != null ? end : ".png");
            } else if (main.type == "bgm") {
                str += @"Audio\BGM\" + name + (end != null ? end : ".mp3");
            } else if (main.type == "se") {
                str += @"Audio\SE\" + name + (end != null ? end : ".ogg");
            }else if (main.type == "oui") {
                // oui only caches the skin; Use applies it later, and Down turns into a close
                // button.
                ResItem r1 = (ResItem)F.Tag;
                if (null == r1) return;
                MallClassNew.Resources res = (MallClassNew.Resources)r1.hash[GetScreenStr()];
                if (res == null) return;
                TempVar.Cache.Add_Image(res.Resmd5, s_b);
                Down.Text = "关闭";
                Down.Enabled = true;
                Use.Focus();
            }
            
            if (main.type != "oui") {
                // For pictures, b now refers to PicInfo's button, so the status text below lands
                // there.
                if (main.type == "background" || main.type == "half")
                    b = pi.btnDown;

                if (MelvoBex.Root.FileClass.ByteToFile(str, s_b)) {
                    // Recorded for the store's history of downloaded goods.
                    TempVar.MallNew.updateGoodDown(GID);
                    // o[3] is the resource id put into the tag by downRes.
                    TempVar.MallNew.updateResDownCount((int)o[3]);
                    if (null == b) return;
                    // After a write the button shows 关闭, so its next click closes the preview
                    // through b_Click. A 已完成 label goes 60 pixels to its left, inside PicInfo's
                    // group box for pictures. With several screens, each finished file adds its
                    // own label.
                    b.Text = "关闭";
                    System.Windows.Forms.Label l = new Label();
                    l.Text = "已完成";
                    l.Top = b.Top + 5;
                    l.Left = b.Left - 60;
                    if (main.type == "background" || main.type == "half") {
                        pi.groupBox1.Controls.Add(l);
                    } else F.Controls.Add(l);

                } else {
                    b.Text = "写入文件失败";
                }
                b.Enabled = true;
            }
        }

        private void SetOUIForm(Image image)
        {
            try
            {
                // Sizes the window to the image plus 7 pixels of width and 60 of height, and moves
                // windows wider than 350 pixels 180 to the left. The buttons sit just under the
                // image, and the label shows GetMain of the screen resource. Errors leave the
                // window as it is.
                if (null == image) return;
                Use.Enabled = Down.Enabled = true;
                p.Image = image;
                p.Size = p.Image.Size;
                F.Width = p.Size.Width + 7;
                F.Height = p.Size.Height + 60;
                if (F.Width > 350) F.Location = new Point(F.Location.X - 180, F.Location.Y);
                label.Location = new Point(20, F.Height - label.Height - 40);
                Down.Location = new Point(F.Width - Down.Width - 18, p.Height + 3);
                Use.Location = new Point(F.Width - Use.Width - 100, p.Height + 3);
                ResItem r = (ResItem)F.Tag;
                string scr = GetScreenStr();
                MallClassNew.Resources res = (MallClassNew.Resources)r.hash[scr];
                label.Text = GetMain(res.Extra);
                Down.Text = "关闭";
            }
            catch
            {}
        }

        private void SetMusicAndFrom()
        {
            ResItem r = (ResItem)F.Tag;
            string scr = GetScreenStr();
            MallClassNew.Resources res = (MallClassNew.Resources)r.hash[scr];            
            if (main.type == "se" || main.type == "bgm") {
                try {
                    // Takes the name from the second '_' part of the audio resource's Extra,
                    // falling back to the whole Extra.
                    textB.Text = FileClass.getFileNameEx(res.Extra.Split('_')[1]);
                } catch {
                    textB.Text = FileClass.getFileNameEx(res.Extra);
                }
            }
            textB.Tag = "." + FileClass.getEndFile(res.Extra);
            // The extension in textB.Tag lets DFileName add a (2) or (3) suffix when that file
            // already exists in the target folder.
            textB.Text = DFileName(textB.Text, textB.Tag.ToString(),2);
            label.Text = DFileName(textB.Text, textB.Tag.ToString(), 2);
            textB.SelectionStart = 0;
            textB.SelectionLength = 0;
        }

        /// <summary>
        /// 设置图片和设置文本
        /// </summary>
        /// <param name="image"></param>
        private void SetImageAndFrom(Image image)
        {
            try
            {
                // Lays the preview out around image: at least 370 pixels wide, with narrower
                // images centred on white, and 70 pixels below for the controls. The text box
                // fills the row left of b but is at least 50 wide. A window taller than the owner
                // is centred on the scene height.
                if (null == image) return;
                p.Image = image;
                p.Size = p.Image.Size;
                b.Text = "下载并使用";
                F.Width = p.Size.Width + 7;
                if (F.Width < 370)
                {
                    F.Width = 370;
                    p.Width = F.Width - 7;
                    p.BackColor = Color.White;
                    p.SizeMode = PictureBoxSizeMode.CenterImage;
                }
                F.Height = p.Size.Height + 70;
                textB.Location = new Point(20, F.Height - textB.Height - 35);
                textB.Width = F.Width - 60 - b.Width;
                if (textB.Width < 50) textB.Width = 50;
                b.Location = new Point(F.Width - b.Width - 18, p.Height + 3);

                if (F.Height > main.main.Height)
                {
                    F.Location = new Point(main.main.Location.X + 690 - F.Width, (MelvoBex.Root.WindowClass.GetSceneSize().Height - F.Height) / 2);
                }
                else
                {
                    F.Location = new Point(main.main.Location.X + 690 - F.Width, main.main.Location.Y + 35);
                }
                ResItem r = (ResItem)F.Tag;
                string scr = GetScreenStr();
                MallClassNew.Resources res = (MallClassNew.Resources)r.hash[scr];
                // A background name is the Extra text after the screen string and one separator,
                // so 540_forest.jpg with 540 gives forest.jpg. Half then takes the second '_'
                // part, so 540_a_face.png gives face.png. On an exception the whole Extra is used.
                if (main.type == "background")
                {
                    try
                    {
                        textB.Text = FileClass.getFileNameEx(res.Extra.Substring(res.Extra.IndexOf(scr) + scr.Length + 1));
                    }
                    catch
                    {
                        textB.Text = FileClass.getFileNameEx(res.Extra);
                    }
                }
                else if (main.type == "half")
                {
                    try
                    {
                        textB.Text = FileClass.getFileNameEx(res.Extra.Substring(res.Extra.IndexOf(scr) + scr.Length + 1).Split('_')[1]);
                    }
                    catch
                    {
                        textB.Text = FileClass.getFileNameEx(res.Extra);
                    }
                }
                // The extension kept in textB.Tag is reused by downRes and PicInfo.
                textB.Tag = "." + FileClass.getEndFile(res.Extra);
                textB.Text = DFileName(textB.Text, textB.Tag.ToString(), 2);
            }
            catch
            {}
        }

        /// <summary>
        /// 重名检测函数
        /// </summary>
        /// <param name="str"></param>
        /// <param name="end"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        private string DFileName(string str, string end, int index = 2)
        {
            // For example, with forest.jpg and forest(2).jpg present, forest(2) is found taken, so
            // the call repeats with index 3 and returns forest(3). The original str is passed
            // down, so suffixes never stack. Types without a folder here, such as oui, check the
            // project folder itself.
            string file = TempVar.ProjectPath + "\\";
            if (main.type == "background")
            {
                file += @"Graphics\Background\";
            }
            else if (main.type == "half")
            {
                file += @"Graphics\Half\";
            }
            else if (main.type == "bgm")
            {
                file += @"Audio\BGM\";
            }
            else if (main.type == "se")
            {
                file += @"Audio\SE\";
            }
            // Each type checks the same subfolder its download is written to.
            if (System.IO.File.Exists(file + str + end))
            {
                string newstr = str + "(" + index + ")";
                if (System.IO.File.Exists(file + newstr + end))
                {
                    str = DFileName(str, end, index + 1);
                }
                else
                {
                    str = newstr;
                }
            }
            return str;
        }

        /// <summary>
        /// 资源对象
        /// </summary>
        public class ResItem {
            /// <summary>
            /// 素材申明体
            /// </summary>
            public string key;
            /// <summary>
            /// Maps GetKey tags such as f_small, f_big, 540 or f to this item's resources.
            /// </summary>
            public Hashtable hash;

            public ResItem(string k, Hashtable h) {
                this.key = k;
                this.hash = h;
            }

        }



    }
}
