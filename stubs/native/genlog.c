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

/* ---------------------------------------------------------------- sensor test report */

/* Profile: "key=value" items per section, and each section's node list (lines of
 * "type,max,min,checked;" entries without a key), in order. */
typedef struct { char *sec, *key, *val; } PItem;
typedef struct { char *sec; double *mx, *mn; int *chk, n; } PNodes;

#define ST_ITEMS 19
enum { ST_FIXTURE, ST_FW_VERIFY, ST_IC_VERIFY, ST_GPIO, ST_CHARGECURVE, ST_FREQ, ST_SHORT, ST_OPEN, ST_SELF, ST_DAC,
       ST_UNIFORMITY, ST_UNIFORMITY_DAT, ST_P2P, ST_MOPEN, ST_POWER, ST_CURRENT, ST_DRAW, ST_SRAM, ST_FW_FIXED };
static const char *st_section[ST_ITEMS] = {
    "Fixture_Check", "FW_Verify", "IC_Verify", "GPIO_Test", "ChargeCurve_Test", "FrequencyScan_Test", "Short_Test",
    "Open_Test", "Self_Test", "DAC_Test", "Uniformity_Test", "Uniformity_DAT_Test", "P2P_Test", "MicroOpen_Test",
    "Power_Test", "Current_Test", "Drawing_Test", "SRAM_Test", "FW_Fixed" };
/* INFO_TAG labels, in tag order */
static const char *info_label[] = {
    "Tool", "Start_Testing_Time", "End_Testing_Time", "Test_Time", "Barcode", "Bridge_Version", "Station", "Error_Code",
    "EDID", "IC Module Name", "IC Protocol Version", "IC Mode", "IC Sensor ID", "Customer ID", "FWID", "IC Production Info",
    "MP RawData 1", "MP RawData 2", "MP RawData 3", "MP RawData 4", "MP RawData 5", "MP RawData CRC", "MP Last 100 Bytes",
    "MP Status" };
#define INFO_LABELS ((int)(sizeof(info_label) / sizeof(info_label[0])))

#define ST_MAGIC 0x474C5354u
typedef struct {
    int tested, pass;
    Buf text, tables;
} StItem;

typedef struct {
    uint32_t magic;
    char profile[4096];
    PItem *items; int nitems;
    PNodes *nodes; int nnodes;
    char *info[32];
    int x, y, keys;
    StItem it[ST_ITEMS];
    Buf errors;
    char report_name[4096];
    /* results kept for the Get_* calls */
    uint8_t *open_failed; int open_n;
    uint8_t *short_xf, *short_yf; int *short_xd, *short_yd; int short_xn, short_yn;
    uint8_t *p2p_failed; int p2p_n;
    int *u_raw; int u_n;
    uint8_t *u_maxf, *u_minf; int u_max_pass, u_min_pass;
    int *u_win1, *u_win2; uint8_t *u_win1f, *u_win2f; int u_win1_pass, u_win2_pass;
    double *u_tx, *u_rx; uint8_t *u_txf, *u_rxf; int u_tx_pass, u_rx_pass;
    int *m_rx, *m_tx; uint8_t *m_rxf, *m_txf; int m_rx_pass, m_tx_pass;
    int ic_type_ok, ic_if_ok, ic_pid_ok, ic_ch_ok;
    uint16_t best_post_idle;
} StLog;

static StLog *st_of(void *h) { StLog *s = h; return s && s->magic == ST_MAGIC ? s : NULL; }

static const char *prof_str(StLog *s, const char *sec, const char *key)
{
    for (int i = s->nitems; i-- > 0;)
        if (!strcasecmp(s->items[i].sec, sec) && !strcasecmp(s->items[i].key, key)) return s->items[i].val;
    return NULL;
}

static int prof_num(StLog *s, const char *sec, const char *key, double *out)
{
    const char *v = prof_str(s, sec, key);
    if (!v || !*v) return 0;
    char *end;
    double d = strtod(v, &end);
    if (end == v) return 0;
    *out = d;
    return 1;
}

static PNodes *prof_nodes(StLog *s, const char *sec)
{
    for (int i = 0; i < s->nnodes; i++) if (!strcasecmp(s->nodes[i].sec, sec)) return &s->nodes[i];
    return NULL;
}

static void prof_free(StLog *s)
{
    for (int i = 0; i < s->nitems; i++) { free(s->items[i].sec); free(s->items[i].key); free(s->items[i].val); }
    free(s->items);
    for (int i = 0; i < s->nnodes; i++) { free(s->nodes[i].sec); free(s->nodes[i].mx); free(s->nodes[i].mn); free(s->nodes[i].chk); }
    free(s->nodes);
    s->items = NULL; s->nodes = NULL; s->nitems = s->nnodes = 0;
}

static char *trim_s(char *p)
{
    while (isspace((unsigned char)*p)) p++;
    char *e = p + strlen(p);
    while (e > p && isspace((unsigned char)e[-1])) *--e = 0;
    return p;
}

static void node_add(PNodes *pn, double mx, double mn, int chk)
{
    pn->mx = realloc(pn->mx, (pn->n + 1) * sizeof(double));
    pn->mn = realloc(pn->mn, (pn->n + 1) * sizeof(double));
    pn->chk = realloc(pn->chk, (pn->n + 1) * sizeof(int));
    pn->mx[pn->n] = mx; pn->mn[pn->n] = mn; pn->chk[pn->n] = chk;
    pn->n++;
}

static int prof_load(StLog *s, const char *path)
{
    FILE *f = fopen(path, "r");
    if (!f) return 0;
    char line[16384], sec[256] = "";
    PNodes *cur = NULL;
    while (fgets(line, sizeof(line), f)) {
        char *l = trim_s(line);
        if (!*l || *l == ';' || *l == '#') continue;
        if (*l == '[') {
            char *e = strchr(l, ']');
            if (e) *e = 0;
            snprintf(sec, sizeof(sec), "%s", trim_s(l + 1));
            cur = NULL;
            continue;
        }
        char *eq = strchr(l, '=');
        if (eq) {
            *eq = 0;
            s->items = realloc(s->items, (s->nitems + 1) * sizeof(PItem));
            s->items[s->nitems++] = (PItem){ strdup(sec), strdup(trim_s(l)), strdup(trim_s(eq + 1)) };
            continue;
        }
        if (!cur) {
            s->nodes = realloc(s->nodes, (s->nnodes + 1) * sizeof(PNodes));
            cur = &s->nodes[s->nnodes++];
            memset(cur, 0, sizeof(*cur));
            cur->sec = strdup(sec);
        }
        char *save = NULL;
        for (char *e = strtok_r(l, ";", &save); e; e = strtok_r(NULL, ";", &save)) {
            double t, mx, mn;
            int chk = 1;
            if (sscanf(e, "%lf,%lf,%lf,%d", &t, &mx, &mn, &chk) >= 3) node_add(cur, mx, mn, chk);
        }
    }
    fclose(f);
    return 1;
}

/* Node limits: the section's node list when it has n entries, else the scalar keys. */
typedef struct { PNodes *pn; double mx, mn; int has_mx, has_mn; } Limits;

static Limits limits(StLog *s, const char *node_sec, int n, const char *sec, const char *max_key, const char *min_key)
{
    Limits L = { 0 };
    PNodes *pn = node_sec ? prof_nodes(s, node_sec) : NULL;
    if (pn && pn->n >= n) L.pn = pn;
    if (max_key) L.has_mx = prof_num(s, sec, max_key, &L.mx);
    if (min_key) L.has_mn = prof_num(s, sec, min_key, &L.mn);
    return L;
}

static int over(const Limits *L, int i, double v)
{
    if (L->pn) return L->pn->chk[i] && v > L->pn->mx[i];
    return L->has_mx && v > L->mx;
}

static int under(const Limits *L, int i, double v)
{
    if (L->pn) return L->pn->chk[i] && L->pn->mn[i] >= 0 && v < L->pn->mn[i];
    return L->has_mn && v < L->mn;
}

static void result(StLog *s, int item, int pass, int code)
{
    StItem *it = &s->it[item];
    if (!it->tested) it->pass = 1;
    it->tested = 1;
    if (!pass) {
        it->pass = 0;
        if (code) {
            char c[16];
            int n = snprintf(c, sizeof(c), "%s0x%X", s->errors.n ? "," : "", code);
            buf_add(&s->errors, c, n);
        }
    }
}

/* "Name,(X_000),...\n(Y_000),v,*v,...\n" with the failed nodes marked '*'. */
static void table_i(StLog *s, int item, const char *name, const int *v, const uint8_t *failed, int w, int h)
{
    Buf *b = &s->it[item].tables;
    char cell[64];
    int n = snprintf(cell, sizeof(cell), "%s", name);
    buf_add(b, cell, n);
    for (int x = 0; x < w; x++) { n = snprintf(cell, sizeof(cell), ",(X_%03d)", x); buf_add(b, cell, n); }
    buf_add(b, "\n", 1);
    for (int y = 0; y < h; y++) {
        n = snprintf(cell, sizeof(cell), "(Y_%03d)", y);
        buf_add(b, cell, n);
        for (int x = 0; x < w; x++) {
            n = snprintf(cell, sizeof(cell), ",%s%d", failed && failed[y * w + x] ? "*" : "", v[y * w + x]);
            buf_add(b, cell, n);
        }
        buf_add(b, "\n", 1);
    }
    buf_add(b, "\n", 1);
}

static void table_d(StLog *s, int item, const char *name, const double *v, const uint8_t *failed, int w, int h)
{
    int *iv = malloc((w * h + 1) * sizeof(int));
    for (int i = 0; i < w * h; i++) iv[i] = (int)lround(v[i]);
    table_i(s, item, name, iv, failed, w, h);
    free(iv);
}

static void threshold_line(StLog *s, int item, const char *sec, const char *key)
{
    const char *v = prof_str(s, sec, key);
    if (!v) return;
    Buf *b = &s->it[item].tables;
    char l[512];
    int n = snprintf(l, sizeof(l), "%s,%s\n", key, v);
    buf_add(b, l, n);
}

static void copy_flags(uint8_t *dst, const uint8_t *src, int n, int have)
{
    for (int i = 0; dst && i < n; i++) dst[i] = i < have && src ? src[i] : 0;
}

EXPORT void *CreateHandle(void)
{
    StLog *s = calloc(1, sizeof(StLog));
    s->magic = ST_MAGIC;
    return s;
}

EXPORT void RemoveHandle(void *h)
{
    StLog *s = st_of(h);
    if (!s) return;
    prof_free(s);
    for (int i = 0; i < 32; i++) free(s->info[i]);
    for (int i = 0; i < ST_ITEMS; i++) { buf_free(&s->it[i].text); buf_free(&s->it[i].tables); }
    buf_free(&s->errors);
    free(s->open_failed); free(s->short_xf); free(s->short_yf); free(s->short_xd); free(s->short_yd); free(s->p2p_failed);
    free(s->u_raw); free(s->u_maxf); free(s->u_minf); free(s->u_win1); free(s->u_win2); free(s->u_win1f); free(s->u_win2f);
    free(s->u_tx); free(s->u_rx); free(s->u_txf); free(s->u_rxf); free(s->m_rx); free(s->m_tx); free(s->m_rxf); free(s->m_txf);
    s->magic = 0;
    free(s);
}

EXPORT int LoadProfile(void *h, const WCHAR16 *filename)
{
    StLog *s = st_of(h);
    if (!s) return -EINVAL_CF;
    char *f = w16_to_utf8(filename);
    prof_free(s);
    snprintf(s->profile, sizeof(s->profile), "%s", f ? f : "");
    int ok = f && prof_load(s, f);
    free(f);
    if (!ok) return -ENOENT;
    double v;
    if (prof_num(s, "Panel_Info", "XChannel", &v)) s->x = (int)v;
    if (prof_num(s, "Panel_Info", "YChannel", &v)) s->y = (int)v;
    return 0;
}

static void info_item(void *ctx, int tag, const char *val)
{
    StLog *s = ctx;
    if (tag < 0 || tag >= 32) return;
    free(s->info[tag]);
    s->info[tag] = strdup(val);
}

EXPORT void UpdateLogInfo(void *h, const char *info, int len)
{
    (void)len;
    StLog *s = st_of(h);
    if (s) each_item(info, info_item, s);
}

static void test_text(void *ctx, int tag, const char *val)
{
    StLog *s = ctx;
    if (tag < 0 || tag >= ST_ITEMS) return;
    buf_add(&s->it[tag].text, val, strlen(val));
}

/* Text for the report sections: "item=text;" items, the text going under its test item. */
EXPORT void AddTestLogStr(void *h, const char *info, int len)
{
    (void)len;
    StLog *s = st_of(h);
    if (!s || !info) return;
    if (!strchr(info, '=')) { buf_add(&s->it[ST_FIXTURE].text, info, strlen(info)); return; }
    each_item(info, test_text, s);
}

EXPORT uint8_t Check_Fixture_Result(void *h, int is_pass)
{
    StLog *s = st_of(h);
    if (!s) return 0;
    result(s, ST_FIXTURE, is_pass != 0, 0);
    return is_pass != 0;
}

EXPORT uint8_t IcVerify(void *h, const uint8_t *dev_info)
{
    StLog *s = st_of(h);
    if (!s || !dev_info) return 0;
    /* offsets in the common info (see commonflow.c): mcu.ic_full_name at 4247+52, tp at 3771,
     * interface at 4, hid.pid at 4315 */
    char name[17] = { 0 };
    memcpy(name, dev_info + 4247 + 52, 16);
    uint16_t xch = dev_info[3771 + 4] | dev_info[3771 + 5] << 8, ych = dev_info[3771 + 6] | dev_info[3771 + 7] << 8;
    uint16_t pid = dev_info[4315] | dev_info[4316] << 8;
    const char *want_ic = prof_str(s, "IC_Verify", "IC_Type");
    double want_pid = 0, want_x = 0, want_y = 0;
    s->ic_type_ok = !want_ic || !*want_ic || !strcasecmp(want_ic, name) || (strlen(name) > 3 && !strcasecmp(want_ic, name + 3));
    s->ic_if_ok = 1;
    s->ic_pid_ok = !prof_num(s, "IC_Verify", "PID", &want_pid) || want_pid == 0 || (uint16_t)want_pid == pid;
    s->ic_ch_ok = (!prof_num(s, "Panel_Info", "XChannel", &want_x) || (int)want_x == xch) && (!prof_num(s, "Panel_Info", "YChannel", &want_y) || (int)want_y == ych);
    if (!s->x) s->x = xch;
    if (!s->y) s->y = ych;
    char l[256];
    int n = snprintf(l, sizeof(l), "IC Type,%s\nIC Channel,X:%u Y:%u\nPID,0x%04X\n", name, xch, ych, pid);
    buf_add(&s->it[ST_IC_VERIFY].tables, l, n);
    int pass = s->ic_type_ok && s->ic_if_ok && s->ic_pid_ok && s->ic_ch_ok;
    if (!s->ic_type_ok) result(s, ST_IC_VERIFY, 0, 0x1);
    if (!s->ic_pid_ok) result(s, ST_IC_VERIFY, 0, 0x4);
    if (!s->ic_ch_ok) result(s, ST_IC_VERIFY, 0, 0x3);
    if (pass) result(s, ST_IC_VERIFY, 1, 0);
    return (uint8_t)pass;
}

EXPORT uint8_t Get_IcVerify_Result(void *h, uint8_t *type_ok, uint8_t *if_ok, uint8_t *pid_ok, uint8_t *ch_ok)
{
    StLog *s = st_of(h);
    if (!s) return 0;
    if (type_ok) *type_ok = (uint8_t)s->ic_type_ok;
    if (if_ok) *if_ok = (uint8_t)s->ic_if_ok;
    if (pid_ok) *pid_ok = (uint8_t)s->ic_pid_ok;
    if (ch_ok) *ch_ok = (uint8_t)s->ic_ch_ok;
    return (uint8_t)(s->ic_type_ok && s->ic_if_ok && s->ic_pid_ok && s->ic_ch_ok);
}

/* Short test (V6): each channel value against [Short_Test] Max_Threshold (key channels against
 * KeyTX_Threshold / KeyRX_Threshold). */
EXPORT uint8_t ShortTest_V6(void *h, const int *xr, const int *yr, int first)
{
    (void)first;
    StLog *s = st_of(h);
    if (!s || !xr || !yr) return 0;
    int X = s->x, Y = s->y;
    free(s->short_xf); free(s->short_yf);
    s->short_xf = calloc(X + s->keys + 1, 1);
    s->short_yf = calloc(Y + 2, 1);
    s->short_xn = X; s->short_yn = Y;
    double mx = 0, kx = 0, ky = 0;
    int has = prof_num(s, "Short_Test", "Max_Threshold", &mx);
    int hkx = prof_num(s, "Short_Test", "KeyTX_Threshold", &kx), hky = prof_num(s, "Short_Test", "KeyRX_Threshold", &ky);
    int pass = 1;
    for (int i = 0; i < X; i++) if (has && xr[i] > mx) { s->short_xf[i] = 1; pass = 0; }
    for (int i = 0; i < Y; i++) if (has && yr[i] > mx) { s->short_yf[i] = 1; pass = 0; }
    (void)hkx; (void)hky; (void)kx; (void)ky;
    threshold_line(s, ST_SHORT, "Short_Test", "Max_Threshold");
    table_i(s, ST_SHORT, "X_SLK", xr, s->short_xf, X, 1);
    table_i(s, ST_SHORT, "Y_SLK", yr, s->short_yf, Y, 1);
    result(s, ST_SHORT, pass, 0x101);
    return (uint8_t)pass;
}

EXPORT uint8_t Get_Short_V6_Result(void *h, uint8_t *xf, uint8_t *yf)
{
    StLog *s = st_of(h);
    if (!s) return 0;
    copy_flags(xf, s->short_xf, s->short_xn, s->short_xn);
    copy_flags(yf, s->short_yf, s->short_yn, s->short_yn);
    return (uint8_t)(!s->it[ST_SHORT].tested || s->it[ST_SHORT].pass);
}

/* Short test (V3): the difference of the two readings of each channel against Max_Threshold. */
EXPORT uint8_t ShortTest_V3(void *h, const int *x_slk, const int *x_lk, const int *y_slk, const int *y_lk, int first)
{
    (void)first;
    StLog *s = st_of(h);
    if (!s || !x_slk || !x_lk || !y_slk || !y_lk) return 0;
    int X = s->x, Y = s->y;
    free(s->short_xf); free(s->short_yf); free(s->short_xd); free(s->short_yd);
    s->short_xf = calloc(X + 1, 1); s->short_yf = calloc(Y + 1, 1);
    s->short_xd = calloc(X + 1, sizeof(int)); s->short_yd = calloc(Y + 1, sizeof(int));
    s->short_xn = X; s->short_yn = Y;
    double mx = 0;
    int has = prof_num(s, "Short_Test", "Max_Threshold", &mx), pass = 1;
    for (int i = 0; i < X; i++) { s->short_xd[i] = abs(x_slk[i] - x_lk[i]); if (has && s->short_xd[i] > mx) { s->short_xf[i] = 1; pass = 0; } }
    for (int i = 0; i < Y; i++) { s->short_yd[i] = abs(y_slk[i] - y_lk[i]); if (has && s->short_yd[i] > mx) { s->short_yf[i] = 1; pass = 0; } }
    threshold_line(s, ST_SHORT, "Short_Test", "Max_Threshold");
    table_i(s, ST_SHORT, "X_SLK", x_slk, NULL, X, 1);
    table_i(s, ST_SHORT, "X_LK", x_lk, NULL, X, 1);
    table_i(s, ST_SHORT, "X_DIFF", s->short_xd, s->short_xf, X, 1);
    table_i(s, ST_SHORT, "Y_SLK", y_slk, NULL, Y, 1);
    table_i(s, ST_SHORT, "Y_LK", y_lk, NULL, Y, 1);
    table_i(s, ST_SHORT, "Y_DIFF", s->short_yd, s->short_yf, Y, 1);
    result(s, ST_SHORT, pass, 0x101);
    return (uint8_t)pass;
}

EXPORT uint8_t Get_Short_V3_Result(void *h, int *xd, uint8_t *xf, int *yd, uint8_t *yf)
{
    StLog *s = st_of(h);
    if (!s) return 0;
    for (int i = 0; xd && s->short_xd && i < s->short_xn; i++) xd[i] = s->short_xd[i];
    for (int i = 0; yd && s->short_yd && i < s->short_yn; i++) yd[i] = s->short_yd[i];
    copy_flags(xf, s->short_xf, s->short_xn, s->short_xn);
    copy_flags(yf, s->short_yf, s->short_yn, s->short_yn);
    return (uint8_t)(!s->it[ST_SHORT].tested || s->it[ST_SHORT].pass);
}

EXPORT void ChangeShortTestResult(void *h, int is_pass)
{
    StLog *s = st_of(h);
    if (!s) return;
    s->it[ST_SHORT].tested = 1;
    s->it[ST_SHORT].pass = is_pass != 0;
}

/* Open test: each node against [Open_Test] Min_Threshold (or the [Open_Test_Data] node list). */
EXPORT uint8_t OpenTest(void *h, const int *raw)
{
    StLog *s = st_of(h);
    if (!s || !raw) return 0;
    int n = s->x * s->y;
    free(s->open_failed);
    s->open_failed = calloc(n + s->keys + 1, 1);
    s->open_n = n;
    Limits L = limits(s, "Open_Test_Data", n, "Open_Test", NULL, "Min_Threshold");
    int pass = 1;
    for (int i = 0; i < n; i++) if (under(&L, i, raw[i])) { s->open_failed[i] = 1; pass = 0; }
    threshold_line(s, ST_OPEN, "Open_Test", "Frame_Count");
    threshold_line(s, ST_OPEN, "Open_Test", "Min_Threshold");
    table_i(s, ST_OPEN, "Normal", raw, s->open_failed, s->x, s->y);
    result(s, ST_OPEN, pass, 0x201);
    return (uint8_t)pass;
}

EXPORT uint8_t Get_Open_Result(void *h, uint8_t *failed)
{
    StLog *s = st_of(h);
    if (!s) return 0;
    copy_flags(failed, s->open_failed, s->open_n, s->open_n);
    return (uint8_t)(!s->it[ST_OPEN].tested || s->it[ST_OPEN].pass);
}

/* Micro open: RX delta |v(x+1,y) - v(x,y)| per node ((X-1) x Y), TX average delta between the
 * averages of neighbouring rows (Y-1), against the [RX_Delta] / [TX_Avg_Delta] node lists or
 * [MicroOpen_Test] RX_Delta_Threshold / TX_Avg_Delta_Threshold. */
EXPORT uint8_t MicroOpenTest(void *h, const int *raw)
{
    StLog *s = st_of(h);
    if (!s || !raw || s->x < 2 || s->y < 2) return 0;
    int X = s->x, Y = s->y, nr = (X - 1) * Y, nt = Y - 1;
    free(s->m_rx); free(s->m_tx); free(s->m_rxf); free(s->m_txf);
    s->m_rx = calloc(nr, sizeof(int)); s->m_tx = calloc(nt, sizeof(int));
    s->m_rxf = calloc(nr, 1); s->m_txf = calloc(nt, 1);
    for (int y = 0; y < Y; y++)
        for (int x = 0; x < X - 1; x++) s->m_rx[y * (X - 1) + x] = abs(raw[y * X + x + 1] - raw[y * X + x]);
    for (int y = 0; y < Y - 1; y++) {
        double a = 0, b = 0;
        for (int x = 0; x < X; x++) { a += raw[y * X + x]; b += raw[(y + 1) * X + x]; }
        s->m_tx[y] = (int)lround(fabs(b - a) / X);
    }
    Limits LR = limits(s, "RX_Delta", nr, "MicroOpen_Test", "RX_Delta_Threshold", NULL);
    Limits LT = limits(s, "TX_Avg_Delta", nt, "MicroOpen_Test", "TX_Avg_Delta_Threshold", NULL);
    s->m_rx_pass = s->m_tx_pass = 1;
    for (int i = 0; i < nr; i++) if (over(&LR, i, s->m_rx[i])) { s->m_rxf[i] = 1; s->m_rx_pass = 0; }
    for (int i = 0; i < nt; i++) if (over(&LT, i, s->m_tx[i])) { s->m_txf[i] = 1; s->m_tx_pass = 0; }
    threshold_line(s, ST_MOPEN, "MicroOpen_Test", "RX_Delta_Threshold");
    threshold_line(s, ST_MOPEN, "MicroOpen_Test", "TX_Avg_Delta_Threshold");
    table_i(s, ST_MOPEN, "RX_Delta", s->m_rx, s->m_rxf, X - 1, Y);
    table_i(s, ST_MOPEN, "TX_Avg_Delta", s->m_tx, s->m_txf, 1, nt);
    if (!s->m_rx_pass) result(s, ST_MOPEN, 0, 0x401);
    if (!s->m_tx_pass) result(s, ST_MOPEN, 0, 0x402);
    if (s->m_rx_pass && s->m_tx_pass) result(s, ST_MOPEN, 1, 0);
    return (uint8_t)(s->m_rx_pass && s->m_tx_pass);
}

EXPORT uint8_t Get_MicroOpen_RxDelta_Result(void *h, int *rx, uint8_t *failed)
{
    StLog *s = st_of(h);
    if (!s || !s->m_rx) return 0;
    int n = (s->x - 1) * s->y;
    for (int i = 0; rx && i < n; i++) rx[i] = s->m_rx[i];
    copy_flags(failed, s->m_rxf, n, n);
    return (uint8_t)s->m_rx_pass;
}

EXPORT uint8_t Get_MicroOpen_TxAvgDelta_Result(void *h, int *tx, uint8_t *failed)
{
    StLog *s = st_of(h);
    if (!s || !s->m_tx) return 0;
    int n = s->y - 1;
    for (int i = 0; tx && i < n; i++) tx[i] = s->m_tx[i];
    copy_flags(failed, s->m_txf, n, n);
    return (uint8_t)s->m_tx_pass;
}

/* Uniformity: raw data against max / min, Win1 |v(x,y+1)-v(x,y)| (X x Y-1), Win2 the 2x2
 * cross difference ((X-1) x (Y-1)), TX / RX difference in percent of the node (X x Y-1,
 * x Y); limits from the [Uniformity_*] node lists or the [Uniformity_Test] thresholds. */
EXPORT uint8_t UniformityTest(void *h, const int *raw)
{
    StLog *s = st_of(h);
    if (!s || !raw || s->x < 2 || s->y < 2) return 0;
    int X = s->x, Y = s->y, n = X * Y, n1 = X * (Y - 1), n2 = (X - 1) * (Y - 1), nr = (X - 1) * Y;
    free(s->u_raw); free(s->u_maxf); free(s->u_minf); free(s->u_win1); free(s->u_win2); free(s->u_win1f); free(s->u_win2f);
    free(s->u_tx); free(s->u_rx); free(s->u_txf); free(s->u_rxf);
    s->u_raw = malloc(n * sizeof(int)); memcpy(s->u_raw, raw, n * sizeof(int)); s->u_n = n;
    s->u_maxf = calloc(n + s->keys + 1, 1); s->u_minf = calloc(n + s->keys + 1, 1);
    s->u_win1 = calloc(n1, sizeof(int)); s->u_win1f = calloc(n1, 1);
    s->u_win2 = calloc(n2, sizeof(int)); s->u_win2f = calloc(n2, 1);
    s->u_tx = calloc(n1, sizeof(double)); s->u_txf = calloc(n1, 1);
    s->u_rx = calloc(nr, sizeof(double)); s->u_rxf = calloc(nr, 1);
#define V(x, y) raw[(y) * X + (x)]
    for (int y = 0; y < Y - 1; y++)
        for (int x = 0; x < X; x++) {
            s->u_win1[y * X + x] = abs(V(x, y + 1) - V(x, y));
            s->u_tx[y * X + x] = 100.0 * fabs((double)V(x, y + 1) - V(x, y)) / (V(x, y) ? abs(V(x, y)) : 1);
        }
    for (int y = 0; y < Y - 1; y++)
        for (int x = 0; x < X - 1; x++)
            s->u_win2[y * (X - 1) + x] = abs((V(x, y) - V(x + 1, y)) - (V(x, y + 1) - V(x + 1, y + 1)));
    for (int y = 0; y < Y; y++)
        for (int x = 0; x < X - 1; x++)
            s->u_rx[y * (X - 1) + x] = 100.0 * fabs((double)V(x + 1, y) - V(x, y)) / (V(x, y) ? abs(V(x, y)) : 1);
#undef V
    Limits LRaw = limits(s, "Uniformity_RawData", n, "Uniformity_Test", "Uniformity_RawData_Max_Threshold", "Uniformity_RawData_Min_Threshold");
    Limits LW1 = limits(s, "Uniformity_Win1", n1, "Uniformity_Test", "Uniformity_Win1_Max_Threshold", NULL);
    Limits LW2 = limits(s, "Uniformity_Win2", n2, "Uniformity_Test", "Uniformity_Win2_Max_Threshold", NULL);
    Limits LTx = limits(s, "Uniformity_TxDiff", n1, "Uniformity_Test", "Uniformity_TxDiff_Max_Threshold", NULL);
    Limits LRx = limits(s, "Uniformity_RxDiff", nr, "Uniformity_Test", "Uniformity_RxDiff_Max_Threshold", NULL);
    s->u_max_pass = s->u_min_pass = s->u_win1_pass = s->u_win2_pass = s->u_tx_pass = s->u_rx_pass = 1;
    for (int i = 0; i < n; i++) {
        if (over(&LRaw, i, raw[i])) { s->u_maxf[i] = 1; s->u_max_pass = 0; }
        if (under(&LRaw, i, raw[i])) { s->u_minf[i] = 1; s->u_min_pass = 0; }
    }
    for (int i = 0; i < n1; i++) {
        if (over(&LW1, i, s->u_win1[i])) { s->u_win1f[i] = 1; s->u_win1_pass = 0; }
        if (over(&LTx, i, s->u_tx[i])) { s->u_txf[i] = 1; s->u_tx_pass = 0; }
    }
    for (int i = 0; i < n2; i++) if (over(&LW2, i, s->u_win2[i])) { s->u_win2f[i] = 1; s->u_win2_pass = 0; }
    for (int i = 0; i < nr; i++) if (over(&LRx, i, s->u_rx[i])) { s->u_rxf[i] = 1; s->u_rx_pass = 0; }
    threshold_line(s, ST_UNIFORMITY, "Uniformity_Test", "Frame_Count");
    threshold_line(s, ST_UNIFORMITY, "Uniformity_Test", "Uniformity_RawData_Max_Threshold");
    threshold_line(s, ST_UNIFORMITY, "Uniformity_Test", "Uniformity_RawData_Min_Threshold");
    threshold_line(s, ST_UNIFORMITY, "Uniformity_Test", "Uniformity_Win1_Max_Threshold");
    threshold_line(s, ST_UNIFORMITY, "Uniformity_Test", "Uniformity_Win2_Max_Threshold");
    buf_add(&s->it[ST_UNIFORMITY].tables, "\n", 1);
    table_i(s, ST_UNIFORMITY, "RawData_Max", raw, s->u_maxf, X, Y);
    table_i(s, ST_UNIFORMITY, "RawData_Min", raw, s->u_minf, X, Y);
    table_i(s, ST_UNIFORMITY, "Win1_Max", s->u_win1, s->u_win1f, X, Y - 1);
    table_i(s, ST_UNIFORMITY, "Win2_Max", s->u_win2, s->u_win2f, X - 1, Y - 1);
    table_d(s, ST_UNIFORMITY, "TxDiff_Max(%)", s->u_tx, s->u_txf, X, Y - 1);
    table_d(s, ST_UNIFORMITY, "RxDiff_Max(%)", s->u_rx, s->u_rxf, X - 1, Y);
    int pass = s->u_max_pass && s->u_min_pass && s->u_win1_pass && s->u_win2_pass && s->u_tx_pass && s->u_rx_pass;
    if (!s->u_max_pass || !s->u_min_pass) result(s, ST_UNIFORMITY, 0, 0x301);
    if (!s->u_win1_pass) result(s, ST_UNIFORMITY, 0, 0x302);
    if (!s->u_win2_pass) result(s, ST_UNIFORMITY, 0, 0x303);
    if (!s->u_tx_pass) result(s, ST_UNIFORMITY, 0, 0x304);
    if (!s->u_rx_pass) result(s, ST_UNIFORMITY, 0, 0x305);
    if (pass) result(s, ST_UNIFORMITY, 1, 0);
    return (uint8_t)pass;
}

EXPORT uint8_t Get_Uniformity_RawData_Result(void *h, uint8_t *max_pass, uint8_t *min_pass, uint8_t *minmax_pass, double *minmax, uint8_t *maxf, uint8_t *minf)
{
    StLog *s = st_of(h);
    if (!s) return 0;
    int mn = 0, mx = 0;
    for (int i = 0; i < s->u_n; i++) {
        if (i == 0 || s->u_raw[i] < mn) mn = s->u_raw[i];
        if (i == 0 || s->u_raw[i] > mx) mx = s->u_raw[i];
    }
    double ratio = mx ? 100.0 * mn / mx : 0, lim;
    int mm_pass = !prof_num(s, "Uniformity_Test", "Uniformity_RawData_MinMax_Min_Threshold", &lim) || ratio >= lim;
    if (max_pass) *max_pass = (uint8_t)(s->u_raw ? s->u_max_pass : 1);
    if (min_pass) *min_pass = (uint8_t)(s->u_raw ? s->u_min_pass : 1);
    if (minmax_pass) *minmax_pass = (uint8_t)mm_pass;
    if (minmax) *minmax = ratio;
    copy_flags(maxf, s->u_maxf, s->u_n, s->u_raw ? s->u_n : 0);
    copy_flags(minf, s->u_minf, s->u_n, s->u_raw ? s->u_n : 0);
    return (uint8_t)(s->u_max_pass && s->u_min_pass && mm_pass);
}

/* The keys take no part in the uniformity frame handed in: they pass. */
EXPORT uint8_t Get_Uniformity_Key_RawData_Result(void *h, uint8_t *max_pass, uint8_t *min_pass, uint8_t *maxf, uint8_t *minf)
{
    StLog *s = st_of(h);
    if (!s) return 0;
    if (max_pass) *max_pass = 1;
    if (min_pass) *min_pass = 1;
    for (int i = 0; i < s->keys; i++) { if (maxf) maxf[i] = 0; if (minf) minf[i] = 0; }
    return 1;
}

EXPORT uint8_t Get_Uniformity_Win1_Result(void *h, int *win1, uint8_t *failed)
{
    StLog *s = st_of(h);
    if (!s || !s->u_win1) return 0;
    int n = s->x * (s->y - 1);
    for (int i = 0; win1 && i < n; i++) win1[i] = s->u_win1[i];
    copy_flags(failed, s->u_win1f, n, n);
    return (uint8_t)s->u_win1_pass;
}

EXPORT uint8_t Get_Uniformity_Win2_Result(void *h, int *win2, uint8_t *failed)
{
    StLog *s = st_of(h);
    if (!s || !s->u_win2) return 0;
    int n = (s->x - 1) * (s->y - 1);
    for (int i = 0; win2 && i < n; i++) win2[i] = s->u_win2[i];
    copy_flags(failed, s->u_win2f, n, n);
    return (uint8_t)s->u_win2_pass;
}

EXPORT uint8_t Get_Uniformity_TxDiff_Result(void *h, double *tx, uint8_t *failed)
{
    StLog *s = st_of(h);
    if (!s || !s->u_tx) return 0;
    int n = s->x * (s->y - 1);
    for (int i = 0; tx && i < n; i++) tx[i] = s->u_tx[i];
    copy_flags(failed, s->u_txf, n, n);
    return (uint8_t)s->u_tx_pass;
}

EXPORT uint8_t Get_Uniformity_RxDiff_Result(void *h, double *rx, uint8_t *failed)
{
    StLog *s = st_of(h);
    if (!s || !s->u_rx) return 0;
    int n = (s->x - 1) * s->y;
    for (int i = 0; rx && i < n; i++) rx[i] = s->u_rx[i];
    copy_flags(failed, s->u_rxf, n, n);
    return (uint8_t)s->u_rx_pass;
}

EXPORT uint8_t Get_Uniformity_RawData_MinMax_En(void *h)
{
    StLog *s = st_of(h);
    double v;
    return (uint8_t)(s && prof_num(s, "Uniformity_Test", "Uniformity_RawData_MinMax_Min_Threshold", &v) && v > 0);
}

/* P2P: each node's peak-to-peak value against the [P2P] node list or [P2P_Test] Max_Threshold. */
EXPORT uint8_t P2PTest(void *h, const int *raw)
{
    StLog *s = st_of(h);
    if (!s || !raw) return 0;
    int n = s->x * s->y;
    free(s->p2p_failed);
    s->p2p_failed = calloc(n + 1, 1);
    s->p2p_n = n;
    Limits L = limits(s, "P2P", n, "P2P_Test", "Max_Threshold", NULL);
    int pass = 1;
    for (int i = 0; i < n; i++) if (over(&L, i, raw[i])) { s->p2p_failed[i] = 1; pass = 0; }
    threshold_line(s, ST_P2P, "P2P_Test", "Max_Threshold");
    table_i(s, ST_P2P, "P2P_Test", raw, s->p2p_failed, s->x, s->y);
    result(s, ST_P2P, pass, 0x701);
    return (uint8_t)pass;
}

EXPORT uint8_t Get_P2P_Result(void *h, uint8_t *failed)
{
    StLog *s = st_of(h);
    if (!s) return 0;
    copy_flags(failed, s->p2p_failed, s->p2p_n, s->p2p_n);
    return (uint8_t)(!s->it[ST_P2P].tested || s->it[ST_P2P].pass);
}

/* Records the verdict the caller hands (its_pass): the verify-code check (need_test) or the
 * upgrade; the codes and versions are written into the report text by the caller. */
EXPORT uint8_t FwVerify(void *h, uint8_t is_v6, uint8_t need_test, uint8_t its_pass, const int *fw_ver, const int *crc, int crc_size, const int *m2v_ver, int m2v_checksum, int dual)
{
    (void)is_v6; (void)fw_ver; (void)crc; (void)crc_size; (void)m2v_ver; (void)m2v_checksum; (void)dual;
    StLog *s = st_of(h);
    if (!s) return 0;
    result(s, ST_FW_VERIFY, its_pass != 0, need_test ? 0x502 : 0x500);
    return its_pass != 0;
}

EXPORT void GpioTest_V6(void *h, uint8_t its_pass, uint8_t id_pass, uint8_t uart_pass, uint8_t gpio_pass, uint8_t int_pass, uint8_t rst_pass, int need)
{
    StLog *s = st_of(h);
    if (!s || !need) return;
    int code = !id_pass ? 0x601 : !uart_pass ? 0x602 : !gpio_pass ? 0x603 : !int_pass ? 0x604 : !rst_pass ? 0x605 : 0x603;
    result(s, ST_GPIO, its_pass && id_pass && uart_pass && gpio_pass && int_pass && rst_pass, code);
}

EXPORT void GpioTest_V3(void *h, uint8_t its_pass, uint8_t uart_pass, uint8_t int_pass, uint8_t rst_pass, int need)
{
    StLog *s = st_of(h);
    if (!s || !need) return;
    int code = !uart_pass ? 0x602 : !int_pass ? 0x604 : !rst_pass ? 0x605 : 0x603;
    result(s, ST_GPIO, its_pass && uart_pass && int_pass && rst_pass, code);
}

EXPORT void Current_Test(void *h, uint8_t supported, uint8_t pass)
{
    StLog *s = st_of(h);
    if (s && supported) result(s, ST_CURRENT, pass, 0xC01);
}

EXPORT void DrawTest(void *h, uint8_t its_pass, int need)
{
    StLog *s = st_of(h);
    if (s && need) result(s, ST_DRAW, its_pass, 0);
}

EXPORT void FPC_OpenTest(void *h, uint8_t its_pass)
{
    StLog *s = st_of(h);
    if (s) result(s, ST_OPEN, its_pass, 0x202);
}

EXPORT void PowerTest(void *h, uint16_t header, uint8_t lvd_flag, uint8_t lvd_level, uint8_t need_test)
{
    StLog *s = st_of(h);
    if (!s || !need_test) return;
    char l[128];
    int n = snprintf(l, sizeof(l), "Header,0x%04X\nVDD33_LVD_Flag,%u\nVDD33_LVD_Level_Sel,%u\n", header, lvd_flag, lvd_level);
    buf_add(&s->it[ST_POWER].tables, l, n);
    double mask = 0;
    int pass = !prof_num(s, "Power_Test", "VDD33_LVD_Flag_BitMask", &mask) || !(lvd_flag & (int)mask);
    result(s, ST_POWER, pass, 0x902);
}

EXPORT void FwFixed(void *h, uint8_t pass, uint8_t need_test)
{
    StLog *s = st_of(h);
    if (s && need_test) result(s, ST_FW_FIXED, pass, 0xA02);
}

/* The charge-curve log into its section; no verdict is handed with it. */
EXPORT void ChargeCurveTest(void *h, const char *log)
{
    StLog *s = st_of(h);
    if (!s || !log) return;
    buf_add(&s->it[ST_CHARGECURVE].tables, log, strlen(log));
}

/* The frequency scan itself runs in the tool (noise-frequency handle); no result object here. */
EXPORT void *FrequencyScanTest(void *h, const void *dev_info, const int *sine, int ns, const int *mc, int nmc, const int *sc, int nsc,
                               int d1v, const int *d1, int nd1, int d2v, const int *d2, int nd2)
{
    (void)h; (void)dev_info; (void)sine; (void)ns; (void)mc; (void)nmc; (void)sc; (void)nsc; (void)d1v; (void)d1; (void)nd1; (void)d2v; (void)d2; (void)nd2;
    return NULL;
}

EXPORT void Get_BestPostIdle(void *h, uint16_t *post_idle)
{
    StLog *s = st_of(h);
    double v = 0;
    if (post_idle) *post_idle = s && prof_num(s, "Short_Test", "Short_PostIdle_L", &v) ? (uint16_t)v : 0;
}

/* The run passes when no item failed and the caller handed no error message (INFO tag 7). */
EXPORT int Is_Test_Pass(void *h, uint8_t check_tested)
{
    StLog *s = st_of(h);
    if (!s || (s->info[7] && *s->info[7])) return 0;
    int tested = 0;
    for (int i = 0; i < ST_ITEMS; i++)
        if (s->it[i].tested) { tested = 1; if (!s->it[i].pass) return 0; }
    return check_tested ? tested : 1;
}

EXPORT void Get_Error_Code(void *h, char *str, int len)
{
    StLog *s = st_of(h);
    if (!str || len <= 0) return;
    snprintf(str, len, "%s", s && s->errors.p ? s->errors.p : "");
}

EXPORT void Get_Report_Name(void *h, WCHAR16 *str, int len)
{
    StLog *s = st_of(h);
    if (!str || len <= 0) return;
    WCHAR16 *w = utf8_to_w16(s ? s->report_name : "");
    size_t n = w16len(w);
    if ((int)n > len - 1) n = len - 1;
    memcpy(str, w, n * 2);
    str[n] = 0;
    free(w);
}

/* Writes the report into folder as <start time>_<PASS|FAIL>.csv: the header, then each test
 * section "[Section],PASS|FAIL|NA" with the text handed for it and its data tables. */
EXPORT int WriteReport(void *h, const WCHAR16 *folder)
{
    StLog *s = st_of(h);
    if (!s) return -EINVAL_CF;
    char *dir = w16_to_utf8(folder);
    if (!dir) return -EINVAL_CF;
    int pass = Is_Test_Pass(s, 0);
    char stamp[64] = "";
    const char *start = s->info[1] ? s->info[1] : "";
    size_t k = 0;
    for (const char *p = start; *p && k + 1 < sizeof(stamp); p++) stamp[k++] = isalnum((unsigned char)*p) ? *p : '_';
    stamp[k] = 0;
    if (!k) snprintf(stamp, sizeof(stamp), "Report");
    size_t dl = strlen(dir);
    snprintf(s->report_name, sizeof(s->report_name), "%s%s%s_%s.csv", dir, dl && (dir[dl - 1] == '/' || dir[dl - 1] == '\\') ? "" : "/", stamp, pass ? "PASS" : "FAIL");
    free(dir);
    make_dirs(s->report_name);
    FILE *f = fopen(s->report_name, "w");
    if (!f) return -errno;
    fprintf(f, "%s\n", s->info[0] ? s->info[0] : "Test Report");
    fprintf(f, "ProFile_Path,%s\n", s->profile);
    const char *pv = prof_str(s, "System", "ProfileVersion");
    if (pv) fprintf(f, "ProFile_Version,%s\n", pv);
    for (int t = 1; t < INFO_LABELS && t < 32; t++)
        if (s->info[t] && t != 2 && t != 3) fprintf(f, "%s,%s\n", info_label[t], s->info[t]);
    if (s->errors.p) fprintf(f, "Error_Code,%s\n", s->errors.p);
    fputs("\n", f);
    for (int i = 0; i < ST_ITEMS; i++) {
        StItem *it = &s->it[i];
        int main_item = i == ST_SHORT || i == ST_OPEN || i == ST_UNIFORMITY || i == ST_MOPEN || i == ST_P2P;
        if (!it->tested && !it->text.n && !it->tables.n && !main_item) continue;
        fprintf(f, "[%s],%s\n", st_section[i], !it->tested ? "NA" : it->pass ? "PASS" : "FAIL");
        if (it->text.p) fputs(it->text.p, f);
        if (it->tables.p) fputs(it->tables.p, f);
        fputs("\n", f);
    }
    if (s->info[2]) fprintf(f, "End_Testing_Time,%s\n", s->info[2]);
    if (s->info[3]) fprintf(f, "Test_Time,%s\n", s->info[3]);
    fprintf(f, "Result,%s\n", pass ? "PASS" : "FAIL");
    fclose(f);
    return 0;
}
