/*
 * Holds the film subtitle parameters as a single string of five pipe-separated fields,
 * "speed|startX,startY|endX,endY|customStartX,customStartY|customEndX,customEndY". On load, the
 * controls are filled from ParamsString, or from defaults if it is empty or malformed. Every combo
 * change re-serialises the controls with AssignParams and passes the result to RefreshPosition,
 * which shows the custom number boxes and widens the form. Confirming writes the serialised string
 * back to ParamsString so the caller can read it after the dialog closes.
 */
using System;
using System.Windows.Forms;

namespace MelvoBex.Dialog._12
{
    public partial class FilmParamForm : Form
    {
        /// <summary>
        /// Number of pipe-separated segments that AssignParams writes and InitControlValue requires
        /// before it parses the string.
        /// </summary>
        const int ParamsArrayLength = 5;
        /// <summary>
        /// Read in the Load handler, so it must be set before the form is shown. After OK it holds
        /// the string built by AssignParams.
        /// </summary>
        public string ParamsString = string.Empty;
        /// <summary>
        /// Initial frame count applied by UndefinedInit. It replaces the designer's 60 whenever no
        /// usable parameter string exists.
        /// </summary>
        public int Speed = 20;

        public FilmParamForm()
        {
            InitializeComponent();
        }

        public FilmParamForm(string paramsString)
        {
            InitializeComponent();
            ParamsString = paramsString;
        }

        /// <summary>
        /// 赋值参数
        /// </summary>
        string AssignParams()
        {
            // The combo boxes contribute their SelectedIndex, not their text. With UndefinedInit's
            // defaults and untouched custom boxes, the result is "20|0,1|1,1|0,0|0,0".
            string filmParams = string.Empty;

            filmParams += this.SpeedNumericUpDown.Value;
            filmParams += "|";
            filmParams += this.StartXComboBox.SelectedIndex;
            filmParams += ",";
            filmParams += this.StartYComboBox.SelectedIndex;
            filmParams += "|";
            filmParams += this.TerminalXComboBox.SelectedIndex;
            filmParams += ",";
            filmParams += this.TerminalYComboBox.SelectedIndex;
            filmParams += "|";
            filmParams += this.StartXnumericUpDown.Value;
            filmParams += ",";
            filmParams += this.StartYnumericUpDown.Value;
            filmParams += "|";
            filmParams += this.TerminalXnumericUpDown.Value;
            filmParams += ",";
            filmParams += this.TerminalYnumericUpDown.Value;

            return filmParams;
        }

        /// <summary>
        /// 未定义参数初始化
        /// </summary>
        void UndefinedInit()
        {
            // Each assignment fires the shared SelectedIndexChanged handler while other controls
            // still hold old values. The Load handler's final refresh settles the layout
            // afterwards.
            StartXComboBox.SelectedIndex = 0;
            StartYComboBox.SelectedIndex = 1;
            TerminalXComboBox.SelectedIndex = 1;
            TerminalYComboBox.SelectedIndex = 1;

            SpeedNumericUpDown.Value = this.Speed;
        }

        /// <summary>
        /// 已定义参数初始化
        /// </summary>
        void DefinedInit(string[] paramsString)
        {
            // Only the segment count was checked by the caller. A segment without a comma, or a
            // non-integer field, throws here. So does an index outside 0–3 or a number outside the
            // up-down ranges.
            SpeedNumericUpDown.Value = int.Parse(paramsString[0]);
            string[] startParams = paramsString[1].Split(',');
            this.StartXComboBox.SelectedIndex = int.Parse(startParams[0]);
            this.StartYComboBox.SelectedIndex = int.Parse(startParams[1]);
            string[] terminalParams = paramsString[2].Split(',');
            this.TerminalXComboBox.SelectedIndex = int.Parse(terminalParams[0]);
            this.TerminalYComboBox.SelectedIndex = int.Parse(terminalParams[1]);
            string[] startNumbericParams = paramsString[3].Split(',');
            StartXnumericUpDown.Value = int.Parse(startNumbericParams[0]);
            this.StartYnumericUpDown.Value = int.Parse(startNumbericParams[1]);
            string[] terminalNumbericParams = paramsString[4].Split(',');
            this.TerminalXnumericUpDown.Value = int.Parse(terminalNumbericParams[0]);
            this.TerminalYnumericUpDown.Value = int.Parse(terminalNumbericParams[1]);
        }

        void InitControlValue(string paramsString)
        {
            if (paramsString == string.Empty)
            {
                UndefinedInit();
                return;
            }

            string[] paramsArray = paramsString.Split('|');
            if (paramsArray.Length != ParamsArrayLength)
            {
                UndefinedInit();
                return;
            }

            DefinedInit(paramsArray);
        }

        /// <summary>
        /// 根据当前状态调整控件位置
        /// </summary>
        void RefreshPosition(string paramsString)
        {
            // Stays false for an empty string, so the compact layout is used and visibility is
            // left unchanged.
            bool nextToHaveCustomLabel = false;
            if (paramsString != string.Empty)
            {
                string[] paramsArray = paramsString.Split('|');
                string[] startParams = paramsArray[1].Split(',');
                // Index 3 is the last item, the custom entry, in every position list. Choosing it
                // reveals the matching label and number box.
                this.StartXlabel.Visible = this.StartXnumericUpDown.Visible = (startParams[0] == "3");
                this.StartYlabel.Visible = this.StartYnumericUpDown.Visible = (startParams[1] == "3");
                string[] terminalParams = paramsArray[2].Split(',');
                this.TerminalXlabel.Visible = this.TerminalXnumericUpDown.Visible = (terminalParams[0] == "3");
                this.TerminalYlabel.Visible = this.TerminalYnumericUpDown.Visible = (terminalParams[1] == "3");

                if ((startParams[0] == "3") || (startParams[1] == "3") || (terminalParams[0] == "3") || (terminalParams[1] == "3"))
                {
                    nextToHaveCustomLabel = true;
                }
            }

            if (nextToHaveCustomLabel)
            {
                // The wide layout exposes the number boxes, which sit at x 263 inside the group
                // box. It also shifts the buttons and warning to stay under the widened content.
                this.Width = 366;
                SureBtn.Left = 183;
                CancelBtn.Left = 263;
                WarningLabel.Left = 68;
            }
            else
            {
                this.Width = 230;
                SureBtn.Left = 45;
                CancelBtn.Left = 127;
                WarningLabel.Left = 5;
            }
        }

        private void SureBtn_Click(object sender, EventArgs e)
        {
            // Captured before DialogResult is set, because setting it closes a modal dialog.
            this.ParamsString = AssignParams();
            this.DialogResult = DialogResult.OK;
        }

        private void CancelBtn_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void FilmParamForm_Load(object sender, EventArgs e)
        {
            InitControlValue(ParamsString);
            // Refreshes from the freshly loaded controls, not from ParamsString, so an empty or
            // malformed input string still yields a valid layout.
            RefreshPosition(AssignParams());
        }

        private void StartXComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Shared by all four position combo boxes, so the sender is not used.
            string paramsString = AssignParams();
            RefreshPosition(paramsString);
        }
    }
}
