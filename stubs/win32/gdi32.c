/* Stand-in for gdi32.dll under Mono on Linux: the display device context that PcClass.GetSystemDPI asks for its
 * pixels per inch. It answers 96, the default scale, which is also what Mono's own Graphics reports. */
#include <strings.h>

static char display;

void *CreateDC(const char *driver, const char *device, const char *output, const void *initData)
{
    return driver && strcasecmp(driver, "DISPLAY") == 0 ? &display : 0;
}

int GetDeviceCaps(void *dc, int index)
{
    return dc == &display && (index == 88 || index == 90) ? 96 : 0; /* LOGPIXELSX, LOGPIXELSY */
}
