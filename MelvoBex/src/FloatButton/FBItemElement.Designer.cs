namespace MelvoBex.FloatButton
{
	partial class FBItemElement
	{
		/// <summary>
		/// Designer variable used to keep track of non-visual components.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		/// <summary>
		/// Disposes resources used by the control.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// FBItemElement
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.Name = "FBItemElement";
			this.Size = new System.Drawing.Size(205, 46);
			this.Click += new System.EventHandler(this.FBItemElement_Click);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.FBItemElement_Paint);
			this.DoubleClick += new System.EventHandler(this.FBItemElement_DoubleClick);
			this.ResumeLayout(false);
		}
	}
}
