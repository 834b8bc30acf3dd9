/* Stand-in helper shared by the Windows DLL stand-ins (kernel32, user32, hid, setupapi,
 * cfgmgr32, visa32, CommonFlow): UTF-16 (Windows WCHAR, what Mono passes for
 * CharSet.Unicode) <-> UTF-8 (what Mono passes for CharSet.Ansi/Auto on Linux). */
#ifndef STUB_WSTR_H
#define STUB_WSTR_H
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

typedef uint16_t WCHAR16;

static inline size_t w16len(const WCHAR16 *s)
{
    size_t n = 0;
    if (!s) return 0;
    while (s[n]) n++;
    return n;
}

/* UTF-16 (n units, or NUL-terminated when n == (size_t)-1) to a malloc'ed UTF-8 string. */
static inline char *w16_to_utf8n(const WCHAR16 *s, size_t n)
{
    if (!s) return NULL;
    if (n == (size_t)-1) n = w16len(s);
    char *out = malloc(n * 3 + 1), *p = out;
    for (size_t i = 0; i < n; i++) {
        uint32_t c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n && s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000) {
            c = 0x10000 + ((c - 0xD800) << 10) + (s[i + 1] - 0xDC00);
            i++;
        }
        if (c < 0x80) *p++ = (char)c;
        else if (c < 0x800) { *p++ = 0xC0 | (c >> 6); *p++ = 0x80 | (c & 0x3F); }
        else if (c < 0x10000) { *p++ = 0xE0 | (c >> 12); *p++ = 0x80 | ((c >> 6) & 0x3F); *p++ = 0x80 | (c & 0x3F); }
        else { *p++ = 0xF0 | (c >> 18); *p++ = 0x80 | ((c >> 12) & 0x3F); *p++ = 0x80 | ((c >> 6) & 0x3F); *p++ = 0x80 | (c & 0x3F); }
    }
    *p = 0;
    return out;
}

static inline char *w16_to_utf8(const WCHAR16 *s) { return w16_to_utf8n(s, (size_t)-1); }

/* UTF-8 (n bytes) to UTF-16 units written into out (room for n units is always enough);
 * returns the unit count. Bytes that are not valid UTF-8 are taken as Latin-1. */
static inline size_t utf8n_to_w16(const char *src, size_t n, WCHAR16 *out)
{
    const unsigned char *s = (const unsigned char *)src;
    size_t i = 0, o = 0;
    while (i < n) {
        uint32_t c = s[i];
        int extra = 0;
        if (c >= 0xF0 && c < 0xF8) { extra = 3; c &= 0x07; }
        else if (c >= 0xE0) { extra = 2; c &= 0x0F; }
        else if (c >= 0xC0) { extra = 1; c &= 0x1F; }
        if (c >= 0x80 && extra == 0) extra = -1;
        if (extra > 0 && i + extra < n) {
            int ok = 1;
            for (int k = 1; k <= extra; k++) if ((s[i + k] & 0xC0) != 0x80) ok = 0;
            if (ok) {
                for (int k = 1; k <= extra; k++) c = (c << 6) | (s[i + k] & 0x3F);
                i += extra + 1;
                if (c >= 0x10000) {
                    c -= 0x10000;
                    out[o++] = 0xD800 + (c >> 10);
                    out[o++] = 0xDC00 + (c & 0x3FF);
                } else out[o++] = (WCHAR16)c;
                continue;
            }
        }
        out[o++] = s[i++];
    }
    return o;
}

/* malloc'ed NUL-terminated UTF-16 copy of a NUL-terminated UTF-8 string. */
static inline WCHAR16 *utf8_to_w16(const char *s)
{
    if (!s) return NULL;
    size_t n = strlen(s);
    WCHAR16 *w = malloc((n + 1) * sizeof(WCHAR16));
    size_t k = utf8n_to_w16(s, n, w);
    w[k] = 0;
    return w;
}
#endif
