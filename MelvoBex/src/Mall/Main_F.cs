/*
 * Drives the mall screen of a MallMain form. It builds the top category bar, and for each clicked
 * top category it builds one TabControl of that category's visible subcategories, kept in typeMall
 * by category id so that a later click only shows it again. Each tab holds a MallPanel. The panel
 * gets the goods cached under "c_"+id if there are any, or is initialized with the category alone;
 * the first tab gets this when the control is built and the others when they are entered. The
 * static GoodsOver flag records that the full goods list is available, from the "goods" cache
 * entry or after QueryGoodsOver fires, and MallClass reads it before it raises per-category
 * results.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using RENVALOR.AsyncTask;
using RENVALOR.AsyncTaskEvent;
using MelvoBex.Root;
using System.Drawing;
using System.Collections;

namespace MelvoBex.Mall
{
    public class Main_F
    {
        MallMain main;

        /// <summary>
        /// Static, so it is shared by every instance and by MallClass; the constructor resets it to
        /// false before checking the cache.
        /// </summary>
        public static bool GoodsOver = false;
        //图片按钮管理
        List<ImageButtonEx> ImageBtnExList;

        /// <summary>
        /// Maps a top category Id to the TabControl built for it; only SetMinMenu fills it, and
        /// otherHide reads it to show one control at a time.
        /// </summary>
        Hashtable typeMall = new Hashtable();
        /// <summary>
        /// Points at the most recently created or entered MallPanel; SetMinMenu and tp_Enter both
        /// reassign it.
        /// </summary>
        public MallPanel mp;
        #region 绘图定位初始化变量
        private int TopX = 20;
        private int TopY = 13;
        private int index = 0;
        /// <summary>
        /// Id of the top category whose tabs are shown; -1 means none yet, so the first click
        /// always builds or shows a menu.
        /// </summary>
        private int TempIndex = -1;
        #endregion
        /// <summary>
        /// MakerTopBar runs before the goods list is resolved, so tabs can be built while GoodsOver
        /// is still false; per-category results then wait in MallClass until the flag turns true.
        /// </summary>
        public Main_F(MallMain form)
        {
            main = form;
            MakerTopBar();
            GoodsOver = false;
            if (TempVar.Cache.Get_Msg("goods") != null)
            {
                TempVar.Mall.ListGood = (List<MallClass.Good>)TempVar.Cache.Get_Msg("goods");
                GoodsOver = true;
            }
            else
            {
                TempVar.Mall.QueryGoods();
                TempVar.Mall.QueryGoodsOver += new MallClass.QueryGoodsOverEvent(Mall_QueryGoodsOver);
            }
        }

        /// <summary>
        /// Runs on success and on failure alike, because the bool e is not checked: ListGood,
        /// possibly empty, is cached under "goods" and GoodsOver turns true, which releases any
        /// per-category results MallClass is holding back.
        /// </summary>
        void Mall_QueryGoodsOver(object sender, bool e)
        {
            TempVar.Cache.Add_Msg("goods", TempVar.Mall.ListGood);
            GoodsOver = true;
        }

        /// <summary>
        /// 制作上方的导航条
        /// </summary>
        public void MakerTopBar()
        {
            // Keeps only top-level categories (Parent_id 0) marked Show; List.Sort then orders
            // them by Order_id through Category.CompareTo.
            List<MallClass.Category> list = new List<MallClass.Category>();
            foreach (MallClass.Category c in TempVar.Mall.ListCat)
            {
                if (c.Parent_id != 0 || c.Show == false) continue;
                list.Add(c);
            }
            list.Sort();
            main.typeTitle1.init(list);//init目录中的分类
            main.typeTitle1.TypeClick += new EventHandler(typeTitle1_TypeClick);
            // Simulates a click on the current panel so the first category's subcategory tabs
            // appear without user input; skipped when no labels were built.
            if(main.typeTitle1.typeLabelList.Count >0 )
            {
                typeTitle1_TypeClick(main.typeTitle1.currentPanel, null);
            }
        }

        /// <summary>
        /// 把点击事件转接到TC类型列表中
        /// </summary>
        private void typeTitle1_TypeClick(object sender, EventArgs e)
        {
            if (sender == null) return;
            MallClass.Category bigcate = null;
            try
            {
                // The sender is a Label from a user click or a Panel from MakerTopBar; the Label
                // cast throws InvalidCastException for a Panel, and the inner catch retries the
                // cast as Panel. Any other failure is swallowed by the outer catch.
                try
                {
                    bigcate = (MallClass.Category)((Label)sender).Tag;
                }
                catch
                {
                    bigcate = (MallClass.Category)((Panel)sender).Tag;
                }
                if (bigcate == null) return;
                #region 日志
                LogClass.AddLog(LogClass.操作类型.鼠标按下, "素材库分类" + bigcate.Name, "");
                #endregion
                // Clicking the category already shown does nothing; otherwise TempIndex moves
                // first, then the visible subcategories go to SetMinMenu.
                if (TempIndex != bigcate.Id)
                {
                    TempIndex = bigcate.Id;
                    SetMinMenu(GetPrentList(bigcate.Id), bigcate);
                }
            }
            catch { }
        }

        /// <summary>
        /// 图片按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void imgBtn_OnStyleChange(object sender, EventArgs e)
        {
            // Shows a hand cursor on the whole form while MoveIn is true and the default cursor
            // otherwise.
            ImageButtonEx imgbtn = (ImageButtonEx)sender;
            if (imgbtn.MoveIn)
            {
                main.Cursor = System.Windows.Forms.Cursors.Hand;
            }
            else
            {
                main.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// 添加日志
        /// </summary>
        /// <param name="tc"></param>
        public void addLog(TabControl tc)
        {
            #region 日志
                // SelectedTab is read only when the control has at least one tab.
                if (tc.TabCount > 0)
                    LogClass.AddLog(LogClass.操作类型.鼠标按下, tc.SelectedTab.Text, "");
            #endregion
        }
        /// <summary>
        /// 根据pid把本地缓存读取出来
        /// </summary>
        /// <param name="pid"></param>
        /// <returns></returns>
        public List<MallClass.Category> GetPrentList(int pid)
        {
            // Returns the visible direct children of pid in ListCat order, unsorted; SetMinMenu
            // sorts them. A pid without children gives an empty list.
            List<MallClass.Category> list = new List<MallClass.Category>();
            foreach (MallClass.Category c in TempVar.Mall.ListCat)
            {
                if (c.Parent_id == pid && c.Show == true)
                {
                    list.Add(c);
                }
            }
            return list;
        }

        public void FormClick()
        {
        }

        public void mouseMove(MouseEventArgs e)
        {
        }

        public void drawImageButton(Graphics g)
        {
        }

        /// <summary>
        /// 这是提供点击的事件注入
        /// </summary>
        /// <param name="bigc"></param>
        public void SetMinMenu(List<MallClass.Category> cl,MallClass.Category bigcate)
        {
            //如果没有选项告诉用户
            if (cl == null || cl.Count == 0)
            {
                // Only a notice: execution continues past it and the control for this category is
                // still built and cached.
                MessageBox.Show("这个分类现在还神马都木有0 0\n一周之内就会有的哦！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

            #region 第一排选项切换
            // panel2 hosts the per-category TabControls; panel1 is hidden while they show.
            main.panel2.Visible = true;
            main.panel1.Visible = false;
            #endregion

            #region 对返回的结果进行排序
            //用冒泡排序
            //比较相邻的元素。如果第一个比第二个大(升序中)，就交换他们两个。
            //对每一对相邻元素作同样的工作，从开始第一对到结尾的最后一对。在这一点，最后的元素应该会是最大的数。
            //针对所有的元素重复以上的步骤，除了最后一个。
            //持续每次对越来越少的元素重复上面的步骤，直到没有任何一对数字需要比较。
            for (int i = 0; i < cl.Count; i++)
            {
                // Compares every pair (i, j), not only neighbours, and swaps when cl[i] has the
                // smaller Order_id; the result is ascending. Example with Order_id 3,1,2: i=1,j=0
                // swaps to 1,3,2; i=2,j=1 swaps to 1,2,3. The caller's list is reordered in place.
                for (int j = 0; j < cl.Count; j++)
                {
                    if (cl[i].Order_id < cl[j].Order_id)
                    {
                        MallClass.Category ToT = cl[j];
                        cl[j] = cl[i];
                        cl[i] = ToT;
                    }
                }
            }
            #endregion

            #region  改到上一排选项卡基本上都不需要缓存了
            // Hides every cached TabControl except this category's one; a control created below is
            // visible on its own.
            otherHide(bigcate.Id);
            if (typeMall[bigcate.Id]!=null)//如果以前加载过则做一个缓存 
            {
                TabControl tc = (TabControl)typeMall[bigcate.Id];
                // A reused control goes back to its first tab; nothing is rebuilt.
                tc.SelectedIndex = 0;//切换查询函数
            }
            else
            {
                #region 新建一个tabcontrol
                TabControl tc = new TabControl();
                tc.Dock = DockStyle.Fill;
                tc.Visible = true;
                tc.SelectedIndexChanged += new EventHandler(currentT_SelectedIndexChanged);//对这个控件进行添加导航事件
                // Only the first tab's panel is initialized here; the others stay uninitialized
                // until tp_Enter runs for them.
                bool first = false;
                for(int i=0;i<cl.Count;i++)
                {
                    MallClass.Category c = cl[i];
                    TabPage tabp = new TabPage(c.Name);
                    tabp.BorderStyle = BorderStyle.None;//给点的TabPage添加属性
                    #region 新加载页面，添加控件作为背景
                    mp = new MallPanel(main);
                    mp.BorderStyle = BorderStyle.None;
                    mp.Dock = DockStyle.Fill;
                    tabp.Controls.Add(mp);
                    // Entering the page runs tp_Enter, which initializes its panel on demand.
                    tabp.Enter += new EventHandler(tp_Enter);
                    tabp.Tag = c;//添加Tag属性
                    tc.TabPages.Add(tabp);//添加Tabpage页面
                    #endregion
                    #region 读取缓存
                    if (first == false)
                    {
                        // A goods list cached under "c_"+Id is handed to the panel; otherwise
                        // mp.init(c) is called with the category alone.
                        if (TempVar.Cache.Get_Msg("c_"+c.Id) != null)
                        {
                            List<MallClass.Good> list = (List<MallClass.Good>)TempVar.Cache.Get_Msg("c_" + c.Id);
                            mp.init(list,c);
                        }
                        else
                        {
                            mp.init(c);
                        }
                        first = true;
                    }
                    #endregion
                }
                tc.SelectedIndex = 0;

                //把tc添加到panel2面板上，同时把当前选好的添加进去
                main.panel2.Controls.Add(tc);
                // Registered after it is added to panel2, so the next click on this category takes
                // the cached branch; the null check above keeps Hashtable.Add from meeting a
                // duplicate key.
                typeMall.Add(bigcate.Id, tc);

                #region 绘制第一个元素
                // After the loop mp refers to the panel of the last tab created; the check covers
                // the case where no panel exists yet.
                if (mp != null)
                {
                    mp.cGoods1.Focus();
                    mp.cGoods1.Refresh();
                }
                #endregion
                #endregion
            }
            #endregion
        }

        /// <summary>
        /// 添加日志
        /// </summary>
        /// <param name="tc"></param>
        private void currentT_SelectedIndexChanged(object sender,EventArgs e)
        {
            #region 日志
                addLog((TabControl)sender);
            #endregion
        }
        /// <summary>
        ///隐藏
        /// </summary>
        /// <param name="cid"></param>
        private void otherHide(int cid)
        {
            foreach (int i in typeMall.Keys)
            {
                // Entries with a null value are skipped; only the TabControl keyed by cid stays
                // visible.
                if (typeMall[i] == null) continue;
                ((TabControl)typeMall[i]).Visible = (i == cid) ? true : false;
            }
        }

        /// <summary>
        /// 停止旋转，另外转到当前页面
        /// </summary>
        private int beforeCId = -1;
        /// <summary>
        /// beforeCId holds the last category initialized here, so entering the same tab again does
        /// not reload it. Controls[0] is the MallPanel that SetMinMenu added as the page's only
        /// control, and it becomes the current mp.
        /// </summary>
        private void tp_Enter(object sender, EventArgs e)
        {
            TabPage tp = (TabPage)sender;
            MallClass.Category cate = (MallClass.Category)tp.Tag;
            if (beforeCId == cate.Id) return;
            beforeCId = cate.Id;
            #region 查找画布
            mp = (MallPanel)(tp.Controls[0]);
            #endregion

            #region 判断是否有缓存
            if (TempVar.Cache.Get_Msg("c_" + cate.Id) != null)
            {
                List<MallClass.Good> list = (List<MallClass.Good>)TempVar.Cache.Get_Msg("c_" + cate.Id);
                mp.init(list, cate);
            }
            else
            {
                mp.init(cate);
            }
            #endregion

            #region 绘制第一个图片
            mp.cGoods1.Focus();
            mp.cGoods1.Refresh();
            #endregion
        }
    }
}
