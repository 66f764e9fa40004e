namespace MelvoBex.Mall
{
    partial class ResPreview
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.picboxPre = new System.Windows.Forms.PictureBox();
            this.btnDownUse = new System.Windows.Forms.Button();
            this.btnListen = new System.Windows.Forms.Button();
            this.txtDownName = new System.Windows.Forms.TextBox();
            this.lblMsg = new System.Windows.Forms.Label();
            this.btnUse = new System.Windows.Forms.Button();
            this.lblOuiName = new System.Windows.Forms.Label();
            this.picInfo = new MelvoBex.Mall.PicInfo();
            ((System.ComponentModel.ISupportInitialize)(this.picboxPre)).BeginInit();
            this.SuspendLayout();
            // 
            // picboxPre
            // 
            this.picboxPre.Location = new System.Drawing.Point(0, 0);
            this.picboxPre.Name = "picboxPre";
            this.picboxPre.Size = new System.Drawing.Size(231, 159);
            this.picboxPre.TabIndex = 0;
            this.picboxPre.TabStop = false;
            // 
            // btnDownUse
            // 
            this.btnDownUse.Location = new System.Drawing.Point(359, 299);
            this.btnDownUse.Name = "btnDownUse";
            this.btnDownUse.Size = new System.Drawing.Size(75, 23);
            this.btnDownUse.TabIndex = 1;
            this.btnDownUse.Text = "下载并使用";
            this.btnDownUse.UseVisualStyleBackColor = true;
            this.btnDownUse.Visible = false;
            this.btnDownUse.Click += new System.EventHandler(this.btnDownUse_Click);
            // 
            // btnListen
            // 
            this.btnListen.Location = new System.Drawing.Point(0, 0);
            this.btnListen.Name = "btnListen";
            this.btnListen.Size = new System.Drawing.Size(134, 121);
            this.btnListen.TabIndex = 2;
            this.btnListen.UseVisualStyleBackColor = true;
            // 
            // txtDownName
            // 
            this.txtDownName.Location = new System.Drawing.Point(3, 300);
            this.txtDownName.Name = "txtDownName";
            this.txtDownName.Size = new System.Drawing.Size(182, 21);
            this.txtDownName.TabIndex = 3;
            // 
            // lblMsg
            // 
            this.lblMsg.AutoSize = true;
            this.lblMsg.Location = new System.Drawing.Point(239, 303);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new System.Drawing.Size(29, 12);
            this.lblMsg.TabIndex = 4;
            this.lblMsg.Text = "完成";
            this.lblMsg.Visible = false;
            // 
            // btnUse
            // 
            this.btnUse.Location = new System.Drawing.Point(278, 299);
            this.btnUse.Name = "btnUse";
            this.btnUse.Size = new System.Drawing.Size(75, 23);
            this.btnUse.TabIndex = 5;
            this.btnUse.Text = "使用";
            this.btnUse.UseVisualStyleBackColor = true;
            this.btnUse.Visible = false;
            this.btnUse.Click += new System.EventHandler(this.btnUse_Click);
            // 
            // lblOuiName
            // 
            this.lblOuiName.AutoSize = true;
            this.lblOuiName.Location = new System.Drawing.Point(190, 303);
            this.lblOuiName.Name = "lblOuiName";
            this.lblOuiName.Size = new System.Drawing.Size(47, 12);
            this.lblOuiName.TabIndex = 6;
            this.lblOuiName.Text = "ouiName";
            // 
            // picInfo
            // 
            this.picInfo.Location = new System.Drawing.Point(0, 172);
            this.picInfo.Name = "picInfo";
            this.picInfo.Size = new System.Drawing.Size(339, 102);
            this.picInfo.TabIndex = 6;
            // 
            // ResPreview
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(446, 347);
            this.Controls.Add(this.lblOuiName);
            this.Controls.Add(this.btnUse);
            this.Controls.Add(this.picInfo);
            this.Controls.Add(this.lblMsg);
            this.Controls.Add(this.txtDownName);
            this.Controls.Add(this.btnListen);
            this.Controls.Add(this.btnDownUse);
            this.Controls.Add(this.picboxPre);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ResPreview";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Load += new System.EventHandler(this.ResPreview_Load);
            ((System.ComponentModel.ISupportInitialize)(this.picboxPre)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public System.Windows.Forms.PictureBox picboxPre;
        public System.Windows.Forms.Button btnDownUse;
        public System.Windows.Forms.Button btnListen;
        public System.Windows.Forms.TextBox txtDownName;
        public System.Windows.Forms.Label lblMsg;
        public MelvoBex.Mall.PicInfo picInfo;
        public System.Windows.Forms.Button btnUse;
        public System.Windows.Forms.Label lblOuiName;
    }
}
