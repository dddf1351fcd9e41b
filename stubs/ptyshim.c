/* Stand-in shim, not part of the program: Debian's Mono 6.8 SerialPort sets the modem lines with
 * an ioctl that a pseudo-terminal refuses, so Open() fails on the socat pair that stands in for
 * the device's serial line. Preloaded (LD_PRELOAD), this lets the modem-line ioctls succeed there,
 * reporting DTR and RTS set, and passes every other call through. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
	static int (*real)(int, unsigned long, ...);
	va_list ap;
	va_start(ap, request);
	void *arg = va_arg(ap, void *);
	va_end(ap);
	if (!real)
		real = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
	int r = real(fd, request, arg);
	if (r < 0 && (errno == ENOTTY || errno == EINVAL) &&
	    (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC)) {
		if (request == TIOCMGET)
			*(int *)arg = TIOCM_DTR | TIOCM_RTS;
		return 0;
	}
	return r;
}
