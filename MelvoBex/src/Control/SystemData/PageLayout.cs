/*
 * Static builders for the settings pages: each method creates one WinForms control at the given
 * position and size, attaches the given handler, adds the control to the parent's Controls and
 * returns it so the caller can keep a field for it. Message, Message_TalkSet, setPreview and Title
 * import the class with using static and lay out their pages entirely through these calls, so a
 * change to a default here (sizes, label offset, background colour) changes every page built this
 * way.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MelvoBex.Control.SystemData
{
    /// <summary>
    /// Builds the child controls of the settings pages: each call creates one control at a
    /// position, adds it to the parent and hooks its change event.
    /// </summary>
    internal static class PageLayout
    {
        public static GroupBox Group(System.Windows.Forms.Control parent, string text, int x, int y, int w, int h)
        {
            GroupBox g = new GroupBox { Text = text, Location = new Point(x, y), Size = new Size(w, h) };
            parent.Controls.Add(g);
            return g;
        }

        public static Label Label(System.Windows.Forms.Control parent, string text, int x, int y)
        {
            // Labels are pushed down 3 pixels so their text lines up with the 21 to 23 pixel high
            // boxes and buttons placed at the same y.
            Label l = new Label { Text = text, Location = new Point(x, y + 3), AutoSize = true };
            parent.Controls.Add(l);
            return l;
        }

        /// <summary>
        /// A numeric box; selecting it also runs enter (the preview's matching item is selected).
        /// </summary>
        public static NumericUpDown Num(System.Windows.Forms.Control parent, int x, int y, int min, int max, EventHandler changed, EventHandler enter = null, int w = 55)
        {
            // Minimum and Maximum are set in the initializer, before any handler is attached, so a
            // Value adjustment they cause does not raise changed.
            NumericUpDown n = new NumericUpDown { Location = new Point(x, y), Size = new Size(w, 21), Minimum = min, Maximum = max };
            n.ValueChanged += changed;
            // Every numeric box also gets WindowClass.numericUpDown_Enter, subscribed before the
            // optional enter handler, so it runs first when the box is entered.
            n.Enter += Root.WindowClass.numericUpDown_Enter;
            if (enter != null) n.Enter += enter;
            parent.Controls.Add(n);
            return n;
        }

        public static CheckBox Check(System.Windows.Forms.Control parent, string text, int x, int y, EventHandler changed)
        {
            CheckBox c = new CheckBox { Text = text, Location = new Point(x, y), AutoSize = true };
            // changed may be null; the event then has no handler from here.
            c.CheckedChanged += changed;
            parent.Controls.Add(c);
            return c;
        }

        public static RadioButton Radio(System.Windows.Forms.Control parent, string text, int x, int y, EventHandler changed)
        {
            RadioButton r = new RadioButton { Text = text, Location = new Point(x, y), AutoSize = true };
            r.CheckedChanged += changed;
            parent.Controls.Add(r);
            return r;
        }

        public static TextButton TextBtn(System.Windows.Forms.Control parent, int x, int y, int openType, string fileIn, TextButton.TextSetOverEvent over, int w = 139)
        {
            // openType and fileIn are set before the control is shown, so the first click already
            // opens the right picker.
            TextButton t = new TextButton { Location = new Point(x, y), Size = new Size(w, 22), openType = openType, fileIn = fileIn };
            t.TextSetOver += over;
            parent.Controls.Add(t);
            return t;
        }

        public static System.Windows.Forms.Button Btn(System.Windows.Forms.Control parent, string text, int x, int y, EventHandler click, int w = 75)
        {
            System.Windows.Forms.Button b = new System.Windows.Forms.Button { Text = text, Location = new Point(x, y), Size = new Size(w, 23), UseVisualStyleBackColor = true };
            b.Click += click;
            parent.Controls.Add(b);
            return b;
        }

        public static PictureBox Pic(System.Windows.Forms.Control parent, int x, int y, int w, int h)
        {
            // Picture boxes start black, which is the background behind the previews.
            PictureBox p = new PictureBox { Location = new Point(x, y), Size = new Size(w, h), BackColor = Color.Black };
            parent.Controls.Add(p);
            return p;
        }
    }
}
