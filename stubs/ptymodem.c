/* Stand-in for the modem lines of a real serial port: an LD_PRELOAD library for Mono's SerialPort.
 *
 * Mono sets DTR and RTS with TIOCMGET/TIOCMSET when it opens a port, and a pseudo-terminal refuses
 * those with ENOTTY, so Open fails. Where the real ioctl fails so for one of the four modem-line
 * requests, this one reports success (no lines set for TIOCMGET). Everything else goes through. */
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
        errno = 0;
        return 0;
    }
    return result;
}
