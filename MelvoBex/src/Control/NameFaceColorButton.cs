/*
 * Shows a name in a chosen colour inside a bordered, hand-cursor box, and raises buttonClick on
 * each click so a listener can read the name and colour back through getText and getColor. setText
 * is the only way to change them, and it repaints at once.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MelvoBex.Control
{
    /// <summary>
    /// A quick-pick button of the text input dialog: shows a speaker's name in its colour, and a
    /// click hands both back through buttonClick (getText, getColor).
    /// </summary>
    public class NameFaceColorButton : UserControl
    {
        public delegate void ButtonClick(object o, EventArgs e);
        public event ButtonClick buttonClick;
        private string text = "";
        private Color color = Color.Black;

        public NameFaceColorButton()
        {
            Cursor = Cursors.Hand;
            BackColor = Color.White;
            Size = new Size(82, 22);
        }

        public void setText(string name, Color nameColor)
        {
            // A null name is stored as an empty string, so getText never returns null.
            text = name ?? "";
            color = nameColor;
            Invalidate();
        }

        public string getText()
        {
            return text;
        }

        public Color getColor()
        {
            return color;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            ControlPaint.DrawBorder(e.Graphics, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
            TextRenderer.DrawText(e.Graphics, text, Font, ClientRectangle, color, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (buttonClick != null) buttonClick(this, e);
        }
    }
}
