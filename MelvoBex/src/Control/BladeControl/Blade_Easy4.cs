/*
 * Shows a panel of nine buttons, and each click handler hands its work to a Blade_Easy4_F helper
 * that is bound to this control. The helper is created in the constructor and prepared in Load
 * through init. Favour and attribute clicks also pass their own button to the helper. The paint
 * handler fills the background with a colour from ColorClass and draws an image resource near the
 * bottom-right corner.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using MelvoBex.Control_F.BladeControl_F;
using MelvoBex.Root;
using MelvoBex.Properties;

namespace MelvoBex.Control.BladeControl
{
	public class Blade_Easy4 : UserControl
	{
		public Blade_Easy4_F function;
		public Button btnCG;
		public Button btnBGM;
		public Button btnVar;
		public Button btnDiff;
		public Button btnJump;
		public Button btnBackTitle;
		public Button btnVarEX;
		public Button btnFavour;
		public Button btnAtt;
		private System.ComponentModel.IContainer components = null;

		public Blade_Easy4()
		{
			InitializeComponent();
			// The helper is built after InitializeComponent, so the public button fields are
			// already set when it receives this control.
			function = new Blade_Easy4_F(this);
		}
		private void Blade_Easy4_Load(object sender, EventArgs e)
		{
			// Load fires once the control is first shown, so the helper's setup runs after
			// construction and not inside it.
			function.init();
		}

		private void btnVar_Click(object sender, EventArgs e)
		{
			function.setVar();
		}

		private void btnDiff_Click(object sender, EventArgs e)
		{
			function.diffCondition();
		}

		private void btnJump_Click(object sender, EventArgs e)
		{
			function.jump();
		}

		private void btnBackTitle_Click(object sender, EventArgs e)
		{
			function.backTitle();
		}

		private void btnFavour_Click(object sender, EventArgs e)
		{
			// The clicked button is passed along, so the helper works with that button instance
			// directly.
			function.AddFavour(btnFavour);
		}

		private void btnAtt_Click(object sender, EventArgs e)
		{
			function.AddAtt(btnAtt);
		}

		private void btnCG_Click(object sender, EventArgs e)
		{
			function.insertCG();
		}

		private void btnBGM_Click(object sender, EventArgs e)
		{
			function.insertBGM();
		}

		private void btnVarEX_Click(object sender, EventArgs e)
		{
			function.setVarEX();
		}

		private void BladeEffect_Paint(object sender, PaintEventArgs e)
		{
			Image img = Resources.event_e_3;
			// The fill goes one pixel past Width and Height, so no unpainted strip is left at the
			// right or bottom edge.
			e.Graphics.FillRectangle(new SolidBrush(ColorClass.刀片菜单_作品流程), 0, 0, Width + 1, Height + 1);
			// The image is anchored 5 px from the right edge and 10 px from the bottom: with Width
			// 335 and an image 100 wide, it starts at x = 230.
			e.Graphics.DrawImage(img, Width - img.Width - 5, Height - img.Height - 10, img.Width, img.Height);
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
			btnDiff = new Button();
			btnVar = new Button();
			btnBackTitle = new Button();
			btnJump = new Button();
			btnBGM = new Button();
			btnCG = new Button();
			btnVarEX = new Button();
			btnFavour = new Button();
			btnAtt = new Button();
			SuspendLayout();
			// 
			// btnDiff
			// 
			btnDiff.Location = new Point(16, 61);
			btnDiff.Name = "btnDiff";
			btnDiff.Size = new Size(95, 23);
			btnDiff.TabIndex = 4;
			btnDiff.Text = "条件分歧";
			btnDiff.UseVisualStyleBackColor = true;
			btnDiff.Click += btnDiff_Click;
			// 
			// btnVar
			// 
			btnVar.Location = new Point(16, 3);
			btnVar.Name = "btnVar";
			btnVar.Size = new Size(95, 23);
			btnVar.TabIndex = 0;
			btnVar.Text = "数值操作";
			btnVar.UseVisualStyleBackColor = true;
			btnVar.Click += btnVar_Click;
			// 
			// btnBackTitle
			// 
			btnBackTitle.Location = new Point(117, 61);
			btnBackTitle.Name = "btnBackTitle";
			btnBackTitle.Size = new Size(95, 23);
			btnBackTitle.TabIndex = 5;
			btnBackTitle.Text = "返回标题画面";
			btnBackTitle.UseVisualStyleBackColor = true;
			btnBackTitle.Click += btnBackTitle_Click;
			// 
			// btnJump
			// 
			btnJump.Location = new Point(16, 90);
			btnJump.Name = "btnJump";
			btnJump.Size = new Size(95, 23);
			btnJump.TabIndex = 6;
			btnJump.Text = "剧情跳转";
			btnJump.UseVisualStyleBackColor = true;
			btnJump.Click += btnJump_Click;
			// 
			// btnBGM
			// 
			btnBGM.Location = new Point(117, 3);
			btnBGM.Name = "btnBGM";
			btnBGM.Size = new Size(95, 23);
			btnBGM.TabIndex = 1;
			btnBGM.Text = "插入至BGM鉴赏";
			btnBGM.UseVisualStyleBackColor = true;
			btnBGM.Click += btnBGM_Click;
			// 
			// btnCG
			// 
			btnCG.Location = new Point(117, 32);
			btnCG.Name = "btnCG";
			btnCG.Size = new Size(95, 23);
			btnCG.TabIndex = 3;
			btnCG.Text = "插入至CG鉴赏";
			btnCG.UseVisualStyleBackColor = true;
			btnCG.Click += btnCG_Click;
			// 
			// btnVarEX
			// 
			btnVarEX.Location = new Point(16, 32);
			btnVarEX.Name = "btnVarEX";
			btnVarEX.Size = new Size(95, 23);
			btnVarEX.TabIndex = 2;
			btnVarEX.Text = "二周目数值";
			btnVarEX.UseVisualStyleBackColor = true;
			btnVarEX.Click += btnVarEX_Click;
			// 
			// btnFavour
			// 
			btnFavour.Location = new Point(218, 3);
			btnFavour.Name = "btnFavour";
			btnFavour.Size = new Size(95, 23);
			btnFavour.TabIndex = 7;
			btnFavour.Text = "人物好感界面";
			btnFavour.UseVisualStyleBackColor = true;
			btnFavour.Click += btnFavour_Click;
			// 
			// btnAtt
			// 
			btnAtt.Location = new Point(218, 32);
			btnAtt.Name = "btnAtt";
			btnAtt.Size = new Size(95, 23);
			btnAtt.TabIndex = 8;
			btnAtt.Text = "人物属性界面";
			btnAtt.UseVisualStyleBackColor = true;
			btnAtt.Click += btnAtt_Click;
			// 
			// Blade_Easy4
			// 
			AutoScaleMode = AutoScaleMode.None;
			BackColor = SystemColors.Control;
			BorderStyle = BorderStyle.FixedSingle;
			Controls.Add(btnAtt);
			Controls.Add(btnFavour);
			Controls.Add(btnVarEX);
			Controls.Add(btnBGM);
			Controls.Add(btnCG);
			Controls.Add(btnJump);
			Controls.Add(btnBackTitle);
			Controls.Add(btnDiff);
			Controls.Add(btnVar);
			DoubleBuffered = true;
			Name = "Blade_Easy4";
			Size = new System.Drawing.Size(335, 119);
			Load += Blade_Easy4_Load;
			Paint += BladeEffect_Paint;
			ResumeLayout(false);
		}
	}
}
