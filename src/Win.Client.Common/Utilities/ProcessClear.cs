/*
 * Asks Windows to trim the current process's working set through two kernel32 functions called by
 * P/Invoke.
 */
using Win.Client.Resources;
using System;
using System.Runtime.InteropServices;

namespace Win.Client.Common.Utilities
{
    public class ProcessClear
    {
        [DllImport("KERNEL32.DLL", EntryPoint = "SetProcessWorkingSetSize",
        SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        internal static extern bool SetProcessWorkingSetSize(IntPtr pProcess,
                IntPtr dwMinimumWorkingSetSize, IntPtr dwMaximumWorkingSetSize);

        [DllImport("KERNEL32.DLL", EntryPoint = "GetCurrentProcess",
        SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        internal static extern IntPtr GetCurrentProcess();

        public static void Clear()
        {
            IntPtr pHandle = GetCurrentProcess();
            // Passing -1 for both limits asks Windows to remove as many pages as possible; they
            // are paged out, not freed, and return on next access.
            SetProcessWorkingSetSize(pHandle, (IntPtr)(-1), (IntPtr)(-1));
        }
    }
}
