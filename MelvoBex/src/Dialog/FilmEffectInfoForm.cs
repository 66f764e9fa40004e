/*
 * Defines a modal dialog for editing a film-subtitle movement effect: a start and end position on
 * each axis, plus a frame count. Two tables keyed 0..3 (start X, start Y, end X, end Y) hold a
 * preset index and a custom value for each axis. InitHashtable fills in default tables and maps
 * the same keys to the controls. InitControl copies the tables into the combo boxes and spin
 * boxes, and InitParams copies them into plain lists. Combo changes and Cancel are forwarded to
 * the FilmEffectInfoForm_F helper.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MelvoBex.Dialog_F._12;

namespace MelvoBex.Dialog
{
    namespace _12
    {
        /// <summary>
        /// Each combo box shows a preset index from the relative table. Choosing index 3 on an axis
        /// shows that axis's custom label and spin box, which hold the value from the absolute
        /// table.
        /// </summary>
        public class FilmEffectInfoForm : Form
        {
            /// <summary>
            /// Created with this form as its argument. All four combo boxes and the Cancel button
            /// forward to it.
            /// </summary>
            private FilmEffectInfoForm_F function;

            private Panel ContentPanel;
            private NumericUpDown SpeedNumericUpDown;
            private Label label9;
            private GroupBox groupBox1;
            private Label label4;
            private Label label3;
            private Label label2;
            private Button CancelBtn;
            private Button SureBtn;
            public Label label1;
            /// <summary>
            /// The four custom spin boxes accept -999..999 and start hidden.
            /// </summary>
            private NumericUpDown TerminalYnumericUpDown;
            private NumericUpDown TerminalXnumericUpDown;
            private NumericUpDown StartYnumericUpDown;
            private NumericUpDown StartXnumericUpDown;
            private Label StartXlabel;
            private ComboBox TerminalYComboBox;
            private ComboBox TerminalXComboBox;
            private ComboBox StartYComboBox;
            private ComboBox StartXComboBox;
            private Label TerminalYlabel;
            private Label TerminalXlabel;
            private Label StartYlabel;

            /// <summary>
            /// Only reads and writes _FirstInit, which starts as true.
            /// </summary>
            public bool FirstInit
            {
                get { return _FirstInit; }
                set { _FirstInit = value; }
            }

            /// <summary>
            /// Returns the live table object. Replacing it affects the controls only when
            /// InitControl or InitParams next runs.
            /// </summary>
            public System.Collections.Hashtable RelativePositionTable
                {
                        get { return _RelativePositionTable; }
                        set { _RelativePositionTable = value; }
                }

            public System.Collections.Hashtable AbsolutePositionTable
                {
                        get { return _AbsolutePositionTable; }
                        set { _AbsolutePositionTable = value; }
                }

            /// <summary>
            /// Backed by _MoveSpeed, which is a separate value from Speed and from the spin box.
            /// </summary>
            public int MoveSpeed
                {
                        get { return _MoveSpeed; }
                        set { _MoveSpeed = value; }
                }

            /// <summary>
            /// InitControl sets this to true as soon as any axis's combo box is on the custom item.
            /// </summary>
            public bool hasCustomSet = false;
            public Hashtable CustomLabelTable = null;
            public Hashtable ComboBoxTable = null;
            public Hashtable Buttontable = null;
            /// <summary>
            /// InitParams clears and refills both lists from the tables, in key order.
            /// </summary>
            public List<int> RelativePosition = null;
            public List<int> AbsolutePosition = null;
            /// <summary>
            /// This default of 20 overrides the designer's 60. With the parameterless constructor,
            /// InitControl writes 20 into the spin box and InitParams reads 20 back.
            /// </summary>
            public int Speed = 20;
            private bool _FirstInit = true;
            public Hashtable CustomNumTable = null;
            private Hashtable _RelativePositionTable = null;
            private Hashtable _AbsolutePositionTable = null;
            private int _MoveSpeed = 20;
            private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// These values double as combo box item indices: 0, 1, 2 are the presets and 3 is the
        /// "自定义..." item. On the Y boxes the same indices mean top, middle and bottom.
        /// </summary>
        public enum PositionType { None = -1, Left, Middle, Right, Customer };

            /// <summary>
            /// InitializeComponent must run before InitHashtable, because the control tables store
            /// references to the designer-created controls. InitControl must run before InitParams,
            /// because InitParams reads Speed back from the spin box that InitControl fills.
            /// </summary>
            public FilmEffectInfoForm()
            {

                InitializeComponent();
                // The field is always null at this point, so the helper is always created here.
                if (function == null)
                    function = new FilmEffectInfoForm_F(this);
                InitHashtable();
                InitControl();
                InitParams();
            }

            /// <summary>
            /// Speed is assigned before InitControl so the spin box shows the caller's value. It
            /// throws if the value is outside 0..9999.
            /// </summary>
            public FilmEffectInfoForm(System.Collections.Hashtable RelativePositionTable, System.Collections.Hashtable AbsolutePositionTable, int Speed)
        {
                InitializeComponent();
                if (function == null)
                    function = new FilmEffectInfoForm_F(this);
                this._RelativePositionTable = RelativePositionTable;
                this._AbsolutePositionTable = AbsolutePositionTable;
                this.Speed = Speed;
                InitHashtable();
                InitControl();
                InitParams();
            }

            /// <summary>
            /// All tables use keys 0..3 for start X, start Y, end X and end Y. The loops elsewhere
            /// index them by 0..Count-1, so a gap in the keys unboxes null and throws. Each table
            /// is built only while null, so tables passed in by the caller are kept.
            /// </summary>
            public void InitHashtable()
            {
                // Absolute values default to 0, so a custom spin box shows 0 until a value is set.
                if (_AbsolutePositionTable == null)
                {
                    _AbsolutePositionTable = new Hashtable();
                    _AbsolutePositionTable.Add(0, 0);
                    _AbsolutePositionTable.Add(1, 0);
                    _AbsolutePositionTable.Add(2, 0);
                    _AbsolutePositionTable.Add(3, 0);
                }
                if (_RelativePositionTable == null)
                {
                    // Default layout: start X at the left, every other axis in the middle.
                    _RelativePositionTable = new Hashtable();
                    _RelativePositionTable.Add(0, PositionType.Left);
                    _RelativePositionTable.Add(1, PositionType.Middle);
                    _RelativePositionTable.Add(2, PositionType.Middle);
                    _RelativePositionTable.Add(3, PositionType.Middle);
                }
                if (CustomLabelTable == null)
                {
                    CustomLabelTable = new Hashtable();
                    CustomLabelTable.Add(0, StartXlabel);
                    CustomLabelTable.Add(1, StartYlabel);
                    CustomLabelTable.Add(2, TerminalXlabel);
                    CustomLabelTable.Add(3, TerminalYlabel);
                }
                if (CustomNumTable == null)
                {
                    CustomNumTable = new Hashtable();
                    CustomNumTable.Add(0, StartXnumericUpDown);
                    CustomNumTable.Add(1, StartYnumericUpDown);
                    CustomNumTable.Add(2, TerminalXnumericUpDown);
                    CustomNumTable.Add(3, TerminalYnumericUpDown);
                }
                if (ComboBoxTable == null)
                {
                    ComboBoxTable = new Hashtable();
                    ComboBoxTable.Add(0, StartXComboBox);
                    ComboBoxTable.Add(1, StartYComboBox);
                    ComboBoxTable.Add(2, TerminalXComboBox);
                    ComboBoxTable.Add(3, TerminalYComboBox);
                }
                if (Buttontable == null)
                {
                    Buttontable = new Hashtable();
                    Buttontable.Add(0, SureBtn);
                    Buttontable.Add(1, CancelBtn);
                }
            }

            private void InitParams()
            {
                if (RelativePosition == null)
                    RelativePosition = new List<int>();
                if (AbsolutePosition == null)
                    AbsolutePosition = new List<int>();
                // Cleared first so that running this again does not append a second set of
                // positions.
                RelativePosition.Clear();
                AbsolutePosition.Clear();

                // This is only reached if a caller set a table to null through its property after
                // construction.
                if (_AbsolutePositionTable == null || _RelativePositionTable == null)
                    InitHashtable();
                for (int i = 0; i < _RelativePositionTable.Count; i++)
                {
                    // A value stored as a boxed PositionType still unboxes to int, because int is
                    // the enum's underlying type.
                    RelativePosition.Add((int)_RelativePositionTable[i]);
                }
                for (int i = 0; i < _AbsolutePositionTable.Count; i++)
                {
                    // Parsing the value's string accepts any stored type whose text is an integer.
                    // Text such as "1.5" throws FormatException.
                    AbsolutePosition.Add(int.Parse(_AbsolutePositionTable[i].ToString()));
                }
                // InitControl has already written Speed into the spin box, so this normally reads
                // back the same number.
                Speed = (int)this.SpeedNumericUpDown.Value;
            }

            public void InitControl()
            {
                // Assigning SelectedIndex raises SelectedIndexChanged when the index changes, so
                // the helper sees each preset. With the default table, the indices become 0,1,1,1,
                // no axis is custom and the width stays as it is.
                for (int i = 0; i < _RelativePositionTable.Count; i++)
                {
                    ((ComboBox)ComboBoxTable[i]).SelectedIndex = (int)_RelativePositionTable[i];
                }
                // This loop also reads the absolute table by the relative table's count, so the
                // absolute table needs at least the same keys. Every axis gets its spin box value,
                // even when it is hidden, and a value outside -999..999 throws.
                for (int i = 0; i < _RelativePositionTable.Count; i++)
                {
                    // For example, value 3 at key 2 makes end X custom: its label and spin box at
                    // x 192 and more become visible, and the form grows to 400.
                    if (((ComboBox)ComboBoxTable[i]).SelectedIndex == (int)(PositionType.Customer))
                    {
                        hasCustomSet = true;
                        ChangeControlVisibility(i, true);
                        // The custom label and number columns sit at x of 192 and more, beyond the
                        // 190-pixel client area. They are only seen once the form is widened.
                        if (this.Width != LargeWidth)
                            this.Width = LargeWidth;
                    }
                    ((NumericUpDown)CustomNumTable[i]).Value = int.Parse(_AbsolutePositionTable[i].ToString());
                }
                // When the value changes, this raises SpeedNumericUpDown_ValueChanged, which
                // writes the same number back to Speed.
                SpeedNumericUpDown.Value = Speed;
            }

            /// <summary>
            /// CustomNumTable is indexed by CustomLabelTable's keys, so both tables must share keys
            /// 0..3. The form width is left alone.
            /// </summary>
            public void ChangeAllVisibility(bool visible)
            {
                for (int i = 0; i < CustomLabelTable.Count; i++)
                {
                    ((Label)CustomLabelTable[i]).Visible = visible;
                    ((NumericUpDown)CustomNumTable[i]).Visible = visible;
                }
            }
            /// <summary>
            /// 根据id控制Label和NumerciUpDown的可见性
            /// </summary>
            /// <param name="id"></param>
            /// <param name="visible"></param>
            public void ChangeControlVisibility(int id, bool visible)
            {
                ((Label)CustomLabelTable[id]).Visible = visible;
                ((NumericUpDown)CustomNumTable[id]).Visible = visible;
            }

            /// <summary>
            /// SmallWidth hides the custom column and LargeWidth shows it.
            /// </summary>
            public const int SmallWidth = 208;
            public const int LargeWidth = 400;

            /// <summary>
            /// Shared by all four combo boxes. It also runs for indices set in code, not only for
            /// choices made by the user.
            /// </summary>
            private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
            {
                    function.ComboBox_SelectedIndexChanged(sender, e);
            }

            /// <summary>
            /// Reuses this form instance. The control tables are kept, and a null table argument is
            /// replaced by defaults. ShowDialog blocks until a button sets DialogResult or the
            /// window is closed.
            /// </summary>
            public DialogResult ShowWithParams(System.Collections.Hashtable RelativePositionTable, System.Collections.Hashtable AbsolutePositionTable, int speed)
            {
                this._AbsolutePositionTable = AbsolutePositionTable;
                this._RelativePositionTable = RelativePositionTable;
                this.Speed = speed;
                InitHashtable();
                InitControl();
                InitParams();
                return this.ShowDialog();
            }

            private void FilmEffectInfoForm_Load(object sender, EventArgs e)
            {

            }

            /// <summary>
            /// Setting DialogResult ends ShowDialog with OK. Speed is already current because of
            /// the spin box's ValueChanged handler.
            /// </summary>
            private void SureBtn_Click(object sender, EventArgs e)
            {
                    this.DialogResult = DialogResult.OK;
            }

            private void CancelBtn_Click(object sender, EventArgs e)
            {
                    // PlayBack runs before DialogResult is set, because setting DialogResult
                    // closes the modal dialog.
                    function.PlayBack();
                    this.DialogResult = DialogResult.Cancel;
            }

            /// <summary>
            /// Shared by all four custom spin boxes, and it has no body.
            /// </summary>
            private void StartXnumericUpDown_ValueChanged(object sender, EventArgs e)
            {

            }

            private void SpeedNumericUpDown_ValueChanged(object sender, EventArgs e)
            {
                // Keeps Speed in step with the spin box so the caller can read it after OK.
                Speed = (int)((NumericUpDown)sender).Value;
            }

            /// <summary>
            /// Hooked to the visibility changes of all four custom spin boxes, and it has no body.
            /// </summary>
            private void TerminalYnumericUpDown_VisibleChanged(object sender, EventArgs e)
            {

            }

            /// <summary>
            /// Also disposes the components container when it exists, then defers to the base Form.
            /// </summary>
            protected override void Dispose(bool disposing)
            {
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }

            /// <summary>
            /// Lays out the left column at x 19..176 inside a 190-pixel client area, with the
            /// hidden custom column at x 192..373. In the decimal arrays, the fourth element
            /// int.MinValue sets the sign bit, so the custom minimums are -999.
            /// </summary>
            private void InitializeComponent()
            {
                this.ContentPanel = new Panel();
                this.CancelBtn = new Button();
                this.SureBtn = new Button();
                this.SpeedNumericUpDown = new NumericUpDown();
                this.label9 = new Label();
                this.groupBox1 = new GroupBox();
                this.TerminalYnumericUpDown = new NumericUpDown();
                this.TerminalXnumericUpDown = new NumericUpDown();
                this.StartYnumericUpDown = new NumericUpDown();
                this.StartXnumericUpDown = new NumericUpDown();
                this.TerminalYlabel = new Label();
                this.TerminalXlabel = new Label();
                this.StartYlabel = new Label();
                this.StartXlabel = new Label();
                this.TerminalYComboBox = new ComboBox();
                this.TerminalXComboBox = new ComboBox();
                this.StartYComboBox = new ComboBox();
                this.StartXComboBox = new ComboBox();
                this.label4 = new Label();
                this.label3 = new Label();
                this.label2 = new Label();
                this.label1 = new Label();
                this.ContentPanel.SuspendLayout();
                ((System.ComponentModel.ISupportInitialize)(this.SpeedNumericUpDown)).BeginInit();
                this.groupBox1.SuspendLayout();
                ((System.ComponentModel.ISupportInitialize)(this.TerminalYnumericUpDown)).BeginInit();
                ((System.ComponentModel.ISupportInitialize)(this.TerminalXnumericUpDown)).BeginInit();
                ((System.ComponentModel.ISupportInitialize)(this.StartYnumericUpDown)).BeginInit();
                ((System.ComponentModel.ISupportInitialize)(this.StartXnumericUpDown)).BeginInit();
                this.SuspendLayout();
                // 
                // ContentPanel
                // 
                this.ContentPanel.Controls.Add(this.CancelBtn);
                this.ContentPanel.Controls.Add(this.SureBtn);
                this.ContentPanel.Controls.Add(this.groupBox1);
                this.ContentPanel.Dock = DockStyle.Fill;
                this.ContentPanel.Location = new Point(0, 0);
                this.ContentPanel.Name = "ContentPanel";
                this.ContentPanel.Size = new Size(190, 207);
                this.ContentPanel.TabIndex = 0;
                // 
                // CancelBtn
                // 
                this.CancelBtn.Location = new Point(102, 170);
                this.CancelBtn.Name = "CancelBtn";
                this.CancelBtn.Size = new Size(75, 23);
                this.CancelBtn.TabIndex = 2;
                this.CancelBtn.Text = "取消";
                this.CancelBtn.UseVisualStyleBackColor = true;
                this.CancelBtn.Click += new EventHandler(this.CancelBtn_Click);
                // 
                // SureBtn
                // 
                this.SureBtn.Location = new Point(21, 170);
                this.SureBtn.Name = "SureBtn";
                this.SureBtn.Size = new Size(75, 23);
                this.SureBtn.TabIndex = 2;
                this.SureBtn.Text = "确定";
                this.SureBtn.UseVisualStyleBackColor = true;
                this.SureBtn.Click += new EventHandler(this.SureBtn_Click);
                // 
                // SpeedNumericUpDown
                // 
                this.SpeedNumericUpDown.Location = new Point(90, 127);
                this.SpeedNumericUpDown.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
                this.SpeedNumericUpDown.Name = "SpeedNumericUpDown";
                this.SpeedNumericUpDown.Size = new Size(86, 21);
                this.SpeedNumericUpDown.TabIndex = 1;
                this.SpeedNumericUpDown.Value = new decimal(new int[] { 60, 0, 0, 0 });
                this.SpeedNumericUpDown.ValueChanged += new EventHandler(this.SpeedNumericUpDown_ValueChanged);
                // 
                // label9
                // 
                this.label9.AutoSize = true;
                this.label9.Location = new Point(49, 129);
                this.label9.Name = "label9";
                this.label9.Size = new Size(35, 12);
                this.label9.TabIndex = 0;
                this.label9.Text = "帧数:";
                // 
                // groupBox1
                // 
                this.groupBox1.Controls.Add(this.SpeedNumericUpDown);
                this.groupBox1.Controls.Add(this.TerminalYnumericUpDown);
                this.groupBox1.Controls.Add(this.label9);
                this.groupBox1.Controls.Add(this.TerminalXnumericUpDown);
                this.groupBox1.Controls.Add(this.StartYnumericUpDown);
                this.groupBox1.Controls.Add(this.StartXnumericUpDown);
                this.groupBox1.Controls.Add(this.TerminalYlabel);
                this.groupBox1.Controls.Add(this.TerminalXlabel);
                this.groupBox1.Controls.Add(this.StartYlabel);
                this.groupBox1.Controls.Add(this.StartXlabel);
                this.groupBox1.Controls.Add(this.TerminalYComboBox);
                this.groupBox1.Controls.Add(this.TerminalXComboBox);
                this.groupBox1.Controls.Add(this.StartYComboBox);
                this.groupBox1.Controls.Add(this.StartXComboBox);
                this.groupBox1.Controls.Add(this.label4);
                this.groupBox1.Controls.Add(this.label3);
                this.groupBox1.Controls.Add(this.label2);
                this.groupBox1.Controls.Add(this.label1);
                this.groupBox1.Dock = DockStyle.Top;
                this.groupBox1.Location = new Point(0, 0);
                this.groupBox1.Name = "groupBox1";
                this.groupBox1.Size = new Size(190, 164);
                this.groupBox1.TabIndex = 0;
                this.groupBox1.TabStop = false;
                // 
                // TerminalYnumericUpDown
                // 
                this.TerminalYnumericUpDown.Location = new Point(299, 96);
                this.TerminalYnumericUpDown.Maximum = new decimal(new int[] { 999, 0, 0, 0 });
                this.TerminalYnumericUpDown.Minimum = new decimal(new int[] { 999, 0, 0, int.MinValue });
                this.TerminalYnumericUpDown.Name = "TerminalYnumericUpDown";
                this.TerminalYnumericUpDown.Size = new Size(73, 21);
                this.TerminalYnumericUpDown.TabIndex = 8;
                this.TerminalYnumericUpDown.Visible = false;
                this.TerminalYnumericUpDown.ValueChanged += new EventHandler(this.StartXnumericUpDown_ValueChanged);
                this.TerminalYnumericUpDown.VisibleChanged += new EventHandler(this.TerminalYnumericUpDown_VisibleChanged);
                // 
                // TerminalXnumericUpDown
                // 
                this.TerminalXnumericUpDown.Location = new Point(299, 69);
                this.TerminalXnumericUpDown.Maximum = new decimal(new int[] { 999, 0, 0, 0 });
                this.TerminalXnumericUpDown.Minimum = new decimal(new int[] { 999, 0, 0, int.MinValue });
                this.TerminalXnumericUpDown.Name = "TerminalXnumericUpDown";
                this.TerminalXnumericUpDown.Size = new Size(73, 21);
                this.TerminalXnumericUpDown.TabIndex = 7;
                this.TerminalXnumericUpDown.Visible = false;
                this.TerminalXnumericUpDown.ValueChanged += new EventHandler(this.StartXnumericUpDown_ValueChanged);
                this.TerminalXnumericUpDown.VisibleChanged += new EventHandler(this.TerminalYnumericUpDown_VisibleChanged);
                // 
                // StartYnumericUpDown
                // 
                this.StartYnumericUpDown.Location = new Point(299, 42);
                this.StartYnumericUpDown.Maximum = new decimal(new int[] { 999, 0, 0, 0 });
                this.StartYnumericUpDown.Minimum = new decimal(new int[] { 999, 0, 0, int.MinValue });
                this.StartYnumericUpDown.Name = "StartYnumericUpDown";
                this.StartYnumericUpDown.Size = new Size(73, 21);
                this.StartYnumericUpDown.TabIndex = 6;
                this.StartYnumericUpDown.Visible = false;
                this.StartYnumericUpDown.ValueChanged += new EventHandler(this.StartXnumericUpDown_ValueChanged);
                this.StartYnumericUpDown.VisibleChanged += new EventHandler(this.TerminalYnumericUpDown_VisibleChanged);
                // 
                // StartXnumericUpDown
                // 
                this.StartXnumericUpDown.Location = new Point(300, 15);
                this.StartXnumericUpDown.Maximum = new decimal(new int[] { 999, 0, 0, 0 });
                this.StartXnumericUpDown.Minimum = new decimal(new int[] { 999, 0, 0, int.MinValue });
                this.StartXnumericUpDown.Name = "StartXnumericUpDown";
                this.StartXnumericUpDown.Size = new Size(73, 21);
                this.StartXnumericUpDown.TabIndex = 5;
                this.StartXnumericUpDown.Visible = false;
                this.StartXnumericUpDown.ValueChanged += new EventHandler(this.StartXnumericUpDown_ValueChanged);
                this.StartXnumericUpDown.VisibleChanged += new EventHandler(this.TerminalYnumericUpDown_VisibleChanged);
                // 
                // TerminalYlabel
                // 
                this.TerminalYlabel.AutoSize = true;
                this.TerminalYlabel.Location = new Point(192, 104);
                this.TerminalYlabel.Name = "TerminalYlabel";
                this.TerminalYlabel.Size = new Size(101, 12);
                this.TerminalYlabel.TabIndex = 12;
                this.TerminalYlabel.Text = "自定义终点位置Y:";
                this.TerminalYlabel.Visible = false;
                // 
                // TerminalXlabel
                // 
                this.TerminalXlabel.AutoSize = true;
                this.TerminalXlabel.Location = new Point(192, 75);
                this.TerminalXlabel.Name = "TerminalXlabel";
                this.TerminalXlabel.Size = new Size(101, 12);
                this.TerminalXlabel.TabIndex = 11;
                this.TerminalXlabel.Text = "自定义终点位置X:";
                this.TerminalXlabel.Visible = false;
                // 
                // StartYlabel
                // 
                this.StartYlabel.AutoSize = true;
                this.StartYlabel.Location = new Point(192, 46);
                this.StartYlabel.Name = "StartYlabel";
                this.StartYlabel.Size = new Size(101, 12);
                this.StartYlabel.TabIndex = 10;
                this.StartYlabel.Text = "自定义起始位置Y:";
                this.StartYlabel.Visible = false;
                // 
                // StartXlabel
                // 
                this.StartXlabel.AutoSize = true;
                this.StartXlabel.Location = new Point(192, 17);
                this.StartXlabel.Name = "StartXlabel";
                this.StartXlabel.Size = new Size(101, 12);
                this.StartXlabel.TabIndex = 9;
                this.StartXlabel.Text = "自定义起始位置X:";
                this.StartXlabel.Visible = false;
                // 
                // TerminalYComboBox
                // 
                this.TerminalYComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
                this.TerminalYComboBox.FormattingEnabled = true;
                this.TerminalYComboBox.Items.AddRange(new object[] {
                    "上侧",
                    "中间",
                    "下侧",
                    "自定义..."});
                this.TerminalYComboBox.Location = new Point(90, 101);
                this.TerminalYComboBox.Name = "TerminalYComboBox";
                this.TerminalYComboBox.Size = new Size(86, 20);
                this.TerminalYComboBox.TabIndex = 4;
                this.TerminalYComboBox.SelectedIndexChanged += new EventHandler(this.comboBox1_SelectedIndexChanged);
                // 
                // TerminalXComboBox
                // 
                this.TerminalXComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
                this.TerminalXComboBox.FormattingEnabled = true;
                this.TerminalXComboBox.Items.AddRange(new object[] {
                    "左侧",
                    "中间",
                    "右侧",
                    "自定义..."});
                this.TerminalXComboBox.Location = new Point(90, 72);
                this.TerminalXComboBox.Name = "TerminalXComboBox";
                this.TerminalXComboBox.Size = new Size(86, 20);
                this.TerminalXComboBox.TabIndex = 3;
                this.TerminalXComboBox.SelectedIndexChanged += new EventHandler(this.comboBox1_SelectedIndexChanged);
                // 
                // StartYComboBox
                // 
                this.StartYComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
                this.StartYComboBox.FormattingEnabled = true;
                this.StartYComboBox.Items.AddRange(new object[] {
                    "上侧",
                    "中间",
                    "下侧",
                    "自定义..."});
                this.StartYComboBox.Location = new Point(90, 43);
                this.StartYComboBox.Name = "StartYComboBox";
                this.StartYComboBox.Size = new Size(86, 20);
                this.StartYComboBox.TabIndex = 2;
                this.StartYComboBox.SelectedIndexChanged += new EventHandler(this.comboBox1_SelectedIndexChanged);
                // 
                // StartXComboBox
                // 
                this.StartXComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
                this.StartXComboBox.FormattingEnabled = true;
                this.StartXComboBox.Items.AddRange(new object[] {
                    "左侧",
                    "中间",
                    "右侧",
                    "自定义..."});
                this.StartXComboBox.Location = new Point(90, 14);
                this.StartXComboBox.Name = "StartXComboBox";
                this.StartXComboBox.Size = new Size(86, 20);
                this.StartXComboBox.TabIndex = 1;
                this.StartXComboBox.SelectedIndexChanged += new EventHandler(this.comboBox1_SelectedIndexChanged);
                // 
                // label4
                // 
                this.label4.AutoSize = true;
                this.label4.Location = new Point(19, 104);
                this.label4.Name = "label4";
                this.label4.Size = new Size(65, 12);
                this.label4.TabIndex = 0;
                this.label4.Text = "终点位置Y:";
                // 
                // label3
                // 
                this.label3.AutoSize = true;
                this.label3.Location = new Point(19, 75);
                this.label3.Name = "label3";
                this.label3.Size = new Size(65, 12);
                this.label3.TabIndex = 0;
                this.label3.Text = "终点位置X:";
                // 
                // label2
                // 
                this.label2.AutoSize = true;
                this.label2.Location = new Point(19, 46);
                this.label2.Name = "label2";
                this.label2.Size = new Size(65, 12);
                this.label2.TabIndex = 0;
                this.label2.Text = "起始位置Y:";
                // 
                // label1
                // 
                this.label1.AutoSize = true;
                this.label1.Location = new Point(19, 17);
                this.label1.Name = "label1";
                this.label1.Size = new Size(65, 12);
                this.label1.TabIndex = 0;
                this.label1.Text = "起始位置X:";
                // 
                // FilmEffectInfoForm
                // 
                this.AutoScaleMode = AutoScaleMode.None;
                this.ClientSize = new Size(190, 207);
                this.Controls.Add(this.ContentPanel);
                this.DoubleBuffered = true;
                this.FormBorderStyle = FormBorderStyle.FixedSingle;
                this.MaximizeBox = false;
                this.MinimizeBox = false;
                this.Name = "FilmEffectInfoForm";
                this.ShowIcon = false;
                this.ShowInTaskbar = false;
                this.StartPosition = FormStartPosition.CenterParent;
                this.Text = "电影字幕效果信息";
                this.Load += new EventHandler(this.FilmEffectInfoForm_Load);
                this.ContentPanel.ResumeLayout(false);
                ((System.ComponentModel.ISupportInitialize)(this.SpeedNumericUpDown)).EndInit();
                this.groupBox1.ResumeLayout(false);
                this.groupBox1.PerformLayout();
                ((System.ComponentModel.ISupportInitialize)(this.TerminalYnumericUpDown)).EndInit();
                ((System.ComponentModel.ISupportInitialize)(this.TerminalXnumericUpDown)).EndInit();
                ((System.ComponentModel.ISupportInitialize)(this.StartYnumericUpDown)).EndInit();
                ((System.ComponentModel.ISupportInitialize)(this.StartXnumericUpDown)).EndInit();
                this.ResumeLayout(false);
            }
        }
    }
}
