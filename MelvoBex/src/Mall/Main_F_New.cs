/*
 * Runs a three-level category browser for a goods window. First-level titles, second-level labels
 * and third-level Author entries are built from category lists cached in TempVar.MallNew.CateList
 * or fetched by parent id, and clicking an entry normally builds and selects the level below it.
 * Selecting a third-level entry requests a goods count and then a page of goods. Those pages are
 * cached by category and page and shown in pGoods_New1 with a numbered pager. Search,
 * downloaded-goods and jump-to-goods modes reuse the same chain through static flags and saved
 * ids, while cover images load through four download chains that share LoadIndex.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MelvoBex.Root;
using Newtonsoft.Json.Linq;
using RENVALOR.AsyncTaskEvent;
using MelvoBex.Mall_New;
using System.Windows.Forms.VisualStyles;
using DataStructure;
using System.Security.Cryptography;
using MelvoBex.Mall;
using System.Drawing;

namespace MelvoBex.Mall
{
    /// <summary>
    /// Works only on the panels and list views of the MallMain_New form given to the first
    /// constructor. The parameterless constructor leaves main null, so any member that touches the
    /// form needs the other constructor.
    /// </summary>
    public class Main_F_New
    {
        private MallMain_New main;


        private List<MallTitle1> title1List;    //一级标题对像集合
        private MallClassNew.Category currentTitle1;    //当前的一级标题对像
        private List<Label> title2List;     //二级标题对像集合
        private MallClassNew.Category currentTitle2;    //当前的二级标题对像
        private List<Author> title3List;    //三级标题对像集合
        public MallClassNew.Category currentTitle3;    //当前的三级标题对象
        /// <summary>
        /// Static, so every instance sees the same value: Title1_Click sets it in search mode and
        /// Title3_Click sets it otherwise.
        /// </summary>
        public static string belongid;       //分类的Cate_name

        private Author clickedAuthor;       //最近一次的三级标题的对象。

        private MallClassNew.Category cat;

        private int LoadIndex = -1;         //封面图片的加载索引号
        private bool isInit = false;        //第一次加载标志（默认false，数据加载完成设为true）

        private List<RENVALOR.AsyncTask.AsyncCacheTask> acts = new List<RENVALOR.AsyncTask.AsyncCacheTask>();      //保存线程


        /// <summary>
        /// Left edge and width of the selected first-level title. Title1_Click records them, and
        /// Title2Make uses them to center the second-level row under that title.
        /// </summary>
        private int top_X = 0;
        private int top_Width = 0;

        /// <summary>
        /// Order matters here: panel widths are captured before any search widens panelLeftMiddle,
        /// and isInit is set before Title1Make, so dataPosition restores the saved first-level
        /// title instead of picking the first one.
        /// </summary>
        public Main_F_New(MallMain_New form)
        {
            TempVar.oldGoodItem = new OldGoodsItem();
            main = form;
            LMWidth = main.panel3.Width;
            DeWidth = main.panel_Detail.Width;
            main.pGoods_New1.Scrollable = false;
            isInit = true;

            // CateList[0] holds the top-level list. When it is absent, the list is requested with
            // level 1 and AftQCategory_eventSuccess calls Title1Make once it arrives.
            if (TempVar.MallNew.CateList[0] != null)
            {
                Title1Make((List<MallClassNew.Category>)TempVar.MallNew.CateList[0]);
            }
            else
            {
                QueryCategoryByPcid(0, 1);
            }
        }

        public Main_F_New()
        {
        }

        /// <summary>
        /// Rebuilds the first-level titles from CateList[0], so that entry must be filled by the
        /// time the event is raised.
        /// </summary>
        private void MallNew_QueryCategory1Over(object sender, bool e)
        {
            Title1Make((List<MallClassNew.Category>)TempVar.MallNew.CateList[0]);
        }

        public void loadData()
        {
        }

        /// <summary>
        /// Places one MallTitle1 per category from left to right, starting 5 pixels after lblName.
        /// Each title is as wide as its name measured in 14-point bold 宋体, plus 19 pixels. The
        /// category is kept in Tag for Title1_Click, and dataPosition then selects a title, which
        /// cascades into the lower levels.
        /// </summary>
        public void Title1Make(List<MallClassNew.Category> firstCate)
        {
            int locationX = main.lblName.Location.X + main.lblName.Width + 5;
            int locationY = 0;

            title1List = new List<MallTitle1>();

            //左上正常功能键
            foreach (MallClassNew.Category cat in firstCate)
            {
                MallTitle1 title = new MallTitle1();
                title.AutoSize = true;
                title.TitleText = cat.Name;
                title.Location = new Point(locationX, locationY);
                title.Tag = cat;
                title.IsSelect = false;

                Graphics graphics = title.CreateGraphics();
                title.Width = (int)graphics.MeasureString(cat.Name, new Font("宋体", 14, FontStyle.Bold)).Width + 19; ;
                title.Click += new EventHandler(Title1_Click);

                main.panel_Title1.Controls.Add(title);

                title1List.Add(title);

                locationX += title.Width;
            }

            dataPosition();
        }
        
        /// <summary>
        /// Nothing happens while paperDoll1 is saving. Clicking the title that is already selected
        /// is ignored in plain browsing. In search, downloaded, post-search or classify mode the
        /// click still reruns that mode's action, which lets GoodsClassify reload the same title.
        /// </summary>
        private void Title1_Click(object sender, EventArgs e)
        {
            if (main.paperDoll1.isSaving)
                return;

            MallTitle1 clickedTitle1 = new MallTitle1();
            clickedTitle1 = (MallTitle1)sender;
            if (clickedTitle1.IsSelect && !isSearch && !isOldSearch&&!searching && !isClassify)
                return;

            // The loop stops at the first selected title, so the single selection kept by this
            // handler is what leaves the others clear. IsMoving is reset only on the titles
            // visited up to that point.
            foreach (MallTitle1 item in title1List)
            {
                if (item.IsMoving)
                    item.IsMoving = false;

                if (item.IsSelect)
                {
                    item.IsSelect = false;
                    item.Refresh();
                    break;
                }
            }

            // Recorded before the second level is built, because Title2Make reads these values to
            // center its row.
            top_X = clickedTitle1.Location.X;
            top_Width = clickedTitle1.Width;

            currentTitle1 = (MallClassNew.Category)clickedTitle1.Tag;
            // TempVar.oldGoodItem collects the current selection path: the first-level id and type
            // name here, and the second-level id in Title2_Click.
            TempVar.oldGoodItem.Bigcid = currentTitle1.Id;
            TempVar.oldGoodItem.Belong = currentTitle1.Cate_name;
            clickedTitle1.IsSelect = true;
            clickedTitle1.Refresh();

            // A search task still running in AftSGoods is stopped and isSearching is cleared, so
            // the next searchGoods call is not treated as busy.
            if (TempVar.MallNew.AftSGoods != null)
            {
                TempVar.MallNew.AftSGoods.stop();
                isSearching = false;
            }

            // In search mode the first-level type name becomes the static belongid and the search
            // reruns under the new title. Downloaded mode shows this title's downloaded list.
            // Otherwise the second-level labels are built from cache or requested with level 2,
            // and the id is saved under Title1 for later restoring.
            if (isSearch)
            {
                belongid = currentTitle1.Cate_name;
                searchGoods();
            }
            else if (isOldSearch)
            {
                oldGoods();
            }
            else
            {
                if (TempVar.MallNew.CateList[currentTitle1.Id] != null)
                {
                    Title2Make((List<MallClassNew.Category>)TempVar.MallNew.CateList[currentTitle1.Id]);
                }
                else
                {
                    QueryCategoryByPcid(currentTitle1.Id, 2);
                }

                // titleName keeps the selected id for each level, so dataPosition, Title2Make and
                // the third-level restore can reselect it after rebuilding.
                if (TempVar.MallNew.titleName["Title1"] != null)
                    TempVar.MallNew.titleName["Title1"] = currentTitle1.Id;
                else
                    TempVar.MallNew.titleName.Add("Title1", currentTitle1.Id);
            }    
        }  


        /// <summary>
        /// Disposes the old labels, clears panel_Title2 and lays out one gray bold label per
        /// category with a "|" separator between neighbours, all at y 10. It then centers the row
        /// under the selected first-level title, pushes the row left if it passes x 896, and
        /// selects one label, which builds the third level.
        /// </summary>
        public void Title2Make(List<MallClassNew.Category> list)
        {
            if (title2List != null)
            {
                foreach (Label item in title2List)
                {
                    item.Dispose();
                }
            }

            int locationX = top_X;
            int locationY = 0;
            int spanX = 0;

            // Clearing the panel also removes the separators, which are not kept in title2List.
            main.panel_Title2.Controls.Clear();
            title2List = new List<Label>();
            for (int i = 0; i < list.Count; i++)
            {
                Label lbl = new Label();
                lbl.Font = new Font("宋体", 10, FontStyle.Bold);
                lbl.AutoSize = true;
                lbl.Size = new Size(0, 35);
                lbl.ForeColor = Color.DarkGray;
                lbl.BackColor = Color.Transparent;
                lbl.Tag = list[i];
                lbl.Cursor = Cursors.Hand;
                lbl.Text = list[i].Name;
                lbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                lbl.Location = new Point(locationX, 10);
                lbl.Click += new EventHandler(Title2_Click);
                lbl.MouseMove += new MouseEventHandler(Title2_MouseMove);
                lbl.MouseLeave += new EventHandler(Title2_MouseLeave);

                main.panel_Title2.Controls.Add(lbl);

                title2List.Add(lbl);

                locationX += lbl.Width + spanX;

                // Separators go only between labels. For example, 3 categories give 3 labels and 2
                // separators, so the panel holds 5 controls.
                if (i != list.Count - 1)
                {
                    Label separator = new Label();
                    separator.AutoSize = true;
                    separator.Font = new Font("宋体", 9, FontStyle.Bold);
                    separator.ForeColor = Color.FromArgb(48, 58, 67);

                    separator.BackColor = Color.Transparent;
                    separator.Text = "|";
                    separator.Location = new Point(locationX, locationY + 10);

                    main.panel_Title2.Controls.Add(separator);
                    locationX += separator.PreferredWidth + spanX;
                }

            }

            // Every control in the panel, labels and separators alike, moves by minus half the row
            // width plus half the title width. Example: top_X 300, top_Width 60 and a row ending
            // at locationX 500 give a shift of -200 / 2 + 30 = -70. The row then spans 230 to 430,
            // and its middle, 330, sits under the title's middle. The last control's right edge is
            // kept in locationX for the next check.
            int j = 0;
            foreach (System.Windows.Forms.Control obj in main.panel_Title2.Controls)
            {
                Label l = (Label)obj;
                l.Location = new Point(l.Location.X - (locationX - top_X) / 2 + top_Width / 2, 10);
                j++;
                if (j == main.panel_Title2.Controls.Count)
                    locationX = l.Location.X + l.Width;
            }



            //调整标签的位置，超出panel范围 向左移
            if (locationX > 896)
            {
                // Example: a right edge of 950 moves every control 54 pixels left, so the row ends
                // at 896.
                int x = 0;
                x = locationX - 896;
                foreach (System.Windows.Forms.Control obj in main.panel_Title2.Controls)
                {
                    Label l = (Label)obj;
                    l.Location = new Point(l.Location.X - x, 10);
                }
            }

            // In classify mode the label whose category id equals cfsmallid is clicked, and
            // nothing is clicked if no label has it. During an initial or restored load (isInit),
            // the saved Title2 id is looked up in the cached list of the saved Title1. In every
            // other case the first label is clicked.
            if (title2List != null && title2List.Count > 0)
            {
                if (isClassify)
                {
                    for (int i = 0; i < title2List.Count; i++)
                    {
                        MallClassNew.Category tt = (MallClassNew.Category)title2List[i].Tag;
                        if (tt.Id == cfsmallid)
                        {
                            Title2_Click(title2List[i], new EventArgs());
                            break;
                        }
                    }
                }
                else if (TempVar.MallNew.titleName["Title2"] != null && TempVar.MallNew.CateList[(int)TempVar.MallNew.titleName["Title1"]] != null && isInit)
                {
                    // The position i is reused only when the cached list and title2List have the
                    // same length. If no such match is made by the last entry, the first label is
                    // clicked. Example: a saved id at position 2 of 4, with 4 labels, clicks the
                    // third label.
                    List<MallClassNew.Category> cList = (List<MallClassNew.Category>)TempVar.MallNew.CateList[(int)TempVar.MallNew.titleName["Title1"]];
                    for (int i = 0; i < cList.Count; i++)
                    {
                        if ((int)TempVar.MallNew.titleName["Title2"] == cList[i].Id && cList.Count == title2List.Count)
                        {
                            Title2_Click(title2List[i], new EventArgs());
                            break;
                        }

                        if (i == cList.Count - 1)
                            Title2_Click(title2List[0], new EventArgs());
                    }
                }
                else
                    Title2_Click(title2List[0], new EventArgs());
            }
        }
        /// <summary>
        /// White text marks the selected label, so clicking it again does nothing. Otherwise the
        /// previously white label goes back to gray with a hand cursor, and this one turns white
        /// with an arrow cursor. The click is then logged, the third-level entries are built from
        /// cache or requested with level 3, and the id is saved under Title2.
        /// </summary>
        private void Title2_Click(object sender, EventArgs e)
        {
            if (main.paperDoll1.isSaving)
                return;

            Label clickedLabel = (Label)sender;

            if (clickedLabel.ForeColor == Color.White)
                return;

            foreach (Label item in title2List)
            {
                if (item.ForeColor == Color.White)
                {
                    item.ForeColor = Color.DarkGray;
                    item.Cursor = Cursors.Hand;
                }
            }

            currentTitle2 = (MallClassNew.Category)clickedLabel.Tag;
            TempVar.oldGoodItem.Typeid = currentTitle2.Id;
            clickedLabel.ForeColor = Color.White;
            clickedLabel.BackColor = Color.Transparent;
            clickedLabel.Cursor = Cursors.Arrow;

            LogClass.AddLog(LogClass.操作类型.鼠标按下, "素材库二级分类" + currentTitle2.Name, "");

            if (TempVar.MallNew.CateList[currentTitle2.Id] != null)
            {
                Title3Make((List<MallClassNew.Category>)TempVar.MallNew.CateList[currentTitle2.Id]);
            }
            else
            {
                QueryCategoryByPcid(currentTitle2.Id, 3);
            }
            if (TempVar.MallNew.titleName["Title2"] != null)
                TempVar.MallNew.titleName["Title2"] = currentTitle2.Id;
            else
                TempVar.MallNew.titleName.Add("Title2", currentTitle2.Id);

          
        }

        /// <summary>
        /// Hover shading applies only to unselected labels, and Title2_MouseLeave clears it again.
        /// The white selected label keeps its own colors.
        /// </summary>
        private void Title2_MouseMove(object sender, MouseEventArgs e)
        {
            Label lab = (Label)sender;

            if (lab.ForeColor == Color.White)
                return;

            lab.BackColor = Color.FromArgb(46, 52, 59);
        }

        private void Title2_MouseLeave(object sender, EventArgs e)
        {
            Label lab = (Label)sender;

            if (lab.ForeColor == Color.White)
                return;

            lab.BackColor = Color.Transparent;
        }




        /// <summary>
        /// Disposes the old entries first. A null or empty list leaves no third level: the
        /// selection is cleared, both goods views are emptied, the pager is removed and paperDoll1
        /// is hidden. Otherwise the list is sorted and the 本周更新 count for the second-level id is
        /// requested. The entries are built only when that reply reaches
        /// AftQWeekCount_eventSuccess, which gets the list back through the task's Tag.
        /// </summary>
        public void Title3Make(List<MallClassNew.Category> cl)
        {
            if (title3List != null)
            {
                foreach (Author item in title3List)
                {
                    item.Dispose();
                }
            }

            main.panel_Author.Controls.Clear();

            if (cl == null || cl.Count == 0)
            {
                currentTitle3 = null;
                main.pGoods_New1.init(new List<MallClassNew.Good>(), 0);
                main.cGoods_New1.init(new List<MallClassNew.Resources>(), null);
                ClearPage();
                main.paperDoll1.Visible = false;
                return;
            }

            //排序
            for (int i = 0; i < cl.Count; i++)
            {
                for (int j = 0; j < cl.Count; j++)
                {
                    if (cl[i].Order_id < cl[j].Order_id)
                    {
                        MallClassNew.Category t = cl[j];
                        cl[j] = cl[i];
                        cl[i] = t;
                    }
                }
            }

            RENVALOR.AsyncTask.AsyncFetchurlTask aftQWeekCount= new RENVALOR.AsyncTask.AsyncFetchurlTask();
            aftQWeekCount.eventError+=new RENVALOR.AsyncTaskEvent.TaskEventHandler(AftQWeekCount_eventError);
            aftQWeekCount.eventSuccess+=new RENVALOR.AsyncTaskEvent.TaskEventHandler(AftQWeekCount_eventSuccess);

            aftQWeekCount.Tag = cl;
            // select_type=1 asks for the count shown on the 本周更新 entry. The same URL with other
            // select types serves QueryCountByCid.
            string url = TempVar.cgUrl + "/tool/goods_belongto_category/get_goodsnum_by_categoryid?uid=" + TempVar.uInfo.UID + "&sessionid=" + TempVar.uInfo.SessionId + "&cid=" + currentTitle2.Id+"&select_type="+1;
            aftQWeekCount.load(url, false, false, "");

        }

        /// <summary>
        /// Builds the third-level column from top to bottom; a ret other than 1 leaves the column
        /// empty. A synthetic entry with id -1, named 本周更新, carries the count from the reply and is
        /// shown only when that count is not 0. For the background type a second synthetic entry,
        /// id -2 named 全部, carries the summed Goods_count of the children. The real categories
        /// follow in sorted order, each with its cached cover image when there is one.
        /// </summary>
        private void AftQWeekCount_eventSuccess(RENVALOR.AsyncTaskEvent.TaskEvent t)
        {
            RENVALOR.AsyncTaskEvent.TaskEventFetchurl fu = (RENVALOR.AsyncTaskEvent.TaskEventFetchurl)t;
            Hashtable jsonHash = WebClass.jsonToHash(fu.content);

            List<MallClassNew.Category> cl = (List<MallClassNew.Category>)t.Task.Tag;

            if ((int)WebClass.JPropertyToObj(jsonHash["ret"], typeof(int)) == 1)
            {
                int count =  Convert.ToInt32(jsonHash["goods_count"].ToString());

                //更新列表
                title3List = new List<Author>();



                int locationX = 0;


                int locationY = 0;

                // Both synthetic entries use the second-level id as Parent_id, which UpDateGoods
                // relies on when it queries by parent with select_type 1 or 0.
                Author a0 = new Author();
                a0.Cursor = Cursors.Hand;
                a0.Tag = new MallClassNew.Category(-1, currentTitle2.Id, currentTitle2.Cate_name, "本周更新", 3, true, count);
                a0.Location = new Point(locationX, locationY);
                a0.Click += new EventHandler(Title3_Click);
                Image updateImage = Properties.Resources.mall_update;
                if (updateImage != null)
                {
                    a0.AuthorImage = updateImage;
                }
                 if(count!=0)
                {
                    main.panel_Author.Controls.Add(a0);
                    title3List.Add(a0);
                    locationY += a0.Height;
                }


                if (currentTitle2.Cate_name == "background")
                {
                        // Example: children with counts 10, 0 and 7 give 全部 a count of 17.
                        int allcount = 0;
                        foreach (MallClassNew.Category child in cl)
                        {
                            MallClassNew.Category category = child;
                            allcount += category.Goods_count;
                        }

                        Author a01 = new Author();
                        a01.Cursor = Cursors.Hand;
                        a01.Tag = new MallClassNew.Category(-2, currentTitle2.Id, currentTitle2.Cate_name, "全部", 3, true, allcount);
                        a01.Location = new Point(locationX, locationY);
                        a01.Click += new EventHandler(Title3_Click);
                        Image ti = Properties.Resources.mall_all;
                        if (ti != null)
                        {
                            a01.AuthorImage = ti;
                        }
                        main.panel_Author.Controls.Add(a01);
                        title3List.Add(a01);
                        locationY += a01.Height;

                    
                }

                foreach (MallClassNew.Category child in cl)
                {
                    MallClassNew.Category category = child;

                    Author author = new Author();
                    author.Cursor = Cursors.Hand;
                    author.Tag = category;
                    author.TitleText = category.Name;
                    author.Location = new Point(locationX, locationY);
                    author.Click += new EventHandler(Title3_Click);
                    Image ti = TempVar.Cache.Get_Image(category.Pic_md5);
                    if (ti != null)
                    {
                        author.AuthorImage = ti;
                    }

                    main.panel_Author.Controls.Add(author);
                    title3List.Add(author);
                    locationY += author.Height;
                }

                // In classify mode the entry whose id equals cfcid is clicked, or the first entry
                // if no id matches.
                if (title3List != null && title3List.Count > 0)
                {
                    if (isClassify)
                    {
                        bool ok = true;
                        for (int i = 0; i < title3List.Count; i++)
                        {
                            MallClassNew.Category tt = (MallClassNew.Category)title3List[i].Tag;
                            if (tt.Id == cfcid)
                            {
                                Title3_Click(title3List[i], new EventArgs());
                                ok = false;
                                break;
                            }
                        }

                        if (ok)
                            Title3_Click(title3List[0], new EventArgs());
                    }
                    else if (TempVar.MallNew.titleName["Title3"] != null && TempVar.MallNew.CateList[(int)TempVar.MallNew.titleName["Title2"]] != null && isInit && title3List.Count > 1)
                    {
                        // The saved Title3 id is found in the cached child list of the saved
                        // Title2, and its position is shifted past the synthetic entries at the
                        // top. The shift is 2 when entry 0 is 本周更新 and entry 1 is 全部, and 1 when
                        // only one of those holds. Example: a saved id at position 3 with both
                        // present clicks title3List[5]. No match by the last position clicks the
                        // first entry, and the Count > 1 guard makes title3List[1] readable.
                        List<MallClassNew.Category> cList = (List<MallClassNew.Category>)TempVar.MallNew.CateList[(int)TempVar.MallNew.titleName["Title2"]];

                        MallClassNew.Category wo = (MallClassNew.Category)title3List[0].Tag;
                        MallClassNew.Category tt = (MallClassNew.Category)title3List[1].Tag;


                        for (int i = 0; i < cList.Count; i++)
                        {
                            if ((int)TempVar.MallNew.titleName["Title3"] == cList[i].Id)
                            {
                                if (wo.Name=="本周更新"&&tt.Name=="全部")
                                    Title3_Click(title3List[i + 2], new EventArgs());
                                else if (tt.Name=="全部"||wo.Name=="本周更新")
                                    Title3_Click(title3List[i + 1], new EventArgs());
                                else
                                    Title3_Click(title3List[i], new EventArgs());

                                break;
                            }
                            if (i == cList.Count - 1)
                                Title3_Click(title3List[0], new EventArgs());
                        }

                    }
                    else if(isInit&&currentTitle2.Id==2)
                    {
                        // When the earlier branches do not apply, an initial load under
                        // second-level id 2 clicks the entry whose category id is 8. If no entry
                        // has that id, nothing is selected.
                        for (int i = 0; i < title3List.Count; i++)
                        {
                            MallClassNew.Category tt = (MallClassNew.Category)title3List[i].Tag;
                            if (tt.Id == 8)
                            {
                                Title3_Click(title3List[i], new EventArgs());
                                return;
                            }
                        }
                    }
                    else
                        Title3_Click(title3List[0], new EventArgs());
                }

                //更新标签封面
                LoadImage();
            }
        }

        /// <summary>
        /// A failed count request leaves the third-level column empty, as Title3Make has already
        /// cleared it.
        /// </summary>
        private void AftQWeekCount_eventError(RENVALOR.AsyncTaskEvent.TaskEvent t)
        {
        }


        /// <summary>
        /// Gives keyboard focus to the selected third-level entry. It does nothing before the first
        /// third-level list is built.
        /// </summary>
        public void GetMouseFocus()
        {
            if (title3List == null)
                return;
            foreach (Author item in title3List)
            {
                if (item == null)
                    continue;

                if (item.IsSelect)
                    item.Focus();
            }

        }


        /// <summary>
        /// 加载图片入口
        /// </summary>
        public void LoadImage()
        {
            // Runs only when checkWeb passes. Pending downloads are stopped and forgotten,
            // LoadIndex goes back to -1, and four chains are started, each taking the next index.
            // Whenever a chain's download finishes, that chain moves on to the next free index, so
            // four downloads run side by side until the list is used up.
            if (!TempVar.MallNew.checkWeb())
                return;
            LoadIndex = -1;
            foreach (RENVALOR.AsyncTask.AsyncCacheTask ac in acts)
            {
                ac.stop();
            }
            acts.Clear();

            for (int i = 0; i < 4; i++)
            {
                LoadIndex++;
                LoadImageSimple();
            }
        }
        /// <summary>
        /// 加载图片
        /// </summary>
        public void LoadImageSimple()
        {
            // Handles the entry at the shared LoadIndex. Past the end of the list, the panel is
            // repainted. An entry with an empty picture hash, or one already in the cache, is
            // skipped by advancing LoadIndex and recursing. Otherwise a download starts with the
            // entry in Tag, and the chain waits for its event. Any exception stops the current
            // chain without a message.
            try
            {
                if (LoadIndex >= title3List.Count)
                {
                    main.panel_Author.Refresh();
                    return;
                }
                Author author = title3List[LoadIndex];
                MallClassNew.Category cat = (MallClassNew.Category)author.Tag;
                if (cat != null && cat.Pic_md5 != "")
                {
                    if (TempVar.Cache.Cache_Exits(cat.Pic_md5))
                    {
                        LoadIndex++;
                        LoadImageSimple();
                    }
                    else
                    {
                        RENVALOR.AsyncTask.AsyncCacheTask ac = new RENVALOR.AsyncTask.AsyncCacheTask();
                        ac.Tag = author;
                        ac.eventSuccess += new RENVALOR.AsyncTaskEvent.TaskEventHandler(ac_eventSuccess);
                        ac.eventError += new RENVALOR.AsyncTaskEvent.TaskEventHandler(ac_eventError);
                        ac.load(TempVar.uInfo.SessionId, cat.Pic_md5, true);
                        acts.Add(ac);
                    }
                }
                else
                {
                    LoadIndex++;
                    LoadImageSimple();
                }
            }
            catch
            {

            }

        }




        /// <summary>
        /// A failed download is dropped from acts and the chain continues with the next index,
        /// leaving that entry without a cover.
        /// </summary>
        private void ac_eventError(RENVALOR.AsyncTaskEvent.TaskEvent t)
        {
            RENVALOR.AsyncTask.AsyncCacheTask ac = (RENVALOR.AsyncTask.AsyncCacheTask)t.Task;

            acts.Remove(ac);

            LoadIndex++;
            LoadImageSimple();
        }

        /// <summary>
        /// The downloaded bytes become the entry's picture and are stored in the image cache under
        /// the category's Pic_md5. Later third-level builds then read them through Get_Image, and
        /// LoadImageSimple skips them. The chain then continues with the next index.
        /// </summary>
        private void ac_eventSuccess(RENVALOR.AsyncTaskEvent.TaskEvent t)
        {
            Author author = (Author)t.Task.Tag;

            author.AuthorImage = ImageClass.BytesToBitmap(((RENVALOR.AsyncTaskEvent.TaskEventFetchurlRaw)t).content);
            TempVar.Cache.Add_Image(((MallClassNew.Category)author.Tag).Pic_md5, ((RENVALOR.AsyncTaskEvent.TaskEventFetchurlRaw)t).content);
            author.Refresh();

            RENVALOR.AsyncTask.AsyncCacheTask ac = (RENVALOR.AsyncTask.AsyncCacheTask)t.Task;

            acts.Remove(ac);

            LoadIndex++;
            LoadImageSimple();
        }










        /// <summary>
        /// Accepts only an Author sender, and clicking the selected entry does nothing. Otherwise
        /// the previous selection is cleared, and the category becomes currentTitle3, with its id
        /// and type name copied into the statics cid and belongid. The goods are then loaded, the
        /// id is saved under Title3, and isInit is cleared. That ends the restore phase, so later
        /// rebuilds select their first entry.
        /// </summary>
        private void Title3_Click(object sender, EventArgs e)
        {
            //检查当前界面状态
            if (main.paperDoll1.isSaving)
                return;

            clickedAuthor = null;
            switch (sender.GetType().Name)
            {
                case "Author":
                    clickedAuthor = (Author)sender;
                    break;
            }
            if (clickedAuthor == null || clickedAuthor.IsSelect)
                return;

            foreach (Author item in title3List)
            {
                if (item.IsMoving)
                    item.IsMoving = false;

                if (item.IsSelect)
                {
                    item.IsSelect = false;
                    item.Refresh();
                    break;
                }
            }

            currentTitle3 = (MallClassNew.Category)clickedAuthor.Tag;
            cid = currentTitle3.Id;
            belongid = currentTitle3.Cate_name;

            clickedAuthor.IsSelect = true;
            clickedAuthor.Refresh();
            LogClass.AddLog(LogClass.操作类型.鼠标按下, "素材库三级分类" + currentTitle3.Name, "");

            main.pGoodLabel.Visible = true;    //显示第几页

            //显示素材内容
            if (isClassify)
            {
                // oldPage is the zero-based page found by GetPage. When it is above 0, the current
                // GList is redrawn and updateLabeIndex jumps to that page, which also fetches it.
                // cat is set before that jump because l_Click and AftQCGoods_eventSuccess compare
                // against it. Page 0 goes through the normal count request.
                if (oldPage > 0)
                {
                    GetPGoodsData();
                    cat = currentTitle3;
                    updateLabeIndex(oldPage);
                }
                else
                    UpDateGoods(currentTitle3, true, 0, false);
            }
            else
                UpDateGoods(currentTitle3, true, 0);

            //保存当前分类
            if (TempVar.MallNew.titleName["Title3"] != null)
                TempVar.MallNew.titleName["Title3"] = currentTitle3.Id;
            else
                TempVar.MallNew.titleName.Add("Title3", currentTitle3.Id);


            isInit = false;
        }





        //素材区域
        List<MallClassNew.Good> GList = new List<MallClassNew.Good>();    //当前的大素材对象结构


        /// <summary>
        /// Starts a server load for category c: the goods list is emptied, c becomes cat, the sizes
        /// for its type are applied, and page 0 is requested.
        /// </summary>
        public void GoodInit(MallClassNew.Category c,MallClassNew.Category bigc)
        {
            if (GList == null)
                GList = new List<MallClassNew.Good>();
            GList.Clear();

            cat = c;
            type = c.Cate_name;
            UpdateMax(c.Cate_name);
            UpDateGoods(c, false);
        }

        /// <summary>
        /// Shows goods that are already at hand. A deep copy becomes GList, so
        /// AftQCGoods_eventSuccess clearing GList later leaves the cached list intact, and
        /// isDataChanging forces GetPGoodsData to redraw. Classify mode ends after this first
        /// display.
        /// </summary>
        public void GoodInit(List<MallClassNew.Good> gl, MallClassNew.Category c)
        {
            GList = (List<MallClassNew.Good>)ProjectClass.DeepCopy(gl);

            cat = c;
            type = c.Cate_name;
            isDataChanging = true;
            GetPGoodsData();

            if (isClassify)
                isClassify = false;
        }

        /// <summary>
        /// Used by the search and downloaded views. On page 0 the full GetPGoodsData path runs and
        /// rebuilds the pager. On later pages only the list contents are replaced, so the pager the
        /// user is clicking through stays as it is.
        /// </summary>
        public void GoodInit(List<MallClassNew.Good> gl, string Cate_name)
        {
            GList = (List<MallClassNew.Good>)ProjectClass.DeepCopy(gl);

            type = Cate_name;
            isDataChanging = true;
            if (PageIndex != 0)
            {
                main.pGoods_New1.BulidList(gl);
            }
            else
            {  
                GetPGoodsData();
               
            }
        }




        /// <summary>
        /// Type name of the goods shown; GetPGoodsData compares it with beforeType to decide
        /// whether a redraw is needed.
        /// </summary>
        private string type = "";
        private bool isDoll = false;
        //底部翻页控制
        private List<Label> page = new List<Label>();
        private List<Label> tempLabelList = new List<Label>();
        /// <summary>
        /// Zero-based page currently shown.
        /// </summary>
        public int PageIndex = 0;
        /// <summary>
        /// The pager switches to the tempLabelList window only when DataMax reaches this value.
        /// </summary>
        public int PageMax = 10000;
        /// <summary>
        /// Total page count, set by MakerPGoodPage.
        /// </summary>
        public int DataMax = 0;
        public int LabelY = 395;
        /// <summary>
        /// Page totals above this value use the windowed pager with … labels.
        /// </summary>
        private int pageShow = 14;
        /// <summary>
        /// Bounds of the numbered window: labels for pages min through max - 1.
        /// </summary>
        private int min = 0;

        private int max = 0;
        /// <summary>
        /// Set during a search page change, so MallNew_SearchGoodsOver redraws even under the same
        /// first-level title.
        /// </summary>
        private bool searchPage = false;
        /// <summary>
        /// Makes GetPGoodsData keep the current selection's page and offset, and makes
        /// MakerPGoodPage highlight that page. GetPGoodsData clears it when a redraw completes.
        /// </summary>
        public bool isUpdate = false; 
        private int lastCol = 0;        //一行有多少格子
        private int lastRow = 0;        //一列有多少格子
        /// <summary>
        /// Grid sizes from the last completed redraw, compared by GetPGoodsData to skip repeat
        /// work.
        /// </summary>
        private int lastCol2 = 0;
        private int lastRow2 = 0;
        private string beforeType = "";

        /// <summary>
        /// sender carries a category id and e the goods ids. GList is rebuilt from those ids,
        /// cached under c_{category}_{first-level id}, and redrawn only when the category is still
        /// cat. A null id list gives an empty GList.
        /// </summary>
        private void Mall_QueryCGoodsOver(object sender, List<int> e)
        {
            int Cid = (int)sender;


            if (GList != null)
                GList.Clear();
            List<int> gids = e == null ? new List<int>() : e;
            foreach (int id in gids)
            {
                GList.Add(TempVar.MallNew.GetGoodById(id));
            }

            //保存大图标
            TempVar.Cache.Add_Msg("c_" + Cid + "_" + currentTitle1.Id, GList);
            if (Cid == cat.Id)
            {
                isDataChanging = true;
                GetPGoodsData();
            }
        }

        /// <summary>
        /// Forces the next GetPGoodsData call to redraw even when the grid size and type are
        /// unchanged. It is set before each data change and cleared there.
        /// </summary>
        public bool isDataChanging = false;

        /// <summary>
        /// Removes and disposes every pager label from both the full list and the window list, and
        /// resets PageIndex to 0.
        /// </summary>
        private void ClearPage()
        {
            PageIndex = 0;
            foreach (Label l in page)
            {
                main.panel_Package.Controls.Remove(l);
                l.Dispose();
            }

            foreach (Label l in tempLabelList)
            {
                main.panel_Package.Controls.Remove(l);
                l.Dispose();
            }
            page.Clear();
        }
        /// <summary>
        /// Adds the label widths plus span between neighbours, with none after the last label.
        /// Example: widths 29, 29 and 40 with span 4 give 29 + 4 + 29 + 4 + 40 = 106.
        /// </summary>
        private int GetLableWidth(Label[] ls, int span)
        {
            int s = 0;
            for (int i = 0; i < ls.Length; i++)
            {
                if (i == ls.Length - 1)
                {
                    s += ls[i].Width;
                }
                else
                {
                    s += ls[i].Width + span;
                }
            }
            return s;
        }
        /// <summary>
        /// Rebuilds the pager for page currentPage. All pages are listed when there are 14 or
        /// fewer. Above that, a window of 13 numbered labels is built, with a disabled … label on
        /// each side where pages are hidden. The navigation labels 首, &lt;, &gt; and 尾, tagged -2,
        /// -1, -3 and -4, surround the numbers, and the row is centered in panel_Package.
        /// </summary>
        public void MakerPGoodPage(int currentPage = 0)
        {
            if (main.pGoods_New1.MAX_PAGE == 0)
                return;
            ClearPage();
            if (currentTitle3 == null || currentTitle1 == null)
                return;
            if (isSearch || isOldSearch)
            {
                if (currentTitle1 == null)
                    return;
                // Search and downloaded views count pages from the first-level Goods_count, and
                // browsing counts them from the third-level one. The division rounds up: 25 goods
                // at 12 per page give 2 + 1 = 3 pages, and 24 give 2.
                DataMax = currentTitle1.Goods_count / main.pGoods_New1.MAX_PAGE + (currentTitle1.Goods_count % main.pGoods_New1.MAX_PAGE == 0 ? 0 : 1);
            }
            else
            {
                if (currentTitle3 == null)
                    return;
                DataMax = currentTitle3.Goods_count / main.pGoods_New1.MAX_PAGE + (currentTitle3.Goods_count % main.pGoods_New1.MAX_PAGE == 0 ? 0 : 1);
            }

            if (DataMax > pageShow)
            {
                // Head window: pages 0 to 12 shown as labels 1 to 13, followed by a disabled …
                // tagged 14.
                if (currentPage <= 6)
                {
                    min = 0;
                    max = pageShow-1;
                    for (int i = min; i < max; i++)
                    {
                        page.Add(MakerLablePage((i + 1) + "", i));
                    }

                    Label l = MakerLablePage("…", pageShow);
                    l.Enabled = false;
                    page.Add(l);
                }
                else if (currentPage > 6 && currentPage != 0 && currentPage < DataMax - 7)
                {
                    // Middle window: a leading …, then pages currentPage - 6 to currentPage + 6
                    // (13 labels), then a trailing …. Example: DataMax 30 and currentPage 10 give
                    // min 4 and max 17, shown as labels 5 to 17. When currentPage equals the
                    // previous min, the previous window moves 6 pages down instead.
                    Label l1 = MakerLablePage("…", 1);
                    l1.Enabled = false;
                    page.Add(l1);
                    if (currentPage == min)
                    {
                        min = min - 6;
                        max = max - 6;
                    }
                    else
                    {
                        min = currentPage - pageShow + 8;
                        max = currentPage + 7;
                    }

                    for (int i = min; i < max; i++)
                    {
                        page.Add(MakerLablePage((i + 1) + "", i));
                    }
                    Label l2 = MakerLablePage("…", currentPage + 2);
                    l2.Enabled = false;
                    page.Add(l2);
                }
                else if (currentPage >= DataMax - 7)
                {
                    // Tail window: a leading …, then the last 13 pages. Example: DataMax 30 gives
                    // pages 17 to 29, shown as labels 18 to 30.
                    Label l1 = MakerLablePage("…", 1);
                    l1.Enabled = false;

                    page.Add(l1);
                    min = DataMax - 13;
                    max = DataMax;
                    for (int i = min; i < max; i++)
                    {
                        page.Add(MakerLablePage((i + 1) + "", i));
                    }
                }
            }
            else
            {
                for (int i = 0; i < DataMax; i++)
                {
                    page.Add(MakerLablePage((i + 1) + "", i));
                }
            }


            // With one page or none, labels are built but none is added to the panel, and
            // PageIndex stays at the 0 that ClearPage set.
            if (DataMax <= 1)
                return;

            int span = 4;
            if (DataMax < PageMax)
            {
               
                // The two leading navigation labels shift each numbered label by 2 places in page,
                // or by 3 when a leading … exists. The highlight indexes here and in
                // updateLabeIndex depend on this layout.
                page.Insert(0, MakerLablePage("<", -1, true));
                page.Insert(0, MakerLablePage("首", -2, true));
                page.Add(MakerLablePage(">", -3, true));
                page.Add(MakerLablePage("尾", -4, true));

                int t = GetLableWidth(page.ToArray(), span);

                int startX = (main.panel_Package.Width - t) / 2;
                for (int i = 0; i < page.Count; i++)
                {
                    Label l = page[i];

                    // Search and downloaded views place the pager 5 pixels from the top; other
                    // views center it vertically.
                    LabelY = (isSearch|| isOldSearch)?5: (main.panel_Package.Height - l.Height) / 2;
                    l.Location = new Point(startX, LabelY);
                    startX = startX + l.Width+ span;
                    // 首 and 尾 are moved 1 pixel inward.
                    switch (l.Text)
                    {
                        case "首":
                            l.Location = new Point(l.Location.X + 1, l.Location.Y);
                            break;
                        case "尾":
                            l.Location = new Point(l.Location.X - 1, l.Location.Y);
                            break;
                    }

                    main.panel_Package.Controls.Add(l);
                } 
                // Example: DataMax 30, currentPage 10 and isUpdate set give min 4, so page[10 - 4
                // + 3] = page[9] is highlighted. That is label 11, after 首, <, … and labels 5 to
                // 10.
                PageIndex = currentPage;

                // Past the head window (min != 0) a leading "…" comes first, as in updateLabeIndex.
                if (currentPage == 0 || isUpdate)
                    lBeSelect(page[DataMax > pageShow && min != 0 ? currentPage - min + 3 : currentPage + 2], true);
            }
            else
            {
                PageIndex = currentPage;
                // minid is where the window of PageMax labels starts: at PageIndex - 1, or at
                // page.Count - PageMax when the remaining labels would not fill the window.
                int minid = page.Count - PageIndex <= PageMax ? page.Count - PageMax : PageIndex;
                minid = minid >= 1 && minid != (page.Count - PageMax) ? minid - 1 : minid;


                tempLabelList = new List<Label>();
                for (int i = 0; i < PageMax; i++)
                {
                    Label l = page[minid + i];
                    tempLabelList.Add(l);
                }

            

                tempLabelList.Insert(0, MakerLablePage("<<", -1, true));
                tempLabelList.Insert(0, MakerLablePage("首", -2, true));
                tempLabelList.Add(MakerLablePage(">>", -3, true));
                tempLabelList.Add(MakerLablePage("尾", -4, true));


                lBeSelect(page[PageIndex], true);

                int t = GetLableWidth(tempLabelList.ToArray(), span);

                int startX = (main.panel_Package.Width - t) / 2;
                for (int i = 0; i < tempLabelList.Count; i++)
                {
                    Label l = tempLabelList[i];
                    l.Location = new Point(startX, LabelY);
                    startX = startX + l.Width + span;

                    main.panel_Package.Controls.Add(l);
                }
            }
        }



        /// <summary>
        /// Tag holds a page index or a navigation code. When highlighted, indexes 0 and above use
        /// fanye_bg1, codes -2 and -4 use fanye_bg3, and other negative codes use fanye_bg5.
        /// Unhighlighted labels get gray text and fanye_bg2 whatever the tag. A Tag that is not an
        /// int makes the cast throw.
        /// </summary>
        private void lBeSelect(Label l, bool isOpen)
        {
            int item = (int)l.Tag;
            if (isOpen)
            {
                l.ForeColor = Color.White;
                if (item >= 0)
                {
                    l.Image = (Image)Properties.Resources.fanye_bg1;
                }
                else
                {
                    if (item == -2)
                        l.Image = (Image)Properties.Resources.fanye_bg3;
                    else if (item == -4)
                        l.Image = (Image)Properties.Resources.fanye_bg3;
                    else
                        l.Image = (Image)Properties.Resources.fanye_bg5;
                }
            }
            else
            {
                l.ForeColor = Color.FromArgb(126, 137, 146);
                if (item >= 0)
                {
                    l.Image = (Image)Properties.Resources.fanye_bg2;
                }
                else
                {
                    if (item == -2)
                        l.Image = (Image)Properties.Resources.fanye_bg2;
                    else if (item == -4)
                        l.Image = (Image)Properties.Resources.fanye_bg2;
                    else
                        l.Image = (Image)Properties.Resources.fanye_bg2;
                }
            }
        }
        /// <summary>
        /// Creates one pager label with 11-point 宋体 text and Tag set to the page index or
        /// navigation code. It is drawn unhighlighted and wired to l_Click. Navigation labels
        /// (isText) are sized to their text plus 10 pixels, and page numbers get a width of 29.
        /// AutoSize is switched off after PreferredSize is read, so the chosen size stays.
        /// </summary>
        private Label MakerLablePage(string msg, int index, bool isText = false)
        {
            Label l1 = new Label();
            l1.Text = msg;
            l1.Font = new Font("宋体", 11);
            l1.ForeColor = Color.White;
            l1.AutoSize = true;
            l1.Width = isText ? l1.PreferredSize.Width + 10 : 29;
            l1.Height = 32;
            l1.Tag = index;
            l1.AutoSize = false;
            l1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            lBeSelect(l1, false);
            l1.Cursor = Cursors.Hand;
            l1.Click += new EventHandler(l_Click);
            return l1;
        }

        /// <summary>
        /// Clicking the current page does nothing. Otherwise the click is logged with cat's type
        /// and name, and updateLabeIndex makes the move. Navigation labels carry negative tags, so
        /// they never equal PageIndex here.
        /// </summary>
        private void l_Click(object sender, EventArgs e)
        {
            if (main.paperDoll1.isSaving)
                return;

            Label l = (Label)sender;
           

            int index = (int)l.Tag;

            if (PageIndex == index)
                return;

            LogClass.AddLog(LogClass.操作类型.鼠标按下, l.Text, "翻页-素材库-" + cat.Cate_name + ":" + cat.Name);
            updateLabeIndex(index);
        }

        /// <summary>
        /// Moves to page index, where -1, -2, -3 and -4 mean previous, first, next and last. It
        /// returns early at either end, and also for the current page outside classify mode.
        /// Highlights are cleared and the pager is rebuilt when the target reaches the edge of the
        /// shown window. The target is then highlighted and PageIndex set, the page's goods are
        /// shown from cache or requested according to the mode, and pGoods_New1 moves to that page.
        /// </summary>
        public void updateLabeIndex(int index)
        {
            switch (index)
            {
                case -1:
                case -2:
                    if (PageIndex == 0)
                        return;
                    break;
                case -3:
                case -4:

                    if (PageIndex == DataMax - 1)
                        return;
                    break;
                default:
                    if (!isClassify&&index == PageIndex)
                        return;
                    break;
            }
            foreach (Label p in page)
            {
                lBeSelect(p, false);
            }
            if (index >= 0)
            {
                if (DataMax > pageShow)
                {
                    // Moving forward: a target within the last 7 pages rebuilds as the tail window
                    // unless that window is already shown (max == DataMax). A target equal to
                    // page[page.Count - 4], the last numbered label before the trailing …, > and
                    // 尾, rebuilds a middle window around itself.
                    if (index >= DataMax - 7)
                    {
                        if (max != DataMax)
                            MakerPGoodPage(index);
                    }
                    else if ((index + 1).ToString() == page[page.Count - 4].Text && index < DataMax - 7)
                        MakerPGoodPage(index);
                    // Moving back: a target within the first 6 pages returns to the head window if
                    // it is not already shown (min != 0). A target equal to page[3], the first
                    // number after 首, < and …, rebuilds around itself. Example: with a window of
                    // pages 10 to 22, a click on label 11 (index 10) rebuilds with min 4 and
                    // highlights page[9].
                    if (index <= 5)
                    {
                        if (min != 0)
                            MakerPGoodPage(index);
                    }
                    else if ((index + 1).ToString() == page[3].Text && index > 5)
                        MakerPGoodPage(index);
                    if (min != 0)
                        lBeSelect(page[index - min + 3], true);
                    else
                        lBeSelect(page[index - min + 2], true);
                }
                else
                    lBeSelect(page[index + 2], true);
            }
            else
            {
                // Previous stays on page 0 at the start and otherwise follows the backward edge
                // rules.
                if (index == -1)
                {
                    if (PageIndex > 0)
                        index = PageIndex - 1;
                    else
                        index = 0;



                    if (DataMax > pageShow)
                    {
                        if (index <= 5)
                        {
                            if (min != 0)
                                MakerPGoodPage(index);
                        }
                        else if ((index + 1).ToString() == page[3].Text && index > 5)
                            MakerPGoodPage(index);
                        if (min != 0)
                            lBeSelect(page[index - min + 3], true);
                        else
                            lBeSelect(page[index - min + 2], true);
                    }
                    else
                        lBeSelect(page[index + 2], true);
                }
                else if (index == -2)
                {
                    // First rebuilds the head window when the pager is windowed, then highlights
                    // page[2], the first number after 首 and <.
                    index = 0;
                    if (DataMax > pageShow)
                        MakerPGoodPage(index);
                    lBeSelect(page[2], true);
                }
                else if (index == -3)
                {
                    // Next stops at the last page and follows the forward edge rules.
                    if (PageIndex < DataMax - 1)
                        index = PageIndex + 1;
                    else
                        index = DataMax - 1;

                    if (DataMax > pageShow)
                    {
                        if (index >= DataMax - 7)
                        {
                            if (max != DataMax)
                                MakerPGoodPage(index);
                        }
                        else if ((index + 1).ToString() == page[page.Count - 4].Text && index < DataMax - 7)
                        {
                            MakerPGoodPage(index);
                        }
                        if (min != 0)
                            lBeSelect(page[index - min + 3], true);
                        else
                            lBeSelect(page[index - min + 2], true);
                    }
                    else
                        lBeSelect(page[index + 2], true);
                }
                else if (index == -4)
                {
                    // Last rebuilds the tail window when the pager is windowed, then highlights
                    // page[page.Count - 3], the label just before > and 尾.
                    index = DataMax - 1;
                    if (DataMax > pageShow)
                        MakerPGoodPage(index);
                    lBeSelect(page[page.Count - 3], true);
                }
            }
            PageIndex = index;


            // In downloaded mode a cached page is used only when its length matches the expected
            // size: MAX_PAGE for full pages and the remainder for the last page. Otherwise the
            // page is requested again. Example: 30 downloaded items at 12 per page give m 2 and a
            // remainder of 6, so page 2 must hold 6 goods and pages 0 and 1 hold 12 each.
            if (isOldSearch)
            {
                int count = 0;
                int m = 0;
                int n = 0;
                List<OldGoodsItem> Old = new List<OldGoodsItem>();
                Old = (List<OldGoodsItem>)TempVar.MallNew.OldbelongHt[currentTitle1.Id];
                count = Old.Count % main.pGoods_New1.MAX_PAGE;
                m = Old.Count / main.pGoods_New1.MAX_PAGE;

                if (TempVar.Cache.Get_Msg("old_" + currentTitle1.Id + "_" + PageIndex) != null)
                {
                    isDataChanging = true;
                    List<MallClassNew.Good> list = (List<MallClassNew.Good>)TempVar.Cache.Get_Msg("old_" + currentTitle1.Id + "_" + PageIndex);
                    n = PageIndex == m? count>0?count : main.pGoods_New1.MAX_PAGE : main.pGoods_New1.MAX_PAGE;

                    if (n == list.Count)
                        main.pGoods_New1.BulidList(list);
                    else
                        TempVar.MallNew.oldGoodsSearch(currentTitle1.Id, currentTitle1.Cate_name, main.pGoods_New1.MAX_PAGE, PageIndex);
                }
                else
                    TempVar.MallNew.oldGoodsSearch(currentTitle1.Id, currentTitle1.Cate_name, main.pGoods_New1.MAX_PAGE, PageIndex);
            }
            else if (isSearch)
            {
                // In search mode, searchPage lets MallNew_SearchGoodsOver redraw under the same
                // first-level title. A cached page is shown at once, together with its cached id
                // list when there is one. Otherwise the search runs with the first-level type when
                // searching is set, and with the third-level type when it is not.
                searchPage = true;
                string serach = main.txtSearchText.Text.Trim();
                if (TempVar.Cache.Get_Msg(serach + "_" + currentTitle1.Id + "_" + PageIndex) != null)
                {
                    if (TempVar.Cache.Get_Msg(serach + "_cid_" + currentTitle1.Id + "_" + PageIndex) != null)
                    {
                        TempVar.MallNew.searchList = (List<MallClassNew.searchItem>)TempVar.Cache.Get_Msg(serach + "_cid_" + currentTitle1.Id + "_" + PageIndex);
                    }
                    
                    List<MallClassNew.Good> list = (List<MallClassNew.Good>)TempVar.Cache.Get_Msg(serach + "_" + currentTitle1.Id + "_" + PageIndex);
                    isDataChanging = true;
                    main.pGoods_New1.BulidList(list);
                }
                else
                {
                    if (searching)
                        TempVar.MallNew.SerachGoods(serach, currentTitle1.Id, currentTitle1.Cate_name, main.pGoods_New1.MAX_PAGE, PageIndex);
                    else
                        TempVar.MallNew.SerachGoods(serach, currentTitle1.Id, currentTitle3.Cate_name, main.pGoods_New1.MAX_PAGE, PageIndex);
                }
            }
            else
            {
                // While browsing, cached pages are keyed by parent id, category id and page. A
                // cache hit is deep-copied into GList and shown. A miss is requested and drawn
                // when AftQCGoods_eventSuccess finds it still belongs to cat.
                if (TempVar.Cache.Get_Msg("c_" + currentTitle3.Parent_id + "_" + currentTitle3.Id + "_page_" + PageIndex) != null)
                {
                    if (TempVar.Cache.Get_Msg("cid_" + currentTitle3.Parent_id + "_" + currentTitle3.Id + "_page_" + PageIndex) != null)
                    {
                        TempVar.MallNew.searchList = (List<MallClassNew.searchItem>)TempVar.Cache.Get_Msg("cid_" + currentTitle3.Parent_id + "_" + currentTitle3.Id + "_page_" + PageIndex);
                    }
                    List<MallClassNew.Good> list = (List<MallClassNew.Good>)TempVar.Cache.Get_Msg("c_" + currentTitle3.Parent_id + "_" + currentTitle3.Id + "_page_" + PageIndex);
                    GList = (List<MallClassNew.Good>)ProjectClass.DeepCopy(list);
                    isDataChanging = true;
                    main.pGoods_New1.BulidList(list);
                }
                else
                {
                    if (isClassify)
                        UpDateGoods(currentTitle3, false, PageIndex, true);
                    else
                        UpDateGoods(currentTitle3, false, PageIndex);
                }
            }
            //大封面转换
            if (isClassify)
                main.pGoods_New1.ToIndex(PageIndex, cfgid);
            else
                main.pGoods_New1.ToIndex(PageIndex);
        }





        /// <summary>
        /// Fully redraws the goods grid and pager for GList. It first works out how many items fit
        /// per row and column in both list views. It then picks the page and offset to select,
        /// rebuilds the pager at that page, fills pGoods_New1 and selects the item. The grid sizes
        /// are stored only after a redraw that runs to the end.
        /// </summary>
        public void GetPGoodsData()
        {
            if(main.pGoods_New1.SPAN==0&&main.pGoods_New1.CSPAN==0&&main.pGoods_New1.MAX_PAGE==0)
                return;
            int selectOffset;       //选中的索引相对值
            int selectPage;       //选中的索引页
            int padding = 0;

            //=====================计算一行列多少个========================
            int col = (main.pGoods_New1.Width + padding) / main.pGoods_New1.SPAN;    //一行多少个
            int row = (main.pGoods_New1.Height + padding) / main.pGoods_New1.CSPAN;    //区域行数

            int col2 = (main.cGoods_New1.Width + padding) / main.cGoods_New1.SPAN;    //一行多少个
            int row2 = (main.cGoods_New1.Height + padding) / main.cGoods_New1.CSPAN;    //区域行数


            // Skips the redraw when both grids keep their size, no data change is pending and the
            // type is unchanged. Example: a view 806 pixels wide with SPAN 201 holds 4 columns, so
            // widening it to 820 still gives 4 and does nothing.
            if (col == lastCol && row == lastRow && col2 == lastCol2 && row2 == lastRow2 &&!isDataChanging && type==beforeType)
                return;

              

            isDataChanging = false;
            main.cGoods_New1.main = main;
            main.pGoods_New1.main = main;
            main.pGoods_New1.Visible = true;
            main.pGoods_New1.type = main.cGoods_New1.type = type;

            beforeType = type;
            //==============================================================
            int allIndex = main.pGoods_New1.PageIndex * main.pGoods_New1.MAX_PAGE + main.pGoods_New1.SelectIndex; //当前选中的索引值



            //方便取值 
            UpdateMax(type);

            // In classify mode, the target item cfgid is located in GList so its page and offset
            // can be selected. If it is not found, goodIndex ends at the count of non-null goods.
            if (isClassify&&GList!=null&&GList.Count>0)
            {
                int goodIndex = 0;
                foreach (MallClassNew.Good g in GList)
                {
                    if (g != null)
                    {
                        if (g.Id == cfgid)
                        {
                            break;
                        }
                        goodIndex++;
                    }
                }
                     // Example in classify mode: the target found as the 15th non-null good
                     // (goodIndex 14) with MAX_PAGE 12 gives page 1, offset 2.
                     allIndex=goodIndex;
                     selectOffset = GList == null || GList.Count <= 0 ? 0 : (allIndex) % main.pGoods_New1.MAX_PAGE;
                     selectPage = GList == null || GList.Count <= 0 ? 0 : (allIndex) / main.pGoods_New1.MAX_PAGE;
            }
            else
            {
                     // allIndex is the page times MAX_PAGE plus the selected item's offset.
                     // Example: page 2, MAX_PAGE 12 and SelectIndex 5 give 29, which maps back to
                     // page 2, offset 5. Outside classify mode it is used only when isUpdate is
                     // set; otherwise the selection is page 0, offset 0.
                     selectOffset = isUpdate && GList != null && GList.Count > 0 ? (allIndex) % main.pGoods_New1.MAX_PAGE : 0;    //章节内偏移索引
                     selectPage = isUpdate && GList != null && GList.Count > 0 ? (allIndex) / main.pGoods_New1.MAX_PAGE : 0;
            }

            main.pGoods_New1.Scrollable = false;
            MakerPGoodPage(selectPage);

            //测试是否是礼物图标合并类型
            bool isMerge = false;
            // isMerge is passed to init when the second-level category name contains 配音.
            if (currentTitle2 != null)
            {
                isMerge = currentTitle2.Name.IndexOf("配音") != -1 ? true : false;
            }


            //小素材
            main.pGoods_New1.init(GList, selectPage, isMerge);

            if (GList == null || GList.Count == 0)
            {
                main.cGoods_New1.Items.Clear();
            }



            if (GList != null && GList.Count > 0)
            {
                if (selectOffset == -1)
                    return;
                // An offset past the items actually shown falls back to the first item. An empty
                // view returns before selecting, which leaves the stored grid sizes unchanged, so
                // the next call redraws.
                if (selectOffset >= main.pGoods_New1.Items.Count)
                    selectOffset = 0;
                main.pGoods_New1.TempSelectIndex = -1;
                if (main.pGoods_New1.Items.Count <= 0)
                    return;
                main.pGoods_New1.Items[selectOffset].Focused = true;
                main.pGoods_New1.Items[selectOffset].Selected = true;
                main.pGoods_New1.SelectIndex = selectOffset;
            }
            main.pGoodLabel.Visible = false;

            lastCol2 = col2;
            lastRow2 = row2;
            lastCol = col;
            lastRow = row;
            isUpdate = false;
        }


       
        #region 不同分类尺寸更新
        /// <summary>
        /// List-style sizes for the bgm type, using 197 by 40 cells. updateMAX_PAGE replaces the
        /// fixed MAX_PAGE of 39 with however many cells fit.
        /// </summary>
        private void UpdateBGM()
        {
            main.pGoods_New1.View = View.LargeIcon;
            main.cGoods_New1.View = View.LargeIcon;

            //小素材
            main.pGoods_New1.MAX_PAGE = 39;
            main.pGoods_New1.imageList1.ImageSize = new Size(197, 20);
            main.pGoods_New1.SPAN = 197;
            main.pGoods_New1.CSPAN = 40;
            main.pGoods_New1.PWidth = 197;
            main.pGoods_New1.PHeight = 40;
            main.pGoods_New1.Scrollable = false;

            //大素材  
            main.cGoods_New1.SPAN = 257;
            main.cGoods_New1.CSPAN = 35;
            main.cGoods_New1.imageList1.ImageSize = new Size(251, 15);
            main.cGoods_New1.AutoArrange = true;
            main.pGoods_New1.AutoArrange = true;

            updateMAX_PAGE();
        }
        /// <summary>
        /// Applies the same sizes as UpdateBGM, here for the se type.
        /// </summary>
        private void UpdateSE()
        {
            main.pGoods_New1.View = View.LargeIcon;
            main.cGoods_New1.View = View.LargeIcon;

            //小素材
            main.pGoods_New1.MAX_PAGE = 39;
            main.pGoods_New1.imageList1.ImageSize = new Size(197, 20);
            main.pGoods_New1.SPAN = 197;
            main.pGoods_New1.CSPAN = 40;
            main.pGoods_New1.PWidth = 197;
            main.pGoods_New1.PHeight = 40;
            main.pGoods_New1.Scrollable = false;

            //大素材  
            main.cGoods_New1.SPAN = 257;
            main.cGoods_New1.CSPAN = 35;
            main.cGoods_New1.imageList1.ImageSize = new Size(251, 15);
            main.cGoods_New1.AutoArrange = true;
            main.pGoods_New1.AutoArrange = true;

            updateMAX_PAGE();
        }
        /// <summary>
        /// Used for both the background and oui types. Downloaded mode gives the small view taller
        /// cells, 209 by 175 instead of 201 by 135.
        /// </summary>
        private void UpdateBackGround()
        {
            main.pGoods_New1.View = View.LargeIcon;
            main.cGoods_New1.View = View.LargeIcon;
            //小素材
            main.pGoods_New1.MAX_PAGE = 12;
            if (isOldSearch)
            {
                main.pGoods_New1.imageList1.ImageSize = new Size(189, 155);
                main.pGoods_New1.SPAN = 209;
                main.pGoods_New1.CSPAN = 175;
                main.pGoods_New1.PWidth = 189;
                main.pGoods_New1.PHeight = 105;
            }
            else
            {
                main.pGoods_New1.imageList1.ImageSize = new Size(189, 105);
                main.pGoods_New1.SPAN = 201;
                main.pGoods_New1.CSPAN = 135;
                main.pGoods_New1.PWidth = 189;
                main.pGoods_New1.PHeight = 105;
            }

            main.pGoods_New1.Scrollable = false;


            //大素材  
            main.cGoods_New1.SPAN = 241;
            main.cGoods_New1.CSPAN = 142;
            main.cGoods_New1.imageList1.ImageSize = new Size(235, 132);
            main.cGoods_New1.AutoArrange = true;
            main.pGoods_New1.AutoArrange = true;

            updateMAX_PAGE();
        }
        /// <summary>
        /// Portrait cells for the half type, with larger cells in downloaded mode. MAX_PAGE is then
        /// recomputed from the view size.
        /// </summary>
        private void UpdateHalf()
        {
            main.pGoods_New1.Scrollable = false;
            main.pGoods_New1.View = View.LargeIcon;
            main.cGoods_New1.View = View.LargeIcon;
            //小素材
            main.pGoods_New1.MAX_PAGE = 15;

            if (isOldSearch)
            {
                main.pGoods_New1.imageList1.ImageSize = new Size(129, 235);
                main.pGoods_New1.SPAN = 149;
                main.pGoods_New1.CSPAN = 256;
                main.pGoods_New1.PWidth = 129;
                main.pGoods_New1.PHeight = 186;
            }
            else
            {
                main.pGoods_New1.imageList1.ImageSize = new Size(109, 166);
                main.pGoods_New1.SPAN = 121;
                main.pGoods_New1.CSPAN = 181;
                main.pGoods_New1.PWidth = 109;
                main.pGoods_New1.PHeight = 166;
            }

            //大素材  
            main.cGoods_New1.SPAN = 86;
            main.cGoods_New1.CSPAN = 130;
            main.cGoods_New1.imageList1.ImageSize = new Size(80, 120);
            main.cGoods_New1.AutoArrange = true;
            main.pGoods_New1.AutoArrange = true;

            updateMAX_PAGE();
        }
        /// <summary>
        /// Unlike the other size methods it does not call updateMAX_PAGE, so MAX_PAGE stays 12
        /// whatever the view size.
        /// </summary>
        private void UPdateOUI()
        {
            main.pGoods_New1.View = View.LargeIcon;
            main.cGoods_New1.View = View.LargeIcon;
            //小素材
            main.pGoods_New1.MAX_PAGE = 12;
            main.pGoods_New1.imageList1.ImageSize = new Size(189, 105);
            main.pGoods_New1.SPAN = 201;
            main.pGoods_New1.CSPAN = 120;
            main.pGoods_New1.PWidth = 189;
            main.pGoods_New1.PHeight = 105;
            main.pGoods_New1.Scrollable = false;


            //大素材  
            main.cGoods_New1.SPAN = 237;
            main.cGoods_New1.CSPAN = 140;
            main.cGoods_New1.imageList1.ImageSize = new Size(231, 130);
            main.cGoods_New1.AutoArrange = true;
            main.pGoods_New1.AutoArrange = true;

        }
        /// <summary>
        /// Square 109-pixel cells for the face type, or 189 by 200 cells in downloaded mode.
        /// MAX_PAGE is then recomputed.
        /// </summary>
        private void UpdateFace()
        {
            main.pGoods_New1.View = View.LargeIcon;
            main.cGoods_New1.View = View.LargeIcon;

            //小素材
            main.pGoods_New1.Scrollable = false;
            main.pGoods_New1.MAX_PAGE = 20;

            if (isOldSearch)
            {
                main.pGoods_New1.imageList1.ImageSize = new Size(189, 200);
                main.pGoods_New1.SPAN = 209;
                main.pGoods_New1.CSPAN = 270;
                main.pGoods_New1.PWidth = 189;
                main.pGoods_New1.PHeight = 200;
            }
            else
            {
                main.pGoods_New1.imageList1.ImageSize = new Size(109, 109);
                main.pGoods_New1.SPAN = 121;
                main.pGoods_New1.CSPAN = 124;
                main.pGoods_New1.PWidth = 109;
                main.pGoods_New1.PHeight = 109;
            }

            //大素材  
            main.cGoods_New1.SPAN = 86;
            main.cGoods_New1.CSPAN = 90;
            main.cGoods_New1.imageList1.ImageSize = new Size(80, 80);
            main.cGoods_New1.AutoArrange = true;
            main.pGoods_New1.AutoArrange = true;

            updateMAX_PAGE();
        }


        /// <summary>
        /// Example: a view 806 by 405 with SPAN 201 and CSPAN 135 holds 4 × 3 = 12 cells. A view
        /// smaller than one cell gives 0, and MakerPGoodPage then draws no pager.
        /// </summary>
        public void updateMAX_PAGE()
        {
            int col = (main.pGoods_New1.Width) / main.pGoods_New1.SPAN;
            int row = (main.pGoods_New1.Height) / main.pGoods_New1.CSPAN;
            main.pGoods_New1.MAX_PAGE = col * row;
        }

        #endregion


        /// <summary>
        /// 数据定位
        /// </summary>
        public void dataPosition()
        {
            // Selects a first-level title, which cascades down through the lower levels. During a
            // restore (isInit), the saved Title1 id is matched by position in CateList[0] and that
            // title is clicked, or the first title if there is no match. Outside a restore the
            // first title is clicked. The positions line up because Title1Make builds the titles
            // in list order.
            if (title1List != null && title1List.Count > 0)
            {
                if (TempVar.MallNew.titleName["Title1"] != null && TempVar.MallNew.CateList[0] != null && isInit)
                {
                    List<MallClassNew.Category> cList = (List<MallClassNew.Category>)TempVar.MallNew.CateList[0];
                    for (int i = 0; i < cList.Count; i++)
                    {
                        if ((int)TempVar.MallNew.titleName["Title1"] == cList[i].Id)
                        {
                            Title1_Click(title1List[i], new EventArgs());
                            break;
                        }
                        if (i == cList.Count - 1)
                            Title1_Click(title1List[0], new EventArgs());
                    }
                }
                else
                    Title1_Click(title1List[0], new EventArgs());
            }
        }
        public static bool GoodsOver = false;


        /// <summary>
        /// Static, so downloaded mode is shared by every instance. oldGoods sets it, and
        /// return_click and GoodsClassify clear it.
        /// </summary>
        public  static  bool  isOldSearch=false;

        #region 本地搜索素材

        /// <summary>
        /// Id of the last clicked third-level category, set by Title3_Click.
        /// </summary>
        public static int cid = 0;
        /// <summary>
        /// Targets for GoodsClassify: cfcid is the third-level id, cfsmallid the second-level id,
        /// cfBigid the first-level id, and cfgid the goods item to select once loaded.
        /// </summary>
        public static int cfcid = 0;
        public static int cfgid = 0;
        public static int cfsmallid = 0;
        public static int cfBigid = 0;

        public static bool isClassify = false;    //分类 true 执行分类相关的代码 其他不使用
        public static bool isSearch = false;    //本地搜索

        /// <summary>
        /// True while a search request is running, so searchGoods shows a wait message instead of
        /// starting another.
        /// </summary>
        private bool isSearching = false;

        private bool searching=false; //是否按当前分类搜索

        /// <summary>
        /// Text of the last search started. Together with searchbefor, it lets searchGoods skip
        /// repeating the same text under the same first-level title.
        /// </summary>
        private string befoSearch = "";

        /// <summary>
        /// Text used to read results back from the cache in MallNew_SearchGoodsOver.
        /// </summary>
        private string serchText = "";

        //保存面板实时宽度
        private int LMWidth = 0;
        public int DeWidth = 0;
        /// <summary>
        /// First-level id of the last search shown, or 0 when none is shown.
        /// </summary>
        private int searchbefor = 0;
        private List<MallClassNew.Good> tem= new List<MallClassNew.Good>();

        /// <summary>
        /// 搜索页
        /// </summary>
        public void searchGoods()
        {
            // Starts a search for the trimmed search text under the current first-level title, and
            // empty text does nothing. The result count is requested first.
            // AftSearchGCount_eventSuccess stores it as the first-level Goods_count for paging,
            // then shows cached results or runs the search. panelLeftMiddle is widened by the
            // author column's width, which MallNew_SearchGoodsOver hides.
            searchPage = false;
            PageIndex = 0;
            main.lab_AuthorName.Text = "";
            main.lab_counts.Text = "";
            if (main.txtSearchText.Text.Trim() == "")
                return;
            
            if (isSearching)
            {
                main.lblShowText.Text = "【正在搜索中，请稍候】";
                main.txtSearchText.Enabled = false;
            }

            else
            {
                main.txtSearchText.Enabled = true;
                isSearching = isSearch = true;
                string s = main.txtSearchText.Text.Trim();
                serchText = s;

                main.cGoods_New1.isSearch = true;
                main.cGoods_New1.searchText = s;

                // The same text under the same first-level title as the last search shown reloads
                // nothing.
                if (s == befoSearch&&currentTitle1.Id==searchbefor)
                {
                    isSearching = false;
                    return;
                }
                // searchbefor is reset so that MallNew_SearchGoodsOver does not skip this new
                // search.
                searchbefor = 0;
                befoSearch = s;

                main.panelLeftMiddle.Width = LMWidth + main.panel_Author.Width;
                UpdateMax(currentTitle1.Cate_name);

                if (TempVar.Cache.Get_Msg(s + "_" + currentTitle1.Id + "_" + PageIndex) != null)
                {
                    if (TempVar.Cache.Get_Msg(s + "_cid_" + currentTitle1.Id + "_" + PageIndex) != null)
                    {
                        TempVar.MallNew.searchList = (List<MallClassNew.searchItem>)TempVar.Cache.Get_Msg(s + "_cid_" + currentTitle1.Id + "_" + PageIndex);
                    }
                    isDataChanging = true;
                    tem = (List<MallClassNew.Good>)TempVar.Cache.Get_Msg(s + "_" + currentTitle1.Id + "_" + PageIndex);
                    isSearching = false;
                    SearchGoodsCount(s, currentTitle1, true);
                }
                else
                {
                    SearchGoodsCount(s, currentTitle1);
                }
            }
        }
        /// <summary>
        /// Shows search results for the current page. It skips a repeat for the title already shown
        /// unless a page change set searchPage. The author column is hidden by moving
        /// panelLeftMiddle left by its width, and the text panel with its return button is shown.
        /// Results come from the cache key {text}_{first-level id}_{page}, and when none are found
        /// the list and pager are cleared and a no-result message is shown. searching is then set,
        /// so later requests use the first-level type.
        /// </summary>
        private void MallNew_SearchGoodsOver(object sender, bool e)
        {

            if (currentTitle1.Id == searchbefor&&!searchPage)
                return;
            searchbefor = currentTitle1.Id;
            main.panel_Author.Visible = false;
            main.panel_Text.Visible = true;
            main.Return_Text.BringToFront();//放到最前面
            main.panel_Title2.Visible = false;
            main.panelLeftMiddle.Location = new Point(-main.panel_Author.Width, 0);
            tem = (List<MallClassNew.Good>)TempVar.Cache.Get_Msg(serchText + "_" + currentTitle1.Id  + "_" + PageIndex);
            if (tem != null)
            {
                GoodInit(tem, currentTitle1.Cate_name);
                main.lblShowText.Text = "【" + befoSearch + "】" + (tem.Count > 0 ? " 搜索结果" : "没有找到当前分类下相关的素材，切换分类或换个搜索内容试试");
            }
            else
            {
                ClearPage();
                main.pGoods_New1.init(new List<MallClassNew.Good>(), 0);
                main.lblShowText.Text = "【" + befoSearch + "】没有找到当前分类下相关的素材，切换分类或换个搜索内容试试";
            }
            isSearching = false;
            searching = true;
        }


        MallClassNew.Good gd;




        /// <summary>
        /// isCount travels in the task's Tag and tells the reply handler that the results are
        /// already cached. Before a search has been shown (searching is false), the type comes from
        /// the current third-level category, so currentTitle3 must be set. Exceptions while
        /// building the request are dropped.
        /// </summary>
        public void SearchGoodsCount(string serchText, MallClassNew.Category cate, bool isCount = false)
        {
            try
            {
                string url = "";

                // The count is scoped by the same type as the results query (SerachGoods).
                if (searching)
                {
                    url = TempVar.cgUrl + "/tool/goods_search/get_search_count?uid=" + TempVar.uInfo.UID + "&sessionid=" + TempVar.uInfo.SessionId + "&search=" + serchText + "&belong_type=" + cate.Cate_name + "&cid=" + cate.Id;
                }
                else
                {
                    url = TempVar.cgUrl + "/tool/goods_search/get_search_count?uid=" + TempVar.uInfo.UID + "&sessionid=" + TempVar.uInfo.SessionId + "&search=" + serchText + "&belong_type=" + currentTitle3.Cate_name + "&cid=" + cate.Id;
                }
                RENVALOR.AsyncTask.AsyncFetchurlTask aftsCount = new RENVALOR.AsyncTask.AsyncFetchurlTask();
                aftsCount.Tag = isCount;
                aftsCount.eventSuccess+=new RENVALOR.AsyncTaskEvent.TaskEventHandler(AftSearchGCount_eventSuccess);
                aftsCount.eventError += new RENVALOR.AsyncTaskEvent.TaskEventHandler(AftSearchGCount_eventError);
                aftsCount.load(url, false, false, "");
            }
            catch
            {
            }

        }

        /// <summary>
        /// On ret 1 the total becomes the first-level Goods_count, which MakerPGoodPage divides
        /// into pages. Cached results are shown directly. Otherwise the first page is requested and
        /// MallNew_SearchGoodsOver is subscribed for its reply. Any other ret goes to the error
        /// handler.
        /// </summary>
        public void AftSearchGCount_eventSuccess(RENVALOR.AsyncTaskEvent.TaskEvent t)
        {
            RENVALOR.AsyncTaskEvent.TaskEventFetchurl fu = (RENVALOR.AsyncTaskEvent.TaskEventFetchurl)t;

            Hashtable jsonHash = WebClass.jsonToHash(fu.content);


            if ((int)WebClass.JPropertyToObj(jsonHash["ret"], typeof(int)) == 1)
            {
                int total_count = Convert.ToInt32(jsonHash["total_count"].ToString());

                currentTitle1.Goods_count = total_count;


                if ((bool)t.Task.Tag)
                {
                    MallNew_SearchGoodsOver(null, true);

                }
                else
                {
                    if (searching)
                        TempVar.MallNew.SerachGoods(befoSearch, currentTitle1.Id, currentTitle1.Cate_name, main.pGoods_New1.MAX_PAGE, 0);
                    else
                        TempVar.MallNew.SerachGoods(befoSearch, currentTitle1.Id, currentTitle3.Cate_name, main.pGoods_New1.MAX_PAGE, 0);
                    TempVar.MallNew.SearchGoodsOver += new MallClassNew.SearchGoodsOverEvent(MallNew_SearchGoodsOver);
                }

            }
            else
            {
                AftSearchGCount_eventError(t);
            }
        }

        /// <summary>
        /// A failed or refused count ends the search, so the next one can start.
        /// </summary>
        private void AftSearchGCount_eventError(RENVALOR.AsyncTaskEvent.TaskEvent t)
        {
            isSearching = false;
        }


        #endregion

        #region 查询小分类
        /// <summary>
        /// 按PCID查询分类
        /// </summary>
        public void QueryCategoryByPcid(int pcid, int level)
        {
            // pcid 0 asks for the top-level list, and any other pcid asks for its children at the
            // given level. pcid and level ride in Tag, so AftQCategory_eventSuccess can file the
            // list and call Title1Make, Title2Make or Title3Make.
            RENVALOR.AsyncTask.AsyncFetchurlTask aftQCategory = new RENVALOR.AsyncTask.AsyncFetchurlTask();
            aftQCategory.eventError += new RENVALOR.AsyncTaskEvent.TaskEventHandler(AftQCategory_eventError);
            aftQCategory.eventSuccess += new RENVALOR.AsyncTaskEvent.TaskEventHandler(AftQCategory_eventSuccess);
            aftQCategory.Tag = new object[] { pcid, level };

            if (pcid == 0)
            {
                aftQCategory.load(TempVar.cgUrl + "/tool/goods_category/get_top_category_list?uid=" + TempVar.uInfo.UID + "&sessionid=" + TempVar.uInfo.SessionId, false, false, "");
            }
            else
            {
                aftQCategory.load(TempVar.cgUrl + "/tool/goods_category/get_child_category_list?uid=" + TempVar.uInfo.UID + "&sessionid=" + TempVar.uInfo.SessionId + "&cid=" + pcid + "&level=" + level, false, false, "");
            }
        }

        /// <summary>
        /// Stores the parsed list in CateList under pcid, adding or replacing the entry, so later
        /// clicks build from cache. Exceptions and ret values other than 1 end quietly with nothing
        /// built. A level outside 1 to 3 only fills the cache.
        /// </summary>
        public void AftQCategory_eventSuccess(RENVALOR.AsyncTaskEvent.TaskEvent t)
        {
            try
            {
                RENVALOR.AsyncTaskEvent.TaskEventFetchurl fu = (RENVALOR.AsyncTaskEvent.TaskEventFetchurl)t;

                Hashtable jsonHash = WebClass.jsonToHash(fu.content);


                if ((int)WebClass.JPropertyToObj(jsonHash["ret"], typeof(int)) == 1)
                {
                    object[] Tag = (object[])fu.Task.Tag;
                    int pcid = Convert.ToInt32(Tag[0].ToString());
                    int level = Convert.ToInt32(Tag[1].ToString());

                    List<MallClassNew.Category> cList = TempVar.MallNew.MakerCategoryList((JToken)jsonHash["list"]);
                    if (TempVar.MallNew.CateList[pcid] == null)
                    {
                        TempVar.MallNew.CateList.Add(pcid, cList);
                    }
                    else
                    {
                        TempVar.MallNew.CateList[pcid] = cList;
                    }

                    if (level == 1)      //设置一级标题显示
                    {
                        Title1Make(cList);
                    }
                    else if (level == 2)  //设置二级标题显示
                    {
                        Title2Make(cList);
                    }
                    else if (level == 3)  //设置三级标题显示
                    {
                        Title3Make(cList);
                    }
                }
                else
                {
                    AftQCategory_eventError(null);
                }
            }
            catch
            {
                AftQCategory_eventError(null);
            }

        }

        private void AftQCategory_eventError(RENVALOR.AsyncTaskEvent.TaskEvent t)
        {
        }
        #endregion



        #region  大素材记录浏览量
        /// <summary>
        /// Requests one page of goods. page is zero-based here and is sent as page + 1, with limit
        /// as the page size. With isUpdate, used for 本周更新 and 全部 whose ids -1 and -2 are synthetic,
        /// the request sends smallid, the parent id; otherwise it sends cid. Tag keeps cid,
        /// smallid, page and isClassfy for the reply.
        /// </summary>
        public void QueryGoodsByCid(int cid, int smallid, int count, int page = 0, int select_type = 2, bool isUpdate = false,bool isClassfy=false)
        {
            try
            {
                RENVALOR.AsyncTask.AsyncFetchurlTask aftQCGoods = new RENVALOR.AsyncTask.AsyncFetchurlTask();
                aftQCGoods.Tag = new object[] { cid, smallid, page,isClassfy };
                aftQCGoods.eventError += new RENVALOR.AsyncTaskEvent.TaskEventHandler(AftQCGoods_eventError);
                aftQCGoods.eventSuccess += new RENVALOR.AsyncTaskEvent.TaskEventHandler(AftQCGoods_eventSuccess);

                string url = TempVar.cgUrl + "/tool/goods_belongto_category/get_goodsinfo_by_categoryid?uid=" + TempVar.uInfo.UID + "&sessionid=" + TempVar.uInfo.SessionId + "&is_admin=1&page=" + (page + 1) + "&limit=" + count + "&select_type=" + select_type;
               
                if (!isUpdate)
                    url += "&cid=" + cid;
                else
                    url += "&cid=" + smallid;

                aftQCGoods.load(url, false, false, "");
            }
            catch
            {
            }


        }


        /// <summary>
        /// Caches the page under c_{smallid}_{cid}_page_{page}, the same key updateLabeIndex and
        /// AftGCount_eventSuccess read. The page is drawn only while it still belongs to cat, so a
        /// reply for a category the user has left is cached but not shown. Page 0 goes through
        /// GetPGoodsData and rebuilds the pager; later pages only replace the list. A successful
        /// reply ends classify mode.
        /// </summary>
        public void AftQCGoods_eventSuccess(RENVALOR.AsyncTaskEvent.TaskEvent t)
        {
            try
            {
                if (t == null)
                    return;
                RENVALOR.AsyncTaskEvent.TaskEventFetchurl fu = (RENVALOR.AsyncTaskEvent.TaskEventFetchurl)t;

                Hashtable jsonHash = WebClass.jsonToHash(fu.content);


                if ((int)WebClass.JPropertyToObj(jsonHash["ret"], typeof(int)) == 1)
                {
                    object[] Tag = (object[])fu.Task.Tag;
                    int page = Convert.ToInt32(Tag[2]);

                    if (GList != null)
                    {
                        GList.Clear();
                    }
                    GList = TempVar.MallNew.MakerGoodList((JToken)jsonHash["list"], Convert.ToInt32(Tag[1]), Convert.ToInt32(Tag[0]), page);
                    TempVar.Cache.Add_Msg("c_" + Tag[1] + "_" + Tag[0] + "_page_" + page, GList);
                    if (Convert.ToInt32(Tag[0]) == cat.Id && Convert.ToInt32(Tag[1]) == cat.Parent_id)
                    {
                        isDataChanging = true;
                        if (page != 0)
                        {
                            main.pGoods_New1.BulidList(GList);
                            if(!(bool)Tag[3])
                              main.pGoods_New1.ToIndex(PageIndex);
                        }
                        else
                            GetPGoodsData();
                    }

                    if (isClassify)
                        isClassify = false;
                }
                else
                {
                    AftQCGoods_eventError(null);
                }
            }
            catch
            {
                AftQCGoods_eventError(null);
            }
        }

        private void AftQCGoods_eventError(RENVALOR.AsyncTaskEvent.TaskEvent t)
        {
        }


        #endregion




        #region 素材包数量更新标签

        /// <summary>
        /// Requests a goods count, with the category riding in Tag. select_type defaults to 2 for a
        /// plain category, and UpDateGoods passes 1 or 0 for the synthetic entries.
        /// </summary>
        public void QueryCountByCid(MallClassNew.Category cate, int cid, int selectType = 2)
        {
            try
            {
                RENVALOR.AsyncTask.AsyncFetchurlTask aftGCount = new RENVALOR.AsyncTask.AsyncFetchurlTask();
                aftGCount.Tag = cate;
                aftGCount.eventError += new RENVALOR.AsyncTaskEvent.TaskEventHandler(AftGCount_eventError);
                aftGCount.eventSuccess += new RENVALOR.AsyncTaskEvent.TaskEventHandler(AftGCount_eventSuccess);
                string url = TempVar.cgUrl + "/tool/goods_belongto_category/get_goodsnum_by_categoryid?uid=" + TempVar.uInfo.UID + "&sessionid=" + TempVar.uInfo.SessionId + "&cid=" + cid + "&select_type=" + selectType;
                aftGCount.load(url, false, false, "");
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs only while a third-level category is selected. The count shows or hides the author
        /// and count labels, and the count label stays hidden for the oui type. A count that
        /// differs from the stored one replaces it and empties every cached page of that category,
        /// so those pages are fetched again. Page 0 is then shown from cache, except for 全部 and in
        /// classify mode; otherwise it is requested through GoodInit.
        /// </summary>
        private void AftGCount_eventSuccess(RENVALOR.AsyncTaskEvent.TaskEvent t)
        {
            
            if (t == null||currentTitle3==null)
                return;
            RENVALOR.AsyncTaskEvent.TaskEventFetchurl fu = (RENVALOR.AsyncTaskEvent.TaskEventFetchurl)t;

            Hashtable jsonHash = WebClass.jsonToHash(fu.content);
            if (jsonHash == null)
                return;


            if ((int)WebClass.JPropertyToObj(jsonHash["ret"], typeof(int)) == 1)
            {
                int count = Convert.ToInt32(jsonHash["goods_count"].ToString());
                main.lab_AuthorName.Visible = count == 0 ? false : true;
                main.lab_counts.Visible = count == 0 || currentTitle3.Cate_name == "oui" ? false : true;
                if (count != currentTitle3.Goods_count)
                {
                    currentTitle3.Goods_count = count;
                    // Keys are copied into an array before any value is set, so the loop does not
                    // walk the table it is writing to. Example: parent 5 and id 12 give the prefix
                    // c_5_12_page_, which matches each cached page of that category.
                    string[] strs = new string[TempVar.Cache.getCacheHash().Count];
                    TempVar.Cache.getCacheHash().Keys.CopyTo(strs, 0);
                    foreach (string s in strs)
                    {
                        if (s.IndexOf("c_" + currentTitle3.Parent_id + "_" + currentTitle3.Id + "_page_") != -1)
                        {
                            TempVar.Cache.getCacheHash()[s] = null;
                        }
                    }
                    clickedAuthor.Refresh();
                }

                isDataChanging = true;


                if (TempVar.Cache.Get_Msg("c_" + currentTitle3.Parent_id + "_" + currentTitle3.Id + "_page_" + 0) != null && currentTitle3.Name != "全部"&&!isClassify)
                {
                    if (TempVar.Cache.Get_Msg("cid_" + currentTitle3.Parent_id + "_" + currentTitle3.Id + "_page_" + 0) != null)
                    {
                        TempVar.MallNew.searchList = (List<MallClassNew.searchItem>)TempVar.Cache.Get_Msg("cid_" + currentTitle3.Parent_id + "_" + currentTitle3.Id + "_page_" + 0);
                    }

                    List<MallClassNew.Good> list = (List<MallClassNew.Good>)TempVar.Cache.Get_Msg("c_" + currentTitle3.Parent_id + "_" + currentTitle3.Id + "_page_" + 0);
                    GoodInit(list, currentTitle3);
                }
                else
                    GoodInit(currentTitle3, currentTitle1);
            }
        }

        private void AftGCount_eventError(RENVALOR.AsyncTaskEvent.TaskEvent t)
        {
        }
        #endregion




        /// <summary>
        /// 返回
        /// </summary>
        public void return_click()
        {
            // Leaves search or downloaded mode and returns to browsing. The saved downloaded
            // position is reset, the title and goods panels come back, and panelLeftMiddle is
            // moved back and narrowed; in downloaded mode AddPanel_Detail also restores the detail
            // column. With isInit set, dataPosition then reselects the saved titles. In plain
            // browsing it returns right after showing the panels.
            beforId = 0;
            beforPage = 0;
            main.panel_Title2.Visible = true;
            main.panel_Text.Visible = false;
            main.panel2.Visible = true;
            if (isSearch)
            {
                main.panelLeftMiddle.Location = new Point(0, 0);
                main.panelLeftMiddle.Width = main.panelLeftMiddle.Width - main.panel_Author.Width;
                isSearch = false;
                main.cGoods_New1.isSearch = false;
                main.txtSearchText.Text = befoSearch = "";
                main.panel_Author.Visible = true;
            }
            else if (isOldSearch)
            {
                AddPanel_Detail();
                isOldSearch = false;
                isOldSearching = false;
            }
            else
                return;

            isInit = true;
            dataPosition();

            searching = false;
        }


        /// <summary>
        /// 文本框为null
        /// </summary>
        public void nullSearch()
        {
            // When the search box is emptied while it has focus in search mode and the titles
            // exist, this runs the same restore as return_click. Downloaded mode ignores it.
            if (isOldSearch)
                return;

            if (main.txtSearchText.Focused && isSearch)
            {
                if (main.txtSearchText.Text == "" && currentTitle2 != null && currentTitle1 != null)
                {
                    main.panelLeftMiddle.Location = new Point(0, 0);
                    main.panelLeftMiddle.Width = main.panelLeftMiddle.Width - main.panel_Author.Width;
                    isSearch = false;
                    main.cGoods_New1.isSearch = false;
                    main.panel_Author.Visible = true;
                    main.panel_Title2.Visible = true;
                    main.panel_Text.Visible = false;
                    main.txtSearchText.Text = befoSearch = "";
                    isInit = true;
                    dataPosition();
                    searching = false;
                }
            }
        }



        #region 已下载素材搜索
        /// <summary>
        /// Record of one downloaded goods item with its category path. TempVar.oldGoodItem also
        /// uses this type to hold the current first- and second-level selection.
        /// </summary>
        [Serializable]
        public class OldGoodsItem
        {
            private int goods_id;
            private int big_category_id;
            private int type_id;
            private int category_id;
            private int download_time;
            private int page_id;
            private string belong_type;

            public int Gid
            {
                get { return goods_id; }
                set { goods_id = value; }
            }

            public int Bigcid
            {
                get { return big_category_id; }
                set { big_category_id = value; }
            }

            public int Typeid
            {
                get { return type_id; }
                set { type_id = value; }
            }

            public int Cid
            {
                get { return category_id; }
                set { category_id = value; }
            }

            public int Downtime
            {
                get { return download_time; }
                set { download_time = value; }
            }

            public int Page
            {
                get { return page_id; }
                set { page_id = value; }
            }

            public string Belong
            {
                get { return belong_type; }
                set { belong_type = value; }
            }

            /// <summary>
            /// Starts with zero ids and an empty type, so a Gid of 0 marks an item with no goods,
            /// which relateClassfy checks.
            /// </summary>
            public OldGoodsItem()
            {
                this.Bigcid = 0;
                this.Cid = 0;
                this.Typeid = 0;
                this.Belong = "";
            }

            public OldGoodsItem(int goods_id, int big_category_id, int type_id, int category_id, int download_time)
            {
                this.goods_id = goods_id;
                this.big_category_id = big_category_id;
                this.type_id = type_id;
                this.category_id = category_id;
            }
            /// <summary>
            /// Every listed key must be present in hash: a missing key makes ToString throw, and a
            /// non-numeric value makes Convert.ToInt32 throw.
            /// </summary>
            public OldGoodsItem(Hashtable hash)
            {                
                this.goods_id = Convert.ToInt32(hash["goods_id"].ToString());
                this.big_category_id = Convert.ToInt32(hash["big_category_id"].ToString());
                this.type_id = Convert.ToInt32(hash["type_id"].ToString());
                this.category_id = Convert.ToInt32(hash["category_id"].ToString());
                this.download_time = Convert.ToInt32(hash["download_time"].ToString());
                this.belong_type = hash["belong_type"].ToString();
            }
        }

        /// <summary>
        /// 已下载的素材搜索
        /// </summary>

        List<OldGoodsItem> list;

        /// <summary>
        /// Set once the downloaded view has been laid out, so later page changes do not redo that
        /// layout.
        /// </summary>
        private bool isOldSearching = false;
       
        public bool isMax = false;        //保存面板最大化标志
        
        public int pageMax=0;         //保存最大页数
        
        private int beforId=0;        //保存一级分类id
        
        private int beforPage=0;      //保存当前页号

        /// <summary>
        /// Passed to the GoodRelate dialog and read after the dialog closes, in relateClassfy.
        /// </summary>
        private OldGoodsItem oldItem = new OldGoodsItem();

        /// <summary>
        /// 点击已下载的素材
        /// </summary>
        public void oldGoods()
        {
            // Switches to downloaded mode for the current first-level title. The downloaded list
            // from OldbelongHt sets the first-level Goods_count used for paging. A cached page 0
            // holding as many goods as that list is shown directly. Otherwise the search is
            // requested and MallNew_OldGoodsSearchOver is subscribed for its reply.
            isOldSearch = true;
            isSearch = false;
            searching = true;
            main.cGoods_New1.isSearch = false;
            isClassify = false;
            PageIndex = 0;
            main.panel2.Visible = false; 

            main.lblShowText.Text = "【正在搜索中，请稍候】";
            if (TempVar.MallNew.OldbelongHt[currentTitle1.Id] != null)
            {
                list = (List<OldGoodsItem>)TempVar.MallNew.OldbelongHt[currentTitle1.Id];
                currentTitle1.Goods_count = list.Count;
            }
            
            if (!isMax)
                main.panelLeftMiddle.Width = LMWidth + main.panel_Author.Width + main.panel_Detail.Width;
            
            UpdateMax(currentTitle1.Cate_name);
            List<MallClassNew.Good> olList= (List<MallClassNew.Good>)TempVar.Cache.Get_Msg("old_" + currentTitle1.Id + "_" + PageIndex);
            if (TempVar.Cache.Get_Msg("old_" + currentTitle1.Id + "_" + PageIndex) != null&&olList.Count==list.Count)
            {
                MallNew_OldGoodsSearchOver(null, true);

            }
            else
            {
                //在线素材查询
                TempVar.MallNew.OldGoodsOver += new MallClassNew.OldGoodsOverEvent(MallNew_OldGoodsSearchOver);
                TempVar.MallNew.oldGoodsSearch(currentTitle1.Id, currentTitle1.Cate_name, main.pGoods_New1.MAX_PAGE, 0);
            }
        }

        //显示已下载的素材
        public void MallNew_OldGoodsSearchOver(object sender, bool e)
        {
            // Skips a repeat for the same title, page and page size. The first call in downloaded
            // mode hides the author and detail panels, shows the text panel, moves panelLeftMiddle
            // left and resets the content table to one column; later pages only refresh the list.
            // A cached page is shown, and otherwise an empty view with a no-history message
            // appears.
            if (currentTitle1.Id == beforId && PageIndex == beforPage && pageMax == main.pGoods_New1.MAX_PAGE)
                return;
            beforId = currentTitle1.Id;
            beforPage = PageIndex;
            pageMax = main.pGoods_New1.MAX_PAGE;

            if (!isOldSearching)
            {
                main.panel_Author.Visible = false;
                main.panel_Detail.Visible = false;
                main.panel_Text.Visible = true;
                main.Return_Text.BringToFront();//放到最前面
                main.panel_Title2.Visible = false;
                main.panelLeftMiddle.Location = new Point(-main.panel_Author.Width, 0);
                IniteLabellayoutPanel_Content();
            }

            if (TempVar.Cache.Get_Msg("old_" + currentTitle1.Id + "_" + PageIndex) != null)
            {
               List<MallClassNew.Good> good = (List<MallClassNew.Good>)TempVar.Cache.Get_Msg("old_" + currentTitle1.Id + "_" + PageIndex);
               
                GoodInit(good, currentTitle1.Cate_name);

               main.lblShowText.Text = "上次使用过的素材";
            }
            else 
            {
                ClearPage();
                main.pGoods_New1.init(new List<MallClassNew.Good>(), 0);
                main.lblShowText.Text = "没有历史记录，赶紧去下载哦>_<";
            }
            isOldSearching = true;
        }

        private bool isR = false;
        /// <summary>
        /// 素材定位方法
        /// </summary>
        /// <param name="gid">素材id</param>
        public void GoodsClassify(int gid, int bigCid = 0, int twoCid = 0, int threeCid = 0, bool isRelate = false)
        {
           
            // Jumps to goods item gid: ends downloaded mode, turns on classify mode and clears the
            // goods view. The target path comes from the arguments for a related item, or from the
            // downloaded entry with that gid. Downloaded jumps restore the detail column, while
            // related jumps click the first-level title with id cfBigid. GetPage then asks for the
            // item's page. Title2Make, AftQWeekCount_eventSuccess and Title3_Click then select
            // cfsmallid, cfcid and finally that page.
            isMax = false;
            isOldSearch = false;
            isOldSearching = false;
        
            isClassify = true;
            main.panel2.Visible = true;
            main.txtSearchText.Text = "";

            beforId = 0;
            beforPage = 0;

            isR = isRelate;
            main.pGoods_New1.Clear();

            if (isRelate)
            {
                cfcid = threeCid;
                cfsmallid = twoCid;
                cfBigid = bigCid;
            }
            else if (list != null)
            {
                foreach (OldGoodsItem item in list)
                    if (item.Gid == gid)
                    {
                        cfcid = item.Cid;
                        cfsmallid = item.Typeid;
                        cfBigid = item.Bigcid;
                        break;
                    }
            }
            cfgid = gid;
            if (!isRelate)
            {
                AddPanel_Detail();
                UpdateMax(currentTitle1.Cate_name);
            }
            else
            {
                for (int i = 0; i < title1List.Count; i++)
                {
                    MallClassNew.Category tt = (MallClassNew.Category)title1List[i].Tag;
                    if (tt.Id == cfBigid)
                    {
                        UpdateMax (tt.Cate_name);
                        Title1_Click(title1List[i], new EventArgs());
                        break;
                    }
                }
            }
            GetPage(cfcid, cfgid);
        }
        /// <summary>
        /// Asks for the one-based page position of gid within category cid at the current MAX_PAGE
        /// page size. GoodsClassify calls UpdateMax before this, so the page size sent follows the
        /// type applied there.
        /// </summary>
        public void GetPage(int cid, int gid)
        {

            RENVALOR.AsyncTask.AsyncFetchurlTask task = new RENVALOR.AsyncTask.AsyncFetchurlTask();
            task.eventSuccess += new RENVALOR.AsyncTaskEvent.TaskEventHandler(AftoldPage_eventSuccess);
            task.load(WebClass.BASE_CG_URL + "tool/goods_belongto_category/get_goods_page_postion?uid=" + TempVar.uInfo.UID + "&sessionid=" + TempVar.uInfo.SessionId + "&gid=" + gid + "&cid=" + cid + "&page_count=" + main.pGoods_New1.MAX_PAGE, false, false, "");
        }

        /// <summary>
        /// postion minus 1 becomes oldPage, the zero-based page Title3_Click jumps to; a missing
        /// position leaves oldPage as it was. For downloaded jumps the second level of cfBigid is
        /// then requested. Related jumps have already reached it through Title1_Click.
        /// </summary>
        public void AftoldPage_eventSuccess(RENVALOR.AsyncTaskEvent.TaskEvent t)
        {
            int page = 0;
            RENVALOR.AsyncTaskEvent.TaskEventFetchurl fu = (RENVALOR.AsyncTaskEvent.TaskEventFetchurl)t;

            Hashtable jsonHash = WebClass.jsonToHash(fu.content);

            if ((int)WebClass.JPropertyToObj(jsonHash["ret"], typeof(int)) == 1)
            {
                if (WebClass.JPropertyToObj(jsonHash["postion"], typeof(int)) != null)
                {
                    page = (int)WebClass.JPropertyToObj(jsonHash["postion"], typeof(int)) - 1;
                    oldPage = page;
                }
            }
            main.panel_Title2.Visible = true;
            main.panel_Text.Visible = false;

            if (!isR)
                QueryCategoryByPcid(cfBigid, 2);
        }


        /// <summary>
        /// Zero-based page found by GetPage. Title3_Click uses it only in classify mode.
        /// </summary>
        public int oldPage = 0;
        /// <summary>
        /// 重置detail面板
        /// </summary>
        public void IniteLabellayoutPanel_Content()
        {
            // Rebuilds the content table as a single 1098-pixel column holding only panel3, which
            // leaves panel_Detail out for the downloaded view. AddPanel_Detail adds the second
            // column back.
            main.tableLayoutPanel_Content.Controls.Clear();
            main.tableLayoutPanel_Content.ColumnCount = 1;
            main.tableLayoutPanel_Content.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 1098));
            main.tableLayoutPanel_Content.Controls.Add(main.panel3, 0, 0);
            main.tableLayoutPanel_Content.Dock = DockStyle.Fill;
            main.tableLayoutPanel_Content.Location = new Point(0, 92);
            main.tableLayoutPanel_Content.Margin = new Padding(0);
            main.tableLayoutPanel_Content.Name = "tableLayoutPanel_Content";
            main.tableLayoutPanel_Content.RowCount = 1;
            main.tableLayoutPanel_Content.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            main.tableLayoutPanel_Content.Size = new Size(1098, 625);
            main.tableLayoutPanel_Content.TabIndex = 8;
        }
        /// <summary>
        /// Undoes the downloaded layout. panelLeftMiddle returns to x 0 and is narrowed by the
        /// author and detail widths, the search text is cleared, and panel_Detail goes back into
        /// column 1 of the content table.
        /// </summary>
        public void AddPanel_Detail()
        {
            main.panel_Author.Visible = true;
            //panelLeftMiddle
            main.panelLeftMiddle.Location = new Point(0, 0);
            main.panelLeftMiddle.Width = main.panelLeftMiddle.Width - main.panel_Author.Width;
            main.txtSearchText.Text = befoSearch = "";
            main.tableLayoutPanel_Content.ColumnCount = 2;
            main.tableLayoutPanel_Content.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100f));
            main.tableLayoutPanel_Content.Controls.Add(main.panel_Detail, 1, 0);
            main.panel_Detail.Visible = true;
            
            main.panelLeftMiddle.Width = main.panelLeftMiddle.Width - main.panel_Detail.Width;
        }
        /// <summary>
        /// Sends a category either to a count request (iscount) or to a page request. 本周更新 and 全部
        /// query by their parent id with select_type 1 and 0, and other categories query by their
        /// own id with select_type 2. Example: 全部 under second-level 7 sends cid 7 with select_type
        /// 0.
        /// </summary>
        public void UpDateGoods(MallClassNew.Category ca, bool iscount, int pages = 0,bool isClassfy=false)
        {
            if (iscount)
            {
                switch (ca.Name)
                {
                    case "本周更新":
                        QueryCountByCid(ca, ca.Parent_id, 1);
                        break;
                    case "全部":
                        QueryCountByCid(ca, ca.Parent_id, 0);
                        break;
                    default:
                        QueryCountByCid(ca, ca.Id);
                        break;
                }
            }
            else
            {
                switch (ca.Name)
                {
                    case "本周更新":
                        QueryGoodsByCid(ca.Id, ca.Parent_id, main.pGoods_New1.MAX_PAGE, pages, 1, true);
                        break;
                    case "全部":
                        QueryGoodsByCid(ca.Id, ca.Parent_id, main.pGoods_New1.MAX_PAGE, pages, 0, true);
                        break;
                    default:
                        QueryGoodsByCid(ca.Id, ca.Parent_id, main.pGoods_New1.MAX_PAGE, pages,2,false,isClassfy);
                        break;
                }
            }
        }



       


        /// <summary>
        /// Applies the cell sizes and page size for a type name. oui shares the background sizes,
        /// and any other name leaves the current sizes unchanged.
        /// </summary>
        public void UpdateMax(string cateName)
        {
            switch (cateName)
            {
                case "background":
                    UpdateBackGround();
                    break;
                case "half":
                    UpdateHalf();
                    break;
                case "bgm":
                    UpdateBGM();
                    break;
                case "se":
                    UpdateSE();
                    break;
                case "oui":
                    UpdateBackGround();
                    break;
                case "face":
                    UpdateFace();
                    break;
            }
        }

        /// <summary>
        /// Opens the related-goods dialog for the goods item in labRelate.Tag, using the lists
        /// filled by getRelateData. When the dialog reports a click and oldItem holds a goods id,
        /// search mode is left first, and GoodsClassify then jumps to that item along its category
        /// path.
        /// </summary>
        public void relateClassfy()
        {
            gd = (MallClassNew.Good)main.labRelate.Tag;
            if (gd == null||grList==null||grse==null)
                return;
            GoodRelate gdr = new GoodRelate(oldItem, gd.Id, grList, grse);
            gdr.ShowDialog();
            if (oldItem == null || oldItem.Gid == 0 || !gdr.isClick)
                return;
            if (isSearch)
                return_click();
            GoodsClassify(oldItem.Gid, oldItem.Bigcid, oldItem.Typeid, oldItem.Cid, true);
        }


        /// <summary>
        /// Sets every cached value to null while keeping the keys. The callers in this class treat
        /// a null value as not cached.
        /// </summary>
        public void ClearCache()
        {
            string[] strs = new string[TempVar.Cache.getCacheHash().Count];
            TempVar.Cache.getCacheHash().Keys.CopyTo(strs, 0);
            foreach (string s in strs)
            {
                TempVar.Cache.getCacheHash()[s] = null;
            }
        }
        #endregion
        #region 跳转分类

        /// <summary>
        /// True when the last related list had at least one entry.
        /// </summary>
        public bool isRelate = false;

        public List<GoodRelate.GoodsRelate> grList = new List<GoodRelate.GoodsRelate>();

        public GoodRelate.GoodsRelate grse = new GoodRelate.GoodsRelate();

        /// <summary>
        /// 获取相关素材列表
        /// </summary>
        /// <param name="gid"></param>
        public void getRelateData(int gid)
        {
            // Empties grList and requests the related list for gid; ar_eventSuccess fills it when
            // the reply arrives.
            if (grList != null && grList.Count != 0)
                grList.Clear();
            RENVALOR.AsyncTask.AsyncFetchurlTask task = new RENVALOR.AsyncTask.AsyncFetchurlTask();
            task.eventSuccess += new RENVALOR.AsyncTaskEvent.TaskEventHandler(ar_eventSuccess);
            task.eventError += new RENVALOR.AsyncTaskEvent.TaskEventHandler(ar_eventError);
            string url = WebClass.BASE_CG_URL + "tool/goods_related_goods/get_goods_related_list?uid=" + TempVar.uInfo.UID + "&sessionid=" + TempVar.uInfo.SessionId + "&gid=" + gid;
            task.load(url, false, false, "");
        }

        /// <summary>
        /// A null list leaves the previous state as it was, and an empty list hides labRelate.
        /// Otherwise each entry is added to grList, grse ends up as the last entry, and the doll
        /// picture is repainted.
        /// </summary>
        private void ar_eventSuccess(RENVALOR.AsyncTaskEvent.TaskEvent t)
        {


            RENVALOR.AsyncTaskEvent.TaskEventFetchurl fu = (RENVALOR.AsyncTaskEvent.TaskEventFetchurl)t;

            Hashtable jsonHash = WebClass.jsonToHash(fu.content);
            if (jsonHash["ret"] != null && (int)WebClass.JPropertyToObj(jsonHash["ret"], typeof(int)) == 1)
            {
                JToken jt = (JToken)jsonHash["list"];
                if (jt.Type == JTokenType.Null)
                    return;
                JArray ja = (JArray)jt;
                if (ja.Count == 0)
                {
                    isRelate = false;
                    main.labRelate.Visible = false;
                }
                else
                {
                    isRelate = true;
                    main.labRelate.Visible = true;
                    foreach (JToken j in ja)
                    {
                        JObject jo = (JObject)j;
                        Hashtable hash = WebClass.AllHashToString(WebClass.jsonToHash(jo));
                        grList.Add(new GoodRelate.GoodsRelate(hash));
                        grse = new GoodRelate.GoodsRelate(hash);
                    }
                    main.paperDoll1.pictureBox1.Refresh();
                }
            }
        }

        private void ar_eventError(RENVALOR.AsyncTaskEvent.TaskEvent t)
        {
        }
        #endregion
    }
}
