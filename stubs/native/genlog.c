/* Stand-in for the log and report part of the maker's native CommonFlow.dll (the entry points
 * of 008 GenLog.cs and 011 CommonExt/CDC.cs): CDC records, painting logs, noise-frequency logs
 * with their judgement, and the sensor-test report. Header text arrives as "tag=value;" items
 * (GenLog.format_str_helper); files are written as text, one "tag=value;" item per line, then
 * the data lines:
 *   CDC record   F=<frame>;T=<time>;D=<data type>;X=<x>;Y=<y>;S=<swap 0|1>;V=<v,v,...>;
 *   painting     F=<frame>;T=<time>;V=<hex bytes>;   and Angle=...; / Performance=...; lines
 *   frequency    CSV: item, frequency, value, limit, result
 * Judgements compare the data handed in with the limits handed in (or read from the profile). */
#define _GNU_SOURCE
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <stdint.h>
#include <ctype.h>
#include <math.h>
#include <errno.h>
#include <sys/stat.h>
#include "wstr.h"
#include "commonflow.h"

/* ---------------------------------------------------------------- shared helpers */

typedef struct { char *p; size_t n, cap; } Buf;

static void buf_add(Buf *b, const char *s, size_t n)
{
    if (!s) return;
    if (b->n + n + 1 > b->cap) {
        b->cap = (b->n + n + 1) * 2;
        b->p = realloc(b->p, b->cap);
    }
    memcpy(b->p + b->n, s, n);
    b->n += n;
    b->p[b->n] = 0;
}

static void buf_free(Buf *b) { free(b->p); memset(b, 0, sizeof(*b)); }

/* mkdir -p of the folder part of a path. */
static void make_dirs(const char *path)
{
    char tmp[4096];
    snprintf(tmp, sizeof(tmp), "%s", path);
    char *slash = strrchr(tmp, '/');
    if (!slash) return;
    *slash = 0;
    for (char *p = tmp + 1; *p; p++)
        if (*p == '/') { *p = 0; mkdir(tmp, 0777); *p = '/'; }
    mkdir(tmp, 0777);
}

static FILE *open_w(const WCHAR16 *name)
{
    char *f = w16_to_utf8(name);
    if (!f) return NULL;
    make_dirs(f);
    FILE *fp = fopen(f, "w");
    free(f);
    return fp;
}

/* Writes each "tag=value;" item of a header text on its own line. */
static void write_items(FILE *f, const char *text)
{
    const char *p = text;
    while (p && *p) {
        const char *e = strchr(p, ';');
        size_t n = e ? (size_t)(e - p) : strlen(p);
        while (n > 0 && (*p == '\n' || *p == '\r' || *p == ' ')) { p++; n--; }
        if (n > 0) fprintf(f, "%.*s;\n", (int)n, p);
        if (!e) break;
        p = e + 1;
    }
}

/* Whether a header text holds an item for tag. */
static int has_item(const char *text, int tag)
{
    char key[16];
    int kl = snprintf(key, sizeof(key), "%d=", tag);
    for (const char *p = text; p && *p;) {
        while (*p == ';' || *p == '\n' || *p == '\r' || *p == ' ') p++;
        if (!strncmp(p, key, kl)) return 1;
        p = strchr(p, ';');
    }
    return 0;
}

/* ---------------------------------------------------------------- CDC record */

#define CDC_MAGIC 0x474C4443u
typedef struct { uint32_t magic; FILE *f; Buf info; int x, y, keys; } CdcLog;

static CdcLog *cdc_of(void *h) { CdcLog *c = h; return c && c->magic == CDC_MAGIC ? c : NULL; }

EXPORT void *CreateCdcHandle(int x, int y, int keys, const WCHAR16 *filename)
{
    FILE *f = open_w(filename);
    if (!f) return NULL;
    CdcLog *c = calloc(1, sizeof(CdcLog));
    c->magic = CDC_MAGIC;
    c->f = f;
    c->x = x; c->y = y; c->keys = keys;
    return c;
}

EXPORT void RemoveCdcHandle(void *h)
{
    CdcLog *c = cdc_of(h);
    if (!c) return;
    fclose(c->f);
    buf_free(&c->info);
    c->magic = 0;
    free(c);
}

EXPORT void UpdateCdcLogInfo(void *h, const char *info, int len)
{
    CdcLog *c = cdc_of(h);
    if (c && info) buf_add(&c->info, info, len >= 0 && (size_t)len <= strlen(info) ? (size_t)len : strlen(info));
}

/* CDC_INFO_TAG numbers of the channel counts and key count */
enum { CDC_X_CH = 8, CDC_Y_CH = 9, CDC_KEY_CNTS = 12 };

EXPORT void WriteFileHeader(void *h)
{
    CdcLog *c = cdc_of(h);
    if (!c) return;
    write_items(c->f, c->info.p);
    if (!has_item(c->info.p, CDC_X_CH)) fprintf(c->f, "%d=%d;\n", CDC_X_CH, c->x);
    if (!has_item(c->info.p, CDC_Y_CH)) fprintf(c->f, "%d=%d;\n", CDC_Y_CH, c->y);
    if (!has_item(c->info.p, CDC_KEY_CNTS)) fprintf(c->f, "%d=%d;\n", CDC_KEY_CNTS, c->keys);
    fflush(c->f);
}

EXPORT void WriteRawData(void *h, uint32_t frame, const char *time_ms, int type, const int32_t *s32, const uint8_t *u8, int x, int y, uint8_t swap)
{
    CdcLog *c = cdc_of(h);
    if (!c || x < 0 || y < 0) return;
    fprintf(c->f, "F=%u;T=%s;D=%d;X=%d;Y=%d;S=%d;V=", frame, time_ms && *time_ms ? time_ms : "0", type, x, y, swap ? 1 : 0);
    long n = (long)x * y;
    for (long i = 0; i < n; i++) {
        long v = s32 ? s32[i] : u8 ? u8[i] : 0;
        fprintf(c->f, i ? ",%ld" : "%ld", v);
    }
    fputs(";\n", c->f);
    fflush(c->f);
}

/* ---------------------------------------------------------------- painting log */

#define PAINT_MAGIC 0x474C5050u
typedef struct { uint32_t magic; FILE *f; Buf info; } PaintLog;

static PaintLog *paint_of(void *h) { PaintLog *p = h; return p && p->magic == PAINT_MAGIC ? p : NULL; }

EXPORT void *CreatePaintHandle(const WCHAR16 *filename)
{
    FILE *f = open_w(filename);
    if (!f) return NULL;
    PaintLog *p = calloc(1, sizeof(PaintLog));
    p->magic = PAINT_MAGIC;
    p->f = f;
    return p;
}

EXPORT void RemovePaintHandle(void *h)
{
    PaintLog *p = paint_of(h);
    if (!p) return;
    fclose(p->f);
    buf_free(&p->info);
    p->magic = 0;
    free(p);
}

EXPORT void UpdatePaintLogInfo(void *h, const char *info, int len)
{
    PaintLog *p = paint_of(h);
    if (p && info) buf_add(&p->info, info, len >= 0 && (size_t)len <= strlen(info) ? (size_t)len : strlen(info));
}

EXPORT void WritePaintHeader(void *h)
{
    PaintLog *p = paint_of(h);
    if (!p) return;
    write_items(p->f, p->info.p);
    fflush(p->f);
}

EXPORT void WritePaintAngle(void *h, const char *str)
{
    PaintLog *p = paint_of(h);
    if (p && str) { fprintf(p->f, "Angle=%s;\n", str); fflush(p->f); }
}

EXPORT void WritePerformance(void *h, const char *str)
{
    PaintLog *p = paint_of(h);
    if (p && str) { fprintf(p->f, "Performance=%s;\n", str); fflush(p->f); }
}

EXPORT void WritePaintData(void *h, uint32_t frame, const char *time, const uint8_t *buf, int size)
{
    PaintLog *p = paint_of(h);
    if (!p) return;
    fprintf(p->f, "F=%u;T=%s;V=", frame, time ? time : "0");
    for (int i = 0; buf && i < size; i++) fprintf(p->f, "%02X", buf[i]);
    fputs(";\n", p->f);
    fflush(p->f);
}

/* ---------------------------------------------------------------- noise frequency */

#define FREQ_MAGIC 0x474C4652u
#define FREQ_ITEMS 6
static const char *freq_item_name[FREQ_ITEMS] = { "Sine", "MC SWCap", "SC SWCap", "Pen", "Dump1", "Dump2" };

typedef struct {
    int set, start, end, step, count;
    int nlim;
    int lim_f[64], lim_v[64];
    int *data, ndata;
    uint8_t *failed;
    int tested, pass;
} FreqItem;

typedef struct { uint32_t magic; Buf info; FreqItem item[FREQ_ITEMS]; } FreqLog;

static FreqLog *freq_of(void *h) { FreqLog *f = h; return f && f->magic == FREQ_MAGIC ? f : NULL; }

static void freq_clear(FreqLog *f)
{
    for (int i = 0; i < FREQ_ITEMS; i++) { free(f->item[i].data); free(f->item[i].failed); }
    memset(f->item, 0, sizeof(f->item));
    buf_free(&f->info);
}

EXPORT void *CreateFreqHandle(void)
{
    FreqLog *f = calloc(1, sizeof(FreqLog));
    f->magic = FREQ_MAGIC;
    return f;
}

EXPORT void RemoveFreqHandle(void *h)
{
    FreqLog *f = freq_of(h);
    if (!f) return;
    freq_clear(f);
    f->magic = 0;
    free(f);
}

EXPORT void ResetFreqHandle(void *h)
{
    FreqLog *f = freq_of(h);
    if (f) freq_clear(f);
}

EXPORT void UpdateFreqLogInfo(void *h, const char *info, int len)
{
    FreqLog *f = freq_of(h);
    if (f && info) buf_add(&f->info, info, len >= 0 && (size_t)len <= strlen(info) ? (size_t)len : strlen(info));
}

/* Calls fn(tag, value) for each "tag=value;" item of text. */
static void each_item(const char *text, void (*fn)(void *, int, const char *), void *ctx)
{
    char *copy = strdup(text ? text : ""), *save = NULL;
    for (char *it = strtok_r(copy, ";", &save); it; it = strtok_r(NULL, ";", &save)) {
        char *eq = strchr(it, '=');
        if (!eq) continue;
        *eq = 0;
        fn(ctx, atoi(it), eq + 1);
    }
    free(copy);
}

static void item_setting(void *ctx, int tag, const char *val)
{
    FreqLog *f = ctx;
    if (tag < 0 || tag >= FREQ_ITEMS) return;
    FreqItem *it = &f->item[tag];
    it->set = sscanf(val, "%d,%d,%d,%d", &it->start, &it->end, &it->step, &it->count) >= 3;
}

EXPORT void UpdateFreqItem(void *h, const char *setting, int len)
{
    (void)len;
    FreqLog *f = freq_of(h);
    if (f) each_item(setting, item_setting, f);
}

/* "freq:limit/freq:limit/" */
static void item_judgement(void *ctx, int tag, const char *val)
{
    FreqLog *f = ctx;
    if (tag < 0 || tag >= FREQ_ITEMS) return;
    FreqItem *it = &f->item[tag];
    it->nlim = 0;
    const char *p = val;
    while (*p && it->nlim < 64) {
        int fr, lv, used;
        if (sscanf(p, "%d:%d/%n", &fr, &lv, &used) < 2) break;
        it->lim_f[it->nlim] = fr;
        it->lim_v[it->nlim++] = lv;
        p += used;
    }
}

EXPORT void UpdateFreqJudgement(void *h, const char *str, int len)
{
    (void)len;
    FreqLog *f = freq_of(h);
    if (f) each_item(str, item_judgement, f);
}

/* The limit at a frequency: linear between the judgement points, the nearest one outside. */
static double limit_at(const FreqItem *it, double fr)
{
    if (it->nlim == 0) return INFINITY;
    if (fr <= it->lim_f[0]) return it->lim_v[0];
    for (int i = 1; i < it->nlim; i++)
        if (fr <= it->lim_f[i]) {
            double a = it->lim_f[i - 1], b = it->lim_f[i];
            return b == a ? it->lim_v[i] : it->lim_v[i - 1] + (it->lim_v[i] - it->lim_v[i - 1]) * (fr - a) / (b - a);
        }
    return it->lim_v[it->nlim - 1];
}

static double freq_at(const FreqItem *it, int i)
{
    if (it->set && it->ndata > 1 && it->step == 0) return it->start + (double)(it->end - it->start) * i / (it->ndata - 1);
    return it->start + (double)it->step * i;
}

/* Keeps the data of item id and judges each value against the limit at its frequency: a value
 * above the limit fails its node; the item passes when no node fails. */
static int judge(FreqItem *it, const int *data, int n, int window)
{
    free(it->data);
    free(it->failed);
    it->ndata = n > 0 ? n : 0;
    it->data = calloc(it->ndata + 1, sizeof(int));
    it->failed = calloc(it->ndata + 1, 1);
    if (data && n > 0) memcpy(it->data, data, n * sizeof(int));
    if (window < 1) window = 1;
    it->tested = 1;
    it->pass = 1;
    for (int i = 0; i < it->ndata; i++) {
        double sum = 0;
        int k = 0;
        for (int j = i; j < i + window && j < it->ndata; j++, k++) sum += it->data[j];
        if (k && sum / k > limit_at(it, freq_at(it, i))) { it->failed[i] = 1; it->pass = 0; }
    }
    return it->pass;
}

EXPORT uint8_t is_Freq_Data_Pass(void *h, int id, const int *data, int size)
{
    FreqLog *f = freq_of(h);
    if (!f || id < 0 || id >= FREQ_ITEMS) return 0;
    return (uint8_t)judge(&f->item[id], data, size, 1);
}

EXPORT uint8_t is_Dump_Data_Pass(void *h, int window, int window_sum_range, const int *d1, int n1, const int *d2, int n2)
{
    (void)window_sum_range;
    FreqLog *f = freq_of(h);
    if (!f) return 0;
    int a = judge(&f->item[4], d1, n1, window), b = judge(&f->item[5], d2, n2, window);
    return (uint8_t)(a && b);
}

EXPORT uint8_t Get_Freq_Data_Result(void *h, int id, int type, uint8_t *node_failed, int size)
{
    (void)type;
    FreqLog *f = freq_of(h);
    if (!f || id < 0 || id >= FREQ_ITEMS) return 0;
    FreqItem *it = &f->item[id];
    for (int i = 0; node_failed && i < size; i++) node_failed[i] = i < it->ndata ? it->failed[i] : 0;
    return (uint8_t)(it->tested && it->pass);
}

static void freq_write(FreqLog *f, const WCHAR16 *filename, const char *extra)
{
    FILE *fp = open_w(filename);
    if (!fp) return;
    write_items(fp, f->info.p);
    if (extra) fputs(extra, fp);
    fputs("Item,Frequency,Value,Limit,Result\n", fp);
    for (int id = 0; id < FREQ_ITEMS; id++) {
        FreqItem *it = &f->item[id];
        for (int i = 0; i < it->ndata; i++) {
            double lim = limit_at(it, freq_at(it, i));
            fprintf(fp, "%s,%g,%d,", freq_item_name[id], freq_at(it, i), it->data[i]);
            if (isinf(lim)) fputs(",", fp); else fprintf(fp, "%g,", lim);
            fputs(it->failed[i] ? "FAIL\n" : "PASS\n", fp);
        }
        if (it->tested) fprintf(fp, "%s,,,,%s\n", freq_item_name[id], it->pass ? "PASS" : "FAIL");
    }
    fclose(fp);
}

EXPORT void WriteFreqData(void *h, const void *dev_info, const WCHAR16 *filename, const void *freq_set)
{
    (void)dev_info; (void)freq_set;
    FreqLog *f = freq_of(h);
    if (f) freq_write(f, filename, NULL);
}

EXPORT void WriteFreqData_60A(void *h, const WCHAR16 *filename, int mc_frames, int sc_frames, int dump_frames, int scan_type)
{
    FreqLog *f = freq_of(h);
    if (!f) return;
    char extra[256];
    snprintf(extra, sizeof(extra), "MC Frames=%d;\nSC Frames=%d;\nDump Frames=%d;\nScan Type=%d;\n", mc_frames, sc_frames, dump_frames, scan_type);
    freq_write(f, filename, extra);
}
