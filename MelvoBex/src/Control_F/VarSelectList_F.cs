/*
 * Drives a value-source editor: a combo box picks the kind of value, and one matching panel beside
 * it shows the fields for that kind. dataInit takes an array of kind id and encoded value, selects
 * the matching combo entry, then calls selectChange(true) so showData fills the panel from
 * data[1]. getInfo encodes the current panel back into the same shape: id, encoded value and a
 * readable label. The isLoad flag makes selectChange return early while the combo is being rebuilt
 * or set in code. SelectItem is the combo's entry type.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;
using System.Drawing;

namespace MelvoBex.Control_F
{
    /// <summary>
    /// Var
    /// </summary>
    public class VarSelectList_F
    {
        /// <summary>
        /// Host control that owns the combo box, every kind-specific panel and their inputs.
        /// </summary>
        private MelvoBex.Control.VarSelectList main;
        /// <summary>
        /// Panel for the selected kind; showData replaces it, and selectChange does nothing while
        /// it is null.
        /// </summary>
        private Panel currentPanel;
        /// <summary>
        /// Loaded values: [0] is the kind id as text, [1] the kind-specific encoded value.
        /// </summary>
        private String[] data;
        private List<SelectItem> selectList = new List<SelectItem>();

        /// <summary>
        /// True while entries or the selection are changed in code; selectChange returns
        /// immediately while it is set.
        /// </summary>
        public bool isLoad = false;

        public VarSelectList_F(MelvoBex.Control.VarSelectList vsl)
        {
            main = vsl;
            InitComboxList();
            if (currentPanel != null)
            {
                currentPanel.Location = new Point(main.cboType.Location.X + main.cboType.Width + 5, main.cboType.Location.Y);
                //主控件
                main.Width = currentPanel.Location.X + currentPanel.Width + 5;
            }
        }

        /// <summary>
        /// 初始化下拉菜单
        /// </summary>
        private void InitComboxList(bool isHasTask = false)
        {
            // Raised first so that a selectChange call made during the rebuild returns without
            // reacting.
            isLoad = true;
            selectList.Clear();
            // The first constructor argument is the id stored in data[0]. List order differs from
            // id order, for example id 2 sits at position 4, so getIndex maps ids to positions.
            // The task entry (id 9) is added only when isHasTask is set.
            selectList.Add(new SelectItem(0, "固定值", 1, ""));
            selectList.Add(new SelectItem(1, "数值", 2, ""));
            selectList.Add(new SelectItem(3, "二周目数值", 3, ""));
            selectList.Add(new SelectItem(4, "索引数值", 2, ""));
            selectList.Add(new SelectItem(2, "随机数", 4, ""));
            selectList.Add(new SelectItem(5, "服务器时间", 5, ""));
            selectList.Add(new SelectItem(10, "本地时间", 5, ""));
            selectList.Add(new SelectItem(6, "鲜花数", 6, ""));
            selectList.Add(new SelectItem(7, "最大值", 7, ""));
            selectList.Add(new SelectItem(8, "最小值", 7, ""));
            if (isHasTask)
            {
                selectList.Add(new SelectItem(9, "任务", 8, ""));
            }
            // Clearing DataSource first makes the combo rebind to the list even though the same
            // List instance is assigned again.
            main.cboType.DataSource = null;
            main.cboType.DataSource = selectList;
            main.cboType.DisplayMember = "Name";
            if(main.cboType.SelectedIndex<0)  main.cboType.SelectedIndex = 0;
            isLoad = false;
        }

        /// <summary>
        /// 页面加载
        /// </summary>
        public void load()
        {
        }

        /// <summary>
        /// 数据载入
        /// </summary>
        /// <param name="pars"></param>
        public void dataInit(String[] pars)
        {
            // A null argument defaults to a fixed value of 0.
            isLoad = true;
            if (pars == null) { data = new String[] { "0", "0", "" }; }
            else data = pars;
            // Gives selectChange a non-null panel to hide before showData picks the real one.
            currentPanel = main.panelNum;
            // The task entry appears only when the loaded data uses kind 9.
            if (data[0] == "9")//如果是任务
            {
                InitComboxList(true);
            }
            // An id missing from the list selects position 0.
            main.cboType.SelectedIndex = getIndex(Convert.ToInt32(data[0]));
            isLoad = false;
            // Runs after isLoad is cleared so it is not skipped; init=true makes showData read
            // data[1] instead of defaults.
            selectChange(true);
        }

        /// <summary>
        /// 获取指定ID的下拉菜单
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private int getIndex(int id)
        {
            // Linear search from id to list position, falling back to 0; for example id 10 (local
            // time) returns 6.
            for (int i = 0; i < selectList.Count; i++)
            {
                if (selectList[i].Id == id) return i;
            }
            return 0;
        }

        /// <summary>
        /// 更新长宽
        /// </summary>
        public void updateWH()
        {
            //主控件
            main.Width = currentPanel.Location.X + currentPanel.Width;
            // The host ends exactly at the panel's right edge and 2 px below its bottom.
            main.Height = currentPanel.Location.Y + currentPanel.Height + 2;
        }

        /// <summary>
        /// 选项改变
        /// </summary>
        public void selectChange(bool init = false)
        {
            try
            {
                if (currentPanel == null || isLoad) return;
                currentPanel.Visible = false;
                // No ValueMember is set, so SelectedValue is the SelectItem object itself.
                SelectItem selectItem = (SelectItem)main.cboType.SelectedValue;
                if (selectItem != null)
                {
                    // The optional callback receives true only for server time (id 5), not local
                    // time (id 10).
                    if (main.showSystemTimeCB != null)
                    {
                        main.showSystemTimeCB((selectItem.Id == 5));
                    }
                    // The old panel was hidden above; showData swaps in the new one, which is then
                    // shown and placed 2 px right of the combo.
                    showData(selectItem.Id, init);
                    currentPanel.Visible = true;
                    currentPanel.Location = new Point(main.cboType.Location.X + main.cboType.Width + 2, main.cboType.Location.Y);
                    updateWH();
                }
            }
            catch { }
        }

        /// <summary>
        /// 显示面板
        /// </summary>
        /// <param name="id"></param>
        private void showData(int id, bool init)
        {
            // With init false each kind resets its inputs to defaults; with init true it parses
            // data[1].
            switch (id)
            {
                case 0://固定值
                    currentPanel = main.panelNum;
                    main.nudNum.Value = init ? Convert.ToInt32(data[1]) : 0;
                    // For a divisor the fixed value is never left at 0; it becomes 1.
                    if (main.isDivisor&&main.nudNum.Value==0) main.nudNum.Value = 1;
                    break;
                case 1://变量
                case 4://索引变量
                    currentPanel = main.panelVar;
                    // Kinds 1 and 4 share the variable panel with openType 6, and kind 3 uses
                    // openType 7.
                    main.txtBtnVar.openType = 6;
                    main.txtBtnVar.initTextButton(init ? Convert.ToInt32(data[1]) : 0);
                    break;
                case 2://随机数
                    currentPanel = main.panelRandom;
                    int numMin = 0, numMax = 0;
                    if (init)
                    {
                        // Random values are encoded as "min|max", for example "3|8".
                        String[] temp = data[1].Split('|');
                        numMin = Convert.ToInt32(temp[0]);
                        numMax = Convert.ToInt32(temp[1]);
                    }
                    main.numRandomMin.Value = numMin;
                    main.numRandomMax.Value = numMax;
                    break;
                case 3://二周目变量
                    currentPanel = main.panelVar;
                    main.txtBtnVar.openType = 7;
                    main.txtBtnVar.initTextButton(init ? Convert.ToInt32(data[1]) : 0);
                    break;
                case 5://系统时间
                case 10://本地时间
                    currentPanel = main.panelSystemTime;
                    main.cboSystemTime.SelectedIndex = init ? Convert.ToInt32(data[1]) : 0;
                    break;
                case 6://鲜花数
                    currentPanel = main.panelFlower;
                    break;
                case 7://取大
                case 8://取小
                    // Checked before currentPanel is reassigned, so switching between Max and Min
                    // keeps data[1] instead of clearing it; the bool chooses Max for id 7.
                    main.varMaxMin.init((init || currentPanel == main.panelMaxMin) ? data[1] : "", id == 7);
                    currentPanel = main.panelMaxMin; sizeChange();
                    break;
                case 9://任务选择
                    currentPanel = main.panelTask;
                    // Defaults to task 1 and item 0; loaded data is encoded as "taskId|itemIndex".
                    int taskId = 1, selectIndex = 0;
                    if (init)
                    {
                        String[] temp = data[1].Split('|');
                        taskId = Convert.ToInt32(temp[0]);
                        selectIndex = Convert.ToInt32(temp[1]);
                    }
                    main.nudTaskID.Value = taskId;
                    main.cboTaskItem.SelectedIndex = selectIndex;
                    break;
            }
        }

        /// <summary>
        /// 调整控件大小
        /// </summary>
        public void sizeChange()
        {
            //varMaxMin
            main.panelMaxMin.Width = main.varMaxMin.Width;
            // The Max/Min panel takes the nested control's size, then the host is resized around
            // it.
            main.panelMaxMin.Height = main.varMaxMin.Height;
            updateWH();
        }

        /// <summary>
        /// 获取数据信息
        /// </summary>
        /// <returns></returns>
        public String[] getInfo()
        {
            // Returns three entries; all stay null when nothing is selected.
            SelectItem selectItem = (SelectItem)main.cboType.SelectedValue;
            String[] infos = new String[3];
            if (selectItem == null) return infos;
            infos[0] = selectItem.Id + "";
            switch (selectItem.Id)
            {
                case 0:
                    // A fixed value uses the same integer text for both code and label.
                    infos[1] = infos[2] = ((int)main.nudNum.Value).ToString();
                    break;
                case 1:
                    // A variable selector result of "-1" is stored as "0".
                    infos[1] = (main.txtBtnVar.returns[0] == "-1" ? "0" : main.txtBtnVar.returns[0]);
                    infos[2] = "数值[" + main.txtBtnVar.TextEX + "]";
                    break;
                case 4:
                    infos[1] = (main.txtBtnVar.returns[0] == "-1" ? "0" : main.txtBtnVar.returns[0]);
                    infos[2] = "索引变量[" + main.txtBtnVar.TextEX + "]";
                    break;
                case 2:
                    // Encoding "min|max" mirrors the parsing in showData; for example min 3 and
                    // max 8 give {"2","3|8","随机数[3~8]"}.
                    infos[1] = ((int)main.numRandomMin.Value).ToString() + "|" + ((int)main.numRandomMax.Value).ToString();
                    infos[2] = "随机数[" + ((int)main.numRandomMin.Value).ToString() + "~" + ((int)main.numRandomMax.Value).ToString() + "]";
                    break;
                case 3:
                    infos[1] = (main.txtBtnVar.returns[0] == "-1" ? "0" : main.txtBtnVar.returns[0]);
                    infos[2] = "二周目数值[" + main.txtBtnVar.TextEX + "]";
                    break;
                case 5:
                    infos[1] = main.cboSystemTime.SelectedIndex.ToString();
                    infos[2] = "服务器时间[" + main.cboSystemTime.SelectedItem.ToString() + "]";
                    break;
                case 10:
                    infos[1] = main.cboSystemTime.SelectedIndex.ToString();
                    infos[2] = "本地时间[" + main.cboSystemTime.SelectedItem.ToString() + "]";
                    break;
                case 6:
                    infos[1] = "";
                    infos[2] = "鲜花数";
                    break;
                case 7:
                    // Max/Min delegate to the nested control: its [0] becomes the code and its [1]
                    // goes inside the braces.
                    String[] strings = main.varMaxMin.getInfo();
                    infos[1] = strings[0];
                    infos[2] = "Max{" + strings[1] + "}";
                    break;
                case 8:
                    strings = main.varMaxMin.getInfo();
                    infos[1] = strings[0];
                    infos[2] = "Min{" + strings[1] + "}";
                    break;
                case 9:
                    // Encoded as "taskId|itemIndex" to match showData.
                    infos[1] = ((int)main.nudTaskID.Value).ToString() + "|" + main.cboTaskItem.SelectedIndex;
                    infos[2] = "任务[" + ((int)main.nudTaskID.Value).ToString() + "]" + main.cboTaskItem.Text;
                    break;
            }
            return infos;
        }

        /// <summary>
        /// 显示变量提示
        /// </summary>
        public void showRandomMsg()
        {
            // Builds a preview of the random range. A span of up to 4 lists every value, so 3..6
            // gives "[3,4,5,6]". Wider spans show the first two and last two, so 1..10 gives
            // "[1,2,...9,10]". When min exceeds max, no loop runs and the result is "[]".
            main.lblRandom.Text = "[";
            int randomMin = (int)main.numRandomMin.Value;
            int randomMax = (int)main.numRandomMax.Value;

            int count = randomMax - randomMin;
            String msg = "";
            if (count <= 4)
            {
                for (int i = randomMin; i <= randomMax; i++)
                {
                    msg += i + ",";
                }
            }
            else
            {
                for (int i = randomMin; i <= randomMin + 1; i++)
                {
                    msg += i + ",";
                }
                msg += "...";
                for (int i = randomMax - 1; i <= randomMax; i++)
                {
                    msg += i + ",";
                }
            }

            if (msg != "")
                msg = msg.Substring(0, msg.Length - 1);
            main.lblRandom.Text += msg + "]";
        }
    }

    /// <summary>
    /// 下拉列表数据结构
    /// </summary>
    public class SelectItem
    {
        private int id;
        /// <summary>
        /// Id is what gets saved; Name is the text the combo shows through DisplayMember.
        /// </summary>
        public int Id
        {
            get { return id; }
            set { id = value; }
        }
        private String name;
        public String Name
        {
            get { return name; }
            set { name = value; }
        }

        private int type;
        public int Type
        {
            get { return type; }
            set { type = value; }
        }

        private String info;
        public String Info
        {
            get { return info; }
            set { info = value; }
        }

        public SelectItem()
        {
        }

        /// <summary>
        /// Fills all four fields; the combo entries above always pass an empty info.
        /// </summary>
        public SelectItem(int id, String name, int type, String info)
        {
            this.id = id;
            this.name = name;
            this.type = type;
            this.info = info;
        }
    }
}
