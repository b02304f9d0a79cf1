/*
 * Stand-in for the modem-control lines (DTR, RTS) of the RFID reader's serial port, loaded into
 * the program with LD_PRELOAD. Mono's SerialPort sets DTR and RTS when it opens a port; a Linux
 * pseudo-terminal (the RFID reader stand-in's port) has no such lines and answers ENOTTY, which
 * makes the open fail. Here the line requests on a pseudo-terminal succeed and the lines are
 * kept per descriptor; every other ioctl goes to the C library unchanged.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <sys/stat.h>
#include <sys/sysmacros.h>

static int lines[1024];

static int is_pseudo_terminal(int fd)
{
    struct stat st;
    /* Unix98 pseudo-terminal slaves have majors 136 to 143. */
    return fstat(fd, &st) == 0 && S_ISCHR(st.st_mode) && major(st.st_rdev) >= 136 && major(st.st_rdev) <= 143;
}

int ioctl(int fd, unsigned long request, ...)
{
    static int (*next)(int, unsigned long, void *);
    va_list ap;
    va_start(ap, request);
    void *arg = va_arg(ap, void *);
    va_end(ap);
    if (next == 0)
        next = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");

    int result = next(fd, request, arg);
    if (result == -1 && errno == ENOTTY && fd >= 0 && fd < 1024 && is_pseudo_terminal(fd))
    {
        int *bits = (int *)arg;
        switch (request)
        {
        case TIOCMGET:
            *bits = lines[fd];
            return 0;
        case TIOCMSET:
            lines[fd] = *bits;
            return 0;
        case TIOCMBIS:
            lines[fd] |= *bits;
            return 0;
        case TIOCMBIC:
            lines[fd] &= ~*bits;
            return 0;
        }
    }
    return result;
}
