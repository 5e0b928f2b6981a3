/*
 * Fetches anti-proxy data from the portal for one login name and saves each result through
 * DataHelper. StartAntPorxy runs one fetch at once and then starts a System.Timers.Timer that
 * repeats the fetch every five minutes. Each tick also counts the refreshes and writes the count
 * to debug output. StopAntPorxy halts the timer.
 */
using System;
using System.Diagnostics;
using System.Timers;
using Win.Client.Common.Utilities;
using Win.Client.Model;

namespace Win.Client.Common.Business
{
    /// <summary>
    /// 防代理
    /// </summary>
    public class AntiPorxyBuss
    {
        /// <summary>
        /// 定时器
        /// </summary>
        private readonly Timer timer;
        /// <summary>
        /// 登录名
        /// </summary>
        private readonly string userName;
        /// <summary>
        /// 合法性检测次数
        /// </summary>
        private int checkCount = 0;

        /// <summary>
        /// 防代理服务构造函数
        /// </summary>
        public AntiPorxyBuss(string username)
        {
            this.userName = username;
            this.timer = new Timer();
        }

        /// <summary>
        /// 获取防代理
        /// </summary>
        private void GetAntiPorxy()
        {
            // The callback gets the portal's response and saves it, so nothing is returned from
            // this method.
            PortalHelper.GetAntiPorxy(
               e =>
               {
                   DataHelper.SavePortalAntiPorxy(e);
               },
               this.userName);
        }

        /// <summary>
        /// 启动防代理
        /// </summary>
        public void StartAntPorxy()
        {
            this.GetAntiPorxy();
            // 5 * 60 * 1000 = 300000 ms, which is five minutes.
            this.timer.Interval = 5 * 60 * 1000;
            this.timer.Elapsed += new ElapsedEventHandler(this.OnTimerElapsed);
            // The first Elapsed comes only after a full interval, which is why a fetch is made
            // first.
            this.timer.Start();
        }

        /// <summary>
        /// 停止代理检测
        /// </summary>
        public void StopAntPorxy()
        {
            this.timer.Stop();
        }

        /// <summary>
        /// 定时检测
        /// </summary>
        /// <param name="sender">事件发布者</param>
        /// <param name="e">事件内容</param>
        private void OnTimerElapsed(object sender, EventArgs e)
        {
            // System.Timers.Timer raises Elapsed on a thread-pool thread by default, so this fetch
            // and the count run off the caller's thread.
            this.GetAntiPorxy();
            Debug.WriteLine("RefechCount" + this.checkCount);
            this.checkCount++;
        }
    }
}
