namespace MelvoBex.AnimationMaker
{
    partial class MainAnimationControl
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
            this.pbPlay = new System.Windows.Forms.PictureBox();
            this.itemList = new System.Windows.Forms.ListBox();
            this.frameTimer = new System.Windows.Forms.Timer(this.components);
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.backWork = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            ((System.ComponentModel.ISupportInitialize)(this.pbPlay)).BeginInit();
            this.SuspendLayout();
            // 
            // pbPlay
            // 
            this.pbPlay.BackgroundImage = global::MelvoBex.Properties.Resources.back_open;
            this.pbPlay.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbPlay.Location = new System.Drawing.Point(181, 3);
            this.pbPlay.Name = "pbPlay";
            this.pbPlay.Size = new System.Drawing.Size(562, 434);
            this.pbPlay.TabIndex = 0;
            this.pbPlay.TabStop = false;
            this.pbPlay.Click += new System.EventHandler(this.pbPlay_Click);
            this.pbPlay.Paint += new System.Windows.Forms.PaintEventHandler(this.pbPlay_Paint);
            this.pbPlay.MouseLeave += new System.EventHandler(this.pbPlay_MouseLeave);
            this.pbPlay.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pbPlay_MouseMove);
            // 
            // itemList
            // 
            this.itemList.BackColor = System.Drawing.Color.White;
            this.itemList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.itemList.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.itemList.Font = new System.Drawing.Font("宋体", 9F);
            this.itemList.FormattingEnabled = true;
            this.itemList.ItemHeight = 30;
            this.itemList.Location = new System.Drawing.Point(3, 3);
            this.itemList.Name = "itemList";
            this.itemList.Size = new System.Drawing.Size(172, 386);
            this.itemList.TabIndex = 2;
            this.itemList.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.itemList_DrawItem);
            this.itemList.SelectedIndexChanged += new System.EventHandler(this.itemList_SelectedIndexChanged);
            this.itemList.Leave += new System.EventHandler(this.itemList_Leave);
            // 
            // frameTimer
            // 
            this.frameTimer.Interval = 16;
            this.frameTimer.Tick += new System.EventHandler(this.frameTimer_Tick);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(3, 392);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(86, 46);
            this.button1.TabIndex = 3;
            this.button1.Text = "添加";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(89, 392);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(86, 46);
            this.button2.TabIndex = 4;
            this.button2.Text = "删除";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // MainAnimationControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.itemList);
            this.Controls.Add(this.pbPlay);
            this.Name = "MainAnimationControl";
            this.Size = new System.Drawing.Size(748, 442);
            ((System.ComponentModel.ISupportInitialize)(this.pbPlay)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.PictureBox pbPlay;
        private System.Windows.Forms.ListBox itemList;
        private System.Windows.Forms.Timer frameTimer;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.ComponentModel.BackgroundWorker backWork;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
    }
}
