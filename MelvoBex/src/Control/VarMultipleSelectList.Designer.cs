namespace MelvoBex.Control
{
    partial class VarMultipleSelectList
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
            this.components = new System.ComponentModel.Container();
            this.btnAdd = new System.Windows.Forms.Button();
            this.lblInfo = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.varMultipleSelect1 = new MelvoBex.Control.VarMultipleSelect();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnAdd
            // 
            this.btnAdd.Font = new System.Drawing.Font("SimSun", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnAdd.Location = new System.Drawing.Point(201, 0);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(27, 23);
            this.btnAdd.TabIndex = 1;
            this.btnAdd.Text = "+";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // lblInfo
            // 
            this.lblInfo.Location = new System.Drawing.Point(1, 28);
            this.lblInfo.Margin = new System.Windows.Forms.Padding(3);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(145, 22);
            this.lblInfo.TabIndex = 11;
            this.lblInfo.Text = "Max{0}";
            this.lblInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolTip1.SetToolTip(this.lblInfo, "点击编辑");
            this.lblInfo.Visible = false;
            this.lblInfo.Click += new System.EventHandler(this.lblInfo_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.varMultipleSelect1);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(201, 76);
            this.panel1.TabIndex = 12;
            this.panel1.SizeChanged += new System.EventHandler(this.panel1_SizeChanged);
            this.panel1.ControlAdded += new System.Windows.Forms.ControlEventHandler(this.panel1_ControlAdded);
            this.panel1.ControlRemoved += new System.Windows.Forms.ControlEventHandler(this.panel1_ControlRemoved);
            // 
            // varMultipleSelect1
            // 
            this.varMultipleSelect1.Location = new System.Drawing.Point(0, 0);
            this.varMultipleSelect1.Margin = new System.Windows.Forms.Padding(0);
            this.varMultipleSelect1.Name = "varMultipleSelect1";
            this.varMultipleSelect1.NoDel = false;
            this.varMultipleSelect1.Size = new System.Drawing.Size(197, 23);
            this.varMultipleSelect1.TabIndex = 0;
            // 
            // VarMultipleSelectList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnAdd);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "VarMultipleSelectList";
            this.Size = new System.Drawing.Size(228, 113);
            this.Load += new System.EventHandler(this.VarMultipleSelectList_Load);
            this.Click += new System.EventHandler(this.VarMultipleSelectList_Click);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        public MelvoBex.Control.VarMultipleSelect varMultipleSelect1;
        public System.Windows.Forms.Button btnAdd;
        public System.Windows.Forms.Label lblInfo;
        public System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
