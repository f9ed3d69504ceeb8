/* Stands in for the modem lines (RTS/DTR/CTS/DSR...) of a real serial port, on a socat pty that
 * has none. LD_PRELOAD library wrapping ioctl: the real ioctl runs first; only when it fails with
 * ENOTTY for TIOCMGET/TIOCMSET/TIOCMBIS/TIOCMBIC is the answer taken from a remembered line state
 * (one per process), so Mono's SerialPort can open and use the pty. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

static int lines = TIOCM_DSR | TIOCM_CTS | TIOCM_CD;

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real)(int, unsigned long, ...);
    va_list ap;
    va_start(ap, request);
    void *arg = va_arg(ap, void *);
    va_end(ap);
    if (!real) real = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    int rc = real(fd, request, arg);
    if (rc != -1 || errno != ENOTTY || !arg) return rc;
    int *v = (int *)arg;
    switch (request) {
    case TIOCMGET: *v = lines; break;
    case TIOCMSET: lines = *v; break;
    case TIOCMBIS: lines |= *v; break;
    case TIOCMBIC: lines &= ~*v; break;
    default: return rc;
    }
    return 0;
}
