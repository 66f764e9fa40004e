/*
 * Hosts a single BladeEvent strip, set up in InitializeComponent with four tab labels, colors,
 * font and images, and keeps that strip centered as the control is resized. InitializeComponent
 * builds the strip and wires the Load and Resize handlers. The resize handler holds the strip's
 * width within fixed limits, and setEnable passes straight through to the strip.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using MelvoBex.Control_F;
using MelvoBex.Root;

namespace MelvoBex.Control
{
    public class EventEasy : UserControl
    {
        #region 变量定义
        /// <summary>
        /// 必须的容器
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Created and configured in InitializeComponent and added as this control's only child.
        /// </summary>
        public BladeEvent bladeEvent1;
        #endregion

        #region UserControl 重写方法
        public EventEasy()
        {
            /*  初始化 */
            
            InitializeComponent();
        }
        /// <summary>
        /// 控件大小改变
        /// </summary>
        private void EventHard_Resize(object sender, EventArgs e)
        {
            /* 主窗口变动 */
            if (this.Width < bladeEvent1.Width)
            {
                // Shrinking: the strip follows the control at Width - 3 but never drops below 347.
                // At Width 300 it stays 347 and Left becomes (300 - 347) / 2 = -23.
                if (this.Width > 350)
                    bladeEvent1.Width = this.Width - 3;
                else
                    bladeEvent1.Width = 347;
            }
            if (this.Width > bladeEvent1.Width)
            {
                // Growing: the strip tracks Width - 3 up to a cap of 587, so at Width 700 it is
                // 587 and Left is (700 - 587) / 2 = 56. This check runs after the block above, so
                // it sees any width that block just set.
                if (this.Width > 590)
                    bladeEvent1.Width = 587;
                else
                    bladeEvent1.Width = this.Width - 3;
            }
            bladeEvent1.Left = (this.Width - bladeEvent1.Width) / 2;
        }
        #endregion

        private void EventHard_Load(object sender, EventArgs e)
        {
            // Copies the host's background color, Orange from the designer, onto the strip when
            // the control loads.
            bladeEvent1.BackColor = this.BackColor;
            bladeEvent1.BackgroundImage = bladeEvent1.BackgroundImage;
        }

        public void setEnable()
        {
            bladeEvent1.setEnable();
        }

        /// <summary>  
        /// 清理所有正在使用的资源。
        /// </summary>  
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>  
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>  
        /// 设计器支持所需的方法 - 不要  
        /// 使用代码编辑器修改此方法的内容。  
        /// </summary>  
        private void InitializeComponent()
        {
            this.bladeEvent1 = new MelvoBex.Control.BladeEvent();
            this.SuspendLayout();
            // 
            // bladeEvent1
            // 
            this.bladeEvent1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.bladeEvent1.blackColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(199)))), ((int)(((byte)(20)))), ((int)(((byte)(20)))));
            this.bladeEvent1.blackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(155)))), ((int)(((byte)(39)))), ((int)(((byte)(15)))));
            this.bladeEvent1.bladeFont = new System.Drawing.Font("黑体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.bladeEvent1.BladeList = new string[] {
        "剧情文本",
        "图像音乐",
        "画面效果",
        "作品流程"};
            this.bladeEvent1.bladeWeight = 25;
            this.bladeEvent1.FlashSpeed = 10;
            this.bladeEvent1.fontColor = System.Drawing.Color.Black;
            this.bladeEvent1.frameCoarse = 0;
            this.bladeEvent1.frameColor = System.Drawing.Color.Black;
            this.bladeEvent1.Location = new System.Drawing.Point(29, 1);
            this.bladeEvent1.Margin = new System.Windows.Forms.Padding(0);
            this.bladeEvent1.mouseColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(115)))), ((int)(((byte)(41)))));
            this.bladeEvent1.mouseColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(75)))), ((int)(((byte)(11)))));
            this.bladeEvent1.MoveImage = global::MelvoBex.Properties.Resources.blade_button2;
            this.bladeEvent1.Name = "bladeEvent1";
            this.bladeEvent1.NoneImage = global::MelvoBex.Properties.Resources.blade_button1;
            this.bladeEvent1.Size = new System.Drawing.Size(583, 119);
            this.bladeEvent1.TabIndex = 0;
            // 
            // EventEasy
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Orange;
            this.BackgroundImage = global::MelvoBex.Properties.Resources.Oback;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.bladeEvent1);
            this.Name = "EventEasy";
            this.Size = new System.Drawing.Size(647, 118);
            this.Load += new System.EventHandler(this.EventHard_Load);
            this.Resize += new System.EventHandler(this.EventHard_Resize);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
