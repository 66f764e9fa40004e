/*
 * Hosts the controls of the number-operation dialog, while L_SetVarWinEx_F reads and writes them
 * and builds the command. Each change to the target, operator or either operand list calls
 * showResult, so lblResult follows the edit. Ticking 继续运算 enables the second operator and operand
 * list. OK runs endEdit and then makeEvent, and FormClosing runs endEdit again on every close,
 * Cancel included.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DataStructure;
using MelvoBex.Control;
using MelvoBex.Control.SystemData;
using Button = System.Windows.Forms.Button;
using MelvoBex.Dialog_F._4;

namespace MelvoBex.Dialog._4
{
    /// <summary>
    /// 数值操作 / 二周目数值操作: target variable, operator and one or two operands; the command is
    /// built by L_SetVarWinEx_F.
    /// </summary>
    public class L_SetVarWin : Form
    {
        public L_SetVarWinEx_F function;
        public EventCommand returnEvent;
        public bool isOk = false;
        public bool isHigh = false;
        public ComboBox cboVarType;
        public TextButton txtBtnEx;
        public ComboBox cboOperateEx;
        public VarSelectList varSelectList1;
        public CheckBox chbMore;
        public ComboBox cboOp2Ex;
        public VarSelectList varSelectList2;
        public Label lblResult;
        private Label label1;
        private Label label2;
        private Button btnOk;
        private Button btnCancel;
        private IContainer components = null;

        /// <param name="isHigh">the operand lists commit their array edits when the dialog closes</param>
        /// <param name="isEx">the second-playthrough variables</param>
        public L_SetVarWin(EventCommand eCmd, int deep, bool isHigh = false, bool isEx = false, bool isEasy = false)
        {
            InitializeComponent();
            // isHigh is set before the helper is created and initialised, so the helper reads the
            // caller's value.
            this.isHigh = isHigh;
            function = new L_SetVarWinEx_F(this);
            function.init(eCmd, deep, isEx);
            // This sync is needed even when init leaves the box unchecked. No CheckedChanged event
            // fires in that case, and the second list and operator would otherwise stay enabled by
            // default.
            varSelectList2.Enabled = cboOp2Ex.Enabled = chbMore.Checked;
        }

        private void cboVarType_SelectedIndexChanged(object sender, EventArgs e)
        {
            function.cboTypeChange();
        }

        private void cboOp2Ex_SelectedIndexChanged(object sender, EventArgs e)
        {
            function.op2Change();
        }

        private void chbMore_CheckedChanged(object sender, EventArgs e)
        {
            // The same sync as in the constructor is followed by a result refresh, so turning the
            // second part off drops it from the shown result.
            varSelectList2.Enabled = cboOp2Ex.Enabled = chbMore.Checked;
            function.showResult();
        }

        private void value_Changed(object sender, EventArgs e)
        {
            function.showResult();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // endEdit runs before makeEvent so the command is built from committed operand edits.
            function.endEdit();
            function.makeEvent();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void L_SetVarWin_FormClosing(object sender, FormClosingEventArgs e)
        {
            // This runs on every close, including after OK, so endEdit can run twice for one OK.
            function.endEdit();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.cboVarType = new ComboBox();
            this.txtBtnEx = new TextButton();
            this.cboOperateEx = new ComboBox();
            this.label2 = new Label();
            this.varSelectList1 = new VarSelectList();
            this.chbMore = new CheckBox();
            this.cboOp2Ex = new ComboBox();
            this.varSelectList2 = new VarSelectList();
            this.lblResult = new Label();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 15);
            this.label1.Text = "操作对象：";
            this.cboVarType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboVarType.Items.AddRange(new object[] { "数值", "数值索引" });
            this.cboVarType.Location = new Point(82, 12);
            this.cboVarType.Size = new Size(80, 20);
            this.cboVarType.SelectedIndexChanged += new EventHandler(this.cboVarType_SelectedIndexChanged);
            this.txtBtnEx.Location = new Point(170, 11);
            this.txtBtnEx.Size = new Size(180, 22);
            this.txtBtnEx.TextSetOver += new TextButton.TextSetOverEvent(this.value_Changed);
            this.cboOperateEx.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboOperateEx.Location = new Point(82, 42);
            this.cboOperateEx.Size = new Size(100, 20);
            this.cboOperateEx.SelectedIndexChanged += new EventHandler(this.value_Changed);
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 45);
            this.label2.Text = "运算：";
            this.varSelectList1.Location = new Point(12, 72);
            this.varSelectList1.Size = new Size(338, 60);
            this.varSelectList1.OperChange += new EventHandler(this.value_Changed);
            this.chbMore.AutoSize = true;
            this.chbMore.Location = new Point(14, 142);
            this.chbMore.Text = "继续运算";
            this.chbMore.CheckedChanged += new EventHandler(this.chbMore_CheckedChanged);
            this.cboOp2Ex.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboOp2Ex.Items.AddRange(new object[] { "+", "-", "*", "/", "%" });
            this.cboOp2Ex.Location = new Point(100, 140);
            this.cboOp2Ex.Size = new Size(60, 20);
            this.cboOp2Ex.SelectedIndex = 0;
            this.cboOp2Ex.SelectedIndexChanged += new EventHandler(this.cboOp2Ex_SelectedIndexChanged);
            this.varSelectList2.Location = new Point(12, 168);
            this.varSelectList2.Size = new Size(338, 60);
            this.varSelectList2.OperChange += new EventHandler(this.value_Changed);
            this.lblResult.BorderStyle = BorderStyle.FixedSingle;
            this.lblResult.Location = new Point(12, 236);
            this.lblResult.Size = new Size(338, 40);
            this.btnOk.Location = new Point(196, 286);
            this.btnOk.Size = new Size(72, 23);
            this.btnOk.Text = "确定";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.btnCancel.Location = new Point(278, 286);
            this.btnCancel.Size = new Size(72, 23);
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(362, 320);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.label1, this.cboVarType, this.txtBtnEx, this.label2, this.cboOperateEx,
                this.varSelectList1, this.chbMore, this.cboOp2Ex, this.varSelectList2, this.lblResult, this.btnOk, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "L_SetVarWin";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "数值操作";
            this.FormClosing += new FormClosingEventHandler(this.L_SetVarWin_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
