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
                int dwMinimumWorkingSetSize, int dwMaximumWorkingSetSize);

        [DllImport("KERNEL32.DLL", EntryPoint = "GetCurrentProcess",
        SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        internal static extern IntPtr GetCurrentProcess();

        public static void Clear()
        {
            IntPtr pHandle = GetCurrentProcess();
            SetProcessWorkingSetSize(pHandle, -1, -1);
        }
    }
}
