using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace MelvoBex.Control
{
    /// <summary>
    /// Draws a sound's peaks as they are read (Music_Cut): each AddMax adds one column on the
    /// right, and the oldest column scrolls out on the left.
    /// </summary>
    public class WaveformPainter : UserControl
    {
        private List<float> samples = new List<float>();

        public WaveformPainter()
        {
            DoubleBuffered = true;
        }

        /// <summary>
        /// Adds one peak, 0 to 1.
        /// </summary>
        public void AddMax(float maxSample)
        {
            samples.Add(maxSample);
            while (samples.Count > Width) samples.RemoveAt(0);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Pen p = new Pen(ForeColor))
            {
                for (int x = 0; x < samples.Count; x++)
                {
                    float h = samples[x] * Height;
                    e.Graphics.DrawLine(p, x, (Height - h) / 2, x, (Height + h) / 2);
                }
            }
        }
    }
}
