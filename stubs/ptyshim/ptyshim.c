/* Stand-in for the modem lines of a real serial port, loaded with LD_PRELOAD into mono.
 * A pty has no modem lines: TIOCMGET, TIOCMSET, TIOCMBIS and TIOCMBIC fail there, and Mono's
 * SerialPort then refuses to open it. When the real call fails with ENOTTY or EINVAL, these four
 * are answered from a kept value; every other call passes through. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

static int kept_lines = TIOCM_DSR | TIOCM_CTS | TIOCM_CD;

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list ap;
    void *arg;
    int rc;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    rc = real_ioctl(fd, request, arg);
    if (rc != -1 || (errno != ENOTTY && errno != EINVAL))
        return rc;
    switch (request)
    {
    case TIOCMGET:
        *(int *)arg = kept_lines;
        return 0;
    case TIOCMSET:
        kept_lines = *(int *)arg;
        return 0;
    case TIOCMBIS:
        kept_lines |= *(int *)arg;
        return 0;
    case TIOCMBIC:
        kept_lines &= ~*(int *)arg;
        return 0;
    }
    return rc;
}
