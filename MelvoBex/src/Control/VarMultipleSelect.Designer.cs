namespace MelvoBex.Control
{
    partial class VarMultipleSelect
    {
        private System.ComponentModel.IContainer components = null;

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
            this.btnClose = new System.Windows.Forms.Button();
            this.cboSelect = new System.Windows.Forms.ComboBox();
            this.nudNum = new System.Windows.Forms.NumericUpDown();
            this.txtBtnVar = new MelvoBex.Control.SystemData.TextButton();
            ((System.ComponentModel.ISupportInitialize)(this.nudNum)).BeginInit();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnClose.ForeColor = System.Drawing.Color.Red;
            this.btnClose.Location = new System.Drawing.Point(174, -1);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(22, 23);
            this.btnClose.TabIndex = 13;
            this.btnClose.Text = "×";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // cboSelect
            // 
            this.cboSelect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSelect.FormattingEnabled = true;
            this.cboSelect.Items.AddRange(new object[] {
            "固定数",
            "其他数值",
            "二周目数值",
            "索引数值"});
            this.cboSelect.Location = new System.Drawing.Point(0, 0);
            this.cboSelect.Margin = new System.Windows.Forms.Padding(0);
            this.cboSelect.Name = "cboSelect";
            this.cboSelect.Size = new System.Drawing.Size(80, 20);
            this.cboSelect.TabIndex = 0;
            this.cboSelect.SelectedIndexChanged += new System.EventHandler(this.cboSelect_SelectedIndexChanged);
            // 
            // nudNum
            // 
            this.nudNum.Location = new System.Drawing.Point(83, 0);
            this.nudNum.Maximum = new decimal(new int[] {
            90000000,
            0,
            0,
            0});
            this.nudNum.Minimum = new decimal(new int[] {
            90000000,
            0,
            0,
            -2147483648});
            this.nudNum.Name = "nudNum";
            this.nudNum.Size = new System.Drawing.Size(88, 21);
            this.nudNum.TabIndex = 14;
            // 
            // txtBtnVar
            // 
            this.txtBtnVar.fileIn = null;
            this.txtBtnVar.Location = new System.Drawing.Point(83, 0);
            this.txtBtnVar.Margin = new System.Windows.Forms.Padding(0);
            this.txtBtnVar.Name = "txtBtnVar";
            this.txtBtnVar.openType = 6;
            this.txtBtnVar.Size = new System.Drawing.Size(88, 22);
            this.txtBtnVar.TabIndex = 12;
            this.txtBtnVar.Visible = false;
            // 
            // VarMultipleSelect
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.txtBtnVar);
            this.Controls.Add(this.cboSelect);
            this.Controls.Add(this.nudNum);
            this.Name = "VarMultipleSelect";
            this.Size = new System.Drawing.Size(198, 23);
            this.Load += new System.EventHandler(this.VarMultipleSelect_Load);
            ((System.ComponentModel.ISupportInitialize)(this.nudNum)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button btnClose;
        public MelvoBex.Control.SystemData.TextButton txtBtnVar;
        public System.Windows.Forms.ComboBox cboSelect;
        public System.Windows.Forms.NumericUpDown nudNum;
    }
}
