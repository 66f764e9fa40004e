/*
 * Edits one FBItemElement as either a string or a variable element, picked once through the
 * protected constructor's isVar flag. The constructor copies the element's index, colour and
 * position into the controls, and nothing goes back to the element until OK copies them back, sets
 * Type and isOk, and closes. Cancel, or closing the window, leaves the element untouched and isOk
 * false, so the caller should check isOk after ShowDialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using MelvoBex.Control.SystemData;
using MelvoBex.Dialog._2;
using MelvoBex.Game;

namespace MelvoBex.FloatButton {
    /// <summary>
    /// Dialog for a string element, Type 1: the game string shown (StrIndex, StrName), its colour
    /// (FontColor, "r,g,b") and its position. EVa is the same for a variable, Type 2.
    /// </summary>
    public class EStr:Form {
        public EStr(FBItemElement main) : this(main, false) {
        }

        protected EStr(FBItemElement main, bool isVar) {
            InitializeComponent();
            Main=main;
            this.isVar=isVar;
            textButton1.openType=isVar ? 6 : 8;
            groupBox1.Text=isVar ? "变量" : "字符串";
            Text="组件元素 - "+groupBox1.Text;
            // An empty index is read as "0", and any other text must parse as an integer or
            // Convert.ToInt32 throws. For example, StrIndex "" gives setText(0) and "12" gives
            // setText(12).
            textButton1.setText(Convert.ToInt32((isVar ? Main.VarIndex : Main.StrIndex)=="" ? "0" : (isVar ? Main.VarIndex : Main.StrIndex)));
            picColor.BackColor=Game_Message.StringToColor(Main.FontColor);
            // Main.X and Main.Y must lie within the boxes' range of -9999 to 9999, or setting
            // Value throws ArgumentOutOfRangeException.
            numericUpDown1.Value=Main.X;
            numericUpDown2.Value=Main.Y;
        }

        private FBItemElement Main;
        private bool isVar;

        /// <summary>
        /// Set true only by the OK button, after Main is written.
        /// </summary>
        public bool isOk=false;

        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button1;
        private GroupBox groupBox1;
        private TextButton textButton1;
        private Label label3;
        private PictureBox picColor;
        private GroupBox groupBox2;
        private Label label2;
        private NumericUpDown numericUpDown2;
        private Label label1;
        private NumericUpDown numericUpDown1;
        private System.ComponentModel.IContainer components=null;

        /// <summary>
        /// The swatch changes only when the colour dialog reports ok, and Main.FontColor is written
        /// later, by OK.
        /// </summary>
        private void picColor_Click(object sender,EventArgs e) {
            ColorDialogEX cd=new ColorDialogEX(picColor.BackColor);
            cd.ShowDialog();
            if(cd.ok) picColor.BackColor=cd.returnColor;
        }

        private void button2_Click(object sender,EventArgs e) {
            Main.X=Convert.ToInt32(numericUpDown1.Value);
            Main.Y=Convert.ToInt32(numericUpDown2.Value);
            Main.FontColor=Game_Message.ColorToString(picColor.BackColor,true);
            if(isVar) {
                Main.Type=2;
                Main.VarIndex=textButton1.returns[0];
                Main.VarName=textButton1.returns[1];
            } else {
                Main.Type=1;
                Main.StrIndex=textButton1.returns[0];
                Main.StrName=textButton1.returns[1];
            }
            // ElementInfo is optional; when it is present, its position is kept equal to the
            // element's.
            if(Main.ElementInfo!=null) {
                Main.ElementInfo.X=Main.X;
                Main.ElementInfo.Y=Main.Y;
            }
            isOk=true;
            Close();
        }
        private void button1_Click(object sender,EventArgs e) {
            isOk=false;
            Close();
        }

        protected override void Dispose(bool disposing) {
            if(disposing&&components!=null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            button2=new System.Windows.Forms.Button();
            button1=new System.Windows.Forms.Button();
            groupBox1=new GroupBox();
            textButton1=new TextButton();
            label3=new Label();
            picColor=new PictureBox();
            groupBox2=new GroupBox();
            label2=new Label();
            numericUpDown2=new NumericUpDown();
            label1=new Label();
            numericUpDown1=new NumericUpDown();
            groupBox1.SuspendLayout();
            groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)picColor).BeginInit();
            ((System.ComponentModel.ISupportInitialize)numericUpDown2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)numericUpDown1).BeginInit();
            SuspendLayout();
            // button2
            button2.Location=new Point(134,162);
            button2.Name="button2";
            button2.Size=new Size(75,23);
            button2.TabIndex=9;
            button2.Text="确定";
            button2.UseVisualStyleBackColor=true;
            button2.Click+=new EventHandler(button2_Click);
            // button1
            button1.DialogResult=DialogResult.Cancel;
            button1.Location=new Point(215,162);
            button1.Name="button1";
            button1.Size=new Size(75,23);
            button1.TabIndex=8;
            button1.Text="取消";
            button1.UseVisualStyleBackColor=true;
            button1.Click+=new EventHandler(button1_Click);
            // groupBox1
            groupBox1.Controls.Add(textButton1);
            groupBox1.Controls.Add(label3);
            groupBox1.Controls.Add(picColor);
            groupBox1.Location=new Point(12,10);
            groupBox1.Name="groupBox1";
            groupBox1.Size=new Size(295,78);
            groupBox1.TabIndex=7;
            groupBox1.TabStop=false;
            // textButton1
            textButton1.Location=new Point(6,20);
            textButton1.Name="textButton1";
            textButton1.Size=new Size(272,22);
            textButton1.TabIndex=0;
            // label3
            label3.AutoSize=true;
            label3.Location=new Point(6,53);
            label3.Name="label3";
            label3.TabIndex=1;
            label3.Text="颜色：";
            // picColor
            picColor.BorderStyle=BorderStyle.FixedSingle;
            picColor.Cursor=Cursors.Hand;
            picColor.Location=new Point(50,48);
            picColor.Name="picColor";
            picColor.Size=new Size(40,22);
            picColor.TabIndex=2;
            picColor.TabStop=false;
            picColor.Click+=new EventHandler(picColor_Click);
            // groupBox2
            groupBox2.Controls.Add(label2);
            groupBox2.Controls.Add(numericUpDown2);
            groupBox2.Controls.Add(label1);
            groupBox2.Controls.Add(numericUpDown1);
            groupBox2.Location=new Point(12,94);
            groupBox2.Name="groupBox2";
            groupBox2.Size=new Size(295,62);
            groupBox2.TabIndex=6;
            groupBox2.TabStop=false;
            groupBox2.Text="坐标";
            // label2
            label2.AutoSize=true;
            label2.Location=new Point(150,30);
            label2.Name="label2";
            label2.TabIndex=5;
            label2.Text="Y:";
            // numericUpDown2
            numericUpDown2.Location=new Point(171,25);
            numericUpDown2.Maximum=new decimal(new int[] { 9999,0,0,0 });
            numericUpDown2.Minimum=new decimal(new int[] { 9999,0,0,-2147483648 });
            numericUpDown2.Name="numericUpDown2";
            numericUpDown2.Size=new Size(107,21);
            numericUpDown2.TabIndex=4;
            // label1
            label1.AutoSize=true;
            label1.Location=new Point(6,30);
            label1.Name="label1";
            label1.TabIndex=3;
            label1.Text="X:";
            // numericUpDown1
            numericUpDown1.Location=new Point(27,26);
            numericUpDown1.Maximum=new decimal(new int[] { 9999,0,0,0 });
            numericUpDown1.Minimum=new decimal(new int[] { 9999,0,0,-2147483648 });
            numericUpDown1.Name="numericUpDown1";
            numericUpDown1.Size=new Size(107,21);
            numericUpDown1.TabIndex=2;
            // EStr
            AcceptButton=button2;
            AutoScaleDimensions=new SizeF(6F,12F);
            AutoScaleMode=AutoScaleMode.Font;
            CancelButton=button1;
            ClientSize=new Size(319,195);
            Controls.Add(button2);
            Controls.Add(button1);
            Controls.Add(groupBox1);
            Controls.Add(groupBox2);
            FormBorderStyle=FormBorderStyle.FixedSingle;
            MaximizeBox=false;
            MinimizeBox=false;
            Name="EStr";
            ShowIcon=false;
            ShowInTaskbar=false;
            StartPosition=FormStartPosition.CenterScreen;
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)picColor).EndInit();
            ((System.ComponentModel.ISupportInitialize)numericUpDown2).EndInit();
            ((System.ComponentModel.ISupportInitialize)numericUpDown1).EndInit();
            ResumeLayout(false);
        }
    }

    /// <summary>
    /// Dialog for a variable element, Type 2: EStr with a variable in place of the string.
    /// </summary>
    public class EVa:EStr {
        public EVa(FBItemElement main) : base(main, true) {
        }
    }
}
