using System;
using System.Globalization;
using System.Windows.Forms;

namespace MelvoBex.Dialog
{
    /// <summary>
    /// Under Mono a NumericUpDown takes a typed number only when Enter is pressed: leaving the box
    /// (Tab, or a click on OK) keeps the old Value while the box shows the new text, so the dialogs
    /// would store the old number. On Windows leaving the box validates the text. This filter does
    /// the same for every window of the process: before a click elsewhere or a Tab reaches its
    /// window, the focused NumericUpDown takes its typed text as Value.
    /// </summary>
    public class MonoInput : IMessageFilter
    {
        private const int WM_KEYDOWN = 0x0100;
        private const int WM_LBUTTONDOWN = 0x0201;
        private const int WM_RBUTTONDOWN = 0x0204;
        private const int WM_MBUTTONDOWN = 0x0207;
        private static bool installed = false;

        /// <summary>
        /// Adds the filter once, and only under Mono.
        /// </summary>
        public static void Install()
        {
            if (installed || Type.GetType("Mono.Runtime") == null) return;
            installed = true;
            Application.AddMessageFilter(new MonoInput());
        }

        public bool PreFilterMessage(ref Message m)
        {
            bool tab = m.Msg == WM_KEYDOWN && ((int)(long)m.WParam & 0xFFFF) == (int)Keys.Tab;
            if (!tab && m.Msg != WM_LBUTTONDOWN && m.Msg != WM_RBUTTONDOWN && m.Msg != WM_MBUTTONDOWN) return false;
            try
            {
                NumericUpDown n = focusedNumber();
                if (n == null) return false;
                System.Windows.Forms.Control target = System.Windows.Forms.Control.FromHandle(m.HWnd);
                if (tab || target == null || (target != n && !n.Contains(target))) Commit(n);
            }
            catch
            {
                // The filter only helps; a failure leaves the message as it was.
            }
            return false;
        }

        /// <summary>
        /// The NumericUpDown holding the keyboard focus, if any.
        /// </summary>
        private static NumericUpDown focusedNumber()
        {
            foreach (Form f in Application.OpenForms)
            {
                if (!f.ContainsFocus) continue;
                System.Windows.Forms.Control c = f.ActiveControl;
                while (c != null)
                {
                    if (c is NumericUpDown) return (NumericUpDown)c;
                    ContainerControl cc = c as ContainerControl;
                    c = cc != null ? cc.ActiveControl : null;
                }
            }
            return null;
        }

        /// <summary>
        /// Sets Value from the typed text (kept within Minimum and Maximum), as leaving the box does
        /// on Windows; text that is no number gets the current Value back.
        /// </summary>
        public static void Commit(NumericUpDown n)
        {
            decimal v;
            if (!n.Hexadecimal && decimal.TryParse(n.Text, NumberStyles.Number, CultureInfo.CurrentCulture, out v))
            {
                v = Math.Max(n.Minimum, Math.Min(n.Maximum, v));
                if (v != n.Value) n.Value = v;
                else n.Text = n.Value.ToString((n.ThousandsSeparator ? "N" : "F") + n.DecimalPlaces, CultureInfo.CurrentCulture);
            }
            else if (!n.Hexadecimal)
            {
                n.Text = n.Value.ToString((n.ThousandsSeparator ? "N" : "F") + n.DecimalPlaces, CultureInfo.CurrentCulture);
            }
        }
    }
}
