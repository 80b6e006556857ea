/*
 * Stand-in for the maker's Windows unzip library ConversionLibs\CalneLia.Zip.dll, which can't be
 * had. Built by SettingsConverter.Common's project as ConversionLibs/libCalneLia.Zip.so; SettingsConverter.Common's assembly config maps the
 * import to it. C2UncompressDirectory unpacks an archive into a folder for real, through libzip.
 * Returns 0 on success, non-zero on failure.
 */
#include <errno.h>
#include <stdint.h>
#include <stdio.h>
#include <string.h>
#include <sys/stat.h>
#include <zip.h>

static void to_utf8(const uint16_t *in, char *out, size_t size)
{
    size_t o = 0;
    for (; in && *in && o + 4 < size; in++) {
        uint32_t c = *in;
        if (c >= 0xD800 && c < 0xDC00 && in[1] >= 0xDC00 && in[1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (*++in - 0xDC00);
        if (c == '\\') c = '/';
        if (c < 0x80) out[o++] = (char)c;
        else if (c < 0x800) { out[o++] = 0xC0 | (c >> 6); out[o++] = 0x80 | (c & 0x3F); }
        else if (c < 0x10000) { out[o++] = 0xE0 | (c >> 12); out[o++] = 0x80 | ((c >> 6) & 0x3F); out[o++] = 0x80 | (c & 0x3F); }
        else { out[o++] = 0xF0 | (c >> 18); out[o++] = 0x80 | ((c >> 12) & 0x3F); out[o++] = 0x80 | ((c >> 6) & 0x3F); out[o++] = 0x80 | (c & 0x3F); }
    }
    out[o] = 0;
}

/* Creates every folder on the path up to its last slash. */
static int make_parents(char *path)
{
    for (char *p = path + 1; *p; p++) {
        if (*p != '/') continue;
        *p = 0;
        int failed = mkdir(path, 0755) != 0 && errno != EEXIST;
        *p = '/';
        if (failed) return -1;
    }
    return 0;
}

uint32_t C2UncompressDirectory(const uint16_t *targetDirPath, const uint16_t *archiveFile)
{
    char target[4096], archivePath[4096], out[8192];
    to_utf8(targetDirPath, target, sizeof target);
    to_utf8(archiveFile, archivePath, sizeof archivePath);
    int zerr = 0;
    zip_t *archive = zip_open(archivePath, ZIP_RDONLY, &zerr);
    if (!archive) return 2;
    uint32_t result = 0;
    zip_int64_t count = zip_get_num_entries(archive, 0);
    for (zip_int64_t i = 0; i < count && !result; i++) {
        const char *name = zip_get_name(archive, i, 0);
        if (!name || strstr(name, "..")) { result = 3; break; }
        snprintf(out, sizeof out, "%s/%s", target, name);
        if (make_parents(out)) { result = 4; break; }
        if (name[strlen(name) - 1] == '/') continue;
        zip_file_t *entry = zip_fopen_index(archive, i, 0);
        FILE *file = entry ? fopen(out, "wb") : NULL;
        char buffer[65536];
        zip_int64_t n;
        while (file && (n = zip_fread(entry, buffer, sizeof buffer)) > 0)
            fwrite(buffer, 1, (size_t)n, file);
        if (!file) result = 5;
        if (file) fclose(file);
        if (entry) zip_fclose(entry);
    }
    zip_close(archive);
    return result;
}
