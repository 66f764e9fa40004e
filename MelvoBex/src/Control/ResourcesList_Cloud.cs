/*
 * Owner-drawn ListView that shows the files of one resource folder and hands most of its behavior
 * to a ResourcesList_Cloud_F helper held in rf. The constructor runs the designer setup, turns on
 * double buffering and creates the helper. setList then sets the icon spacing, asks the helper to
 * fill the list and records the folder path. Drawing, dragging, hover tips, mouse, drop, search
 * and timer events are forwarded to rf, with this control passed in wherever the helper takes it
 * as an argument.
 */
using MelvoBex.Properties;
using MelvoBex.Control_F;
using MelvoBex.Root;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;

namespace MelvoBex.Control
{
    /// <summary>
    /// 文件列表
    /// 可以找出真实文件地质
    /// 解决ff格式问题
    /// 设置缓存
    /// </summary>
    public class ResourcesList_Cloud : ListView
    {
        #region 定义
        /// <summary>
        /// Helper that does the listing, drawing and drag work. It is left null if its constructor
        /// throws.
        /// </summary>
        public ResourcesList_Cloud_F rf;
        /// <summary>
        /// 几个用于接受调用字段
        /// </summary>
        public int mouse_x, mouse_y;
        public System.Windows.Forms.ToolTip ItemText;
        public System.Windows.Forms.Timer timer1;
        /// <summary>
        /// 不显示图片
        /// </summary>
        public bool picShow = true;
        /// <summary>
        /// 保存当前列表文件路径
        /// </summary>
        public string ResPath = "";
        /// <summary>
        /// 条目图片间距
        /// 120优选
        /// </summary>
        int LVM_SETICONSPACING = 0x1035;

        /// <summary>
        /// Win32 SendMessage. setList uses it to send the icon-spacing message to this list's own
        /// window handle.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern IntPtr SendMessage(
           IntPtr hWnd, int msg, int wParam, int lParam);
        #endregion

        #region System设置


        private System.ComponentModel.IContainer components = null;

        /// <summary>  
        /// 清理所有正在使用的资源。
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
        /// 设计器支持所需的方法 - 不要  
        /// 使用代码编辑器修改此方法的内容。  
        /// </summary>  
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ItemText = new System.Windows.Forms.ToolTip(this.components);
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // ItemText
            // 
            this.ItemText.AutoPopDelay = 5000;
            this.ItemText.BackColor = System.Drawing.Color.Moccasin;
            this.ItemText.InitialDelay = 1000;
            this.ItemText.ReshowDelay = 1;
            this.ItemText.ToolTipTitle = "文件信息";
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // ResourcesList
            // 
            this.AllowDrop = true;
            this.AutoArrange = false;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(255)))), ((int)(((byte)(245)))));
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.FullRowSelect = true;
            this.GridLines = true;
            this.HideSelection = false;
            this.MultiSelect = false;
            this.OwnerDraw = true;
            this.Size = new System.Drawing.Size(120, 88);
            this.Sorting = System.Windows.Forms.SortOrder.Descending;
            this.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.ResourcesList_DrawItem);
            this.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.ResourcesList_ItemDrag);
            this.ItemMouseHover += new System.Windows.Forms.ListViewItemMouseHoverEventHandler(this.ResourcesList_ItemMouseHover);
            this.SelectedIndexChanged += new System.EventHandler(this.ResourcesList_SelectedIndexChanged);
            this.Click += new System.EventHandler(this.ResourcesList_Cloud_Click);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.ResourcesList_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.ResourcesList_DragEnter);
            this.DragOver += new System.Windows.Forms.DragEventHandler(this.ResourcesList_DragOver);
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ResourcesList_MouseDoubleClick);
            this.MouseLeave += new System.EventHandler(this.ResourcesList_MouseLeave);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ResourcesList_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ResourcesList_MouseUp);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
        /// <summary>
        /// 自定义结构
        /// </summary>
        public ResourcesList_Cloud()
        {
            InitializeComponent();
            /* 双缓冲 */
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
            // Without EnableNotifyMessage, OnNotifyMessage below would not be called at all.
            this.SetStyle(ControlStyles.EnableNotifyMessage, true);
            /* 初始化类 */
            try
            {
                rf = new ResourcesList_Cloud_F();
            }
            catch
            {
                rf = null;
            }
        }

        protected override void OnNotifyMessage(Message m)
        {
            // Every notification except message 0x14 is passed on to the base class.
            if (m.Msg != 0x14)
            {
                base.OnNotifyMessage(m);
            }
        }

        /// <summary>
        /// 设置列表文件夹
        /// </summary>
        public void setList(string Path)
        {
            //更改间距
            SendMessage(this.Handle, LVM_SETICONSPACING, 0, (75 << 16) | 84);

            // The spacing message above puts the horizontal spacing 84 in the low word and the
            // vertical spacing 75 in the high word: (75 << 16) | 84 = 4915284. Reading Handle
            // creates the window first if it does not exist yet. ResPath is assigned only after
            // setListPic returns, so during that call it still holds the previous folder.
            rf.setListPic(this, Path);
            ResPath = Path;
        }
        /// <summary>
        /// /*更新缓冲区*/
        /// </summary>
        public void UpdateData()
        {
            rf.updateDataCache();
        }

        private void ResourcesList_DragOver(object sender, DragEventArgs e)
        {
            rf.DargIng(sender, e);
        }

        #region DrawItem
        private void ResourcesList_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            /*无文件时*/
            if (e.ItemIndex == -1)
            {
                return;
            }

            // If picShow is false, or DrawStyle is 1, 3 or any other value, this handler paints
            // nothing for the item. Exceptions from the helper's drawing are swallowed by the
            // empty catch, so painting carries on.
            try
            {
                if (picShow)
                {
                    /*绘制各种东西*/
                    switch (rf.DrawStyle)
                    {
                        case 0:
                            rf.DrawPic(this, sender, e);
                            break;
                        case 1:

                            break;
                        case 2:
                            rf.DrawMusic(this, sender, e);
                            break;
                        case 3:

                            break;

                    }
                }
                else
                {

                }
            }
            catch { }
        }
        #endregion

        #region Item
        /// <summary>
        /// Dragging is refused only when ResPath equals "Graphics\\Other" exactly. The comparison
        /// is ordinal and case-sensitive, so a differently cased path still starts a drag.
        /// </summary>
        private void ResourcesList_ItemDrag(object sender, ItemDragEventArgs e)
        {
            //质量特效不能拖动
            if (ResPath == "Graphics\\Other")
                return;

            /*数据*/
            rf.DargStart(sender, e, this);
        }
        #endregion

        #region MouseHover
        private void ResourcesList_ItemMouseHover(object sender, ListViewItemMouseHoverEventArgs e)
        {
            rf.ShowTips(this, e);
        }
        #endregion

        #region 鼠标
        /// <summary>
        /// 鼠标移动
        /// </summary>
        private void ResourcesList_MouseMove(object sender, MouseEventArgs e)
        {
            // The pointer position is stored in the public fields before the helper's MouseMove
            // runs.
            mouse_x = e.X; mouse_y = e.Y;
            rf.MouseMove(this, sender, e);

        }

        /// <summary>
        /// 鼠标双击
        /// </summary>
        private void ResourcesList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            rf.Double();
        }

        private void ResourcesList_MouseUp(object sender, MouseEventArgs e)
        {
            // Releasing any mouse button over the list calls the helper's drag-end routine.
            rf.DargEnd();
        }
        #endregion

        private void ResourcesList_SelectedIndexChanged(object sender, EventArgs e)
        {

        }


        private void ResourcesList_MouseLeave(object sender, EventArgs e)
        {
            rf.MouseLeave();
        }
        private void ResourcesList_DragEnter(object sender, DragEventArgs e)
        {
            rf.DragEnter(e);
        }

        /// <summary>
        /// 拖放完成，如果是文件夹要进行增加
        /// </summary>
        private void ResourcesList_DragDrop(object sender, DragEventArgs e)
        {
            rf.DragDrop(e);
        }

        private void ResourcesList_Cloud_Click(object sender, EventArgs e)
        {
            // A single click and a double click both end in rf.Double().
            rf.Double();
        }

        /// <summary>
        /// 可设置关键字
        /// </summary>
        public void Search(string keyWords = "")
        {
            // When Search is called without an argument, the empty keyword is passed through
            // unchanged.
            rf.search(keyWords);
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // timer1 gets no interval and is not enabled in this class. Each tick it raises is
            // forwarded to the helper.
            rf.Timer1Tick();
        }
    }
}
