/* Stands in for kernel32.dll's LoadLibrary / FreeLibrary on Linux (Mono), reached from
 * ComUtil.FindComsAsync's [DllImport("kernel32.dll")] through the dllmap in SelleLin.exe.config.
 * LoadLibrary("FTD2XX.DLL") finds no such library here and returns NULL, as on a PC without
 * the FTDI driver. */
#include <dlfcn.h>
#include <stddef.h>

void *LoadLibrary(const char *name)
{
    return name ? dlopen(name, RTLD_LAZY) : NULL;
}

int FreeLibrary(void *handle)
{
    if (!handle) return 0;
    return dlclose(handle) == 0;
}
