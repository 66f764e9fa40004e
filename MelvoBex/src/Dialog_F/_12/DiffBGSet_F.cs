/*
 * Backs the background-picture dialog. The constructor loads a five-element parameter array into
 * the picture button and the X/Y boxes, then lists saved entries from the shared
 * TempVar.Pdata.UserRm.BottomPicList. Choosing a history row splits its comma string and sends it
 * back through the same init, so a history entry and the dialog's input are read the same way.
 * Deleting a row removes the same index from both the shared list and the list box. makePars
 * writes a new five-element array to main.setPars, marks the dialog OK and closes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelvoBex.Root;
using System.Windows.Forms;
using System.Drawing;
using DataStructure;

namespace MelvoBex.Dialog_F._12
{
    public class DiffBGSet_F
    {
        /// <summary>
        /// 主窗口
        /// </summary>
        private Dialog._12.DiffBGSet main;

        /// <summary>
        /// Loads the controls from pars, or from defaults when pars is null, and then adds one list
        /// row per saved history entry.
        /// </summary>
        public DiffBGSet_F(Dialog._12.DiffBGSet set, string[] pars)
        {
            main = set;

            init(pars);
            BindHistory();
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="pars">参数</param>
        private void init(string[] pars)
        {
            // Only indexes 1 (picture), 2 (X) and 3 (Y) are read, so any array passed in needs at
            // least four entries; indexes 2 and 3 must be numeric text, because Convert.ToInt32
            // throws FormatException on anything else.
            if (pars == null)
                pars = new string[] { "0", "", "0", "0", "0" };

            main.txtBtnPic.setText(pars[1], true, -1);
            // returns[0] is what makePars later reads as the chosen picture, so it is set to match
            // the text shown on the button.
            main.txtBtnPic.returns = new string[] { pars[1], "" };

            main.numPicX.Value = Convert.ToInt32(pars[2]);
            main.numPicY.Value = Convert.ToInt32(pars[3]);
        }

        /// <summary>
        /// 数据绑定
        /// </summary>
        private void BindHistory()
        {
            // Creating the list when it is missing lets the loop below and delHistory index it
            // without a null check.
            if (TempVar.Pdata.UserRm.BottomPicList == null)
                TempVar.Pdata.UserRm.BottomPicList = new List<string>();

            //绑定数据
            for (int i = 0; i < TempVar.Pdata.UserRm.BottomPicList.Count; i++)
            {
                string pars = TempVar.Pdata.UserRm.BottomPicList[i];
                // Each entry is a comma string and needs at least four fields. For example,
                // "0,bg.png,10,20" is shown as "bg.png  X: 10 Y: 20".
                string[] arr = pars.Split(',');
                //名称
                //arr[1] 路径 arr[2]x arr[3]y
                string txt = arr[1] +  "  X: " + arr[2] + " Y: " + arr[3];
                // The full entry string is stored as the row's Tag, and rows are added in list
                // order, so row i and BottomPicList[i] always refer to the same entry.
                main.listHistory.Items.Add(new itemEx(txt, pars));
            }
        }


        /// <summary>
        /// 切换选择
        /// </summary>
        public void changeSelect()
        {
            if (main.listHistory.SelectedItem == null) return;
            //选择
            string pars = ((itemEx)main.listHistory.SelectedItem).Tag.ToString();
            //拆分参数
            string[] arr = pars.Split(',');

            // The whole comma-split array goes to init, which reads fields 1 to 3 just as it does
            // for the dialog's own parameters.
            init(arr);
        }

        /// <summary>
        /// 保存参数
        /// </summary>
        public void makePars()
        {
            //是否使用
            string p0 = FileClass.getSubFileName(main.txtBtnPic.returns[0]);
            //保存参数
            main.setPars = new string[] { p0 != "" ? "1" : "0", p0
               , main.numPicX.Value.ToString(), main.numPicY.Value.ToString(),"0"};
            // setPars[0] is "1" only when a picture name was chosen, and setPars[4] is always "0".
            // isOk is raised before closing to mark that setPars now holds a confirmed result.
            main.isOk = true;
            main.Close();
        }

        /// <summary>
        /// 绘画
        /// </summary>
        /// <param name="e"></param>
        public void DrawItem(DrawItemEventArgs e)
        {
            //创建画面
            //基础对象
            if (e.Index < 0) return;
            e.DrawBackground();
            Graphics g = e.Graphics;
            Rectangle rect = e.Bounds;
            //创建变量
            bool selected = ((e.State & DrawItemState.Selected) == DrawItemState.Selected);
            // The row text comes from the item's ToString, which is the text given to itemEx in
            // BindHistory.
            string Text = main.listHistory.Items[e.Index].ToString();
            //开始绘画
            if (selected)
            {
                //画框
                Brush br = new System.Drawing.Drawing2D.LinearGradientBrush(
                    rect, Color.DarkOrange
                    , Color.OrangeRed, System.Drawing.Drawing2D.LinearGradientMode.Vertical);
                // A selected row gets a vertical orange gradient with white text drawn at x = 25.
                g.FillRectangle(br, rect);
                g.DrawString(Text, new Font("宋体", (float)9), new SolidBrush(Color.White),
                    new PointF(25, rect.Y));
            }
            else
            {
                // An unselected row with an even index (0, 2, 4…) gets a translucent tint (alpha
                // 90), which gives alternating stripes; odd rows keep the plain background.
                if (e.Index % 2 == 0)
                    g.FillRectangle(new SolidBrush(Color.FromArgb(90, 160, 210, 210)), rect);
                g.DrawString(Text, new Font("宋体", (float)9), new SolidBrush(Color.Black),
                    new PointF(25, rect.Y));
            }
        }

        /// <summary>
        /// 删除选记录
        /// </summary>
        public void delHistory()
        {
            // The list-box index is used directly on BottomPicList. This works because BindHistory
            // added the rows in the same order as the list.
            int selectIndex = main.listHistory.SelectedIndex; if (selectIndex < 0) return;
            //数据验证
            if (TempVar.Pdata.UserRm.BottomPicList == null
                || TempVar.Pdata.UserRm.BottomPicList.Count == 0) return;

            // The shared list is trimmed first and the visible row second, so the two stay aligned
            // at every index.
            TempVar.Pdata.UserRm.BottomPicList.RemoveAt(selectIndex);
            main.listHistory.Items.RemoveAt(selectIndex);
        }
    }
}
