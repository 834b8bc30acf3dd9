/* Stand-in for the profile (INI) calls of Windows kernel32.dll: GetPrivateProfileString,
 * WritePrivateProfileString, GetPrivateProfileSection, WritePrivateProfileSection, in their A
 * (UTF-8, Mono's CharSet.Ansi/Auto) and W (UTF-16, CharSet.Unicode) forms. They read and write
 * the real file on every call, as Windows does: sections and keys match without regard to
 * case, values are trimmed and lose one pair of enclosing quotes, a missing key gives the
 * default, a null section or key gives the double-NUL list of names, a too small buffer is
 * truncated with the Windows return values (size-1, or size-2 for lists). A file that starts
 * with a UTF-16LE byte-order mark is read and written as UTF-16LE, otherwise as UTF-8. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>
#include <stdint.h>
#include "wstr.h"

#define EXPORT __attribute__((visibility("default")))

enum { ENC_PLAIN, ENC_UTF8BOM, ENC_UTF16 };

typedef struct {
    char **lines;
    size_t n, cap;
    int enc;
} IniFile;

static void ini_add(IniFile *f, size_t at, const char *s, size_t len)
{
    if (f->n == f->cap) {
        f->cap = f->cap ? f->cap * 2 : 32;
        f->lines = realloc(f->lines, f->cap * sizeof(char *));
    }
    memmove(f->lines + at + 1, f->lines + at, (f->n - at) * sizeof(char *));
    char *l = malloc(len + 1);
    memcpy(l, s, len);
    l[len] = 0;
    f->lines[at] = l;
    f->n++;
}

static void ini_del(IniFile *f, size_t at)
{
    free(f->lines[at]);
    memmove(f->lines + at, f->lines + at + 1, (f->n - at - 1) * sizeof(char *));
    f->n--;
}

static void ini_free(IniFile *f)
{
    for (size_t i = 0; i < f->n; i++) free(f->lines[i]);
    free(f->lines);
    memset(f, 0, sizeof(*f));
}

/* Returns 0 when the file can't be read (then f is empty). */
static int ini_load(const char *path, IniFile *f)
{
    memset(f, 0, sizeof(*f));
    FILE *fp = fopen(path, "rb");
    if (!fp) return 0;
    size_t cap = 4096, len = 0, r;
    char *buf = malloc(cap);
    while ((r = fread(buf + len, 1, cap - len, fp)) > 0) {
        len += r;
        if (len == cap) buf = realloc(buf, cap *= 2);
    }
    fclose(fp);
    char *text = buf;
    size_t tlen = len;
    if (len >= 2 && (unsigned char)buf[0] == 0xFF && (unsigned char)buf[1] == 0xFE) {
        f->enc = ENC_UTF16;
        text = w16_to_utf8n((const WCHAR16 *)(buf + 2), (len - 2) / 2);
        tlen = strlen(text);
    } else if (len >= 3 && memcmp(buf, "\xEF\xBB\xBF", 3) == 0) {
        f->enc = ENC_UTF8BOM;
        text = buf + 3;
        tlen = len - 3;
    }
    size_t start = 0;
    for (size_t i = 0; i <= tlen; i++) {
        if (i == tlen || text[i] == '\n') {
            size_t e = i;
            if (e > start && text[e - 1] == '\r') e--;
            if (i < tlen || e > start) ini_add(f, f->n, text + start, e - start);
            start = i + 1;
        }
    }
    if (text != buf && f->enc == ENC_UTF16) free(text);
    free(buf);
    return 1;
}

static int ini_save(const char *path, const IniFile *f)
{
    FILE *fp = fopen(path, "wb");
    if (!fp) return 0;
    if (f->enc == ENC_UTF16) {
        fwrite("\xFF\xFE", 1, 2, fp);
        for (size_t i = 0; i < f->n; i++) {
            WCHAR16 *w = utf8_to_w16(f->lines[i]);
            fwrite(w, 2, w16len(w), fp);
            fwrite("\r\0\n\0", 1, 4, fp);
            free(w);
        }
    } else {
        if (f->enc == ENC_UTF8BOM) fwrite("\xEF\xBB\xBF", 1, 3, fp);
        for (size_t i = 0; i < f->n; i++) {
            fputs(f->lines[i], fp);
            fputs("\r\n", fp);
        }
    }
    return fclose(fp) == 0;
}

/* Trimmed [b, e) span of s. */
static void span_trim(const char *s, const char **b, const char **e)
{
    const char *p = s, *q = s + strlen(s);
    while (p < q && isspace((unsigned char)*p)) p++;
    while (q > p && isspace((unsigned char)q[-1])) q--;
    *b = p;
    *e = q;
}

static int span_eq(const char *b, const char *e, const char *name)
{
    size_t n = strlen(name);
    const char *nb, *ne;
    char *tmp = strdup(name);
    span_trim(tmp, &nb, &ne);
    n = ne - nb;
    int eq = (size_t)(e - b) == n && strncasecmp(b, nb, n) == 0;
    free(tmp);
    return eq;
}

/* Section header name span; 0 if the line is no header. */
static int line_section(const char *l, const char **b, const char **e)
{
    const char *p = l;
    while (isspace((unsigned char)*p)) p++;
    if (*p != '[') return 0;
    p++;
    const char *q = strchr(p, ']');
    if (!q) q = p + strlen(p);
    while (p < q && isspace((unsigned char)*p)) p++;
    while (q > p && isspace((unsigned char)q[-1])) q--;
    *b = p;
    *e = q;
    return 1;
}

/* Key span and value (after '=', or NULL); 0 for blank and comment lines. */
static int line_key(const char *l, const char **kb, const char **ke, const char **val)
{
    const char *p = l;
    while (isspace((unsigned char)*p)) p++;
    if (*p == 0 || *p == ';') return 0;
    const char *eq = strchr(p, '=');
    const char *q = eq ? eq : p + strlen(p);
    while (q > p && isspace((unsigned char)q[-1])) q--;
    *kb = p;
    *ke = q;
    *val = eq ? eq + 1 : NULL;
    return 1;
}

/* Header line index of the first section named sec, or -1. Body runs to *end. */
static long find_section(const IniFile *f, const char *sec, size_t *end)
{
    const char *b, *e;
    for (size_t i = 0; i < f->n; i++) {
        if (line_section(f->lines[i], &b, &e) && span_eq(b, e, sec)) {
            size_t j = i + 1;
            while (j < f->n && !line_section(f->lines[j], &b, &e)) j++;
            *end = j;
            return (long)i;
        }
    }
    return -1;
}

static long find_key(const IniFile *f, size_t from, size_t to, const char *key, const char **val)
{
    const char *kb, *ke;
    for (size_t i = from; i < to; i++)
        if (line_key(f->lines[i], &kb, &ke, val) && span_eq(kb, ke, key)) return (long)i;
    return -1;
}

/* A growable list of UTF-8 strings. */
typedef struct { char **s; size_t n; } StrList;

static void sl_add(StrList *l, const char *b, size_t len)
{
    l->s = realloc(l->s, (l->n + 1) * sizeof(char *));
    char *c = malloc(len + 1);
    memcpy(c, b, len);
    c[len] = 0;
    l->s[l->n++] = c;
}

static void sl_free(StrList *l)
{
    for (size_t i = 0; i < l->n; i++) free(l->s[i]);
    free(l->s);
}

/* Output buffer of 1-byte (A) or 2-byte (W) units. */
typedef struct { void *p; int wide; } OutBuf;

static void ob_put(OutBuf *o, size_t i, unsigned v)
{
    if (o->wide) ((WCHAR16 *)o->p)[i] = (WCHAR16)v;
    else ((char *)o->p)[i] = (char)v;
}

/* Units of s in the buffer's width, malloc'ed into *u (UTF-16 units when wide). */
static size_t to_units(const OutBuf *o, const char *s, WCHAR16 **u)
{
    size_t n = strlen(s);
    *u = malloc((n + 1) * sizeof(WCHAR16));
    if (o->wide) return utf8n_to_w16(s, n, *u);
    for (size_t i = 0; i < n; i++) (*u)[i] = (unsigned char)s[i];
    return n;
}

/* One string: truncated to size-1 units, NUL-terminated; returns units copied. */
static unsigned fill_string(OutBuf *o, unsigned size, const char *s)
{
    if (!o->p || size == 0) return 0;
    WCHAR16 *u;
    size_t n = to_units(o, s, &u);
    if (n > size - 1) n = size - 1;
    for (size_t i = 0; i < n; i++) ob_put(o, i, u[i]);
    ob_put(o, n, 0);
    free(u);
    return (unsigned)n;
}

/* A double-NUL list; on truncation the last name is cut and size-2 returned. */
static unsigned fill_list(OutBuf *o, unsigned size, const StrList *l)
{
    if (!o->p || size == 0) return 0;
    if (size == 1) { ob_put(o, 0, 0); return 0; }
    size_t pos = 0, room = size - 1;
    for (size_t k = 0; k < l->n; k++) {
        WCHAR16 *u;
        size_t n = to_units(o, l->s[k], &u);
        if (n == 0) { free(u); continue; }
        if (n + 1 > room) {
            if (room > 0) {
                for (size_t i = 0; i + 1 < room; i++) ob_put(o, pos++, u[i]);
                ob_put(o, pos++, 0);
            }
            ob_put(o, pos, 0);
            free(u);
            return size - 2;
        }
        for (size_t i = 0; i < n; i++) ob_put(o, pos++, u[i]);
        ob_put(o, pos++, 0);
        room -= n + 1;
        free(u);
    }
    ob_put(o, pos, 0);
    if (pos == 0 && size > 1) ob_put(o, 1, 0);
    return (unsigned)pos;
}

static char *value_of(const char *val)
{
    const char *b, *e;
    span_trim(val ? val : "", &b, &e);
    if (e - b >= 2 && (*b == '"' || *b == '\'') && e[-1] == *b) { b++; e--; }
    char *r = malloc(e - b + 1);
    memcpy(r, b, e - b);
    r[e - b] = 0;
    return r;
}

static char *default_of(const char *def)
{
    char *r = strdup(def ? def : "");
    size_t n = strlen(r);
    while (n > 0 && r[n - 1] == ' ') r[--n] = 0;
    return r;
}

static unsigned get_string(const char *sec, const char *key, const char *def, OutBuf *o, unsigned size, const char *path)
{
    IniFile f;
    unsigned ret = 0;
    if (!path) { return fill_string(o, size, ""); }
    ini_load(path, &f);
    if (!sec) {
        StrList l = {0};
        const char *b, *e;
        for (size_t i = 0; i < f.n; i++)
            if (line_section(f.lines[i], &b, &e)) sl_add(&l, b, e - b);
        ret = fill_list(o, size, &l);
        sl_free(&l);
    } else {
        size_t end;
        long s = find_section(&f, sec, &end);
        if (key) {
            const char *val;
            long k = s < 0 ? -1 : find_key(&f, s + 1, end, key, &val);
            char *v = k < 0 ? default_of(def) : value_of(val);
            ret = fill_string(o, size, v);
            free(v);
        } else {
            StrList l = {0};
            const char *kb, *ke, *val;
            if (s >= 0)
                for (size_t i = s + 1; i < end; i++)
                    if (line_key(f.lines[i], &kb, &ke, &val)) sl_add(&l, kb, ke - kb);
            if (l.n == 0) {
                char *d = default_of(def);
                ret = fill_string(o, size, d);
                free(d);
            } else ret = fill_list(o, size, &l);
            sl_free(&l);
        }
    }
    ini_free(&f);
    return ret;
}

static unsigned get_section(const char *sec, OutBuf *o, unsigned size, const char *path)
{
    IniFile f;
    size_t end;
    StrList l = {0};
    if (!path || !sec) return fill_list(o, size, &l);
    ini_load(path, &f);
    long s = find_section(&f, sec, &end);
    const char *kb, *ke, *val;
    if (s >= 0)
        for (size_t i = s + 1; i < end; i++) {
            if (!line_key(f.lines[i], &kb, &ke, &val)) continue;
            const char *vb, *ve;
            span_trim(val ? val : "", &vb, &ve);
            size_t kl = ke - kb, vl = ve - vb;
            char *t = malloc(kl + vl + 2);
            memcpy(t, kb, kl);
            size_t n = kl;
            if (val) { t[n++] = '='; memcpy(t + n, vb, vl); n += vl; }
            sl_add(&l, t, n);
            free(t);
        }
    unsigned ret = fill_list(o, size, &l);
    sl_free(&l);
    ini_free(&f);
    return ret;
}

/* Last key line of a section body (or the header), so new keys go before trailing blanks. */
static size_t section_insert_at(const IniFile *f, long s, size_t end)
{
    size_t at = end;
    while (at > (size_t)s + 1) {
        const char *kb, *ke, *val;
        if (line_key(f->lines[at - 1], &kb, &ke, &val)) break;
        at--;
    }
    return at;
}

static int write_string(const char *sec, const char *key, const char *val, const char *path)
{
    if (!path) return 1;
    if (!sec) return key || val ? 0 : 1;
    IniFile f;
    size_t end;
    ini_load(path, &f);
    long s = find_section(&f, sec, &end);
    if (!key) {
        if (s >= 0) {
            for (size_t i = end; i > (size_t)s; i--) ini_del(&f, i - 1);
        }
    } else {
        const char *old;
        long k = s < 0 ? -1 : find_key(&f, s + 1, end, key, &old);
        if (!val) {
            if (k >= 0) ini_del(&f, k);
        } else {
            size_t kl = strlen(key), vl = strlen(val);
            char *line = malloc(kl + vl + 2);
            if (k >= 0) {
                const char *kb, *ke, *v;
                line_key(f.lines[k], &kb, &ke, &v);
                kl = ke - kb;
                line = realloc(line, kl + vl + 2);
                memcpy(line, kb, kl);
                ini_del(&f, k);
            } else memcpy(line, key, kl);
            line[kl] = '=';
            memcpy(line + kl + 1, val, vl);
            line[kl + 1 + vl] = 0;
            if (k >= 0) ini_add(&f, k, line, strlen(line));
            else if (s >= 0) ini_add(&f, section_insert_at(&f, s, end), line, strlen(line));
            else {
                size_t sl = strlen(sec);
                char *hdr = malloc(sl + 3);
                sprintf(hdr, "[%s]", sec);
                ini_add(&f, f.n, hdr, strlen(hdr));
                ini_add(&f, f.n, line, strlen(line));
                free(hdr);
            }
            free(line);
        }
    }
    int ok = ini_save(path, &f);
    ini_free(&f);
    return ok;
}

/* list: "key=value\0key=value\0\0" in UTF-8, or NULL to delete the section. */
static int write_section(const char *sec, const char *list, const char *path)
{
    if (!path || !sec) return 0;
    IniFile f;
    size_t end;
    ini_load(path, &f);
    long s = find_section(&f, sec, &end);
    size_t at;
    if (s >= 0) {
        size_t last = section_insert_at(&f, s, end);
        for (size_t i = last; i > (size_t)s + 1; i--) ini_del(&f, i - 1);
        at = s + 1;
        if (!list) { ini_del(&f, s); }
    } else {
        if (!list) { ini_free(&f); return 1; }
        size_t sl = strlen(sec);
        char *hdr = malloc(sl + 3);
        sprintf(hdr, "[%s]", sec);
        ini_add(&f, f.n, hdr, strlen(hdr));
        free(hdr);
        at = f.n;
    }
    if (list)
        for (const char *p = list; *p; p += strlen(p) + 1) ini_add(&f, at++, p, strlen(p));
    int ok = ini_save(path, &f);
    ini_free(&f);
    return ok;
}

/* ---- exports ---- */

EXPORT unsigned GetPrivateProfileStringA(const char *sec, const char *key, const char *def, char *buf, unsigned size, const char *path)
{
    OutBuf o = { buf, 0 };
    return get_string(sec, key, def, &o, size, path);
}

EXPORT unsigned GetPrivateProfileStringW(const WCHAR16 *sec, const WCHAR16 *key, const WCHAR16 *def, WCHAR16 *buf, unsigned size, const WCHAR16 *path)
{
    char *s = w16_to_utf8(sec), *k = w16_to_utf8(key), *d = w16_to_utf8(def), *p = w16_to_utf8(path);
    OutBuf o = { buf, 1 };
    unsigned r = get_string(s, k, d, &o, size, p);
    free(s); free(k); free(d); free(p);
    return r;
}

EXPORT unsigned GetPrivateProfileSectionA(const char *sec, char *buf, unsigned size, const char *path)
{
    OutBuf o = { buf, 0 };
    return get_section(sec, &o, size, path);
}

EXPORT unsigned GetPrivateProfileSectionW(const WCHAR16 *sec, WCHAR16 *buf, unsigned size, const WCHAR16 *path)
{
    char *s = w16_to_utf8(sec), *p = w16_to_utf8(path);
    OutBuf o = { buf, 1 };
    unsigned r = get_section(s, &o, size, p);
    free(s); free(p);
    return r;
}

EXPORT int WritePrivateProfileStringA(const char *sec, const char *key, const char *val, const char *path)
{
    return write_string(sec, key, val, path);
}

EXPORT int WritePrivateProfileStringW(const WCHAR16 *sec, const WCHAR16 *key, const WCHAR16 *val, const WCHAR16 *path)
{
    char *s = w16_to_utf8(sec), *k = w16_to_utf8(key), *v = w16_to_utf8(val), *p = w16_to_utf8(path);
    int r = write_string(s, k, v, p);
    free(s); free(k); free(v); free(p);
    return r;
}

EXPORT int WritePrivateProfileSectionA(const char *sec, const char *list, const char *path)
{
    return write_section(sec, list, path);
}

EXPORT int WritePrivateProfileSectionW(const WCHAR16 *sec, const WCHAR16 *list, const WCHAR16 *path)
{
    char *s = w16_to_utf8(sec), *p = w16_to_utf8(path), *l = NULL;
    if (list) {
        /* each NUL-ended entry converted in turn; the list ends at an empty entry */
        size_t cap = 16, o = 0;
        l = malloc(cap);
        for (const WCHAR16 *e = list; *e; e += w16len(e) + 1) {
            char *part = w16_to_utf8(e);
            size_t pl = strlen(part);
            while (o + pl + 2 > cap) l = realloc(l, cap *= 2);
            memcpy(l + o, part, pl + 1);
            o += pl + 1;
            free(part);
        }
        l[o] = 0;
    }
    int r = write_section(s, l, p);
    free(s); free(p); free(l);
    return r;
}
