/*
 * A Button that flashes by toggling its background between green and transparent every 500 ms on a
 * WinForms timer. Start2flash turns the timer on only when the button is enabled, and StopFlashing
 * turns it off and resets the color. Dispose unhooks and releases the timer.
 */
using System;
using System.Windows.Forms;
#pragma warning disable 1591

namespace LogAnalysis_Tool.Forms
{
    internal class ButtonEx : Button
    {
        private System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        public ButtonEx()
        {
            timer.Interval = 500;
            timer.Tick += new EventHandler(timer_Tick);
            timer.Enabled = false;
        }
        /// <summary>
        /// 开始用颜色明暗广播Button
        /// </summary>
        public void Start2flash()
        {
            if (!timer.Enabled)//重入控制
            {
                // A disabled button never starts flashing.
                if (this.Enabled)
                {
                    timer.Enabled = true;
                }
            }
        }
        public void StopFlashing()
        {
            if (timer.Enabled)
            {
                timer.Enabled = false;
            }
            // The color is reset even when the timer was not running, so the button always ends
            // transparent.
            this.BackColor = System.Drawing.Color.Transparent;
        }
        public delegate void ChangColor(System.Drawing.Color c);
        void timer_Tick(object sender, EventArgs e)
        {
            // Any non-transparent color, including one set elsewhere, switches to Transparent on
            // the next tick.
            if (this.BackColor == System.Drawing.Color.Transparent)
            {
                // Green
                this.BackColor = System.Drawing.Color.Green;
            }
            else
            {
                this.BackColor = System.Drawing.Color.Transparent;
            }

            System.Windows.Forms.Application.DoEvents();
        }
        void Changing(System.Drawing.Color c)
        {
            this.BackColor = c;
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                timer.Enabled = false;
                timer.Tick -= new EventHandler(timer_Tick);
                timer.Dispose();
            }
            base.Dispose(disposing);
        }


    }
}
