/* Stand-in for User32.dll's GetLastInputInfo, built to libUser32.so for AutoUTorrent under Mono on Linux:
   the time of the last input on the X display, from the X screen saver extension's idle time,
   in the milliseconds of CLOCK_MONOTONIC that Mono's Environment.TickCount counts. */
#include <time.h>
#include <X11/Xlib.h>
#include <X11/extensions/scrnsaver.h>

typedef struct
{
    unsigned int cbSize;
    unsigned int dwTime;
} LastInputInfo;

int GetLastInputInfo(LastInputInfo *plii)
{
    static Display *display;
    XScreenSaverInfo info;
    struct timespec now;

    if (!display)
    {
        display = XOpenDisplay(NULL);
    }
    if (!display || !XScreenSaverQueryInfo(display, DefaultRootWindow(display), &info))
    {
        return 0;
    }
    clock_gettime(CLOCK_MONOTONIC, &now);
    plii->dwTime = (unsigned int)(now.tv_sec * 1000 + now.tv_nsec / 1000000 - info.idle);
    return 1;
}
