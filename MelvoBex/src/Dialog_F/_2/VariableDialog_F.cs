/*
 * Backs a variable-name picker with the same 25-per-group layout as the string picker. isEx
 * switches every project-facing step to the second data set: the window title, the target of
 * changeData (GameVarEx instead of GameVar) and the remembered index (BeforeVarExIndex instead of
 * BeforeVarIndex). Names are edited through Game_Variables, and the Apply button is enabled after
 * each change. Confirming a row commits varList to the project and closes the form.
 */
using MelvoBex.Dialog._2;
using MelvoBex.Game;
using MelvoBex.Root;
using DataStructure;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing;

namespace MelvoBex.Dialog_F._2
{
    /// <summary>
    /// 变量选择对话框的功能类
    /// </summary>
    public class VariableDialog_F
    {
        /// <summary>
        /// Group size. Index 30 opens group 1 at row 5.
        /// </summary>
        public const int length = 25;
        private VariableDialog main;
        private MelvoBex.Game.Game_Variables gVar;
        private List<GameVar.var> varList;
        private List<GameVar.var> tempGameVar;
        private int grounpIndex = 0;
        private int listIndex = 0;
        /// <summary>
        /// Chooses between the normal and second variable sets; fixed at construction.
        /// </summary>
        private bool isEx = false;
        /// <summary>
        /// 构造方法
        /// </summary>
        public VariableDialog_F(VariableDialog varD, GameVar gameVarData, int index, bool isEx = false)
        {
            //1.初始化内部
            main = varD;
            gVar = new Game_Variables(gameVarData.Data);
            varList = gVar.getData();
            // Group and row are computed once here and used by init to restore the starting
            // position.
            grounpIndex = index / length;
            listIndex = index % length;
            this.isEx = isEx;
            if (isEx)
                main.Text = "二周目数值";
        }

        public void init()
        {
            BindGroup();
            main.dataList.SelectedItem = null;
            // The selection is cleared first and then set to listIndex, so the row is selected
            // anew after BindGroup.
            main.dataList.SelectedIndex = listIndex;
        }

        /// <summary>
        /// 当选择组别变动时
        /// </summary>
        /// <param name="index"></param>
        public void groupChange(int index)
        {
            if (index < 0)
                return;
            int befores = main.dataList.SelectedIndex;
            // Shows rows index*25 .. index*25+24 of varList.
            BindDataList(index * length, length);
            // The last group can be shorter. If the old row is beyond it, the last group and its
            // last row are selected.
            if (befores > main.dataList.Items.Count - 1)
            {
                main.lsbGroup.SelectedIndex = main.lsbGroup.Items.Count - 1;
                main.dataList.SelectedIndex = main.dataList.Items.Count - 1;
            }
            else
            {
                main.dataList.SelectedIndex = befores;
            }
            main.dataList.Focus();
        }

        /// <summary>
        /// 数据列表选项变动
        /// </summary>
        public void varListChange(int index)
        {
            if (index < 0)
                return;
            // Adds D_index to turn the row into an absolute index.
            main.txtName.Text = gVar.getVarName(index + main.dataList.D_index);
        }

        #region 绑定数据
        /// <summary>
        /// 绑定组别名数据
        /// </summary>
        public void BindGroup()
        {
            main.lsbGroup.Items.Clear();
            int b = varList.Count;
            // The group count rounds up. For 110 variables: 5 groups, the last labelled [101-110].
            int cut = (int)Math.Ceiling(b / ((double)25));
            for (int i = 0; i < cut; i++)
            {
                int start = i * length + 1;
                int end = (i + 1) * length;
                if (end > b)
                    end = b;
                main.lsbGroup.Items.Add("[ " + string.Format("{0:D3}", start) + " - " + string.Format("{0:D3}", end) + " ]");
            }
            for (int i = 10; i >= 0; i--)
            {
                if (main.lsbGroup.Items.Count - 1 < grounpIndex + i)
                    continue;
                main.lsbGroup.SelectedIndex = grounpIndex + i;
                break;
            }
            // The final selection is the stored group clamped to the last group, or -1 when the
            // list is empty.
            main.lsbGroup.SelectedIndex = grounpIndex < main.lsbGroup.Items.Count ? grounpIndex : main.lsbGroup.Items.Count - 1;
        }
        /// <summary>
        /// 绑定数据列表
        /// </summary>
        private void BindDataList(int startIndex, int length)
        {
            main.dataList.InitCutList(varList, startIndex, length);
        }
        #endregion

        public void selectOk(int index)
        {
            if (index < 0)
                return;
            // The absolute index goes into returnIndex and, depending on isEx, into one of two
            // remembered indices.
            main.returnIndex = main.dataList.D_index + index;
            main.returnVar = gVar.getVar(main.returnIndex);
            changeData();
            main.isOk = true;
            if (isEx)
            {
                TempVar.Pdata.UserRm.BeforeVarExIndex = main.returnIndex;
            }
            else
            {
                TempVar.Pdata.UserRm.BeforeVarIndex = main.returnIndex;
            }
            main.Close();
        }

        public void changeData()
        {
            // The same isEx flag decides which project set receives the edited list.
            if (isEx)
            {
                TempVar.Pdata.GameVarEx.Data = varList;
            }
            else
            {
                TempVar.Pdata.GameVar.Data = varList;
            }
        }

        public void changeMax()
        {
            // The number dialog starts at the current count. The groups are rebuilt after a new
            // maximum is set.
            NumberDialog numberDialog = new NumberDialog(varList.Count);
            numberDialog.ShowDialog();
            if (numberDialog.ok)
            {
                gVar.setMax(numberDialog.num);
                BindGroup();
                setAppEnabled();
            }
        }

        /// <summary>
        /// 更改变量功能
        /// </summary>
        public void changeName(int index)
        {
            if (index < 0)
                return;
            // Commas are removed, not replaced. The method then returns before saving, so the
            // cleaned name is stored only when changeName runs again.
            if (main.txtName.Text.IndexOf(",") != -1)
            {
                main.txtName.Text = main.txtName.Text.Replace(",", "");
                return;
            }
            int befrores = index + main.dataList.D_index;
            // An unchanged name returns early, so the Apply button is not enabled for nothing.
            if (gVar.getVarName(befrores) == main.txtName.Text)
                return;
            gVar.setVar(befrores, main.txtName.Text);
            main.dataList.setListMsg(index, main.txtName.Text);
            setAppEnabled();
        }

        public void setAppEnabled(bool f = true)
        {
            main.btnApp.Enabled = f;
        }

        public void Copy(ListBox.SelectedObjectCollection data)
        {
            tempGameVar = new List<GameVar.var>();
            foreach (var item in data)
            {
                // Only each selected row's display text is kept. The numeric field is set to 0.
                tempGameVar.Add(new GameVar.var(0, item.ToString()));
            }
        }

        public void Paste(int index)
        {
            if (tempGameVar == null || tempGameVar.Count <= 0)
                return;
            // Pasting starts at the focused row's absolute index and fills the following entries
            // in order.
            int start = main.dataList.D_index + index;
            int k = 0;
            // The selected rows are saved here because groupChange rebinds the list; they are
            // selected again afterwards.
            List<int> befores = new List<int>();
            foreach (int item in main.dataList.SelectedIndices)
            {
                befores.Add(item);
            }
            foreach (var item in tempGameVar)
            {
                try
                {
                    gVar.setVar(start + k, item.Name);
                    k++;
                }
                catch
                {
                    // The first setVar exception ends the paste. Entries written before it stay.
                    break;
                }
            }
            groupChange(main.lsbGroup.SelectedIndex);
            foreach (var item in befores)
            {
                main.dataList.SelectedIndex = item;
            }
            main.dataList.Refresh();
            setAppEnabled();
            varListChange(index);
        }

        public void Del(ListBox.SelectedIndexCollection data)
        {
            // Reads data[0], so at least one row must be selected.
            int start = data[0];
            foreach (int index in data)
            {
                gVar.setVar(main.dataList.D_index + index, "");
            }
            // Unlike the string picker, rows are not blanked one by one. The whole group is
            // rebound to show the cleared names.
            groupChange(main.lsbGroup.SelectedIndex);
            varListChange(start);
            setAppEnabled();
        }


        #region ListBox绘制
        /// <summary>
        /// 列表绘制方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void DrawItem(object sender, DrawItemEventArgs e)
        {
            // Drawing errors are swallowed so one bad item does not break painting.
            try
            {
                if (e.Index < 0)
                    return;
                DrawAll(e.Graphics, e.Bounds, e.Index, e);
            }
            catch
            {
            }
        }
        private void DrawAll(Graphics g, Rectangle r, int index, DrawItemEventArgs e)
        {
            // The text always comes from lsbGroup, so this painter only fits the group list.
            string msg = main.lsbGroup.Items[index].ToString();
            e.DrawBackground();
            // Selected rows get an orange gradient with white text. Unselected even rows get a
            // light tint for striping.
            bool isSelected = ((e.State & DrawItemState.Selected) == DrawItemState.Selected);
            if (isSelected)
            {
                LinearGradientBrush linearGradientBrush = new LinearGradientBrush(r, Color.DarkOrange, Color.OrangeRed, LinearGradientMode.Vertical);
                g.FillRectangle(linearGradientBrush, r);
                g.DrawString(msg, new Font("宋体", 9), new SolidBrush(Color.White), new PointF(3, r.Y));
            }
            else
            {
                if (index % 2 == 0)
                    g.FillRectangle(new SolidBrush(Color.FromArgb(90, 160, 210, 210)), r);
                g.DrawString(msg, new Font("宋体", 9), new SolidBrush(Color.Black), new PointF(3, r.Y));
            }
        }
        #endregion
    }
}
