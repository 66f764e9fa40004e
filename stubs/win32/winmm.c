/* Stand-in for winmm.dll's MCI string interface (mciSendStringW, mciGetErrorStringW), called by Obvario's
   AudioClassOld through Obvario.dll.config. No sound device is reached: each alias keeps what a device reports
   (mode, position, length, volume). The length comes from the file's header (WAV, MP3); the position runs on
   the clock while the alias plays and stops at the length, as a device's does at the end of the file. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <time.h>

#define MCIERR_UNRECOGNIZED_KEYWORD 259
#define MCIERR_UNRECOGNIZED_COMMAND 261
#define MCIERR_INVALID_DEVICE_NAME 263
#define MCIERR_MISSING_PARAMETER 273
#define MCIERR_FILE_NOT_FOUND 275
#define MCIERR_DUPLICATE_ALIAS 289
#define MCIERR_INVALID_FILE 296

enum { STOPPED, PLAYING, PAUSED };

typedef struct Device {
    char alias[256];
    int mode;
    long length, pos, volume; /* milliseconds; volume 0-1000 */
    long since;               /* clock when play or resume started */
    struct Device *next;
} Device;
static Device *devices;

static long now_ms(void)
{
    struct timespec t;
    clock_gettime(CLOCK_MONOTONIC, &t);
    return t.tv_sec * 1000L + t.tv_nsec / 1000000L;
}

static uint32_t le32(const unsigned char *p) { return p[0] | p[1] << 8 | p[2] << 16 | (uint32_t)p[3] << 24; }

/* Milliseconds of sound in a WAV (data size / byte rate) or an MP3 (bytes after the tag / first frame's
   bit rate); -1 when the file is neither. */
static long file_length_ms(FILE *f)
{
    static const int v1[] = { 0, 32, 40, 48, 56, 64, 80, 96, 112, 128, 160, 192, 224, 256, 320 };
    static const int v2[] = { 0, 8, 16, 24, 32, 40, 48, 56, 64, 80, 96, 112, 128, 144, 160 };
    unsigned char h[4096], c[8];
    size_t n = fread(h, 1, sizeof h, f), i = 0;
    fseek(f, 0, SEEK_END);
    long size = ftell(f);
    if (n >= 12 && !memcmp(h, "RIFF", 4) && !memcmp(h + 8, "WAVE", 4)) {
        long rate = 0;
        fseek(f, 12, SEEK_SET);
        while (fread(c, 1, 8, f) == 8) {
            long sz = le32(c + 4);
            if (!memcmp(c, "fmt ", 4) && sz >= 16) {
                unsigned char fm[16];
                if (fread(fm, 1, 16, f) != 16) break;
                rate = le32(fm + 8);
                sz -= 16;
            } else if (!memcmp(c, "data", 4) && rate > 0)
                return (long)((double)sz * 1000 / rate);
            fseek(f, sz + (sz & 1), SEEK_CUR);
        }
        return -1;
    }
    if (n >= 10 && !memcmp(h, "ID3", 3))
        i = 10 + ((h[6] & 127) << 21 | (h[7] & 127) << 14 | (h[8] & 127) << 7 | (h[9] & 127));
    if (i >= n) {
        fseek(f, i, SEEK_SET);
        n = fread(h, 1, sizeof h, f);
        size -= i;
        i = 0;
    }
    for (; i + 4 <= n; i++) {
        int version = h[i + 1] >> 3 & 3, index = h[i + 2] >> 4;
        if (h[i] != 0xFF || (h[i + 1] & 0xE6) != 0xE2 || version == 1 || index == 0 || index == 15) continue;
        return (long)((double)(size - (long)i) * 8 / (version == 3 ? v1 : v2)[index]);
    }
    return -1;
}

/* Next word of the command, or a "quoted" one; NULL at the end. */
static char *next_word(char **s)
{
    char *p = *s, *w;
    while (*p == ' ' || *p == '\t') p++;
    if (!*p) return NULL;
    if (*p == '"') {
        w = ++p;
        while (*p && *p != '"') p++;
    } else {
        w = p;
        while (*p && *p != ' ' && *p != '\t') p++;
    }
    if (*p) *p++ = 0;
    *s = p;
    return w;
}

static Device *find(const char *alias)
{
    for (Device *d = devices; d; d = d->next)
        if (!strcasecmp(d->alias, alias)) return d;
    return NULL;
}

/* Where the device is now; a playing device that has reached its length stops there. */
static long position(Device *d)
{
    if (d->mode != PLAYING) return d->pos;
    long p = d->pos + (now_ms() - d->since);
    if (p < d->length) return p;
    d->mode = STOPPED;
    return d->pos = d->length;
}

static int mci_open(char *rest)
{
    char *file = next_word(&rest), *alias = file, *w;
    if (!file) return MCIERR_MISSING_PARAMETER;
    while ((w = next_word(&rest)))
        if (!strcasecmp(w, "alias") && !(alias = next_word(&rest))) return MCIERR_MISSING_PARAMETER;
    if (find(alias)) return MCIERR_DUPLICATE_ALIAS;
    for (char *p = file; *p; p++)
        if (*p == '\\') *p = '/';
    FILE *f = fopen(file, "rb");
    if (!f) return MCIERR_FILE_NOT_FOUND;
    long length = file_length_ms(f);
    fclose(f);
    if (length < 0) return MCIERR_INVALID_FILE;
    Device *d = calloc(1, sizeof *d);
    snprintf(d->alias, sizeof d->alias, "%s", alias);
    d->length = length;
    d->volume = 1000;
    d->next = devices;
    devices = d;
    return 0;
}

static void close_device(Device *d)
{
    Device **p = &devices;
    while (*p != d) p = &(*p)->next;
    *p = d->next;
    free(d);
}

static int command(char *cmd, char *reply, size_t size)
{
    char *verb = next_word(&cmd), *alias, *w;
    if (!verb) return MCIERR_UNRECOGNIZED_COMMAND;
    if (!strcasecmp(verb, "open")) return mci_open(cmd);
    if (!(alias = next_word(&cmd))) return MCIERR_MISSING_PARAMETER;
    if (!strcasecmp(verb, "close") && !strcasecmp(alias, "all")) {
        while (devices) close_device(devices);
        return 0;
    }
    Device *d = find(alias);
    if (!d) return MCIERR_INVALID_DEVICE_NAME;
    w = next_word(&cmd);
    if (!strcasecmp(verb, "close")) close_device(d);
    else if (!strcasecmp(verb, "play")) {
        d->pos = position(d);
        d->mode = PLAYING;
        d->since = now_ms();
    } else if (!strcasecmp(verb, "pause")) {
        d->pos = position(d);
        if (d->mode == PLAYING) d->mode = PAUSED;
    } else if (!strcasecmp(verb, "stop")) {
        d->pos = position(d);
        d->mode = STOPPED;
    } else if (!strcasecmp(verb, "seek")) {
        if (!w || !(w = next_word(&cmd))) return MCIERR_MISSING_PARAMETER;
        d->pos = atol(w) < d->length ? atol(w) : d->length;
        d->mode = STOPPED;
    } else if (!strcasecmp(verb, "setaudio")) {
        while (w && strcasecmp(w, "to")) w = next_word(&cmd);
        if (!w || !(w = next_word(&cmd))) return MCIERR_MISSING_PARAMETER;
        d->volume = atol(w);
    } else if (!strcasecmp(verb, "status")) {
        if (!w) return MCIERR_MISSING_PARAMETER;
        long p = position(d);
        if (!strcasecmp(w, "length")) snprintf(reply, size, "%ld", d->length);
        else if (!strcasecmp(w, "position")) snprintf(reply, size, "%ld", p);
        else return MCIERR_UNRECOGNIZED_KEYWORD;
    } else return MCIERR_UNRECOGNIZED_COMMAND;
    return 0;
}

/* The managed strings are UTF-16; paths are opened as UTF-8. */
static void to_utf8(const uint16_t *s, char *out, size_t size)
{
    size_t n = 0;
    for (; s && *s && n + 5 < size; s++) {
        uint32_t c = *s;
        if (c >= 0xD800 && c < 0xDC00 && s[1] >= 0xDC00 && s[1] < 0xE000) c = 0x10000 + ((c - 0xD800) << 10) + (*++s - 0xDC00);
        if (c < 0x80) out[n++] = c;
        else if (c < 0x800) { out[n++] = 0xC0 | c >> 6; out[n++] = 0x80 | (c & 63); }
        else if (c < 0x10000) { out[n++] = 0xE0 | c >> 12; out[n++] = 0x80 | (c >> 6 & 63); out[n++] = 0x80 | (c & 63); }
        else { out[n++] = 0xF0 | c >> 18; out[n++] = 0x80 | (c >> 12 & 63); out[n++] = 0x80 | (c >> 6 & 63); out[n++] = 0x80 | (c & 63); }
    }
    out[n] = 0;
}

/* ASCII reply into the caller's buffer of len UTF-16 units, ended by a zero as MCI does. */
static void reply_to(const char *reply, uint16_t *ret, unsigned len)
{
    unsigned i = 0;
    if (!ret || !len) return;
    for (; reply[i] && i + 1 < len; i++) ret[i] = (unsigned char)reply[i];
    ret[i] = 0;
}

int mciSendStringW(const uint16_t *command_text, uint16_t *ret, unsigned len, void *hwnd_callback)
{
    char cmd[4096], reply[64] = "";
    to_utf8(command_text, cmd, sizeof cmd);
    int err = command(cmd, reply, sizeof reply);
    if (!err) reply_to(reply, ret, len);
    return err;
}

int mciGetErrorStringW(int error, uint16_t *buffer, unsigned len)
{
    const char *text;
    switch (error) {
    case 0: text = "The specified command was carried out."; break;
    case MCIERR_UNRECOGNIZED_KEYWORD: text = "The driver cannot recognize the specified command parameter."; break;
    case MCIERR_UNRECOGNIZED_COMMAND: text = "The driver cannot recognize the specified command."; break;
    case MCIERR_INVALID_DEVICE_NAME: text = "The specified device is not open or is not recognized by MCI."; break;
    case MCIERR_MISSING_PARAMETER: text = "The specified command requires a parameter."; break;
    case MCIERR_FILE_NOT_FOUND: text = "The specified file cannot be found."; break;
    case MCIERR_DUPLICATE_ALIAS: text = "The specified alias is already being used in this application."; break;
    case MCIERR_INVALID_FILE: text = "The specified file cannot be played on the specified MCI device."; break;
    default: reply_to("Unknown MCI error.", buffer, len); return 0;
    }
    reply_to(text, buffer, len);
    return 1;
}
