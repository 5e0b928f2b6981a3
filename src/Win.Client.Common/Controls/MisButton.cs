/*
 * A button that shows how many of 80 seconds remain since DateTimeDynamicPwd, refreshing every 200
 * ms once StartTimer is called. When 80 seconds have passed, it switches to the clickable image,
 * enables itself, stops the timer and clears its text. Timer ticks arrive on a pool thread, so
 * updates go through the synchronization context captured when the button is constructed.
 */
using System;
using System.Drawing.Text;
using System.Threading;
using Win.Client.Resources;
using Win.WinSkin.Controls;

namespace Win.Client.Common.Controls
{
    public class MisButton : WinButton
    {
        private readonly SynchronizationContext _syncContext; 
        private readonly System.Timers.Timer _timer;

        public MisButton()
        {
            TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
            _syncContext = SynchronizationContext.Current;
            _timer = new System.Timers.Timer();
            _timer.Elapsed += new System.Timers.ElapsedEventHandler(Timer_Elapsed);
            this._timer.Interval = 200;
        }

        public DateTime DateTimeDynamicPwd
        {
            get; set;
        }

        public void StartTimer()
        {
            _timer.Start();
        }
         
        private void Timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        { 
            // The cast truncates to whole seconds, so 12.9 seconds elapsed gives 12 and the text
            // becomes "68秒".
            int intDynamicPwd = (int)(DateTime.Now - DateTimeDynamicPwd).TotalSeconds;

            SendOrPostCallback update = delegate
            {
                this.Text = (80 - intDynamicPwd) + "秒";

                // A late tick, such as 81 seconds, first sets "-1秒". This block then clears that
                // text in the same update.
                if (intDynamicPwd >= 80)
                { 
                    NormalImage = ImageResource.重新获取_可点击; 
                    Enabled = true;
                    _timer.Stop();  
                    this.Text = "";
                }
            };

            if (InvokeRequired)
            {
                _syncContext.Post(update, null);
            }
            else
            {
                update(null);
            }
        }

        /// <summary>
        /// 释放倒计时定时器
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The timer is created by the button and is not a child component, so it is
                // disposed here.
                _timer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
