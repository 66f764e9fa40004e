/*
 * Builds a sliding tab strip. Each BladeList entry becomes a BladeButton painted into an offscreen
 * bitmap that pictureBox1 shows. Clicking a blade moves the blades after it to the right edge and
 * opens panel1 just right of it, showing the user control that ControlHash maps to that entry's
 * label. moveBlade records where blades should go and starts timer1, whose tick sets the
 * positions, shows the panel and redraws. Mouse moves and leaves update hover state on each button
 * and then redraw the whole bitmap.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using MelvoBex.Root;
using MelvoBex.Control.BladeControl;

namespace MelvoBex.Control
{
	public class BladeEvent : UserControl
	{
		private Font displayFont;
		private Color displayFontColor;
		private int bladeWidth;
		private Color backColorStart;
		private Color backColorEnd;
		private Color borderColor;
		private int borderWidth;
		private Color hoverColorStart;
		private Color hoverColorEnd;
		private string[] bladeItems;
		private Image normalImage;
		private Image hoverImage;
		private Bitmap bitmap;
		/// <summary>
		/// Index of the first blade in the right-hand group, as found by getDifIndex; used when
		/// blades are pulled back to the left.
		/// </summary>
		private int difIndex = 0;
		/// <summary>
		/// moveLength and moveNum are computed only on the first moveBlade call, while moveNum is
		/// still 0.
		/// </summary>
		private int moveLength = 0;
		private int moveNum = 0;
		/// <summary>
		/// -1 means no blade has been opened yet; moveBlade ignores a request for the index that is
		/// already open.
		/// </summary>
		private int MoveIndex = -1;
		/// <summary>
		/// Set by moveBlade and cleared in the timer tick; while it is set, mouse-down on the strip
		/// is ignored.
		/// </summary>
		private bool moveIng = false;
		private bool moveLeft = false;
		/// <summary>
		/// Maps blade labels to their content controls; every BladeList entry must be a key here,
		/// or addControl and moveBlade throw KeyNotFoundException.
		/// </summary>
		private Dictionary<string, System.Windows.Forms.UserControl> ControlHash;
		/// <summary>
		/// Used as the divisor when moveNum is derived from moveLength.
		/// </summary>
		public int flashSpeed;
		private IContainer components = null;
		private PictureBox pictureBox1;
		private Timer timer1;
		public BladeButton[] ButtonList;
		public Panel panel1;
		[Category("刀片属性")]
		[Description("刀片显示字体")]
		[Browsable(true)]
		public Font bladeFont
		{
			get
			{
				return displayFont; }
			set {
				displayFont = value; }
		}
		[Description("刀片显示字体的颜色")]
		[Category("刀片属性")]
		[Browsable(true)]
		public Color fontColor
		{
			get
			{
				return displayFontColor;
			}
			set
			{
				displayFontColor = value;
			}
		}

		[Category("刀片属性")]
		[Description("刀片滑动的速度")]
		public int FlashSpeed
		{
			get { return flashSpeed; }
			set { flashSpeed = value; }
		}
		/// <summary>
		/// Pixel width of one blade; setButtons, moveBlade, setButtonPos and getMoveLength multiply
		/// it by blade indexes and counts.
		/// </summary>
		[Category("刀片属性")]
		[Browsable(true)]
		[Description("刀片的宽度")]
		public int bladeWeight
		{
			get { return bladeWidth; }
			set { bladeWidth = value; }
		}
		[Category("刀片属性")]
		[Browsable(true)]
		[Description("刀片背景颜色起点")]
		public Color blackColor1
		{
			get
			{
				return backColorStart;
			}
			set
			{
				backColorStart = value;
			}
		}
		[Category("刀片属性")]
		[Description("刀片背景颜色终点")]
		public Color blackColor2
		{
			get
			{
				return backColorEnd;
			}
			set
			{
				backColorEnd = value;
			}
		}
		[Category("刀片属性")]
		[Browsable(true)]
		[Description("刀片边框颜色")]
		public Color frameColor
		{
			get
			{
				return borderColor;
			}
			set
			{
				borderColor = value;
			}
		}
		[Category("刀片属性")]
		[Description("刀片边框粗度")]
		[Browsable(true)]
		public int frameCoarse
		{
			get { return borderWidth; }
			set { borderWidth = value; }
		}
		[Description("刀片鼠标经过的颜色")]
		[Browsable(true)]
		[Category("刀片属性")]
		public Color mouseColor1
		{
			get
			{
				return hoverColorStart;
			}
			set
			{
				hoverColorStart = value;
			}
		}
		[Description("刀片鼠标经过的颜色终点")]
		[Category("刀片属性")]
		public Color mouseColor2
		{
			get
			{
				return hoverColorEnd;
			}
			set
			{
				hoverColorEnd = value;
			}
		}
		/// <summary>
		/// Labels of the blades, in order; each one has to match a ControlHash key.
		/// </summary>
		[Description("刀片的列表项目")]
		[Browsable(true)]
		[Category("刀片属性")]
		public string[] BladeList
		{
			get
			{
				return bladeItems;
			}
			set
			{
				bladeItems = value;
			}
		}
		/// <summary>
		/// NoneImage and MoveImage are handed to every BladeButton in setButtons.
		/// </summary>
		[Description("刀片图片按钮-鼠标未进过")]
		[Category("刀片属性")]
		public Image NoneImage
		{
			get
			{
				return normalImage;
			}
			set
			{
				normalImage = value;
			}
		}
		[Description("刀片图片按钮-鼠标进过")]
		[Category("刀片属性")]
		public Image MoveImage
		{
			get
			{
				return hoverImage;
			}
			set
			{
				hoverImage = value;
			}
		}
		
		public BladeEvent()
		{
            InitializeComponent();
            // The bitmap takes the control's size at construction; pictureBox1_Resize replaces it
            // later.
            bitmap = new Bitmap(Width, Height);
            setButtons();
            getControlHash();
        }
		/// <summary>
		/// Places every listed control into panel1, hidden and filling it, so moveBlade only has to
		/// toggle visibility; BladeList must be non-null here.
		/// </summary>
		public void addControl()
        {
			foreach (string str in BladeList)
			{
				UserControl control = ControlHash[str];
				panel1.Controls.Add(control);
				control.Visible = false;
				control.Dock = DockStyle.Fill;
			}
        }
		/// <summary>
		/// Clears the whole bitmap to white and lets each button draw its own label, so ButtonList
		/// needs at least as many entries as BladeList.
		/// </summary>
		public void getDrawBitmap()
        {
			if (BladeList == null || BladeList.Length < 1)
			{
				return;
			}
            Graphics g = Graphics.FromImage(bitmap);
            g.FillRectangle(new SolidBrush(Color.White), new Rectangle(0,0,this.Width,this.Height));
            for (int i = 0; i < BladeList.Length; i++)
            {
                ButtonList[i].DrawThis(g, BladeList[i]);
			}
            g.Dispose();
        }
		private void bladeEvent_Paint(object sender, PaintEventArgs e)
		{
			if (BladeList == null || BladeList.Length < 1)
			{
				return;
			}
		    // Paint only copies the cached bitmap; the drawing happens in getDrawBitmap.
		    e.Graphics.DrawImage(bitmap, 0, 0);
        }
		private void BladeEvent_MouseMove(object sender, MouseEventArgs e)
		{
			foreach (BladeButton btn in ButtonList)
			{
				btn.IsMouse(sender, e);
            }
            getDrawBitmap();
            Refresh();
        }
		private void BladeEvent_Load(object sender, EventArgs e)
		{
            // Designer-set properties such as BladeList are assigned after the constructor runs,
            // so the buttons are built again here, where the list is available.
            setButtons();
            getDrawBitmap();
			// The panel fills the space the blades leave free: a 773 px strip with 5 blades of 25
			// px gives 648.
			panel1.Width = getMoveLength() ;
            Refresh();
            addControl();
			// Opens the first blade as soon as the control loads.
			moveBlade(0);
		}
		/// <summary>
		/// Blade i gets a rect at x = i * bladeWeight with full height minus one, so with width 25,
		/// blade 3 starts at 75. Any exception is swallowed and leaves ButtonList as it was.
		/// </summary>
		public void setButtons()
		{
			try
			{
				if (BladeList != null)
				{
					ButtonList = new BladeButton[BladeList.Length];
					for (int i = 0; i < ButtonList.Length; i++)
					{
						ButtonList[i] = new BladeButton(this, new Rectangle(i * bladeWeight, 0, bladeWeight, this.Height - 1), NoneImage, MoveImage);
					}
				}
			}
			catch
			{

			}
        }
		private void pictureBox1_Click(object sender, MouseEventArgs e)
		{
			if (moveIng) return;
			for (int index = 0; index < ButtonList.Length; index++)
			{
				if (ButtonList[index].IsClick(sender, e))
				{
					moveLeft = e.X>pictureBox1.Width/2;
					moveBlade(index);
					if (!TempVar.Pdata.HardMode)
					{
						TempVar.MainForm.eventPanel.eventListEasy2.function.initContronls(false);
					}
				}
			}//判断点击
			// The achievement counter rises on every mouse-down that gets past the moveIng check,
			// whether or not a blade was hit.
			UserClass.AddAchievementValue(UserClass.a成就变量.dp刀片菜单);
			
		}
		public void moveBlade(int index)
		{
			if (ButtonList == null) return;
			if (MoveIndex == index) return;
			moveIng = true;
            Rectangle rect = ButtonList[ButtonList.Length - 1].rect;
            if (moveNum == 0)
            {
                //计算移动距离
                moveLength = (this.pictureBox1.Width) - bladeWeight * ButtonList.Length;
                moveNum = (int)Math.Ceiling((float)moveLength / (float)FlashSpeed);
            }
			// Blades move left only when a blade is already open and the new index is to its
			// right. Otherwise every blade after the larger of the old and new index is pinned to
			// the right edge: with 5 blades of 25 px on a 773 px strip, opening index 2 first
			// sends blades 3 and 4 to 723 and 748.
			moveLeft = MoveIndex != -1 && index > MoveIndex;
			if (moveLeft)
			{
				//判断靠左靠右移动的刀片 
				difIndex = getDifIndex();
				for (int i = MoveIndex; i >= difIndex;i--)
				{
					ButtonList[i].moveStart(bladeWeight * i);
				}
			}else
			{
				// On the first call (MoveIndex -1) the opened tab itself stays on the left.
				for (int i = Math.Max(MoveIndex, index) + 1; i < ButtonList.Length; i++)
				{
					ButtonList[i].moveStart(this.pictureBox1.Width - bladeWeight * (ButtonList.Length - i));
				}
			}
			// Everything is hidden first; the timer tick then reveals only the control for the new
			// index.
			panel1.Visible = false;
			foreach(string str in BladeList) 
			{
				ControlHash[str].Visible = false;
			}
			MoveIndex = index;
			// The panel starts just after the opened blade: index 2 with width 25 puts it at x =
			// 75.
			panel1.Left = bladeWeight * index + bladeWeight;
            // addControl appends in list order, so Controls[0] is the control of the first
            // BladeList entry.
            panel1.Controls[0].Enabled = TempVar.EventButtonIsEnable;
            panel1.Top = 0;
			timer1.Start();
        }
		/// <summary>
		/// Returns the first index whose rect lies more than 50 px right of its neighbour, which is
		/// the start of the right-pinned group, or 0 if there is no such gap. For x positions 0,
		/// 25, 50, 723 and 748 it returns 3.
		/// </summary>
		public int getDifIndex()
		{
			for(int i = 1;i < ButtonList.Length;i++)
			{
				if (ButtonList[i].rect.X - ButtonList[i-1].rect.X > 50)
				{
					return i;
				}
			}
			return 0;
        }
		/// <summary>
		/// 得到组件控件
		/// </summary>
		public void getControlHash()
        {
			ControlHash = new Dictionary<string, UserControl>();
			ControlHash.Add("消 息", new BladeMsg());
			ControlHash.Add("逻 辑", new BladeLogic());
			ControlHash.Add("效 果", new BladeEffect());
			ControlHash.Add("图 像", new BladePic());
			ControlHash.Add("音 乐", new BladeMusic());
			ControlHash.Add("图像音乐", new Blade_Easy1());
			ControlHash.Add("画面效果", new Blade_Easy2());
			ControlHash.Add("剧情文本", new Blade_Easy3());
			ControlHash.Add("作品流程", new Blade_Easy4());
        }
		/// <summary>
		/// Sets the target positions in a single tick rather than in steps, shows the panel and the
		/// selected control, clears moveIng, redraws and stops the timer.
		/// </summary>
		private void timer1_Tick(object sender, EventArgs e)
		{
            if (moveLeft)
            {
                for (int i = MoveIndex; i >= difIndex; i--)
                {
                    ButtonList[i].rect.X = bladeWeight * i;
                    panel1.Visible = true;
                    System.Windows.Forms.UserControl c = ControlHash[BladeList[MoveIndex]];
                    c.Visible = true;
                    moveIng = false;

                }
            }
            else
            {
				// When the last blade is open, no blades lie to its right, so only the panel is
				// shown and the tick returns.
				if (MoveIndex + 1 == ButtonList.Length)
				{
					timer1.Stop();
					moveIng = false;
                    panel1.Visible = true;
                    return;
                }
                for (int i = MoveIndex + 1; i < ButtonList.Length; i++)
                {
                    ButtonList[i].rect.X = pictureBox1.Width - bladeWeight * (ButtonList.Length - i);
                    panel1.Visible = true;
                    System.Windows.Forms.UserControl c = ControlHash[BladeList[MoveIndex]];
                    c.Visible = true;
                    moveIng = false;
                }
            }
            getDrawBitmap();
            pictureBox1.Refresh();
            timer1.Stop();
        }
		/// <summary>
		/// Skips resizes before the buttons exist or below 350 px. Otherwise it recreates the
		/// bitmap with a height of at least 1, because a zero-sized Bitmap throws, then refits the
		/// panel and re-pins the right-hand blades.
		/// </summary>
		private void pictureBox1_Resize(object sender, EventArgs e)
		{
			if (ButtonList == null) return;
			if (pictureBox1.Width < 350) return;
			bitmap.Dispose();
			bitmap = new Bitmap(Width, Math.Max(Height, 1));
			panel1.Width = getMoveLength();
			setButtonPos();
            getDrawBitmap();
            Refresh();
        }
		/// <summary>
		/// Returns 60 as a fallback width while there are no buttons.
		/// </summary>
		private int getMoveLength()
		{
			if (ButtonList == null)return 60;else
			return this.pictureBox1.Width - bladeWeight * ButtonList.Length;
		}
		/// <summary>
		/// 重置刀片x坐标
		/// </summary>
		private void setButtonPos()
		{
			for(int i = 0;i < ButtonList.Length;i++)
			{
				if (ButtonList[i].rect.X > pictureBox1.Width / 2)
				{
					ButtonList[i].rect.X = pictureBox1.Width - bladeWeight * (ButtonList.Length - i) - 1;
                }
			}
        }
		/// <summary>
		/// 切换启用或禁止
		/// </summary>
		public void setEnable()
		{
			foreach (string str in ControlHash.Keys)
            {
                UserControl c = ControlHash[str];
                c.Enabled = TempVar.EventButtonIsEnable;
			}
        }

		/// <summary>
		/// Clears hover state on every blade once the pointer leaves, then redraws.
		/// </summary>
		private void pictureBox1_MouseLeave(object sender, EventArgs e)
		{
			foreach(BladeButton btn in ButtonList)
			{
				btn.MoveOff();
            }
            getDrawBitmap();
            Refresh();
        }
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// panel1 is added before pictureBox1, which puts it in front in z-order, so it overlays
		/// the full-size picture box. The timer ticks every 10 ms.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.panel1 = new System.Windows.Forms.Panel();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// timer1
			// 
			this.timer1.Interval = 10;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// panel1
			// 
			this.panel1.Location = new System.Drawing.Point(25, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(382, 119);
			this.panel1.TabIndex = 1;
			this.panel1.Visible = false;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureBox1.Location = new System.Drawing.Point(0, 0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(773, 116);
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			this.pictureBox1.Paint += new System.Windows.Forms.PaintEventHandler(this.bladeEvent_Paint);
			this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_Click);
			this.pictureBox1.MouseLeave += new System.EventHandler(this.pictureBox1_MouseLeave);
			this.pictureBox1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.BladeEvent_MouseMove);
			this.pictureBox1.Resize += new System.EventHandler(this.pictureBox1_Resize);
			// 
			// BladeEvent
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.pictureBox1);
			this.Name = "BladeEvent";
			this.Size = new System.Drawing.Size(773, 116);
			this.Load += new System.EventHandler(this.BladeEvent_Load);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);

		}
	}
}
