/*
 * A user-painted control that shows a value and, when clicked, opens the picker chosen by
 * openType, then stores the result in returns and raises TextSetOver. textEX keeps the full value
 * while showText is what is painted; for files this is only the file name. The index pickers
 * (buttons, variables, strings) keep the index as text in returns[0], which the settings pages
 * parse. openType 4 opens a context menu instead of a dialog: the menu item's Click raises the
 * event itself, and openPicker returns false so OnClick does not raise it a second time.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DataStructure;
using MelvoBex.Dialog._2;
using MelvoBex.Root;

namespace MelvoBex.Control.SystemData
{
    /// <summary>
    /// A button that shows a chosen value and opens the picker of its openType when clicked:
    /// 0 a file (fileIn is the filter), 1 a picture of Graphics\fileIn, 2 a sound of Audio\fileIn,
    /// 3 a font, 4 a system button, 6 a variable, 7 a second-run variable, 8 a string,
    /// 9 an animation of Graphics\fileIn, 10 a video of fileIn.
    /// After a pick, returns holds the result and TextSetOver is raised.
    /// </summary>
    public class TextButton : UserControl
    {
        public delegate void TextSetOverEvent(object sender, EventArgs e);
        public event TextSetOverEvent TextSetOver;

        /// <summary>
        /// The openType values written by name.
        /// </summary>
        public static class OpenType
        {
            /// <summary>
            /// Only openType 6 has a name here; the other types are used as plain numbers.
            /// </summary>
            public const int NumInt = 6;
        }

        /// <summary>
        /// The shape depends on the picker: a file gives [path], a sound gives [path, volume], a
        /// font gives [name], and an index pick gives [index, name].
        /// </summary>
        public string[] returns;
        public string fileIn = "";
        public int openType = 1;
        /// <summary>
        /// The font picker keeps the chosen font name in objs[0] and opens the next time with it.
        /// </summary>
        public object[] objs;
        private string textEX = "";
        private string showText = "";

        public TextButton()
        {
            this.BackColor = Color.White;
            this.Cursor = Cursors.Hand;
            this.Size = new Size(139, 22);
            // UserPaint with double buffering means all drawing happens in OnPaint, without
            // flicker.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
        }

        /// <summary>
        /// The value as set or picked (a full path for files).
        /// </summary>
        public string TextEX
        {
            get { return textEX; }
            // Unlike setText, the setter does not shorten a path to its file name.
            set { textEX = value; showText = value; Invalidate(); }
        }

        /// <summary>
        /// The text shown on the button.
        /// </summary>
        public string getShowTextEx()
        {
            return showText;
        }

        /// <summary>
        /// Shows text; a file shows its name only. index, when not -1, is the value returned.
        /// </summary>
        public void setText(string text, bool isFile = false, int index = -1)
        {
            // Null becomes an empty string, so the painting and getFileName always receive a
            // string.
            textEX = text ?? "";
            showText = isFile ? FileClass.getFileName(textEX) : textEX;
            // With index -1, returns keeps its earlier contents.
            if (index != -1) returns = new string[] { index.ToString(), textEX };
            Invalidate();
        }

        /// <summary>
        /// Shows the button, variable or string at index (openType 4, 6, 7, 8).
        /// </summary>
        public void setText(int index)
        {
            // Variable 4 named HP shows 005:HP; a system button shows its name alone; a negative
            // index shows empty text while returns still holds the index and an empty name.
            string name = getItemName(index);
            returns = new string[] { index.ToString(), name };
            if (index < 0) setText("");
            else if (openType == 4) setText(name);
            else setText(string.Format("{0:D3}", index + 1) + ":" + name);
        }

        public void initTextButton(int index)
        {
            setText(index);
        }

        /// <summary>
        /// An index past the end of the chosen list, or no loaded project, gives an empty name;
        /// openType 6 and any type not listed use GameVar.
        /// </summary>
        private string getItemName(int index)
        {
            if (index < 0 || TempVar.Pdata == null) return "";
            switch (openType)
            {
                case 4: return index < TempVar.Pdata.System.Buttons.Count ? TempVar.Pdata.System.Buttons[index].Name : "";
                case 7: return index < TempVar.Pdata.GameVarEx.Data.Count ? TempVar.Pdata.GameVarEx.Data[index].Name : "";
                case 8: return index < TempVar.Pdata.GameStr.Data.Count ? TempVar.Pdata.GameStr.Data[index].Name : "";
                default: return index < TempVar.Pdata.GameVar.Data.Count ? TempVar.Pdata.GameVar.Data[index].Name : "";
            }
        }

        /// <summary>
        /// Gives the index in returns[0] when it parses and is above 0, and 0 otherwise, so a
        /// missing, unparsable or negative value opens the dialog at 0.
        /// </summary>
        private int getIndex()
        {
            int index;
            return returns != null && returns.Length > 0 && int.TryParse(returns[0], out index) && index > 0 ? index : 0;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // The event is raised only when the picker reports a choice, so cancelling leaves the
            // value and listeners untouched.
            if (openPicker())
            {
                Invalidate();
                if (TextSetOver != null) TextSetOver(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Opens the picker of openType; true when a value was chosen.
        /// </summary>
        private bool openPicker()
        {
            switch (openType)
            {
                case 1:
                    {
                        // The dialog opens on fileIn with the current file name selected.
                        PictruesDialog d = new PictruesDialog(fileIn, FileClass.getFileName(textEX));
                        d.ShowDialog();
                        if (!d.ok) return false;
                        return setFile(d.selectFileName ?? "");
                    }
                case 2:
                    {
                        int volume;
                        // The volume comes from returns[1], as left by an earlier sound pick,
                        // otherwise 100.
                        if (returns == null || returns.Length < 2 || !int.TryParse(returns[1], out volume)) volume = 100;
                        MusicDialog d = new MusicDialog(fileIn, textEX, volume);
                        d.ShowDialog();
                        if (!d.ok) return false;
                        // setFile stores [path]; the next line replaces it with [path, volume].
                        setFile(d.selectNamePath ?? "");
                        returns = new string[] { d.selectNamePath ?? "", d.volume.ToString() };
                        return true;
                    }
                case 3:
                    {
                        FontDialog d = new FontDialog();
                        // Only the font name is kept, so the dialog always reopens at size 12.
                        if (objs != null && objs.Length > 0 && objs[0] != null) d.Font = new Font(objs[0].ToString(), 12);
                        if (d.ShowDialog() != DialogResult.OK) return false;
                        objs = new object[] { d.Font.Name };
                        returns = new string[] { d.Font.Name };
                        setText(d.Font.Name, false);
                        return true;
                    }
                case 4:
                    // The menu does not block, so false is returned at once and the menu item's
                    // click raises TextSetOver itself.
                    return pickButton();
                case 6:
                case 7:
                    {
                        // openType 7 browses GameVarEx and passes true; both types open at the
                        // current index.
                        VariableDialog d = new VariableDialog(openType == 7 ? TempVar.Pdata.GameVarEx : TempVar.Pdata.GameVar, getIndex(), openType == 7);
                        d.ShowDialog();
                        if (!d.isOk) return false;
                        setText(d.returnIndex);
                        return true;
                    }
                case 8:
                    {
                        StringDialog d = new StringDialog(TempVar.Pdata.GameStr, getIndex());
                        d.ShowDialog();
                        if (!d.isOk) return false;
                        setText(d.returnIndex);
                        return true;
                    }
                default:
                    {
                        OpenFileDialog d = new OpenFileDialog();
                        // For openType 0, fileIn is a filter string with its surrounding quotes
                        // trimmed; openType 9 filters animation files under Graphics\fileIn; any
                        // other type reaching here starts in ProjectPath\fileIn with no filter.
                        if (openType == 0) d.Filter = fileIn.Trim('"');
                        else if (openType == 9) { d.Filter = "*.oaf;*.oafx|*.oaf;*.oafx"; d.InitialDirectory = TempVar.ProjectPath + "\\Graphics\\" + fileIn; }
                        else d.InitialDirectory = TempVar.ProjectPath + "\\" + fileIn;
                        if (d.ShowDialog() != DialogResult.OK) return false;
                        return setFile(d.FileName);
                    }
            }
        }

        private bool setFile(string path)
        {
            // Always reports a choice, even for an empty path.
            returns = new string[] { path };
            setText(path, true);
            return true;
        }

        /// <summary>
        /// Lists the system buttons in a menu under the control; a click on one picks it.
        /// </summary>
        private bool pickButton()
        {
            if (TempVar.Pdata == null) return false;
            ContextMenuStrip menu = new ContextMenuStrip();
            for (int i = 0; i < TempVar.Pdata.System.Buttons.Count; i++)
            {
                // A copy of the loop variable, so each menu item's handler keeps its own index
                // instead of the final value of i.
                int index = i;
                menu.Items.Add(string.Format("{0:D3}", i + 1) + ":" + TempVar.Pdata.System.Buttons[i].Name).Click += delegate
                {
                    setText(index);
                    if (TextSetOver != null) TextSetOver(this, EventArgs.Empty);
                };
            }
            // The menu opens directly below the control.
            menu.Show(this, 0, Height);
            return false;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Color fore = Enabled ? ForeColor : SystemColors.GrayText;
            g.Clear(Enabled ? BackColor : SystemColors.Control);
            ControlPaint.DrawBorder(g, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
            // The text stops 22 pixels short of the right edge, leaving room for the 20-pixel
            // "..." area.
            Rectangle r = new Rectangle(3, 0, Width - 22, Height);
            TextRenderer.DrawText(g, showText, Font, r, fore, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
            TextRenderer.DrawText(g, "...", Font, new Rectangle(Width - 20, 0, 18, Height), fore, TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter);
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            // Repaints so the grey text and background of a disabled button, or the normal
            // colours, show at once.
            base.OnEnabledChanged(e);
            Invalidate();
        }
    }
}
