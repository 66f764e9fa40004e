/*
 * Lets the user choose a value source in cboType and shows a matching editor panel for a number, a
 * variable, a random range, a system time, a max/min array, a flower count or a task item.
 * Loading, switching, sizing and reading the result are delegated to a VarSelectList_F helper,
 * which init feeds and getInfo reads. Edits in the child controls flow through tellChange,
 * numRandomMin_ValueChanged or the cboType handler into OnOperChange. That method raises
 * OperChange only while the helper is not loading. The event's delegate list is kept in dl and
 * updated with compare-and-swap loops.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MelvoBex.Control_F;

namespace MelvoBex.Control
{
    /// <summary>
    /// 变量选择器类
    /// </summary>
    /// <remarks>
    /// UI类需建立相应的函数类，相关操作在函数类中完成。
    /// </remarks>
    public class VarSelectList : UserControl
    {
        /// <summary>
        /// 辅助函数类
        /// </summary>
        /// <remarks>
        /// 负责UI类的函数操作。
        /// </remarks>
        private VarSelectList_F function;
        public DelegateIsShowSystemTimeCB showSystemTimeCB;
        /// <summary>
        /// 是否是离开整个控件
        /// </summary>
        /// <remarks>
        /// 执行离开事件后，鼠标有时候会出现还没完全离开控件的情况，
        /// 故加入此判定
        /// </remarks>
        public bool isLeave = false;

        private System.ComponentModel.IContainer components = null;

        #region 特殊赋值
        /// <summary>
        /// This is the backing field for isDivisor. When true, the number editor is kept off zero
        /// at the moment the flag is set.
        /// </summary>
        private bool divisor;   // 作为除数时不能为0
        #endregion

        #region 关联UI
        public ComboBox cboType;
        public NumericUpDown nudNum;
        public Panel panelNum;
        public Panel panelVar;
        public SystemData.TextButton txtBtnVar;
        public Panel panelRandom;
        public NumericUpDown numRandomMin;
        public NumericUpDown numRandomMax;
        private Label label1;
        public Label lblRandom;
        public Panel panelSystemTime;
        public ComboBox cboSystemTime;
        public Panel panelMaxMin;
        public VarMultipleSelectList varMaxMin;
        public Panel panelFlower;
        private PictureBox pictureBox1;
        private Label label2;
        #endregion

        #region 属性
        /// <summary>
        /// 是否处于数组编辑
        /// </summary>
        public bool isEdit { 
            get 
            {
                return varMaxMin.isEdit;
            } 
            set
            {
                // The setter is ignored unless cboType index 7 or 8 is selected. For example, with
                // index 0, setting isEdit to true changes nothing and the getter still reports
                // varMaxMin's state.
                if (cboType.SelectedIndex == 7 || cboType.SelectedIndex == 8) // 仅在区间下有效
                {
                    varMaxMin.isEdit = value;
                    varMaxMin.updateWH();
                }
            }
        }

        public bool isDivisor 
        {
            get
            {
                return divisor;
            }
            set
            {
                // A zero is bumped to 1 only when the flag is turned on. Changing nudNum here also
                // fires tellChange, so OperChange can be raised. Turning the flag off leaves the
                // value alone.
                if (value)
                    if (nudNum.Value == 0) 
                        nudNum.Value = 1;
                divisor = value;
            }
        }
        /// <summary>
        /// ω数组显示的行数
        /// </summary>
        public int ShowMaxMinCount
        {
            set
            {
                // This property is write-only and passes the row count straight to the array
                // editor.
                varMaxMin.showCount = value;
            }
        }
        #endregion

        public VarSelectList()
        {
            InitializeComponent();
            // The helper is built after the child controls so it can read and arrange them.
            function = new VarSelectList_F(this);
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        /// <param name="pars">参数内容数组</param>
        public void init(string[] pars)
        {
            function.dataInit(pars);
        }

        #region PUBLIC
        /// <summary>
        /// 当前操作
        /// </summary>
        public string[] getInfo()
        {
            return function.getInfo();
        }
        #endregion

        #region FUNCTION
        #region UI EVENT
        private void VarSelectList_Load(object sender, EventArgs e)
        {
            function.load();
        }
        private void cboType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The helper updates the panels first, so OperChange subscribers see the new layout.
            if (function != null) function.selectChange(false);
            OnOperChange(e);
        }
        #endregion
        #endregion

        private void varMaxMin_SizeChanged(object sender, EventArgs e)
        {
            if (function != null) function.sizeChange();
        }

        private void VarSelectList_MouseLeave(object sender, EventArgs e)
        {
            // This flag is set on leave and cleared on enter, so other code can tell whether the
            // pointer has fully left the control.
            isLeave = true;
        }

        private void VarSelectList_MouseEnter(object sender, EventArgs e)
        {
            isLeave = false;
        }

        private void VarSelectList_Leave(object sender, EventArgs e)
        {
        }

        private void VarSelectList_Enter(object sender, EventArgs e)
        {
        }

        public void updateWH()
        {
            if (function != null) function.updateWH();
        }

        private void varMaxMin_endEditAll(object sender, EventArgs e)
        {
            // This handler is wired to the control's own Click event, so clicking empty space ends
            // any array edit in progress.
            varMaxMin.EndEdit();
        }

        public delegate void DelegateIsShowSystemTimeCB(bool isShow);

        /// <summary>
        /// This field holds the backing delegate list for OperChange. It is read by OnOperChange
        /// and replaced only through the add and remove loops below.
        /// </summary>
        private System.EventHandler dl; // operChange的特殊处理

        /// <summary>
        /// 操作变化
        /// </summary>
        public event System.EventHandler OperChange
        {
            remove
            {
                System.EventHandler dt; // 索引指针
                System.EventHandler dt2; // 辅助指针
                dt = dl;
                do
                {
                    dt2 = dt;
                    // The list is read, a new list without the handler is built, and it is stored
                    // only if dl still holds the list that was read. If another thread swapped it
                    // in between, the loop retries with the newer list.
                    dt = System.Threading.Interlocked.CompareExchange<System.EventHandler>(ref dl, (EventHandler)System.Delegate.Remove(dt2, value), dt);
                }
                while ((object)dt != (object)dt2);
            }
            add
            {
                System.EventHandler dt; // 索引指针
                System.EventHandler dt2; // 辅助指针
                dt = dl;
                do
                {
                    dt2 = dt;
                    // This uses the same compare-and-swap retry as remove, but with Combine, so
                    // concurrent subscriptions are not lost.
                    dt = System.Threading.Interlocked.CompareExchange<System.EventHandler>(ref dl, (EventHandler)System.Delegate.Combine(dt2, value), dt);
                } while ((object)dt != (object)dt2);
            }
        }

        /// <summary>
        /// 操作变化
        /// </summary>
        protected virtual void OnOperChange(System.EventArgs e)
        {
            // The event is suppressed while function.isLoad is true, so values set during loading
            // do not reach subscribers.
            if ((dl != null) && (function.isLoad == false))
                dl.Invoke(this, e);
        }

        /// <summary>
        /// This handler is shared by nudNum, txtBtnVar, cboSystemTime, nudTaskID and cboTaskItem to
        /// report any edit.
        /// </summary>
        private void tellChange(object sender, EventArgs e)
        {
            OnOperChange(e);
        }

        /// <summary>
        /// Both the minimum and maximum editors use this handler, so the range message is refreshed
        /// before subscribers are told.
        /// </summary>
        private void numRandomMin_ValueChanged(object sender, EventArgs e)
        {
            function.showRandomMsg();
            OnOperChange(e);
        }

        private void lblRandom_SizeChanged(object sender, EventArgs e)
        {
            // The panel is stretched to the label's right edge. For example, a label at X 119 that
            // is 40 wide gives a width of 159, and the outer size is then recalculated.
            panelRandom.Width = lblRandom.Location.X + lblRandom.Width;
            updateWH();
        }

        #region 任务系统
        public NumericUpDown nudTaskID;
        public ComboBox cboTaskItem;
        public Panel panelTask;

        private void panelTask_Click(object sender, EventArgs e)
        {
            // The task editors are created disabled, so a click on this panel opens the task
            // message instead of editing.
            Root.ProjectClass.ShowTaskMsg();
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码
        private void InitializeComponent()
        {
            this.cboType = new System.Windows.Forms.ComboBox();
            this.nudNum = new System.Windows.Forms.NumericUpDown();
            this.panelNum = new System.Windows.Forms.Panel();
            this.panelVar = new System.Windows.Forms.Panel();
            this.txtBtnVar = new SystemData.TextButton();
            this.panelRandom = new System.Windows.Forms.Panel();
            this.lblRandom = new System.Windows.Forms.Label();
            this.numRandomMax = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.numRandomMin = new System.Windows.Forms.NumericUpDown();
            this.panelSystemTime = new System.Windows.Forms.Panel();
            this.cboSystemTime = new System.Windows.Forms.ComboBox();
            this.panelMaxMin = new System.Windows.Forms.Panel();
            this.varMaxMin = new VarMultipleSelectList();
            this.panelFlower = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panelTask = new System.Windows.Forms.Panel();
            this.nudTaskID = new System.Windows.Forms.NumericUpDown();
            this.cboTaskItem = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.nudNum)).BeginInit();
            this.panelNum.SuspendLayout();
            this.panelVar.SuspendLayout();
            this.panelRandom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numRandomMax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRandomMin)).BeginInit();
            this.panelSystemTime.SuspendLayout();
            this.panelMaxMin.SuspendLayout();
            this.panelFlower.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panelTask.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudTaskID)).BeginInit();
            this.SuspendLayout();
            // 
            // cboType
            // 
            this.cboType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboType.FormattingEnabled = true;
            this.cboType.Location = new System.Drawing.Point(3, 3);
            this.cboType.Name = "cboType";
            this.cboType.Size = new System.Drawing.Size(89, 20);
            this.cboType.TabIndex = 0;
            this.cboType.SelectedIndexChanged += new System.EventHandler(this.cboType_SelectedIndexChanged);
            // 
            // nudNum
            // 
            this.nudNum.Location = new System.Drawing.Point(0, 0);
            this.nudNum.Margin = new System.Windows.Forms.Padding(0);
            this.nudNum.Maximum = new decimal(new int[] { 90000000, 0, 0, 0 });
            this.nudNum.Minimum = new decimal(new int[] { 90000000, 0, 0, -2147483648 });
            this.nudNum.Name = "nudNum";
            this.nudNum.Size = new System.Drawing.Size(147, 21);
            this.nudNum.TabIndex = 4;
            this.nudNum.ValueChanged += new System.EventHandler(this.tellChange);
            // 
            // panelNum
            // 
            this.panelNum.Controls.Add(this.nudNum);
            this.panelNum.Location = new System.Drawing.Point(96, 4);
            this.panelNum.Name = "panelNum";
            this.panelNum.Size = new System.Drawing.Size(150, 24);
            this.panelNum.TabIndex = 5;
            // 
            // panelVar
            // 
            this.panelVar.Controls.Add(this.txtBtnVar);
            this.panelVar.Location = new System.Drawing.Point(96, 34);
            this.panelVar.Name = "panelVar";
            this.panelVar.Size = new System.Drawing.Size(150, 24);
            this.panelVar.TabIndex = 6;
            this.panelVar.Visible = false;
            // 
            // txtBtnVar
            // 
            this.txtBtnVar.fileIn = null;
            this.txtBtnVar.Location = new System.Drawing.Point(0, 0);
            this.txtBtnVar.Name = "txtBtnVar";
            this.txtBtnVar.openType = 6;
            this.txtBtnVar.Size = new System.Drawing.Size(147, 22);
            this.txtBtnVar.TabIndex = 5;
            this.txtBtnVar.TextSetOver += new SystemData.TextButton.TextSetOverEvent(this.tellChange);
            // 
            // panelRandom
            // 
            this.panelRandom.Controls.Add(this.lblRandom);
            this.panelRandom.Controls.Add(this.numRandomMax);
            this.panelRandom.Controls.Add(this.label1);
            this.panelRandom.Controls.Add(this.numRandomMin);
            this.panelRandom.Location = new System.Drawing.Point(97, 60);
            this.panelRandom.Name = "panelRandom";
            this.panelRandom.Size = new System.Drawing.Size(150, 24);
            this.panelRandom.TabIndex = 7;
            this.panelRandom.Visible = false;
            // 
            // lblRandom
            // 
            this.lblRandom.AutoSize = true;
            this.lblRandom.Location = new System.Drawing.Point(119, 5);
            this.lblRandom.Name = "lblRandom";
            this.lblRandom.Size = new System.Drawing.Size(0, 12);
            this.lblRandom.TabIndex = 14;
            this.lblRandom.SizeChanged += new System.EventHandler(this.lblRandom_SizeChanged);
            // 
            // numRandomMax
            // 
            this.numRandomMax.Location = new System.Drawing.Point(68, 0);
            this.numRandomMax.Maximum = new decimal(new int[] { 90000000, 0, 0, 0 });
            this.numRandomMax.Minimum = new decimal(new int[] { 90000000, 0, 0, -2147483648 });
            this.numRandomMax.Name = "numRandomMax";
            this.numRandomMax.Size = new System.Drawing.Size(46, 21);
            this.numRandomMax.TabIndex = 13;
            this.numRandomMax.ValueChanged += new System.EventHandler(this.numRandomMin_ValueChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(50, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(11, 12);
            this.label1.TabIndex = 12;
            this.label1.Text = "~";
            // 
            // numRandomMin
            // 
            this.numRandomMin.Location = new System.Drawing.Point(0, 0);
            this.numRandomMin.Maximum = new decimal(new int[] { 90000000, 0, 0, 0 });
            this.numRandomMin.Minimum = new decimal(new int[] { 90000000, 0, 0, -2147483648 });
            this.numRandomMin.Name = "numRandomMin";
            this.numRandomMin.Size = new System.Drawing.Size(46, 21);
            this.numRandomMin.TabIndex = 11;
            this.numRandomMin.ValueChanged += new System.EventHandler(this.numRandomMin_ValueChanged);
            // 
            // panelSystemTime
            // 
            this.panelSystemTime.Controls.Add(this.cboSystemTime);
            this.panelSystemTime.Location = new System.Drawing.Point(97, 90);
            this.panelSystemTime.Name = "panelSystemTime";
            this.panelSystemTime.Size = new System.Drawing.Size(150, 24);
            this.panelSystemTime.TabIndex = 8;
            this.panelSystemTime.Visible = false;
            // 
            // cboSystemTime
            // 
            this.cboSystemTime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSystemTime.FormattingEnabled = true;
            this.cboSystemTime.Items.AddRange(new object[] {
            "当前年",
            "当前月",
            "当前日",
            "当前星期（1~7）",
            "当前小时",
            "当前分钟",
            "当前秒钟",
            "时间戳"});
            this.cboSystemTime.Location = new System.Drawing.Point(0, 0);
            this.cboSystemTime.Name = "cboSystemTime";
            this.cboSystemTime.Size = new System.Drawing.Size(147, 20);
            this.cboSystemTime.TabIndex = 17;
            this.cboSystemTime.SelectedIndexChanged += new System.EventHandler(this.tellChange);
            // 
            // panelMaxMin
            // 
            this.panelMaxMin.Controls.Add(this.varMaxMin);
            this.panelMaxMin.Location = new System.Drawing.Point(96, 144);
            this.panelMaxMin.Name = "panelMaxMin";
            this.panelMaxMin.Size = new System.Drawing.Size(243, 24);
            this.panelMaxMin.TabIndex = 9;
            this.panelMaxMin.Visible = false;
            // 
            // varMaxMin
            // 
            this.varMaxMin.Location = new System.Drawing.Point(1, 0);
            this.varMaxMin.Margin = new System.Windows.Forms.Padding(0);
            this.varMaxMin.Name = "varMaxMin";
            this.varMaxMin.Size = new System.Drawing.Size(243, 24);
            this.varMaxMin.TabIndex = 0;
            this.varMaxMin.SizeChanged += new System.EventHandler(this.varMaxMin_SizeChanged);
            // 
            // panelFlower
            // 
            this.panelFlower.Controls.Add(this.label2);
            this.panelFlower.Controls.Add(this.pictureBox1);
            this.panelFlower.Location = new System.Drawing.Point(96, 117);
            this.panelFlower.Name = "panelFlower";
            this.panelFlower.Size = new System.Drawing.Size(150, 24);
            this.panelFlower.TabIndex = 10;
            this.panelFlower.Visible = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(32, 4);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 12);
            this.label2.TabIndex = 19;
            this.label2.Text = "鲜花数";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = Properties.Resources.icon_color_flower;
            this.pictureBox1.Location = new System.Drawing.Point(5, 0);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(24, 24);
            this.pictureBox1.TabIndex = 18;
            this.pictureBox1.TabStop = false;
            // 
            // panelTask
            // 
            this.panelTask.Controls.Add(this.nudTaskID);
            this.panelTask.Controls.Add(this.cboTaskItem);
            this.panelTask.Location = new System.Drawing.Point(94, 166);
            this.panelTask.Name = "panelTask";
            this.panelTask.Size = new System.Drawing.Size(151, 25);
            this.panelTask.TabIndex = 11;
            this.panelTask.Visible = false;
            this.panelTask.Click += new System.EventHandler(this.panelTask_Click);
            // 
            // nudTaskID
            // 
            this.nudTaskID.Enabled = false;
            this.nudTaskID.Location = new System.Drawing.Point(2, 0);
            this.nudTaskID.Maximum = new decimal(new int[] { 999999, 0, 0, 0 });
            this.nudTaskID.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudTaskID.Name = "nudTaskID";
            this.nudTaskID.Size = new System.Drawing.Size(62, 21);
            this.nudTaskID.TabIndex = 21;
            this.nudTaskID.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudTaskID.ValueChanged += new System.EventHandler(this.tellChange);
            // 
            // cboTaskItem
            // 
            this.cboTaskItem.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboTaskItem.Enabled = false;
            this.cboTaskItem.FormattingEnabled = true;
            this.cboTaskItem.Items.AddRange(new object[] {
            "当前点数",
            "总点数"});
            this.cboTaskItem.Location = new System.Drawing.Point(70, 1);
            this.cboTaskItem.Name = "cboTaskItem";
            this.cboTaskItem.Size = new System.Drawing.Size(79, 20);
            this.cboTaskItem.TabIndex = 20;
            this.cboTaskItem.SelectedIndexChanged += new System.EventHandler(this.tellChange);
            // 
            // VarSelectList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelTask);
            this.Controls.Add(this.panelFlower);
            this.Controls.Add(this.panelMaxMin);
            this.Controls.Add(this.panelSystemTime);
            this.Controls.Add(this.panelRandom);
            this.Controls.Add(this.panelVar);
            this.Controls.Add(this.panelNum);
            this.Controls.Add(this.cboType);
            this.Name = "VarSelectList";
            this.Size = new System.Drawing.Size(249, 197);
            this.Load += new System.EventHandler(this.VarSelectList_Load);
            this.Click += new System.EventHandler(this.varMaxMin_endEditAll);
            this.Enter += new System.EventHandler(this.VarSelectList_Enter);
            this.Leave += new System.EventHandler(this.VarSelectList_Leave);
            this.MouseEnter += new System.EventHandler(this.VarSelectList_MouseEnter);
            this.MouseLeave += new System.EventHandler(this.VarSelectList_MouseLeave);
            ((System.ComponentModel.ISupportInitialize)(this.nudNum)).EndInit();
            this.panelNum.ResumeLayout(false);
            this.panelVar.ResumeLayout(false);
            this.panelRandom.ResumeLayout(false);
            this.panelRandom.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numRandomMax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRandomMin)).EndInit();
            this.panelSystemTime.ResumeLayout(false);
            this.panelMaxMin.ResumeLayout(false);
            this.panelFlower.ResumeLayout(false);
            this.panelFlower.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panelTask.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nudTaskID)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
