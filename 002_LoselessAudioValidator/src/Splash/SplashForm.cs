/*
 * Shows a splash window that draws the executing assembly's file version onto the splash image and
 * uses the result as the per-pixel-alpha bitmap. The window closes on a click or, when
 * TimerEnabled is true at load time, after a 1.5-second timer.
 */
using System.Drawing;
using System.Windows.Forms;
using LoselessAudioValidator.Properties;
using System;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Diagnostics;
using FSLib.Windows.Forms;

namespace Splash
{
    /// <summary>
    /// 启动画面
    /// </summary>
    internal class SplashForm : PerPixelAlphaForm
    {
        private Timer timerToClose;
        private bool timerEnabled;

        /// <summary>
        /// Must be set before Load fires, because BeginCloseThreadAsync reads it only once, during
        /// Load.
        /// </summary>
        public bool TimerEnabled
        {
            get { return timerEnabled; }
            set { timerEnabled = value; }
        }

        public SplashForm()
        {
            Load += SplashForm_Load;
            Click += SplashForm_Click;
        }

        private void BeginCloseThreadAsync()
        {
            // Without this flag no timer is created and the form closes only when it is clicked.
            if (!TimerEnabled) return;
            this.timerToClose = new Timer();
            this.timerToClose.Interval = 1500;
            this.timerToClose.Tick += TimerToClose_Tick;
            this.timerToClose.Start();
        }

        private void UpdateBitmap()
        {
            // The version text is drawn onto the image obtained from Resources.splash, and that
            // same image then becomes FormBitmap.
            Image image = Resources.splash;
            using (Graphics g = Graphics.FromImage(image))
            {
                // An alpha of 180 makes the white version text partly see-through.
                SolidBrush brush = new SolidBrush(Color.FromArgb(180, Color.White));
                g.SmoothingMode = SmoothingMode.None;
                g.DrawString("Asmoc版 V" + FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion, new Font(this.Font.FontFamily, 12), brush, new PointF(20, 84));
            }
            this.FormBitmap = (Bitmap)image;
        }

        private void SplashForm_Load(object sender, EventArgs e)
        {
            this.UpdateBitmap();
            this.BeginCloseThreadAsync();
        }

        private void SplashForm_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void TimerToClose_Tick(object sender, EventArgs e)
        {
            // The timer is stopped first so that a later tick cannot call Close again.
            this.timerToClose.Stop();
            this.Close();
        }
    }
}
