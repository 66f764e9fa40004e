/*
 * A WinForms user control that edits the CG entries in SystemWin.systemData.CG, forwarding its
 * list, text, picture and button events to a CG_F helper. update() creates that helper, and most
 * event handlers dereference it without a null check, so update() must run before the user
 * interacts. Edits to the name and message boxes are logged on Leave, but only when the text
 * differs from what was captured on Enter.
 */
using System;
using System.Drawing;
using MelvoBex.Dialog._2;
using MelvoBex.Root;

namespace MelvoBex.Control.SystemData
{
	public class CG : System.Windows.Forms.UserControl
	{
		public CG()
		{
			this.InitializeComponent();
		}

		public void update()
		{
			// Each call replaces the helper with a new one bound to the current data, then
			// initialises it and repaints the preview.
			this.function = new CG_F(this, SystemWin.systemData.CG);
			this.function.init();
			this.picAll.Refresh();
		}

		private void dataList1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.function.listChange(this.dataList1.SelectedIndex);
		}

		private void picAll_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// Paint can fire before update() has created the helper or before data exists, so
			// drawing is skipped in that case.
			if (SystemWin.systemData == null || this.function == null)
				return;
			this.function.DrawAll(e.Graphics);
		}

		private void btnChangeMax_Click(object sender, System.EventArgs e)
		{
			this.function.changeMaxNum();
		}

		private void txtName_TextChanged(object sender, System.EventArgs e)
		{
			this.function.setName(this.txtName.Text);
		}

		private void txtInfo_TextChanged(object sender, System.EventArgs e)
		{
			this.function.setMsg(this.txtMsg.Text);
		}

		private void txtBtnGCPic_TextSetOver(object sender, System.EventArgs e)
		{
			// Only the first element of the TextButton's returns is passed to the helper as the
			// picture.
			this.function.setCGPic(this.txtBtnGCPic.returns[0]);
		}

		private void btnCGSet_Click(object sender, System.EventArgs e)
		{
			LogClass.AddLog(LogClass.操作类型.鼠标单击, "打开CG设置", "按钮打开");
			this.function.setInterFace();
		}

		private void btnPreview_Click(object sender, System.EventArgs e)
		{
			this.function.preview();
		}

		private void picAll_DoubleClick(object sender, System.EventArgs e)
		{
			LogClass.AddLog(LogClass.操作类型.鼠标双击, "打开CG设置", "双击打开");
			this.function.setInterFace();
		}

		private void dataList1_copyEvent(object sender, System.EventArgs e)
		{
			this.function.copy(this.dataList1.SelectedIndex);
		}

		private void dataList1_cutEvent(object sender, System.EventArgs e)
		{
			// Copy runs before delete at the same index, so the item placed on the clipboard is
			// the one removed.
			this.function.copy(this.dataList1.SelectedIndex);
			this.function.del(this.dataList1.SelectedIndex);
		}

		private void dataList1_pasteEvent(object sender, System.EventArgs e)
		{
			this.function.paste(this.dataList1.SelectedIndex);
		}

		private void dataList1_delEvent(object sender, System.EventArgs e)
		{
			this.function.del(this.dataList1.SelectedIndex);
		}

		private void txtName_Enter(object sender, System.EventArgs e)
		{
			// beforeText is shared with the message box, and each Enter overwrites it, so Leave
			// compares against the box that most recently gained focus.
			this.beforeText = this.txtName.Text;
		}

		private void txtName_Leave(object sender, System.EventArgs e)
		{
			if (this.beforeText != this.txtName.Text)
			{
				LogClass.AddLog(LogClass.操作类型.键盘输入, this.beforeText + "修改名称", this.beforeText + "=>" + this.txtName.Text);
			}
		}

		private void txtMsg_Enter(object sender, System.EventArgs e)
		{
			this.beforeText = this.txtMsg.Text;
			// The index is captured here so the Leave log names the entry that was selected when
			// editing began.
			this.selectIndex = this.dataList1.SelectedIndex;
		}

		private void txtMsg_Leave(object sender, System.EventArgs e)
		{
			if (this.beforeText != this.txtMsg.Text)
			{
				LogClass.AddLog(LogClass.操作类型.键盘输入, this.function.data.CGs[this.selectIndex].Name + "修改说明信息", this.beforeText + "=>" + this.txtMsg.Text);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.btnChangeMax = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.picCGPic = new System.Windows.Forms.PictureBox();
			this.txtBtnGCPic = new TextButton();
			this.label4 = new System.Windows.Forms.Label();
			this.txtMsg = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.txtName = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.btnPreview = new System.Windows.Forms.Button();
			this.btnCGSet = new System.Windows.Forms.Button();
			this.picAll = new System.Windows.Forms.PictureBox();
			this.dataList1 = new MelvoBex.Control.SystemData.DataList(this.components);
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picCGPic)).BeginInit();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picAll)).BeginInit();
			this.SuspendLayout();
			this.btnChangeMax.Location = new System.Drawing.Point(7, 410);
			this.btnChangeMax.Name = "btnChangeMax";
			this.btnChangeMax.Size = new System.Drawing.Size(160, 23);
			this.btnChangeMax.TabIndex = 4;
			this.btnChangeMax.Text = "更改最大值";
			this.btnChangeMax.UseVisualStyleBackColor = true;
			this.btnChangeMax.Click += new System.EventHandler(this.btnChangeMax_Click);
			this.groupBox1.Controls.Add(this.picCGPic);
			this.groupBox1.Controls.Add(this.txtBtnGCPic);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.txtMsg);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.txtName);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Location = new System.Drawing.Point(175, 3);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(505, 183);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.picCGPic.BackgroundImage = global::MelvoBex.Properties.Resources.back_open;
			this.picCGPic.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.picCGPic.Location = new System.Drawing.Point(295, 60);
			this.picCGPic.Name = "picCGPic";
			this.picCGPic.Size = new System.Drawing.Size(190, 106);
			this.picCGPic.TabIndex = 8;
			this.picCGPic.TabStop = false;
			this.txtBtnGCPic.fileIn = "Background";
			this.txtBtnGCPic.Location = new System.Drawing.Point(346, 25);
			this.txtBtnGCPic.Name = "txtBtnGCPic";
			this.txtBtnGCPic.openType = 1;
			this.txtBtnGCPic.Size = new System.Drawing.Size(139, 22);
			this.txtBtnGCPic.TabIndex = 7;
			this.txtBtnGCPic.TextSetOver += new MelvoBex.Control.SystemData.TextButton.TextSetOverEvent(this.txtBtnGCPic_TextSetOver);
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(293, 29);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(53, 12);
			this.label4.TabIndex = 6;
			this.label4.Text = "CG图片：";
			this.txtMsg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtMsg.Location = new System.Drawing.Point(72, 60);
			this.txtMsg.MaxLength = 300;
			this.txtMsg.Multiline = true;
			this.txtMsg.Name = "txtMsg";
			this.txtMsg.Size = new System.Drawing.Size(210, 106);
			this.txtMsg.TabIndex = 5;
			this.txtMsg.TextChanged += new System.EventHandler(this.txtInfo_TextChanged);
			this.txtMsg.Enter += new System.EventHandler(this.txtMsg_Enter);
			this.txtMsg.Leave += new System.EventHandler(this.txtMsg_Leave);
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(9, 62);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(65, 12);
			this.label3.TabIndex = 4;
			this.label3.Text = "文字说明：";
			this.txtName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtName.Location = new System.Drawing.Point(72, 25);
			this.txtName.MaxLength = 50;
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(210, 21);
			this.txtName.TabIndex = 3;
			this.txtName.TextChanged += new System.EventHandler(this.txtName_TextChanged);
			this.txtName.Enter += new System.EventHandler(this.txtName_Enter);
			this.txtName.Leave += new System.EventHandler(this.txtName_Leave);
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(27, 29);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(47, 12);
			this.label2.TabIndex = 2;
			this.label2.Text = "名 称：";
			this.groupBox2.Controls.Add(this.btnPreview);
			this.groupBox2.Controls.Add(this.btnCGSet);
			this.groupBox2.Controls.Add(this.picAll);
			this.groupBox2.Location = new System.Drawing.Point(175, 192);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(505, 240);
			this.groupBox2.TabIndex = 3;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "界面";
			this.btnPreview.Location = new System.Drawing.Point(385, 204);
			this.btnPreview.Name = "btnPreview";
			this.btnPreview.Size = new System.Drawing.Size(108, 23);
			this.btnPreview.TabIndex = 2;
			this.btnPreview.Text = "预览";
			this.btnPreview.UseVisualStyleBackColor = true;
			this.btnPreview.Click += new System.EventHandler(this.btnPreview_Click);
			this.btnCGSet.Location = new System.Drawing.Point(385, 178);
			this.btnCGSet.Name = "btnCGSet";
			this.btnCGSet.Size = new System.Drawing.Size(108, 23);
			this.btnCGSet.TabIndex = 1;
			this.btnCGSet.Text = "界面设置";
			this.btnCGSet.UseVisualStyleBackColor = true;
			this.btnCGSet.Click += new System.EventHandler(this.btnCGSet_Click);
			this.picAll.BackColor = System.Drawing.SystemColors.Control;
			this.picAll.BackgroundImage = global::MelvoBex.Properties.Resources.back_open;
			this.picAll.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.picAll.Location = new System.Drawing.Point(8, 20);
			this.picAll.Name = "picAll";
			this.picAll.Size = new System.Drawing.Size(368, 207);
			this.picAll.TabIndex = 0;
			this.picAll.TabStop = false;
			this.picAll.Paint += new System.Windows.Forms.PaintEventHandler(this.picAll_Paint);
			this.picAll.DoubleClick += new System.EventHandler(this.picAll_DoubleClick);
			this.dataList1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.dataList1.FormattingEnabled = true;
			this.dataList1.Location = new System.Drawing.Point(7, 10);
			this.dataList1.Name = "dataList1";
			this.dataList1.NoUserMenu = false;
			this.dataList1.OpenOtherButton = false;
			this.dataList1.OtherText = "";
			this.dataList1.OtherTextColor = System.Drawing.Color.Empty;
			this.dataList1.OtherTextFont = null;
			this.dataList1.OtherTextPoint = new System.Drawing.Point(0, 0);
			this.dataList1.Size = new System.Drawing.Size(160, 392);
			this.dataList1.TabIndex = 0;
			this.dataList1.copyEvent += new MelvoBex.Control.SystemData.DataList.CopyEvent(this.dataList1_copyEvent);
			this.dataList1.cutEvent += new MelvoBex.Control.SystemData.DataList.CutEvent(this.dataList1_cutEvent);
			this.dataList1.pasteEvent += new MelvoBex.Control.SystemData.DataList.PasteEvent(this.dataList1_pasteEvent);
			this.dataList1.delEvent += new MelvoBex.Control.SystemData.DataList.DelEvent(this.dataList1_delEvent);
			this.dataList1.SelectedIndexChanged += new System.EventHandler(this.dataList1_SelectedIndexChanged);
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.Controls.Add(this.groupBox2);
			base.Controls.Add(this.groupBox1);
			base.Controls.Add(this.btnChangeMax);
			base.Controls.Add(this.dataList1);
			base.Name = "CG";
			base.Size = new System.Drawing.Size(687, 442);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.picCGPic)).EndInit();
			this.groupBox2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.picAll)).EndInit();
			base.ResumeLayout(false);
		}

		/// <summary>
		/// Holds the CG data and editing logic, and stays null until update() runs.
		/// </summary>
		public CG_F function;

		private System.Windows.Forms.Button btnChangeMax;

		private System.Windows.Forms.GroupBox groupBox1;

		private System.Windows.Forms.Label label2;

		private System.Windows.Forms.Label label3;

		private System.Windows.Forms.Label label4;

		private System.Windows.Forms.GroupBox groupBox2;

		private System.Windows.Forms.Button btnPreview;

		public System.Windows.Forms.TextBox txtName;

		public TextButton txtBtnGCPic;

		public System.Windows.Forms.TextBox txtMsg;

		public System.Windows.Forms.PictureBox picCGPic;

		public System.Windows.Forms.PictureBox picAll;

		private System.Windows.Forms.Button btnCGSet;

		public DataList dataList1;

		/// <summary>
		/// This is the text snapshot taken on Enter, which Leave compares against to decide whether
		/// to log.
		/// </summary>
		private string beforeText = "";

		private int selectIndex = 0;

		private System.ComponentModel.IContainer components = null;
	}
}
