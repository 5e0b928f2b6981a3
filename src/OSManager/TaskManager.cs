using System;
using System.Diagnostics;

namespace Win.Client.OSManager
{
    /// <summary>
    /// 任务管理器检测
    /// </summary>
    public class TaskManager
    {
        /// <summary>
        /// 任务管理器正在运行时抛出ApplicationException
        /// </summary>
        public static void FindTaskmgr()
        {
            if (Process.GetProcessesByName("taskmgr").Length > 0)
            {
                throw new ApplicationException("任务管理器正在运行");
            }
        }
    }
}
