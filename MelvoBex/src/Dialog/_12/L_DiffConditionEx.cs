using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DataStructure;
using MelvoBex.Control.SystemData;
using MelvoBex.Dialog_F._12;
using Button = System.Windows.Forms.Button;

namespace MelvoBex.Dialog._12
{
    /// <summary>
    /// 条件分歧（进阶）: up to five conditions joined by "or" or "and", with an optional else branch;
    /// the command is built by L_DiffConditionEx_F.
    /// </summary>
    public class L_DiffConditionEx : Form
    {
        public L_DiffConditionEx_F function;
        public EventCommand returnEvent;
        public bool isOk = false;
        public List<string[]> listPars = new List<string[]>();
        public DataList dataList1;
        public ComboBox cboList;
        public CheckBox chbElse;
        public Button btnOK;
        public Label lblResult;
        private Button btnAdd;
        private Button btnEdit;
        private Button btnDel;
        private Button btnDelAll;
        private Button btnCancel;
        private IContainer components = null;

        /// <param name="eCmd">the command to edit; a new one takes its else flag from eCmd's fifth parameter</param>
        public L_DiffConditionEx(EventCommand eCmd, int indent)
        {
            InitializeComponent();
            function = new L_DiffConditionEx_F(this);
            function.init(eCmd, indent);
            // The tip is refreshed after init and after every add or delete, since it depends on
            // the current list of conditions.
            function.showTip();
        }

        private void btnAdd_Click(object sender, EventArgs e) { function.addItem(); function.showTip(); }
        private void btnEdit_Click(object sender, EventArgs e) { function.editItem(); }
        private void dataList1_DoubleClick(object sender, EventArgs e) { function.editItem(); }
        private void btnDel_Click(object sender, EventArgs e) { function.delItem(); function.showTip(); }
        private void btnDelAll_Click(object sender, EventArgs e) { function.delAllItem(); function.showTip(); }
        /// <summary>
        /// The null check covers selection changes raised before the constructor has assigned
        /// function.
        /// </summary>
        private void cboList_SelectedIndexChanged(object sender, EventArgs e) { if (function != null) function.showResult(); }
        private void btnOK_Click(object sender, EventArgs e) { function.makeEvent(); }
        private void btnCancel_Click(object sender, EventArgs e) { Close(); }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Every button is 100 by 23. OK and Cancel are narrowed to 72 afterwards, and Cancel is
        /// moved to 290, so its right edge (290 + 72 = 362) lines up with the condition buttons
        /// (262 + 100).
        /// </summary>
        private Button newButton(string text, int x, int y, EventHandler click)
        {
            Button b = new Button();
            b.Location = new Point(x, y);
            b.Size = new Size(100, 23);
            b.Text = text;
            b.Click += click;
            return b;
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.dataList1 = new DataList(this.components);
            this.cboList = new ComboBox();
            this.chbElse = new CheckBox();
            this.lblResult = new Label();
            this.btnAdd = newButton("添加新的条件", 262, 40, new EventHandler(this.btnAdd_Click));
            this.btnEdit = newButton("修改条件", 262, 69, new EventHandler(this.btnEdit_Click));
            this.btnDel = newButton("删除条件", 262, 98, new EventHandler(this.btnDel_Click));
            this.btnDelAll = newButton("清空条件", 262, 127, new EventHandler(this.btnDelAll_Click));
            this.btnOK = newButton("确定", 182, 300, new EventHandler(this.btnOK_Click));
            this.btnCancel = newButton("取消", 290, 300, new EventHandler(this.btnCancel_Click));
            this.btnOK.Width = this.btnCancel.Width = 72;
            this.btnCancel.Left = 262 + 28;
            this.SuspendLayout();
            this.cboList.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboList.Items.AddRange(new object[] { "满足任意一个条件（或者）", "满足全部条件（并且）" });
            this.cboList.Location = new Point(12, 12);
            this.cboList.Size = new Size(240, 20);
            this.cboList.SelectedIndexChanged += new EventHandler(this.cboList_SelectedIndexChanged);
            this.dataList1.DrawMode = DrawMode.OwnerDrawFixed;
            this.dataList1.ItemHeight = 18;
            this.dataList1.Location = new Point(12, 40);
            this.dataList1.Size = new Size(240, 130);
            this.dataList1.DoubleClick += new EventHandler(this.dataList1_DoubleClick);
            this.lblResult.BorderStyle = BorderStyle.FixedSingle;
            this.lblResult.Location = new Point(12, 178);
            this.lblResult.Size = new Size(350, 110);
            this.chbElse.AutoSize = true;
            this.chbElse.Location = new Point(14, 304);
            this.chbElse.Text = "条件不满足时执行（除此之外）";
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(374, 334);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.cboList, this.dataList1, this.btnAdd, this.btnEdit, this.btnDel, this.btnDelAll,
                this.lblResult, this.chbElse, this.btnOK, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "L_DiffConditionEx";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "条件分歧（进阶）";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
