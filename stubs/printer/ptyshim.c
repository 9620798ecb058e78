/* Part of the stand-in for the serial Zebra printer (stubs/printer): Mono's SerialPort.Open sets DTR/RTS
   with the modem-control ioctls, which a pty refuses ("Inappropriate ioctl for device"). Loaded with
   LD_PRELOAD, this lets those four requests succeed on a pty; every other call is passed on unchanged. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long istek, ...)
{
    static int (*gercek)(int, unsigned long, ...);
    va_list ap;
    va_start(ap, istek);
    void *arg = va_arg(ap, void *);
    va_end(ap);
    if (!gercek)
        gercek = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    int sonuc = gercek(fd, istek, arg);
    if (sonuc < 0 && errno == ENOTTY && (istek == TIOCMGET || istek == TIOCMSET || istek == TIOCMBIS || istek == TIOCMBIC)) {
        if (istek == TIOCMGET)
            *(int *)arg = 0;
        return 0;
    }
    return sonuc;
}
