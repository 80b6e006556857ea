/*
 * Stand-in for Windows Installer's msi.dll (MsiLocateComponent), which this machine lacks. Built by
 * MigrationTool's project as libmsi.so; the migration tool's config maps msi.dll to it. An installed component
 * is a file named by its component code (e.g. "{D6998E6E-94C1-267F-EA4F-523533C44EF7}") in
 * $MSI_COMPONENTS_DIR (default /var/lib/msi-components) whose first line is the component's key path.
 * Without that file the component is not installed: the answer is an empty path and
 * INSTALLSTATE_UNKNOWN. Strings are UTF-16, as the W entry points take them.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define INSTALLSTATE_MOREDATA (-3)
#define INSTALLSTATE_INVALIDARG (-2)
#define INSTALLSTATE_UNKNOWN (-1)
#define INSTALLSTATE_LOCAL 3
#define MAX_LINE 4096

/* The UTF-8 line as UTF-16; returns the number of code units, or -1 when out is too small. */
static int utf8_to_utf16(const unsigned char *in, uint16_t *out, size_t size)
{
    size_t n = 0;
    while (*in)
    {
        uint32_t c = *in++;
        int more = c >= 0xF0 ? 3 : c >= 0xE0 ? 2 : c >= 0xC0 ? 1 : 0;
        if (more)
            c &= 0x3F >> more;
        for (; more > 0 && (*in & 0xC0) == 0x80; more--)
            c = (c << 6) | (*in++ & 0x3F);
        if (c >= 0x10000)
        {
            if (n + 2 >= size)
                return -1;
            c -= 0x10000;
            out[n++] = (uint16_t)(0xD800 + (c >> 10));
            out[n++] = (uint16_t)(0xDC00 + (c & 0x3FF));
        }
        else
        {
            if (n + 1 >= size)
                return -1;
            out[n++] = (uint16_t)c;
        }
    }
    out[n] = 0;
    return (int)n;
}

int32_t MsiLocateComponent(const uint16_t *component, uint16_t *path, uint32_t *cch)
{
    char code[64];
    size_t n = 0;
    if (path != NULL && cch != NULL && *cch > 0)
        path[0] = 0;
    if (component == NULL)
        return INSTALLSTATE_INVALIDARG;
    for (; component[n]; n++)
    {
        uint16_t c = component[n];
        int hex = (c >= '0' && c <= '9') || (c >= 'a' && c <= 'f') || (c >= 'A' && c <= 'F');
        if (n >= sizeof(code) - 1 || !(hex || c == '{' || c == '}' || c == '-'))
            return INSTALLSTATE_INVALIDARG;
        code[n] = (char)(c >= 'a' && c <= 'f' ? c - 32 : c);
    }
    code[n] = 0;

    const char *dir = getenv("MSI_COMPONENTS_DIR");
    char file[MAX_LINE];
    snprintf(file, sizeof(file), "%s/%s", dir && *dir ? dir : "/var/lib/msi-components", code);
    FILE *f = fopen(file, "r");
    if (f == NULL)
        return INSTALLSTATE_UNKNOWN;
    char line[MAX_LINE];
    if (fgets(line, sizeof(line), f) == NULL)
        line[0] = 0;
    fclose(f);
    line[strcspn(line, "\r\n")] = 0;
    if (line[0] == 0)
        return INSTALLSTATE_UNKNOWN;

    uint16_t wide[MAX_LINE];
    int length = utf8_to_utf16((const unsigned char *)line, wide, MAX_LINE);
    if (length < 0)
        return INSTALLSTATE_UNKNOWN;
    if (path == NULL || cch == NULL || (uint32_t)length + 1 > *cch)
    {
        if (cch != NULL)
            *cch = (uint32_t)length;
        return INSTALLSTATE_MOREDATA;
    }
    memcpy(path, wide, ((size_t)length + 1) * sizeof(uint16_t));
    *cch = (uint32_t)length;
    return INSTALLSTATE_LOCAL;
}
