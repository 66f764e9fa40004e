/*
 * Edits a picture element that is shown either from a file path or from a string index.
 * InitControl loads the element into the two radio buttons, two text buttons and the coordinate
 * spinners. The shared radio handler keeps only the chosen mode's input enabled. button2 writes
 * the values back and closes the form, and callers read isOk afterwards to learn whether Main was
 * updated. With a null element, OK closes without writing and isOk stays false.
 */
using System;

using MelvoBex.Control.SystemData;
using MelvoBex.Root;

using System.Windows.Forms;

namespace MelvoBex.FloatButton {
    /// <summary>
    /// Dialog for a picture element, Type 0: either a fixed image path in Main.Image or, with
    /// isStrImage set, a string index in IndexOfStr.
    /// </summary>
    public class EPic:Form {
        public EPic(FBItemElement main) {
            InitializeComponent();
            Main=main;
            InitControl();
        }

        /// <summary>
        /// The element updated in place by button2_Click; it may be null.
        /// </summary>
        private FBItemElement Main;

        /// <summary>
        /// Set true only by button2_Click after Main is written; closing the dialog any other way
        /// leaves it false.
        /// </summary>
        public bool isOk=false;

        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button1;
        private GroupBox groupBox1;
        private TextButton textButton2;
        private TextButton textButton1;
        private RadioButton radioButton2;
        private RadioButton radioButton1;
        private GroupBox groupBox2;
        private Label label2;
        private NumericUpDown numericUpDown2;
        private Label label1;
        private NumericUpDown numericUpDown1;
        private System.ComponentModel.IContainer components=null;

        private void InitControl() {
            if(Main!=null) {
                // Each branch fills both text buttons, so the inactive one still holds a value if
                // the user switches modes.
                if(!Main.isStrImage) {
                    radioButton1.Checked=true;
                    textButton1.setText(Main.Image,true);
                    textButton1.returns=new string[] { Main.Image,""};
                    textButton2.setText(0);
                } else {
                    radioButton2.Checked=true;
                    textButton2.setText(Convert.ToInt32(Main.IndexOfStr));
                    textButton1.returns=new string[] { "(无)",""};
                    textButton1.setText("(无)",false);
                }
                // Main.X and Main.Y must lie in -9999..9999, the spinners' range, or setting Value
                // throws.
                numericUpDown1.Value=Main.X;
                numericUpDown2.Value=Main.Y;
            } else {
                // Only the mode is chosen here; the spinners stay at their initial 0.
                radioButton1.Checked=true;
            }
        }

        /// <summary>
        /// Shared by both radio buttons, so one switch fires it twice; reading Checked keeps both
        /// calls in agreement.
        /// </summary>
        private void radioButtonCheckedChanged(object sender,EventArgs e) {
            // If neither button is checked, both branches are skipped and the Enabled states stay
            // as they were.
            if(radioButton1.Checked) {
                textButton1.Enabled=true;
                textButton2.Enabled=false;
            } else if(radioButton2.Checked) {
                textButton1.Enabled=false;
                textButton2.Enabled=true;
            }
        }

        private void button2_Click(object sender,EventArgs e) {
            if(Main==null) {
                Close();
                return;
            }
            // Coordinates and Type are written before the mode check, so they are updated in
            // either mode.
            Main.X=Convert.ToInt32(numericUpDown1.Value);
            Main.Y=Convert.ToInt32(numericUpDown2.Value);
            Main.Type=0;
            // Only the selected mode's field is written; the other keeps its old value.
            if(radioButton2.Checked) {
                Main.isStrImage=true;
                // returns[0] must parse as an integer or Convert.ToInt32 throws; by then X, Y and
                // Type have already been written.
                Main.IndexOfStr=Convert.ToInt32(textButton2.returns[0]);
            } else {
                Main.isStrImage=false;
                Main.Image=textButton1.returns[0];
            }
            isOk=true;
            Close();
        }
        /// <summary>
        /// Writes nothing to Main.
        /// </summary>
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

        /// <summary>
        /// textButton2 starts disabled to match radioButton1 being checked by default, before
        /// CheckedChanged has had a chance to fire.
        /// </summary>
        private void InitializeComponent() {
            button2=new System.Windows.Forms.Button();
            button1=new System.Windows.Forms.Button();
            groupBox1=new GroupBox();
            textButton2=new TextButton();
            textButton1=new TextButton();
            radioButton2=new RadioButton();
            radioButton1=new RadioButton();
            groupBox2=new GroupBox();
            label2=new Label();
            numericUpDown2=new NumericUpDown();
            label1=new Label();
            numericUpDown1=new NumericUpDown();
            groupBox1.SuspendLayout();
            groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)numericUpDown2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)numericUpDown1).BeginInit();
            SuspendLayout();
            // button2
            button2.DialogResult=DialogResult.Cancel;
            button2.Location=new System.Drawing.Point(134,162);
            button2.Name="button2";
            button2.Size=new System.Drawing.Size(75,23);
            button2.TabIndex=9;
            button2.Text="确定";
            button2.UseVisualStyleBackColor=true;
            button2.Click+=new EventHandler(button2_Click);
            // button1
            button1.Location=new System.Drawing.Point(215,162);
            button1.Name="button1";
            button1.Size=new System.Drawing.Size(75,23);
            button1.TabIndex=8;
            button1.Text="取消";
            button1.UseVisualStyleBackColor=true;
            button1.Click+=new EventHandler(button1_Click);
            // groupBox1
            groupBox1.Controls.Add(textButton2);
            groupBox1.Controls.Add(textButton1);
            groupBox1.Controls.Add(radioButton2);
            groupBox1.Controls.Add(radioButton1);
            groupBox1.Location=new System.Drawing.Point(12,10);
            groupBox1.Name="groupBox1";
            groupBox1.Size=new System.Drawing.Size(295,78);
            groupBox1.TabIndex=7;
            groupBox1.TabStop=false;
            groupBox1.Text="图像";
            // textButton2
            textButton2.Enabled=false;
            textButton2.fileIn=null;
            textButton2.Location=new System.Drawing.Point(152,47);
            textButton2.Name="textButton2";
            textButton2.openType=8;
            textButton2.Size=new System.Drawing.Size(126,22);
            textButton2.TabIndex=3;
            // textButton1
            textButton1.fileIn="Other";
            textButton1.Location=new System.Drawing.Point(152,17);
            textButton1.Name="textButton1";
            textButton1.openType=1;
            textButton1.Size=new System.Drawing.Size(126,22);
            textButton1.TabIndex=2;
            // radioButton2
            radioButton2.AutoSize=true;
            radioButton2.Location=new System.Drawing.Point(6,50);
            radioButton2.Name="radioButton2";
            radioButton2.Size=new System.Drawing.Size(131,16);
            radioButton2.TabIndex=1;
            radioButton2.Text="使用字符串指定图片";
            radioButton2.UseVisualStyleBackColor=true;
            radioButton2.CheckedChanged+=new EventHandler(radioButtonCheckedChanged);
            // radioButton1
            radioButton1.AutoSize=true;
            radioButton1.Checked=true;
            radioButton1.Location=new System.Drawing.Point(6,20);
            radioButton1.Name="radioButton1";
            radioButton1.Size=new System.Drawing.Size(119,16);
            radioButton1.TabIndex=0;
            radioButton1.TabStop=true;
            radioButton1.Text="使用指定路径图片";
            radioButton1.UseVisualStyleBackColor=true;
            radioButton1.CheckedChanged+=new EventHandler(radioButtonCheckedChanged);
            // groupBox2
            groupBox2.Controls.Add(label2);
            groupBox2.Controls.Add(numericUpDown2);
            groupBox2.Controls.Add(label1);
            groupBox2.Controls.Add(numericUpDown1);
            groupBox2.Location=new System.Drawing.Point(12,94);
            groupBox2.Name="groupBox2";
            groupBox2.Size=new System.Drawing.Size(295,62);
            groupBox2.TabIndex=6;
            groupBox2.TabStop=false;
            groupBox2.Text="坐标";
            // label2
            label2.AutoSize=true;
            label2.Location=new System.Drawing.Point(150,30);
            label2.Name="label2";
            label2.Size=new System.Drawing.Size(17,12);
            label2.TabIndex=5;
            label2.Text="Y:";
            // numericUpDown2
            numericUpDown2.Location=new System.Drawing.Point(171,25);
            numericUpDown2.Maximum=new decimal(new int[] { 9999,0,0,0 });
            numericUpDown2.Minimum=new decimal(new int[] { 9999,0,0,-2147483648 });
            numericUpDown2.Name="numericUpDown2";
            numericUpDown2.Size=new System.Drawing.Size(107,21);
            numericUpDown2.TabIndex=4;
            // label1
            label1.AutoSize=true;
            label1.Location=new System.Drawing.Point(6,30);
            label1.Name="label1";
            label1.Size=new System.Drawing.Size(17,12);
            label1.TabIndex=3;
            label1.Text="X:";
            // numericUpDown1
            numericUpDown1.Location=new System.Drawing.Point(27,26);
            numericUpDown1.Maximum=new decimal(new int[] { 9999,0,0,0 });
            numericUpDown1.Minimum=new decimal(new int[] { 9999,0,0,-2147483648 });
            numericUpDown1.Name="numericUpDown1";
            numericUpDown1.Size=new System.Drawing.Size(107,21);
            numericUpDown1.TabIndex=2;
            // EPic
            AutoScaleDimensions=new System.Drawing.SizeF(6F,12F);
            AutoScaleMode=AutoScaleMode.Font;
            ClientSize=new System.Drawing.Size(319,195);
            Controls.Add(button2);
            Controls.Add(button1);
            Controls.Add(groupBox1);
            Controls.Add(groupBox2);
            FormBorderStyle=FormBorderStyle.FixedSingle;
            Margin=new Padding(2);
            MaximizeBox=false;
            MinimizeBox=false;
            Name="EPic";
            ShowIcon=false;
            ShowInTaskbar=false;
            StartPosition=FormStartPosition.CenterScreen;
            Text="组件元素 - 图片";
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)numericUpDown2).EndInit();
            ((System.ComponentModel.ISupportInitialize)numericUpDown1).EndInit();
            ResumeLayout(false);
        }
    }
}
