/*
 * A RichTextBox that keeps colored message text in two forms: the visible Text, and BackString,
 * which is Text with a Game_Message.ColorToString marker inserted at each colorIndex position.
 * Each text change shifts the stored color positions by the length difference from the previous
 * text, rebuilds BackString and repaints the color runs. When the user's Height flag is on,
 * BackString is the plain text and regex escape patterns are shown in dark gray instead. init
 * loads a string and color list with IsInit set, and pastes from Ctrl+V or the context menu raise
 * OnPasted.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using MelvoBex.Game;
using MelvoBex.Root;

namespace MelvoBex.Control
{
    public class TextMessage : System.Windows.Forms.RichTextBox
    {
        /// <summary>
        /// Taken from TempVar.Pdata when it exists; its Height flag chooses between highlight mode
        /// and color-run mode.
        /// </summary>
        private DataStructure.UserUseRember user;

        public string BackString;
        /// <summary>
        /// Color runs: each entry starts a color at a character index, and the run lasts until the
        /// next entry or the end of the text.
        /// </summary>
        private List<ColorIndex> colorIndex;
        /// <summary>
        /// Text and caret (TempPost) as they were after the previous change; their difference from
        /// the current values drives ColorIndexUpdate.
        /// </summary>
        private string TempString = "";

        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem CopyMenu;
        private ToolStripMenuItem CutMenu;
        private ToolStripMenuItem PasteMenu;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem DelMenu;

        /// <summary>
        /// Win32 SendMessage, used with message 11 (WM_SETREDRAW): wParam 0 stops redrawing during
        /// recoloring and 1 starts it again.
        /// </summary>
        [DllImport("user32", EntryPoint = "SendMessage")]

        private static extern int SendMessage(IntPtr hwnd, int wMsg, int wParam, IntPtr lParam);

        private int TempPost = 0;

        /// <summary>
        /// While true, ColorIndexUpdate does nothing, so init's own Text assignment does not move
        /// the loaded positions.
        /// </summary>
        private bool IsInit = false;
        /// <summary>
        /// When false, redrawing stays suspended after recoloring.
        /// </summary>
        public bool IsUpdate = true;

        //添加题目“检测Ctrl+v”

        private bool IsOnPasted = false;

        private IContainer components = null;

        public TextMessage(IContainer container)
        {
            container.Add(this);

            InitializeComponent();

            if (TempVar.Pdata != null)
                user = TempVar.Pdata.UserRm;
            colorIndex = new List<ColorIndex>();
            BackString = "";
        }

        public TextMessage()
        {
            InitializeComponent();

            if (TempVar.Pdata != null)
                user = TempVar.Pdata.UserRm;
            colorIndex = new List<ColorIndex>();
            BackString = "";
        }

        /// <summary>
        /// A null string becomes empty, and a null color list keeps the existing one. The
        /// two-character backslash-n sequences become real line breaks for display. BackString is
        /// then rebuilt from the displayed text, and the colors are painted from it.
        /// </summary>
        public void init(string backString, List<ColorIndex> color)
        {
            IsInit = true;
            if (backString == null)
                BackString = "";
            else
                BackString = backString;
            string textString = (string)BackString.Clone();

            textString = textString.Replace("\\n", "\n");
            Game_Message.MsgToNull(ref textString);

            Text = textString;

            if (color == null)
            {
                if (colorIndex == null)
                    colorIndex = new List<ColorIndex>();
            }
            else
                colorIndex = color;

            OverDataToBackData(Text);
            OverSetColor(BackString);
            IsInit = false;
        }

        /// <summary>
        /// The length passed to ColorIndexUpdate is positive after an insertion and negative after
        /// a deletion. Any exception is swallowed, so base.OnTextChanged still runs.
        /// </summary>
        protected override void OnTextChanged(EventArgs e)
        {
            try
            {
                if (IsOnPasted)
                {
                    OnPasted(this, null);
                }

                if (user.Height)
                {
                    BackString = this.Text;
                    heightColor();
                }
                else
                {
                    ColorIndexUpdate(SelectionStart, Text.Length - TempString.Length);
                    OverDataToBackData(Text);
                    OverSetColor(BackString);
                }

                TempPost = SelectionStart;
                TempString = Text;
            }
            catch
            {
            }
            base.OnTextChanged(e);
        }

        /// <summary>
        /// 开启代码高亮模式
        /// </summary>
        public void heightColor()
        {
            // Turns off redrawing and resets all text to black, colors each escape-pattern match
            // dark gray, then puts back the caret saved before selecting.
            if (!user.Height)
                return;
            int point = this.SelectionStart;

            this.SelectionColor = Color.Black;
            SendMessage(this.Handle, 11, 0, IntPtr.Zero);
            this.SelectAll();
            this.SelectionColor = Color.Black;
            this.Select(point, 0);

            Color c = Color.DarkGray;
            // Matches a backslash, a letter in either case and a bracketed value, such as
            // \C[255,0,0] or \V[3]; the last four patterns match a backslash followed by . | > or
            // =.
            ChangeColor(this, @"\\[Cc]\[(?<1>([0-9]+,[0-9]+,[0-9]+))]", c);
            ChangeColor(this, @"\\[Vv]\[(?<1>([0-9]+))]", c);
            ChangeColor(this, @"\\[Ww]\[(?<1>([0-9]+))]", c);
            ChangeColor(this, @"\\[Tt]\[(?<1>([0-9]+))]", c);
            ChangeColor(this, @"\\[Xx]\[(?<1>([0-9]+))]", c);
            ChangeColor(this, @"\\\.", c);
            ChangeColor(this, @"\\\|", c);
            ChangeColor(this, @"\\\>", c);
            ChangeColor(this, @"\\\=", c);

            this.Select(point, 0);
            if (IsUpdate)
                SendMessage(this.Handle, 11, 1, IntPtr.Zero);
            this.Refresh();

            SelectionColor = Color.Black;
        }

        /// <summary>
        /// 计算代码高亮
        /// </summary>
        /// <param name="control"></param>
        /// <param name="hilightString"></param>
        /// <param name="c"></param>
        private void ChangeColor(RichTextBox control, string hilightString, Color c)
        {
            // Colors every match; when ColorClass.IsColor reports a match with the configured
            // message font color, black is used instead.
            Regex reg = new Regex(hilightString);
            MatchCollection mc = reg.Matches(control.Text);

            foreach (Match ma in mc)
            {
                control.SelectionStart = ma.Index;
                control.SelectionLength = ma.Length;

                if (!ColorClass.IsColor(c, Game_Message.StringToColor(TempVar.Pdata.System.FontColor_MSG)))
                    control.SelectionColor = c;
                else
                    control.SelectionColor = Color.Black;
            }
        }

        /// <summary>
        /// Bubble sort into descending index order, which OverDataToBackData relies on;
        /// OverSetColor sorts ascending again.
        /// </summary>
        public void pooData()
        {
            for (int i = 0; i < colorIndex.Count - 1; i++)
            {
                for (int j = 0; j < colorIndex.Count - i - 1; j++)
                {
                    if (colorIndex[j].index < colorIndex[j + 1].index)
                    {
                        ColorIndex swap = colorIndex[j];
                        colorIndex[j] = colorIndex[j + 1];
                        colorIndex[j + 1] = swap;
                    }
                }
            }
        }

        /// <summary>
        /// Only entries at or after the previous caret TempPost are considered, and of those, the
        /// ones at or after the new caret pos move by length. Example: one character typed at caret
        /// 5 gives TempPost 5, pos 6 and length 1, so an entry at 10 becomes 11 and one at 2 stays.
        /// Entries pushed below zero by a deletion are removed.
        /// </summary>
        public void ColorIndexUpdate(int pos, int length)
        {
            if (IsInit)
                return;

            int point = -1;
            pooData();

            // The list is descending, so scanning from the end meets the smallest index first;
            // point is the smallest entry not below TempPost, and entries 0..point are all at or
            // above it.
            for (int i = colorIndex.Count - 1; i >= 0; i--)
            {
                if (TempPost <= colorIndex[i].index)
                {
                    point = i;
                    break;
                }
            }
            if (point == -1)
                return;

            for (int i = point; i >= 0; i--)
            {
                if (pos <= colorIndex[i].index)
                {
                    colorIndex[i].index += length;
                }
            }

            //防止越增越界，删除越界的下标
            for (int i = 0; i < colorIndex.Count; i++)
            {
                if (colorIndex[i].index < 0)
                {
                    colorIndex.RemoveAt(i);
                    i--;
                }
            }
        }

        /// <summary>
        /// Splits text on the two-character backslash-n sequence to set Lines. It then colors each
        /// run from its index to the next entry's index, or to TextLength for the last run; entries
        /// at 0 and 4 in a 10-character text color 0–3 and 4–9. Out-of-range or empty runs are
        /// skipped, and the caret is put back afterwards.
        /// </summary>
        public void OverSetColor(string text)
        {
            //禁止控件重绘
            SendMessage(this.Handle, 11, 0, IntPtr.Zero);

            int p = SelectionStart;
            string[] lang = Regex.Split(text, @"\\n");
            for (int j = 0; j < lang.Length; j++)
                Game_Message.MsgToNull(ref lang[j]);

            Lines = lang;

            for (int i = 0; i < colorIndex.Count; i++)
            {
                // Ascending order is needed so that colorIndex[i + 1] is the start of the next
                // run.
                colorIndex.Sort();

                if (colorIndex[i].index > TextLength || colorIndex[i].index < 0)
                    continue;

                SelectionStart = colorIndex[i].index > 0 ? colorIndex[i].index : 0;
                int length = i == colorIndex.Count - 1 ? TextLength - colorIndex[i].index : colorIndex[i + 1].index - colorIndex[i].index;
                SelectionLength = length > 0 ? length : 0;

                if (SelectionLength <= 0)
                    continue;

                if (!ColorClass.IsColor(colorIndex[i].color, Game_Message.StringToColor(TempVar.Pdata.System.FontColor_MSG)))
                    SelectionColor = colorIndex[i].color;
                else
                    SelectionColor = Color.Black;
            }

            SelectionStart = p;

            //重绘
            if (IsUpdate)
                SendMessage(this.Handle, 11, 1, IntPtr.Zero);

            this.Refresh();

            SelectionLength = 0;
        }

        /// <summary>
        /// Inserting from the highest index down keeps lower indices valid: with markers at 2 and 4
        /// in "abcdef", inserting at 4 first leaves position 2 unchanged. Out-of-range entries are
        /// skipped, and an exception leaves BackString as built so far.
        /// </summary>
        public void OverDataToBackData(string text)
        {
            pooData();

            try
            {
                BackString = text;

                foreach (var item in colorIndex)
                {
                    if (item.index < 0 || item.index > text.Length)
                        continue;

                    BackString = BackString.Insert(item.index, Game_Message.ColorToString(item.color, false));
                }
            }
            catch { }
        }

        /// <summary>
        /// Appends without sorting; the next rebuild sorts the list.
        /// </summary>
        public void AddColor(int index, Color c)
        {
            colorIndex.Add(new ColorIndex(index, c));
        }

        [Serializable]
        public class ColorIndex : IComparable
        {
            public int index;
            public Color color;

            public ColorIndex(int i, Color c)
            {
                index = i;
                color = c;
            }

            /// <summary>
            /// Orders by index ascending; equal indices compare as 0.
            /// </summary>
            public int CompareTo(object obj)
            {
                int Val = 0;
                ColorIndex s = (ColorIndex)obj;

                if (index > s.index)
                    Val = 1;
                else if (s.index > index)
                    Val = -1;

                return Val;
            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            // Setting true and then false forces a real change after the handle exists, so the
            // false value reaches the native control rather than being an assignment of the
            // unchanged value.
            if (!AutoWordSelection)
            {
                AutoWordSelection = true;
                AutoWordSelection = false;
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Ctrl+V marks the next text change as a paste; any other key clears the mark.
            if (e.Control && e.KeyCode == Keys.V)
            {
                IsOnPasted = true;
            }
            else
            {
                IsOnPasted = false;
            }
            base.OnKeyDown(e);
        }

        public event EventHandler OnPasted;

        private void Copy_Click(object sender, EventArgs e)
        {
            if (SelectedText == "")
                return;

            Clipboard.SetDataObject(SelectedText);
        }

        private void Cut_Click(object sender, EventArgs e)
        {
            Copy_Click(sender, e);
            Del_Click(sender, e);
        }

        /// <summary>
        /// 文本冲突，需要重写粘贴方式。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Past_Click(object sender, EventArgs e)
        {
            // Sets IsOnPasted so the coming text change raises OnPasted. With no selection, the
            // clipboard text is inserted at the caret by rebuilding Text, which resets the caret,
            // so it is moved to just after the inserted text. With a selection, the selection is
            // replaced.
            IDataObject data = Clipboard.GetDataObject();

            if (data.GetDataPresent(DataFormats.Text))
            {
                IsOnPasted = true;

                if (SelectedText.Length == 0)
                {
                    int point = SelectionStart;

                    string text = data.GetData(DataFormats.Text).ToString();
                    Text = Text.Insert(SelectionStart, text);

                    SelectionStart = point + text.Length;
                }
                else
                    SelectedText = data.GetData(DataFormats.Text).ToString();
            }
        }

        private void Del_Click(object sender, EventArgs e)
        {
            if (SelectedText == "")
                return;

            SelectedText = "";
        }

        /// <summary>
        /// Copy, cut and delete need a selection; paste needs text on the clipboard, and a failure
        /// to read the clipboard disables it.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            bool IsSelect = SelectedText != "";
            CopyMenu.Enabled = IsSelect;
            CutMenu.Enabled = IsSelect;
            DelMenu.Enabled = IsSelect;

            try
            {
                IDataObject data = Clipboard.GetDataObject();
                PasteMenu.Enabled = data.GetDataPresent(DataFormats.Text);
            }
            catch
            {
                PasteMenu.Enabled = false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.contextMenuStrip1 = new ContextMenuStrip(this.components);
            this.CopyMenu = new ToolStripMenuItem();
            this.CutMenu = new ToolStripMenuItem();
            this.PasteMenu = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.DelMenu = new ToolStripMenuItem();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] {
            this.CopyMenu,
            this.CutMenu,
            this.PasteMenu,
            this.toolStripSeparator1,
            this.DelMenu});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new Size(101, 98);
            this.contextMenuStrip1.Opening += new CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // CopyMenu
            // 
            this.CopyMenu.Name = "CopyMenu";
            this.CopyMenu.Size = new Size(192, 22);
            this.CopyMenu.Text = "复制";
            this.CopyMenu.Click += new EventHandler(this.Copy_Click);
            // 
            // CutMenu
            // 
            this.CutMenu.Name = "CutMenu";
            this.CutMenu.Size = new Size(100, 22);
            this.CutMenu.Text = "剪切";
            this.CutMenu.Click += new EventHandler(this.Cut_Click);
            // 
            // PasteMenu
            // 
            this.PasteMenu.Name = "PasteMenu";
            this.PasteMenu.Size = new Size(100, 22);
            this.PasteMenu.Text = "粘贴";
            this.PasteMenu.Click += new EventHandler(this.Past_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(189, 6);
            // 
            // DelMenu
            // 
            this.DelMenu.Name = "DelMenu";
            this.DelMenu.Size = new Size(100, 22);
            this.DelMenu.Text = "删除";
            this.DelMenu.Click += new EventHandler(this.Del_Click);
            // 
            // TextMessage
            // 
            this.ContextMenuStrip = this.contextMenuStrip1;
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
