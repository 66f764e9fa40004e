/*
 * Draws a selectable tile whose background image depends on two flags, selected and covered, and
 * which carries a text label, an image label and a name. The flags only change fields, so the
 * caller must invalidate the control to see a new look. The three images come from resources when
 * each instance is built.
 */
using MelvoBex.Dialog_F._11;
using System.Drawing;
using System.Windows.Forms;

namespace MelvoBex.Control
{
    public class WorldText : UserControl
    {
        private bool isSelect = false;//是否被点击
        private bool isOver = false; //是否被覆盖
        public string name = ""; //世界观的名字

        private Image backClickImage1 = Properties.Resources.duihao;
        private Image backClickImage2 = Properties.Resources.gray_border;
        private Image backClickImage3 = Properties.Resources.choosed_gray;
        /// <summary>
        /// This field is public for outside code to set. Nothing in this class reads it.
        /// </summary>
        public MakePack_New_F function;

        private System.ComponentModel.IContainer components = null;

        
        public WorldText()
        {
            InitializeComponent();
        }
        public bool IsSelect
        {
            get { return isSelect; }
            // Setting the flag does not repaint; the new state appears on the next Paint.
            set { isSelect = value; }
        }
        public bool IsOver
        {
            get { return isOver; }
            set { isOver = value; }
        }
        private void world_Paint(object sender, PaintEventArgs e)
        {
            // If the tile is not selected, only the gray border is drawn. If it is selected but
            // not covered, the check image is drawn at the origin. If it is selected and covered,
            // the border is drawn and the chosen-gray image is placed at x 111.
            if (isSelect)
            {
                if(isOver)
                {
                    e.Graphics.DrawImage(backClickImage2, 0, 0, backClickImage2.Width, backClickImage2.Height);
                    e.Graphics.DrawImage(backClickImage3, 111, 0, backClickImage3.Width, backClickImage3.Height);
                }
                else
                {
                    e.Graphics.DrawImage(backClickImage1, 0, 0, backClickImage1.Width, backClickImage1.Height);
                }
                
            }
            else
            { 
                e.Graphics.DrawImage(backClickImage2, 0, 0, backClickImage2.Width, backClickImage2.Height);
            }
        }
        public Label worldTextLabel;
        public Label worldImageLabel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码
        private void InitializeComponent()
        {
            this.worldTextLabel = new System.Windows.Forms.Label();
            this.worldImageLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // worldTextLabel
            // 
            this.worldTextLabel.AutoSize = true;
            this.worldTextLabel.Font = new System.Drawing.Font("黑体", 12F);
            this.worldTextLabel.ForeColor = System.Drawing.Color.FromArgb(43, 43, 43);
            this.worldTextLabel.Location = new System.Drawing.Point(50, 75);
            this.worldTextLabel.Name = "worldTextLabel";
            this.worldTextLabel.Size = new System.Drawing.Size(0, 16);
            this.worldTextLabel.TabIndex = 0;
            // 
            // worldImageLabel
            // 
            this.worldImageLabel.Location = new System.Drawing.Point(30, 1);
            this.worldImageLabel.Name = "worldImageLabel";
            this.worldImageLabel.Size = new System.Drawing.Size(79, 73);
            this.worldImageLabel.TabIndex = 1;
            // 
            // WorldText
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(247, 248, 250);
            this.Controls.Add(this.worldImageLabel);
            this.Controls.Add(this.worldTextLabel);
            this.Name = "WorldText";
            this.Size = new System.Drawing.Size(139, 99);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.world_Paint);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
