/*
 * Rewrites the text of every show-text command in the story tree in place, using the two check
 * boxes' choices. adjust does the per-line work and is static, so it can run without the form.
 */
using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DataStructure;
using MelvoBex.Root;

namespace MelvoBex.Dialog._13
{
    /// <summary>
    /// 快速调整对话: tidies the text of every dialogue of the project (spaces at the ends of its lines,
    /// empty lines); OK returns DialogResult.OK after the change.
    /// </summary>
    public class AdjustContentForm : Form
    {
        private CheckBox chbTrim, chbEmptyLine;

        public AdjustContentForm()
        {
            chbTrim = new CheckBox() { AutoSize = true, Checked = true, Location = new Point(14, 14), Text = "去掉每行首尾的空格" };
            chbEmptyLine = new CheckBox() { AutoSize = true, Checked = true, Location = new Point(14, 40), Text = "去掉空行" };
            Button ok = DialogLayout.Button("确定", 0, 0, btnOk_Click);
            ok.DialogResult = DialogResult.OK;
            DialogLayout.Finish(this, "快速调整对话", 260, 110, ok, chbTrim, chbEmptyLine);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Only xs显示文章 commands with at least three parameters are touched, since their text is
            // Parameter[2]; null entries in a map's list are skipped.
            foreach (MapInfo map in TempVar.Pdata.Story_tree.List)
                foreach (EventCommand ec in map.List)
                    if (ec != null && ec.Code == EventCommand.EventID.xs显示文章 && ec.Parameter.Length > 2)
                        ec.Parameter[2] = adjust(ec.Parameter[2], chbTrim.Checked, chbEmptyLine.Checked);
            // The edits go straight into the project data, so the project is flagged as unsaved.
            ProjectClass.setUnSaveText();
        }

        /// <summary>
        /// text's lines (separated by \n) tidied.
        /// </summary>
        public static string adjust(string text, bool trim, bool noEmptyLine)
        {
            // The pattern matches a backslash followed by n, the two characters the stored text
            // uses as a line break. With both options on, "  a \n\n b" splits to "  a ", "", " b",
            // trims to "a", "", "b", drops the empty one and joins back to "a\nb"; an empty text
            // becomes "".
            string[] lines = Regex.Split(text, @"\\n");
            System.Collections.Generic.List<string> kept = new System.Collections.Generic.List<string>();
            foreach (string line in lines)
            {
                // Trim removes ASCII spaces, full-width spaces and tabs; with trim off, a line of
                // spaces is not empty and survives the empty-line rule.
                string l = trim ? line.Trim(' ', '　', '\t') : line;
                if (!noEmptyLine || l != "") kept.Add(l);
            }
            return string.Join("\\n", kept.ToArray());
        }
    }
}
