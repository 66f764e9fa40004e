/*
 * Composes a layered picture from downloaded image resources and saves it as PNG files. Inite
 * fills the background combo box, loads background images from the cache or through async tasks,
 * then calls BindResources, which sorts the flat resource list into background and part tables and
 * builds the category buttons. Clicking a category fills the bottom panel with option buttons, and
 * clicking an option puts its image into partImagesDoll at the part's id. DrawBackground paints
 * those layers in id order. selectItems and partImagesDoll are shared by clicks, random
 * generation, painting and saving, and their sizes are fixed by MakeTopButton. Saving downloads
 * any missing full-size layers for each checked resolution, counts the results, and only then
 * writes the files.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DataStructure;
using RENVALOR.AsyncTask;
using RENVALOR.AsyncTaskEvent;
using System.Collections;
using MelvoBex.Root;
using MelvoBex.Mall;
using static MelvoBex.Mall_New.MallClassNew;
using MelvoBex.Mall_New;
using Newtonsoft.Json;

namespace MelvoBex.Mall_New
{
    class BgPaperDoll_F_New
    {
        /// <summary>
        /// Host form; its combo box, panels, picture box, labels, checkboxes and buttons are read
        /// and changed directly throughout.
        /// </summary>
        private BgPaperDoll main;
        /// <summary>
        /// Background downloads started by ImageInite; a task is removed when it succeeds or fails.
        /// </summary>
        private List<AsyncCacheTask> acts = new List<AsyncCacheTask>();
        private List<AsyncCacheTask> actsPre = new List<AsyncCacheTask>();

        /// <summary>
        /// Background variants; each has a key shown in the combo box and a hash from resolution
        /// string to Resources.
        /// </summary>
        private List<CGoods_F_New.ResItem> res;
        private List<Resources> resource;
        private int gid;
        private string savePath;
        /// <summary>
        /// Image cache keyed by resource md5 (the itemEx Tag string). It is filled from
        /// TempVar.Cache and by every download handler, and it is read for thumbnails, layers and
        /// saving.
        /// </summary>
        private Hashtable s_images = new Hashtable();

        /// <summary>
        /// Set on each paint to the picture box size minus the background image size.
        /// </summary>
        int d_w = 0;
        int d_h = 0;

        /// <summary>
        /// Chosen option per part id, with null meaning none. Each entry is an ItemDoll whose hash
        /// maps size keys to itemEx, and downImage and MakePicAtSize read it. Its length comes from
        /// getMaxPic.
        /// </summary>
        private ItemDoll[] selectItems;
        /// <summary>
        /// Background entry for the current combo text. DrawBackground and downImage set it, and
        /// MakePicAtSize needs it already set.
        /// </summary>
        private ItemDoll bgItems;

        /// <summary>
        /// Background images keyed by variant key (the combo box text), filled by ImageInite and
        /// ac_eventSuccess.
        /// </summary>
        private Hashtable b_images;
        private bool isRefrsh = true;
        private int loadCount;
        /// <summary>
        /// Current combo text, used as the lookup key into b_images when painting.
        /// </summary>
        private string strName;

        /// <summary>
        /// Set by the MoveNextIn hit test. They choose the arrow highlight colours and the
        /// direction ChangeNext steps.
        /// </summary>
        bool isMoveNext = false;
        bool isMoveBefor = false;
        /// <summary>
        /// Arrow hit-zone size, assigned 30x56 on every background paint.
        /// </summary>
        int width = 0;
        int height = 0;

        /// <summary>
        /// Layer images indexed by part id and drawn in ascending index order, so higher ids end up
        /// on top. On every paint the background image overwrites its own slot at bgItems.id.
        /// </summary>
        public Image[] partImagesDoll;

        /// <summary>
        /// Arrow zone positions computed in DrawBackground and read by MoveNextIn.
        /// </summary>
        int x_befor = 0;
        int y = 0;
        int x_next = 0;
        /// <summary>
        /// 1 while the mouse is over an arrow zone; picBoxBgClick only acts in that case.
        /// </summary>
        int clickIndex = 0;
        /// <summary>
        /// Index of the shown background in the combo box, kept in step by combInforChange and
        /// stepped with wrap-around by ChangeNext.
        /// </summary>
        int poscount = 0;

        /// <summary>
        /// bgData maps background names (getNameID with isBody) to an ItemDoll with id 0. partData
        /// maps part id strings to ItemDoll. Both are rebuilt by BindResources.
        /// </summary>
        Hashtable bgData = new Hashtable();
        Hashtable partData = new Hashtable();

        /// <summary>
        /// Top category buttons, bottom option buttons, and the resolution checkboxes, whose Tag
        /// holds the size key used in the hash lookups.
        /// </summary>
        List<Button> partsChooseBtn = new List<Button>();
        List<Button> choseBtnlist = new List<Button>();
        List<CheckBox> sizeCheck = new List<CheckBox>();

        /// <summary>
        /// Option button size, the same 160x90 that thumbnails are scaled to.
        /// </summary>
        int btnW = 160;
        int btnH = 90;

        /// <summary>
        /// Id of the last chosen category. A click on the same id returns early, so the bottom
        /// panel is only rebuilt when the category changes.
        /// </summary>
        int beforeItemId = 0;

        /// <summary>
        /// Tag of the last clicked top or bottom button. Both kinds of click overwrite it, and the
        /// mouse-leave handlers compare names against it to keep a highlight.
        /// </summary>
        ItemDoll dollSelect = new ItemDoll();
        ItemDoll dollSelectPart = new ItemDoll();

        /// <summary>
        /// Save-download counters. getResult saves once downSuccess plus downError reaches
        /// downTotal.
        /// </summary>
        int downTotal;
        int downSuccess;
        int downError = 0;

        bool isSave = false;

        /// <summary>
        /// Fit offsets and scale, overwritten by every AutoSize call.
        /// </summary>
        int d_x, d_y;
        float zoom = 1;

        //初始化
        public BgPaperDoll_F_New(BgPaperDoll bp)
        {
            main = bp;
        }

        /// <summary>
        /// Requires at least one background variant, because index 0 of the combo box is selected
        /// right after filling it. ImageInite runs before BindResources, so background loads start
        /// before the part tables and buttons exist.
        /// </summary>
        public void Inite(List<CGoods_F_New.ResItem> g, List<Resources> rs, int id)
        {
            res = g;
            gid = id;
            resource = rs;

            foreach (CGoods_F_New.ResItem item in res) //RES是指现在总共的背景个数
            {
                main.combInfor.Items.Add(item.key);     //把背景的所有名字传到combInfo.items里  
            }
            string show = "此背景总共有【" + res.Count + "】种";
            main.labInfor.Text = show;

            main.combInfor.SelectedIndex = 0;
            strName = main.combInfor.Text;
            main.picName.Text = main.combInfor.Text;

            // savePic walks the checkboxes in this order, so files are written 540 first.
            sizeCheck.Add(main.chb540);  //把labelsize添加到sizecheck
            sizeCheck.Add(main.chb720);
            sizeCheck.Add(main.chbl2);

            ImageInite();
            BindResources();
        }

        /// <summary>
        /// For each variant, picks the resource whose key is the screen height as a string, falling
        /// back to "540". For example, a screen height of 720 uses "720" when present, while 1080
        /// with no "1080" entry uses "540". A cached image is used at once. Otherwise an async load
        /// carries {key, md5} in its Tag for the success handler. Variants with no resource at
        /// either key are skipped.
        /// </summary>
        private void ImageInite()
        {
            b_images = new Hashtable();

            foreach (CGoods_F_New.ResItem item in res)
            {
                AsyncCacheTask ta = new AsyncCacheTask();
                string size = TempVar.Pdata.Screen_hash.Height + "";
                if (!item.hash.ContainsKey(size))
                {
                    size = "540";
                }
                Resources resC = (Resources)item.hash[size];
                if (resC != null && TempVar.Cache.Cache_Exits(resC.Resmd5))
                {
                    Image image = TempVar.Cache.Get_Image(resC.Resmd5);
                    b_images.Add(item.key, image);
                    main.picBoxBg.Refresh();
                }
                else if (resC != null)
                {
                    ta.Tag = new object[] { item.key, resC.Resmd5 };
                    ta.eventSuccess += new TaskEventHandler(ac_eventSuccess);
                    ta.eventError += new TaskEventHandler(ac_eventError);
                    ta.load(TempVar.uInfo.SessionId, resC.Resmd5, (uint)resC.Goods_id, resC.Id + "", true);//使用缓存！！
                    acts.Add(ta);
                }
            }
        }

        /// <summary>
        /// The image for this key stays absent from b_images, so DrawBackground paints the
        /// load-failure image for it.
        /// </summary>
        private void ac_eventError(TaskEvent t)
        {
            acts.Remove((AsyncCacheTask)t.Task);
        }

        /// <summary>
        /// The Tag holds {variant key, md5}. The bytes are cached under the md5 so that the next
        /// ImageInite finds them in the cache. The image itself is stored under the variant key.
        /// </summary>
        private void ac_eventSuccess(TaskEvent t)
        {
            object[] o = (object[])t.Task.Tag;
            Image img = ImageClass.BytesToBitmap(((TaskEventFetchurlRaw)t).content);
            TempVar.Cache.Add_Image(o[1].ToString(), ((TaskEventFetchurlRaw)t).content);
            b_images.Add(o[0], img);                    //背景图片存入到b_images
            AsyncCacheTask iTask = (AsyncCacheTask)t.Task;

            acts.Remove(iTask);
            loadCount++;

            main.picBoxBg.Refresh();

            RefreshMain();
        }

        /// <summary>
        /// Each Resources.Extra is split at the backslash into "id_name" and a file name. For
        /// example, "3_Hat\720_Red_1.png" gives id "3", name "Hat" and file "720_Red_1.png". Id "0"
        /// marks a background and every other id marks a part. getDollData merges every file that
        /// shares a key into one ItemDoll, so extra resolutions and options are added as nested
        /// entries.
        /// </summary>
        private void BindResources()
        {
            //获取保存路径
            savePath = TempVar.Pdata.Project_path + "\\Graphics\\background\\";

            //清除缓存图片
            s_images.Clear();

            //清除按钮
            for (int i = 0; i < partsChooseBtn.Count; i++)
            {
                // Old category buttons are disposed before the tables are rebuilt, so a second
                // call does not stack duplicates in the top panel.
                partsChooseBtn[i].Dispose();
            }
            partsChooseBtn.Clear();

            //清除存储数据
            bgData.Clear();
            partData.Clear();

            foreach (Resources item in resource)
            {
                string[] strs = item.Extra.Split(new char[] { '\\' });        //用【 \ 】把小文件名分开
                // Entries without a backslash in Extra cannot yield a file part and are ignored.
                if (strs == null || strs.Length < 2) continue;
                string[] divPart1 = strs[0].Split(new char[] { '_' });       //小文件名的前面的部分按【 _ 】分开
                string id = divPart1[0];                                     //获得部件id
                string name = divPart1[1];                                   //获得部件名字
                string size = strs[1];                                       //获得分辨率

                //背景
                if (id == "0")
                {
                    // The background table is keyed by the last underscore segment of the file
                    // name, such as "Forest" from "540_Forest.png". That same string is what
                    // downImage and MakePicAtSize later look up with the combo text.
                    string name2 = getNameID(size, true);
                    ItemDoll data = getDollData(item, (ItemDoll)bgData[name2], id, name, size, true); //有背景名字了
                    if (bgData[name2] == null)
                    {
                        bgData.Add(name2, data);
                    }
                    else bgData[name2] = data;
                }//其他部件
                else
                {
                    ItemDoll data = getDollData(item, (ItemDoll)partData[id], id, name, size, false);
                    if (partData[id] == null) partData.Add(id, data);
                    else partData[id] = data;
                }

                //加载背景和部件缓存
                if (TempVar.Cache.Cache_Exits(item.Resmd5) && !s_images.ContainsKey(item.Resmd5))
                {
                    s_images.Add(item.Resmd5, TempVar.Cache.Get_Image(item.Resmd5));
                }
            }

            MakeTopButton();
        }

        //创建选择组件部位按钮
        private void MakeTopButton()
        {
            // Both arrays get max part id + 1 slots so that they can be indexed directly by id.
            // The background, with id 0, shares slot 0.
            int count = getMaxPic();  //获得重叠的最大值面板个数（spot）
            partImagesDoll = new Image[count];  //创建Image类，存储人物图片
            selectItems = new ItemDoll[count];

            List<int> temp = new List<int>();
            int aaa = 0;
            foreach (object key in partData.Keys)
            {
                string str = (string)key;
                // Keys are parsed to int so that sorting is numeric, so "10" sorts after "9".
                temp.Add(Convert.ToInt32(str));
            }
            if (temp == null) return;

            //对列表的部位排序
            if (temp.Count > 2)
            {
                for (int i = 0; i < temp.Count; i++)
                {
                    for (int j = i + 1; j < temp.Count; j++)
                    {
                        if (temp[i] > temp[j])
                        {
                            aaa = temp[i];
                            temp[i] = temp[j];
                            temp[j] = aaa;
                        }
                    }
                }
            }
            //创建按钮
            for (int i = 0; i < temp.Count; i++)
            {
                string key = temp[i].ToString();
                ItemDoll data = (ItemDoll)partData[key];

                Button btn = new Button();
                // The Tag is the same ItemDoll stored in partData, so a click handler can read the
                // part's id and its full option table.
                btn.Tag = data;
                btn.Text = data.name;
                btn.Cursor = Cursors.Hand;
                btn.BackColor = Color.White;
                btn.FlatStyle = FlatStyle.Flat;
                btn.FlatAppearance.BorderSize = 0;
                btn.Click += new EventHandler(btnPartsChoose_Click);
                btn.MouseMove += new MouseEventHandler(btnPartsMouseMove_Click);
                btn.MouseLeave += new EventHandler(btnPartsMouseLeave_Click);
                main.panelTop.Controls.Add(btn);
                partsChooseBtn.Add(btn);
            }


            RefreshTop();
        }

        //刷新组件部位按钮
        private void RefreshTop()
        {
            // Flow layout for the category buttons. Each width is the text length times the width
            // of one CJK character plus 16 of padding. Buttons wrap to a new row when they would
            // pass the panel's right edge.
            if (partsChooseBtn == null || partsChooseBtn.Count == 0) return;

            int x = 8;
            int y = 0;
            int spot = 6;
            int step = 5;

            //获取文字大小
            SizeF size = main.panelTop.CreateGraphics().MeasureString("橙", new Font("宋体", 9f));

            //调整文字宽度

            for (int i = 0; i < partsChooseBtn.Count; i++)
            {
                partsChooseBtn[i].Width = (partsChooseBtn[i].Text).Length * (int)size.Width + 16;
            }

            partsChooseBtn[0].Location = new Point(x, y);

            for (int i = 1; i < partsChooseBtn.Count; i++)
            {
                x += partsChooseBtn[i - 1].Width + spot;
                //如果宽度大于最大值
                if ((x + partsChooseBtn[i].Width) > main.panelTop.Width)
                {
                    // On wrap, the next row starts one button height plus 5 lower. For example,
                    // with 23-high buttons in a 30-high panel, the second row sits at y 28 and
                    // overflows by 28+23-30 = 21. Adding the step makes 26, so the top panel grows
                    // by 26 and the bottom panel shrinks by 26 and moves down by 26.
                    y = (y + partsChooseBtn[i - 1].Height + step);
                    x = 8;
                    //加载新控件
                    partsChooseBtn[i].Location = new Point(x, y);
                    //超出范围的部分 (y + step)
                    int z = (y + partsChooseBtn[i].Height) - main.panelTop.Height;
                    if (z > 0)
                    {
                        z += step;
                        //设置增加部分的高度
                        main.panelTop.Height += z;

                        main.panelBottom.Height -= z;
                        main.panelBottom.Location = new Point(main.panelBottom.Location.X,
                            main.panelBottom.Location.Y + z);
                    }
                }
                else
                {
                    partsChooseBtn[i].Location = new Point(x, y);
                }
            }

            main.panelTop.Refresh();

            // Selects the first category so the bottom panel is populated right after the buttons
            // are built.
            btnPartsChoose_Click(partsChooseBtn[0], null);
        }

        //创建预览按钮
        private void makePreButton(ItemDoll item)
        {
            // Builds one option button per entry in the part's option table, plus a final "none"
            // button. Each option button's Tag is a new ItemDoll with the part id, the option name
            // and that option's size table, which is the shape btnParts_Click stores into
            // selectItems.
            if (!TempVar.MallNew.checkWeb())
            {
                return;
            }
            // An exception in the loop, such as an option with no "f_small" entry, leaves the
            // buttons made so far. The "none" button is still appended afterwards.
            try
            {
                choseBtnlist.Clear();//储存底部按钮
                main.panelBottom.Controls.Clear();

                foreach (string key in item.hash.Keys)
                {
                    Button btn = new Button();
                    Hashtable hash = (Hashtable)item.hash[key];
                    if (hash == null) continue;
                    //Hashtable是key-value对，HashTable类可以直接使用“{}” 来访问“ key”。 这一点与 Array 很像，
                    ItemDoll data = new ItemDoll();
                    data.id = item.id;
                    data.name = key;
                    data.hash = hash;
                    btn.Tag = data;

                    btn.Width = btnW;
                    btn.Height = btnH;
                    btn.FlatStyle = FlatStyle.Flat;
                    btn.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Blue;
                    btn.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
                    btn.Cursor = Cursors.Hand;
                    // A border of 2 in BurlyWood marks the option currently held in selectItems
                    // for this part, so reopening a category shows what was picked.
                    btn.FlatAppearance.BorderSize = (selectItems[item.id] != null && selectItems[item.id].name == key) ? 2 : 1;
                    btn.FlatAppearance.BorderColor = (selectItems[item.id] != null && selectItems[item.id].name == key) ? Color.BurlyWood : Color.LightGray;

                    btn.Click += new EventHandler(btnParts_Click);
                    btn.MouseMove += new MouseEventHandler(btnPartsMove_Click);
                    btn.MouseLeave += new EventHandler(btnPartsLeave_Click);
                    choseBtnlist.Add(btn);
                    main.panelBottom.Controls.Add(btn);

                    // The thumbnail comes from the option's "f_small" entry, looked up by its md5
                    // Tag. On a miss, a placeholder is shown and a download is started that
                    // carries {itemEx, part, option name, button} in its Tag, so the handler can
                    // set the right button's image.
                    Image image = (Image)s_images[((itemEx)hash["f_small"]).Tag.ToString()];
                    if (image == null)    //创建部位的右边选择按钮
                    {
                        btn.BackgroundImage = Properties.Resources.part_loading1;

                        AsyncCacheTask ta = new AsyncCacheTask();
                        itemEx dollItem = (itemEx)hash["f_small"];
                        ta.Tag = new object[] { dollItem, item, key, btn };
                        ta.eventSuccess += new TaskEventHandler(actF_eventSuccess);
                        ta.eventError += new TaskEventHandler(actF_eventError);
                        ta.load(TempVar.uInfo.SessionId, dollItem.Tag + "", (uint)gid, dollItem.Name, true);
                        actsPre.Add(ta);
                    }
                    else
                    {
                        Bitmap bmp = new Bitmap(image, new Size(160, 90));
                        btn.BackgroundImage = bmp;
                    }
                }
            }
            catch
            {
            }

            // The "none" choice has hash set to null, which btnParts_Click treats as clearing the
            // part's layer. It is outlined when no option is selected for the part.
            Button backBtn = new Button();
            backBtn.BackgroundImage = Properties.Resources.part_null1;
            ItemDoll backP = new ItemDoll();
            backP.id = item.id;
            backP.name = "";
            backP.hash = null;
            backBtn.Tag = backP;

            backBtn.Width = btnW;
            backBtn.Height = btnH;
            backBtn.FlatStyle = FlatStyle.Flat;
            backBtn.Cursor = Cursors.Hand;
            backBtn.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Blue;
            backBtn.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            backBtn.FlatAppearance.BorderSize = (selectItems[item.id] == null ? 2 : 1);
            backBtn.FlatAppearance.BorderColor = (selectItems[item.id] == null ? Color.BurlyWood : Color.LightGray);

            backBtn.Click += new EventHandler(btnParts_Click);
            backBtn.MouseMove += new MouseEventHandler(btnPartsMove_Click);
            backBtn.MouseLeave += new EventHandler(btnPartsLeave_Click);
            choseBtnlist.Add(backBtn);
            main.panelBottom.Controls.Add(backBtn);

            RefreshBottom();
        }

        /// <summary>
        /// Stacks the buttons vertically at x 8 with a gap of 5. With 90-high buttons the rows land
        /// at y 0, 95, 190 and so on. makePreButton always appends the "none" button before calling
        /// this, so index 0 exists.
        /// </summary>
        private void RefreshBottom()
        {
            choseBtnlist[0].Location = new Point(8, 0);

            int h = 0;
            for (int i = 1; i < choseBtnlist.Count; i++)
            {
                h += choseBtnlist[i - 1].Height + 5;
                choseBtnlist[i].Location = new Point(8, h);
            }
            main.panelBottom.Refresh();
        }

        //详情图片下载
        private void actF_eventSuccess(TaskEvent t)
        {
            // Tag layout is {itemEx, part ItemDoll, option name, button}. The image is kept under
            // the md5 both in memory and in the cache, and then scaled to the 160x90 button size.
            object[] objs = (object[])t.Task.Tag;
            if (objs == null || objs.Length < 3) return;

            itemEx dollItem = (itemEx)objs[0];
            ItemDoll doll = (ItemDoll)objs[1];
            string key = objs[2].ToString();
            Button button = (Button)objs[3];

            s_images[dollItem.Tag] = ImageClass.BytesToBitmap(((TaskEventFetchurlRaw)t).content);
            TempVar.Cache.Add_Image(dollItem.Tag.ToString(), ((TaskEventFetchurlRaw)t).content);

            Bitmap bmp = new Bitmap((Image)s_images[dollItem.Tag], new Size(160, 90));
            button.BackgroundImage = bmp;
            button.Refresh();
        }

        /// <summary>
        /// On failure the button keeps the loading placeholder.
        /// </summary>
        private void actF_eventError(TaskEvent t)
        {
        }

        //点击组件时
        private void btnPartsChoose_Click(object sender, EventArgs e)
        {
            ItemDoll data = (ItemDoll)((Button)sender).Tag;
            // dollSelect is updated even when the click repeats the current category, which the
            // mouse-leave highlight relies on.
            dollSelect = (ItemDoll)((Button)sender).Tag;

            if (beforeItemId == data.id) return;
            beforeItemId = data.id;

            foreach (Button btn in partsChooseBtn)
            {
                btn.BackColor = Color.White;
                btn.ForeColor = Color.Black;
            }

            ((Button)sender).BackColor = Color.FromArgb(68, 81, 97);
            ((Button)sender).ForeColor = Color.White;
            makePreButton(data);
        }

        //鼠标移动部件按钮
        private void btnPartsMouseMove_Click(object sender, EventArgs e)
        {
            ((Button)sender).BackColor = Color.FromArgb(68, 81, 97);
            ((Button)sender).ForeColor = Color.White;
        }

        //鼠标移开部件按钮
        private void btnPartsMouseLeave_Click(object sender, EventArgs e)
        {
            ItemDoll data = (ItemDoll)((Button)sender).Tag;

            // The hover highlight stays only while this button's name equals dollSelect's. An
            // option click also writes dollSelect, so the category button can revert on the next
            // mouse leave.
            if (data.name != dollSelect.name)
            {
                ((Button)sender).BackColor = Color.White;
                ((Button)sender).ForeColor = Color.Black;
            }
        }

        //点击选择按钮
        private void btnParts_Click(object sender, EventArgs e)
        {
            if (!TempVar.MallNew.checkWeb())
            {
                return;
            }
            try
            {
                ItemDoll partData = (ItemDoll)((Button)sender).Tag; //ItemDoll是用来传递img的名字和hash值的结构体
                dollSelect = (ItemDoll)((Button)sender).Tag;

                // Recolours every option border so that only buttons whose name matches the
                // clicked one stay BurlyWood.
                for (int i = 0; i < choseBtnlist.Count; i++)
                {
                    choseBtnlist[i].FlatAppearance.BorderColor = ((ItemDoll)choseBtnlist[i].Tag).name == partData.name ? Color.BurlyWood : Color.LightGray;
                }

                // The size key is the screen height, but a portrait screen (height greater than
                // width) forces "540". For example, 1280x720 gives "720" while 720x1280 gives
                // "540". An option lacking the chosen key also falls back to "540".
                string size = TempVar.Pdata.Screen_hash.Height + "";
                if (TempVar.Pdata.Screen_hash.Height > TempVar.Pdata.Screen_hash.Width) size = "540";//styleOfVerticalScreen
                //保存的图像文件的大小赋给size

                if (partData.hash == null) //判断选择的部位是不是none
                {
                    // "None" empties both the layer slot and the selection, so painting and saving
                    // skip this part.
                    partImagesDoll[partData.id] = null;        //选择none的话，这个部位的索引对应前置图像（partImagesDoll）置为空
                    selectItems[partData.id] = null;
                    main.picBoxBg.Refresh();
                }
                else
                {
                    //部位选择了不是00
                    if (!partData.hash.ContainsKey(size)) size = "540";
                    itemEx dollItem = (itemEx)partData.hash[size];
                    Image image = (Image)s_images[dollItem.Tag.ToString()];
                    //s_image中有没有这个【部位名_分辨率.png】的名字的image变量，没有的话读取下载到缓存中，有的话直接获取
                    if (image == null)    //创建部位的右边选择按钮
                    {
                        // The Tag {md5, part id} lets actBig_eventSuccess fill the right slot once
                        // the full-size image arrives.
                        AsyncCacheTask ta = new AsyncCacheTask();
                        ta.Tag = new object[] { dollItem.Tag.ToString(), partData.id };
                        ta.eventSuccess += new TaskEventHandler(actBig_eventSuccess);
                        ta.eventError += new TaskEventHandler(actBig_eventError);
                        ta.load(TempVar.uInfo.SessionId, dollItem.Tag + "", (uint)gid, dollItem.Name, true);//使用缓存！！加载图片
                    }
                    else
                    {
                        partImagesDoll[partData.id] = image;
                        main.picBoxBg.Refresh();
                    }
                    // The selection is recorded before the image has loaded, so a save can include
                    // this part even while its layer is still blank on screen.
                    selectItems[partData.id] = partData;
                }
            }
            catch { }
        }

        //鼠标移动按钮
        private void btnPartsMove_Click(object sender, EventArgs e)
        {
            // Hover outlines every option button with the same name as the hovered one.
            ItemDoll doll = (ItemDoll)((Button)sender).Tag;

            for (int i = 0; i < choseBtnlist.Count; i++)
            {
                if (((ItemDoll)choseBtnlist[i].Tag).name == doll.name)
                    choseBtnlist[i].FlatAppearance.BorderColor = Color.BurlyWood;
            }

        }

        //鼠标移开按钮
        private void btnPartsLeave_Click(object sender, EventArgs e)
        {
            ItemDoll doll = (ItemDoll)((Button)sender).Tag;

            for (int i = 0; i < choseBtnlist.Count; i++)
            {
                // Leaving resets the outline unless the button is the currently selected option,
                // judged by name against dollSelect.
                if (((ItemDoll)choseBtnlist[i].Tag).name == doll.name
                    && ((ItemDoll)choseBtnlist[i].Tag).name != dollSelect.name)
                    choseBtnlist[i].FlatAppearance.BorderColor = Color.LightGray;
            }
        }

        //大图加载成功
        private void actBig_eventSuccess(TaskEvent t)
        {
            // Tag layout is {md5, part id}. The result goes into that part's slot even if the user
            // has picked another option since the load began.
            object[] objs = (object[])t.Task.Tag;
            if (objs == null || objs.Length < 1) return;

            string name = objs[0].ToString();
            int id = Convert.ToInt32(objs[1].ToString());

            s_images[name] = ImageClass.BytesToBitmap(((TaskEventFetchurlRaw)t).content);
            TempVar.Cache.Add_Image(name, ((TaskEventFetchurlRaw)t).content);

            partImagesDoll[id] = (Image)s_images[name];
            main.picBoxBg.Refresh();
        }

        //大图加载失败
        private void actBig_eventError(TaskEvent t)
        {
        }

        // drawback 画背景 进行刷新 选择背景，在背景上增加新的部位
        public void DrawBackground(Graphics g, Rectangle rect)
        {
            // Each layer is scaled to the picture box by AutoSize and drawn in id order, followed
            // by the watermark in the lower left. With no backgrounds loaded, only a placeholder
            // image is drawn near the centre.
            int product = 1;
            isRefrsh = true;
            Image image;
            Rectangle rectangle = new Rectangle(rect.X + product, rect.Y + product, rect.Width, rect.Height);

            Image temp = Properties.Resources.shuiyin_background;

            // White arrows and lighter fills show the hovered arrow; gray and dark fills show the
            // rest.
            SolidBrush sb1 = isMoveNext ? new SolidBrush(Color.White) : new SolidBrush(Color.Gray);
            SolidBrush sb2 = isMoveBefor ? new SolidBrush(Color.White) : new SolidBrush(Color.Gray);
            Color c1 = isMoveNext ? Color.FromArgb(120, 119, 136, 153) : Color.FromArgb(120, 38, 44, 52);
            Color c2 = isMoveBefor ? Color.FromArgb(120, 119, 136, 153) : Color.FromArgb(120, 38, 44, 52);

            //关于NPC的所有的背景判空
            if (res == null || res.Count <= 0 || b_images == null || b_images.Count <= 0)
            {
                image = Properties.Resources.qg_word;
                g.DrawImage(image, rectangle.X + main.picBoxBg.Width / 2, rectangle.Y + main.picBoxBg.Height / 2, image.Width, image.Height);
            }
            else
            {
                image = b_images[strName] != null ?
                    (Image)b_images[strName] : Properties.Resources.加载失败;//没找到对应的图片就加载默认图片
                // Marks the paint as incomplete while the selected background has not arrived yet.
                if (b_images[strName] == null) isRefrsh = false;

                d_w = main.picBoxBg.Width - image.Width;
                d_h = main.picBoxBg.Height - image.Height;

                // The background entry is looked up by the combo text. Its id decides which slot
                // of partImagesDoll the background image overwrites.
                bgItems = (ItemDoll)bgData[main.combInfor.Text];

                partImagesDoll[bgItems.id] = image;

                //背景切换判断
                width = 30;
                height = 56;
                x_befor = 0;
                x_next = main.picBoxBg.Width - width;
                y = main.picBoxBg.Height / 2 - height / 2;

                for (int i = 0; i < partImagesDoll.Length; i++)
                {
                    if (partImagesDoll[i] == null) continue;
                    using (Bitmap layer = AutoSize(partImagesDoll[i]))
                        g.DrawImage(layer, 0, 0, main.picBoxBg.Width, main.picBoxBg.Height);
                }

                using (Bitmap mark = AutoSize(temp))
                    g.DrawImage(mark, rectangle.X, rectangle.Y + main.picBoxBg.Height - temp.Height, temp.Width, temp.Height);

                // The arrows are drawn only when more than one background image is loaded,
                // matching the check in ChangeNext.
                if (b_images.Count > 1)
                {
                    g.DrawString(">", new Font("宋体", 23f, FontStyle.Bold), sb1, new PointF(main.picBoxBg.Width - 28, main.picBoxBg.Height / 2 - 16));
                    g.FillRectangle(new SolidBrush(c1), new Rectangle(x_next, y, width, height));

                    g.DrawString("<", new Font("宋体", 23f, FontStyle.Bold), sb2, new PointF(x_befor, main.picBoxBg.Height / 2 - 16));
                    g.FillRectangle(new SolidBrush(c2), new Rectangle(x_befor, y, width, height));
                }

            }
        }

        //图片背景鼠标移动
        public void picBoxBgMouseMove(MouseEventArgs e)
        {
            // Repaints on every mouse move so the arrow highlight follows the hit test.
            if (MoveNextIn(e))
            {
                clickIndex = 1;
            }
            else clickIndex = 0;

            main.picBoxBg.Refresh();
        }

        //图片背景鼠标移开
        public void picBoxBgMouseLeave(EventArgs e)
        {
            clickIndex = 0;
            main.picBoxBg.Refresh();
        }

        //图片背景鼠标点击
        public void picBoxBgClick()
        {
            // A click on either arrow zone goes to ChangeNext, which uses isMoveNext and
            // isMoveBefor to pick the direction.
            if (clickIndex == 1) ChangeNext();
        }

        //combo框改变
        public void combInforChange()
        {
            // Keeps strName and poscount in step with the combo box, so painting shows the chosen
            // background and arrow steps start from it.
            strName = main.combInfor.Text;
            main.picName.Text = main.combInfor.Text;
            poscount = main.combInfor.SelectedIndex;
            main.picBoxBg.Refresh();
        }

        //鼠标移入随机选择按钮
        public void btnRandMouseMove()
        {
            // Swaps the random button's picture while hovered.
            main.btnRand.BackgroundImage = Properties.Resources.bgDollRandom_2;
        }

        //鼠标移开随机选择按钮
        public void btnRandMouseLeave()
        {
            main.btnRand.BackgroundImage = Properties.Resources.bgDollRandom_1;
        }

        //鼠标移入保存按钮
        public void btnDownMouseMove()
        {
            main.btnDown.BackgroundImage = Properties.Resources.bgDollDown_2;
        }

        //鼠标移开保存按钮
        public void btnDownMouseLeave()
        {
            main.btnDown.BackgroundImage = Properties.Resources.bgDollDown_1;
        }

        //刷新编辑界面
        private void RefreshMain()
        {
            if (!isRefrsh)
            {
            }
        }

        /// <summary>
        /// Locks the editing controls while a save is running. Every success and failure path shown
        /// calls this again with true.
        /// </summary>
        private void setEnabled(bool isEnable = true)
        {
            main.groupBox1.Enabled = isEnable;
            main.groupBox2.Enabled = isEnable;

            main.picBoxBg.Enabled = isEnable;
            main.combInfor.Enabled = isEnable;
        }

        //点击随机生成按钮
        public void randGeneration()
        {
            // Picks a random option for every part category and records it in selectItems the same
            // way btnParts_Click does. The size key is the screen height, falling back to "540"
            // only when the chosen option lacks that key. Cached images are used at once, and
            // missing ones are loaded with Tag {md5, part id}.
            if (!TempVar.MallNew.checkWeb())
            {
                return;
            }

            List<string> btnKey = new List<string>();
            int randomIndex = 0;
            try
            {
                //首先获取按钮，分出部位
                foreach (Button button in partsChooseBtn)
                {
                    Hashtable hash = new Hashtable();//所有组件哈希
                    Random r = new Random();
                    ItemDoll doll = (ItemDoll)button.Tag;
                    if (doll == null) continue;

                    //对部位按钮遍历
                    //获取每个部位里面组件的key值。比如jacket的列表
                    btnKey.Clear();
                    foreach (string key in doll.hash.Keys)
                    {
                        btnKey.Add(key);
                    }

                    //随机数
                    if (btnKey.Count != 0)
                        randomIndex = r.Next(btnKey.Count);//列表的部件个数随机
                    //随机选中
                    hash = (Hashtable)doll.hash[btnKey[randomIndex]];
                    string size = TempVar.Pdata.Screen_hash.Height + "";
                    if (!hash.ContainsKey(size)) size = "540";//styleOfVerticalScreen

                    if (doll.hash == null) //判断是不是none
                    {
                        partImagesDoll[doll.id] = null;
                        selectItems[doll.id] = null;
                        main.picBoxBg.Refresh();
                    }
                    else
                    {
                        itemEx dollItem = (itemEx)hash[size];
                        Image image = (Image)s_images[dollItem.Tag.ToString()];
                        if (image == null)
                        {
                            AsyncCacheTask ta = new AsyncCacheTask();
                            ta.Tag = new object[] { dollItem.Tag.ToString(), doll.id };
                            ta.eventSuccess += new TaskEventHandler(actR_eventSuccess);
                            ta.eventError += new TaskEventHandler(actR_eventError);
                            ta.load(TempVar.uInfo.SessionId, dollItem.Tag + "", (uint)gid, dollItem.Name, true);
                        }
                        else
                        {
                            partImagesDoll[doll.id] = image;
                        }

                        // A fresh ItemDoll with the chosen option name and size table, so savePic
                        // and the border logic see the same shape as a manual pick.
                        ItemDoll doll2 = new ItemDoll();
                        doll2.id = doll.id;
                        doll2.name = btnKey[randomIndex];
                        doll2.hash = hash;
                        selectItems[doll.id] = doll2;
                    }
                }
                // One repaint for all layers already cached. Late downloads repaint on their own
                // in actR_eventSuccess.
                main.picBoxBg.Refresh();
            }
            catch { }
        }

        //随机生成部位加载更新
        private void actR_eventSuccess(TaskEvent t)
        {
            // Same as actBig_eventSuccess: Tag {md5, part id} picks the slot to fill.
            object[] objs = (object[])t.Task.Tag;
            if (objs == null || objs.Length < 1) return;
            string name = objs[0].ToString();
            int id = Convert.ToInt32(objs[1].ToString());
            s_images[name] = ImageClass.BytesToBitmap(((TaskEventFetchurlRaw)t).content);
            TempVar.Cache.Add_Image(name, ((TaskEventFetchurlRaw)t).content);
            partImagesDoll[id] = (Image)s_images[name];
            main.picBoxBg.Refresh();
        }

        private void actR_eventError(TaskEvent t)
        {
        }

        //点击下载按钮
        public void downImage()
        {
            // At least one resolution must be checked before anything is started.
            if (!main.chb540.Checked && !main.chb720.Checked && !main.chbl2.Checked)
            {
                MessageBox.Show("没有勾选分辨率，请勾选！ T_T", "提示");
                return;
            }

            if (!TempVar.MallNew.checkWeb())
            {
                return;
            }

            // For every checked size, collects the itemEx of each selected part that has that
            // size, plus the background's entry. Entries already in s_images are subtracted from
            // downTotal and the rest are downloaded. For example, 2 sizes with 3 parts each give 8
            // entries. If 5 are in memory, downTotal is 3 and savePic runs after the third
            // callback. If none are missing, it runs right away.
            isSave = true;
            setEnabled(false);
            try
            {
                List<itemEx> li = new List<itemEx>();

                downTotal = downError = downSuccess = 0;

                foreach (CheckBox item in sizeCheck)
                {
                    string str = item.Tag.ToString();//540，720，1024

                    if (!item.Checked) continue;
                    for (int i = 0; i < selectItems.Length; i++)
                    {
                        if (selectItems[i] == null || selectItems[i].hash == null || selectItems[i].hash[str] == null)
                            continue;
                        li.Add((itemEx)selectItems[i].hash[str]);
                    }

                    // Only the background whose key equals the current combo text is added. Its
                    // inner table is found under that same name.
                    foreach (string key in bgData.Keys)
                    {
                        if (key == main.combInfor.Text)
                        {
                            bgItems = (ItemDoll)bgData[key];
                            Hashtable t = (Hashtable)bgItems.hash[main.combInfor.Text]; //背景下面的图片的hash值，用来定位sha1，和一个叫w540的东西
                            li.Add((itemEx)t[str]);                                      //背景的sha1
                        }
                    }
                }

                downTotal = li.Count;

                for (int i = 0; i < li.Count; i++)
                {
                    AsyncCacheTask ta = new AsyncCacheTask();
                    itemEx item = li[i];

                    if (s_images[item.Tag.ToString()] != null)
                    {
                        downTotal--;
                    }
                    else
                    {
                        ta.Tag = item.Tag.ToString();
                        ta.eventSuccess += new TaskEventHandler(act_down_eventSuccess);
                        ta.eventError += new TaskEventHandler(act_down_eventError);
                        ta.load(TempVar.uInfo.SessionId, item.Tag.ToString(), (uint)gid, item.Name, true); //使用缓存！！把这个部位下载下来  比如Bg_01_w540.png
                    }
                }
                if (downTotal == 0)
                {
                    savePic();
                }
            }
            catch
            {
                MessageBox.Show("网络异常，生成背景失败！ T_T", "提示");
                setEnabled(true);
                isSave = false;
            }
        }

        /// <summary>
        /// The Tag is the md5 string, and the image is stored under it for MakePicAtSize.
        /// </summary>
        private void act_down_eventSuccess(TaskEvent t)
        {
            s_images[(string)t.Task.Tag] = ImageClass.BytesToBitmap(((TaskEventFetchurlRaw)t).content);
            TempVar.Cache.Add_Image((string)t.Task.Tag, ((TaskEventFetchurlRaw)t).content);
            downSuccess++;
            getResult();
        }

        private void act_down_eventError(TaskEvent t)
        {
            downError++;
            getResult();
        }

        /// <summary>
        /// Runs after each completion. Once every download has reported, a single error shows a
        /// failure message and nothing is written; otherwise the files are saved.
        /// </summary>
        private void getResult()
        {
            if (downSuccess + downError >= downTotal)
            {
                if (downError > 0)
                {
                    MessageBox.Show("网络异常，生成背景失败！T_T", "提示");
                    setEnabled(true);
                    isSave = false;
                }
                else
                {
                    savePic();
                }
            }
        }

        //保存图片
        private void savePic()
        {
            //获取保存路径 projectpath+Graphices+Background
            FileClass.BulidDir(savePath);

            int num = 0;
            bool isSelect = false;
            string path = "";
            int xc = 0;
            foreach (CheckBox item in sizeCheck)  //遍历chekbox，看是不是勾选了
            {
                if (!item.Checked) continue;
                else xc++;
                isSelect = true;

                num++;
                string str = item.Tag.ToString();
                path = FileClass.getNewNamePath(savePath + main.picName.Text + "_" + str + ".png");
                Bitmap bmp = MakePicAtSize(str);
                // A missing background image at this size makes MakePicAtSize return null, and
                // saving stops here.
                if (bmp == null) return;
                ImageClass.SaveImagePng(bmp, path);
            }

            if (!isSelect)
            {
                string str = "540";//styleOfVerticalScreen
                path = FileClass.getNewNamePath(savePath + main.picName.Text + "_" + str + ".png");
                Bitmap bmp = MakePicAtSize(str);
                if (bmp == null) return;
                ImageClass.SaveImagePng(bmp, path);  //主要是这个函数 生成png文件
            }

            // More than one file gets a summary message naming the picture. A single file is named
            // by its file name.
            if (xc > 1)
            {
                MessageBox.Show("生成背景【" + main.picName.Text + "】相关尺寸图片成功！>_<", "提示");
            }
            else
            {
                MessageBox.Show("生成背景【" + FileClass.getFileNameEx(path) + "】成功！>_<", "提示");
            }
            ItemDoll item2 = (ItemDoll)bgData[main.combInfor.Text];

            //获取背景的版本
            Hashtable t2 = (Hashtable)item2.hash[main.combInfor.Text]; //背景下面的图片的hash值，用来定位sha1，和一个叫w540的东西

            if (t2 == null) return;
            string size = TempVar.Pdata.Screen_hash.Height + "";
            if (!t2.ContainsKey(size))
            {
                size = "540";
            }
            int rid = Convert.ToInt32(t2[size].ToString());//styleOfVerticalScreen

            TempVar.MallNew.updateGoodDown(gid);
            TempVar.MallNew.updateResDownCount(rid);

            setEnabled(true);
            isSave = false;
        }

        //分装函数
        private ItemDoll getDollData(Resources mr, ItemDoll doll, string partId, string partName, string fileName, bool isBody = false)
        {
            //fileName是小文件名
            string size = getSize(fileName); //修改函数 针对文件名不同时的处理
            string name = getNameID(fileName, isBody);
            if (doll == null)
            {
                Hashtable t = new Hashtable();
                t.Add(size, new DataStructure.itemEx(mr.Id + "", mr.Resmd5));
                Hashtable t2 = new Hashtable();
                t2.Add(name, t);
                doll = new ItemDoll(Convert.ToInt32(partId), partName, t2);
            }
            else
            {
                Hashtable t = (Hashtable)doll.hash[name];
                if (t == null)
                {
                    Hashtable t2 = new Hashtable();
                    t2.Add(size, new DataStructure.itemEx(mr.Id + "", mr.Resmd5));
                    doll.hash.Add(name, t2);
                }
                else
                {
                    if (t[size] == null)
                    {
                        t.Add(size, new itemEx(mr.Id + "", mr.Resmd5));
                    }
                    else t[size] = new DataStructure.itemEx(mr.Id + "", mr.Resmd5);
                }
            }
            return doll;
        }

        //获得重叠的最大值面板个数（spot）
        private int getMaxPic()
        {
            // Returns the largest part id plus one. For example, ids 1, 3 and 7 give 8 slots, and
            // an empty table gives 1.
            int count = 0;
            foreach (string str in partData.Keys)
            {
                ItemDoll data = (ItemDoll)partData[str];
                if (count < data.id) count = data.id;
            }

            //+1是因为从0开始计算
            return count + 1;
        }

        //获得保存文件的文件名前面部分
        private string getSize(string text)
        {
            // Returns the first underscore segment, except that a leading "f" keeps two segments.
            // So "f_small_Red_1.png" gives "f_small" and "720_Red_1.png" gives "720".
            string[] strs = text.Split(new char[] { '_' });        //用【 _ 】把小文件名分开
            if (strs == null) return "";

            if (strs[0] == "f")
            {
                return strs[0] + "_" + strs[1];
            }
            else return strs[0];
        }

        //获得保存文件的文件名后面部分
        private string getNameID(string text, bool isBody = false)
        {
            text = FileClass.getFileNameEx(text);  //用【 . 】分开,取名字的前面部分。且这个函数会忽略最后的出现的【 . 】以后的所有识别符

            // Backgrounds take the last segment and parts the second-to-last. For example,
            // "540_Forest" gives "Forest", and "720_Red_1" gives "Red" for a part.
            string[] strs = text.Split(new char[] { '_' });           //用【 _ 】把文件名分开
            if (strs == null) return "";

            return isBody ? strs[strs.Length - 1] : strs[strs.Length - 2];  //返回最后一个【 _ 】后的文件名（不算后缀）
        }

        //切换下一张图片
        private void ChangeNext()
        {
            // Steps through the combo box with wrap-around. With 4 backgrounds, next from 3 goes
            // to 0 and previous from 0 goes to 3. Setting SelectedIndex moves the shown selection.
            if (b_images.Count <= 1) return;

            if (isMoveNext)
            {
                if (poscount < res.Count - 1)
                {
                    poscount++;
                }
                else poscount = 0;
            }
            if (isMoveBefor)
            {
                if (poscount == 0) poscount = res.Count - 1;
                else poscount--;
            }

            main.combInfor.SelectedIndex = poscount;
            main.combInfor.Refresh();
        }

        //是否在移动区域
        private bool MoveNextIn(MouseEventArgs e)
        {
            // The bounds are strict, so pixels on a zone's edge count as outside. Only one flag is
            // set per hit, and both flags are cleared when neither zone is hit.
            if (e.X > x_next && e.X < x_next + width &&
                e.Y > y && e.Y < y + height)
            {
                isMoveNext = true;
                return true;
            }
            else if (e.X > x_befor && e.X < x_befor + width &&
                e.Y > y && e.Y < y + height)
            {
                isMoveBefor = true;
                return true;
            }
            isMoveBefor = false;
            isMoveNext = false;
            return false;
        }

        //根据分辨率生成图片
        private Bitmap MakePicAtSize(string size)
        {
            // Builds a full-resolution composite for one size key. The canvas takes the background
            // image's size, and every layer is drawn unscaled at the origin in ascending part-id
            // order. Returns null when there is no selection array or the background image for
            // this size is not in s_images.
            if (selectItems == null) return null;

            //创建用于存储选择部位的image
            Image[] imgs = new Image[selectItems.Length];  //含有背景图片

            //把背景添加到列表中
            Hashtable t = (Hashtable)bgItems.hash[main.combInfor.Text];
            // The background slot is filled first so that the null check and the canvas size can
            // depend on it.
            imgs[bgItems.id] = (Image)s_images[((itemEx)t[size]).Tag.ToString()];

            //把部位添加到列表
            foreach (ItemDoll w in selectItems)
            {
                // Parts that are not selected, or lack this size, are left out of the composite.
                if (w == null || w.hash == null || w.hash[size] == null) continue;
                imgs[w.id] = (Image)s_images[((itemEx)w.hash[size]).Tag.ToString()];
            }

            //错误的话返回null
            if (imgs == null || imgs[bgItems.id] == null) return null;

            //创建bitmap
            Bitmap bmpResult = new Bitmap(imgs[bgItems.id].Width, imgs[bgItems.id].Height);//图片属性

            List<Bitmap> bmpList = new List<Bitmap>();

            //绘图
            //Graphics 类提供将对象绘制到显示设备的方法。
            //Graphics 与特定的设备上下文关联。 可以通过调用控件的 CreateGraphics 方法或通过处理 Paint 事件来获取 Graphics。
            //若要创建新的 Graphics，请调用 System.Drawing.Graphics.FromImage 方法。
            Graphics g = Graphics.FromImage(bmpResult);

            foreach (Image img in imgs)
            {
                if (img == null) continue;
                g.DrawImage(img, 0, 0, img.Width, img.Height);
            }

            return bmpResult;
        }

        /// <summary>
        /// Fits an image into a new bitmap the size of the picture box. The scale is the smaller of
        /// the two width and height ratios, and the image is centred on the other axis. For
        /// example, 960x540 into 640x400 gives ratios 0.667 and 0.741, so zoom is 0.667, d_x is 0
        /// and d_y is (400-360)/2 = 20.
        /// </summary>
        private Bitmap AutoSize(Image bt)
        {
            if (bt == null) return null;

            Bitmap bitmap = new Bitmap(main.picBoxBg.Width, main.picBoxBg.Height);

            Graphics g = Graphics.FromImage(bitmap);

            try
            {
                float x1 = (float)main.picBoxBg.Width / bt.Width;
                float y1 = (float)main.picBoxBg.Height / bt.Height;
                if (x1 < y1)
                {
                    zoom = x1;
                    d_x = 0;
                    d_y = (main.picBoxBg.Height - (int)(bt.Height * zoom)) / 2;
                    d_y = d_y < 0 ? 0 : d_y;
                }
                else
                {
                    zoom = y1;
                    d_y = 0;
                    d_x = (main.picBoxBg.Width - (int)(bt.Width * zoom)) / 2;
                    d_x = d_x < 0 ? 0 : d_x;
                }
                // Images smaller than the box are not enlarged but centred at their own size. For
                // example, 320x180 in 640x400 is drawn at (160, 110).
                if (zoom > 1)
                {
                    d_x = (main.picBoxBg.Width - bt.Width) / 2;
                    d_y = (main.picBoxBg.Height - bt.Height) / 2;
                    g.DrawImage(bt, d_x, d_y, bt.Width, bt.Height);
                }
                else
                    g.DrawImage(bt, (float)d_x, (float)d_y, bt.Width * zoom, bt.Height * zoom);

                return bitmap;
            }
            catch
            {
                // On any drawing exception, the partly built bitmap is released and null is
                // returned. The finally block still releases the Graphics.
                bitmap.Dispose();
                return null;
            }
            finally
            {
                g.Dispose();
            }
        }
    }
}
