/*
 * Shown as a modal dialog: the constructor builds the three radio buttons, four spin boxes and the
 * two buttons, then adds a line stating the UI's four counts; OK copies the choice and the start
 * numbers into the public fields and closes, so the caller reads them after the dialog returns.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MelvoBex.Root
{
    /// <summary>
    /// Asked when an imported UI uses variables, strings or buttons: keep the UI's numbers (inputMode
    /// 0), leave the project's settings alone (1), or place them from chosen start numbers (2, the
    /// *StartIndex fields); -1 when cancelled.
    /// </summary>
    public class UIInputSelect : Form
    {
        /// <summary>
        /// Only btnOk_Click sets 0 to 2, so closing the dialog any other way (Cancel, Escape
        /// through CancelButton, or the title-bar box) leaves -1.
        /// </summary>
        public int inputMode = -1;
        /// <summary>
        /// Filled on OK in every mode, though they apply only to mode 2.
        /// </summary>
        public int varStartIndex, varExStartIndex, strStartIndex, btnStartIndex;
        private RadioButton rdoUI, rdoProject, rdoStart;
        private NumericUpDown nudVar, nudVarEx, nudStr, nudBtn;
        private Button btnOk, btnCancel;

        public UIInputSelect(int varCount, int varExCount, int strCount, int btnCount)
        {
            // The controls come first; the count line then goes at y 10, above the first radio
            // button at y 36.
            InitializeComponent();
            Label info = new Label { AutoSize = true, Location = new Point(12, 10),
                Text = "此UI使用了 " + varCount + " 个数值、" + varExCount + " 个二周目数值、" + strCount + " 个字符串、" + btnCount + " 个按钮。" };
            Controls.Add(info);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // The three radio buttons share the form as their container, so exactly one is
            // checked; rdoStart falls through to 2.
            inputMode = rdoUI.Checked ? 0 : rdoProject.Checked ? 1 : 2;
            // The spin boxes hold whole numbers from 0 to 9999, so the decimal-to-int cast is
            // exact.
            varStartIndex = (int)nudVar.Value;
            varExStartIndex = (int)nudVarEx.Value;
            strStartIndex = (int)nudStr.Value;
            btnStartIndex = (int)nudBtn.Value;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            inputMode = -1;
            Close();
        }

        private NumericUpDown addNumber(string text, int y)
        {
            Controls.Add(new Label { AutoSize = true, Location = new Point(40, y + 3), Text = text });
            // Minimum stays at its default of 0, so each start number is 0 to 9999; the label sits
            // 3 px lower to line up with the box's text.
            NumericUpDown nud = new NumericUpDown { Location = new Point(160, y), Size = new Size(80, 21), Maximum = 9999 };
            Controls.Add(nud);
            return nud;
        }

        private void InitializeComponent()
        {
            this.rdoUI = new RadioButton { AutoSize = true, Checked = true, Location = new Point(20, 36), Text = "使用UI中的编号（覆盖工程中同编号的设置）" };
            this.rdoProject = new RadioButton { AutoSize = true, Location = new Point(20, 60), Text = "不导入，保留工程中的设置" };
            this.rdoStart = new RadioButton { AutoSize = true, Location = new Point(20, 84), Text = "从下列起始编号开始导入：" };
            this.Controls.AddRange(new System.Windows.Forms.Control[] { rdoUI, rdoProject, rdoStart });
            this.nudVar = addNumber("数值起始编号", 108);
            this.nudVarEx = addNumber("二周目数值起始编号", 134);
            this.nudStr = addNumber("字符串起始编号", 160);
            this.nudBtn = addNumber("按钮起始编号", 186);
            this.btnOk = new Button { Location = new Point(200, 222), Size = new Size(75, 25), Text = "确定" };
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.btnCancel = new Button { Location = new Point(285, 222), Size = new Size(75, 25), Text = "取消" };
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { btnOk, btnCancel });
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(380, 260);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "导入UI";
        }
    }
}
