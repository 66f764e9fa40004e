/*
 * A form laid out by InitializeComponent hands all of its logic to L_DiffButton_F. The constructor
 * builds the controls, then creates the helper with a reference to this form and calls init with
 * the command and indent. Each UI event forwards to one helper method: list selection, button
 * pick, X or Y change, add, delete and confirm. Only cancel closes the form here; confirming hands
 * over to makeEvent, and this form does nothing more itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DataStructure;
using MelvoBex.Control.SystemData;
using Button = System.Windows.Forms.Button;
using MelvoBex.Dialog_F._3;

namespace MelvoBex.Dialog._3
{
    /// <summary>
    /// 按钮分歧：one system button per branch with its position; the command is built by L_DiffButton_F.
    /// </summary>
    public class L_DiffButton : Form
    {
        /// <summary>
        /// These fields are public so that the helper, which holds this form, can read and set
        /// them.
        /// </summary>
        public L_DiffButton_F function;
        public EventCommand returnEvent;
        public bool isok = false;
        public List<int> indexList;
        public DataList dataList1;
        public TextButton txtBtnSelect;
        public NumericUpDown nX;
        public NumericUpDown nY;
        public Button btnDel;
        public Button btnOk;
        private Button btnAdd;
        private Button btnCancel;
        private Label label1;
        private Label label2;
        private Label label3;
        /// <summary>
        /// The DataList is created with this container, so Dispose releases it along with the form.
        /// </summary>
        private IContainer components = null;

        public L_DiffButton(EventCommand eCmd, int indent)
        {
            // Controls are built before the helper exists, so every control is in place by the
            // time init runs.
            InitializeComponent();
            function = new L_DiffButton_F(this);
            function.init(eCmd, indent);
        }

        private void dataList1_SelectedIndexChanged(object sender, EventArgs e)
        {
            function.selectChange();
        }

        private void txtBtnSelect_TextSetOver(object sender, EventArgs e)
        {
            function.txtBtnChange();
        }

        private void nXY_ValueChanged(object sender, EventArgs e)
        {
            // X and Y share this handler, so a change to either one reaches the helper the same
            // way.
            function.chagneXY();
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // Adding works from the placeholder row, where a picked button becomes a new branch.
            dataList1.SelectedIndex = dataList1.Items.Count - 1;
            function.Add();
        }

        private void btnDel_Click(object sender, EventArgs e)
        {
            function.Del();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            function.makeEvent();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Escape also runs this, because the button is the form's CancelButton; nothing is
            // written back here.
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

        private void InitializeComponent()
        {
            this.components = new Container();
            this.dataList1 = new DataList(this.components);
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.txtBtnSelect = new TextButton();
            this.nX = new NumericUpDown();
            this.nY = new NumericUpDown();
            this.btnAdd = new Button();
            this.btnDel = new Button();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.dataList1.DrawMode = DrawMode.OwnerDrawFixed;
            this.dataList1.ItemHeight = 18;
            this.dataList1.Location = new Point(12, 12);
            this.dataList1.Size = new Size(220, 238);
            this.dataList1.SelectedIndexChanged += new EventHandler(this.dataList1_SelectedIndexChanged);
            this.label1.AutoSize = true;
            this.label1.Location = new Point(244, 16);
            this.label1.Text = "分歧按钮：";
            this.txtBtnSelect.Location = new Point(244, 34);
            this.txtBtnSelect.Size = new Size(150, 22);
            this.txtBtnSelect.openType = 4;
            this.txtBtnSelect.TextSetOver += new TextButton.TextSetOverEvent(this.txtBtnSelect_TextSetOver);
            this.label2.AutoSize = true;
            this.label2.Location = new Point(244, 68);
            this.label2.Text = "X：";
            this.nX.Location = new Point(270, 65);
            this.nX.Maximum = 9999;
            this.nX.Minimum = -9999;
            this.nX.Size = new Size(70, 21);
            this.nX.ValueChanged += new EventHandler(this.nXY_ValueChanged);
            this.label3.AutoSize = true;
            this.label3.Location = new Point(244, 97);
            this.label3.Text = "Y：";
            this.nY.Location = new Point(270, 94);
            this.nY.Maximum = 9999;
            this.nY.Minimum = -9999;
            this.nY.Size = new Size(70, 21);
            this.nY.ValueChanged += new EventHandler(this.nXY_ValueChanged);
            this.btnAdd.Location = new Point(244, 130);
            this.btnAdd.Size = new Size(72, 23);
            this.btnAdd.Text = "添加";
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            this.btnDel.Location = new Point(322, 130);
            this.btnDel.Size = new Size(72, 23);
            this.btnDel.Text = "删除";
            this.btnDel.Click += new EventHandler(this.btnDel_Click);
            this.btnOk.Location = new Point(244, 227);
            this.btnOk.Size = new Size(72, 23);
            this.btnOk.Text = "确定";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.btnCancel.Location = new Point(322, 227);
            this.btnCancel.Size = new Size(72, 23);
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(406, 262);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.dataList1, this.label1, this.txtBtnSelect, this.label2, this.nX,
                this.label3, this.nY, this.btnAdd, this.btnDel, this.btnOk, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "L_DiffButton";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "按钮分歧";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
