/*
 * Draws a one-pixel border around the panel's client area after the normal paint, in a colour that
 * can be changed at run time and is repainted at once.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace VeldeBex.Windows.Forms.Controls
{
    /// <summary>A panel that draws a one-pixel border in <see cref="BorderColor"/>.</summary>
    public class VeldeBexPanel : Panel
    {
        private Color _borderColor = SystemColors.ControlDark;

        public VeldeBexPanel()
        {
            // ResizeRedraw repaints the whole panel on every resize, so the border follows the new
            // edges instead of leaving old lines inside the panel.
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        [Category("Appearance")]
        public Color BorderColor
        {
            get { return _borderColor; }
            set
            {
                _borderColor = value;
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // A transparent or empty colour means no border.
            if (_borderColor == Color.Transparent || _borderColor == Color.Empty) return;
            using (Pen pen = new Pen(_borderColor))
            {
                Rectangle r = ClientRectangle;
                // A one-pixel outline covers one pixel more than its width and height, so one is
                // subtracted to keep it inside: a 100 by 50 panel gets lines at x 0 and 99 and at
                // y 0 and 49.
                e.Graphics.DrawRectangle(pen, r.X, r.Y, r.Width - 1, r.Height - 1);
            }
        }
    }
}
