/*
 * Builds, lays out and reads back a vertical stack of VarMultipleSelect rows inside main.panel1,
 * with a one-line summary label for when the host is not being edited. initC parses a
 * comma-separated string into rows: the designer's varMultipleSelect1 is reused as the first row,
 * and every later field gets a new row placed 2 px below the one before it. addItem appends an
 * empty row, controlsChange resizes and scrolls the panel, and updateWH positions the add button,
 * sizes the host and refreshes the label. getInfo walks the panel's controls and joins each row's
 * two strings with commas. itemList must already hold the first row before addItem runs, and load
 * or initC provides it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows.Forms;
using System.Drawing;

namespace MelvoBex.Control_F
{
    /// <summary>
    /// 才是真正执行功能的
    /// </summary>
    public class VarMultipleSelectList_F
    {
        /// <summary>
        /// Host control whose panel, rows, add button and label this class positions and resizes.
        /// </summary>
        private MelvoBex.Control.VarMultipleSelectList main;
        /// <summary>
        /// Rows in display order; after initC or load, index 0 is main.varMultipleSelect1, and the
        /// layout code places item i using item i-1.
        /// </summary>
        public List<MelvoBex.Control.VarMultipleSelect> itemList = new List<MelvoBex.Control.VarMultipleSelect>();
        /// <summary>
        /// Chooses whether the summary label starts with "Max{ " or "Min{ ".
        /// </summary>
        bool isMax = true;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="vms"></param>
        public VarMultipleSelectList_F(MelvoBex.Control.VarMultipleSelectList vms)
        {
            main = vms;
        }

        /// <summary>
        /// 初始化控件;
        /// </summary>
        /// <param name="msg"></param>
        public void initC(String msg, bool isMax = true)
        {
            this.isMax = isMax;
            itemList.Clear();
            // Split returns at least one element, so index 0 exists even for an empty string; for
            // example "a,b,c" yields one reused row and two new ones.
            String[] varMultipleSelectList = msg.Split(',');
            //初始化第一个
            main.varMultipleSelect1.NoDel = true;
            // The first row is never recreated, only reinitialised, and NoDel is set on it before
            // init.
            main.varMultipleSelect1.init(varMultipleSelectList[0]);
            main.varMultipleSelect1.conRefresh();
            itemList.Add(main.varMultipleSelect1);
            // At this point the panel fits only the first row; controlsChange recalculates the
            // height for the full list.
            main.panel1.Height = main.varMultipleSelect1.Location.Y + main.varMultipleSelect1.Height;
            //清楚其子控件
            foreach(Object khilc in main.panel1.Controls.Cast<Object>().ToList())
            {
                Type hk = khilc.GetType();
                // Rows are recognised by type name, and the designer's first row is kept by its
                // Name.
                if (hk.Name == "VarMultipleSelect")
                {
                    MelvoBex.Control.VarMultipleSelect vms = (MelvoBex.Control.VarMultipleSelect)khilc;
                    if (vms.Name == "varMultipleSelect1")
                        continue;
                    main.panel1.Controls.Remove(vms);
                }
            }
            //添加子控件
            if (msg != null && msg != "" && msg.IndexOf(',') >= 0)
            {
                for (int i = 1; i < varMultipleSelectList.Length; i++)
                {
                    MelvoBex.Control.VarMultipleSelect vm = new MelvoBex.Control.VarMultipleSelect();
                    vm.init(varMultipleSelectList[i]);
                    // Each new row goes 2 px below the previous row in itemList, which was added
                    // on the previous pass or is the first row.
                    vm.Location = new Point(itemList[i - 1].Location.X, itemList[i - 1].Location.Y + itemList[i - 1].Height+2);
                    vm.conRefresh();
                    itemList.Add(vm);
                    main.panel1.Controls.Add(vm);
                }
            }
            updateWH();
            
        }

        /// <summary>
        /// Adds the first row only when the list is empty, so repeated calls do not duplicate it.
        /// </summary>
        public void load()
        {
            main.varMultipleSelect1.NoDel = true;
            main.varMultipleSelect1.conRefresh();
            if (itemList.Count == 0) itemList.Add(main.varMultipleSelect1);
        }

        /// <summary>
        /// Collects from panel1.Controls rather than itemList, so the order follows the panel's
        /// collection; element [0] of each row goes into the first string and [1] into the second,
        /// for example rows {"1","a"} and {"2","b"} give {"1,2","a,b"}, and no rows give {"",""}.
        /// </summary>
        public String[] getInfo()
        {
            String returns = "";
            String info = "";
            foreach (Object khilc in main.panel1.Controls)
            {
                Type hk = khilc.GetType();
                if (hk.Name == "VarMultipleSelect")
                {
                    MelvoBex.Control.VarMultipleSelect vms = (MelvoBex.Control.VarMultipleSelect)khilc;
                    String[] msg = vms.getInfo();
                    returns += msg[0] + ",";
                    info += msg[1] + ",";
                }
            }
            //清除
            if (returns != "")
                returns = returns.Remove(returns.LastIndexOf(","));
            if (info != "")
                info = info.Remove(info.LastIndexOf(","));
            String[] returnsAndInfo = { returns, info };
            return returnsAndInfo;
        }

        /// <summary>
        /// 添加一项item
        /// </summary>
        public void addItem()
        {
            // Needs at least one row in itemList. The new row is neither initialised nor
            // refreshed, and the panel is not resized here; controlsChange does that.
            MelvoBex.Control.VarMultipleSelect lastItem = itemList[itemList.Count - 1];
            MelvoBex.Control.VarMultipleSelect newItem = new MelvoBex.Control.VarMultipleSelect();
            newItem.Location = new Point(lastItem.Location.X, lastItem.Location.Y + lastItem.Height+2);
            itemList.Add(newItem);
            main.panel1.Controls.Add(newItem);
        }

        /// <summary>
        /// 更新视图
        /// </summary>
        public void updateWH()
        {
            //控制添加按钮的位置 
            main.btnAdd.Location = new Point(main.panel1.Location.X + main.panel1.Width + 3, main.btnAdd.Location.Y);
            // In edit mode the host is sized to the add button's right edge plus 5 and to the
            // panel's height, every row is restacked 2 px below its predecessor, and adding is
            // disabled once 10 rows exist.
            if (main.isEdit)
            {
                main.lblInfo.Visible = false;
                main.Width = main.btnAdd.Location.X + main.btnAdd.Width+5;
                main.Height = main.panel1.Height;
                for (int i = 1; i < itemList.Count; i++)
                {
                    itemList[i].Location = new Point(itemList[i].Location.X, itemList[i - 1].Location.Y + itemList[i - 1].Height+2);
                }
                main.btnAdd.Enabled = (itemList.Count < 10);
            }
            else
            {
                //控制主体长宽
                main.Width = main.btnAdd.Location.X + main.btnAdd.Width+ 5;
                //显示
                main.lblInfo.Location = new Point(0, 0);
                // Collapsed view: only the label shows, and the host height shrinks to it. In both
                // modes the label text is then rebuilt from getInfo()[1] and shortened by
                // getStringByLength with 28.
                main.lblInfo.Visible = true;
                main.Height = main.lblInfo.Height;
            }
            

            //显示基本内容
            main.lblInfo.Text = (isMax ? "Max{ " : "Min{ ") + MelvoBex.Root.FileClass.getStringByLength(getInfo()[1], 28, true) + " }";
        }

        /// <summary>
        /// 调整主体大小
        /// </summary>
        public void controlsChange()
        {
            // While rows fit, the panel is sized to them without scrolling, for example row height
            // 20, 3 rows and showCount 5 give 22*3-4 = 62. Otherwise it shows showCount rows (20
            // and 5 give 108), is widened by 19 for the scrollbar, and focuses the last row.
            if (!(itemList.Count > main.showCount))
            {
                main.panel1.Height = (main.varMultipleSelect1.Height + 2) * (itemList.Count) - (main.showCount - 1);
                main.panel1.Width = main.varMultipleSelect1.Width;
                main.panel1.AutoScroll = false;
            }
            else
            {
                main.panel1.Height = (main.varMultipleSelect1.Height + 2) * (main.showCount) - 2;
                main.panel1.Width = main.varMultipleSelect1.Width + 19;
                main.panel1.AutoScroll = true;
                // Scrolls to the offset of the first row beyond the visible ones: row height 20, 7
                // rows and showCount 5 give 22*2 = 44.
                main.panel1.VerticalScroll.Value = (main.varMultipleSelect1.Height + 2) * (itemList.Count - main.showCount);
                itemList[itemList.Count - 1].Focus();
            }
            updateWH();
        }
    }
}
