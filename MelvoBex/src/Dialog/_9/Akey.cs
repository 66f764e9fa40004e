/*
 * Runs one of two project maintenance jobs, chosen by the constructor flag. The first crops button
 * images that are as large as the screen down to their visible area and shifts stored coordinates
 * to match. The second deletes files in the Graphics\Button and Graphics\UI folders that nothing
 * in the project references. The OK handler checks whether there is any work, asks for
 * confirmation, and then runs starWork or starWorkDel on a background thread. Each step reports
 * through setBar, which moves onto the UI thread, and addBar finishes the job at the last index.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MelvoBex.Root;
using DataStructure;
using System.Threading;

namespace MelvoBex.Dialog._9
{
	public class Akey : Form
	{
		/// <summary>
		/// Has the same signature as setBar, so the worker thread can hand a progress update to
		/// Control.Invoke.
		/// </summary>
		private delegate void Flush(int v, int index);

		private Thread thread;

		/// <summary>
		/// Filled by checkIsDel with the files that no project data refers to; starWorkDel, getV
		/// and addBar then use it as the work list.
		/// </summary>
		private List<string> imageList;

		/// <summary>
		/// The crop rectangle is shared state: getXYWH writes all four fields, and changeData, both
		/// changeXY overloads and changeEventXY read clipX and clipY as the offset to add.
		/// </summary>
		private int clipX = 0;

		private int clipW = 0;

		private int clipY = 0;

		private int clipH = 0;

		/// <summary>
		/// True selects the delete job, false the crop job; labels, progress math and the finish
		/// step all branch on it.
		/// </summary>
		private bool isDelButton = false;

		private IContainer components = null;

		private Label label1;

		public Panel panel1;

		private PictureBox pictureBox1;

		private Label label3;

		private Label label2;

		public Button btnOk;

		private Button btnClose;

		private Panel panel2;

		private Label label5;

		private ProgressBar progressBar1;

		public Panel panelDel;

		private Label label4;

		private Label label8;

		private Label label9;

		private Label label10;

		private Label label11;

		private Label label7;

		private Label label6;

		public Akey(bool isDel = false)
		{
			InitializeComponent();
			isDelButton = isDel;
			// While btnClose is disabled (a job is running), a user close is cancelled; addBar
			// enables the buttons again before its own Close call, so that close goes through.
			FormClosing += (s, e) => { if (!btnClose.Enabled && e.CloseReason == CloseReason.UserClosing) e.Cancel = true; };
		}

		private void Akey_Load(object sender, EventArgs e)
		{
			Text = isDelButton ? "一键清除多余按钮和UI":"一键优化按钮";
			btnOk.Text = isDelButton ? "清除":"优化";
			panelDel.Visible = isDelButton;
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			// Delete mode needs no tree reset, since it changes no project data and only removes
			// files.
			if(isDelButton){
				if(!checkIsDel()){
					MessageBox.Show("作品里的按钮和UI素材没有多余的,\n\n不用进行清除~", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					Close();
					return;
				}
				DialogResult result = MessageBox.Show("将对多余按钮和UI素材进行一键清除，\n是否继续？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if (result != DialogResult.Yes)
					return;
				thread = new Thread(starWorkDel);
			}else{
				if (!check())
				{
					MessageBox.Show("作品里的按钮素材不用再优化呢~", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					Close();
					return;
				}
				DialogResult result = MessageBox.Show("将对按钮素材进行一键优化，\n是否继续？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if (result != DialogResult.Yes)
					return;
				// Before the crop job changes positions from the worker thread, the story tree is
				// set to its first node and collapsed.
				TempVar.MainForm.storyTree.treeView1.SelectedNode = TempVar.MainForm.storyTree.treeView1.Nodes[0];
				TempVar.MainForm.storyTree.treeView1.CollapseAll();
				thread = new Thread(starWork);

			}
			// Disabling both buttons blocks a second start and, through the FormClosing handler,
			// blocks closing while the thread runs.
			btnOk.Enabled = btnClose.Enabled = false;
			panel2.Visible = true;
			// A background thread does not keep the process alive if the application exits during
			// the job.
			thread.IsBackground = true;
			thread.Start();
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			Close();
		}

		private bool check()
		{
			int i = 0;
			while (i < TempVar.Pdata.System.Buttons.Count)
			{
				string s1 = TempVar.Pdata.Project_path + "\\Graphics\\Button\\" + TempVar.Pdata.System.Buttons[i].MoveImage.name;
				string s2 = TempVar.Pdata.Project_path + "\\Graphics\\Button\\" + TempVar.Pdata.System.Buttons[i].NoneImage.name;
				Bitmap bitmap1 = (Bitmap)ImageClass.loadImage(s1);
				Bitmap bitmap2 = (Bitmap)ImageClass.loadImage(s2);
				// If either image fails to load, the button is skipped and the search goes on.
				if(bitmap1 == null || bitmap2 == null){
				}else{
					// One screen-sized image is enough to report work here, but clipBtnImage crops
					// a button only when both of its images are screen-sized.
					if ((bitmap1.Width == TempVar.Pdata.Screen_hash.Width && bitmap1.Height == TempVar.Pdata.Screen_hash.Height) ||
						(bitmap2.Width == TempVar.Pdata.Screen_hash.Width && bitmap2.Height == TempVar.Pdata.Screen_hash.Height)) {
						bitmap1.Dispose();
						bitmap2.Dispose();
						return true;
					}
				}

				i++;
			}
			return false;
		}
		private void starWork()
		{
			// Buttons already cropped through a shared file no longer match the screen size, so
			// clipBtnImage skips them when the loop reaches them.
			for (int i = 0; i < TempVar.Pdata.System.Buttons.Count; i++){
				clipBtnImage(i);
				setBar(getV(i), i);
			}
		}

		private void clipBtnImage(int index)
		{
			AvgButton avgButton = TempVar.Pdata.System.Buttons[index];
			if (avgButton == null)
				return;
			string s1 = TempVar.Pdata.Project_path + "\\Graphics\\Button\\" + avgButton.MoveImage.name;
			string s2 = TempVar.Pdata.Project_path + "\\Graphics\\Button\\" + avgButton.NoneImage.name;
			Bitmap bitmap1 = (Bitmap)ImageClass.loadImage(s1);
			Bitmap bitmap2 = (Bitmap)ImageClass.loadImage(s2);
			if(bitmap1 == null || bitmap2 == null) return;
	
			// Both images must match the screen size exactly; otherwise the button and its
			// references are left untouched.
			if (bitmap1.Width == TempVar.Pdata.Screen_hash.Width && bitmap1.Height == TempVar.Pdata.Screen_hash.Height && 
				bitmap2.Width == TempVar.Pdata.Screen_hash.Width && bitmap2.Height == TempVar.Pdata.Screen_hash.Height){
				getXYWH(bitmap1, bitmap2);
				Bitmap clipped1 = new Bitmap(clipW, clipH, bitmap1.PixelFormat); 
				Bitmap clipped2 = new Bitmap(clipW, clipH, bitmap2.PixelFormat); 
				Graphics clipGraphics1 = Graphics.FromImage(clipped1);
				Graphics clipGraphics2= Graphics.FromImage(clipped2);
				
				clipGraphics1.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
				// Drawing at the negated clip origin moves the crop rectangle to (0,0): with clipX
				// 80 and clipY 40, source pixel (80,40) lands at the new bitmap's corner.
				clipGraphics1.DrawImage(bitmap1, clipX * -1, clipY * -1, TempVar.Pdata.Screen_hash.Width, TempVar.Pdata.Screen_hash.Height);
				clipGraphics2.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
				clipGraphics2.DrawImage(bitmap2, clipX * -1, clipY * -1, TempVar.Pdata.Screen_hash.Width, TempVar.Pdata.Screen_hash.Height);
				
				ImageClass.SaveImagePng(clipped1, s1);
				ImageClass.SaveImagePng(clipped2, s2);
				clipped1.Dispose();
				clipped2.Dispose();
				// The loop below reuses the same clip fields, so buttons sharing a file get the
				// same rectangle and shift.
				changeData(index);
				for (int i = 0; i < TempVar.Pdata.System.Buttons.Count; i++){
					if (i == index)
						continue;
					string s3 = TempVar.Pdata.Project_path + "\\Graphics\\Button\\" + TempVar.Pdata.System.Buttons[i].MoveImage.name;
					string s4 = TempVar.Pdata.Project_path + "\\Graphics\\Button\\" + TempVar.Pdata.System.Buttons[i].NoneImage.name;
					bool shareMove = FileClass.getSubFileName(s3) == FileClass.getSubFileName(s1);
					// Only buttons that share the move file or the none file with this button are
					// handled; the rest are skipped.
					if (!shareMove && FileClass.getSubFileName(s4) != FileClass.getSubFileName(s2))
						continue;
					// The shared file has already been cropped above, so the other image of the
					// pair is picked: a shared move image means the none image is cropped, and
					// otherwise the move image is.
					s3 = shareMove ? s4 : s3;
					Bitmap bitmap3 = (Bitmap)ImageClass.loadImage(s3);
					// The size check skips images that are already cropped or fail to load;
					// changeData still shifts this button's references.
					if (bitmap3 != null && bitmap3.Width == TempVar.Pdata.Screen_hash.Width && bitmap3.Height == TempVar.Pdata.Screen_hash.Height) {
						clipped1 = new Bitmap(clipW, clipH, bitmap3.PixelFormat); 
						clipGraphics1 = Graphics.FromImage(clipped1);
						clipGraphics1.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
						clipGraphics1.DrawImage(bitmap3, clipX * -1, clipY * -1, TempVar.Pdata.Screen_hash.Width, TempVar.Pdata.Screen_hash.Height);
						ImageClass.SaveImagePng(clipped1, s3);
						clipped1.Dispose();
						bitmap3.Dispose();
					}
					changeData(i);
				}
				bitmap1.Dispose();
				bitmap2.Dispose();
			}
		}

		/// <summary>
		/// The rectangle covers the visible areas of both images merged. Example: left 80 and
		/// right 380 give clipX 80 and clipW 300.
		/// </summary>
		private void getXYWH(Bitmap bitmap1, Bitmap bitmap2)
		{
			// All four fields are reset first, so no values from the previous button carry over.
			clipH = clipW = clipY = clipX = 0;
			var x11 = ImageClass.getLeftFirstX(bitmap1, 720);
			var x12 = ImageClass.getRightFirstX(bitmap1, 720);
			var y11 = ImageClass.getTopFirstY(bitmap1);
			var y12 = ImageClass.getBottomFirstY(bitmap1);
			var x21 = ImageClass.getLeftFirstX(bitmap2, 720);
			var x22 = ImageClass.getRightFirstX(bitmap2, 720);
			var y21 = ImageClass.getTopFirstY(bitmap2);
			var y22 = ImageClass.getBottomFirstY(bitmap2);
			// The merged rectangle takes the smaller left and top and the larger right and bottom
			// of the two images, so neither state loses visible pixels.
			if(x11 > x21){
				x11 = x21;
			}
			if(x12 < x22){
				x12 = x22;
			}
			if(y11 > y21){
				y11 = y21;
			}
			if(y12 < y22){
				y12 = y22;
			}

			clipX = x11;
			clipW = x12 - x11;
			clipY = y11;
			clipH = y12 - y11;
		}

		private void changeData(int index)
		{
			// An index of -1 changes nothing.
			if (index == -1)
				return;
			// The button's own X and Y are set to the clip origin, while every reference to it
			// below gets the offset added to its existing position.
			TempVar.Pdata.System.Buttons[index].X = clipX;
			TempVar.Pdata.System.Buttons[index].Y = clipY;
			
			changeXY(TempVar.Pdata.System.Title.ButtonsEx, index);
			changeXY(TempVar.Pdata.System.GameMenu.ButtonsEx, index);
			changeXY(TempVar.Pdata.System.Talk.TalkWin.ButtonsEx, index);
			changeXY(TempVar.Pdata.System.BackPlay.CloseEx, index);
			changeXY(TempVar.Pdata.System.CG.CloseButtonEx, index);
			changeXY(TempVar.Pdata.System.BGM.CloseButtonEx, index);
			changeXY(TempVar.Pdata.System.Sldata.CloseButtonEx, index);

			changeXY(TempVar.Pdata.System.SystemMenu.WinScreenEx, index);
			changeXY(TempVar.Pdata.System.SystemMenu.FullScreenEx, index);
			changeXY(TempVar.Pdata.System.SystemMenu.AutoText_offEx, index);
			changeXY(TempVar.Pdata.System.SystemMenu.AutoText_onEx, index);
			changeXY(TempVar.Pdata.System.SystemMenu.TitleEx, index);
			changeXY(TempVar.Pdata.System.SystemMenu.CloseEx, index);
			for(int i = 0; i < TempVar.Pdata.Story_tree.List.Count; i++){
				changeEventXY(TempVar.Pdata.Story_tree.List[i].List, index);
			}
			for (int i = 0; i < TempVar.Pdata.System.CUIList.Count; i++) {
				CustomUIData cui = TempVar.Pdata.System.CUIList[i];
				for (int j = 0; j < cui.ControlList.Count; j++) {
					CustomUIItem item = cui.ControlList[j];
					if (item.Type == CustomUIItem.controlType.Button) {
						// Custom UI buttons whose position comes from a user variable are left
						// unchanged.
						if (item.IsUserVar)
							continue;
						if (item.Index == index) {
							item.X += clipX;
							item.Y += clipY;
						}
					}
				}
			}
		}

		private bool changeXY(AvgButtonIndex[] agvList, int index)
		{
			// Stops at the first entry that points to this index, so a second entry for the same
			// button in one array is not shifted.
			for(int i = 0; i < agvList.Length; i++){
				AvgButtonIndex small = agvList[i];
				if(small.Index == index){
					small.X = small.X + clipX;
					small.Y = small.Y + clipY;
					return true;
				}
			}
			return false;
		}

		private bool changeXY(AvgButtonIndex btnEx, int index)
		{
			if (btnEx.Index == index) {
				btnEx.X = btnEx.X + clipX;
				btnEx.Y = btnEx.Y + clipY;
				return true;
			}
			return false;
		}

		
		private void changeEventXY(List<EventCommand> list, int index)
		{ 
			for(int i = 0; i < list.Count; i++){
				// Only Decide commands carry button positions; all other commands are skipped.
				if(list[i].Code != DataStructure.EventInstruction.Code.Decide) { 
					continue;
				}
				for (int z = 0; z < list[i].Parameter.Length; z++) {
					string[] arr = list[i].Parameter[z].Split(',');
					// Each parameter is read as "index,x,y"; for example, "3,100,50" with clipX 80
					// and clipY 20 becomes "3,180,70". Only those three fields are written back.
					if(arr != null && arr[0] == index.ToString()){
						int sx = Convert.ToInt32(arr[1]);
						int sy = Convert.ToInt32(arr[2]);
						sx += clipX;
						sy += clipY;
						list[i].Parameter[z] = index +","+ sx +","+ sy;
					}
				}
			}
		}

		private bool checkIsDel()
		{
			imageList = new List<string>();
			// Starts from every file in both folders and removes each one the project uses;
			// whatever remains is treated as unused.
			foreach( string _str in Directory.GetFiles(TempVar.Pdata.Project_path + "\\Graphics\\Button") ){
				imageList.Add(_str);
			}
			foreach(string _str in Directory.GetFiles(TempVar.Pdata.Project_path + "\\Graphics\\UI")){
				imageList.Add(_str);
			}
			for (int i = 0; i < TempVar.Pdata.System.Buttons.Count; i++){
				removePic("Button", TempVar.Pdata.System.Buttons[i].MoveImage.name);
				removePic("Button", TempVar.Pdata.System.Buttons[i].NoneImage.name);
			}
			removePic("UI", TempVar.Pdata.System.Title.LogoPic.name);
			removePic("UI", TempVar.Pdata.System.GameMenu.BackPic.name);
			removePic("UI", TempVar.Pdata.System.Talk.NameWinS.BackPic.name);
			removePic("UI", TempVar.Pdata.System.Talk.TalkWin.BackPic.name);
			removePic("UI", TempVar.Pdata.System.Talk.TalkWin.FacePic.name);
			removePic("UI", TempVar.Pdata.System.BackPlay.BackPic.name);
			removePic("UI", TempVar.Pdata.System.CG.BackPic.name);
			removePic("UI", TempVar.Pdata.System.BGM.BackPic.name);
			removePic("UI", TempVar.Pdata.System.Sldata.BackPic.name);
			removePic("UI", TempVar.Pdata.System.SystemMenu.BackPic.name);
			removePic("UI", TempVar.Pdata.System.SystemMenu.BarMove.name);
			removePic("UI", TempVar.Pdata.System.SystemMenu.BarNone.name);
			foreach (MapInfo item in TempVar.Pdata.Story_tree.List)
			{
				foreach (DataStructure.EventCommand command in item.List)
				{
					if (command != null && command.Code == EventInstruction.Code.UIEx)
					{
						// A UIEx command names a UI image in parameter 10 only when parameter 9 is
						// "1".
						if (command.Parameter[9] == "1") {
							removePic("UI", command.Parameter[10]);
						}
					}
				}
			}

			// An empty result makes the OK handler report that there is nothing to delete, so the
			// delete thread never runs with an empty list.
			return imageList.Count > 0;
		}

		private void removePic(string type, string name){
			// A null or empty name refers to no file and is ignored.
			if(name == null || name == "")return;
			string s = TempVar.Pdata.Project_path + "\\Graphics\\" + type + "\\" + name;
			for (int i = 0; i < imageList.Count; i++){
				// Paths are compared without regard to case or slash direction. Only the first
				// match is removed, which is enough because a folder listing holds each path once.
				if ( imageList[i].Replace('/', '\\').ToLower() == s.Replace('/', '\\').ToLower()){
					imageList.RemoveAt(i);
					return;
				}
			}
		}

		private void starWorkDel()
		{
			for (int i = 0; i < imageList.Count; i++){
				delFile(i);
				setBar(getV(i), i);
			}
		}

		private void delFile(int index)
		{
			// A file that cannot be deleted is skipped without a message, so the loop and the
			// progress bar still reach the last index.
			try
			{
				FileClass.DelFile(imageList[index]);
			}
			catch
			{
			}
		}

		public void setBar(int value, int index)
		{
			if (progressBar1.InvokeRequired)
			{
				// Invoke blocks the worker until the UI thread has run setBar again, which then
				// takes the addBar branch.
				progressBar1.Invoke(new Flush(setBar), new object[2] { value, index });
			}
			else
			{
				addBar(value, index);
			}
		}

		public void addBar(int value, int index)
		{
			string str = isDelButton ? "清除" : "优化";
			// The label switches between a long and a short ellipsis on even and odd steps, which
			// gives a simple animation.
			label5.Text = (index % 2 == 0 ? "正在" + str + "……" : "正在" + str + "…");
			progressBar1.Value = value;
			int end = isDelButton ? imageList.Count - 1 : TempVar.Pdata.System.Buttons.Count - 1;
			// The job finishes here, not in the worker: at the last index the crop job saves the
			// project, and both modes show the done message and close the form.
			if (index == end)
			{
				if (!isDelButton) {
					ProjectClass.setUnSaveText();
					ProjectClass.saveProject();
				}
				MessageBox.Show(str + "完成~", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				panel2.Visible = false;
				btnOk.Enabled = btnClose.Enabled = true;
				Close();
			}
		}

		private int getV(int WorkIndex)
		{
			float start = isDelButton ? imageList.Count : TempVar.Pdata.System.Buttons.Count;
			// Integer percent, truncated and computed before the step counts as done; with 4
			// items, index 3 gives 75, so the bar never shows 100.
			int now = (int)((WorkIndex / start) * 100f);
			return now;
		}
		
		protected override void Dispose(bool disposing)
		{
			// Releases the designer container's components along with the form.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// panel1 and panelDel share the same position; panelDel is added to Controls first, so it
		/// sits in front, and Akey_Load shows it only in delete mode.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.label7 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.label5 = new System.Windows.Forms.Label();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.panelDel = new System.Windows.Forms.Panel();
			this.label4 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.panelDel.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(54, 11);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(269, 12);
			this.label1.TabIndex = 2;
			this.label1.Text = "一键优化按钮，可以将作品UI中与分辨率相同尺寸";
			// 
			// panel1
			// 
			this.panel1.BackgroundImage = global::MelvoBex.Properties.Resources.buy_border;
			this.panel1.Controls.Add(this.label7);
			this.panel1.Controls.Add(this.label6);
			this.panel1.Controls.Add(this.label3);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Location = new System.Drawing.Point(90, 9);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(334, 102);
			this.panel1.TabIndex = 3;
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(30, 80);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(281, 12);
			this.label7.TabIndex = 7;
			this.label7.Text = "优化完成后，请对数值调整，以确保按钮位置正确。";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(54, 63);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(269, 12);
			this.label6.TabIndex = 6;
			this.label6.Text = "若在高级UI里使用了变量来指定全屏按钮的坐标，";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(30, 45);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(101, 12);
			this.label3.TabIndex = 4;
			this.label3.Text = "极度卡顿的现象。";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(30, 28);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(293, 12);
			this.label2.TabIndex = 3;
			this.label2.Text = "的按钮进行自动裁剪优化，缓解作品在运行过程中出现";
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.label5);
			this.panel2.Controls.Add(this.progressBar1);
			this.panel2.Location = new System.Drawing.Point(118, 110);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(279, 31);
			this.panel2.TabIndex = 7;
			this.panel2.Visible = false;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(11, 18);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(41, 12);
			this.label5.TabIndex = 6;
			this.label5.Text = "label5";
			// 
			// progressBar1
			// 
			this.progressBar1.Location = new System.Drawing.Point(9, 5);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(267, 10);
			this.progressBar1.TabIndex = 5;
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackgroundImage = global::MelvoBex.Properties.Resources.OrangeGirl_Q1;
			this.pictureBox1.Location = new System.Drawing.Point(-4, 8);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(112, 129);
			this.pictureBox1.TabIndex = 4;
			this.pictureBox1.TabStop = false;
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(264, 131);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 0;
			this.btnOk.Text = "优化";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnClose
			// 
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.Location = new System.Drawing.Point(345, 131);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(75, 23);
			this.btnClose.TabIndex = 1;
			this.btnClose.Text = "关闭";
			this.btnClose.UseVisualStyleBackColor = true;
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// panelDel
			// 
			this.panelDel.BackgroundImage = global::MelvoBex.Properties.Resources.buy_border;
			this.panelDel.Controls.Add(this.label4);
			this.panelDel.Controls.Add(this.label8);
			this.panelDel.Controls.Add(this.label9);
			this.panelDel.Controls.Add(this.label10);
			this.panelDel.Controls.Add(this.label11);
			this.panelDel.Location = new System.Drawing.Point(90, 9);
			this.panelDel.Name = "panelDel";
			this.panelDel.Size = new System.Drawing.Size(334, 102);
			this.panelDel.TabIndex = 8;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(30, 80);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(173, 12);
			this.label4.TabIndex = 7;
			this.label4.Text = "所需素材或文件，请做好备份。";
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(54, 63);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(269, 12);
			this.label8.TabIndex = 6;
			this.label8.Text = " *若工程作品【Button】和【UI】文件夹内有其他";
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(30, 45);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(173, 12);
			this.label9.TabIndex = 4;
			this.label9.Text = "工程体积、提升上传打包速度。";
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(30, 28);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(293, 12);
			this.label10.TabIndex = 3;
			this.label10.Text = "文件夹【Button】和【UI】里多余的图片删除掉，减少";
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(54, 11);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(269, 12);
			this.label11.TabIndex = 2;
			this.label11.Text = "一键清除多余按钮和UI图片，可以将工程素材";
			// 
			// Akey
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(429, 161);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panelDel);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Akey";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = " 一键优化";
			this.Load += new System.EventHandler(this.Akey_Load);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.panelDel.ResumeLayout(false);
			this.panelDel.PerformLayout();
			this.ResumeLayout(false);

		}
	}
}
