using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DataStructure;
using MelvoBex.Control.SystemData;
using MelvoBex.Dialog_F._6;
using Button = System.Windows.Forms.Button;

namespace MelvoBex.Dialog._6
{
    /// <summary>
    /// 旋转图片：turns a shown picture by an angle over a time, around a point; the command is built by
    /// P_PictureRotate_F.
    /// </summary>
    public class P_PictureRotate : Form
    {
        public P_PictureRotate_F function;
        public EventCommand returnEvent;
        public Hashtable hash;
        public bool isOk = false;
        public DataList dataList1;
        public RadioButton rdoTime;
        public RadioButton rdoTimeVar;
        public NumericUpDown nudTime;
        public TextButton txtBtnTime;
        public RadioButton rdoAngle;
        public RadioButton rdoAngleVar;
        public NumericUpDown nudAngle;
        public TextButton txtBtnAngle;
        public CheckBox chbLoop;
        public RadioButton rdoPos;
        public ComboBox cboPos;
        public RadioButton rdoPosXY;
        public NumericUpDown nudX;
        public NumericUpDown nudY;
        public Button btnOk;
        private Button btnCancel;
        private GroupBox groupTime;
        private GroupBox groupAngle;
        private GroupBox groupPos;
        private IContainer components = null;

        public P_PictureRotate(EventCommand eCmd, int deep, Hashtable picList)
        {
            InitializeComponent();
            MelvoBex.Dialog.DialogLayout.FitRadios(this);
            hash = picList;
            function = new P_PictureRotate_F(this);
            function.init(eCmd, deep);
            rdoTimeVar.Checked = !rdoTime.Checked;
            rdoAngleVar.Checked = !rdoAngle.Checked;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            function.makeEvent();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private static RadioButton newRadio(string text, int x, int y)
        {
            RadioButton r = new RadioButton();
            r.AutoSize = true;
            r.Location = new Point(x, y);
            r.Text = text;
            return r;
        }

        private static NumericUpDown newNum(int x, int y, int min, int max)
        {
            NumericUpDown n = new NumericUpDown();
            n.Location = new Point(x, y);
            n.Size = new Size(80, 21);
            n.Minimum = min;
            n.Maximum = max;
            return n;
        }

        private static TextButton newVar(int x, int y)
        {
            TextButton t = new TextButton();
            t.Location = new Point(x, y);
            t.Size = new Size(130, 22);
            t.openType = TextButton.OpenType.NumInt;
            return t;
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.dataList1 = new DataList(this.components);
            this.groupTime = new GroupBox();
            this.rdoTime = newRadio("时间(帧)：", 8, 20);
            this.nudTime = newNum(100, 18, 0, 99999);
            this.rdoTimeVar = newRadio("数值：", 8, 48);
            this.txtBtnTime = newVar(100, 46);
            this.groupAngle = new GroupBox();
            this.rdoAngle = newRadio("角度：", 8, 20);
            this.nudAngle = newNum(100, 18, -36000, 36000);
            this.rdoAngleVar = newRadio("数值：", 8, 48);
            this.txtBtnAngle = newVar(100, 46);
            this.chbLoop = new CheckBox();
            this.groupPos = new GroupBox();
            this.rdoPos = newRadio("定位：", 8, 20);
            this.cboPos = new ComboBox();
            this.rdoPosXY = newRadio("坐标：", 8, 48);
            this.nudX = newNum(100, 46, -9999, 9999);
            this.nudY = newNum(184, 46, -9999, 9999);
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.dataList1.DrawMode = DrawMode.OwnerDrawFixed;
            this.dataList1.ItemHeight = 18;
            this.dataList1.Location = new Point(12, 12);
            this.dataList1.Size = new Size(150, 274);
            this.groupTime.Location = new Point(172, 8);
            this.groupTime.Size = new Size(272, 78);
            this.groupTime.Text = "旋转时间";
            this.groupTime.Controls.AddRange(new System.Windows.Forms.Control[] { this.rdoTime, this.nudTime, this.rdoTimeVar, this.txtBtnTime });
            this.groupAngle.Location = new Point(172, 90);
            this.groupAngle.Size = new Size(272, 78);
            this.groupAngle.Text = "旋转角度";
            this.groupAngle.Controls.AddRange(new System.Windows.Forms.Control[] { this.rdoAngle, this.nudAngle, this.rdoAngleVar, this.txtBtnAngle });
            this.chbLoop.AutoSize = true;
            this.chbLoop.Location = new Point(176, 176);
            this.chbLoop.Text = "循环旋转";
            this.cboPos.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboPos.Location = new Point(100, 18);
            this.cboPos.Size = new Size(100, 20);
            this.groupPos.Location = new Point(172, 198);
            this.groupPos.Size = new Size(272, 78);
            this.groupPos.Text = "旋转中心";
            this.groupPos.Controls.AddRange(new System.Windows.Forms.Control[] { this.rdoPos, this.cboPos, this.rdoPosXY, this.nudX, this.nudY });
            this.btnOk.Location = new Point(292, 284);
            this.btnOk.Size = new Size(72, 23);
            this.btnOk.Text = "确定";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.btnCancel.Location = new Point(372, 284);
            this.btnCancel.Size = new Size(72, 23);
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(456, 318);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.dataList1, this.groupTime, this.groupAngle, this.chbLoop, this.groupPos, this.btnOk, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "P_PictureRotate";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "旋转图片";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
