/*
 * Shows a small window that paints a resource bitmap with a red status message and, on request, a
 * black progress bar. The message and bitmap live in static fields, so every instance shares them.
 * ShowProgress repaints through OnPaint first and then draws the bar directly on top.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MIVOBEX
{
    public class SplashScreen : Form
    {
        private System.ComponentModel.IContainer components;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // SplashScreen
            //             
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 126);
            this.ControlBox = false;
            this.Name = "SplashScreen";
            this.Text = "İŞLEM YAPILIYOR";
            this.ResumeLayout(false);
        }


        /// <summary>
        /// Outline width in pixels. The filled part is barwidth * percentage / 100 with integer
        /// division, so 50 gives 61 and 33 gives 40.
        /// </summary>
        static int barwidth = 122;
        /// <summary>
        /// Loaded from the AraYuz resource on first paint and then reused by every instance.
        /// </summary>
        static Bitmap backgroundBmp = null;
        static string _msg = string.Empty;
        static string _nkt = String.Empty;

        public SplashScreen(string msg)
        {
            InitializeComponent();
            _msg = msg;
        }


        /// <summary>
        /// Paint this Form.
        /// </summary>
        /// <param name="e">
        /// <see cref="System.Windows.Forms.PaintEventArgs"/> that contains the event data.
        /// </param>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (backgroundBmp == null)
                backgroundBmp = (Bitmap)global::MIVOBEX.Properties.Resources.ResourceManager.GetObject("AraYuz");

            e.Graphics.DrawImage(backgroundBmp, 0, 0);

            using (Font font = new Font("Arial", 10, FontStyle.Bold))
            using (SolidBrush brush = new SolidBrush(Color.Red))
                e.Graphics.DrawString(_msg + _nkt, font, brush, 75, 75);
        }


        /// <summary>
        /// Left empty so the default background erase is skipped; OnPaint draws the bitmap instead.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {

        }

        /// <summary>
        /// This is called to re-render and refresh the progress bar
        /// </summary>
        /// <param name="percentage"></param>
        /// <param name="msg"></param>
        public void ShowProgress(int percentage, string msg)
        {
            _msg = msg;
            // Forces a synchronous repaint with the new message before the bar is drawn, so that
            // repaint's bitmap does not cover the freshly drawn bar.
            this.Invalidate();
            this.Update();
            this.Refresh();
            using (Graphics g = this.CreateGraphics())
            using (Pen pen = new Pen(Color.Black))
            using (SolidBrush brush = new SolidBrush(Color.Black))
            {
                g.DrawRectangle(pen, new Rectangle(65, 95, barwidth, 12));

                // percentage is not clamped, so values above 100 fill past the outline.
                g.FillRectangle(brush, new Rectangle(65, 95, ((barwidth * percentage) / 100), 12));
            }
        }
    }
}
