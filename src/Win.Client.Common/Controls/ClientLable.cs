/*
 * Shows elapsed time in a label that a 100 ms WinForms timer refreshes. StartTime records the
 * start moment and starts ticking, StopTime freezes the last shown value, and disposing the
 * control also disposes the timer.
 */
using System;
using System.Windows.Forms;
using Win.WinSkin.Controls;

namespace Win.Client.Common.Controls
{
    public class ClientLable : WinLabel
    {
        private readonly Timer timerTime;
        private DateTime beginTime;

        public ClientLable()
        {
            timerTime = new Timer();
            timerTime.Interval = 100;
            timerTime.Tick += new EventHandler(TimerTimeTick);
        }

        private void TimerTimeTick(object sender, EventArgs e)
        {
            // The default TimeSpan text begins "hh:mm:ss", so the first 8 characters drop any
            // fraction. For example, 75.3 seconds becomes "00:01:15".
            Text = (DateTime.Now - beginTime).ToString().Substring(0, 8);
        }

        /// <summary>
        /// 开始计时
        /// </summary>
        public void StartTime()
        {
            // Calling StartTime again resets the base time, so the count restarts from zero.
            beginTime = DateTime.Now;
            timerTime.Start();
        }

        /// <summary>
        /// 停止计时
        /// </summary>
        public void StopTime()
        {
            timerTime.Stop();
        }

        /// <summary>
        /// 释放计时定时器
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                timerTime.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
