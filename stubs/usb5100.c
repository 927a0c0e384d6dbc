/* Stand-in for the PC5180 meter and its USB driver usb5100.dll: the meter's flux readings
   come from the file named by USB5100_FLUX, one reading a line. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

static FILE *flux;

int openUSB5100(void)
{
    const char *path = getenv("USB5100_FLUX");
    if (path == NULL)
        return 0;
    flux = fopen(path, "r");
    return flux != NULL ? 1 : -1;
}

int closeUSB5100(int usb5100ID)
{
    if (flux != NULL)
        fclose(flux);
    flux = NULL;
    return 0;
}

int scpiCommand(int usb5100ID, const char *s, char *result, int len)
{
    char line[256];
    if (len < 1)
        return -1;
    if (strcmp(s, "*IDN?") == 0)
        snprintf(result, len, "PC5180 stand-in, stubs/usb5100.c");
    else if (strcmp(s, ":MEASURE:FLUX?") == 0 && flux != NULL && fgets(line, sizeof line, flux) != NULL)
        snprintf(result, len, "%.*s", (int)strcspn(line, "\r\n"), line);
    else
        return -1;
    return 0;
}
