/*
 * A WinForms dialog for editing one line of dialogue. It has a rich text box for the line, a
 * speaker name with a colour, an optional face picture, toolbar menus that insert escape sequences
 * or set speed and position, and a scalable preview in BrowsePic. Nearly every handler forwards to
 * the M_TextInput_F helper, which is given this form in its constructor. The form exposes its
 * controls and its preview state (message, bitmap, zoom, bm_X, bm_Y) as public fields. Handlers
 * that change the preview usually call UpdateBrowsePic or AutoSize and then BrowsePic.Refresh,
 * which raises BrowsePic_Paint and so DrawAll.
 */
using MelvoBex.Control;
using MelvoBex.Control.SystemData;
using MelvoBex.Dialog_F._4;
using MelvoBex.Game;
using MelvoBex.Properties;
using MelvoBex.Root;
using DataStructure;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Button = System.Windows.Forms.Button;

namespace MelvoBex.Dialog._4
{
	/// <summary>
	/// Dialog for editing one line of dialogue. Editing logic lives in M_TextInput_F; this form
	/// mostly forwards control events to it and repaints the preview.
	/// </summary>
	public class M_TextInput : Form
	{
		/// <summary>
		/// Set only in the constructor, after InitializeComponent. In InitializeComponent, values
		/// such as radioButton1.Checked and textMessage1.Text are assigned before their change
		/// handlers are attached, so those assignments never reach this field while it is still
		/// null.
		/// </summary>
		private M_TextInput_F function;

		public EventCommand mainEvent;

		/// <summary>
		/// Built from TempVar.Pdata.System.Talk. showMessage_Click toggles its ShowWin, and
		/// M_TextInput_FormClosed disposes it.
		/// </summary>
		public Game_Message message;

		/// <summary>
		/// Preview canvas at the screen size, or 960x540 when a side is not positive. The zoom and
		/// bm_Y values are derived from it, and it is disposed when the form closes.
		/// </summary>
		public Bitmap bitmap;

		public bool ok = false;

		public bool isChanged = false;

		/// <summary>
		/// Horizontal offset of the scaled bitmap inside BrowsePic. This file leaves it at 0, while
		/// bm_Y is computed at the end of the constructor.
		/// </summary>
		public int bm_X = 0;

		public int bm_Y = 0;

		/// <summary>
		/// Preview scale from bitmap pixels to BrowsePic pixels, never above 1 at construction.
		/// </summary>
		public float zoom;

		/// <summary>
		/// Set to true only on the Ctrl+Enter path, just before EndData. Confirming with button4
		/// leaves it false.
		/// </summary>
		public bool keyEnd = false;

		private bool isCtrl = false;

		private System.ComponentModel.IContainer components = null;

		private Label label1;

		private ToolStripContainer toolStripContainer1;

		private ToolStrip toolStrip1;

		private ToolStripSeparator toolStripSeparator1;

		public RadioButton radioButton2;

		public RadioButton radioButton1;

		public NameFaceColorButton nameFace1;

		public NameFaceColorButton nameFace2;

		public NameFaceColorButton nameFace3;

		public NameFaceColorButton nameFace4;

		public NameFaceColorButton nameFace5;

		public PictureBox nameColor;

		public TextBox name;

		public CheckBox checkBox1;

		private Button button3;

		private Button button4;

		public ToolStripButton showMessage;

		public ToolStripDropDownButton SpeedMain;

		private ToolStripMenuItem Speed0;

		private ToolStripMenuItem Speed1;

		private ToolStripMenuItem Speed2;

		private ToolStripMenuItem Speed3;

		private ToolStripMenuItem Speed4;

		public ToolStripDropDownButton pointMain;

		private ToolStripMenuItem point0;

		private ToolStripMenuItem point1;

		private ToolStripMenuItem point2;

		private ToolStripSeparator toolStripSeparator2;

		public PictureBox picFace;

		public ToolStripSplitButton textColor;

		private ToolStripSeparator toolStripSeparator4;

		public TextMessage textMessage1;

		public Label text_point;

		private ToolStripMenuItem 帧ToolStripMenuItem;

		private ToolStripMenuItem 帧ToolStripMenuItem1;

		private ToolStripSeparator toolStripSeparator3;

		public ToolStripDropDownButton waitTime;

		public ToolTip toolTip1;

		private ToolStripMenuItem 指定停顿时间ToolStripMenuItem;

		private ToolStripMenuItem 等待玩家操作ToolStripMenuItem;

		private ToolStripDropDownButton varString;

		private ToolStripMenuItem 自定义数值ToolStripMenuItem;

		private ToolStripMenuItem 自定义数值二周目ToolStripMenuItem;

		private ToolStripMenuItem 自定义字符ToolStripMenuItem;

		private ToolStripSeparator toolStripSeparator5;

		private ToolStripMenuItem 直接跳过ToolStripMenuItem;

		private Label label2;

		public CheckBox cboSwitchEX;

		private Label label5;

		private Label label4;

		public CheckBox cboBGChange;

		public CheckBox cboShockpeople;

		public CheckBox cboDouble;

		public CheckBox cboChangeXY;

		public TextButton exBGChoose;

		public RadioButton rdbTop;

		public RadioButton rdbBottom;

		public CheckBox cboClickhide;

		public NumericUpDown nudY;

		public NumericUpDown nudX;

		private ToolStripButton face;

		public ComboBox cboShocktype;

		private Label label3;

		public ComboBox nudLayer;

		public GroupBox groupBox2;

		public Panel facePanel;

		public Button btnBrowse;

		public Button button1;

		public CheckBox FilmSubtitleCheckBox;

		public Button SetFilmInfoButton;

		private Panel panel1;

		public Button btnNarrow;

		public Button btnEnlarge;

		public PictureBox BrowsePic;

		/// <summary>
		/// The user32 SendMessage import. It is used only by richTextBox1_KeyDown to send message
		/// 11 to textMessage1.
		/// </summary>
		[DllImport("user32", EntryPoint = "SendMessage")]
		private static extern int SendMessage(IntPtr hwnd, int wMsg, int wParam, IntPtr lParam);

		/// <summary>
		/// The ec and deep arguments are passed unchanged to function.Init. The steps before the
		/// helper exists (designer setup, message, bitmap, zoom) must stay ahead of its creation.
		/// </summary>
		public M_TextInput(EventCommand ec, int deep)
		{

			InitializeComponent();
			message = new Game_Message(TempVar.Pdata.System.Talk);
			// A screen size with a zero or negative side falls back to 960x540, so the Bitmap
			// constructor always gets positive dimensions.
			if (TempVar.Pdata.Screen_hash.Width > 0 && TempVar.Pdata.Screen_hash.Height > 0)
				bitmap = new Bitmap(TempVar.Pdata.Screen_hash.Width, TempVar.Pdata.Screen_hash.Height);
			else
				bitmap = new Bitmap(960, 540);
			// Example: a 694-pixel-wide preview and a 960-pixel bitmap give zoom ≈ 0.723; a
			// 640-pixel bitmap would give 1.08, which is capped to 1.
			zoom = (float)BrowsePic.Width / (float)bitmap.Width;
			if (zoom > 1.0)
			{
				zoom = 1f;
			}
			// The helper is created only after bitmap and zoom are set. The bm_Y line below reads
			// its wheelChangeScale, so it must come after this.
			function = new M_TextInput_F(this);
			// ChangeTalkWin and AutoSize run after Init, so they work on whatever state Init has
			// loaded from ec.
			function.Init(ec, deep);
			textMessage1.Focus();
			// The paste handler is attached after Init, so any text Init places in the box does
			// not go through textMessage1_OnPasted.
			textMessage1.OnPasted += textMessage1_OnPasted;
			function.ChangeTalkWin();
			function.AutoSize();
			// Vertical offset of the scaled bitmap inside the preview. Example: 203 - 540 × 0.723
			// ≈ -187 before wheelChangeScale is applied. A negative value means the scaled image
			// is taller than the box.
			bm_Y = (int)((float)((float)BrowsePic.Height - (float)((float)bitmap.Height * zoom)) * function.wheelChangeScale);
			// Records the starting offsets as the baseline for the first drag.
			function.getBeforeXYWH();
		}

		private void textMessage1_OnPasted(object sender, EventArgs e)
		{
			// The caret is saved first and restored after the two calls, so it stays where the
			// paste left it even if they change the selection.
			int start = textMessage1.SelectionStart;
			function.TextPoint();
			function.TextInput();
			textMessage1.SelectionStart = start;
		}

		private void browse_Click(object sender, EventArgs e)
		{
			function.BrowseMessage();
		}

		private void toolStripSplitButton1_ButtonClick(object sender, EventArgs e)
		{
			// Only the button half of the split button is wired, and textColor has no drop-down
			// items. Each click passes Color.Black with fromeffect set to false.
			function.SetTextColor(Color.Black, fromeffect: false);
		}

		private void checkBox1_CheckedChanged(object sender, EventArgs e)
		{
			function.changeMood();
		}

		private void richTextBox1_TextChanged(object sender, EventArgs e)
		{
			function.TextInput();
		}

		private void nameColor_Click(object sender, EventArgs e)
		{
			function.SetNameColor();
		}

		private void button4_Click(object sender, EventArgs e)
		{
			function.EndData();
		}

		private void radioButton1_CheckedChanged(object sender, EventArgs e)
		{
			// Only radioButton1 has a handler. Choosing radioButton2 unchecks it, so this handler
			// still runs and sets IsFaceLeft to false.
			function.IsFaceLeft = radioButton1.Checked;
			function.UpdateBrowsePic();
			BrowsePic.Refresh();
		}

		/// <summary>
		/// Example: clicking Speed2 (Tag "2") sets TalkSpeed to 2, sets the label to "语速 - " +
		/// speedMsg[2], and copies 2 into function.user.Speed.
		/// </summary>
		private void Speed_Click(object sender, EventArgs e)
		{
			// The menu Tag strings "0"–"4" are used directly as indexes into speedMsg; a new speed
			// item needs a matching entry there.
			function.TalkSpeed = Convert.ToInt32(((ToolStripMenuItem)sender).Tag);
			SpeedMain.Text = "语速 - " + function.speedMsg[function.TalkSpeed];
			function.user.Speed = function.TalkSpeed;
		}

		/// <summary>
		/// Unlike Speed_Click, the chosen position is not copied to function.user. Example: point0
		/// (Tag "0") gives TalkPoint 0 and the label text from pointMsg[0].
		/// </summary>
		private void point_Click(object sender, EventArgs e)
		{
			// The Tags "0"–"2" index pointMsg in the same way.
			function.TalkPoint = Convert.ToInt32(((ToolStripMenuItem)sender).Tag);
			pointMain.Text = "对话框位置 - " + function.pointMsg[function.TalkPoint];
		}

		/// <summary>
		/// Example: if IsShowMessage was false it becomes true, the button shows msg_01,
		/// message.ShowWin becomes true, and the preview repaints. A second click reverses all
		/// three.
		/// </summary>
		private void showMessage_Click(object sender, EventArgs e)
		{
			function.IsShowMessage = !function.IsShowMessage;
			showMessage.Image = (function.IsShowMessage ? Resources.msg_01 : Resources.msg_02);
			message.ShowWin = function.IsShowMessage;
			BrowsePic.Refresh();
		}

		/// <summary>
		/// Wired to button1, the 清空 button. After Clear, the preview is rebuilt and repainted so it
		/// matches the emptied state.
		/// </summary>
		private void button2_Click(object sender, EventArgs e)
		{
			function.Clear();
			function.UpdateBrowsePic();
			BrowsePic.Refresh();
		}

		/// <summary>
		/// Each waitN handler is bound in InitializeComponent to one item of the waitTime menu.
		/// This one is bound to 停顿5帧 and passes the literal two-character sequence.
		/// </summary>
		private void wait1_Click(object sender, EventArgs e)
		{
			function.InsertText("\\.");
		}

		private void wait2_Click(object sender, EventArgs e)
		{
			function.InsertText("\\|");
		}

		/// <summary>
		/// Bound to 指定停顿时间. Unlike the fixed sequences, it goes through InsertValue with the key
		/// "w".
		/// </summary>
		private void wait3_Click(object sender, EventArgs e)
		{
			function.InsertValue("w");
		}

		private void wait4_Click(object sender, EventArgs e)
		{
			function.InsertText("\\>");
		}

		private void wait5_Click(object sender, EventArgs e)
		{
			function.InsertText("\\=");
		}

		/// <summary>
		/// The var1, var2 and var3 handlers are bound to the three varString items (显示数值,
		/// 显示数值(二周目), 显示字符) and pass "v", "x" and "t" to InsertValue.
		/// </summary>
		private void var1_Click(object sender, EventArgs e)
		{
			function.InsertValue("v");
		}

		private void var2_Click(object sender, EventArgs e)
		{
			function.InsertValue("x");
		}

		private void var3_Click(object sender, EventArgs e)
		{
			function.InsertValue("t");
		}

		/// <summary>
		/// All preview drawing happens here. Every BrowsePic.Refresh in this form ends up in
		/// DrawAll with the control's Graphics.
		/// </summary>
		private void BrowsePic_Paint(object sender, PaintEventArgs e)
		{
			function.DrawAll(e.Graphics);
		}

		/// <summary>
		/// Runs on every caret move or selection change in textMessage1, including those caused by
		/// typing.
		/// </summary>
		private void richTextBox1_SelectionChanged(object sender, EventArgs e)
		{
			function.TextIndex();
		}

		private void name_TextChanged(object sender, EventArgs e)
		{
			function.NameInput();
		}

		private void nameFace_buttonClick(object o, EventArgs e)
		{
			nameColor.BackColor = ((NameFaceColorButton)o).getColor();
			// Setting name.Text raises name_TextChanged, which runs NameInput; the colour is set
			// first so it is already in place then.
			name.Text = ((NameFaceColorButton)o).getText();
		}

		/// <summary>
		/// button3 is also the form's CancelButton with DialogResult.Cancel, so pressing Esc
		/// reaches the same close.
		/// </summary>
		private void button3_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void pictureBox1_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			// The face is updated before the preview is rebuilt and resized, and the repaint comes
			// last.
			function.SetFace();
			function.UpdateBrowsePic();
			function.AutoSize();
			BrowsePic.Refresh();
		}

		private void richTextBox1_KeyDown(object sender, KeyEventArgs e)
		{
			// Ctrl is tracked by a flag because KeyUp clears it on any key release. Ctrl+Enter
			// confirms only if a Ctrl KeyDown came after the last key-up.
			if (e.KeyCode == Keys.Control || e.KeyCode == Keys.ControlKey)
			{
				isCtrl = true;
			}
			if (isCtrl && e.KeyCode == Keys.Return)
			{
				// Message 11 is WM_SETREDRAW; a wParam of 0 turns off redrawing of the text box
				// before the data is finalised.
				SendMessage(textMessage1.Handle, 11, 0, IntPtr.Zero);
				textMessage1.IsUpdate = false;
				keyEnd = true;
				function.EndData();
			}
		}

		private void richTextBox1_KeyUp(object sender, KeyEventArgs e)
		{
			isCtrl = false;
		}

		private void text_point_MouseDown(object sender, MouseEventArgs e)
		{
			function.StartMovePoint(e);
			// MouseMove is attached only while the button is down and detached on MouseUp, so
			// hovering alone never moves the point.
			text_point.MouseMove += text_point_MouseMove;
		}

		private void text_point_MouseMove(object sender, MouseEventArgs e)
		{
			function.MoveingPoint(e);
		}

		private void text_point_MouseUp(object sender, MouseEventArgs e)
		{
			text_point.MouseMove -= text_point_MouseMove;
		}

		/// <summary>
		/// The double-click runs TextPoint, clears the system clipboard, and records one step of
		/// the zd自动换行 achievement value.
		/// </summary>
		private void text_point_DoubleClick(object sender, EventArgs e)
		{
			function.TextPoint();
			Clipboard.Clear();
			UserClass.AddAchievementValue(UserClass.a成就变量.zd自动换行);
		}

		/// <summary>
		/// Hover calls mouseHover and leaving calls mouseMove. The helper names do not match the
		/// events, so they are kept as they stand.
		/// </summary>
		private void textMessage1_MouseHover(object sender, EventArgs e)
		{
			function.mouseHover();
		}

		private void textMessage1_MouseLeave(object sender, EventArgs e)
		{
			function.mouseMove();
		}

		private void M_TextInput_FormClosed(object sender, FormClosedEventArgs e)
		{
			// The form owns message and bitmap and releases them here. The Dispose override below
			// frees only the designer components.
			message.dispose();
			bitmap.Dispose();
		}

		private void Effect0_Click(object sender, EventArgs e)
		{
			function.clickAddBorder();
		}

		private void Effect1_Click(object sender, EventArgs e)
		{
			function.clickAddShadow();
		}

		/// <summary>
		/// cboSwitchEX is the 高级 check box. It sits outside groupBox2, which starts hidden at
		/// nearly the same place as BrowsePic.
		/// </summary>
		private void cboSwitchEX_CheckedChanged(object sender, EventArgs e)
		{
			function.SwitchEXTextInput();
		}

		private void cboBGChange_CheckedChanged(object sender, EventArgs e)
		{
			function.isBGChange(sender, e);
		}

		private void cboShockpeople_CheckedChanged(object sender, EventArgs e)
		{
			if (((CheckBox)sender).Checked)
			{
				// The "无" item exists only while the box is unchecked; checking removes it and
				// selects the first remaining item if there is one.
				nudLayer.Items.Remove("无");
				if (nudLayer.Items.Count > 0)
				{
					nudLayer.SelectedIndex = 0;
				}
				label2.Enabled = true;
				nudLayer.Enabled = true;
			}
			else
			{
				// Each uncheck adds "无" again. This matches the single Remove on check only while
				// the two events alternate.
				nudLayer.Items.Add("无");
				nudLayer.SelectedItem = "无";
				label2.Enabled = false;
				nudLayer.Enabled = false;
			}
		}

		private void cboDouble_CheckedChanged(object sender, EventArgs e)
		{
			if (((CheckBox)sender).Checked)
			{
				rdbTop.Checked = true;
				rdbTop.Enabled = true;
				rdbBottom.Enabled = true;
				cboClickhide.Enabled = true;
				return;
			}
			// Unchecking resets these options to top and not-hide before disabling them, so
			// disabled controls never keep a stale choice.
			rdbTop.Checked = true;
			rdbBottom.Checked = false;
			cboClickhide.Checked = false;
			rdbTop.Enabled = false;
			rdbBottom.Enabled = false;
			cboClickhide.Enabled = false;
		}

		/// <summary>
		/// Unlike cboDouble, unchecking only disables the controls. The nudX and nudY values stay
		/// as they were, within the designer range of -999 to 999.
		/// </summary>
		private void cboChangeXY_CheckedChanged(object sender, EventArgs e)
		{
			if (((CheckBox)sender).Checked)
			{
				nudX.Enabled = true;
				nudY.Enabled = true;
				label4.Enabled = true;
				label5.Enabled = true;
			}
			else
			{
				nudX.Enabled = false;
				nudY.Enabled = false;
				label4.Enabled = false;
				label5.Enabled = false;
			}
		}

		/// <summary>
		/// facePanel starts hidden. This toggle is the only place in the form that shows it.
		/// </summary>
		private void face_Click(object sender, EventArgs e)
		{
			facePanel.Visible = !facePanel.Visible;
		}

		/// <summary>
		/// Runs the same ChangeTalkWin, AutoSize and repaint sequence as the end of the constructor
		/// once a new background text has been set.
		/// </summary>
		private void exBGChoose_TextSetOver(object sender, EventArgs e)
		{
			function.ChangeTalkWin();
			function.AutoSize();
			BrowsePic.Refresh();
		}

		private void FileSubtitleCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			function.FileSubtitleCheckBox_CheckChanged(sender, e);
		}

		private void SetFilmInfoButton_Click(object sender, EventArgs e)
		{
			function.SetFilmInfoButton_Click(sender, e);
		}

		private void SetFilmInfoControl()
		{
			SetFilmInfoButton.Visible = FilmSubtitleCheckBox.Checked;
		}

		/// <summary>
		/// This Click handler and FilmSubtitleCheckBox_CheckedChanged are both wired. A mouse click
		/// on a CheckBox raises CheckedChanged first and then Click, so the helper sees both calls
		/// in that order.
		/// </summary>
		private void FilmSubtitleCheckBox_Click(object sender, EventArgs e)
		{
			function.FilmSubtitleCheckBox_Clicked(sender, e);
		}

		/// <summary>
		/// This is the handler the designer wires. Like FileSubtitleCheckBox_CheckedChanged, it
		/// calls FileSubtitleCheckBox_CheckChanged.
		/// </summary>
		private void FilmSubtitleCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			function.FileSubtitleCheckBox_CheckChanged(sender, e);
		}

		private void BrowsePic_MouseEnter(object sender, EventArgs e)
		{
			// Focus is taken on enter because wheel messages go to the focused control; without it
			// BrowsePic_MouseWheel would not fire.
			BrowsePic.Focus();
			this.Cursor = Cursors.SizeAll;
		}

		private void BrowsePic_MouseLeave(object sender, EventArgs e)
		{
			this.Cursor = Cursors.Default;
		}

		private void BrowsePic_MouseWheel(object sender, MouseEventArgs e)
		{
			function.BrowsePicMouseWheel(sender, e);
		}

		/// <summary>
		/// Wired to btnEnlarge (＋). labNarrow_Click is wired to btnNarrow (-), and both resize
		/// through the helper.
		/// </summary>
		private void labEnlarge_Click(object sender, EventArgs e)
		{
			function.labEnlargeClick(sender, e);
		}

		private void labNarrow_Click(object sender, EventArgs e)
		{
			function.labNarrowClick(sender, e);
		}

		/// <summary>
		/// Focus is taken again on press, so wheel zoom keeps working after a click even if focus
		/// moved away since MouseEnter.
		/// </summary>
		private void BrowsePic_MouseDown(object sender, MouseEventArgs e)
		{
			BrowsePic.Focus();
			function.mouseDown(e);
		}

		/// <summary>
		/// Forwarded on every move over BrowsePic. BrowsePic_MouseUp clears function.moveIng, which
		/// ends the drag started through mouseDown.
		/// </summary>
		private void BrowsePic_MouseMove(object sender, MouseEventArgs e)
		{
			function.BrowsePicMouseMove(sender, e);
		}

		private void BrowsePic_MouseUp(object sender, MouseEventArgs e)
		{
			// Ending the drag stores the current offsets as the baseline for the next drag.
			function.moveIng = false;
			function.getBeforeXYWH();
		}

		/// <summary>
		/// picFace draws through drawFace. Moving over it, leaving it, clicking it and
		/// double-clicking it each call a separate helper method.
		/// </summary>
		private void pictureBox1_Paint(object sender, PaintEventArgs e)
		{
			function.drawFace(e);
		}

		private void pictureBox1_MouseEnter(object sender, EventArgs e)
		{
		}

		private void pictureBox1_MouseLeave(object sender, EventArgs e)
		{
			function.mouseLeaveFace();
		}

		private void pictureBox1_MouseMove(object sender, MouseEventArgs e)
		{
			function.mouseMoveFace(e);
		}

		private void picFace_Click(object sender, EventArgs e)
		{
			function.clickFace();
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
		/// Designer layout. AutoScaleMode is None, so BrowsePic keeps its 694x203 size and the
		/// constructor's zoom and bm_Y use those raw pixels. The Speed and point menu items carry
		/// Tag strings "0"–"4" and "0"–"2", which their handlers convert to indexes. KeyPreview is
		/// on, but the Ctrl+Enter handling is attached to textMessage1 only.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MelvoBex.Dialog._4.M_TextInput));
			this.radioButton2 = new System.Windows.Forms.RadioButton();
			this.radioButton1 = new System.Windows.Forms.RadioButton();
			this.label1 = new System.Windows.Forms.Label();
			this.name = new System.Windows.Forms.TextBox();
			this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
			this.facePanel = new System.Windows.Forms.Panel();
			this.picFace = new System.Windows.Forms.PictureBox();
			this.textMessage1 = new MelvoBex.Control.TextMessage(this.components);
			this.panel1 = new System.Windows.Forms.Panel();
			this.text_point = new System.Windows.Forms.Label();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.textColor = new System.Windows.Forms.ToolStripSplitButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.waitTime = new System.Windows.Forms.ToolStripDropDownButton();
			this.帧ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.帧ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.指定停顿时间ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.直接跳过ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.等待玩家操作ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.varString = new System.Windows.Forms.ToolStripDropDownButton();
			this.自定义数值ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.自定义数值二周目ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.自定义字符ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.SpeedMain = new System.Windows.Forms.ToolStripDropDownButton();
			this.Speed0 = new System.Windows.Forms.ToolStripMenuItem();
			this.Speed1 = new System.Windows.Forms.ToolStripMenuItem();
			this.Speed2 = new System.Windows.Forms.ToolStripMenuItem();
			this.Speed3 = new System.Windows.Forms.ToolStripMenuItem();
			this.Speed4 = new System.Windows.Forms.ToolStripMenuItem();
			this.pointMain = new System.Windows.Forms.ToolStripDropDownButton();
			this.point0 = new System.Windows.Forms.ToolStripMenuItem();
			this.point1 = new System.Windows.Forms.ToolStripMenuItem();
			this.point2 = new System.Windows.Forms.ToolStripMenuItem();
			this.showMessage = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.face = new System.Windows.Forms.ToolStripButton();
			this.button3 = new System.Windows.Forms.Button();
			this.button4 = new System.Windows.Forms.Button();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.nameColor = new System.Windows.Forms.PictureBox();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.btnBrowse = new System.Windows.Forms.Button();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.SetFilmInfoButton = new System.Windows.Forms.Button();
			this.FilmSubtitleCheckBox = new System.Windows.Forms.CheckBox();
			this.nudLayer = new System.Windows.Forms.ComboBox();
			this.nudY = new System.Windows.Forms.NumericUpDown();
			this.label5 = new System.Windows.Forms.Label();
			this.nudX = new System.Windows.Forms.NumericUpDown();
			this.label4 = new System.Windows.Forms.Label();
			this.cboChangeXY = new System.Windows.Forms.CheckBox();
			this.cboClickhide = new System.Windows.Forms.CheckBox();
			this.cboShocktype = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.rdbBottom = new System.Windows.Forms.RadioButton();
			this.rdbTop = new System.Windows.Forms.RadioButton();
			this.exBGChoose = new MelvoBex.Control.SystemData.TextButton();
			this.cboDouble = new System.Windows.Forms.CheckBox();
			this.cboShockpeople = new System.Windows.Forms.CheckBox();
			this.cboBGChange = new System.Windows.Forms.CheckBox();
			this.cboSwitchEX = new System.Windows.Forms.CheckBox();
			this.button1 = new System.Windows.Forms.Button();
			this.btnNarrow = new System.Windows.Forms.Button();
			this.btnEnlarge = new System.Windows.Forms.Button();
			this.nameFace5 = new MelvoBex.Control.NameFaceColorButton();
			this.nameFace4 = new MelvoBex.Control.NameFaceColorButton();
			this.nameFace3 = new MelvoBex.Control.NameFaceColorButton();
			this.nameFace2 = new MelvoBex.Control.NameFaceColorButton();
			this.nameFace1 = new MelvoBex.Control.NameFaceColorButton();
			this.BrowsePic = new System.Windows.Forms.PictureBox();
			this.toolStripContainer1.ContentPanel.SuspendLayout();
			this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
			this.toolStripContainer1.SuspendLayout();
			this.facePanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picFace)).BeginInit();
			this.toolStrip1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nameColor)).BeginInit();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudY)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudX)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.BrowsePic)).BeginInit();
			this.SuspendLayout();
			// radioButton2
			this.radioButton2.AutoSize = true;
			this.radioButton2.Location = new System.Drawing.Point(65, 5);
			this.radioButton2.Name = "radioButton2";
			this.radioButton2.Size = new System.Drawing.Size(35, 16);
			this.radioButton2.TabIndex = 1;
			this.radioButton2.Text = "右";
			this.radioButton2.UseVisualStyleBackColor = true;
			// radioButton1
			this.radioButton1.AutoSize = true;
			this.radioButton1.Checked = true;
			this.radioButton1.Location = new System.Drawing.Point(20, 5);
			this.radioButton1.Name = "radioButton1";
			this.radioButton1.Size = new System.Drawing.Size(35, 16);
			this.radioButton1.TabIndex = 0;
			this.radioButton1.TabStop = true;
			this.radioButton1.Text = "左";
			this.radioButton1.UseVisualStyleBackColor = true;
			this.radioButton1.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
			// label1
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(65, 12);
			this.label1.TabIndex = 3;
			this.label1.Text = "角色名称：";
			// name
			this.name.Location = new System.Drawing.Point(40, 26);
			this.name.Name = "name";
			this.name.Size = new System.Drawing.Size(140, 21);
			this.name.TabIndex = 3;
			this.name.TextChanged += new System.EventHandler(this.name_TextChanged);
			// toolStripContainer1.ContentPanel
			this.toolStripContainer1.ContentPanel.BackColor = System.Drawing.SystemColors.Control;
			this.toolStripContainer1.ContentPanel.Controls.Add(this.facePanel);
			this.toolStripContainer1.ContentPanel.Controls.Add(this.textMessage1);
			this.toolStripContainer1.ContentPanel.Controls.Add(this.panel1);
			this.toolStripContainer1.ContentPanel.Controls.Add(this.text_point);
			this.toolStripContainer1.ContentPanel.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
			this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(693, 177);
			this.toolStripContainer1.Location = new System.Drawing.Point(12, 53);
			this.toolStripContainer1.Name = "toolStripContainer1";
			this.toolStripContainer1.Size = new System.Drawing.Size(693, 202);
			this.toolStripContainer1.TabIndex = 1;
			this.toolStripContainer1.Text = "toolStripContainer1";
			// toolStripContainer1.TopToolStripPanel
			this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStrip1);
			// facePanel
			this.facePanel.BackColor = System.Drawing.SystemColors.Control;
			this.facePanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.facePanel.Controls.Add(this.radioButton2);
			this.facePanel.Controls.Add(this.picFace);
			this.facePanel.Controls.Add(this.radioButton1);
			this.facePanel.Location = new System.Drawing.Point(583, 1);
			this.facePanel.Name = "facePanel";
			this.facePanel.Size = new System.Drawing.Size(110, 162);
			this.facePanel.TabIndex = 6;
			this.facePanel.Visible = false;
			// picFace
			this.picFace.BackgroundImage = global::MelvoBex.Properties.Resources.back_open;
			this.picFace.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.picFace.Location = new System.Drawing.Point(-1, 25);
			this.picFace.Name = "picFace";
			this.picFace.Size = new System.Drawing.Size(110, 136);
			this.picFace.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.picFace.TabIndex = 0;
			this.picFace.TabStop = false;
			this.picFace.Click += new System.EventHandler(this.picFace_Click);
			this.picFace.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox1_Paint);
			this.picFace.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDoubleClick);
			this.picFace.MouseLeave += new System.EventHandler(this.pictureBox1_MouseLeave);
			this.picFace.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseMove);
			// textMessage1
			this.textMessage1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textMessage1.Location = new System.Drawing.Point(1, 3);
			this.textMessage1.Name = "textMessage1";
			this.textMessage1.Size = new System.Drawing.Size(689, 159);
			this.textMessage1.TabIndex = 1;
			this.textMessage1.Text = "";
			this.textMessage1.SelectionChanged += new System.EventHandler(this.richTextBox1_SelectionChanged);
			this.textMessage1.TextChanged += new System.EventHandler(this.richTextBox1_TextChanged);
			this.textMessage1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.richTextBox1_KeyDown);
			this.textMessage1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.richTextBox1_KeyUp);
			this.textMessage1.MouseLeave += new System.EventHandler(this.textMessage1_MouseLeave);
			this.textMessage1.MouseHover += new System.EventHandler(this.textMessage1_MouseHover);
			// panel1
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Location = new System.Drawing.Point(0, 1);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(693, 162);
			this.panel1.TabIndex = 7;
			// text_point
			this.text_point.AutoSize = true;
			this.text_point.Cursor = System.Windows.Forms.Cursors.SizeAll;
			this.text_point.Location = new System.Drawing.Point(475, 165);
			this.text_point.Name = "text_point";
			this.text_point.Size = new System.Drawing.Size(89, 12);
			this.text_point.TabIndex = 3;
			this.text_point.Text = "▲拖拽自动换行";
			this.text_point.DoubleClick += new System.EventHandler(this.text_point_DoubleClick);
			this.text_point.MouseDown += new System.Windows.Forms.MouseEventHandler(this.text_point_MouseDown);
			this.text_point.MouseUp += new System.Windows.Forms.MouseEventHandler(this.text_point_MouseUp);
			// toolStrip1
			this.toolStrip1.CanOverflow = false;
			this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
			this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.textColor,
            this.toolStripSeparator1,
            this.waitTime,
            this.toolStripSeparator2,
            this.varString,
            this.toolStripSeparator3,
            this.SpeedMain,
            this.pointMain,
            this.showMessage,
            this.toolStripSeparator4,
            this.toolStripSeparator5,
            this.face});
			this.toolStrip1.Location = new System.Drawing.Point(0, 0);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.ShowItemToolTips = false;
			this.toolStrip1.Size = new System.Drawing.Size(693, 25);
			this.toolStrip1.Stretch = true;
			this.toolStrip1.TabIndex = 9;
			// textColor
			this.textColor.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.textColor.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.textColor.Name = "textColor";
			this.textColor.Size = new System.Drawing.Size(72, 22);
			this.textColor.Text = "文字颜色";
			this.textColor.ButtonClick += new System.EventHandler(this.toolStripSplitButton1_ButtonClick);
			// toolStripSeparator1
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
			// waitTime
			this.waitTime.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.waitTime.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.帧ToolStripMenuItem,
            this.帧ToolStripMenuItem1,
            this.指定停顿时间ToolStripMenuItem,
            this.直接跳过ToolStripMenuItem,
            this.等待玩家操作ToolStripMenuItem});
			this.waitTime.Image = ((System.Drawing.Image)(resources.GetObject("waitTime.Image")));
			this.waitTime.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.waitTime.Name = "waitTime";
			this.waitTime.Size = new System.Drawing.Size(69, 22);
			this.waitTime.Text = "文字效果";
			// 帧ToolStripMenuItem
			this.帧ToolStripMenuItem.Name = "帧ToolStripMenuItem";
			this.帧ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
			this.帧ToolStripMenuItem.Text = "停顿5帧";
			this.帧ToolStripMenuItem.Click += new System.EventHandler(this.wait1_Click);
			// 帧ToolStripMenuItem1
			this.帧ToolStripMenuItem1.Name = "帧ToolStripMenuItem1";
			this.帧ToolStripMenuItem1.Size = new System.Drawing.Size(148, 22);
			this.帧ToolStripMenuItem1.Text = "停顿10帧";
			this.帧ToolStripMenuItem1.Click += new System.EventHandler(this.wait2_Click);
			// 指定停顿时间ToolStripMenuItem
			this.指定停顿时间ToolStripMenuItem.Name = "指定停顿时间ToolStripMenuItem";
			this.指定停顿时间ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
			this.指定停顿时间ToolStripMenuItem.Text = "指定停顿时间";
			this.指定停顿时间ToolStripMenuItem.Click += new System.EventHandler(this.wait3_Click);
			// 直接跳过ToolStripMenuItem
			this.直接跳过ToolStripMenuItem.Name = "直接跳过ToolStripMenuItem";
			this.直接跳过ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
			this.直接跳过ToolStripMenuItem.Text = "跳过本次对话";
			this.直接跳过ToolStripMenuItem.Click += new System.EventHandler(this.wait4_Click);
			// 等待玩家操作ToolStripMenuItem
			this.等待玩家操作ToolStripMenuItem.Name = "等待玩家操作ToolStripMenuItem";
			this.等待玩家操作ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
			this.等待玩家操作ToolStripMenuItem.Text = "等待玩家操作";
			this.等待玩家操作ToolStripMenuItem.Click += new System.EventHandler(this.wait5_Click);
			// toolStripSeparator2
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
			// varString
			this.varString.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.varString.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.自定义数值ToolStripMenuItem,
            this.自定义数值二周目ToolStripMenuItem,
            this.自定义字符ToolStripMenuItem});
			this.varString.Image = ((System.Drawing.Image)(resources.GetObject("varString.Image")));
			this.varString.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.varString.Name = "varString";
			this.varString.Size = new System.Drawing.Size(69, 22);
			this.varString.Text = "数值字符";
			// 自定义数值ToolStripMenuItem
			this.自定义数值ToolStripMenuItem.Name = "自定义数值ToolStripMenuItem";
			this.自定义数值ToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
			this.自定义数值ToolStripMenuItem.Text = "显示数值";
			this.自定义数值ToolStripMenuItem.Click += new System.EventHandler(this.var1_Click);
			// 自定义数值二周目ToolStripMenuItem
			this.自定义数值二周目ToolStripMenuItem.Name = "自定义数值二周目ToolStripMenuItem";
			this.自定义数值二周目ToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
			this.自定义数值二周目ToolStripMenuItem.Text = "显示数值(二周目)";
			this.自定义数值二周目ToolStripMenuItem.Click += new System.EventHandler(this.var2_Click);
			// 自定义字符ToolStripMenuItem
			this.自定义字符ToolStripMenuItem.Name = "自定义字符ToolStripMenuItem";
			this.自定义字符ToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
			this.自定义字符ToolStripMenuItem.Text = "显示字符";
			this.自定义字符ToolStripMenuItem.Click += new System.EventHandler(this.var3_Click);
			// toolStripSeparator3
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
			// SpeedMain
			this.SpeedMain.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Speed0,
            this.Speed1,
            this.Speed2,
            this.Speed3,
            this.Speed4});
			this.SpeedMain.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.SpeedMain.Name = "SpeedMain";
			this.SpeedMain.Size = new System.Drawing.Size(82, 22);
			this.SpeedMain.Text = "语速 - 正常";
			// Speed0
			this.Speed0.Name = "Speed0";
			this.Speed0.Size = new System.Drawing.Size(100, 22);
			this.Speed0.Tag = "0";
			this.Speed0.Text = "极快";
			this.Speed0.Click += new System.EventHandler(this.Speed_Click);
			// Speed1
			this.Speed1.Name = "Speed1";
			this.Speed1.Size = new System.Drawing.Size(100, 22);
			this.Speed1.Tag = "1";
			this.Speed1.Text = "很快";
			this.Speed1.Click += new System.EventHandler(this.Speed_Click);
			// Speed2
			this.Speed2.Name = "Speed2";
			this.Speed2.Size = new System.Drawing.Size(100, 22);
			this.Speed2.Tag = "2";
			this.Speed2.Text = "一般";
			this.Speed2.Click += new System.EventHandler(this.Speed_Click);
			// Speed3
			this.Speed3.Name = "Speed3";
			this.Speed3.Size = new System.Drawing.Size(100, 22);
			this.Speed3.Tag = "3";
			this.Speed3.Text = "较慢";
			this.Speed3.Click += new System.EventHandler(this.Speed_Click);
			// Speed4
			this.Speed4.Name = "Speed4";
			this.Speed4.Size = new System.Drawing.Size(100, 22);
			this.Speed4.Tag = "4";
			this.Speed4.Text = "极慢";
			this.Speed4.Click += new System.EventHandler(this.Speed_Click);
			// pointMain
			this.pointMain.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.point0,
            this.point1,
            this.point2});
			this.pointMain.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.pointMain.Name = "pointMain";
			this.pointMain.Size = new System.Drawing.Size(106, 22);
			this.pointMain.Text = "对话框位置 - 下";
			// point0
			this.point0.Name = "point0";
			this.point0.Size = new System.Drawing.Size(88, 22);
			this.point0.Tag = "0";
			this.point0.Text = "上";
			this.point0.Click += new System.EventHandler(this.point_Click);
			// point1
			this.point1.Name = "point1";
			this.point1.Size = new System.Drawing.Size(88, 22);
			this.point1.Tag = "1";
			this.point1.Text = "中";
			this.point1.Click += new System.EventHandler(this.point_Click);
			// point2
			this.point2.Name = "point2";
			this.point2.Size = new System.Drawing.Size(88, 22);
			this.point2.Tag = "2";
			this.point2.Text = "下";
			this.point2.Click += new System.EventHandler(this.point_Click);
			// showMessage
			this.showMessage.Image = ((System.Drawing.Image)(resources.GetObject("showMessage.Image")));
			this.showMessage.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.showMessage.Name = "showMessage";
			this.showMessage.Size = new System.Drawing.Size(88, 22);
			this.showMessage.Text = "显示对话框";
			this.showMessage.Click += new System.EventHandler(this.showMessage_Click);
			// toolStripSeparator4
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
			// toolStripSeparator5
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
			this.toolStripSeparator5.Visible = false;
			// face
			this.face.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.face.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.face.Image = ((System.Drawing.Image)(resources.GetObject("face.Image")));
			this.face.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.face.Name = "face";
			this.face.Size = new System.Drawing.Size(36, 22);
			this.face.Text = "头像";
			this.face.Click += new System.EventHandler(this.face_Click);
			// button3
			this.button3.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button3.Location = new System.Drawing.Point(630, 257);
			this.button3.Name = "button3";
			this.button3.Size = new System.Drawing.Size(75, 23);
			this.button3.TabIndex = 21;
			this.button3.Text = "取消";
			this.button3.UseVisualStyleBackColor = true;
			this.button3.Click += new System.EventHandler(this.button3_Click);
			// button4
			this.button4.Location = new System.Drawing.Point(547, 257);
			this.button4.Name = "button4";
			this.button4.Size = new System.Drawing.Size(75, 23);
			this.button4.TabIndex = 2;
			this.button4.Text = "确定";
			this.button4.UseVisualStyleBackColor = true;
			this.button4.Click += new System.EventHandler(this.button4_Click);
			// checkBox1
			this.checkBox1.AutoSize = true;
			this.checkBox1.Location = new System.Drawing.Point(670, 28);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new System.Drawing.Size(36, 16);
			this.checkBox1.TabIndex = 12;
			this.checkBox1.Text = "源";
			this.checkBox1.UseVisualStyleBackColor = true;
			this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
			// nameColor
			this.nameColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.nameColor.Location = new System.Drawing.Point(12, 25);
			this.nameColor.Name = "nameColor";
			this.nameColor.Size = new System.Drawing.Size(22, 22);
			this.nameColor.TabIndex = 4;
			this.nameColor.TabStop = false;
			this.nameColor.Click += new System.EventHandler(this.nameColor_Click);
			// btnBrowse
			this.btnBrowse.Location = new System.Drawing.Point(82, 257);
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.Size = new System.Drawing.Size(65, 23);
			this.btnBrowse.TabIndex = 25;
			this.btnBrowse.Text = "√预览 ";
			this.toolTip1.SetToolTip(this.btnBrowse, "点击可关闭或显示文本预览窗");
			this.btnBrowse.UseVisualStyleBackColor = true;
			this.btnBrowse.Click += new System.EventHandler(this.browse_Click);
			// groupBox2
			this.groupBox2.Controls.Add(this.SetFilmInfoButton);
			this.groupBox2.Controls.Add(this.FilmSubtitleCheckBox);
			this.groupBox2.Controls.Add(this.nudLayer);
			this.groupBox2.Controls.Add(this.nudY);
			this.groupBox2.Controls.Add(this.label5);
			this.groupBox2.Controls.Add(this.nudX);
			this.groupBox2.Controls.Add(this.label4);
			this.groupBox2.Controls.Add(this.cboChangeXY);
			this.groupBox2.Controls.Add(this.cboClickhide);
			this.groupBox2.Controls.Add(this.cboShocktype);
			this.groupBox2.Controls.Add(this.label3);
			this.groupBox2.Controls.Add(this.label2);
			this.groupBox2.Controls.Add(this.rdbBottom);
			this.groupBox2.Controls.Add(this.rdbTop);
			this.groupBox2.Controls.Add(this.exBGChoose);
			this.groupBox2.Controls.Add(this.cboDouble);
			this.groupBox2.Controls.Add(this.cboShockpeople);
			this.groupBox2.Controls.Add(this.cboBGChange);
			this.groupBox2.Location = new System.Drawing.Point(12, 280);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(694, 158);
			this.groupBox2.TabIndex = 23;
			this.groupBox2.TabStop = false;
			this.groupBox2.Visible = false;
			// SetFilmInfoButton
			this.SetFilmInfoButton.Location = new System.Drawing.Point(107, 129);
			this.SetFilmInfoButton.Name = "SetFilmInfoButton";
			this.SetFilmInfoButton.Size = new System.Drawing.Size(44, 23);
			this.SetFilmInfoButton.TabIndex = 20;
			this.SetFilmInfoButton.Text = "设置";
			this.SetFilmInfoButton.UseVisualStyleBackColor = true;
			this.SetFilmInfoButton.Visible = false;
			this.SetFilmInfoButton.Click += new System.EventHandler(this.SetFilmInfoButton_Click);
			// FilmSubtitleCheckBox
			this.FilmSubtitleCheckBox.AutoSize = true;
			this.FilmSubtitleCheckBox.ForeColor = System.Drawing.Color.FromArgb(200, 200, 200);
			this.FilmSubtitleCheckBox.Location = new System.Drawing.Point(17, 133);
			this.FilmSubtitleCheckBox.Name = "FilmSubtitleCheckBox";
			this.FilmSubtitleCheckBox.Size = new System.Drawing.Size(72, 16);
			this.FilmSubtitleCheckBox.TabIndex = 19;
			this.FilmSubtitleCheckBox.Text = "滚动字幕";
			this.FilmSubtitleCheckBox.UseVisualStyleBackColor = true;
			this.FilmSubtitleCheckBox.CheckedChanged += new System.EventHandler(this.FilmSubtitleCheckBox_CheckedChanged);
			this.FilmSubtitleCheckBox.Click += new System.EventHandler(this.FilmSubtitleCheckBox_Click);
			// nudLayer
			this.nudLayer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.nudLayer.Enabled = false;
			this.nudLayer.FormattingEnabled = true;
			this.nudLayer.Location = new System.Drawing.Point(140, 76);
			this.nudLayer.Name = "nudLayer";
			this.nudLayer.Size = new System.Drawing.Size(50, 20);
			this.nudLayer.TabIndex = 18;
			// nudY
			this.nudY.Enabled = false;
			this.nudY.Location = new System.Drawing.Point(233, 48);
			this.nudY.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
			this.nudY.Minimum = new decimal(new int[] {
            999,
            0,
            0,
            -2147483648});
			this.nudY.Name = "nudY";
			this.nudY.Size = new System.Drawing.Size(50, 21);
			this.nudY.TabIndex = 17;
			// label5
			this.label5.AutoSize = true;
			this.label5.Enabled = false;
			this.label5.Location = new System.Drawing.Point(196, 52);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(23, 12);
			this.label5.TabIndex = 16;
			this.label5.Text = "Y：";
			// nudX
			this.nudX.Enabled = false;
			this.nudX.Location = new System.Drawing.Point(140, 48);
			this.nudX.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
			this.nudX.Minimum = new decimal(new int[] {
            999,
            0,
            0,
            -2147483648});
			this.nudX.Name = "nudX";
			this.nudX.Size = new System.Drawing.Size(50, 21);
			this.nudX.TabIndex = 15;
			// label4
			this.label4.AutoSize = true;
			this.label4.Enabled = false;
			this.label4.Location = new System.Drawing.Point(105, 52);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(23, 12);
			this.label4.TabIndex = 14;
			this.label4.Text = "X：";
			// cboChangeXY
			this.cboChangeXY.AutoSize = true;
			this.cboChangeXY.Location = new System.Drawing.Point(17, 51);
			this.cboChangeXY.Name = "cboChangeXY";
			this.cboChangeXY.Size = new System.Drawing.Size(72, 16);
			this.cboChangeXY.TabIndex = 13;
			this.cboChangeXY.Text = "调整坐标";
			this.cboChangeXY.UseVisualStyleBackColor = true;
			this.cboChangeXY.CheckedChanged += new System.EventHandler(this.cboChangeXY_CheckedChanged);
			// cboClickhide
			this.cboClickhide.AutoSize = true;
			this.cboClickhide.Enabled = false;
			this.cboClickhide.Location = new System.Drawing.Point(211, 106);
			this.cboClickhide.Name = "cboClickhide";
			this.cboClickhide.Size = new System.Drawing.Size(84, 16);
			this.cboClickhide.TabIndex = 11;
			this.cboClickhide.Text = "点击后消失";
			this.cboClickhide.UseVisualStyleBackColor = true;
			// cboShocktype
			this.cboShocktype.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboShocktype.Enabled = false;
			this.cboShocktype.FormattingEnabled = true;
			this.cboShocktype.Location = new System.Drawing.Point(233, 75);
			this.cboShocktype.Name = "cboShocktype";
			this.cboShocktype.Size = new System.Drawing.Size(50, 20);
			this.cboShocktype.TabIndex = 5;
			this.cboShocktype.Visible = false;
			// label3
			this.label3.AutoSize = true;
			this.label3.Enabled = false;
			this.label3.Location = new System.Drawing.Point(196, 79);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(35, 12);
			this.label3.TabIndex = 9;
			this.label3.Text = "类型:";
			this.label3.Visible = false;
			// label2
			this.label2.AutoSize = true;
			this.label2.Enabled = false;
			this.label2.Location = new System.Drawing.Point(105, 80);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(35, 12);
			this.label2.TabIndex = 8;
			this.label2.Text = "编号:";
			// rdbBottom
			this.rdbBottom.AutoSize = true;
			this.rdbBottom.Enabled = false;
			this.rdbBottom.Location = new System.Drawing.Point(160, 106);
			this.rdbBottom.Name = "rdbBottom";
			this.rdbBottom.Size = new System.Drawing.Size(47, 16);
			this.rdbBottom.TabIndex = 7;
			this.rdbBottom.TabStop = true;
			this.rdbBottom.Text = "下方";
			this.rdbBottom.UseVisualStyleBackColor = true;
			// rdbTop
			this.rdbTop.AutoSize = true;
			this.rdbTop.Enabled = false;
			this.rdbTop.Location = new System.Drawing.Point(107, 106);
			this.rdbTop.Name = "rdbTop";
			this.rdbTop.Size = new System.Drawing.Size(47, 16);
			this.rdbTop.TabIndex = 6;
			this.rdbTop.TabStop = true;
			this.rdbTop.Text = "上方";
			this.rdbTop.UseVisualStyleBackColor = true;
			// exBGChoose
			this.exBGChoose.Enabled = false;
			this.exBGChoose.fileIn = "UI";
			this.exBGChoose.Location = new System.Drawing.Point(107, 18);
			this.exBGChoose.Name = "exBGChoose";
			this.exBGChoose.openType = 1;
			this.exBGChoose.Size = new System.Drawing.Size(176, 22);
			this.exBGChoose.TabIndex = 3;
			this.exBGChoose.TextSetOver += new MelvoBex.Control.SystemData.TextButton.TextSetOverEvent(this.exBGChoose_TextSetOver);
			// cboDouble
			this.cboDouble.AutoSize = true;
			this.cboDouble.Location = new System.Drawing.Point(17, 106);
			this.cboDouble.Name = "cboDouble";
			this.cboDouble.Size = new System.Drawing.Size(84, 16);
			this.cboDouble.TabIndex = 2;
			this.cboDouble.Text = "双重对话框";
			this.cboDouble.UseVisualStyleBackColor = true;
			this.cboDouble.CheckedChanged += new System.EventHandler(this.cboDouble_CheckedChanged);
			// cboShockpeople
			this.cboShockpeople.AutoSize = true;
			this.cboShockpeople.Location = new System.Drawing.Point(17, 79);
			this.cboShockpeople.Name = "cboShockpeople";
			this.cboShockpeople.Size = new System.Drawing.Size(84, 16);
			this.cboShockpeople.TabIndex = 1;
			this.cboShockpeople.Text = "强调讲话人";
			this.cboShockpeople.UseVisualStyleBackColor = true;
			this.cboShockpeople.CheckedChanged += new System.EventHandler(this.cboShockpeople_CheckedChanged);
			// cboBGChange
			this.cboBGChange.AutoSize = true;
			this.cboBGChange.Location = new System.Drawing.Point(17, 22);
			this.cboBGChange.Name = "cboBGChange";
			this.cboBGChange.Size = new System.Drawing.Size(84, 16);
			this.cboBGChange.TabIndex = 0;
			this.cboBGChange.Text = "更换对话框";
			this.cboBGChange.UseVisualStyleBackColor = true;
			this.cboBGChange.CheckedChanged += new System.EventHandler(this.cboBGChange_CheckedChanged);
			// cboSwitchEX
			this.cboSwitchEX.AutoSize = true;
			this.cboSwitchEX.ForeColor = System.Drawing.Color.FromArgb(200, 200, 200);
			this.cboSwitchEX.Location = new System.Drawing.Point(158, 261);
			this.cboSwitchEX.Name = "cboSwitchEX";
			this.cboSwitchEX.Size = new System.Drawing.Size(48, 16);
			this.cboSwitchEX.TabIndex = 24;
			this.cboSwitchEX.Text = "高级";
			this.cboSwitchEX.UseVisualStyleBackColor = true;
			this.cboSwitchEX.CheckedChanged += new System.EventHandler(this.cboSwitchEX_CheckedChanged);
			// button1
			this.button1.Location = new System.Drawing.Point(12, 257);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(65, 23);
			this.button1.TabIndex = 26;
			this.button1.Text = "清空";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button2_Click);
			// btnNarrow
			this.btnNarrow.Location = new System.Drawing.Point(675, 465);
			this.btnNarrow.Name = "btnNarrow";
			this.btnNarrow.Size = new System.Drawing.Size(22, 22);
			this.btnNarrow.TabIndex = 27;
			this.btnNarrow.Text = "-";
			this.btnNarrow.UseVisualStyleBackColor = true;
			this.btnNarrow.Click += new System.EventHandler(this.labNarrow_Click);
			// btnEnlarge
			this.btnEnlarge.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.btnEnlarge.Location = new System.Drawing.Point(647, 465);
			this.btnEnlarge.Name = "btnEnlarge";
			this.btnEnlarge.Size = new System.Drawing.Size(22, 22);
			this.btnEnlarge.TabIndex = 28;
			this.btnEnlarge.Text = "＋";
			this.btnEnlarge.UseVisualStyleBackColor = true;
			this.btnEnlarge.Click += new System.EventHandler(this.labEnlarge_Click);
			// nameFace5
			this.nameFace5.Location = new System.Drawing.Point(576, 25);
			this.nameFace5.Name = "nameFace5";
			this.nameFace5.Size = new System.Drawing.Size(82, 22);
			this.nameFace5.TabIndex = 8;
			this.nameFace5.Visible = false;
			this.nameFace5.buttonClick += new MelvoBex.Control.NameFaceColorButton.ButtonClick(this.nameFace_buttonClick);
			// nameFace4
			this.nameFace4.Location = new System.Drawing.Point(486, 25);
			this.nameFace4.Name = "nameFace4";
			this.nameFace4.Size = new System.Drawing.Size(82, 22);
			this.nameFace4.TabIndex = 7;
			this.nameFace4.Visible = false;
			this.nameFace4.buttonClick += new MelvoBex.Control.NameFaceColorButton.ButtonClick(this.nameFace_buttonClick);
			// nameFace3
			this.nameFace3.Location = new System.Drawing.Point(395, 25);
			this.nameFace3.Name = "nameFace3";
			this.nameFace3.Size = new System.Drawing.Size(82, 22);
			this.nameFace3.TabIndex = 6;
			this.nameFace3.Visible = false;
			this.nameFace3.buttonClick += new MelvoBex.Control.NameFaceColorButton.ButtonClick(this.nameFace_buttonClick);
			// nameFace2
			this.nameFace2.Location = new System.Drawing.Point(303, 25);
			this.nameFace2.Name = "nameFace2";
			this.nameFace2.Size = new System.Drawing.Size(82, 22);
			this.nameFace2.TabIndex = 5;
			this.nameFace2.Visible = false;
			this.nameFace2.buttonClick += new MelvoBex.Control.NameFaceColorButton.ButtonClick(this.nameFace_buttonClick);
			// nameFace1
			this.nameFace1.Location = new System.Drawing.Point(210, 25);
			this.nameFace1.Name = "nameFace1";
			this.nameFace1.Size = new System.Drawing.Size(82, 22);
			this.nameFace1.TabIndex = 4;
			this.nameFace1.Visible = false;
			this.nameFace1.buttonClick += new MelvoBex.Control.NameFaceColorButton.ButtonClick(this.nameFace_buttonClick);
			// BrowsePic
			this.BrowsePic.BackColor = System.Drawing.SystemColors.Control;
			this.BrowsePic.BackgroundImage = global::MelvoBex.Properties.Resources.back_open;
			this.BrowsePic.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.BrowsePic.Location = new System.Drawing.Point(12, 290);
			this.BrowsePic.Name = "BrowsePic";
			this.BrowsePic.Size = new System.Drawing.Size(694, 203);
			this.BrowsePic.TabIndex = 16;
			this.BrowsePic.TabStop = false;
			this.BrowsePic.Paint += new System.Windows.Forms.PaintEventHandler(this.BrowsePic_Paint);
			this.BrowsePic.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BrowsePic_MouseDown);
			this.BrowsePic.MouseEnter += new System.EventHandler(this.BrowsePic_MouseEnter);
			this.BrowsePic.MouseLeave += new System.EventHandler(this.BrowsePic_MouseLeave);
			this.BrowsePic.MouseMove += new System.Windows.Forms.MouseEventHandler(this.BrowsePic_MouseMove);
			this.BrowsePic.MouseUp += new System.Windows.Forms.MouseEventHandler(this.BrowsePic_MouseUp);
			this.BrowsePic.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.BrowsePic_MouseWheel);
			// M_TextInput
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.CancelButton = this.button3;
			this.ClientSize = new System.Drawing.Size(718, 494);
			this.Controls.Add(this.btnEnlarge);
			this.Controls.Add(this.btnNarrow);
			this.Controls.Add(this.BrowsePic);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.btnBrowse);
			this.Controls.Add(this.cboSwitchEX);
			this.Controls.Add(this.checkBox1);
			this.Controls.Add(this.nameFace5);
			this.Controls.Add(this.button4);
			this.Controls.Add(this.button3);
			this.Controls.Add(this.toolStripContainer1);
			this.Controls.Add(this.nameFace4);
			this.Controls.Add(this.nameFace3);
			this.Controls.Add(this.nameFace2);
			this.Controls.Add(this.nameFace1);
			this.Controls.Add(this.name);
			this.Controls.Add(this.nameColor);
			this.Controls.Add(this.label1);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.DoubleBuffered = true;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "M_TextInput";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "显示文本";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.M_TextInput_FormClosed);
			this.toolStripContainer1.ContentPanel.ResumeLayout(false);
			this.toolStripContainer1.ContentPanel.PerformLayout();
			this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
			this.toolStripContainer1.TopToolStripPanel.PerformLayout();
			this.toolStripContainer1.ResumeLayout(false);
			this.toolStripContainer1.PerformLayout();
			this.facePanel.ResumeLayout(false);
			this.facePanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.picFace)).EndInit();
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.nameColor)).EndInit();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudY)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudX)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.BrowsePic)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
