/* Part of the stand-in for the portable barcode terminal (a device this machine lacks): an LD_PRELOAD shim
   that lets Mono's SerialPort open the pseudo-terminal the stand-in sits behind. Mono 6.8 sets DTR/RTS on
   Open, and a pty answers the modem-line ioctls TIOCMGET, TIOCMSET, TIOCMBIS and TIOCMBIC with ENOTTY or
   EINVAL; here those four succeed instead (TIOCMGET reports DTR, RTS, CTS, DSR and CD up). Every other
   call goes to the real ioctl unchanged. Built by ./build into bin/libptyshim.so. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real)(int, unsigned long, ...);
    va_list ap;
    void *arg;
    int rc;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);
    if (!real)
        real = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    rc = real(fd, request, arg);
    if (rc == -1 && (errno == ENOTTY || errno == EINVAL)
        && (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC))
    {
        if (request == TIOCMGET && arg)
            *(int *)arg = TIOCM_DTR | TIOCM_RTS | TIOCM_CTS | TIOCM_DSR | TIOCM_CD;
        errno = 0;
        return 0;
    }
    return rc;
}
