using System.Drawing;
using System.Windows.Forms;

namespace BiDiBMonitor
{
    /// <summary>
    /// Progress bar that paints itself, filling the completed part with a vertical gradient between
    /// BackColor and ForeColor.
    /// </summary>
    public class MyProgBar : ProgressBar
    {
        public SolidBrush MyBrush = null;

        /// <summary>
        /// UserPaint must be on, or OnPaint below is never called and the native bar is drawn
        /// instead.
        /// </summary>
        public MyProgBar()
        {
            // Set the style so that the user paints the ProgressBar
            this.SetStyle(ControlStyles.UserPaint, true);
        }

        /// <summary>
        /// Left empty because OnPaint covers the whole control from an off-screen bitmap, so a
        /// separate background erase is not needed.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            // We won't use this
            // Actually this is done in OnPaint (below)
        }

        /// <summary>
        /// Example: with Width 104, the inner width is 100; with Value 30 and Maximum 100, the
        /// filled width is 30. A width of 0 is raised to 1 because a gradient brush cannot be built
        /// on an empty rectangle.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            // The drawing takes place on this Bitmap
            using (Image i = new Bitmap(this.Width, this.Height))
            {
                // Use a graphics object from the Bitmap
                using (Graphics g = Graphics.FromImage(i))
                {
                    // Draw the background first, so that it lies behind the progress
                    Rectangle clip = new Rectangle(0, 0, this.Width, this.Height);
                    // The themed track is drawn only when visual styles are available. Otherwise
                    // the bitmap stays blank behind the fill.
                    if (ProgressBarRenderer.IsSupported)
                        ProgressBarRenderer.DrawHorizontalBar(g, clip);

                    // Shrink the clip rectangle to fit just inside the border
                    clip.Inflate(new Size(-2, -2));

                    // Calculate the width of the progress
                    clip.Width = (int)((double)clip.Width * ((double)Value / (double)Maximum));
                    // Correction for Zero
                    if (clip.Width == 0) clip.Width = 1;

                    // Set the Gradient Brush's Linear colors,
                    //  BackColor for the bottom half and
                    //  ForeColor for the top half
                    System.Drawing.Drawing2D.LinearGradientBrush brush = new System.Drawing.Drawing2D.LinearGradientBrush(clip, this.BackColor, this.ForeColor, System.Drawing.Drawing2D.LinearGradientMode.Vertical);

                    // Fill the progress bar
                    g.FillRectangle(brush, 2, 2, clip.Width, clip.Height);

                    // Draw that image to the screen
                    e.Graphics.DrawImage(i, 0, 0);
                    i.Dispose();
                }
            }
        }
    }
}
