/* Stand-in for KERNEL32.DLL (ProcessClear's GetCurrentProcess / SetProcessWorkingSetSize), mapped with Mono's dllmap. */
#include <malloc.h>
#include <stdint.h>

/* 当前进程的伪句柄, 与 Windows 相同为 -1. */
intptr_t GetCurrentProcess(void)
{
    return -1;
}

/* 最小/最大均为 -1 时把空闲堆内存还给系统; 总是返回 TRUE. */
int SetProcessWorkingSetSize(intptr_t process, intptr_t minimumSize, intptr_t maximumSize)
{
    if (minimumSize == -1 && maximumSize == -1)
    {
        malloc_trim(0);
    }
    return 1;
}
