/*
 * Runs a wizard step where the user pastes dialogue text and picks characters per line and lines
 * per page, with a live preview of the game's message window. init builds a Game_Message and a
 * talk-window bitmap from the project's talk settings, then seeds the two spinners. Both spinners
 * share one ValueChanged handler, which rebuilds a sample message and repaints the preview box.
 * Painting draws that message into a screen-sized bitmap and scales it down. A context menu on the
 * text box adds copy, paste and select-all.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace MelvoBex.Dialog._10
{
	public class MessageInput2_Step_2 : UserControl
	{
		Root.ViewportBitmap picTalk;
		Bitmap bitmap;
		/// <summary>
		/// Ratio of the preview box width to the project screen width, recomputed on every paint.
		/// </summary>
		float zoom;

		Game.Game_Message gameMsg;

		/// <summary>
		/// Copied from the two spinners on each updateText call, so they hold the values behind the
		/// last preview.
		/// </summary>
		public int cols = 0;
		public int rows = 0;

		string testMsg = "文本预览示例";

		bool isInit = false;
		/// <summary>
		/// While true, the shared ValueChanged handler returns without rebuilding or repainting the
		/// preview.
		/// </summary>
		bool noChange = false;
		public NumericUpDown numericUpDown1;
		Label label3;
		public NumericUpDown numericUpDown2;
		Label label4;
		GroupBox groupBox1;
		public PictureBox pictureBox4;
		public RichTextBox rtbText;
		Label label5;
		GroupBox groupBox2;
		ContextMenuStrip contextMenuStrip1;
		ToolStripMenuItem toolCopy;
		ToolStripMenuItem toolPaste;
		ToolStripSeparator toolStripSeparator1;
		ToolStripMenuItem toolSelectAll;
		GroupBox groupBox3;
		Label label1;
		Label label6;
		public CheckBox chbName2;
		public CheckBox chbName1;
		Label label9;
		Label label2;
		Label label7;
		Label label10;
		Label label8;

		private System.ComponentModel.IContainer components = null;

		public MessageInput2_Step_2()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Builds the preview message first, because setting the spinners below raises
		/// ValueChanged, which uses gameMsg. The spinner values are computed only on the first
		/// call.
		/// </summary>
		public void init()
		{
			// The message and the talk-window image are rebuilt on every call, unlike the spinner
			// values below.
			gameMsg = new Game.Game_Message(Root.TempVar.Pdata.System.Talk);
			gameMsg.ShowWin = true;
			picTalk = new Root.ViewportBitmap((Bitmap)Root.ImageClass.SpeedLoadImage("UI", Root.TempVar.Pdata.System.Talk.TalkWin.BackPic.name), Root.TempVar.Pdata.System.Talk.TalkWin.X, Root.TempVar.Pdata.System.Talk.TalkWin.Y);

			// calculate rows and cols
			if (!isInit && Root.TempVar.Pdata != null)
			{
				try
				{
					// Any exception in this block, including a value outside the controls' range
					// such as getRows returning 0 under Minimum 1, falls back to 20 columns and 2
					// rows; so does a wrap width not set yet (LineNum is 0 until the dialogue
					// editor's wrap mark is dragged).
					numericUpDown1.Value = Root.TempVar.Pdata.UserRm.LineNum > 0 ? Root.TempVar.Pdata.UserRm.LineNum / 2 + 1 : 20;
					// getRows reads picTalk, so picTalk must already be built here.
					numericUpDown2.Value = Root.TempVar.Pdata.UserRm.LineNum > 0 ? getRows() : 2;
				}
				catch
				{
					// This is reached, for example, when LineNum is 240: 240/2+1 = 121 is above
					// the NumericUpDown default Maximum of 100, so the assignment throws.
					numericUpDown1.Value = 20;
					numericUpDown2.Value = 2;
				}
				isInit = noChange = true;
			}
			noChange = false;
		}

		/// <summary>
		/// Counts the text rows that fit below the talk window's P_y1. It measures one sample glyph
		/// drawn in the project font. The 80 px default is used only when picTalk is null.
		/// </summary>
		int getRows()
		{
			int rows = 2;

			int rectHeight = 80;

			// 获取测试字符的高度
			Font font = Root.ProjectClass.getCorrectFont(false);
			Root.ViewportBitmap test = new Root.ViewportBitmap(
				Root.ImageClass.DrawTextToViewportBitmap(pictureBox4.CreateGraphics(), "橙", font, Color.Black)
				, 0, 0);

			// 遍历系统所有按钮判断信息框范围
			DataStructure.AvgButtonIndex neededBtnIndex = new DataStructure.AvgButtonIndex(-1, 0, 0);
			// Takes the first button whose Index is not 0. If there is none, Index stays -1 and
			// the bottom edge is taken from the window image.
			foreach (DataStructure.AvgButtonIndex index in Root.TempVar.Pdata.System.Talk.TalkWin.ButtonsEx)
			{
				if (index.Index != 0)
				{
					neededBtnIndex = index;
					break;
				}
			}

			if (neededBtnIndex.Index != -1)
			{
				// The button top is used as the text bottom only when it leaves room for at least
				// one glyph below P_y1. Otherwise the image bottom minus a 10 px margin is used.
				if (neededBtnIndex.Y > Root.TempVar.Pdata.System.Talk.TalkWin.P_y1 + test.height)
				{
					rectHeight = neededBtnIndex.Y - Root.TempVar.Pdata.System.Talk.TalkWin.P_y1;
				}
				else
				{
					// 获取文本框底部，计算高度
					if (picTalk != null)
						rectHeight = Root.ImageClass.getBottomFirstY(picTalk.getBitmap()) - Root.TempVar.Pdata.System.Talk.TalkWin.P_y1 - 10;
				}
			}
			else
			{
				// 获取文本框底部，计算高度
				if (picTalk != null)
					rectHeight = Root.ImageClass.getBottomFirstY(picTalk.getBitmap()) - Root.TempVar.Pdata.System.Talk.TalkWin.P_y1 - 10;
			}

			// 手动行数计算
			rows = 0;
			// Each row uses one glyph height plus a half-height gap. For example, 80 px with 20 px
			// glyphs gives 80→50→20→-10, which is 3 rows.
			while (rectHeight >= test.height)
			{
				rows++;
				rectHeight = rectHeight - test.height - test.height / 2;
			}

			return rows;
		}

		/// <summary>
		/// Both spinners use this handler, so changing either one rebuilds the whole sample.
		/// </summary>
		void numericUpDown1_ValueChanged(object sender, EventArgs e)
		{
			if (noChange) return;

			// 文本刷新测试
			updateText();
			pictureBox4.Refresh();
		}

		/// <summary>
		/// Builds a sample of rows lines, each exactly cols characters long, and hands it to
		/// gameMsg. For example, 20 columns and 3 rows give three 20-character lines joined by two
		/// separators.
		/// </summary>
		private void updateText()
		{
			// 加载预览
			cols = (int)numericUpDown1.Value;
			rows = (int)numericUpDown2.Value;
			string col = "";
			string msg = "";

			// 文本拆分
			while (col.Length < cols)
			{
				col += testMsg;
			}

			// The six-character sample is repeated and then cut. For example, 20 columns gives 24
			// characters, which are cut to 20.
			if (col.Length > cols)
				col = col.Substring(0, cols);

			for (int i = 0; i < rows - 1; i++)
			{
				// This appends a literal backslash and n, not a newline. There are rows-1
				// separators, so one row gives a single line.
				msg += col + "\\n";
			}
			msg += col;
			gameMsg.SetMessage("姓名", Game.Game_Message.StringToColor(Root.TempVar.Pdata.System.FontColor_MSG), msg, "", false, false, 0, 0, true, 2);
		}

		void pictureBox1_Paint(object sender, PaintEventArgs e)
		{
			// A paint can arrive before init has run, and then nothing is drawn.
			if (Root.TempVar.Pdata == null || gameMsg == null)
				return;

			// 获取预览图
			getBitmap();

			if (bitmap != null)
			{
				// The bitmap is screen-sized, so its scaled width matches the box and ix is 0
				// apart from rounding. For example, a 586 px box and an 800x600 screen give a zoom
				// of 0.7325 and a height of about 439, so iy is 132-439 = -307.
				zoom = (float)pictureBox4.Width / Root.TempVar.Pdata.Screen_hash.Width;
				int ix = (pictureBox4.Width - (int)(bitmap.Width * zoom)) / 2;
				// The preview is bottom-aligned, so the dialogue area stays visible and the top is
				// cropped.
				int iy = pictureBox4.Height - (int)(bitmap.Height * zoom);
				e.Graphics.DrawImage(bitmap, ix, iy, bitmap.Width * zoom, bitmap.Height * zoom);
			}
		}

		/// <summary>
		/// 获取预览图
		/// </summary>
		void getBitmap()
		{
			// The bitmap is created once at screen size and cleared on every paint.
			if (bitmap == null)
				bitmap = new Bitmap(Root.TempVar.Pdata.Screen_hash.Width, Root.TempVar.Pdata.Screen_hash.Height);

			// The Graphics is disposed after each draw, but the bitmap itself is kept between
			// paints.
			Graphics g = Graphics.FromImage(bitmap);
			g.Clear(Color.Transparent);

			// 文本刷新测试
			gameMsg.DrawMain(g, false);

			g.Dispose();
		}

		private void toolCopy_Click(object sender, EventArgs e)
		{
			// With an empty selection the clipboard is left as it was.
			if (rtbText.SelectedText == "") return;
			Clipboard.SetDataObject(rtbText.SelectedText);
		}

		private void toolPaste_Click(object sender, EventArgs e)
		{
			IDataObject iData = Clipboard.GetDataObject();   //利用系统剪贴板类对象获得系统粘贴板中数据  
			// Only Unicode text is pasted; other clipboard formats are ignored.
			if (iData != null && iData.GetDataPresent(DataFormats.UnicodeText)) //当剪贴板内容为文本格式时   
			{
				if (rtbText.SelectedText.Length == 0)
				{
					// Replacing Text moves the caret, so the caret is put back after the pasted
					// text.
					int pos = rtbText.SelectionStart;
					string text = iData.GetData(DataFormats.UnicodeText).ToString();
					rtbText.Text = rtbText.Text.Insert(rtbText.SelectionStart, text);
					rtbText.SelectionStart = pos + text.Length;
				}
				else
					rtbText.SelectedText = iData.GetData(DataFormats.UnicodeText).ToString();   //获取剪贴板中数据，并转换为字符串
			}
		}

		private void toolSelectAll_Click(object sender, EventArgs e)
		{
			rtbText.SelectAll();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Both spinners have Minimum 1 and keep the default Maximum, and both are wired to the
		/// same ValueChanged handler. The preview box's Paint event drives the drawing.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.numericUpDown1 = new NumericUpDown();
			this.label3 = new Label();
			this.numericUpDown2 = new NumericUpDown();
			this.label4 = new Label();
			this.groupBox1 = new GroupBox();
			this.pictureBox4 = new PictureBox();
			this.rtbText = new RichTextBox();
			this.contextMenuStrip1 = new ContextMenuStrip(this.components);
			this.toolCopy = new ToolStripMenuItem();
			this.toolPaste = new ToolStripMenuItem();
			this.toolStripSeparator1 = new ToolStripSeparator();
			this.toolSelectAll = new ToolStripMenuItem();
			this.label5 = new Label();
			this.groupBox2 = new GroupBox();
			this.groupBox3 = new GroupBox();
			this.label9 = new Label();
			this.label8 = new Label();
			this.label2 = new Label();
			this.label7 = new Label();
			this.label10 = new Label();
			this.chbName2 = new CheckBox();
			this.label1 = new Label();
			this.chbName1 = new CheckBox();
			this.label6 = new Label();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown2)).BeginInit();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
			this.contextMenuStrip1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.SuspendLayout();
			// 
			// numericUpDown1
			// 
			this.numericUpDown1.Location = new Point(194, 20);
			this.numericUpDown1.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.numericUpDown1.Name = "numericUpDown1";
			this.numericUpDown1.Size = new Size(56, 21);
			this.numericUpDown1.TabIndex = 4;
			this.numericUpDown1.Value = new decimal(new int[] { 28, 0, 0, 0 });
			this.numericUpDown1.ValueChanged += new EventHandler(this.numericUpDown1_ValueChanged);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new Point(175, 24);
			this.label3.Name = "label3";
			this.label3.Size = new Size(119, 12);
			this.label3.TabIndex = 21;
			this.label3.Text = "每           字换行";
			// 
			// numericUpDown2
			// 
			this.numericUpDown2.Location = new Point(60, 20);
			this.numericUpDown2.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.numericUpDown2.Name = "numericUpDown2";
			this.numericUpDown2.Size = new Size(56, 21);
			this.numericUpDown2.TabIndex = 3;
			this.numericUpDown2.Value = new decimal(new int[] { 3, 0, 0, 0 });
			this.numericUpDown2.ValueChanged += new EventHandler(this.numericUpDown1_ValueChanged);
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new Point(29, 24);
			this.label4.Name = "label4";
			this.label4.Size = new Size(107, 12);
			this.label4.TabIndex = 23;
			this.label4.Text = "每页           行";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.numericUpDown2);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.numericUpDown1);
			this.groupBox1.Controls.Add(this.pictureBox4);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Location = new Point(237, 409);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new Size(638, 191);
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "设置行数和列数";
			// 
			// pictureBox4
			// 
			this.pictureBox4.BackgroundImage = global::MelvoBex.Properties.Resources.back_open;
			this.pictureBox4.BorderStyle = BorderStyle.FixedSingle;
			this.pictureBox4.Cursor = Cursors.SizeAll;
			this.pictureBox4.Location = new Point(30, 46);
			this.pictureBox4.Name = "pictureBox4";
			this.pictureBox4.Size = new Size(586, 132);
			this.pictureBox4.TabIndex = 26;
			this.pictureBox4.TabStop = false;
			this.pictureBox4.Paint += new PaintEventHandler(this.pictureBox1_Paint);
			// 
			// rtbText
			// 
			this.rtbText.BackColor = SystemColors.Info;
			this.rtbText.BorderStyle = BorderStyle.FixedSingle;
			this.rtbText.ContextMenuStrip = this.contextMenuStrip1;
			this.rtbText.ImeMode = ImeMode.On;
			this.rtbText.Location = new Point(19, 40);
			this.rtbText.Name = "rtbText";
			this.rtbText.Size = new Size(834, 345);
			this.rtbText.TabIndex = 1;
			this.rtbText.Text = "";
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] {
			this.toolCopy,
			this.toolPaste,
			this.toolStripSeparator1,
			this.toolSelectAll});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.Size = new Size(146, 76);
			// 
			// toolCopy
			// 
			this.toolCopy.Name = "toolCopy";
			this.toolCopy.ShortcutKeys = Keys.Control | Keys.C;
			this.toolCopy.Size = new Size(145, 22);
			this.toolCopy.Text = "复制";
			this.toolCopy.Click += new EventHandler(this.toolCopy_Click);
			// 
			// toolPaste
			// 
			this.toolPaste.Name = "toolPaste";
			this.toolPaste.ShortcutKeys = Keys.Control | Keys.V;
			this.toolPaste.Size = new Size(145, 22);
			this.toolPaste.Text = "粘贴";
			this.toolPaste.Click += new EventHandler(this.toolPaste_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new Size(142, 6);
			// 
			// toolSelectAll
			// 
			this.toolSelectAll.Name = "toolSelectAll";
			this.toolSelectAll.ShortcutKeys = Keys.Control | Keys.A;
			this.toolSelectAll.Size = new Size(145, 22);
			this.toolSelectAll.Text = "全选";
			this.toolSelectAll.Click += new EventHandler(this.toolSelectAll_Click);
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new Point(20, 20);
			this.label5.Name = "label5";
			this.label5.Size = new Size(413, 12);
			this.label5.TabIndex = 28;
			this.label5.Text = "请将文字粘贴（输入）至文本框中，调整行数和列数，完成后开始文本分析。";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.label5);
			this.groupBox2.Controls.Add(this.rtbText);
			this.groupBox2.Location = new Point(0, 3);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new Size(875, 400);
			this.groupBox2.TabIndex = 0;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "导入文本";
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.label9);
			this.groupBox3.Controls.Add(this.label8);
			this.groupBox3.Controls.Add(this.label2);
			this.groupBox3.Controls.Add(this.label7);
			this.groupBox3.Controls.Add(this.label10);
			this.groupBox3.Controls.Add(this.chbName2);
			this.groupBox3.Controls.Add(this.label1);
			this.groupBox3.Controls.Add(this.chbName1);
			this.groupBox3.Controls.Add(this.label6);
			this.groupBox3.Location = new Point(0, 410);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new Size(231, 190);
			this.groupBox3.TabIndex = 27;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "设置姓名识别";
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.ForeColor = Color.Gray;
			this.label9.Location = new Point(62, 93);
			this.label9.Name = "label9";
			this.label9.Size = new Size(83, 12);
			this.label9.TabIndex = 12;
			this.label9.Text = "今天天气不错~";
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.ForeColor = Color.Gray;
			this.label8.Location = new Point(58, 76);
			this.label8.Name = "label8";
			this.label8.Size = new Size(53, 12);
			this.label8.TabIndex = 11;
			this.label8.Text = "【柳丁】";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.ForeColor = Color.Red;
			this.label2.Location = new Point(77, 142);
			this.label2.Name = "label2";
			this.label2.Size = new Size(29, 12);
			this.label2.TabIndex = 9;
			this.label2.Text = "姓名";
			this.label2.Visible = false;
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new Point(59, 142);
			this.label7.Name = "label7";
			this.label7.Size = new Size(101, 12);
			this.label7.TabIndex = 10;
			this.label7.Text = " [      ] + 换行";
			this.label7.Visible = false;
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.ForeColor = Color.Gray;
			this.label10.Location = new Point(40, 59);
			this.label10.Name = "label10";
			this.label10.Size = new Size(41, 12);
			this.label10.TabIndex = 8;
			this.label10.Text = "例如：";
			// 
			// chbName2
			// 
			this.chbName2.AutoSize = true;
			this.chbName2.BackColor = Color.Transparent;
			this.chbName2.Location = new Point(42, 142);
			this.chbName2.Name = "chbName2";
			this.chbName2.Size = new Size(15, 14);
			this.chbName2.TabIndex = 4;
			this.chbName2.UseVisualStyleBackColor = false;
			this.chbName2.Visible = false;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.ForeColor = Color.Red;
			this.label1.Location = new Point(74, 34);
			this.label1.Name = "label1";
			this.label1.Size = new Size(29, 12);
			this.label1.TabIndex = 1;
			this.label1.Text = "姓名";
			// 
			// chbName1
			// 
			this.chbName1.AutoSize = true;
			this.chbName1.BackColor = Color.Transparent;
			this.chbName1.Checked = true;
			this.chbName1.CheckState = CheckState.Checked;
			this.chbName1.Location = new Point(42, 33);
			this.chbName1.Name = "chbName1";
			this.chbName1.Size = new Size(15, 14);
			this.chbName1.TabIndex = 0;
			this.chbName1.UseVisualStyleBackColor = false;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new Point(59, 34);
			this.label6.Name = "label6";
			this.label6.Size = new Size(101, 12);
			this.label6.TabIndex = 3;
			this.label6.Text = "【     】 + 换行";
			// 
			// MessageInput2_Step_2
			// 
			this.AutoScaleDimensions = new SizeF(6F, 12F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox1);
			this.Name = "MessageInput2_Step_2";
			this.Size = new Size(875, 600);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown2)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
			this.contextMenuStrip1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
