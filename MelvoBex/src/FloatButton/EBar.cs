/*
 * Edits a value-bar element through a form that works in two directions. The constructor builds
 * the controls first, because InitControl writes into them, and then copies the element's images,
 * indexes and coordinates into those controls. btnOK copies the values back onto the same
 * FBItemElement object. When no element is given, the fields show "(无)" placeholders and zeros,
 * and OK only sets DialogResult. The caller can tell OK from Cancel by the DialogResult.
 */
using System;
using System.Windows.Forms;

using MelvoBex.Control.SystemData;
using MelvoBex.Root;

namespace MelvoBex.FloatButton {
    /// <summary>
    /// Dialog for a value-bar element. Main.Image holds the background image, Main.FontColor the
    /// fill image, StrIndex the maximum source and VarIndex the current-value source; Type 3 marks
    /// the bar.
    /// </summary>
    public class EBar:Form {
        public EBar(FBItemElement main) {
            InitializeComponent();
            Main=main;
            InitControl();
        }
        /// <summary>
        /// The element edited in place; a null value makes the dialog collect input without storing
        /// it anywhere.
        /// </summary>
        private FBItemElement Main;

        private GroupBox groupBox2;
        private TextButton tbxMaxValue;
        private TextButton tbxCurrentValue;
        private Label label4;
        private Label label3;
        private GroupBox groupBox1;
        private Label label2;
        private Label label1;
        private GroupBox groupBox3;
        private Label label7;
        private NumericUpDown nudX;
        private Label label8;
        private NumericUpDown nudY;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        public TextButton tbxValueCurrentImage;
        public TextButton tbxValueBackImage;
        private System.ComponentModel.IContainer components=null;

        private void InitControl() {
            if(Main!=null) {
                // The image buttons get the stored text with true as setText's second argument,
                // while the null branch passes false for its placeholder.
                tbxValueBackImage.setText(Main.Image,true);
                tbxValueBackImage.returns=new string[] { Main.Image ,""};
                tbxValueCurrentImage.setText(Main.FontColor,true);
                tbxValueCurrentImage.returns=new string[] { Main.FontColor,""};
                // An empty index shows as 0; any other text must parse as an integer or
                // Convert.ToInt32 throws FormatException.
                tbxMaxValue.setText(Main.StrIndex==""? 0:Convert.ToInt32(Main.StrIndex));
                tbxCurrentValue.setText(Main.VarIndex==""? 0:Convert.ToInt32(Main.VarIndex));
                // Main.X and Main.Y must lie in -9999..9999, the range given to nudX and nudY, or
                // setting Value throws.
                nudX.Value=Main.X;
                nudY.Value=Main.Y;
            }
            else {
                tbxValueBackImage.returns=new string[] { "(无)" ,""};
                tbxValueBackImage.setText("(无)",false);
                tbxValueCurrentImage.returns=new string[] { "(无)" ,""};
                tbxValueCurrentImage.setText("(无)",false);
                tbxMaxValue.setText(0);
                tbxCurrentValue.setText(0);
                nudX.Value=0;
                nudY.Value=0;
            }
        }

        private void btnOK_Click(object sender,EventArgs e) {
            // Both checks return before any field of Main is written, so a rejected OK leaves the
            // element unchanged.
            if(String.IsNullOrEmpty(tbxValueBackImage.getShowTextEx())) {
                MessageBox.Show("请选择数值条背景图片！","提示");
                return;
            }
            if(String.IsNullOrEmpty(tbxValueCurrentImage.getShowTextEx())) {
                MessageBox.Show("请选择数据条当前值显示图片！","提示");
                return;
            }
            if(Main!=null) {
                // Each image is stored from its displayed text, not from returns[0], with a
                // backslash prepended before FileClass.getSubFileName.
                Main.Image=FileClass.getSubFileName("\\"+tbxValueBackImage.getShowTextEx());
                Main.FontColor=FileClass.getSubFileName("\\"+tbxValueCurrentImage.getShowTextEx());
                // These are the strings InitControl parses with Convert.ToInt32, so they must stay
                // empty or an integer for the dialog to reopen on this element.
                Main.StrIndex=tbxMaxValue.returns[0];
                Main.VarIndex=tbxCurrentValue.returns[0];
                // The cast cannot overflow, because both spinners are limited to -9999..9999.
                Main.X=(int)nudX.Value;
                Main.Y=(int)nudY.Value;
                // Type is set to 3 on every accepted OK, so an element of another type edited here
                // becomes a bar.
                Main.Type=3;
            }
            // Setting DialogResult closes the dialog when it was shown with ShowDialog.
            DialogResult=DialogResult.OK;
        }
        /// <summary>
        /// Leaves Main untouched; only the DialogResult reports that the dialog was cancelled.
        /// </summary>
        private void btnCancel_Click(object sender,EventArgs e) {
            DialogResult=DialogResult.Cancel;
        }

        protected override void Dispose(bool disposing) {
            if(disposing&&components!=null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Neither button gets a DialogResult here, so the dialog closes only through the values
        /// the Click handlers assign.
        /// </summary>
        private void InitializeComponent() {
            groupBox2=new GroupBox();
            tbxMaxValue=new TextButton();
            tbxCurrentValue=new TextButton();
            label4=new Label();
            label3=new Label();
            groupBox1=new GroupBox();
            tbxValueCurrentImage=new TextButton();
            label2=new Label();
            tbxValueBackImage=new TextButton();
            label1=new Label();
            groupBox3=new GroupBox();
            label7=new Label();
            nudX=new NumericUpDown();
            label8=new Label();
            nudY=new NumericUpDown();
            btnOK=new System.Windows.Forms.Button();
            btnCancel=new System.Windows.Forms.Button();
            groupBox2.SuspendLayout();
            groupBox1.SuspendLayout();
            groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)nudX).BeginInit();
            ((System.ComponentModel.ISupportInitialize)nudY).BeginInit();
            SuspendLayout();
            // groupBox2
            groupBox2.Controls.Add(tbxMaxValue);
            groupBox2.Controls.Add(tbxCurrentValue);
            groupBox2.Controls.Add(label4);
            groupBox2.Controls.Add(label3);
            groupBox2.Location=new System.Drawing.Point(12,96);
            groupBox2.Name="groupBox2";
            groupBox2.Size=new System.Drawing.Size(308,83);
            groupBox2.TabIndex=7;
            groupBox2.TabStop=false;
            groupBox2.Text="数据";
            // tbxMaxValue
            tbxMaxValue.fileIn="";
            tbxMaxValue.Location=new System.Drawing.Point(101,21);
            tbxMaxValue.Name="tbxMaxValue";
            tbxMaxValue.openType=6;
            tbxMaxValue.Size=new System.Drawing.Size(201,22);
            tbxMaxValue.TabIndex=7;
            // tbxCurrentValue
            tbxCurrentValue.fileIn="";
            tbxCurrentValue.Location=new System.Drawing.Point(101,48);
            tbxCurrentValue.Name="tbxCurrentValue";
            tbxCurrentValue.openType=6;
            tbxCurrentValue.Size=new System.Drawing.Size(201,22);
            tbxCurrentValue.TabIndex=6;
            // label4
            label4.AutoSize=true;
            label4.Location=new System.Drawing.Point(31,53);
            label4.Name="label4";
            label4.Size=new System.Drawing.Size(65,12);
            label4.TabIndex=2;
            label4.Text="对应数值：";
            // label3
            label3.AutoSize=true;
            label3.Location=new System.Drawing.Point(42,26);
            label3.Name="label3";
            label3.Size=new System.Drawing.Size(53,12);
            label3.TabIndex=0;
            label3.Text="最大值：";
            // groupBox1
            groupBox1.Controls.Add(tbxValueCurrentImage);
            groupBox1.Controls.Add(label2);
            groupBox1.Controls.Add(tbxValueBackImage);
            groupBox1.Controls.Add(label1);
            groupBox1.Location=new System.Drawing.Point(12,12);
            groupBox1.Name="groupBox1";
            groupBox1.Size=new System.Drawing.Size(308,78);
            groupBox1.TabIndex=6;
            groupBox1.TabStop=false;
            groupBox1.Text="图像";
            // tbxValueCurrentImage
            tbxValueCurrentImage.fileIn="Other";
            tbxValueCurrentImage.Location=new System.Drawing.Point(101,47);
            tbxValueCurrentImage.Name="tbxValueCurrentImage";
            tbxValueCurrentImage.openType=1;
            tbxValueCurrentImage.Size=new System.Drawing.Size(201,22);
            tbxValueCurrentImage.TabIndex=11;
            // label2
            label2.AutoSize=true;
            label2.Location=new System.Drawing.Point(6,52);
            label2.Name="label2";
            label2.Size=new System.Drawing.Size(89,12);
            label2.TabIndex=5;
            label2.Text="数值条滚动图：";
            // tbxValueBackImage
            tbxValueBackImage.fileIn="Other";
            tbxValueBackImage.Location=new System.Drawing.Point(101,19);
            tbxValueBackImage.Name="tbxValueBackImage";
            tbxValueBackImage.openType=1;
            tbxValueBackImage.Size=new System.Drawing.Size(201,22);
            tbxValueBackImage.TabIndex=12;
            // label1
            label1.AutoSize=true;
            label1.Location=new System.Drawing.Point(18,22);
            label1.Name="label1";
            label1.Size=new System.Drawing.Size(77,12);
            label1.TabIndex=4;
            label1.Text="数值条底图：";
            // groupBox3
            groupBox3.Controls.Add(label7);
            groupBox3.Controls.Add(nudX);
            groupBox3.Controls.Add(label8);
            groupBox3.Controls.Add(nudY);
            groupBox3.Location=new System.Drawing.Point(326,12);
            groupBox3.Name="groupBox3";
            groupBox3.Size=new System.Drawing.Size(181,92);
            groupBox3.TabIndex=8;
            groupBox3.TabStop=false;
            groupBox3.Text="坐标";
            // label7
            label7.AutoSize=true;
            label7.Location=new System.Drawing.Point(35,58);
            label7.Name="label7";
            label7.Size=new System.Drawing.Size(17,12);
            label7.TabIndex=9;
            label7.Text="Y:";
            // nudX
            nudX.Location=new System.Drawing.Point(58,27);
            nudX.Maximum=new decimal(new int[] { 9999,0,0,0 });
            nudX.Minimum=new decimal(new int[] { 9999,0,0,-2147483648 });
            nudX.Name="nudX";
            nudX.Size=new System.Drawing.Size(107,21);
            nudX.TabIndex=8;
            // label8
            label8.AutoSize=true;
            label8.Location=new System.Drawing.Point(35,31);
            label8.Name="label8";
            label8.Size=new System.Drawing.Size(17,12);
            label8.TabIndex=7;
            label8.Text="X:";
            // nudY
            nudY.Location=new System.Drawing.Point(58,54);
            nudY.Maximum=new decimal(new int[] { 9999,0,0,0 });
            nudY.Minimum=new decimal(new int[] { 9999,0,0,-2147483648 });
            nudY.Name="nudY";
            nudY.Size=new System.Drawing.Size(107,21);
            nudY.TabIndex=6;
            // btnOK
            btnOK.Location=new System.Drawing.Point(351,159);
            btnOK.Name="btnOK";
            btnOK.Size=new System.Drawing.Size(75,25);
            btnOK.TabIndex=9;
            btnOK.Text="确定";
            btnOK.UseVisualStyleBackColor=true;
            btnOK.Click+=new EventHandler(btnOK_Click);
            // btnCancel
            btnCancel.Location=new System.Drawing.Point(432,159);
            btnCancel.Name="btnCancel";
            btnCancel.Size=new System.Drawing.Size(75,25);
            btnCancel.TabIndex=10;
            btnCancel.Text="取消";
            btnCancel.UseVisualStyleBackColor=true;
            btnCancel.Click+=new EventHandler(btnCancel_Click);
            // EBar
            AutoScaleDimensions=new System.Drawing.SizeF(6F,12F);
            AutoScaleMode=AutoScaleMode.Font;
            ClientSize=new System.Drawing.Size(519,196);
            Controls.Add(btnCancel);
            Controls.Add(btnOK);
            Controls.Add(groupBox3);
            Controls.Add(groupBox2);
            Controls.Add(groupBox1);
            FormBorderStyle=FormBorderStyle.FixedDialog;
            MaximizeBox=false;
            MinimizeBox=false;
            Name="EBar";
            StartPosition=FormStartPosition.CenterScreen;
            Text="组件元素 - 数值条";
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            groupBox3.ResumeLayout(false);
            groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)nudX).EndInit();
            ((System.ComponentModel.ISupportInitialize)nudY).EndInit();
            ResumeLayout(false);
        }
    }
}
