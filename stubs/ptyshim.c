/*
 * Stand-in for a UART's modem-control lines, preloaded (LD_PRELOAD) into the programs that open
 * a pseudo-terminal as a serial port. Mono's SerialPort.Open sets RTS through TIOCMGET/TIOCMSET,
 * which a pseudo-terminal refuses with ENOTTY. When one of the four modem-line requests fails that
 * way, this answers success instead, and TIOCMGET reports no lines set.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, void *);
    va_list args;
    void *arg;
    int result;

    va_start(args, request);
    arg = va_arg(args, void *);
    va_end(args);

    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");

    result = real_ioctl(fd, request, arg);
    if (result == -1 && errno == ENOTTY &&
        (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC)) {
        if (request == TIOCMGET)
            *(int *)arg = 0;
        return 0;
    }
    return result;
}
