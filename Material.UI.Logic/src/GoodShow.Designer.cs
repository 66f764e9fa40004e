namespace Material.UI.Logic
{
    partial class GoodShow
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.flowLayoutGood = new Extensions.GoodsFlowPanel();
            this.SuspendLayout();
            // 
            // flowLayoutGood
            // 
            this.flowLayoutGood.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutGood.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutGood.Name = "flowLayoutGood";
            this.flowLayoutGood.Padding = new System.Windows.Forms.Padding(12, 8, 0, 0);
            this.flowLayoutGood.Size = new System.Drawing.Size(165, 115);
            this.flowLayoutGood.TabIndex = 0;
            this.flowLayoutGood.Paint += new System.Windows.Forms.PaintEventHandler(this.flowLayoutGood_Paint);
            // 
            // GoodShow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.flowLayoutGood);
            this.Name = "GoodShow";
            this.Size = new System.Drawing.Size(165, 115);
            this.ResumeLayout(false);

        }

        #endregion

        private Extensions.GoodsFlowPanel flowLayoutGood;
    }
}
