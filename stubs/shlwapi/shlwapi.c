/*
 * Stand-in for the shell's shlwapi.dll (PathCreateFromUrl), which this machine lacks. Built by MigrationTool's
 * project as libshlwapi.so; the migration tool's config maps shlwapi.dll to it. A file: URL becomes
 * this machine's path: "file:///a/b%20c.png" and "file://localhost/a/b c.png" give "/a/b c.png",
 * "file://host/share/x" gives "//host/share/x". Anything else is not a file URL: E_INVALIDARG. The
 * strings are the 8-bit (UTF-8) ones of the A entry point.
 */
#include <ctype.h>
#include <stdint.h>
#include <string.h>
#include <strings.h>

#define S_OK 0
#define E_POINTER ((int32_t)0x80004003)
#define E_INVALIDARG ((int32_t)0x80070057)

static int hex(char c)
{
    return isdigit((unsigned char)c) ? c - '0' : tolower((unsigned char)c) - 'a' + 10;
}

int32_t PathCreateFromUrl(const char *url, char *path, uint32_t *cch, uint32_t reserved)
{
    (void)reserved;
    if (url == NULL || cch == NULL || strncasecmp(url, "file:", 5) != 0)
        return E_INVALIDARG;
    const char *p = url + 5;
    if (strncmp(p, "///", 3) == 0)
        p += 2;
    else if (strncasecmp(p, "//localhost/", 12) == 0)
        p += 11;
    else if (p[0] != '/')
        return E_INVALIDARG;

    char result[4096];
    size_t n = 0;
    for (; *p && n < sizeof(result) - 1; p++)
    {
        if (p[0] == '%' && isxdigit((unsigned char)p[1]) && isxdigit((unsigned char)p[2]))
        {
            result[n++] = (char)(hex(p[1]) * 16 + hex(p[2]));
            p += 2;
        }
        else
            result[n++] = *p;
    }
    result[n] = 0;
    if (path == NULL || n + 1 > *cch)
    {
        *cch = (uint32_t)n + 1;
        return E_POINTER;
    }
    memcpy(path, result, n + 1);
    *cch = (uint32_t)n;
    return S_OK;
}
