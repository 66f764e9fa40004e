using System;
using System.Drawing;
using System.Windows.Forms;

namespace MelvoBex.Dialog
{
    /// <summary>
    /// Builds the controls of the small event-command dialogs (labels, number boxes, OK and Cancel)
    /// with the editor's usual sizes, so that each dialog's InitializeComponent stays short.
    /// </summary>
    public static class DialogLayout
    {
        public static Label Label(string text, int x, int y)
        {
            return new Label() { AutoSize = true, Location = new Point(x, y + 3), Text = text };
        }

        public static NumericUpDown Num(int x, int y, int min, int max, int value, int width = 80)
        {
            return new NumericUpDown() { Location = new Point(x, y), Size = new Size(width, 21), Minimum = min, Maximum = max, Value = Math.Max(min, Math.Min(max, value)) };
        }

        public static Button Button(string text, int x, int y, EventHandler click, int width = 72)
        {
            Button b = new Button() { Location = new Point(x, y), Size = new Size(width, 23), Text = text, UseVisualStyleBackColor = true };
            if (click != null) b.Click += click;
            return b;
        }

        public static ComboBox Combo(int x, int y, int width, params object[] items)
        {
            ComboBox c = new ComboBox() { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(x, y), Size = new Size(width, 20) };
            c.Items.AddRange(items);
            return c;
        }

        /// <summary>
        /// Gives the form its frame, the controls, and OK (accept) and Cancel (which closes) buttons
        /// in its bottom right corner.
        /// </summary>
        public static void Finish(Form form, string title, int width, int height, Button ok, params System.Windows.Forms.Control[] controls)
        {
            form.SuspendLayout();
            Button cancel = Button("取消", width - 84, height - 35, delegate { form.Close(); });
            ok.Location = new Point(width - 164, height - 35);
            form.AcceptButton = ok;
            form.CancelButton = cancel;
            form.AutoScaleDimensions = new SizeF(6F, 12F);
            form.AutoScaleMode = AutoScaleMode.Font;
            form.ClientSize = new Size(width, height);
            form.Controls.AddRange(controls);
            form.Controls.Add(ok);
            form.Controls.Add(cancel);
            form.FormBorderStyle = FormBorderStyle.FixedSingle;
            form.MaximizeBox = false;
            form.MinimizeBox = false;
            form.ShowIcon = false;
            form.ShowInTaskbar = false;
            form.StartPosition = FormStartPosition.CenterScreen;
            form.Text = title;
            form.ResumeLayout(false);
            form.PerformLayout();
            FitRadios(form);
        }

        /// <summary>
        /// Gives every auto-sized radio button under root the size of its text, as Windows does:
        /// Mono keeps a RadioButton at its default 104 x 24 even with AutoSize set, so two options
        /// side by side cover each other.
        /// </summary>
        public static void FitRadios(System.Windows.Forms.Control root)
        {
            foreach (System.Windows.Forms.Control c in root.Controls)
            {
                if (c is RadioButton && c.AutoSize) c.Size = c.GetPreferredSize(Size.Empty);
                FitRadios(c);
            }
        }
    }
}
