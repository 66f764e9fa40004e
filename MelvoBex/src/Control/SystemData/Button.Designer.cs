using MelvoBex.Root;

namespace MelvoBex.Control.SystemData {
    partial class Button {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.chageMax = new System.Windows.Forms.Button();
            this.属性 = new System.Windows.Forms.GroupBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.gbPic = new System.Windows.Forms.GroupBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.textButton2 = new MelvoBex.Control.SystemData.TextButton();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.textButton1 = new MelvoBex.Control.SystemData.TextButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.dataList = new MelvoBex.Control.SystemData.DataList(this.components);
            this.属性.SuspendLayout();
            this.gbPic.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            this.SuspendLayout();
            // 
            // chageMax
            // 
            this.chageMax.Location = new System.Drawing.Point(3, 404);
            this.chageMax.Name = "chageMax";
            this.chageMax.Size = new System.Drawing.Size(193, 23);
            this.chageMax.TabIndex = 5;
            this.chageMax.Text = "更改最大值";
            this.chageMax.UseVisualStyleBackColor = true;
            this.chageMax.Click += new System.EventHandler(this.chageMax_Click);
            // 
            // 属性
            // 
            this.属性.Controls.Add(this.textBox1);
            this.属性.Controls.Add(this.label1);
            this.属性.Location = new System.Drawing.Point(202, 3);
            this.属性.Name = "属性";
            this.属性.Size = new System.Drawing.Size(537, 50);
            this.属性.TabIndex = 2;
            this.属性.TabStop = false;
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(54, 20);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(397, 21);
            this.textBox1.TabIndex = 1;
            this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            this.textBox1.Enter+=new System.EventHandler(textBox1_Enter);
            this.textBox1.Leave += new System.EventHandler(textBox1_Leave);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(47, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "名 称：";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(7, 24);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(83, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "未点击图片 ：";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(279, 24);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 12);
            this.label4.TabIndex = 6;
            this.label4.Text = "点击图片：";
            // 
            // gbPic
            // 
            this.gbPic.Controls.Add(this.pictureBox2);
            this.gbPic.Controls.Add(this.textButton2);
            this.gbPic.Controls.Add(this.label3);
            this.gbPic.Controls.Add(this.label4);
            this.gbPic.Controls.Add(this.pictureBox1);
            this.gbPic.Controls.Add(this.textButton1);
            this.gbPic.Location = new System.Drawing.Point(202, 59);
            this.gbPic.Name = "gbPic";
            this.gbPic.Size = new System.Drawing.Size(537, 155);
            this.gbPic.TabIndex = 3;
            this.gbPic.TabStop = false;
            this.gbPic.Text = "图片";
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackgroundImage = global::MelvoBex.Properties.Resources.back_open;
            this.pictureBox2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox2.Location = new System.Drawing.Point(281, 47);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(250, 100);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox2.TabIndex = 9;
            this.pictureBox2.TabStop = false;
            // 
            // textButton2
            // 
            this.textButton2.fileIn = "Button";
            this.textButton2.Location = new System.Drawing.Point(381, 20);
            this.textButton2.Name = "textButton2";
            this.textButton2.openType = 1;
            this.textButton2.Size = new System.Drawing.Size(150, 22);
            this.textButton2.TabIndex = 7;
            this.textButton2.TextSetOver += new MelvoBex.Control.SystemData.TextButton.TextSetOverEvent(this.textButton2_TextSetOver);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackgroundImage = global::MelvoBex.Properties.Resources.back_open;
            this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox1.Location = new System.Drawing.Point(7, 47);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(250, 100);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 8;
            this.pictureBox1.TabStop = false;
            // 
            // textButton1
            // 
            this.textButton1.fileIn = "Button";
            this.textButton1.Location = new System.Drawing.Point(107, 20);
            this.textButton1.Name = "textButton1";
            this.textButton1.openType = 1;
            this.textButton1.Size = new System.Drawing.Size(150, 22);
            this.textButton1.TabIndex = 5;
            this.textButton1.TextSetOver += new MelvoBex.Control.SystemData.TextButton.TextSetOverEvent(this.textButton1_TextSetOver);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.pictureBox3);
            this.groupBox2.Location = new System.Drawing.Point(309, 242);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(325, 140);
            this.groupBox2.TabIndex = 4;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "按钮测试";
            // 
            // pictureBox3
            // 
            this.pictureBox3.BackgroundImage = global::MelvoBex.Properties.Resources.back_open;
            this.pictureBox3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox3.Location = new System.Drawing.Point(7, 20);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(307, 107);
            this.pictureBox3.TabIndex = 0;
            this.pictureBox3.TabStop = false;
            this.pictureBox3.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox3_Paint);
            this.pictureBox3.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox3_MouseMove);
            // 
            // dataList
            // 
            this.dataList.AllItem = false;
            this.dataList.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.dataList.FormattingEnabled = true;
            this.dataList.Location = new System.Drawing.Point(3, 3);
            this.dataList.Name = "dataList";
            this.dataList.NoUserMenu = false;
            this.dataList.OpenOtherButton = false;
            this.dataList.OpenOtherButton2 = false;
            this.dataList.OtherText = "";
            this.dataList.OtherText2 = "";
            this.dataList.OtherTextColor = System.Drawing.Color.Empty;
            this.dataList.OtherTextFont = null;
            this.dataList.OtherTextPoint = new System.Drawing.Point(0, 0);
            this.dataList.OtherTextPoint2 = new System.Drawing.Point(0, 0);
            this.dataList.Size = new System.Drawing.Size(193, 395);
            this.dataList.TabIndex = 0;
            this.dataList.TextLength = 0;
            this.dataList.copyEvent += new MelvoBex.Control.SystemData.DataList.CopyEvent(this.dataList_copyEvent);
            this.dataList.cutEvent += new MelvoBex.Control.SystemData.DataList.CutEvent(this.dataList_cutEvent);
            this.dataList.pasteEvent += new MelvoBex.Control.SystemData.DataList.PasteEvent(this.dataList_pasteEvent);
            this.dataList.delEvent += new MelvoBex.Control.SystemData.DataList.DelEvent(this.dataList_delEvent);
            this.dataList.SelectedIndexChanged += new System.EventHandler(this.dataList_SelectedIndexChanged);
            // 
            // Button
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.gbPic);
            this.Controls.Add(this.属性);
            this.Controls.Add(this.chageMax);
            this.Controls.Add(this.dataList);
            this.Name = "Button";
            this.Size = new System.Drawing.Size(742, 436);
            this.Load += new System.EventHandler(this.Button_Load);
            this.属性.ResumeLayout(false);
            this.属性.PerformLayout();
            this.gbPic.ResumeLayout(false);
            this.gbPic.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            this.ResumeLayout(false);

		}

        #endregion

        private System.Windows.Forms.Button chageMax;
        private System.Windows.Forms.GroupBox 属性;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.GroupBox groupBox2;
        public DataList dataList;
        public System.Windows.Forms.TextBox textBox1;
        public TextButton textButton1;
        public TextButton textButton2;
        public System.Windows.Forms.PictureBox pictureBox1;
        public System.Windows.Forms.PictureBox pictureBox2;
        public System.Windows.Forms.PictureBox pictureBox3;
        public System.Windows.Forms.GroupBox gbPic;

    }
}
