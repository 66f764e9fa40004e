/*
 * Wraps the system ColorDialog. Each ShowDialog opens a fresh dialog seeded with returnColor and
 * records the outcome in ok and returnColor.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MelvoBex.Dialog._2
{
    /// <summary>
    /// Colour picker: ShowDialog opens the system colour dialog; ok and returnColor hold the result.
    /// </summary>
    public class ColorDialogEX
    {
        public bool ok = false;
        public Color returnColor = Color.Black;
        public bool TopMost = false;
        private bool fullOpen = false;

        public ColorDialogEX(Color color)
        {
            returnColor = color;
        }

        public ColorDialogEX(bool fullOpen)
        {
            this.fullOpen = fullOpen;
        }

        public DialogResult ShowDialog()
        {
            // The dialog is disposed once its colour has been read.
            using (ColorDialog d = new ColorDialog { Color = returnColor, FullOpen = fullOpen })
            {
                DialogResult r = d.ShowDialog();
                ok = r == DialogResult.OK;
                // On cancel returnColor keeps its earlier value, which is black when the bool
                // constructor was used.
                if (ok) returnColor = d.Color;
                return r;
            }
        }
    }
}
