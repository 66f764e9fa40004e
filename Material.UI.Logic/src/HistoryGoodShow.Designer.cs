namespace Material.UI.Logic
{
    partial class HistoryGoodShow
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

        #region 组件设计器生成的代码
        private void InitializeComponent()
        {
            this.flowLayoutHistoryGood = new Material.UI.Logic.Extensions.GoodsFlowPanel();
            this.SuspendLayout();
            // 
            // flowLayoutHistoryGood
            // 
            this.flowLayoutHistoryGood.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutHistoryGood.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutHistoryGood.Name = "flowLayoutHistoryGood";
            this.flowLayoutHistoryGood.Padding = new System.Windows.Forms.Padding(12, 15, 0, 0);
            this.flowLayoutHistoryGood.Size = new System.Drawing.Size(165, 115);
            this.flowLayoutHistoryGood.TabIndex = 0;
            this.flowLayoutHistoryGood.Click += new System.EventHandler(this.flowLayoutHistoryGood_Click);
            this.flowLayoutHistoryGood.Paint += new System.Windows.Forms.PaintEventHandler(this.flowLayoutHistoryGood_Paint);
            // 
            // HistoryGoodShow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.flowLayoutHistoryGood);
            this.Name = "HistoryGoodShow";
            this.Size = new System.Drawing.Size(165, 115);
            this.ResumeLayout(false);
        }
        #endregion

        private Material.UI.Logic.Extensions.GoodsFlowPanel flowLayoutHistoryGood;
    }
}
