/*
 * Backs a string-table picker that shows entries in groups of 25. An absolute index splits into a
 * group (index / 25) and a row (index % 25). dataList.D_index plus a row gives back the absolute
 * index. Names are edited through Game_String, and the Apply button is enabled after each change.
 * changeData writes strList into the project, and selectOk calls it before closing. Copy keeps
 * selected row texts in tempGameVar for Paste. DrawItem paints the group list.
 */
using MelvoBex.Dialog._2;
using MelvoBex.Game;
using DataStructure;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing;
using MelvoBex.Root;

namespace MelvoBex.Dialog_F._2
{
    /// <summary>
    /// 字符串选择对话框的功能类
    /// </summary>
    public class StringDialog_F
    {
        /// <summary>
        /// Group size. Index 57 opens group 2 at row 7.
        /// </summary>
        public const int length = 25;
        private StringDialog main;
        private Game_String gStr;
        private List<GameStr.Str> strList;
        private List<GameStr.Str> tempGameVar;
        private int grounpIndex = 0;
        private int listIndex = 0;
        /// <summary>
        /// Guards changeName while it rewrites the text box itself.
        /// </summary>
        bool isChangeText = false;
        /// <summary>
        /// 构造方法
        /// </summary>
        public StringDialog_F(StringDialog varD, GameStr gameVarData, int index)
        {
            //1.初始化内部
            main = varD;
            gStr = new Game_String(gameVarData.Data);
            strList = gStr.getData();
            // Group and row are computed once here and used by init to restore the starting
            // position.
            grounpIndex = index / length;
            listIndex = index % length;
        }

        public void init()
        {
            BindGroup();
            // The selection is cleared first and then set to listIndex, so the row is selected
            // anew after BindGroup.
            main.dataList.SelectedItem = null;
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
            // Shows rows index*25 .. index*25+24 of strList.
            BindDataList(index * length, length);
            // The last group can be shorter. With 60 strings, row 20 moved into group [051-060]
            // lands on its last row, row 9.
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
            // Adds D_index to turn the row into an absolute index before reading the name.
            main.txtName.Text = gStr.getVarName(index + main.dataList.D_index);
        }

        #region 绑定数据
        /// <summary>
        /// 绑定组别名数据
        /// </summary>
        public void BindGroup()
        {
            main.lsbGroup.Items.Clear();
            int b = strList.Count;
            // The group count rounds up. For 60 strings: 3 groups, labelled [001-025], [026-050],
            // [051-060].
            int cut = (int)Math.Ceiling(b / ((double)25));
            for (int i = 0; i < cut; i++)
            {
                // Labels are 1-based, while indices elsewhere are 0-based.
                int start = i * length + 1;
                int end = (i + 1) * length;
                if (end > b)
                    end = b;
                main.lsbGroup.Items.Add("[ " + string.Format("{0:D3}", start) + " - " + string.Format("{0:D3}", end) + " ]");
            }
            // The stored group is clamped to the last group. With no strings this is -1, which
            // clears the selection.
            main.lsbGroup.SelectedIndex = grounpIndex < main.lsbGroup.Items.Count ? grounpIndex : main.lsbGroup.Items.Count - 1;
        }
        /// <summary>
        /// 绑定数据列表
        /// </summary>
        private void BindDataList(int startIndex, int length)
        {
            main.dataList.InitCutList(strList, startIndex, length);
        }
        #endregion

        public void selectOk(int index)
        {
            if (index < 0)
                return;
            // Turns the row back into an absolute index; this index is returned and also
            // remembered in UserRm.BeforeStrIndex for the next open.
            main.returnIndex = main.dataList.D_index + index;
            main.returnVar = gStr.getVar(main.returnIndex);
            changeData();
            main.isOk = true;
            TempVar.Pdata.UserRm.BeforeStrIndex = main.returnIndex;
            main.Close();
        }

        public void changeData()
        {
            TempVar.Pdata.GameStr.Data = strList;
        }

        public void changeMax()
        {
            // The number dialog starts at the current count. The groups are rebuilt after a new
            // maximum is set.
            NumberDialog numberDialog = new NumberDialog(strList.Count);
            numberDialog.ShowDialog();
            if (numberDialog.ok)
            {
                gStr.setMax(numberDialog.num);
                BindGroup();
                setAppEnabled();
            }
        }

        /// <summary>
        /// 更改变量功能
        /// </summary>
        public void changeName(int index)
        {
            if (index < 0 || isChangeText)
                return;
            // ASCII commas become full-width commas. isChangeText stops the rewrite from
            // re-entering this method, and the caret is put back at the end.
            if (main.txtName.Text.IndexOf(",") != -1)
            {
                isChangeText = true;
                main.txtName.Text = main.txtName.Text.Replace(",", "，");
                main.txtName.SelectionStart = main.txtName.Text.Length;
                isChangeText = false;
            }
            int befrores = index + main.dataList.D_index;
            // An unchanged name returns early, so the Apply button is not enabled for nothing.
            if (gStr.getVarName(befrores) == main.txtName.Text)
                return;
            gStr.setVar(befrores, main.txtName.Text);
            main.dataList.setListMsg(index, main.txtName.Text);
            setAppEnabled();
        }

        public void setAppEnabled(bool f = true)
        {
            main.btnApp.Enabled = f;
        }

        public void Copy(ListBox.SelectedObjectCollection data)
        {
            tempGameVar = new List<GameStr.Str>();
            foreach (var item in data)
            {
                // Only each selected row's display text is kept. The first constructor argument is
                // an empty string.
                tempGameVar.Add(new GameStr.Str("", item.ToString()));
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
                    gStr.setVar(start + k, item.Name);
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
                gStr.setVar(main.dataList.D_index + index, "");
                // Rows are blanked in place instead of rebinding the list.
                main.dataList.setListMsg(index, "");
            }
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
