/*
 * A dialog whose layout is built here while its behaviour lives in FBItemEditForm_F, which
 * receives this form and works through its public fields. The constructor builds the controls,
 * takes the row being edited and a copy of its event list, and lets the helper fill the lists and
 * controls. Only after that does it attach the helper's handlers. Cancel just closes the form, and
 * OK's handling, including any write-back to the row, belongs to the helper.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DataStructure;
using MelvoBex.Control;
using MelvoBex.Root;

namespace MelvoBex.FloatButton
{
    /// <summary>
    /// Edits one float button: its name, position, elements (picture, string, variable, value
    /// bar) and the events it runs when clicked. The elements and the drawing are handled by
    /// FBItemEditForm_F; the events are edited on a copy (temp_list) that OK writes back.
    /// </summary>
    public class FBItemEditForm : Form
    {
        public FBControlItem Main;
        public List<FBItemElement> FBIEList = new List<FBItemElement>();
        /// <summary>
        /// This is read from FBEditForm.MaxItem once, when the form is created.
        /// </summary>
        public int MaxItem = FBEditForm.MaxItem;
        public bool isOk = false;
        public List<EventCommand> temp_list;
        public List<FloatButtonElementData> returnDataList;
        /// <summary>
        /// Element editing, the selected-element boxes and the painting of EditControlpictureBox
        /// all run through this helper.
        /// </summary>
        public FBItemEditForm_F function;

        public FBItemListControl panelItemList;
        public NumericUpDown numericUpDownTotalX;
        public NumericUpDown numericUpDownTotalY;
        public NumericUpDown numericUpDownX;
        public NumericUpDown numericUpDownY;
        public TextBox textBox1;
        public PictureBox EditControlpictureBox;
        public EventListHard eventListHard1;
        private System.Windows.Forms.Button btnAddPic;
        private System.Windows.Forms.Button btnAddStr;
        private System.Windows.Forms.Button btnAddVar;
        private System.Windows.Forms.Button btnAddBar;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private GroupBox groupBox1;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label label7;
        private IContainer components = null;

        public FBItemEditForm(FBControlItem item)
        {
            InitializeComponent();
            Main = item;
            // The event editor is given this copy rather than item.data.EventList, and the cast
            // throws if DeepCopy returns anything other than a List<EventCommand>.
            temp_list = (List<EventCommand>)ProjectClass.DeepCopy(item.data.EventList);
            function = new FBItemEditForm_F(this);
            function.InitItemList();
            function.InitControl();
            function.RefreshElements();
            eventListHard1.SetTag(temp_list);
            // The handlers are attached only after the init calls, so values set during setup
            // raise none of the helper's handlers.
            btnAddPic.Click += function.Btn_AddPic_Click;
            btnAddStr.Click += function.Btn_AddStr_Click;
            btnAddVar.Click += function.Btn_AddVar_Click;
            btnAddBar.Click += function.Btn_AddBar_Click;
            btnRemove.Click += function.btnRemove_Click;
            btnOk.Click += function.btnOk_Click;
            numericUpDownX.ValueChanged += function.numericUpDownX_ValueChanged;
            numericUpDownY.ValueChanged += function.numericUpDownY_ValueChanged;
            EditControlpictureBox.Paint += function.EditControlPictureBox_OnPaint;
            EditControlpictureBox.MouseDown += function.mouseDown;
            EditControlpictureBox.MouseMove += function.mouseMove;
            EditControlpictureBox.MouseUp += function.mouseUp;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Escape also lands here, because btnCancel is the form's CancelButton, and nothing on
            // the row is written by this path.
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The range is -9999 to 9999. In the decimal bits array, the last element -2147483648 sets
        /// the sign bit, which makes the minimum negative.
        /// </summary>
        private NumericUpDown newNumber(int x, int y)
        {
            NumericUpDown n = new NumericUpDown();
            n.Location = new Point(x, y);
            n.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            n.Minimum = new decimal(new int[] { 9999, 0, 0, -2147483648 });
            n.Size = new Size(60, 21);
            return n;
        }

        private System.Windows.Forms.Button newButton(string text, int x, int y)
        {
            System.Windows.Forms.Button b = new System.Windows.Forms.Button();
            b.Location = new Point(x, y);
            b.Size = new Size(67, 23);
            b.Text = text;
            b.UseVisualStyleBackColor = true;
            return b;
        }

        private Label newLabel(string text, int x, int y)
        {
            Label l = new Label();
            l.AutoSize = true;
            l.Location = new Point(x, y);
            l.Text = text;
            return l;
        }

        /// <summary>
        /// The small helpers set each control's size, position and text. btnOk gets no
        /// DialogResult, so it closes the dialog only if its handler closes the form.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelItemList = new FBItemListControl();
            this.EditControlpictureBox = new PictureBox();
            this.eventListHard1 = new EventListHard();
            this.textBox1 = new TextBox();
            this.groupBox1 = new GroupBox();
            this.label1 = newLabel("名称：", 232, 15);
            this.label2 = newLabel("位置 X：", 420, 15);
            this.label3 = newLabel("Y：", 535, 15);
            this.label4 = newLabel("元素：", 12, 15);
            this.label5 = newLabel("X：", 8, 22);
            this.label6 = newLabel("Y：", 106, 22);
            this.label7 = newLabel("点击事件：", 232, 348);
            this.numericUpDownTotalX = newNumber(470, 11);
            this.numericUpDownTotalY = newNumber(560, 11);
            this.numericUpDownX = newNumber(30, 18);
            this.numericUpDownY = newNumber(128, 18);
            this.btnAddPic = newButton("图片", 12, 300);
            this.btnAddStr = newButton("字符串", 85, 300);
            this.btnAddVar = newButton("变量", 158, 300);
            this.btnAddBar = newButton("数值条", 12, 327);
            this.btnRemove = newButton("移除", 158, 327);
            this.btnOk = newButton("确定", 484, 482);
            this.btnCancel = newButton("取消", 565, 482);
            ((ISupportInitialize)(this.EditControlpictureBox)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // panelItemList
            this.panelItemList.AutoScroll = true;
            this.panelItemList.BorderStyle = BorderStyle.FixedSingle;
            this.panelItemList.Location = new Point(12, 35);
            this.panelItemList.Name = "panelItemList";
            this.panelItemList.Size = new Size(213, 259);
            // textBox1
            this.textBox1.Location = new Point(272, 11);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(140, 21);
            // EditControlpictureBox
            this.EditControlpictureBox.BackgroundImage = global::MelvoBex.Properties.Resources.back_open;
            this.EditControlpictureBox.BorderStyle = BorderStyle.FixedSingle;
            this.EditControlpictureBox.Location = new Point(232, 40);
            this.EditControlpictureBox.Name = "EditControlpictureBox";
            this.EditControlpictureBox.Size = new Size(400, 300);
            this.EditControlpictureBox.TabStop = false;
            // groupBox1
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.numericUpDownX);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.numericUpDownY);
            this.groupBox1.Location = new Point(12, 357);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(213, 50);
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "所选元素";
            // eventListHard1
            this.eventListHard1.Location = new Point(232, 366);
            this.eventListHard1.Name = "eventListHard1";
            this.eventListHard1.Size = new Size(400, 110);
            // btnCancel
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // FBItemEditForm
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(645, 515);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.label1, this.textBox1, this.label2, this.numericUpDownTotalX, this.label3, this.numericUpDownTotalY,
                this.label4, this.panelItemList, this.btnAddPic, this.btnAddStr, this.btnAddVar, this.btnAddBar, this.btnRemove,
                this.groupBox1, this.EditControlpictureBox, this.label7, this.eventListHard1, this.btnOk, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FBItemEditForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "悬浮组件编辑";
            ((ISupportInitialize)(this.EditControlpictureBox)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
