/*
 * A WinForms user control for editing a list of person favour records: a person list on the left
 * and, on the right, inputs for name, name color, face, portrait with its X/Y position, and
 * current and maximum favour, plus a preview picture box. Editing logic lives in a
 * FavoutDetailsPage_F helper that Loading creates from this control, the list and a background
 * viewport bitmap. The handlers here only pass the selected list index and the input's value to
 * that helper. Loading has to run before Build, CheckValue, Canceling or user input, because it
 * creates the helper and attaches most of the handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MelvoBex.Dialog._2;
using MelvoBex.Properties;
using MelvoBex.Root;
using DataStructure;

namespace MelvoBex.Control.SystemData
{
    /// <summary>
    /// 好感度人物详细页控件
    /// </summary>
    public class FavoutDetailsPage : UserControl
    {
        /// <summary>
        /// Helper that does the actual editing and preview drawing; null until Loading assigns it,
        /// and every forwarding method dereferences it.
        /// </summary>
        private FavoutDetailsPage_F _function;
        /// <summary>
        /// The list given to Loading; the same reference is passed to the helper and returned by
        /// CurrentFavourList.
        /// </summary>
        private IList<PersonFavourItem> _currentFavourList;
        private Label label1;
        public DataList lbxPersonList;
        private GroupBox groupBox1;
        private Label label2;
        private Label label3;
        private Label label6;
        private Label label5;
        private Label label4;
        private Label label7;
        private Label label8;
        public TextButton tbFace;
        public TextButton tbExtract;
        public NumericUpDown nubExtractX;
        public NumericUpDown nubExtractY;
        public TextButton tbMaxFavour;
        public TextButton tbFavour;
        public PictureBox picExtract;
        public TextBox tbName;
        public PictureBox picFaceNameColor;

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 构造函数
        /// </summary>
        public FavoutDetailsPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 当前好感度列表
        /// </summary>
        public IList<PersonFavourItem> CurrentFavourList
        {
            // Returns null before Loading has been called.
            get { return _currentFavourList; }
        }

        #region 预览事件处理
        /// <summary>
        /// Mouse up, move and down on the preview are each forwarded with their original sender and
        /// arguments, so any dragging state stays inside the helper.
        /// </summary>
        private void picExtract_MouseUp(object sender, MouseEventArgs e)
        {
            _function.MouseUpPictureBox(sender, e);
        }

        private void picExtract_MouseMove(object sender, MouseEventArgs e)
        {
            _function.MouseMovePictureBox(sender, e);
        }

        private void picExtract_MouseDown(object sender, MouseEventArgs e)
        {
            _function.MouseDownPictureBox(sender, e);
        }

        /// <summary>
        /// Painting the preview is done entirely by the helper's drawUI.
        /// </summary>
        private void picExtract_Paint(object sender, PaintEventArgs e)
        {
            _function.drawUI(sender, e);
        }
        #endregion

        #region 输入组件数值变更相关事件
        private void tbName_Leave(object sender, EventArgs e)
        {
            // Leaving the name box commits the name and then writes the current swatch color for
            // the same index, so the color is stored again even when only the name changed.
            _function.SetName(lbxPersonList.SelectedIndex, tbName.Text);
            _function.SetNameColor(lbxPersonList.SelectedIndex, picFaceNameColor.BackColor);
        }

        private void tbName_TextChanged(object sender, EventArgs e)
        {
            // Each text change is reported through InputName, apart from the SetName commit that
            // happens on Leave.
            _function.InputName(lbxPersonList.SelectedIndex, tbName.Text);
        }

        private void nubExtractY_ValueChanged(object sender, EventArgs e)
        {
            // While the helper reports moving or loading, value changes are not written back; only
            // changes made outside those states reach SetExtractY. The decimal is cast to int, and
            // the designer limits it to -9999..9999.
            if (_function.IsMoving || _function.IsLoading) return;
            _function.SetExtractY(lbxPersonList.SelectedIndex, (int) nubExtractY.Value);
        }

        private void nubExtractX_ValueChanged(object sender, EventArgs e)
        {
            // Same guard as the Y spin box, so X changes made while moving or loading are not
            // stored.
            if (_function.IsMoving || _function.IsLoading) return;
            _function.SetExtractX(lbxPersonList.SelectedIndex, (int) nubExtractX.Value);
        }

        private void tbFace_TextSetOver(object sender, EventArgs e)
        {
            // TextSetOver is the TextButton's completion event; the face and portrait pass
            // getShowTextEx(), while the favour fields below pass TextEX.
            _function.SetFace(lbxPersonList.SelectedIndex, tbFace.getShowTextEx());
        }

        private void tbExtract_TextSetOver(object sender, EventArgs e)
        {
            _function.SetExtract(lbxPersonList.SelectedIndex, tbExtract.getShowTextEx());
        }

        private void tbFavour_TextSetOver(object sender, EventArgs e)
        {
            _function.SetCurrentFavourValue(lbxPersonList.SelectedIndex, tbFavour.TextEX);
        }

        private void tbMaxFavour_TextSetOver(object sender, EventArgs e)
        {
            _function.SetMaxFavourValue(lbxPersonList.SelectedIndex, tbMaxFavour.TextEX);
        }
        #endregion

        /// <summary>
        /// 人物列表选中项切换时触发
        /// </summary>
        private void lbxPersonList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // While the name box still has focus, changing the selection does not reload the
            // details for the new person.
            if (tbName.Focused) return;
            _function.ShowPersonInfo(lbxPersonList.SelectedIndex);
        }

        /// <summary>
        /// 字色改变按钮按下时触发
        /// </summary>
        private void picFaceNameColor_Click(object sender, EventArgs e)
        {
            // The dialog opens on the swatch's current color; only when its ok flag is set are the
            // swatch and the record both updated to returnColor.
            ColorDialogEX frmColorDialogEx = new ColorDialogEX(picFaceNameColor.BackColor);
            frmColorDialogEx.ShowDialog();
            if (frmColorDialogEx.ok)
            {
                picFaceNameColor.BackColor = frmColorDialogEx.returnColor;
                _function.SetNameColor(lbxPersonList.SelectedIndex, frmColorDialogEx.returnColor);
            }
        }

        /// <summary>
        /// 加载好感度数组
        /// </summary>
        /// <param name="currentFavourList">好感度数组</param>
        /// <param name="backImageView">背景板画布</param>
        public void Loading(IList<PersonFavourItem> currentFavourList, ViewportBitmap backImageView)
        {
            _currentFavourList = currentFavourList;
            // The helper is created and its Loading runs before the handlers below are attached,
            // so values the helper sets during loading do not fire them.
            _function = new FavoutDetailsPage_F(this, _currentFavourList, backImageView);
            _function.Loading();


            picExtract.Paint += picExtract_Paint;

            picExtract.MouseDown += picExtract_MouseDown;
            picExtract.MouseMove += picExtract_MouseMove;
            picExtract.MouseUp += picExtract_MouseUp;

            tbFace.TextSetOver += tbFace_TextSetOver;
            tbExtract.TextSetOver += tbExtract_TextSetOver;
            tbFavour.TextSetOver += tbFavour_TextSetOver;
            tbMaxFavour.TextSetOver += tbMaxFavour_TextSetOver;

            tbName.Leave += tbName_Leave;
            tbName.TextChanged += tbName_TextChanged;

            nubExtractX.ValueChanged += nubExtractX_ValueChanged;
            nubExtractY.ValueChanged += nubExtractY_ValueChanged;
        }

        /// <summary>
        /// 构建数据
        /// </summary>
        public void Build()
        {
            // Build, CheckValue and Canceling all delegate directly to the helper.
            _function.Building();
        }

        /// <summary>
        /// 判断正确性
        /// </summary>
        /// <param name="message">输出消息</param>
        /// <returns>正确性</returns>
        public bool CheckValue(out string message)
        {
            return _function.CheckValue(out message);
        }

        /// <summary>
        /// 退出编辑
        /// </summary>
        public void Canceling()
        {
            _function.Canceling();
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only on explicit disposal and only if one was
            // created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            label1 = new System.Windows.Forms.Label();
            groupBox1 = new System.Windows.Forms.GroupBox();
            picFaceNameColor = new System.Windows.Forms.PictureBox();
            picExtract = new System.Windows.Forms.PictureBox();
            nubExtractY = new System.Windows.Forms.NumericUpDown();
            nubExtractX = new System.Windows.Forms.NumericUpDown();
            tbName = new System.Windows.Forms.TextBox();
            tbMaxFavour = new MelvoBex.Control.SystemData.TextButton();
            tbFavour = new MelvoBex.Control.SystemData.TextButton();
            tbExtract = new MelvoBex.Control.SystemData.TextButton();
            tbFace = new MelvoBex.Control.SystemData.TextButton();
            label6 = new System.Windows.Forms.Label();
            label5 = new System.Windows.Forms.Label();
            label8 = new System.Windows.Forms.Label();
            label7 = new System.Windows.Forms.Label();
            label4 = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            lbxPersonList = new MelvoBex.Control.SystemData.DataList(components);
            groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(picFaceNameColor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(picExtract)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(nubExtractY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(nubExtractX)).BeginInit();
            SuspendLayout();
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(12, 16);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(65, 12);
            label1.TabIndex = 2;
            label1.Text = "人物列表：";
            groupBox1.Controls.Add(picFaceNameColor);
            groupBox1.Controls.Add(picExtract);
            groupBox1.Controls.Add(nubExtractY);
            groupBox1.Controls.Add(nubExtractX);
            groupBox1.Controls.Add(tbName);
            groupBox1.Controls.Add(tbMaxFavour);
            groupBox1.Controls.Add(tbFavour);
            groupBox1.Controls.Add(tbExtract);
            groupBox1.Controls.Add(tbFace);
            groupBox1.Controls.Add(label6);
            groupBox1.Controls.Add(label5);
            groupBox1.Controls.Add(label8);
            groupBox1.Controls.Add(label7);
            groupBox1.Controls.Add(label4);
            groupBox1.Controls.Add(label3);
            groupBox1.Controls.Add(label2);
            groupBox1.Location = new System.Drawing.Point(186, 16);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(420, 332);
            groupBox1.TabIndex = 3;
            groupBox1.TabStop = false;
            groupBox1.Text = "详细内容";
            picFaceNameColor.BackColor = System.Drawing.Color.White;
            picFaceNameColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            picFaceNameColor.Location = new System.Drawing.Point(182, 40);
            picFaceNameColor.Name = "picFaceNameColor";
            picFaceNameColor.Size = new System.Drawing.Size(22, 22);
            picFaceNameColor.TabIndex = 23;
            picFaceNameColor.TabStop = false;
            picFaceNameColor.Click += new System.EventHandler(picFaceNameColor_Click);
            picExtract.BackgroundImage = global::MelvoBex.Properties.Resources.back_open;
            picExtract.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            picExtract.Location = new System.Drawing.Point(210, 40);
            picExtract.Name = "picExtract";
            picExtract.Size = new System.Drawing.Size(205, 275);
            picExtract.TabIndex = 22;
            picExtract.TabStop = false;
            nubExtractY.BackColor = System.Drawing.Color.White;
            nubExtractY.Location = new System.Drawing.Point(104, 176);
            nubExtractY.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            nubExtractY.Minimum = new decimal(new int[] {
            9999,
            0,
            0,
            -2147483648});
            nubExtractY.Name = "nubExtractY";
            nubExtractY.ReadOnly = true;
            nubExtractY.Size = new System.Drawing.Size(100, 21);
            nubExtractY.TabIndex = 6;
            nubExtractY.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            nubExtractX.BackColor = System.Drawing.Color.White;
            nubExtractX.Location = new System.Drawing.Point(104, 143);
            nubExtractX.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            nubExtractX.Minimum = new decimal(new int[] {
            9999,
            0,
            0,
            -2147483648});
            nubExtractX.Name = "nubExtractX";
            nubExtractX.ReadOnly = true;
            nubExtractX.Size = new System.Drawing.Size(100, 21);
            nubExtractX.TabIndex = 5;
            nubExtractX.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            tbName.Location = new System.Drawing.Point(104, 41);
            tbName.Name = "tbName";
            tbName.Size = new System.Drawing.Size(72, 21);
            tbName.TabIndex = 2;
            tbMaxFavour.fileIn = "Other";
            tbMaxFavour.Location = new System.Drawing.Point(104, 245);
            tbMaxFavour.Name = "tbMaxFavour";
            tbMaxFavour.openType = 6;
            tbMaxFavour.Size = new System.Drawing.Size(100, 22);
            tbMaxFavour.TabIndex = 8;
            tbFavour.fileIn = "Other";
            tbFavour.Location = new System.Drawing.Point(104, 211);
            tbFavour.Name = "tbFavour";
            tbFavour.openType = 6;
            tbFavour.Size = new System.Drawing.Size(100, 22);
            tbFavour.TabIndex = 7;
            tbExtract.fileIn = "Half";
            tbExtract.Location = new System.Drawing.Point(104, 109);
            tbExtract.Name = "tbExtract";
            tbExtract.openType = 1;
            tbExtract.Size = new System.Drawing.Size(100, 22);
            tbExtract.TabIndex = 4;
            tbFace.fileIn = "Other";
            tbFace.Location = new System.Drawing.Point(104, 74);
            tbFace.Name = "tbFace";
            tbFace.openType = 1;
            tbFace.Size = new System.Drawing.Size(100, 22);
            tbFace.TabIndex = 3;
            label6.AutoSize = true;
            label6.Location = new System.Drawing.Point(39, 180);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(59, 12);
            label6.TabIndex = 2;
            label6.Text = "立绘(Y)：";
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(39, 147);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(59, 12);
            label5.TabIndex = 2;
            label5.Text = "立绘(X)：";
            label8.AutoSize = true;
            label8.Location = new System.Drawing.Point(9, 249);
            label8.Name = "label8";
            label8.Size = new System.Drawing.Size(89, 12);
            label8.TabIndex = 2;
            label8.Text = "好感度最大值：";
            label7.AutoSize = true;
            label7.Location = new System.Drawing.Point(21, 215);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(77, 12);
            label7.TabIndex = 2;
            label7.Text = "当前好感度：";
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(57, 113);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(41, 12);
            label4.TabIndex = 2;
            label4.Text = "立绘：";
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(57, 78);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(41, 12);
            label3.TabIndex = 2;
            label3.Text = "头像：";
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(57, 44);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(41, 12);
            label2.TabIndex = 2;
            label2.Text = "姓名：";
            lbxPersonList.AllItem = false;
            lbxPersonList.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            lbxPersonList.FormattingEnabled = true;
            lbxPersonList.Location = new System.Drawing.Point(13, 31);
            lbxPersonList.Name = "lbxPersonList";
            lbxPersonList.NoUserMenu = false;
            lbxPersonList.OpenOtherButton = false;
            lbxPersonList.OpenOtherButton2 = false;
            lbxPersonList.OtherText = "";
            lbxPersonList.OtherText2 = "";
            lbxPersonList.OtherTextColor = System.Drawing.Color.Empty;
            lbxPersonList.OtherTextFont = null;
            lbxPersonList.OtherTextPoint = new System.Drawing.Point(0, 0);
            lbxPersonList.OtherTextPoint2 = new System.Drawing.Point(0, 0);
            lbxPersonList.Size = new System.Drawing.Size(167, 317);
            lbxPersonList.TabIndex = 1;
            lbxPersonList.TextLength = 0;
            lbxPersonList.SelectedIndexChanged += new System.EventHandler(lbxPersonList_SelectedIndexChanged);
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(groupBox1);
            Controls.Add(label1);
            Controls.Add(lbxPersonList);
            Name = "FavoutDetailsPage";
            Size = new System.Drawing.Size(620, 360);
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(picFaceNameColor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(picExtract)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(nubExtractY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(nubExtractX)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
    }
}
