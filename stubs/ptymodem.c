/* Stand-in for the modem lines and the open of a real serial port: an LD_PRELOAD library for
 * Mono's SerialPort on the device stand-in's pseudo-terminal.
 *
 * Mono sets DTR and RTS with TIOCMGET/TIOCMSET when it opens a port, and a pseudo-terminal refuses
 * those with ENOTTY, so Open fails. Where the real ioctl fails so for one of the four modem-line
 * requests, this one reports success (no lines set for TIOCMGET). Everything else goes through.
 * A real port opens with nothing waiting; the stand-in keeps the pseudo-terminal open between the
 * program's sessions, so a terminal opened here drops what an earlier session left unread. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <fcntl.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <termios.h>
#include <unistd.h>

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

static int opened(int fd)
{
    if (fd >= 0 && isatty(fd))
        tcflush(fd, TCIFLUSH);
    return fd;
}

int open(const char *path, int flags, ...)
{
    static int (*real_open)(const char *, int, ...);
    va_list args;
    mode_t mode;

    va_start(args, flags);
    mode = (flags & (O_CREAT | O_TMPFILE)) ? va_arg(args, mode_t) : 0;
    va_end(args);
    if (!real_open)
        real_open = (int (*)(const char *, int, ...))dlsym(RTLD_NEXT, "open");
    return opened(real_open(path, flags, mode));
}

int __open_2(const char *path, int flags)
{
    static int (*real_open_2)(const char *, int);

    if (!real_open_2)
        real_open_2 = (int (*)(const char *, int))dlsym(RTLD_NEXT, "__open_2");
    return opened(real_open_2(path, flags));
}
