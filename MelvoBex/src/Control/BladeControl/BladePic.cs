/*
 * Two WinForms panels, each showing a grid of buttons that add script events. BladePic does the
 * work itself: each click opens a modal dialog, or reuses an event found at a fixed lookup
 * position, and passes the result to EventClass.addEvent. Most of its picture buttons also write a
 * click entry to LogClass. Blade_Easy1 does none of this itself; it forwards each click to its
 * Blade_Easy1_F helper with a numeric picture code or an audio action, plus the clicked button.
 * Both panels paint a coloured fill with a decorative image anchored near the bottom-right corner.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MelvoBex.Root;
using MelvoBex.Dialog;
using MelvoBex.Ctrl;
using MelvoBex.Dialog._1;
using DataStructure;
using MelvoBex.Dialog._11;
using MelvoBex.Dialog._3;
using MelvoBex.Dialog._4;
using MelvoBex.Dialog._6;
using MelvoBex.Dialog_class;
using MelvoBex.Control_F.BladeControl_F;
using MelvoBex.Tool;

namespace MelvoBex.Control.BladeControl
{
    public class BladePic : UserControl
    {
        private BladePic_F function;
        /// <summary>
        /// Prefix added to the log text written by setLog and btnWait_Click.
        /// </summary>
        private String logName = "高级模式-事件操作-";

        public EventCommand eventCmd;

        private System.Windows.Forms.Button button6;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Button button7;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.Button button9;
        private System.Windows.Forms.Button btnAddOAF;
        private System.Windows.Forms.Button btnWait;
        private System.Windows.Forms.Button btnVideo;
        private System.Windows.Forms.Button btnOpVideo;
        private System.Windows.Forms.Button button8;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// InitializeComponent runs first, so every button field is already created when BladePic_F
        /// receives this control.
        /// </summary>
        public BladePic()
        {
            InitializeComponent();
            function = new BladePic_F(this);
        }

        private void button6_Click(object sender, EventArgs e)
        {
            Dialog._4.P_PictureShow show;

            // Looks for an existing 显示立绘 event using the arguments 0 and -1. A null result means a
            // new event must be built through the dialog.
            EventCommand em = EventClass.getEventByCode(EventCommand.EventID.显示立绘, 0,
                            -1);
            if (em == null)
            {
                // The second argument selects the picture kind; this button passes 3 and false,
                // while the other picture buttons pass 1, 2 and 23 with true.
                show = new Dialog._4.P_PictureShow(
                        EventClass.getDeep(), 3, false);
                show.ShowDialog();
                // On cancel em stays null, so nothing is added and the log below records 空图.
                if (show.ok)
                {
                    em = show.main_evet;
                }
            }
            else
            {
                // When an event was found, it is re-edited through updateData instead of opening a
                // new dialog.
                em = EventClass.updateData(em, false);
            }

            // Reached by both branches, so a created event and an updated event are added the same
            // way.
            if (em != null)
            {
                EventClass.addEvent(em, true, true, -1, true);
            }

            // Logged on every path, including cancel; setLog turns a null em into the empty-image
            // message.
            setLog(button6, em);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            Dialog._4.P_PictureShow show;
            EventCommand em = EventClass.getEventByCode(EventCommand.EventID.显示立绘, 0,
                            -1);
            if (em == null)
            {
                // Same flow as button6_Click, but with picture kind 1 and true as the third
                // argument.
                show = new Dialog._4.P_PictureShow(
                        EventClass.getDeep(), 1, true);
                show.ShowDialog();
                if (show.ok)
                {
                    em = show.main_evet;
                }
            }
            else
            {
                em = EventClass.updateData(em, false);
            }

            if (em != null)
            {
                EventClass.addEvent(em, true, true, -1, true);
            }

            setLog(button1, em);
        }

        private void button2_Click(object sender, EventArgs e)
        {
            Dialog._4.P_PictureShow show;
            EventCommand em = EventClass.getEventByCode(EventCommand.EventID.显示立绘, 0,
                            -1);
            if (em == null)
            {
                show = new Dialog._4.P_PictureShow(
                        EventClass.getDeep(), 2, true);
                show.ShowDialog();
                if (show.ok)
                {
                    // This branch adds the dialog's event right here, and em stays null, so the
                    // shared add below runs only for an event returned by updateData.
                    EventClass.addEvent(show.main_evet, true, true, -1, true);
                }
            }
            else
            {
                em = EventClass.updateData(em, false);
            }

            if (em != null)
            {
                EventClass.addEvent(em, true, true, -1, true);
            }

            setLog(button2, em);
        }

        private void button3_Click(object sender, EventArgs e)
        {
            Dialog._4.P_PictureShow show;
            EventCommand em = EventClass.getEventByCode(EventCommand.EventID.显示立绘, 0,
                            -1);
            if (em == null)
            {
                // Picture kind 23; the add-then-null handling matches button2_Click.
                show = new Dialog._4.P_PictureShow(
                        EventClass.getDeep(), 23, true);
                show.ShowDialog();
                if (show.ok)
                {
                    EventClass.addEvent(show.main_evet, true, true, -1, true);
                }
            }
            else
            {
                em = EventClass.updateData(em, false);
            }
            if (em != null)
            {
                EventClass.addEvent(em, true, true, -1, true);
            }

            setLog(button3, em);
        }

        private void button4_Click(object sender, EventArgs e)
        {
            // Starts from the current picture selection, with true passed to getSelectPiclist, and
            // from a null initial event.
            MelvoBex.Dialog._4.P_PictureMove show = new MelvoBex.Dialog._4.P_PictureMove(null, EventClass.getDeep(),
                EventClass.getSelectPiclist(true), true);
            show.ShowDialog();

            if (show.ok)
            {
                EventClass.addEvent(show.main_event, true, true, -1, true);
                setLog(button4, show.main_event);
            }
            else
            {
                // On cancel only a cancel entry is logged, through the isCnacel flag, and no event
                // is added.
                setLog(button4, null, true);
            }
        }

        private void button8_Click(object sender, EventArgs e)
        {
            // Belongs to button8, which InitializeComponent sets to Visible = false, so users
            // cannot reach this handler through the UI.
            MelvoBex.Dialog._6.P_PictureRotate show = new MelvoBex.Dialog._6.P_PictureRotate(null, EventClass.getDeep(),
                EventClass.getSelectPiclist());
            show.ShowDialog();

            if (show.isOk)
            {
                EventClass.addEvent(show.returnEvent, true, true, -1, true);
                setLog(button8, show.returnEvent);
            }
            else
            {
                setLog(button8, null, true);
            }
        }

        private void button7_Click(object sender, EventArgs e)
        {
            // Like the move and rotate handlers, but it adds the event without writing a log
            // entry.
            MelvoBex.Dialog._4.P_PictureClose show = new MelvoBex.Dialog._4.P_PictureClose(null, EventClass.getDeep(),
                EventClass.getSelectPiclist());
            show.ShowDialog();

            if (show.ok)
            {
                EventClass.addEvent(show.main_event, true, true, -1, true);
            }
        }

        private void button5_Click(object sender, EventArgs e)
        {
            MelvoBex.Dialog._6.P_Mood show = new MelvoBex.Dialog._6.P_Mood(null, EventClass.getDeep());
            show.ShowDialog();
            if (show.isOk)
            {
                EventClass.addEvent(show.returnEvent, true, true, -1, true);
            }
        }

        private void BladePic_Paint(object sender, PaintEventArgs e)
        {
            Image img = Properties.Resources.event_pic;

            // The fill is one pixel wider than the control so the right edge is fully covered.
            e.Graphics.FillRectangle(new SolidBrush(ColorClass.刀片菜单_图像), 0, 0, this.Width + 1, this.Height);
            // Anchors the image to the bottom-right corner. For example, with a 335-pixel-wide
            // control and a 100-pixel-wide image, x = 235.
            e.Graphics.DrawImage(img, this.Width - img.Width, this.Height - img.Height, img.Width, img.Height);
        }

        /// <summary>
        /// Writes one mouse-click log entry labelled with the button's text. With isCnacel the
        /// message is 取消设置; otherwise it is logName followed by 设置图片： and em.Parameter[1], or by 空图
        /// when em is null.
        /// </summary>
        private void setLog(Button btn, EventCommand em, bool isCnacel = false)
        {
            if (isCnacel)
            {
                LogClass.AddLog(LogClass.操作类型.鼠标单击, btn.Text, "取消设置");
            }
            else
            {
                // Reading Parameter[1] requires every event passed here to carry at least two
                // parameters.
                LogClass.AddLog(LogClass.操作类型.鼠标单击, btn.Text, logName + (em != null ? "设置图片：" + em.Parameter[1] : "空图"));
            }
        }

        private void button9_Click(object sender, EventArgs e)
        {
            MelvoBex.Dialog._6.P_LoadImage show = new MelvoBex.Dialog._6.P_LoadImage(null, EventClass.getDeep());
            show.ShowDialog();
            if (show.ok)
            {
                EventClass.addEvent(show.mainEvent, true, true, -1, true);
            }
        }

        private void btnAddOAF_Click(object sender, EventArgs e)
        {
            Dialog._11.P_ShowOAF show;

            EventCommand em = EventClass.getEventByCode(EventCommand.EventID.循环播放图片, 0,
                            -1);
            if (em == null)
            {
                show = new Dialog._11.P_ShowOAF(
                        EventClass.getDeep(), 3, false);
                show.ShowDialog();
                if (show.ok)
                {
                    em = show.main_evet;
                }
            }
            else
            {
                em = EventClass.updateData(em, false);
            }
            if (em != null)
            {
                EventClass.addEvent(em, true, true, -1, true);
            }

            setLog(btnAddOAF, em);
        }

        private void btnWait_Click(object sender, EventArgs e)
        {
            // The existing 延迟操作 event, or null, goes straight into the dialog, which returns the
            // finished event in returnEvent.
            Dialog._3.L_Wait show = new Dialog._3.L_Wait(EventClass.getEventByCode(EventCommand.EventID.延迟操作, 0, -1),
                EventClass.getDeep());

            show.ShowDialog();
            if (show.isok)
            {
                EventClass.addEvent(show.returnEvent, true, true, -1, true);
            }

            // returnEvent.Parameter[0] is read only when isok is true, so a cancelled dialog never
            // touches returnEvent.
            LogClass.AddLog(LogClass.操作类型.鼠标单击, "等待", logName + (show.isok ? "增加事件-时间：" + show.returnEvent.Parameter[0] : "取消"));
        }

        private void btnVideo_Click(object sender, EventArgs e)
        {
            MelvoBex.Video.PlayVideo show = new MelvoBex.Video.PlayVideo(EventClass.getEventByCode(EventCommand.EventID.播放视频, 0, -1), EventClass.getDeep());
            show.ShowDialog();

            // These video dialogs report success through DialogResult, not through an ok flag like
            // the picture dialogs.
            if (show.DialogResult == DialogResult.OK)
            {
                EventClass.addEvent(show.main_evet, true, true, -1, true);
            }
        }

        private void btnOpVideo_Click(object sender, EventArgs e)
        {
            MelvoBex.Video.OperateVideo show = new MelvoBex.Video.OperateVideo(EventClass.getEventByCode(EventCommand.EventID.操作视频, 0, -1), EventClass.getDeep());
            show.ShowDialog();

            if (show.DialogResult == DialogResult.OK)
            {
                EventClass.addEvent(show.main_evet, true, true, -1, true);
            }
        }

        private void BladePic_Load(object sender, EventArgs e)
        {
            // Both video buttons are shown only when ProjectClass.CheckInner() returns true;
            // otherwise they stay hidden.
            btnVideo.Visible = btnOpVideo.Visible = ProjectClass.CheckInner();
        }

        protected override void Dispose(bool disposing)
        {
            // components is the designer container; it is released only on an explicit dispose,
            // not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out 95×23 buttons in columns at x = 12, 113, 214 and 316, with rows 29 pixels apart
        /// (y = 3, 32, 61, 90), and wires each Click event plus Load and Paint. button8 starts
        /// hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.button7 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.button6 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.button5 = new System.Windows.Forms.Button();
            this.button9 = new System.Windows.Forms.Button();
            this.btnAddOAF = new System.Windows.Forms.Button();
            this.btnWait = new System.Windows.Forms.Button();
            this.btnVideo = new System.Windows.Forms.Button();
            this.btnOpVideo = new System.Windows.Forms.Button();
            this.button8 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // button7
            // 
            this.button7.Location = new System.Drawing.Point(113, 32);
            this.button7.Name = "button7";
            this.button7.Size = new System.Drawing.Size(95, 23);
            this.button7.TabIndex = 60;
            this.button7.Text = "图片消除";
            this.button7.UseVisualStyleBackColor = true;
            this.button7.Click += new System.EventHandler(this.button7_Click);
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(113, 3);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(95, 23);
            this.button4.TabIndex = 57;
            this.button4.Text = "移动图片";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // button6
            // 
            this.button6.Location = new System.Drawing.Point(12, 90);
            this.button6.Name = "button6";
            this.button6.Size = new System.Drawing.Size(95, 23);
            this.button6.TabIndex = 63;
            this.button6.Text = "立绘";
            this.button6.UseVisualStyleBackColor = true;
            this.button6.Click += new System.EventHandler(this.button6_Click);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(12, 61);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(95, 23);
            this.button3.TabIndex = 61;
            this.button3.Text = "前景图";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(12, 32);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(95, 23);
            this.button2.TabIndex = 58;
            this.button2.Text = "背景图";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(12, 3);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(95, 23);
            this.button1.TabIndex = 56;
            this.button1.Text = "远景图";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button5
            // 
            this.button5.Location = new System.Drawing.Point(113, 61);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(95, 23);
            this.button5.TabIndex = 62;
            this.button5.Text = "显示心情";
            this.button5.UseVisualStyleBackColor = true;
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // 
            // button9
            // 
            this.button9.Location = new System.Drawing.Point(113, 90);
            this.button9.Name = "button9";
            this.button9.Size = new System.Drawing.Size(95, 23);
            this.button9.TabIndex = 64;
            this.button9.Text = "预加载资源";
            this.button9.UseVisualStyleBackColor = true;
            this.button9.Click += new System.EventHandler(this.button9_Click);
            // 
            // btnAddOAF
            // 
            this.btnAddOAF.Location = new System.Drawing.Point(214, 3);
            this.btnAddOAF.Name = "btnAddOAF";
            this.btnAddOAF.Size = new System.Drawing.Size(95, 23);
            this.btnAddOAF.TabIndex = 65;
            this.btnAddOAF.Text = "显示动态图片";
            this.btnAddOAF.UseVisualStyleBackColor = true;
            this.btnAddOAF.Click += new System.EventHandler(this.btnAddOAF_Click);
            // 
            // btnWait
            // 
            this.btnWait.Location = new System.Drawing.Point(214, 32);
            this.btnWait.Name = "btnWait";
            this.btnWait.Size = new System.Drawing.Size(95, 23);
            this.btnWait.TabIndex = 66;
            this.btnWait.Text = "等待";
            this.btnWait.UseVisualStyleBackColor = true;
            this.btnWait.Click += new System.EventHandler(this.btnWait_Click);
            // 
            // btnVideo
            // 
            this.btnVideo.Location = new System.Drawing.Point(214, 61);
            this.btnVideo.Name = "btnVideo";
            this.btnVideo.Size = new System.Drawing.Size(95, 23);
            this.btnVideo.TabIndex = 68;
            this.btnVideo.Text = "播放视频";
            this.btnVideo.UseVisualStyleBackColor = true;
            this.btnVideo.Click += new System.EventHandler(this.btnVideo_Click);
            // 
            // btnOpVideo
            // 
            this.btnOpVideo.Location = new System.Drawing.Point(214, 90);
            this.btnOpVideo.Name = "btnOpVideo";
            this.btnOpVideo.Size = new System.Drawing.Size(95, 23);
            this.btnOpVideo.TabIndex = 69;
            this.btnOpVideo.Text = "操作视频";
            this.btnOpVideo.UseVisualStyleBackColor = true;
            this.btnOpVideo.Click += new System.EventHandler(this.btnOpVideo_Click);
            // 
            // button8
            // 
            this.button8.Location = new System.Drawing.Point(316, 3);
            this.button8.Name = "button8";
            this.button8.Size = new System.Drawing.Size(95, 23);
            this.button8.TabIndex = 70;
            this.button8.Text = "旋转图片";
            this.button8.UseVisualStyleBackColor = true;
            this.button8.Visible = false;
            this.button8.Click += new System.EventHandler(this.button8_Click);
            // 
            // BladePic
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.button8);
            this.Controls.Add(this.btnOpVideo);
            this.Controls.Add(this.btnVideo);
            this.Controls.Add(this.btnWait);
            this.Controls.Add(this.btnAddOAF);
            this.Controls.Add(this.button9);
            this.Controls.Add(this.button5);
            this.Controls.Add(this.button7);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button6);
            this.Controls.Add(this.button3);
            this.DoubleBuffered = true;
            this.Name = "BladePic";
            this.Size = new System.Drawing.Size(335, 119);
            this.Load += new System.EventHandler(this.BladePic_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.BladePic_Paint);
            this.ResumeLayout(false);
        }
    }
    /// <summary>
    /// Simplified panel in which every click is forwarded to Blade_Easy1_F together with the
    /// clicked button. Picture buttons pass a code: 1 far, 2 background, 23 foreground, and 3, 5
    /// and 4 for the left, centre and right 立绘. The buttons are public, so code outside this class
    /// can read them. The handler names do not match the buttons: button4_Click serves btnLeft,
    /// button1/2/3_Click serve btnFar, btnBD and btnFore, button11_Click serves btnMood, and
    /// button6/5/7/8_Click serve BGM, BGS, SE and voice. Each handler casts sender to Button, which
    /// is valid only because every handler is wired to a button.
    /// </summary>
    public class Blade_Easy1 : UserControl
    {
        public Blade_Easy1_F function;

        public System.Windows.Forms.Button btnLeft;
        public System.Windows.Forms.Button btnCenter;
        public System.Windows.Forms.Button btnRight;
        public System.Windows.Forms.Button btnMood;
        public System.Windows.Forms.Button btnFar;
        public System.Windows.Forms.Button btnBD;
        public System.Windows.Forms.Button btnFore;
        public System.Windows.Forms.Button btnSE;
        public System.Windows.Forms.Button btnBGM;
        public System.Windows.Forms.Button btnBGS;
        public System.Windows.Forms.Button btnVoice;
        private System.ComponentModel.IContainer components = null;

        public Blade_Easy1()
        {
            InitializeComponent();
            // Built after InitializeComponent, so the helper sees fully created public buttons.
            function = new Blade_Easy1_F(this);
        }

        //初始化数据
        private void Blade_Easy1_Load(object sender, EventArgs e)
        {
            // Data setup is deferred to Load, and init gets false.
            function.init(false);
        }
        //加上美工素材
        private void BladeEffect_Paint(object sender, PaintEventArgs e)
        {
            Image img = Properties.Resources.event_e_1;

            e.Graphics.FillRectangle(new SolidBrush(ColorClass.刀片菜单_图像音乐), 0, 0, this.Width + 1, this.Height + 1);
            // Unlike BladePic, the image is inset 5 pixels from the right edge and 10 from the
            // bottom, and the fill extends one pixel past both the width and the height.
            e.Graphics.DrawImage(img, this.Width - img.Width - 5, this.Height - img.Height - 10, img.Width, img.Height);
        }

        private void button4_Click(object sender, EventArgs e)
        {
            function.showPic(3, (Button)sender);
        }

        private void btnCenter_Click(object sender, EventArgs e)
        {
            function.showPic(5, (Button)sender);
        }

        private void btnRight_Click(object sender, EventArgs e)
        {
            function.showPic(4, (Button)sender);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            function.showPic(1, (Button)sender);
        }

        private void button2_Click(object sender, EventArgs e)
        {
            function.showPic(2, (Button)sender);
        }

        private void button3_Click(object sender, EventArgs e)
        {
            // Code 23 is the same foreground value that BladePic passes to P_PictureShow.
            function.showPic(23, (Button)sender);
        }

        private void button11_Click(object sender, EventArgs e)
        {
            function.showMood((Button)sender);
        }

        private void button6_Click(object sender, EventArgs e)
        {
            function.playBGM((Button)sender);
        }

        private void button5_Click(object sender, EventArgs e)
        {
            function.playBGS((Button)sender);
        }

        private void button7_Click(object sender, EventArgs e)
        {
            function.playSE((Button)sender);
        }

        private void button8_Click(object sender, EventArgs e)
        {
            function.playVoice((Button)sender);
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
            this.btnFar = new System.Windows.Forms.Button();
            this.btnBD = new System.Windows.Forms.Button();
            this.btnFore = new System.Windows.Forms.Button();
            this.btnLeft = new System.Windows.Forms.Button();
            this.btnBGM = new System.Windows.Forms.Button();
            this.btnSE = new System.Windows.Forms.Button();
            this.btnVoice = new System.Windows.Forms.Button();
            this.btnBGS = new System.Windows.Forms.Button();
            this.btnMood = new System.Windows.Forms.Button();
            this.btnCenter = new System.Windows.Forms.Button();
            this.btnRight = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnFar
            // 
            this.btnFar.Location = new System.Drawing.Point(117, 3);
            this.btnFar.Name = "btnFar";
            this.btnFar.Size = new System.Drawing.Size(95, 23);
            this.btnFar.TabIndex = 1;
            this.btnFar.Text = "远景图";
            this.btnFar.UseVisualStyleBackColor = true;
            this.btnFar.Click += new System.EventHandler(this.button1_Click);
            // 
            // btnBD
            // 
            this.btnBD.Location = new System.Drawing.Point(117, 32);
            this.btnBD.Name = "btnBD";
            this.btnBD.Size = new System.Drawing.Size(95, 23);
            this.btnBD.TabIndex = 4;
            this.btnBD.Text = "背景图";
            this.btnBD.UseVisualStyleBackColor = true;
            this.btnBD.Click += new System.EventHandler(this.button2_Click);
            // 
            // btnFore
            // 
            this.btnFore.Location = new System.Drawing.Point(117, 61);
            this.btnFore.Name = "btnFore";
            this.btnFore.Size = new System.Drawing.Size(95, 23);
            this.btnFore.TabIndex = 7;
            this.btnFore.Text = "前景图";
            this.btnFore.UseVisualStyleBackColor = true;
            this.btnFore.Click += new System.EventHandler(this.button3_Click);
            // 
            // btnLeft
            // 
            this.btnLeft.Location = new System.Drawing.Point(16, 3);
            this.btnLeft.Name = "btnLeft";
            this.btnLeft.Size = new System.Drawing.Size(95, 23);
            this.btnLeft.TabIndex = 0;
            this.btnLeft.Text = "立绘（左）";
            this.btnLeft.UseVisualStyleBackColor = true;
            this.btnLeft.Click += new System.EventHandler(this.button4_Click);
            // 
            // btnBGM
            // 
            this.btnBGM.Location = new System.Drawing.Point(219, 3);
            this.btnBGM.Name = "btnBGM";
            this.btnBGM.Size = new System.Drawing.Size(95, 23);
            this.btnBGM.TabIndex = 2;
            this.btnBGM.Text = "播放背景音乐";
            this.btnBGM.UseVisualStyleBackColor = true;
            this.btnBGM.Click += new System.EventHandler(this.button6_Click);
            // 
            // btnSE
            // 
            this.btnSE.Location = new System.Drawing.Point(219, 32);
            this.btnSE.Name = "btnSE";
            this.btnSE.Size = new System.Drawing.Size(95, 23);
            this.btnSE.TabIndex = 5;
            this.btnSE.Text = "播放音效";
            this.btnSE.UseVisualStyleBackColor = true;
            this.btnSE.Click += new System.EventHandler(this.button7_Click);
            // 
            // btnVoice
            // 
            this.btnVoice.Location = new System.Drawing.Point(219, 90);
            this.btnVoice.Name = "btnVoice";
            this.btnVoice.Size = new System.Drawing.Size(95, 23);
            this.btnVoice.TabIndex = 10;
            this.btnVoice.Text = "播放语音";
            this.btnVoice.UseVisualStyleBackColor = true;
            this.btnVoice.Click += new System.EventHandler(this.button8_Click);
            // 
            // btnBGS
            // 
            this.btnBGS.Location = new System.Drawing.Point(219, 61);
            this.btnBGS.Name = "btnBGS";
            this.btnBGS.Size = new System.Drawing.Size(95, 23);
            this.btnBGS.TabIndex = 8;
            this.btnBGS.Text = "播放循环音效";
            this.btnBGS.UseVisualStyleBackColor = true;
            this.btnBGS.Click += new System.EventHandler(this.button5_Click);
            // 
            // btnMood
            // 
            this.btnMood.Location = new System.Drawing.Point(16, 90);
            this.btnMood.Name = "btnMood";
            this.btnMood.Size = new System.Drawing.Size(95, 23);
            this.btnMood.TabIndex = 9;
            this.btnMood.Text = "显示心情";
            this.btnMood.UseVisualStyleBackColor = true;
            this.btnMood.Click += new System.EventHandler(this.button11_Click);
            // 
            // btnCenter
            // 
            this.btnCenter.Location = new System.Drawing.Point(16, 32);
            this.btnCenter.Name = "btnCenter";
            this.btnCenter.Size = new System.Drawing.Size(95, 23);
            this.btnCenter.TabIndex = 3;
            this.btnCenter.Text = "立绘（中）";
            this.btnCenter.UseVisualStyleBackColor = true;
            this.btnCenter.Click += new System.EventHandler(this.btnCenter_Click);
            // 
            // btnRight
            // 
            this.btnRight.Location = new System.Drawing.Point(16, 61);
            this.btnRight.Name = "btnRight";
            this.btnRight.Size = new System.Drawing.Size(95, 23);
            this.btnRight.TabIndex = 6;
            this.btnRight.Text = "立绘（右）";
            this.btnRight.UseVisualStyleBackColor = true;
            this.btnRight.Click += new System.EventHandler(this.btnRight_Click);
            // 
            // Blade_Easy1
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.btnRight);
            this.Controls.Add(this.btnCenter);
            this.Controls.Add(this.btnMood);
            this.Controls.Add(this.btnBGS);
            this.Controls.Add(this.btnVoice);
            this.Controls.Add(this.btnSE);
            this.Controls.Add(this.btnBGM);
            this.Controls.Add(this.btnLeft);
            this.Controls.Add(this.btnFore);
            this.Controls.Add(this.btnBD);
            this.Controls.Add(this.btnFar);
            this.DoubleBuffered = true;
            this.Name = "Blade_Easy1";
            this.Size = new System.Drawing.Size(335, 119);
            this.Load += new System.EventHandler(this.Blade_Easy1_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.BladeEffect_Paint);
            this.ResumeLayout(false);
        }
    }
}
