/*
 * Edits one CustomUIItem in a fixed dialog whose content rows are reused by every kind. The
 * constructor captions the rows and picks their picker types through showRows, loads the item's
 * fields into them, and then calls radio_CheckedChanged to enable the chosen pickers. btnOk_Click
 * reads the pickers back through getIndex and getFile and then stores the position; Cancel stores
 * nothing. The button kind's event list goes to WEvent directly, outside OK and Cancel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DataStructure;
using MelvoBex.Control.SystemData;
using MelvoBex.Dialog._2;
using MelvoBex.Game;
using MelvoBex.Root;

namespace MelvoBex.CustomUI
{
    /// <summary>
    /// The editor of one component of a custom screen. Opened with a ControlList and no item it
    /// makes a new component and adds it to the list on OK; opened with an item it edits that item
    /// in place on OK. WButton, WString, WVar, WPic and WBar are its five kinds.
    /// Position is either X/Y in pixels or, with IsUserVar, the numbers of two variables.
    /// </summary>
    public class WItem : Form
    {
        /// <summary>
        /// Set only by btnOk_Click, after the fields have been stored.
        /// </summary>
        public bool isOk = false;
        private ControlList list;
        private CustomUIItem data;
        /// <summary>
        /// True when no item was passed; then OK adds data to list, otherwise data is the caller's
        /// item and is changed in place.
        /// </summary>
        private bool isNew;
        /// <summary>
        /// Set by showRows; when true, the main and variable rows are alternatives, and
        /// radio_CheckedChanged enables only the checked one.
        /// </summary>
        private bool isChoice;

        private GroupBox gbContent;
        private RadioButton rdoMain;
        private RadioButton rdoVar;
        private Label lblMain;
        private Label lblVar;
        private Label lblImage2;
        private Label lblMax;
        private TextButton tbMain;
        private TextButton tbVar;
        private TextButton tbImage2;
        private TextButton tbMax;
        private PictureBox picColor;
        private GroupBox gbPoint;
        private RadioButton rdoXY;
        private RadioButton rdoXYVar;
        private NumericUpDown nudX;
        private NumericUpDown nudY;
        private TextButton tbX;
        private TextButton tbY;
        private System.Windows.Forms.Button btnEvent;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private IContainer components = null;

        protected WItem(ControlList cl, CustomUIItem item, CustomUIItem.controlType type)
        {
            InitializeComponent();
            list = cl;
            isNew = item == null;
            data = item ?? new CustomUIItem(type);
            // Any kind other than the first four, such as 拖拽条, is titled 数值条.
            Text = "界面组件 - " + (type == CustomUIItem.controlType.按钮 ? "按钮" : type == CustomUIItem.controlType.字符串 ? "字符串" : type == CustomUIItem.controlType.变量 ? "数值" : type == CustomUIItem.controlType.图片 ? "图片" : "数值条");
            switch (type)
            {
                case CustomUIItem.controlType.按钮:
                    // The stored index goes only into the picker that IsUserIndex selects, so the
                    // other picker stays empty and reads back as 0.
                    showRows("指定按钮", 4, "变量指定按钮", null, null);
                    (data.IsUserIndex ? tbVar : tbMain).setText(data.Index);
                    rdoVar.Checked = data.IsUserIndex;
                    btnEvent.Visible = true;
                    break;
                case CustomUIItem.controlType.字符串:
                case CustomUIItem.controlType.变量:
                    // Neither kind offers a second choice; the colour box takes the image2 row,
                    // reusing lblImage2 as its caption.
                    showRows(type == CustomUIItem.controlType.字符串 ? "字符串：" : "数值：", type == CustomUIItem.controlType.字符串 ? 8 : 6, null, null, null);
                    tbMain.setText(data.Index);
                    picColor.Visible = lblImage2.Visible = true;
                    lblImage2.Text = "颜色：";
                    picColor.BackColor = Game_Message.StringToColor(data.Color);
                    break;
                case CustomUIItem.controlType.图片:
                    showRows("指定图片", 1, "字符串指定图片", null, null);
                    // InitializeComponent gave tbVar type 6; here the alternative is a string
                    // number, so it gets type 8, like the string kind's picker.
                    tbVar.openType = 8;
                    if (data.IsUserString) tbVar.setText(data.StringIndex);
                    else setFile(tbMain, data.ImagePath1);
                    rdoVar.Checked = data.IsUserString;
                    break;
                default:
                    // With image2 given, showRows makes no choice, so all four pickers stay
                    // enabled.
                    showRows("底图：", 1, "当前值：", "滚动图：", "最大值：");
                    setFile(tbMain, data.ImagePath1);
                    setFile(tbImage2, data.ImagePath2);
                    tbVar.setText(data.Index);
                    tbMax.setText(data.MaxVar);
                    break;
            }
            // For kinds without a choice, rdoVar is never checked, so rdoMain ends up checked but
            // hidden.
            rdoMain.Checked = !rdoVar.Checked;
            rdoXYVar.Checked = data.IsUserVar;
            rdoXY.Checked = !data.IsUserVar;
            // X and Y hold either pixels or variable numbers, so only the controls for the stored
            // mode are filled.
            if (data.IsUserVar)
            {
                tbX.setText(data.X);
                tbY.setText(data.Y);
            }
            else
            {
                // The value must lie within the -9999 to 9999 range set in InitializeComponent.
                nudX.Value = data.X;
                nudY.Value = data.Y;
            }
            // Called by hand because setting Checked need not raise CheckedChanged, yet the
            // enabled states must match the loaded choice.
            radio_CheckedChanged(null, null);
        }

        /// <summary>
        /// Shows the content rows a kind uses: a caption (a radio button when the kind offers a
        /// second choice) and a picker for each. A null caption hides its row.
        /// </summary>
        private void showRows(string main, int mainType, string var, string image2, string max)
        {
            // Example: the picture kind (second row "字符串指定图片", image2 null) gets radios, while the
            // bar kind, whose image2 is "滚动图：", gets plain labels with every row usable.
            bool choice = isChoice = mainType == 4 || (var != null && image2 == null);
            rdoMain.Visible = choice;
            lblMain.Visible = !choice;
            rdoMain.Text = lblMain.Text = main;
            tbMain.openType = mainType;
            tbMain.fileIn = "Other";
            rdoVar.Visible = choice;
            // lblVar shows only for a second row without a choice (the bar's 当前值：); tbVar shows
            // for any second row.
            lblVar.Visible = var != null && !choice;
            tbVar.Visible = var != null;
            rdoVar.Text = lblVar.Text = var;
            lblImage2.Visible = tbImage2.Visible = image2 != null;
            lblImage2.Text = image2;
            lblMax.Visible = tbMax.Visible = max != null;
            lblMax.Text = max;
        }

        /// <summary>
        /// Shows a stored name as a full path under the project's Graphics\Other folder and seeds
        /// returns with it; an empty name leaves the picker blank.
        /// </summary>
        private void setFile(TextButton tb, string name)
        {
            tb.fileIn = "Other";
            if (string.IsNullOrEmpty(name)) return;
            string path = TempVar.ProjectPath + "\\Graphics\\Other\\" + name;
            tb.setText(path, true);
            tb.returns = new string[] { path };
        }

        private static int getIndex(TextButton tb)
        {
            // With nothing chosen, the result is 0; for example, an untouched variable picker
            // stores variable 0.
            return tb.returns == null || tb.returns.Length == 0 ? 0 : Convert.ToInt32(tb.returns[0]);
        }

        private static string getFile(TextButton tb)
        {
            // Empty text gives "", so a cleared image picker stores an empty path.
            return string.IsNullOrEmpty(tb.TextEX) ? "" : FileClass.getFileName(tb.TextEX);
        }

        /// <summary>
        /// Shared by all four radios; without a choice, the content pickers keep their enabled
        /// state.
        /// </summary>
        private void radio_CheckedChanged(object sender, EventArgs e)
        {
            if (isChoice)
            {
                tbMain.Enabled = rdoMain.Checked;
                tbVar.Enabled = rdoVar.Checked;
            }
            nudX.Enabled = nudY.Enabled = rdoXY.Checked;
            tbX.Enabled = tbY.Enabled = rdoXYVar.Checked;
        }

        private void picColor_Click(object sender, EventArgs e)
        {
            ColorDialogEX cd = new ColorDialogEX(picColor.BackColor);
            cd.ShowDialog();
            // The colour changes only when the dialog reports ok.
            if (cd.ok) picColor.BackColor = cd.returnColor;
        }

        /// <summary>
        /// The button's click events; they are written into the component when the event editor
        /// is confirmed.
        /// </summary>
        private void btnEvent_Click(object sender, EventArgs e)
        {
            WEvent we = new WEvent(data.EventList);
            we.ShowDialog();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Only the fields the kind shows are written; for example, a picture chosen by string
            // sets StringIndex and leaves ImagePath1 as it was.
            switch (data.Type)
            {
                case CustomUIItem.controlType.按钮:
                    data.IsUserIndex = rdoVar.Checked;
                    data.Index = getIndex(rdoVar.Checked ? tbVar : tbMain);
                    break;
                case CustomUIItem.controlType.字符串:
                case CustomUIItem.controlType.变量:
                    data.Index = getIndex(tbMain);
                    data.Color = Game_Message.ColorToString(picColor.BackColor, true);
                    break;
                case CustomUIItem.controlType.图片:
                    data.IsUserString = rdoVar.Checked;
                    if (data.IsUserString) data.StringIndex = getIndex(tbVar);
                    else data.ImagePath1 = getFile(tbMain);
                    break;
                default:
                    data.ImagePath1 = getFile(tbMain);
                    data.ImagePath2 = getFile(tbImage2);
                    data.Index = getIndex(tbVar);
                    data.MaxVar = getIndex(tbMax);
                    break;
            }
            // The position is written for every kind, from whichever mode is checked.
            data.IsUserVar = rdoXYVar.Checked;
            data.X = data.IsUserVar ? getIndex(tbX) : (int)nudX.Value;
            data.Y = data.IsUserVar ? getIndex(tbY) : (int)nudY.Value;
            isOk = true;
            // A new item joins the list only here, so Cancel on a new component adds nothing.
            if (isNew) list.AddControl(data);
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets the location, and the width only when w is positive; it returns the control so it
        /// can be created and placed in one expression.
        /// </summary>
        private static T place<T>(T c, int x, int y, int w) where T : System.Windows.Forms.Control
        {
            c.Location = new Point(x, y);
            if (w > 0) c.Width = w;
            return c;
        }

        /// <summary>
        /// The content rows overlap by kind: picColor sits on tbImage2's spot at (120, 75), and
        /// showRows and the constructor decide which one shows.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbContent = new GroupBox();
            this.rdoMain = place(new RadioButton(), 8, 20, 110);
            this.lblMain = place(new Label(), 8, 24, 110);
            this.tbMain = place(new TextButton(), 120, 19, 200);
            this.rdoVar = place(new RadioButton(), 8, 48, 110);
            this.lblVar = place(new Label(), 8, 52, 110);
            this.tbVar = place(new TextButton(), 120, 47, 200);
            this.lblImage2 = place(new Label(), 8, 80, 110);
            this.tbImage2 = place(new TextButton(), 120, 75, 200);
            this.picColor = place(new PictureBox(), 120, 75, 40);
            this.lblMax = place(new Label(), 8, 108, 110);
            this.tbMax = place(new TextButton(), 120, 103, 200);
            this.gbPoint = new GroupBox();
            this.rdoXY = place(new RadioButton(), 8, 20, 80);
            this.nudX = place(new NumericUpDown(), 120, 19, 95);
            this.nudY = place(new NumericUpDown(), 225, 19, 95);
            this.rdoXYVar = place(new RadioButton(), 8, 48, 80);
            this.tbX = place(new TextButton(), 120, 47, 95);
            this.tbY = place(new TextButton(), 225, 47, 95);
            this.btnEvent = place(new System.Windows.Forms.Button(), 12, 233, 100);
            this.btnOk = place(new System.Windows.Forms.Button(), 186, 233, 75);
            this.btnCancel = place(new System.Windows.Forms.Button(), 267, 233, 75);
            this.gbContent.SuspendLayout();
            this.gbPoint.SuspendLayout();
            this.SuspendLayout();
            // gbContent
            this.gbContent.Controls.AddRange(new System.Windows.Forms.Control[] { this.rdoMain, this.lblMain, this.tbMain, this.rdoVar, this.lblVar, this.tbVar, this.lblImage2, this.tbImage2, this.picColor, this.lblMax, this.tbMax });
            this.gbContent.Location = new Point(12, 8);
            this.gbContent.Size = new Size(330, 135);
            this.gbContent.Text = "内容";
            this.rdoMain.CheckedChanged += new EventHandler(this.radio_CheckedChanged);
            this.rdoVar.CheckedChanged += new EventHandler(this.radio_CheckedChanged);
            this.tbVar.openType = 6;
            this.tbImage2.openType = 1;
            this.tbMax.openType = 6;
            this.picColor.BorderStyle = BorderStyle.FixedSingle;
            this.picColor.Cursor = Cursors.Hand;
            this.picColor.Height = 22;
            this.picColor.Visible = false;
            this.picColor.Click += new EventHandler(this.picColor_Click);
            // gbPoint
            this.gbPoint.Controls.AddRange(new System.Windows.Forms.Control[] { this.rdoXY, this.nudX, this.nudY, this.rdoXYVar, this.tbX, this.tbY });
            this.gbPoint.Location = new Point(12, 149);
            this.gbPoint.Size = new Size(330, 78);
            this.gbPoint.Text = "坐标（X，Y）";
            this.rdoXY.Text = "直接指定";
            this.rdoXYVar.Text = "变量指定";
            this.rdoXY.CheckedChanged += new EventHandler(this.radio_CheckedChanged);
            this.rdoXYVar.CheckedChanged += new EventHandler(this.radio_CheckedChanged);
            this.nudX.Maximum = this.nudY.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.nudX.Minimum = this.nudY.Minimum = new decimal(new int[] { 9999, 0, 0, -2147483648 });
            this.tbX.openType = 6;
            this.tbY.openType = 6;
            // btnEvent
            this.btnEvent.Text = "编辑事件…";
            this.btnEvent.UseVisualStyleBackColor = true;
            this.btnEvent.Visible = false;
            this.btnEvent.Click += new EventHandler(this.btnEvent_Click);
            // btnOk
            this.btnOk.Text = "确定";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // btnCancel
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // WItem
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(354, 266);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.gbContent, this.gbPoint, this.btnEvent, this.btnOk, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WItem";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.gbContent.ResumeLayout(false);
            this.gbPoint.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// Each subclass fixes the kind; passing a null item makes a new component.
    /// </summary>
    public class WButton : WItem
    {
        public WButton(ControlList cl, CustomUIItem item) : base(cl, item, CustomUIItem.controlType.按钮) { }
    }

    public class WString : WItem
    {
        public WString(ControlList cl, CustomUIItem item) : base(cl, item, CustomUIItem.controlType.字符串) { }
    }

    public class WVar : WItem
    {
        public WVar(ControlList cl, CustomUIItem item) : base(cl, item, CustomUIItem.controlType.变量) { }
    }

    public class WPic : WItem
    {
        public WPic(ControlList cl, CustomUIItem item) : base(cl, item, CustomUIItem.controlType.图片) { }
    }

    public class WBar : WItem
    {
        public WBar(ControlList cl, CustomUIItem item) : base(cl, item, CustomUIItem.controlType.拖拽条) { }
    }
}
