/*
 * Paints a fixed 225×39 white row that summarises one CustomUIItem. The row has a numbered title
 * with the item's kind, a kind-specific detail line, and the X/Y position. All drawing happens in
 * the Paint handler, where DrawMain picks a routine by data.Type; variable, string and button
 * names are looked up in lists under MelvoBex.Root.TempVar.Pdata. Editing, through the edit
 * handler or the Space key, opens the matching dialog on the same data object, then repaints and
 * raises OnEdit. The up and down handlers raise OnUp and OnDown with this control as the sender.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace MelvoBex.CustomUI
{
    public class ControlItem : UserControl
    {
        /// <summary>
        /// Passed by reference to the edit dialogs; every repaint reads its current values.
        /// </summary>
        public DataStructure.CustomUIItem data;//自定义UI操作类

        /// <summary>
        /// 获取索引
        /// </summary>
        public int Index
        {
            // Display position only; the title shows it 1-based and padded to three digits, so 0
            // appears as "001".
            get { return index; }
            set { index = value; }
        }

        public int max = 0;//最大值
        private int index = 0;//当前索引

        private System.ComponentModel.IContainer components = null;

        #region 事件

        /// <summary>
        /// 上移事件
        /// </summary>
        public event EventHandler OnUp;

        /// <summary>
        /// 下移动件
        /// </summary>
        public event EventHandler OnDown;

        /// <summary>
        /// 编辑事件
        /// </summary>
        public event EventHandler OnEdit;
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="uItem"></param>
        public ControlItem(DataStructure.CustomUIItem uItem)
        {
            InitializeComponent();
            data = uItem;
            this.Refresh();
            // Double buffering lets the text-only repaints draw without flicker.
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        }

        /// <summary>
        /// 上移按钮点击
        /// </summary>
        private void uB_Click(object sender, EventArgs e)
        {
            // Sender is this control and the args are null, so a handler can tell which row to
            // move.
            OnUp(this, null);
        }

        /// <summary>
        /// 下移动件
        /// </summary>
        private void dB_Click(object sender, EventArgs e)
        {
            OnDown(this, null);
        }

        /// <summary>
        /// 绘制
        /// </summary>
        private void ControlItem_Paint(object sender, PaintEventArgs e)
        {
            DrawMain(e.Graphics);
        }

        /// <summary>
        /// 绘制主体内容
        /// </summary>
        private void DrawMain(Graphics g)
        {
            // A type outside these five leaves the row blank apart from its background and border.
            if (data.Type == DataStructure.CustomUIItem.controlType.Button)
            {
                DrawButton(g);
            }
            else if (data.Type == DataStructure.CustomUIItem.controlType.String)
            {
                DrawString(g);
            }
            else if (data.Type == DataStructure.CustomUIItem.controlType.Var)
            {
                DrawVar(g);
            }
            else if (data.Type == DataStructure.CustomUIItem.controlType.Pic)
            {
                DrawPic(g);
            }
            else if (data.Type == DataStructure.CustomUIItem.controlType.Bar)
            {
                DrawBar(g);
            }
        }

        /// <summary>
        /// 绘制按钮
        /// </summary>
        /// <param name="g"></param>
        private void DrawButton(Graphics g)
        {
            DrawTite(g, "按钮");
            // When IsUserIndex is set, the button is named by a variable number; otherwise the
            // button's own name is looked up. Detail text starts at x=70, or x=85 after longer
            // titles.
            g.DrawString((data.IsUserIndex) ? "变量[" + GetVarStrEx(data.Index) + "]号指定按钮" : "[" + GetButtonStr(data.Index) + "]", new Font("宋体", 9), new SolidBrush(Color.Black), new Point(70, 6));
            DrawPoint(g);
        }

        /// <summary>
        /// 绘制字符串
        /// </summary>
        /// <param name="g"></param>
        private void DrawString(Graphics g)
        {
            DrawTite(g, "字符串");
            g.DrawString("[" + GetStringStr((int)data.Index) + "]", new Font("宋体", 9), new SolidBrush(Color.Black), new Point(85, 6));
            DrawPoint(g);
        }

        /// <summary>
        /// 绘制数值
        /// </summary>
        /// <param name="g"></param>
        private void DrawVar(Graphics g)
        {
            DrawTite(g, "数值");
            g.DrawString("[" + GetVarStr((int)data.Index) + "]", new Font("宋体", 9), new SolidBrush(Color.Black), new Point(70, 6));
            DrawPoint(g);
        }

        /// <summary>
        /// 绘制图片
        /// </summary>
        /// <param name="g"></param>
        private void DrawPic(Graphics g)
        {
            DrawTite(g, "图片");
            // A literal image path is shortened by getStringByLength with 16; otherwise a
            // string-variable number is shown.
            g.DrawString(data.IsUserString ? "字符串[" + GetStringStrEx((int)data.StringIndex) + "]号指定图片" : MelvoBex.Root.FileClass.getStringByLength(data.ImagePath1, 16, true), new Font("宋体", 9), new SolidBrush(Color.Black), new Point(70, 6));
            DrawPoint(g);
        }

        /// <summary>
        /// 绘制白条
        /// </summary>
        /// <param name="g"></param>
        private void DrawBar(Graphics g)
        {
            DrawTite(g, "数值条");
            // Shows the value variable and the maximum variable as 1-based numbers, for example
            // "数值[003]/004" for 2 and 3.
            g.DrawString("数值[" + GetVarStrEx(data.Index) + "]/" + GetVarStrEx(data.MaxVar), new Font("宋体", 9), new SolidBrush(Color.Black), new Point(85, 6));
            DrawPoint(g);
        }

        /// <summary>
        /// 绘制标题
        /// </summary>
        /// <param name="g"></param>
        /// <param name="type"></param>
        private void DrawTite(Graphics g, String type)
        {
            // For example index 4 with "按钮" draws "005:按钮" in bold 11-point text.
            g.DrawString(string.Format("{0:D3}", index + 1) + ":" + type, new Font("宋体", 11, FontStyle.Bold), new SolidBrush(Color.Black), new PointF(5, 5));
        }

        /// <summary>
        /// 绘制坐标
        /// </summary>
        /// <param name="g"></param>
        private void DrawPoint(Graphics g)
        {
            // IsUserVar switches between showing variable numbers for X and Y and showing the
            // literal coordinates.
            g.DrawString((data.IsUserVar) ? "X：[" + GetVarStrEx(data.X) + "]  Y:[" + GetVarStrEx(data.Y) + "]" : "X:" + data.X + "  Y:" + data.Y, new Font("宋体", 9), new SolidBrush(Color.Black), new Point(5, 22));
        }

        /// <summary>
        /// 获取用户变量扩展信息
        /// </summary>
        /// <returns></returns>
        private String GetVarStrEx(int index)
        {
            // Formats only the number, 1-based; D3 pads to at least three digits, so 11 gives
            // "012" and 1000 gives "1001".
            return String.Format("{0:D3}", index + 1);
        }

        /// <summary>
        /// 获取变量的信息
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        private String GetVarStr(int index)
        {
            // An index at or above the list count falls back to the first entry before the lookup.
            index = (index < MelvoBex.Root.TempVar.Pdata.GameVar.Data.Count) ? index : 0;
            return String.Format("{0:D3}", index + 1) + ":" + MelvoBex.Root.TempVar.Pdata.GameVar.Data[index];
        }

        /// <summary>
        /// 获取指定按钮数据
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        private String GetButtonStr(int index)
        {
            index = (index < MelvoBex.Root.TempVar.Pdata.System.Buttons.Count) ? index : 0;
            return String.Format("{0:D3}", index + 1) + ":" + MelvoBex.Root.TempVar.Pdata.System.Buttons[index];
        }

        /// <summary>
        /// 获取变量字符串的信息
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        private String GetStringStr(int index)
        {
            index = (index < MelvoBex.Root.TempVar.Pdata.GameStr.Data.Count) ? index : 0;
            return String.Format("{0:D3}", index + 1) + ":" + MelvoBex.Root.TempVar.Pdata.GameStr.Data[index];
        }

        /// <summary>
        /// 获取变量字符串扩展信息
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        private String GetStringStrEx(int index)
        {
            return String.Format("{0:D3}", index + 1);
        }

        /// <summary>
        /// 编辑按钮点击
        /// </summary>
        private void eB_Click(object sender, EventArgs e)
        {
            if (data.Type == DataStructure.CustomUIItem.controlType.Button)
            {
                // Each dialog gets a null first argument and the shared data object; ShowDialog
                // blocks until it closes, so the Refresh below draws the edited values.
                WButton wb = new WButton(null, data);
                wb.ShowDialog();
            }
            else if (data.Type == DataStructure.CustomUIItem.controlType.String)
            {
                WString ws = new WString(null, data);
                ws.ShowDialog();
            }
            else if (data.Type == DataStructure.CustomUIItem.controlType.Var)
            {
                WVar wv = new WVar(null, data);
                wv.ShowDialog();
            }
            else if (data.Type == DataStructure.CustomUIItem.controlType.Pic)
            {
                WPic wp = new WPic(null, data);
                wp.ShowDialog();
            }
            else if (data.Type == DataStructure.CustomUIItem.controlType.Bar)
            {
                WBar wbar = new WBar(null, data);
                wbar.ShowDialog();
            }
            this.Refresh();
            // Unlike the up and down handlers, this checks for subscribers before raising.
            if (OnEdit != null)
                OnEdit(this, null);
        }

        /// <summary>
        /// 键盘事件
        /// </summary>
        private void ControlItem_KeyDown(object sender, KeyEventArgs e)
        {
            // Space gives keyboard access to the same edit path as the edit button.
            if (e.KeyCode == Keys.Space)
            {
                eB_Click(null, null);
            }
        }

        /// <summary>
        /// 清理资源
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ControlItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Name = "ControlItem";
            this.Size = new System.Drawing.Size(225, 39);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ControlItem_Paint);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlItem_KeyDown);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
