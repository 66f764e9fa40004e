using System;
using System.Drawing;
using System.Windows.Forms;
using DataStructure;
using MelvoBex.Control;
using MelvoBex.Control.SystemData;
using MelvoBex.Dialog._12;
using Button = System.Windows.Forms.Button;

namespace MelvoBex.Dialog._3
{
    /// <summary>
    /// 条件分歧: compares a number, a second-run number or the flowers with a value. The condition's
    /// fields (the event's parameters, and one entry of the advanced condition): 0 what is compared
    /// (a number's index, "EX|" + a second-run number's index, or "FL" for the flowers), 1 the
    /// comparison (0 ==, 1 &gt;=, 2 &lt;=, 3 &gt;, 4 &lt;, 5 !=), 2 and 3 the value's kind and value
    /// as VarSelectList gives them (kind 1 a number, 3 a second-run number…), 4 "1" when the branch has
    /// an else part, 5 the condition as text, 6 extra data of an option's condition, kept.
    /// From an event list, 多条件 turns it into an advanced condition (L_DiffConditionEx).
    /// </summary>
    public class L_DiffCondition : Form
    {
        private static readonly string[] OPERATORS = { "==", ">=", "<=", ">", "<", "!=" };
        public EventCommand returnEvent;
        public bool isOk = false;
        public CheckBox chbElse;
        public Button btnClear;
        private Button btnMore;
        private ComboBox cboLeft;
        private TextButton txtBtnVar;
        private ComboBox cboOp;
        private VarSelectList varSelectList1;
        private Label lblResult;
        private int indent;

        public L_DiffCondition(EventCommand eCmd, int indent) : this(eCmd, indent, false, false, false)
        {
        }

        /// <param name="isDiff">the condition of one option of a story branch (M_PlotDiff)</param>
        /// <param name="isUI">an event of a custom UI</param>
        /// <param name="isBtn">an option shown as a button</param>
        public L_DiffCondition(EventCommand eCmd, int indent, bool isDiff, bool isUI, bool isBtn)
        {
            this.indent = indent;
            returnEvent = eCmd != null && (eCmd.Code == EventCommand.EventID.tj条件分歧 || eCmd.Code == EventCommand.EventID.gj高级条件分歧)
                ? eCmd : new EventCommand(EventCommand.EventID.tj条件分歧, indent, newFields(), 0, 0);
            InitializeComponent();
            btnMore.Visible = !isDiff;
            if (returnEvent.Code == EventCommand.EventID.tj条件分歧) fill(returnEvent.Parameter);
        }

        /// <summary>
        /// One condition of the advanced condition's list; pars with fewer than six fields is a new one.
        /// </summary>
        public L_DiffCondition(string[] pars, int indent, int type)
        {
            this.indent = indent;
            returnEvent = new EventCommand(EventCommand.EventID.tj条件分歧, indent, pars != null && pars.Length >= 6 ? pars : newFields(), 0, 0);
            InitializeComponent();
            btnMore.Visible = chbElse.Visible = false;
            fill(returnEvent.Parameter);
        }

        private static string[] newFields()
        {
            return new string[] { "0", "0", "0", "0", "0", "", "" };
        }

        private void fill(string[] p)
        {
            string left = p[0];
            if (left.StartsWith("FL")) cboLeft.SelectedIndex = 2;
            else cboLeft.SelectedIndex = left.StartsWith("EX|") ? 1 : 0;
            int index;
            if (cboLeft.SelectedIndex < 2 && int.TryParse(left.Replace("EX|", ""), out index)) txtBtnVar.initTextButton(index);
            cboOp.SelectedIndex = int.TryParse(p[1], out index) && index >= 0 && index < OPERATORS.Length ? index : 0;
            varSelectList1.init(new string[] { p[2], p[3], "" });
            chbElse.Checked = p[4] == "1";
            showResult();
        }

        private void cboLeft_SelectedIndexChanged(object sender, EventArgs e)
        {
            txtBtnVar.Visible = cboLeft.SelectedIndex < 2;
            txtBtnVar.openType = cboLeft.SelectedIndex == 1 ? 7 : 6;
            txtBtnVar.initTextButton(0);
            showResult();
        }

        private string getLeftText()
        {
            if (cboLeft.SelectedIndex == 2) return "鲜花数";
            return (cboLeft.SelectedIndex == 1 ? "二周目数值[" : "数值[") + txtBtnVar.TextEX + "]";
        }

        private void showResult()
        {
            if (cboOp.SelectedIndex < 0) return;
            lblResult.Text = getLeftText() + " " + OPERATORS[cboOp.SelectedIndex] + " " + varSelectList1.getInfo()[2];
        }

        private void value_Changed(object sender, EventArgs e)
        {
            showResult();
        }

        private string[] makeFields()
        {
            string[] info = varSelectList1.getInfo();
            string index = txtBtnVar.returns == null || txtBtnVar.returns[0] == "-1" ? "0" : txtBtnVar.returns[0];
            string left = cboLeft.SelectedIndex == 2 ? "FL" : (cboLeft.SelectedIndex == 1 ? "EX|" : "") + index;
            string[] old = returnEvent.Parameter;
            showResult();
            return new string[] { left, cboOp.SelectedIndex.ToString(), info[0], info[1], chbElse.Checked ? "1" : "0", lblResult.Text,
                old != null && old.Length > 6 ? old[6] : "" };
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            returnEvent = new EventCommand(EventCommand.EventID.tj条件分歧, returnEvent.Indent, makeFields(), returnEvent.IsFold, returnEvent.FoldIndent);
            isOk = true;
            Close();
        }

        /// <summary>
        /// Several conditions: the advanced condition starts from this one's else part.
        /// </summary>
        private void btnMore_Click(object sender, EventArgs e)
        {
            EventCommand start = returnEvent.Code == EventCommand.EventID.gj高级条件分歧 ? returnEvent
                : new EventCommand(EventCommand.EventID.tj条件分歧, indent, makeFields(), returnEvent.IsFold, returnEvent.FoldIndent);
            L_DiffConditionEx ex = new L_DiffConditionEx(start, indent);
            ex.ShowDialog();
            if (!ex.isOk) return;
            returnEvent = ex.returnEvent;
            isOk = true;
            Close();
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            returnEvent = null;
            isOk = true;
            Close();
        }

        private void InitializeComponent()
        {
            cboLeft = DialogLayout.Combo(80, 12, 100, "数值", "二周目数值", "鲜花数");
            txtBtnVar = new TextButton() { Location = new Point(186, 11), Size = new Size(170, 22), openType = 6 };
            cboOp = DialogLayout.Combo(80, 42, 100, (object[])OPERATORS);
            varSelectList1 = new VarSelectList() { Location = new Point(80, 72), Size = new Size(280, 60) };
            chbElse = new CheckBox() { AutoSize = true, Location = new Point(14, 140), Text = "条件不满足时执行（除此之外）" };
            lblResult = new Label() { BorderStyle = BorderStyle.FixedSingle, Location = new Point(12, 166), Size = new Size(348, 36) };
            btnMore = DialogLayout.Button("多条件…", 12, 215, btnMore_Click);
            btnClear = DialogLayout.Button("清除条件", 90, 215, btnClear_Click);
            btnClear.Visible = false;
            cboLeft.SelectedIndexChanged += cboLeft_SelectedIndexChanged;
            txtBtnVar.TextSetOver += value_Changed;
            cboOp.SelectedIndexChanged += value_Changed;
            varSelectList1.OperChange += value_Changed;
            cboLeft.SelectedIndex = 0;
            cboOp.SelectedIndex = 0;
            DialogLayout.Finish(this, "条件分歧", 372, 250, DialogLayout.Button("确定", 0, 0, btnOk_Click), DialogLayout.Label("条件：", 12, 12), cboLeft, txtBtnVar,
                DialogLayout.Label("比较：", 12, 42), cboOp, DialogLayout.Label("值：", 12, 72), varSelectList1, chbElse, lblResult, btnMore, btnClear);
        }
    }
}
