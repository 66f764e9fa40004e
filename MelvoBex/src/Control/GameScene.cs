/*
 * Hosts the main scene view as a PictureBox that forwards painting, mouse, keyboard,
 * drag-and-drop, resize and timer events to a GameScene_F helper created in each constructor. The
 * helper receives this control and does the drawing through drawMain as well as all input
 * handling. init must run after project data is loaded; before that it returns without enabling
 * drops, user painting or key handling. Mouse-down and key-up both take focus back, so later key
 * presses keep reaching the helper.
 */
using MelvoBex.Control_F;
using MelvoBex.Root;
using DataStructure;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MelvoBex.Control
{
    //容器
    public class GameScene : PictureBox
    {
        //主窗口类
        public GameScene_F function;
        /// <summary>
        /// Once enabled, the timer ticks every 25 ms. Each tick lets the helper update its bitmap
        /// and then invalidates the control so OnPaint redraws it.
        /// </summary>
        public System.Windows.Forms.Timer update_time;

        private IContainer components = null;

        public GameScene()
            : base()
        {
            InitializeComponent();
            // Both constructors create the helper with this control, so every handler below can
            // rely on it.
            function = new GameScene_F(this);
        }

        public GameScene(IContainer container)
        {
            // Adding the control to the container means it is disposed together with that
            // container.
            container.Add(this);
            InitializeComponent();
            function = new GameScene_F(this);
        }

        public void init()
        {
            //初始化
            if (TempVar.Pdata == null)
                return;
            // Helper initialisation runs before the control styles and the key handler are set up.
            function.init();
            this.AllowDrop = true;
            //绘图表面缓冲
            this.DoubleBuffered = true;
            //开启自定义绘图
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.Selectable, true);
            this.SetStyle(ControlStyles.UseTextForAccessibility, true);
            // Keys go through PreviewKeyDown, which is raised for navigation keys such as the
            // arrows as well, before normal key processing.
            this.PreviewKeyDown += new PreviewKeyDownEventHandler(GameScene_PreviewKeyDown);
        }

        public void OnPreview(object sender, EventArgs e)
        {
            function.OnPreview(sender, e);
        }

        #region //窗口键盘按下控制

        void GameScene_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            function.keyDown(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            function.keyUP();
            // KeyUp is not passed to the base class; the helper is told a key was released and
            // focus is taken back.
            this.Focus();
        }
        #endregion

        private void GameScene_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                // All scene drawing comes from drawMain. Anything it throws is ignored, leaving
                // that frame as far as it got.
                function.drawMain(e.Graphics);
            }
            catch { }
        }

        private void GameScene_DragEnter(object sender, DragEventArgs e)
        {
            function.DragEnter(e);
        }

        private void GameScene_DragOver(object sender, DragEventArgs e)
        {
            function.DragMove(e);
        }

        private void GameScene_DragDrop(object sender, DragEventArgs e)
        {
            function.DragEnd(e);
        }

        private void GameScene_DragLeave(object sender, EventArgs e)
        {
            function.DragClose();
        }

        private void GameScene_DoubleClick(object sender, EventArgs e)
        {
            function.main_MouseDoubleClick();
        }

        private void GameScene_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                function.main_MouseMove(sender, e);
            }
            catch { }
        }

        private void GameScene_MouseDown(object sender, MouseEventArgs e)
        {
            function.main_MouseDown(sender, e);
            // Focusing after a click makes this selectable control receive the next keystrokes.
            this.Focus();
        }

        private void GameScene_MouseUp(object sender, MouseEventArgs e)
        {
            function.main_MouseUp(sender, e);
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            // Painting goes straight to GameScene_Paint without calling the base PictureBox
            // painting.
            GameScene_Paint(this, pe);
        }

        private void update_time_Tick(object sender, EventArgs e)
        {
            function.updateBitmap();
            this.Invalidate();
        }

        private void GameScene_Resize(object sender, EventArgs e)
        {
            function.MainResize(sender, e);
        }

        private void GameScene_SizeChanged(object sender, EventArgs e)
        {
            function.MainSizeChanged(sender, e);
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
            this.components = new System.ComponentModel.Container();
            this.update_time = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // update_time
            // 
            this.update_time.Interval = 25;
            this.update_time.Tick += new System.EventHandler(this.update_time_Tick);
            // 
            // GameScene
            // 
            this.SizeChanged += new System.EventHandler(this.GameScene_SizeChanged);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.GameScene_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.GameScene_DragEnter);
            this.DragOver += new System.Windows.Forms.DragEventHandler(this.GameScene_DragOver);
            this.DragLeave += new System.EventHandler(this.GameScene_DragLeave);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.GameScene_Paint);
            this.DoubleClick += new System.EventHandler(this.GameScene_DoubleClick);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.GameScene_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.GameScene_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.GameScene_MouseUp);
            this.Resize += new System.EventHandler(this.GameScene_Resize);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
