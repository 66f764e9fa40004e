/*
 * A modal editor for a note command edits a given note in place or starts an empty one. It shows
 * the text in a multi-line box and, on confirm, stores it back as a single line.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DataStructure;

namespace MelvoBex.Dialog._3
{
    /// <summary>
    /// 插入注释: a note for the author, not shown in the game (Parameter[0] the text).
    /// </summary>
    public class M_Note : Form
    {
        public EventCommand returnEvent;
        public bool isok = false;
        private TextBox txtNote;

        public M_Note(EventCommand eCmd, int deep)
        {
            returnEvent = eCmd != null && eCmd.Code == EventCommand.EventID.zs注释 ? eCmd
                : new EventCommand(EventCommand.EventID.zs注释, deep, new string[] { "" }, 0, 0);
            txtNote = new TextBox() { Location = new Point(12, 12), Multiline = true, ScrollBars = ScrollBars.Vertical, Size = new Size(336, 120), Text = returnEvent.Parameter[0] };
            DialogLayout.Finish(this, "插入注释", 360, 180, DialogLayout.Button("确定", 0, 0, btnOk_Click), txtNote);
            // With no AcceptButton, Enter in the multi-line box adds a line rather than confirming
            // the dialog.
            AcceptButton = null;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Each line break becomes a space, with "\r\n" handled first so that a Windows break
            // gives one space and not two; for example "a\r\nb" becomes "a b".
            returnEvent.Parameter = new string[] { txtNote.Text.Replace("\r\n", " ").Replace("\n", " ") };
            isok = true;
            Close();
        }
    }
}
