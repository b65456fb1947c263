/*
 * Serial-line stand-in: an LD_PRELOAD library for running GPRSSetupV2 on the
 * device stand-in's pseudo-terminal (stubs/bars-device.py) instead of a COM port.
 * Mono's SerialPort.Open sets the RTS/DTR lines with the modem-control ioctls,
 * which a pseudo-terminal refuses. Where the real call fails, TIOCMGET, TIOCMSET,
 * TIOCMBIS and TIOCMBIC succeed here (TIOCMGET reports no lines); every other
 * call goes to the real ioctl unchanged.
 * Build: gcc -shared -fPIC -o stubs/serial-lines.so stubs/serial-lines.c -ldl
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list ap;
    void *arg;
    int ret;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    ret = real_ioctl(fd, request, arg);
    if (ret == -1 && (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC)) {
        if (request == TIOCMGET)
            *(int *)arg = 0;
        ret = 0;
    }
    return ret;
}
