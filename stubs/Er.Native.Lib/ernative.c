/*
 * Stand-in for the maker's native library Er.Native.Lib.x64/x86.dll (licensing, zip, logon),
 * which can't be had. Built by ER.Native.Lib.Interop's project as libEr.Native.Lib.x64.so for this machine.
 * Licensing: it stands in for the licence server and never grants a licence. Every activation is
 * refused; queries answer a demo licence with no key and no seats whose 30 days run from the
 * creation of the verification file, or from the earliest demo start seen before. Zip: real work
 * through libzip. Logon: always refused.
 */
#include <stdint.h>
#include <stdio.h>
#include <string.h>
#include <sys/stat.h>
#include <time.h>
#include <unistd.h>
#include <zip.h>

#define ERROR_INFO_MAX 1024
#define DEMO_PERIOD_DAYS 30
#define ERROR_LOGON_FAILURE 1326
/* Kept under the settings root (Mono's CommonApplicationData and the product's folder). */
#define DEMO_START_FILE "/usr/share/CalneLia Exchange Rules/DemoStart.txt"

typedef struct { uint32_t length; uint16_t message[ERROR_INFO_MAX]; } ErrorInfo;
typedef struct { char *key; int32_t keyLength; uint32_t type; uint32_t seats; int32_t demoRelativePeriod; } LicenseInfo;

static void set_error(ErrorInfo *err, const char *text)
{
    size_t n = 0;
    for (; text[n] && n < ERROR_INFO_MAX - 1; n++)
        err->message[n] = (uint16_t)(unsigned char)text[n];
    err->message[n] = 0;
    err->length = (uint32_t)n;
}

static void set_ok(ErrorInfo *err) { err->length = 0; err->message[0] = 0; }

/* UTF-16 to UTF-8 (paths from the managed side). */
static void to_utf8(const uint16_t *in, char *out, size_t size)
{
    size_t o = 0;
    for (; in && *in && o + 4 < size; in++) {
        uint32_t c = *in;
        if (c >= 0xD800 && c < 0xDC00 && in[1] >= 0xDC00 && in[1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (*++in - 0xDC00);
        if (c < 0x80) out[o++] = (char)c;
        else if (c < 0x800) { out[o++] = 0xC0 | (c >> 6); out[o++] = 0x80 | (c & 0x3F); }
        else if (c < 0x10000) { out[o++] = 0xE0 | (c >> 12); out[o++] = 0x80 | ((c >> 6) & 0x3F); out[o++] = 0x80 | (c & 0x3F); }
        else { out[o++] = 0xF0 | (c >> 18); out[o++] = 0x80 | ((c >> 12) & 0x3F); out[o++] = 0x80 | ((c >> 6) & 0x3F); out[o++] = 0x80 | (c & 0x3F); }
    }
    out[o] = 0;
}

/* Creation time as Mono's FileInfo.CreationTime reads it on Unix: the older of mtime and ctime. */
static time_t creation_time(const char *path)
{
    struct stat st;
    if (stat(path, &st) != 0)
        return (time_t)-1;
    return st.st_mtime < st.st_ctime ? st.st_mtime : st.st_ctime;
}

/* The demo's start only ever moves earlier: the earliest start seen (the verification file's,
 * else now) is remembered, since rewriting that file in place renews its times. */
static time_t demo_start(time_t seen)
{
    long long remembered;
    FILE *f = fopen(DEMO_START_FILE, "r");
    int known = f && fscanf(f, "%lld", &remembered) == 1;
    if (f)
        fclose(f);
    if (known && (seen == (time_t)-1 || (time_t)remembered <= seen))
        return (time_t)remembered;
    if (seen == (time_t)-1)
        seen = time(NULL);
    if ((f = fopen(DEMO_START_FILE, "w"))) {
        fprintf(f, "%lld\n", (long long)seen);
        fclose(f);
    }
    return seen;
}

static void demo_licence(const uint16_t *settingsFilePath, LicenseInfo *lic, ErrorInfo *err)
{
    char path[4096];
    to_utf8(settingsFilePath, path, sizeof path);
    if (lic->key && lic->keyLength > 0)
        memset(lic->key, 0, (size_t)lic->keyLength);
    lic->type = 0; /* LICENSE_TYPE_DEMO */
    lic->seats = 0;
    lic->demoRelativePeriod = -DEMO_PERIOD_DAYS;
    time_t created = (time_t)-1;
    if (path[0]) {
        created = creation_time(path);
        if (created == (time_t)-1) {
            set_error(err, "The licence verification file cannot be read.");
            return;
        }
    }
    lic->demoRelativePeriod = (int32_t)((time(NULL) - demo_start(created)) / 86400) - DEMO_PERIOD_DAYS;
    set_ok(err);
}

void QueryLicenseInfo(const uint16_t *settingsFilePath, LicenseInfo *lic, ErrorInfo *err)
{
    demo_licence(settingsFilePath, lic, err);
}

void ValidateLicenseInfo(const uint16_t *settingsFilePath, LicenseInfo *lic, ErrorInfo *err)
{
    demo_licence(settingsFilePath, lic, err);
}

void RegisterUsageInDemoMode(ErrorInfo *err)
{
    set_ok(err);
}

void ActivateLicenseOnline(const uint16_t *licenseKey, ErrorInfo *err)
{
    (void)licenseKey;
    set_error(err, "Activation refused: the licence server did not accept the licence key.");
}

void ActivateLicenseManually(const uint16_t *licenseKey, const uint16_t *activationCode, int32_t seats, ErrorInfo *err)
{
    (void)licenseKey; (void)activationCode; (void)seats;
    set_error(err, "Activation refused: the activation code is not valid for this licence key and registration code.");
}

/* The registration code identifies this machine: a hash of its machine id (or host name). */
void AcquireRegistrationKey(uint16_t *buffer, int32_t bufferSize, ErrorInfo *err)
{
    char id[256] = "";
    FILE *f = fopen("/etc/machine-id", "r");
    if (!f || !fgets(id, sizeof id, f))
        gethostname(id, sizeof id);
    if (f) fclose(f);
    uint64_t h = 1469598103934665603ULL;
    for (const char *p = id; *p && *p != '\n'; p++)
        h = (h ^ (unsigned char)*p) * 1099511628211ULL;
    static const char alphabet[] = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";
    char code[32];
    int n = 0;
    for (int i = 0; i < 12; i++) {
        if (i && i % 4 == 0) code[n++] = '-';
        code[n++] = alphabet[h & 31];
        h >>= 5;
    }
    code[n] = 0;
    if (bufferSize <= n) {
        set_error(err, "The registration code buffer is too small.");
        return;
    }
    for (int i = 0; i <= n; i++)
        buffer[i] = (uint16_t)code[i];
    set_ok(err);
}

int CompressFile(const uint16_t *sourceFilePath, const uint16_t *targetFilePath, ErrorInfo *err)
{
    char source[4096], target[4096];
    to_utf8(sourceFilePath, source, sizeof source);
    to_utf8(targetFilePath, target, sizeof target);
    int zerr = 0;
    zip_t *archive = zip_open(target, ZIP_CREATE | ZIP_TRUNCATE, &zerr);
    if (!archive) {
        set_error(err, "Cannot create the archive.");
        return 1;
    }
    const char *name = strrchr(source, '/');
    zip_source_t *src = zip_source_file(archive, source, 0, -1);
    if (!src || zip_file_add(archive, name ? name + 1 : source, src, ZIP_FL_ENC_UTF_8) < 0) {
        if (src) zip_source_free(src);
        set_error(err, zip_strerror(archive));
        zip_discard(archive);
        return 1;
    }
    if (zip_close(archive) != 0) {
        set_error(err, zip_strerror(archive));
        zip_discard(archive);
        return 1;
    }
    set_ok(err);
    return 0;
}

int32_t ExchangeRulesLogonUser(const uint16_t *user, const uint16_t *password, const uint16_t *domain, uint16_t *result, int64_t resultSize)
{
    (void)user; (void)password; (void)domain; (void)resultSize;
    if (result) result[0] = 0;
    return ERROR_LOGON_FAILURE;
}
