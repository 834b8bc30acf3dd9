/* Stand-in for the touch controller itself: one USB HID touch-panel controller that answers the
 * commands the device tools send, from its own state. The Windows HID stand-ins (kernel32,
 * hid, setupapi, cfgmgr32) hand it every output and feature report.
 *
 * Settings: INI file named by the ITS_DEVICE_INI environment variable, default touchdev.ini
 * beside this library (sections Device, Panel, Memory, CDC, Touch; see that file); without the
 * file no device is attached. Memory: the flash (what firmware was written to it) and the AP/BL
 * mode persist in ITS_DEVICE_STATE, default the settings path + ".state", so separate processes
 * see the same device. Versions, MCU and protocol come from the firmware's information block in
 * flash (at MappingAddress) once one was written, else from the settings.
 *
 * Framing (report 0x03, 64 bytes): request [03, A3, wlen, rlen, cmd, data...]; a long request
 * (reports 0x07..0x0A) is [id, A3, wlen lo, wlen hi, rlen lo, rlen hi, cmd, data...]. A query
 * (rlen > 0) is answered by input report [03, A3, cmd, rlen, data...]; an answer longer than a
 * report is announced by [03, A4, cmd, len lo, len hi] and read as a feature report. Commands
 * that take time (CDC, CRC, flash, parameters) are acknowledged by [03, A3, cmd, 00, AC].
 * V6 CDC frames are read through feature reports 0x07..0x0A: [id, A3, x lo, x hi, y lo, y hi,
 * int16 LE..., sum]; V3 CDC frames come as input reports [03, A3, E8, rlen, row, col, int16 LE...].
 * Touch frames: report 0x48 while in the reporting mode (see [Touch]). */
#define _GNU_SOURCE
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>
#include <errno.h>
#include <time.h>
#include <pthread.h>
#include <dlfcn.h>
#include <unistd.h>
#include <math.h>
#include "touchdev.h"
#include "sha256.h"

#define EXPORT __attribute__((visibility("default")))

#define IN_LEN 64
#define OUT_LEN 64
#define FEATURE_MAX 4103
#define ACK 0xAC
#define MODE_AP 0x5A
#define MODE_BL 0x55
#define HID_GUID_STR "{4d1e55b2-f16f-11cf-88cb-001111000030}"

/* ---------------------------------------------------------------- settings */

typedef struct { char *sec, *key, *val; } CfgItem;
static CfgItem *cfg;
static size_t ncfg;

static char *trim(char *s)
{
    while (isspace((unsigned char)*s)) s++;
    char *e = s + strlen(s);
    while (e > s && isspace((unsigned char)e[-1])) *--e = 0;
    return s;
}

static int cfg_load(const char *path)
{
    FILE *f = fopen(path, "r");
    if (!f) return 0;
    char line[1024], sec[256] = "";
    while (fgets(line, sizeof(line), f)) {
        char *l = trim(line);
        if (*l == ';' || *l == '#' || !*l) continue;
        if (*l == '[') {
            char *e = strchr(l, ']');
            if (e) *e = 0;
            snprintf(sec, sizeof(sec), "%s", trim(l + 1));
            continue;
        }
        char *eq = strchr(l, '=');
        if (!eq) continue;
        *eq = 0;
        char *v = trim(eq + 1), *c = strchr(v, ';');
        if (c) { *c = 0; v = trim(v); }
        cfg = realloc(cfg, (ncfg + 1) * sizeof(CfgItem));
        cfg[ncfg++] = (CfgItem){ strdup(sec), strdup(trim(l)), strdup(v) };
    }
    fclose(f);
    return 1;
}

static const char *cfg_str(const char *sec, const char *key, const char *def)
{
    for (size_t i = ncfg; i-- > 0;)
        if (!strcasecmp(cfg[i].sec, sec) && !strcasecmp(cfg[i].key, key)) return cfg[i].val;
    return def;
}

static long cfg_int(const char *sec, const char *key, long def)
{
    const char *v = cfg_str(sec, key, NULL);
    return v && *v ? strtol(v, NULL, 0) : def;
}

/* Byte list "0x07,0x00 ..." or "7.0.9": each item in hex when written 0x.., else decimal. */
static int cfg_bytes(const char *sec, const char *key, const char *def, uint8_t *out, int max)
{
    const char *v = cfg_str(sec, key, def);
    int n = 0;
    while (v && *v && n < max) {
        while (*v && (isspace((unsigned char)*v) || *v == ',' || *v == '.')) v++;
        if (!*v) break;
        char *end;
        long x = strtol(v, &end, 0);
        if (end == v) break;
        out[n++] = (uint8_t)x;
        v = end;
    }
    return n;
}

/* ---------------------------------------------------------------- device state */

struct TdConn {
    TdConn *next;
    uint8_t (*q)[IN_LEN];
    unsigned cap, head, count;
    int closed;
};

enum { CDC_NONE, CDC_MUTUAL, CDC_SELF, CDC_KEY, CDC_END };

static struct {
    pthread_mutex_t mu;
    pthread_cond_t cv;
    int init, present;
    struct timespec replug_until;                          /* off the bus until then (mode switch) */
    char ini_path[4096], state_path[4200];
    char path[512], node_id[4][256], product[128], manufacturer[128], serial[64];
    uint16_t vid, pid, ver;
    int v6;
    /* memory */
    uint8_t *flash;
    uint32_t flash_size, mapping_addr, ap_start, ap_end;
    int mode, dirty;
    uint32_t wr_start, wr_end, wr_ptr, pkt_len;
    uint16_t crc;
    uint8_t sha[32];
    /* modes */
    int touch_mode, eng_mode, tuning_mode;
    /* panel */
    int xch, ych, xres, yres, fingers, keys, ics;
    /* replies */
    uint8_t last_reply[IN_LEN];
    uint8_t long_reply[FEATURE_MAX];
    size_t long_len;
    int long_cmd;
    /* cdc */
    int cdc_type;
    unsigned frame_no;
    int16_t *stream;
    size_t stream_len, cursor, part_end[4];
    uint8_t chunk[FEATURE_MAX];
    size_t chunk_len;
    /* charge curve (0x6E): result of the setting, sweeps {start, end, step} (dump, then charge
     * unless sine), steps sent so far, the nine points */
    int cc_result, cc_sweep[2][3], cc_sweeps, cc_done, cc_pos[9][2];
    TdConn *conns;
} D = { PTHREAD_MUTEX_INITIALIZER, PTHREAD_COND_INITIALIZER };

static void emit(const uint8_t *r);

static void lib_dir(char *out, size_t n)
{
    Dl_info info;
    if (dladdr((void *)lib_dir, &info) && info.dli_fname) {
        snprintf(out, n, "%s", info.dli_fname);
        char *e = strrchr(out, '/');
        if (e) { *e = 0; return; }
    }
    snprintf(out, n, ".");
}

static void state_save(void)
{
    if (!D.present || !D.dirty) return;
    char tmp[4300];
    snprintf(tmp, sizeof(tmp), "%s.tmp%d", D.state_path, (int)getpid());
    FILE *f = fopen(tmp, "wb");
    if (!f) return;
    uint32_t hdr[4] = { 0x54534454 /* TDST */, 1, (uint32_t)D.mode, D.flash_size };
    fwrite(hdr, sizeof(hdr), 1, f);
    fwrite(D.flash, 1, D.flash_size, f);
    if (fclose(f) == 0 && rename(tmp, D.state_path) == 0) D.dirty = 0;
    else unlink(tmp);
}

static void state_load(void)
{
    memset(D.flash, 0xFF, D.flash_size);
    D.mode = MODE_AP;
    FILE *f = fopen(D.state_path, "rb");
    if (!f) return;
    uint32_t hdr[4];
    if (fread(hdr, sizeof(hdr), 1, f) == 1 && hdr[0] == 0x54534454 && hdr[1] == 1) {
        D.mode = (int)hdr[2];
        uint32_t n = hdr[3] < D.flash_size ? hdr[3] : D.flash_size;
        if (fread(D.flash, 1, n, f) != n) memset(D.flash, 0xFF, D.flash_size);
    }
    fclose(f);
}

static void at_exit(void)
{
    pthread_mutex_lock(&D.mu);
    state_save();
    pthread_mutex_unlock(&D.mu);
}

static void *touch_thread(void *arg);

/* Called with D.mu held. */
static void dev_init(void)
{
    if (D.init) return;
    D.init = 1;
    const char *ini = getenv("ITS_DEVICE_INI");
    if (ini && *ini) snprintf(D.ini_path, sizeof(D.ini_path), "%s", ini);
    else {
        char dir[4000];
        lib_dir(dir, sizeof(dir));
        snprintf(D.ini_path, sizeof(D.ini_path), "%s/touchdev.ini", dir);
    }
    if (!cfg_load(D.ini_path)) return;
    D.present = 1;
    const char *st = getenv("ITS_DEVICE_STATE");
    if (st && *st) snprintf(D.state_path, sizeof(D.state_path), "%s", st);
    else snprintf(D.state_path, sizeof(D.state_path), "%s.state", D.ini_path);

    D.vid = (uint16_t)cfg_int("Device", "VID", 0x222A);
    D.pid = (uint16_t)cfg_int("Device", "PID", 0x5021);
    D.ver = (uint16_t)cfg_int("Device", "VersionNumber", 0x0100);
    D.v6 = strcasecmp(cfg_str("Device", "Protocol", "V6"), "V3") != 0;
    snprintf(D.product, sizeof(D.product), "%s", cfg_str("Device", "Product", "Touch Controller"));
    snprintf(D.manufacturer, sizeof(D.manufacturer), "%s", cfg_str("Device", "Manufacturer", "Touch Panel"));
    snprintf(D.serial, sizeof(D.serial), "%s", cfg_str("Device", "SerialNumber", "0000000001"));
    snprintf(D.node_id[TD_NODE_HUB], sizeof(D.node_id[0]), "USB\\ROOT_HUB30\\4&1A2B3C4D&0&0");
    snprintf(D.node_id[TD_NODE_USB], sizeof(D.node_id[0]), "USB\\VID_%04X&PID_%04X\\%s", D.vid, D.pid, D.serial);
    snprintf(D.node_id[TD_NODE_HID], sizeof(D.node_id[0]), "HID\\VID_%04X&PID_%04X\\7&2C3D4E5F&0&0000", D.vid, D.pid);
    snprintf(D.path, sizeof(D.path), "\\\\?\\hid#vid_%04x&pid_%04x#7&2c3d4e5f&0&0000#%s", D.vid, D.pid, HID_GUID_STR);

    D.xch = (int)cfg_int("Panel", "XChannels", 40);
    D.ych = (int)cfg_int("Panel", "YChannels", 24);
    D.xres = (int)cfg_int("Panel", "XResolution", 16383);
    D.yres = (int)cfg_int("Panel", "YResolution", 16383);
    D.fingers = (int)cfg_int("Panel", "MaxFingers", 10);
    D.keys = (int)cfg_int("Panel", "Keys", 0);
    D.ics = (int)cfg_int("Panel", "ICCount", 0);

    D.flash_size = (uint32_t)cfg_int("Memory", "FlashSize", 0x40000);
    D.mapping_addr = (uint32_t)cfg_int("Memory", "MappingAddress", 0x4020);
    D.ap_start = (uint32_t)cfg_int("Memory", "APStart", 0x0000);
    D.ap_end = (uint32_t)cfg_int("Memory", "APEnd", 0x1FFFF);
    D.flash = malloc(D.flash_size);
    state_load();
    D.touch_mode = (int)cfg_int("Touch", "StartMode", 0xFF);
    atexit(at_exit);
    if (cfg_int("Touch", "Fingers", 0) > 0 || cfg_int("Touch", "Pen", 0) > 0) {
        pthread_t t;
        pthread_attr_t at;
        pthread_attr_init(&at);
        pthread_attr_setdetachstate(&at, PTHREAD_CREATE_DETACHED);
        pthread_create(&t, &at, touch_thread, NULL);
        pthread_attr_destroy(&at);
    }
}

/* Touch frames: while the controller is in its reporting mode ([Touch] ReportMode, the mode
 * byte of command F0) and [Touch] Fingers > 0 (or Pen > 0), it sends a touch report 0x48 (a pen
 * report 0x0C) every 1/Rate s:
 * groups of 5 bytes [id | tip 0x40, x lo, x hi, y lo, y hi] for each finger, the contact count
 * at byte 61 and a checksum at 63 that makes the 64 bytes sum to zero. The fingers travel on a
 * circle around the panel centre, so the coordinates follow the panel resolution. */
static void *touch_thread(void *arg)
{
    (void)arg;
    long rate = cfg_int("Touch", "Rate", 60), fingers = cfg_int("Touch", "Fingers", 0);
    long pen = cfg_int("Touch", "Pen", 0);
    if (rate < 1) rate = 1;
    if (fingers > 10) fingers = 10;
    unsigned long tick = 0;
    for (;;) {
        usleep(1000000 / rate);
        pthread_mutex_lock(&D.mu);
        if (pen && D.conns && D.mode == MODE_AP && D.touch_mode == cfg_int("Touch", "ReportMode", 0)) {
            /* The pen (report 0x0C): [0C, modes (0x10 in range, 0x01 tip), x lo, x hi, y lo, y hi,
             * pressure lo, hi, x tilt lo, hi, y tilt lo, hi], checksum at 63 making bytes 0..63
             * sum to zero. It stays in range and rests on the panel every other second, drawing
             * the panel's diagonal. */
            uint8_t r[IN_LEN] = { 0x0C };
            unsigned long n = tick / 3;
            int tip = (n / rate) % 2;
            int x = (int)(D.xres * (n % rate) / rate), y = (int)(D.yres * (n % rate) / rate);
            int pressure = tip ? 512 : 0;
            r[1] = (uint8_t)(0x10 | tip);
            r[2] = x & 0xFF; r[3] = (x >> 8) & 0xFF; r[4] = y & 0xFF; r[5] = (y >> 8) & 0xFF;
            r[6] = pressure & 0xFF; r[7] = (pressure >> 8) & 0xFF;
            unsigned sum = 0;
            for (int i = 0; i < 63; i++) sum += r[i];
            r[63] = (uint8_t)(256 - (sum & 0xFF));
            emit(r);
            if (!fingers) tick += 3;
        }
        if (fingers && D.conns && D.mode == MODE_AP && D.touch_mode == cfg_int("Touch", "ReportMode", 0)) {
            uint8_t r[IN_LEN] = { 0x48 };
            for (int f = 0; f < fingers; f++) {
                double a = (tick % 360) * 3.14159265358979 / 180.0 + f * 2 * 3.14159265358979 / fingers;
                int x = D.xres / 2 + (int)(D.xres / 4 * cos(a));
                int y = D.yres / 2 + (int)(D.yres / 4 * sin(a));
                uint8_t *g = r + 1 + 5 * f;
                g[0] = (uint8_t)(f | 0x40);
                g[1] = x & 0xFF; g[2] = (x >> 8) & 0xFF; g[3] = y & 0xFF; g[4] = (y >> 8) & 0xFF;
            }
            r[61] = (uint8_t)fingers;
            unsigned sum = 0;
            for (int i = 0; i < 63; i++) sum += r[i];
            r[63] = (uint8_t)(256 - (sum & 0xFF));
            emit(r);
            tick += 3;
        }
        pthread_mutex_unlock(&D.mu);
    }
    return NULL;
}

/* With D.mu held: the device drops off the bus for [Device] ReplugMs (as a USB controller does
 * when it restarts in another firmware mode); its open handles end and it enumerates again when
 * the time is over. */
static void replug(void)
{
    long ms = cfg_int("Device", "ReplugMs", 300);
    clock_gettime(CLOCK_MONOTONIC, &D.replug_until);
    D.replug_until.tv_sec += ms / 1000;
    D.replug_until.tv_nsec += (ms % 1000) * 1000000L;
    if (D.replug_until.tv_nsec >= 1000000000L) { D.replug_until.tv_sec++; D.replug_until.tv_nsec -= 1000000000L; }
    for (TdConn *c = D.conns; c; c = c->next) { c->closed = 1; c->count = 0; }
    D.conns = NULL;
    pthread_cond_broadcast(&D.cv);
}

static int on_bus(void)
{
    struct timespec now;
    clock_gettime(CLOCK_MONOTONIC, &now);
    return now.tv_sec > D.replug_until.tv_sec || (now.tv_sec == D.replug_until.tv_sec && now.tv_nsec >= D.replug_until.tv_nsec);
}

static int ready(void)
{
    pthread_mutex_lock(&D.mu);
    dev_init();
    int p = D.present && on_bus();
    pthread_mutex_unlock(&D.mu);
    return p;
}

/* ---------------------------------------------------------------- checks */

static uint16_t crc16(const uint8_t *p, size_t n)
{
    uint32_t crc = 0;
    for (size_t i = 0; i < n; i++) {
        crc ^= p[i];
        for (int b = 0; b < 8; b++) crc = (crc & 1) ? (crc >> 1) ^ 0x8408 : crc >> 1;
    }
    return (uint16_t)crc;
}

/* CRC16 of a flash block start..end whose last two bytes hold its own CRC. */
static uint16_t block_crc(uint32_t start, uint32_t end)
{
    if (start >= D.flash_size) return 0;
    if (end >= D.flash_size) end = D.flash_size - 1;
    if (end < start + 2) return 0;
    return crc16(D.flash + start, end - start - 1);
}

/* ---------------------------------------------------------------- input reports */

static void queue_push(TdConn *c, const uint8_t *r)
{
    if (c->count == c->cap) {                  /* full: the oldest report is dropped */
        c->head = (c->head + 1) % c->cap;
        c->count--;
    }
    memcpy(c->q[(c->head + c->count) % c->cap], r, IN_LEN);
    c->count++;
}

/* With D.mu held: one input report to every open handle. */
static void emit(const uint8_t *r)
{
    for (TdConn *c = D.conns; c; c = c->next) queue_push(c, r);
    pthread_cond_broadcast(&D.cv);
}

static void reply(int cmd, const uint8_t *data, int n)
{
    uint8_t r[IN_LEN] = { 0x03, 0xA3, (uint8_t)cmd, (uint8_t)n };
    if (n > IN_LEN - 4) n = IN_LEN - 4;
    if (n > 0) memcpy(r + 4, data, n);
    memcpy(D.last_reply, r, IN_LEN);
    emit(r);
}

static void ack(int cmd)
{
    uint8_t r[IN_LEN] = { 0x03, 0xA3, (uint8_t)cmd, 0x00, ACK };
    memcpy(D.last_reply, r, IN_LEN);
    emit(r);
}

/* ---------------------------------------------------------------- memory mapping */

/* The firmware's information block (at MappingAddress, as the hex file's 0xAC record places
 * it) when the flash holds one. */
static const uint8_t *mapping(void)
{
    if (D.mapping_addr + 128 > D.flash_size) return NULL;
    const uint8_t *m = D.flash + D.mapping_addr;
    if (m[3] == 0xFF && m[4] == 0xFF && m[5] == 0xFF) return NULL;
    return m;
}

static int protocol_version(uint8_t v[3])
{
    const uint8_t *m = mapping();
    if (D.mode == MODE_BL) return cfg_bytes("Device", "BLProtocolVersion", "1.8.3", v, 3);
    if (m) { v[0] = m[5]; v[1] = m[4]; v[2] = m[3]; return 3; }
    return cfg_bytes("Device", "ProtocolVersion", D.v6 ? "6.0.9" : "3.0.12", v, 3);
}

static void mcu_code(uint8_t v[2])
{
    const uint8_t *m = mapping();
    if (m) { v[0] = m[6]; v[1] = m[7]; return; }
    long mcu = strtol(cfg_str("Device", "MCU", "2901"), NULL, 16);
    v[0] = mcu & 0xFF;
    v[1] = (mcu >> 8) & 0xFF;
}

static void firmware_version(uint8_t v[8])
{
    const uint8_t *m = mapping();
    memset(v, 0, 8);
    if (m && D.mode == MODE_AP) { v[0] = m[19]; v[1] = m[18]; v[2] = m[17]; v[3] = m[16]; }
    else cfg_bytes("Device", "FirmwareVersion", "0x07,0x00,0x00,0x01", v, 4);
    cfg_bytes("Device", "CustomerVersion", "0x00,0x00,0x00,0x00", v + 4, 4);
}

/* ---------------------------------------------------------------- CDC frames */

static uint32_t rng(uint32_t *s)
{
    *s = *s * 1103515245u + 12345u;
    return (*s >> 16) & 0x7FFF;
}

/* Builds a new frame of the current CDC type: mutual X*Y nodes (x fastest), then self X and Y
 * channels, or the keys. Values follow the panel: a base level with a gradient over the panel
 * and a little noise that changes from frame to frame. */
static void cdc_capture(void)
{
    int type = D.cdc_type, X = D.xch, Y = D.ych, K = D.keys > 0 ? D.keys : 0;
    if (!D.v6) type = type == 0x03 ? 0x04 : type == 0x04 ? 0x05 : 0x01;   /* V3 types: 3 open, 4 short */
    long base, spread = cfg_int("CDC", "Spread", 120), noise = cfg_int("CDC", "Noise", 8);
    size_t mut = 0, self = 0, key = 0;
    switch (type) {
    case 0x02: base = cfg_int("CDC", "DeltaBase", 0); mut = (size_t)X * Y; self = X + Y; spread = 0; break;
    case 0x03: base = cfg_int("CDC", "KeyBase", 2800); key = K > 0 ? K : 1; break;
    case 0x04: base = cfg_int("CDC", "OpenBase", 2200); mut = (size_t)X * Y; break;
    case 0x05: base = cfg_int("CDC", "ShortBase", 3900); self = X + Y; spread = 0; break;
    case 0x06: base = cfg_int("CDC", "ShortBase", 3900); self = Y; spread = 0; break;   /* V6 short, Y channels */
    default: base = cfg_int("CDC", "RawBase", 3000); mut = (size_t)X * Y; self = X + Y; break;
    }
    free(D.stream);
    D.stream_len = mut + self + key;
    D.stream = calloc(D.stream_len ? D.stream_len : 1, sizeof(int16_t));
    uint32_t seed = 0x1234567u + ++D.frame_no * 7919u;
    size_t k = 0;
    for (int y = 0; y < Y && mut; y++)
        for (int x = 0; x < X; x++)
            D.stream[k++] = (int16_t)(base + spread * (x + y) / (X + Y) + (long)(rng(&seed) % (2 * noise + 1)) - noise);
    for (size_t i = 0; i < self; i++)
        D.stream[k++] = (int16_t)(base + spread * (long)i / (long)(self ? self : 1) + (long)(rng(&seed) % (2 * noise + 1)) - noise);
    for (size_t i = 0; i < key; i++)
        D.stream[k++] = (int16_t)(base + (long)(rng(&seed) % (2 * noise + 1)) - noise);
    D.part_end[CDC_MUTUAL] = mut;
    D.part_end[CDC_SELF] = mut + self;
    D.part_end[CDC_KEY] = mut + self + key;
    D.cursor = 0;
    D.chunk_len = 0;
}

/* F1: a new frame, unless this is the same type asked again right after the mutual part of the
 * frame was read, when the self part of that frame follows. */
static void cdc_init(int type)
{
    int cont = D.stream && D.cdc_type == type && D.cursor > 0 && D.cursor == D.part_end[CDC_MUTUAL] && D.cursor < D.stream_len;
    D.cdc_type = type;
    if (!cont) cdc_capture();
}

#define CC_STEPS_PER_INIT 4
static int le16(const uint8_t *p) { return (int16_t)(p[0] | p[1] << 8); }

/* 0x6E setting: [mode, dump start, end (16 bit), step, post idle, fix charge, charge start, end,
 * step, post idle, fix dump, C-sub X, Y (8 bit), frames, then nine points (row, column; 16 bit,
 * 0-based)]. Sine (fix charge or fix dump -1) sweeps the dump only. Result codes as the
 * charge-curve result: 1 frequency, 2 charge range, 5 position. */
static void curve_setting(const uint8_t *p, int plen)
{
    D.cc_done = 0;
    D.cc_result = plen < 23 + 36 ? 5 : 0;
    if (plen < 23) { D.cc_result = 1; return; }
    D.cc_sweeps = (le16(p + 8) == -1 || le16(p + 17) == -1) ? 1 : 2;
    const uint8_t *sw[2] = { p + 1, p + 10 };
    for (int i = 0; i < D.cc_sweeps; i++) {
        D.cc_sweep[i][0] = le16(sw[i]); D.cc_sweep[i][1] = le16(sw[i] + 2); D.cc_sweep[i][2] = sw[i][4];
        if (!D.cc_result && (D.cc_sweep[i][2] == 0 || D.cc_sweep[i][0] < 0 || D.cc_sweep[i][0] > D.cc_sweep[i][1])) D.cc_result = i ? 2 : 1;
    }
    for (int i = 0; i < 9 && 23 + 4 * i + 4 <= plen; i++) {
        D.cc_pos[i][0] = le16(p + 23 + 4 * i); D.cc_pos[i][1] = le16(p + 25 + 4 * i);
        if (!D.cc_result && (D.cc_pos[i][0] < 0 || D.cc_pos[i][0] >= D.xch || D.cc_pos[i][1] < 0 || D.cc_pos[i][1] >= D.ych)) D.cc_result = 5;
    }
}

/* F1 0x1F: the next steps of the sweeps (at most CC_STEPS_PER_INIT, within one sweep) as a
 * stream of int16: the nine points' maxima of each step, then their averages. A point's charge
 * falls with the sweep value (frequency or charge time) and rises over the panel. */
static void curve_capture(void)
{
    int done = D.cc_done, i = 0, n[2] = { 0, 0 };
    for (int k = 0; k < D.cc_sweeps; k++) n[k] = (D.cc_sweep[k][1] - D.cc_sweep[k][0]) / D.cc_sweep[k][2] + 1;
    if (done >= n[0] + n[1]) done = D.cc_done = 0;
    if (done >= n[0]) { i = 1; done -= n[0]; }
    int steps = n[i] - done < CC_STEPS_PER_INIT ? n[i] - done : CC_STEPS_PER_INIT;
    long base = cfg_int("CDC", "RawBase", 3000), spread = cfg_int("CDC", "Spread", 120), noise = cfg_int("CDC", "Noise", 8);
    free(D.stream);
    D.stream_len = (size_t)steps * 18;
    D.stream = calloc(D.stream_len ? D.stream_len : 1, sizeof(int16_t));
    uint32_t seed = 0x7654321u + ++D.frame_no * 7919u;
    for (int s = 0; s < steps; s++) {
        long f = D.cc_sweep[i][0] + (long)(done + s) * D.cc_sweep[i][2];
        for (int k = 0; k < 9; k++) {
            long avg = base * 100 / (100 + f / 10) + spread * (D.cc_pos[k][0] + D.cc_pos[k][1]) / (D.xch + D.ych);
            D.stream[s * 9 + k] = (int16_t)(avg + (long)(rng(&seed) % (noise + 1)));
            D.stream[steps * 9 + s * 9 + k] = (int16_t)avg;
        }
    }
    D.cc_done += steps;
    D.part_end[CDC_MUTUAL] = D.part_end[CDC_SELF] = D.part_end[CDC_KEY] = D.stream_len;
    D.cursor = 0;
    D.chunk_len = 0;
}

/* Feature report rid of len bytes with the next chunk of the frame. Mutual chunks hold whole
 * rows of X nodes; the header gives the start node (x, y), for self data the channel index. */
static size_t cdc_chunk(uint8_t *out, size_t len, int rid)
{
    memset(out, 0, len);
    out[0] = (uint8_t)rid;
    out[1] = 0xA3;
    if (!D.stream || D.cursor >= D.stream_len || len < 8) return len;
    size_t room = (len - 7) / 2, start = D.cursor, n;
    int X = D.xch > 0 ? D.xch : 1;
    if (start < D.part_end[CDC_MUTUAL]) {
        n = D.part_end[CDC_MUTUAL] - start;
        if (n > room) n = (room / X) * X;
        if (n == 0) n = room;
        out[2] = (start % X) & 0xFF; out[3] = ((start % X) >> 8) & 0xFF;
        out[4] = (start / X) & 0xFF; out[5] = ((start / X) >> 8) & 0xFF;
    } else {
        size_t part = start < D.part_end[CDC_SELF] ? D.part_end[CDC_SELF] : D.part_end[CDC_KEY];
        size_t base = start < D.part_end[CDC_SELF] ? D.part_end[CDC_MUTUAL] : D.part_end[CDC_SELF];
        n = part - start;
        if (n > room) n = room;
        size_t idx = start - base;
        out[2] = idx & 0xFF; out[3] = (idx >> 8) & 0xFF;
    }
    uint8_t sum = 0;
    for (size_t i = 0; i < n; i++) {
        uint16_t v = (uint16_t)D.stream[start + i];
        out[6 + 2 * i] = v & 0xFF;
        out[7 + 2 * i] = v >> 8;
        sum += out[6 + 2 * i] + out[7 + 2 * i];
    }
    out[6 + 2 * n] = sum;
    D.cursor += n;
    return len;
}

/* V3: the current part of the frame (mutual, then self, then keys) streamed as input reports
 * [03, A3, E8, rlen, a, b, int16 LE...] of at most rlen-2 data bytes each; a/b are the row and
 * column of the first mutual node, or the axis (0 X, 1 Y) and channel of the first self value. */
static void cdc_stream_v3(int rlen)
{
    if (!D.stream || D.cursor >= D.stream_len) cdc_capture();
    size_t end = D.cursor < D.part_end[CDC_MUTUAL] ? D.part_end[CDC_MUTUAL]
               : D.cursor < D.part_end[CDC_SELF] ? D.part_end[CDC_SELF] : D.part_end[CDC_KEY];
    int per = (rlen - 2) / 2, X = D.xch > 0 ? D.xch : 1;
    if (per > (IN_LEN - 6) / 2) per = (IN_LEN - 6) / 2;
    if (per < 1) per = 1;
    while (D.cursor < end) {
        uint8_t r[IN_LEN] = { 0x03, 0xA3, 0xE8, (uint8_t)rlen };
        size_t start = D.cursor;
        if (start < D.part_end[CDC_MUTUAL]) { r[4] = (uint8_t)(start / X); r[5] = (uint8_t)(start % X); }
        else if (start < D.part_end[CDC_SELF]) {
            size_t i = start - D.part_end[CDC_MUTUAL];
            r[4] = i < (size_t)D.xch ? 0 : 1;
            r[5] = (uint8_t)(i < (size_t)D.xch ? i : i - D.xch);
        } else r[5] = (uint8_t)(start - D.part_end[CDC_SELF]);
        for (int k = 0; k < per && D.cursor < end; k++, D.cursor++) {
            uint16_t v = (uint16_t)D.stream[D.cursor];
            r[6 + 2 * k] = v & 0xFF;
            r[7 + 2 * k] = v >> 8;
        }
        emit(r);
    }
}

/* ---------------------------------------------------------------- commands */

static int in_flash(uint32_t a) { return a < D.flash_size; }

static uint32_t addr3(const uint8_t *p) { return p[0] | (uint32_t)p[1] << 8 | (uint32_t)p[2] << 16; }

static void flash_write(const uint8_t *data, size_t n)
{
    for (size_t i = 0; i < n; i++, D.wr_ptr++)
        if (in_flash(D.wr_ptr) && D.wr_ptr <= D.wr_end) D.flash[D.wr_ptr] = data[i];
    D.dirty = 1;
}

/* Reply data of a query command (rlen bytes asked). */
static void query(int cmd, const uint8_t *p, int plen, uint8_t *d, int rlen)
{
    memset(d, 0, rlen);
    uint8_t v[64];
    switch (cmd) {
    case 0x20: {                                           /* panel information */
        if (D.v6) {
            uint8_t pi[16] = { D.xres & 0xFF, D.xres >> 8, D.yres & 0xFF, D.yres >> 8,
                               D.xch & 0xFF, D.xch >> 8, D.ych & 0xFF, D.ych >> 8,
                               (uint8_t)D.fingers, (uint8_t)D.keys, (uint8_t)D.ics,
                               (uint8_t)cfg_int("Panel", "ModeSwitchSupport", 0),
                               (uint8_t)cfg_int("Panel", "ReportFormat", 0),
                               (uint8_t)cfg_int("Panel", "DieNum", 1),
                               (uint8_t)cfg_int("Panel", "BlockNumber", 4),
                               (uint8_t)cfg_int("Panel", "PenMode", 0) };
            memcpy(d, pi, rlen < 16 ? rlen : 16);
        } else {
            uint8_t pi[15] = { D.xres & 0xFF, D.xres >> 8, D.yres & 0xFF, D.yres >> 8,
                               (uint8_t)D.xch, (uint8_t)D.ych, (uint8_t)D.fingers, (uint8_t)D.keys,
                               0, 0, 0, (uint8_t)(D.ych - 1), 0, (uint8_t)(D.xch - 1),
                               (uint8_t)cfg_int("Panel", "ModeSwitchSupport", 0) };
            memcpy(d, pi, rlen < 15 ? rlen : 15);
        }
        break;
    }
    case 0x22:                                             /* key information */
        cfg_bytes("Panel", "KeyInfo", "", d, rlen);
        break;
    case 0x25:                                             /* CDC data bytes per node */
        d[0] = 2;
        break;
    case 0x27:                                             /* sensor ID */
        d[0] = 0x5A;
        if (rlen > 1) d[1] = 0xA5;
        if (rlen > 2) d[2] = (uint8_t)cfg_int("Device", "SensorID", 0x01);
        break;
    case 0x28:                                             /* sensor pin map */
        d[0] = 0x5A;
        if (rlen > 1) d[1] = 0xA5;
        if (rlen > 2) d[2] = (uint8_t)cfg_int("Device", "SensorID", 0x01);
        break;
    case 0x2A:
        d[0] = 2;                                          /* UART loop-back answers 2 */
        break;
    case 0x2B:
        d[0] = (uint8_t)cfg_int("Device", "PinLevel", 1);
        break;
    case 0x40:                                             /* firmware and customer version */
    case 0x45:
        firmware_version(v);
        memcpy(d, v, rlen < 8 ? rlen : 8);
        break;
    case 0x42:                                             /* protocol version */
        protocol_version(v);
        memcpy(d, v, rlen < 3 ? rlen : 3);
        break;
    case 0x43:                                             /* core version */
        cfg_bytes("Device", "CoreVersion", "0x29,0x01,0x00,0x00,0x00,0x00,0x00,0x00", d, rlen);
        break;
    case 0x44:                                             /* tuning version */
        cfg_bytes("Device", "TuningVersion", "0x01,0x00,0x00,0x00", d, rlen);
        break;
    case 0x46: {                                           /* customer ID and firmware ID */
        long cust = cfg_int("Device", "CustomerID", 0x0000), fwid = cfg_int("Device", "FirmwareID", 0x0000);
        uint8_t c[4] = { cust & 0xFF, (cust >> 8) & 0xFF, fwid & 0xFF, (fwid >> 8) & 0xFF };
        memcpy(d, c, rlen < 4 ? rlen : 4);
        break;
    }
    case 0x48: {                                           /* HID information: VID, PID */
        uint8_t h[6] = { D.vid & 0xFF, D.vid >> 8, D.pid & 0xFF, D.pid >> 8, D.ver & 0xFF, D.ver >> 8 };
        memcpy(d, h, rlen < 6 ? rlen : 6);
        break;
    }
    case 0x61: {                                           /* MCU kernel version */
        uint8_t k[6];
        mcu_code(k);
        if (D.mode == MODE_BL) {                           /* data flash start, size exponent */
            uint32_t df = (uint32_t)cfg_int("Memory", "DataFlashStart", 0x02C000);
            k[2] = df & 0xFF; k[3] = (df >> 8) & 0xFF; k[4] = (df >> 16) & 0xFF;
            k[5] = (uint8_t)cfg_int("Memory", "FlashSizeExp", 12);
        } else { k[2] = k[3] = k[4] = k[5] = 0; }
        memcpy(d, k, rlen < 6 ? rlen : 6);
        break;
    }
    case 0x62: {                                           /* kernel info: MCU name, module name */
        uint8_t mc[2];
        mcu_code(mc);
        char name[8];
        snprintf(name, sizeof(name), "%02X%02X", mc[1], mc[0]);
        uint8_t k[42] = { 0 };
        memcpy(k, name, 4);
        const char *ver = cfg_str("Device", "MCUVersion", "");
        if (*ver) k[4] = (uint8_t)ver[0];
        uint32_t mm = D.mode == MODE_BL ? 0x004020 : D.mapping_addr;
        k[7] = mm & 0xFF; k[8] = (mm >> 8) & 0xFF; k[9] = (mm >> 16) & 0xFF;
        const char *mod = cfg_str("Device", "ModuleName", "TouchPanel");
        strncpy((char *)k + 10, mod, 18);
        memcpy(d, k, rlen < 42 ? rlen : 42);
        break;
    }
    case 0x65:                                             /* tuning CRC and parameters */
        d[0] = 0; if (rlen > 1) d[1] = 0;
        break;
    case 0x68:                                             /* firmware modes: current, count */
        d[0] = (uint8_t)D.tuning_mode;
        if (rlen > 1) d[1] = 3;
        if (rlen > 2) d[2] = (uint8_t)D.tuning_mode;
        break;
    case 0x6E:                                             /* charge-curve setting: result, steps per CDC initial */
        d[0] = (uint8_t)D.cc_result; if (rlen > 1) d[1] = CC_STEPS_PER_INIT;
        break;
    case 0xC0:                                             /* mode (then per slave IC), busy */
        d[0] = (uint8_t)D.mode;
        for (int i = 1; i <= D.ics && 2 * i < rlen; i++) d[2 * i] = (uint8_t)D.mode;
        if (rlen > 11) d[11] = (uint8_t)cfg_int("Device", "BusyFree", 0x50);
        break;
    case 0xC7: {                                           /* verify code: AP CRC per IC */
        uint16_t crc = block_crc(D.ap_start, D.ap_end);
        for (int i = 0; i + 1 < rlen; i += 2) { d[i] = crc & 0xFF; d[i + 1] = crc >> 8; }
        if (rlen == 4) { d[0] = crc & 0xFF; d[1] = crc >> 8; d[2] = 0; d[3] = 0; }
        break;
    }
    case 0xCA: {                                           /* data checksum */
        uint32_t sum = 0;
        for (uint32_t a = D.ap_start; a <= D.ap_end && a < D.flash_size; a++) sum += D.flash[a];
        for (int i = 0; i < 4 && i < rlen; i++) d[i] = (sum >> (8 * i)) & 0xFF;
        break;
    }
    case 0xCD:                                             /* result of the range check */
        if (rlen >= 32) memcpy(d, D.sha, 32);
        else { d[0] = D.crc & 0xFF; if (rlen > 1) d[1] = D.crc >> 8; }
        break;
    case 0xCF:                                             /* block CRC, high byte first */
        d[0] = D.crc >> 8; if (rlen > 1) d[1] = D.crc & 0xFF;
        break;
    case 0xF0:
        d[0] = (uint8_t)D.touch_mode;
        break;
    case 0xF1:
        d[0] = ACK;
        break;
    default:
        break;
    }
    (void)p; (void)plen;
}

/* Set command (no reply data asked). Returns 1 when the device acknowledges it. */
static int command(int cmd, const uint8_t *p, int plen)
{
    switch (cmd) {
    case 0x60:                                             /* software reset */
        D.touch_mode = (int)cfg_int("Touch", "StartMode", 0xFF);
        state_save();
        return 0;
    case 0x68:                                             /* 55 AA (V6: 5A A5) mode: switch firmware mode */
        if (plen >= 3 && ((p[0] == 0x55 && p[1] == 0xAA) || (p[0] == 0x5A && p[1] == 0xA5))) { D.tuning_mode = p[2]; return 1; }
        return 0;
    case 0xC1:                                             /* to AP mode */
        D.mode = MODE_AP;
        D.dirty = 1;
        state_save();
        replug();
        return 0;
    case 0xC2:                                             /* to boot-loader mode */
        D.mode = MODE_BL;
        D.dirty = 1;
        state_save();
        replug();
        return 0;
    case 0xC4:
    case 0xCC:                                             /* write enable: 5A A5 start end */
        if (plen >= 8 && p[0] == 0x5A && p[1] == 0xA5) {
            D.wr_start = D.wr_ptr = addr3(p + 2);
            D.wr_end = addr3(p + 5);
        } else if (plen >= 2 && p[0] == 0x5A && p[1] == 0xA5) {
            D.wr_start = D.wr_ptr = 0;
            D.wr_end = D.flash_size - 1;
        }
        return 0;
    case 0xC9:                                             /* single write length */
        if (plen >= 2) D.pkt_len = p[0] | p[1] << 8;
        return 0;
    case 0xC3:
    case 0xB0:                                             /* write data at the write pointer */
        flash_write(p, plen);
        return 1;
    case 0xCE: {                                           /* erase: start, sector count */
        if (plen >= 5) {
            uint32_t a = addr3(p);
            uint32_t n = (p[3] | p[4] << 8) * 4096u;
            for (uint32_t i = 0; i < n && in_flash(a + i); i++) D.flash[a + i] = 0xFF;
        } else {
            memset(D.flash, 0xFF, D.flash_size);
        }
        D.dirty = 1;
        return 1;
    }
    case 0xCD: {                                           /* range CRC16, or SHA-256 (sub 2) */
        /* [start, end], or with the V6 sub-option first: [0 CRC16 | 2 SHA-256, start, end] */
        int sha = plen >= 7 && p[0] == 2;
        const uint8_t *a = plen >= 7 ? p + 1 : p;
        if (plen >= 6) {
            uint32_t s = addr3(a), e = addr3(a + 3);
            if (sha) {
                if (e >= D.flash_size) e = D.flash_size - 1;
                sha256(D.flash + s, e >= s ? e - s + 1 : 0, D.sha);
            } else D.crc = block_crc(s, e);
        }
        state_save();
        return 1;
    }
    case 0xCF: {                                           /* CRC of block n of the memory map */
        int blk = plen >= 2 ? p[1] : plen >= 1 ? p[0] : 0;   /* [sub 0, block] */
        uint32_t size = (uint32_t)cfg_int("Memory", "BlockSize", 0x10000);
        D.crc = block_crc(blk * size, blk * size + size - 1);
        return 1;
    }
    case 0xF0:                                             /* mode control: mode, engineer */
        if (plen >= 1) D.touch_mode = p[0];
        if (plen >= 2) D.eng_mode = p[1];
        return 0;
    case 0xF1:                                             /* CDC initial: type (V6 0x1F: charge curve) */
        if (D.v6 && plen >= 1 && p[0] == 0x1F) { if (!D.cc_result) curve_capture(); }
        else cdc_init(plen >= 1 ? p[0] : 0x01);
        return 1;
    case 0xF2:                                             /* next CDC data ready */
        if (!D.stream || D.cursor >= D.stream_len) cdc_capture();
        return 1;
    case 0xF3:                                             /* V3: CDC initial (all nodes) */
        if (!D.v6) { cdc_init(plen >= 1 ? p[0] : 0x02); return 0; }
        return 1;
    case 0x6E:                                             /* charge-curve setting: its result is asked for */
        curve_setting(p, plen);
        return 0;
    case 0x63: case 0x64: case 0x65: case 0x67: case 0x69: case 0x6A: case 0x6B:
    case 0x6C: case 0x6D: case 0x6F:
    case 0x28: case 0x29: case 0x2A: case 0x2B:
        return 1;
    default:
        return 0;
    }
}

/* With D.mu held. */
static void handle_output(const uint8_t *buf, size_t len)
{
    if (len < 2) return;
    int rid = buf[0];
    if (buf[1] != 0xA3) return;                        /* bridge commands: none on this device */
    const uint8_t *p;
    int wlen, rlen;
    if (rid == 0x03) {
        if (len < 5) return;
        wlen = buf[2]; rlen = buf[3]; p = buf + 4;
        if (wlen > (int)len - 4) wlen = (int)len - 4;
    } else {
        if (len < 7) return;
        wlen = buf[2] | buf[3] << 8; rlen = buf[4] | buf[5] << 8; p = buf + 6;
        if (wlen > (int)len - 6) wlen = (int)len - 6;
    }
    if (wlen < 1) return;
    int cmd = p[0];
    if (rlen > 0 && cmd == 0xE8 && !D.v6) { cdc_stream_v3(rlen); return; }
    if (rlen > 0) {
        uint8_t *d = calloc(rlen > 64 ? rlen : 64, 1);
        query(cmd, p + 1, wlen - 1, d, rlen);
        if (rlen + 4 <= IN_LEN) reply(cmd, d, rlen);
        else {                                         /* long answer: fetched as a feature */
            size_t n = (size_t)rlen < sizeof(D.long_reply) ? (size_t)rlen : sizeof(D.long_reply);
            memcpy(D.long_reply, d, n);
            D.long_len = n;
            D.long_cmd = cmd;
            uint8_t r[IN_LEN] = { 0x03, 0xA4, (uint8_t)cmd, rlen & 0xFF, (rlen >> 8) & 0xFF };
            emit(r);
        }
        free(d);
        if (cmd == 0xF1 || cmd == 0xC3) command(cmd, p + 1, wlen - 1);
        return;
    }
    if (command(cmd, p + 1, wlen - 1)) ack(cmd);
}

/* ---------------------------------------------------------------- exports */

EXPORT int td_present(void) { return ready(); }

EXPORT void td_attributes(uint16_t *vid, uint16_t *pid, uint16_t *version)
{
    ready();
    if (vid) *vid = D.vid;
    if (pid) *pid = D.pid;
    if (version) *version = D.ver;
}

EXPORT const char *td_interface_path(void) { return ready() ? D.path : NULL; }
EXPORT const char *td_product(void) { ready(); return D.product; }
EXPORT const char *td_manufacturer(void) { ready(); return D.manufacturer; }
EXPORT const char *td_serial(void) { ready(); return D.serial; }

EXPORT const char *td_node_id(int node)
{
    if (!ready() || node < TD_NODE_HUB || node > TD_NODE_HID) return NULL;
    return D.node_id[node];
}

EXPORT int td_node_parent(int node) { return ready() && node > TD_NODE_HUB && node <= TD_NODE_HID ? node - 1 : 0; }
EXPORT int td_node_child(int node) { return ready() && node >= TD_NODE_HUB && node < TD_NODE_HID ? node + 1 : 0; }

EXPORT int td_node_by_id(const char *id)
{
    if (!ready() || !id) return 0;
    for (int n = TD_NODE_HUB; n <= TD_NODE_HID; n++)
        if (!strcasecmp(id, D.node_id[n])) return n;
    return 0;
}

EXPORT void td_caps(uint16_t *input_len, uint16_t *output_len, uint16_t *feature_len)
{
    if (input_len) *input_len = IN_LEN;
    if (output_len) *output_len = OUT_LEN;
    if (feature_len) *feature_len = FEATURE_MAX;
}

EXPORT TdConn *td_open(const char *path)
{
    if (!path || !ready() || strcasecmp(path, D.path) != 0) return NULL;
    TdConn *c = calloc(1, sizeof(TdConn));
    c->cap = 32;
    c->q = calloc(c->cap, IN_LEN);
    pthread_mutex_lock(&D.mu);
    c->next = D.conns;
    D.conns = c;
    pthread_mutex_unlock(&D.mu);
    return c;
}

/* The connection stays allocated (a reader thread may still hold it); it is only unlinked. */
EXPORT void td_close(TdConn *c)
{
    if (!c) return;
    pthread_mutex_lock(&D.mu);
    for (TdConn **pp = &D.conns; *pp; pp = &(*pp)->next)
        if (*pp == c) { *pp = c->next; break; }
    c->closed = 1;
    c->count = 0;
    if (!D.conns) state_save();
    pthread_cond_broadcast(&D.cv);
    pthread_mutex_unlock(&D.mu);
}

EXPORT int td_write(TdConn *c, const uint8_t *buf, size_t len)
{
    if (!c || !buf || len == 0) return -1;
    pthread_mutex_lock(&D.mu);
    int ok = !c->closed;
    if (ok) handle_output(buf, len);
    pthread_mutex_unlock(&D.mu);
    return ok ? (int)len : -1;
}

EXPORT int td_read(TdConn *c, uint8_t *buf, size_t len, int timeout_ms, volatile int *cancel)
{
    if (!c) return -1;
    struct timespec until;
    clock_gettime(CLOCK_REALTIME, &until);
    if (timeout_ms > 0) {
        until.tv_sec += timeout_ms / 1000;
        until.tv_nsec += (long)(timeout_ms % 1000) * 1000000L;
        if (until.tv_nsec >= 1000000000L) { until.tv_sec++; until.tv_nsec -= 1000000000L; }
    }
    pthread_mutex_lock(&D.mu);
    int r = 0;
    for (;;) {
        if (c->closed || (cancel && *cancel)) { r = -1; break; }
        if (c->count > 0) {
            size_t n = len < IN_LEN ? len : IN_LEN;
            memcpy(buf, c->q[c->head], n);
            c->head = (c->head + 1) % c->cap;
            c->count--;
            r = (int)n;
            break;
        }
        if (timeout_ms == 0) break;
        if (timeout_ms < 0) pthread_cond_wait(&D.cv, &D.mu);
        else if (pthread_cond_timedwait(&D.cv, &D.mu, &until) == ETIMEDOUT) break;
    }
    pthread_mutex_unlock(&D.mu);
    return r;
}

EXPORT void td_unread(TdConn *c, const uint8_t *buf, size_t len)
{
    if (!c) return;
    pthread_mutex_lock(&D.mu);
    if (!c->closed) {
        if (c->count == c->cap) c->count--;
        c->head = (c->head + c->cap - 1) % c->cap;
        memset(c->q[c->head], 0, IN_LEN);
        memcpy(c->q[c->head], buf, len < IN_LEN ? len : IN_LEN);
        c->count++;
    }
    pthread_mutex_unlock(&D.mu);
}

EXPORT void td_wake(TdConn *c)
{
    (void)c;
    pthread_mutex_lock(&D.mu);
    pthread_cond_broadcast(&D.cv);
    pthread_mutex_unlock(&D.mu);
}

EXPORT int td_get_feature(TdConn *c, uint8_t *buf, size_t len)
{
    if (!c || !buf || len < 1) return 0;
    pthread_mutex_lock(&D.mu);
    int ok = !c->closed;
    int rid = buf[0];
    if (ok) {
        memset(buf, 0, len);
        buf[0] = (uint8_t)rid;
        if ((rid == 0x02 || rid == 0x03 || (rid >= 0x07 && rid <= 0x0A)) && D.long_len) {
            /* a long answer: [id, A3, cmd, len, data...] for 02/03, [id, A3, cmd, len lo,
             * len hi, 0, data...] for the long reports */
            size_t off = rid <= 0x03 ? 4 : 6;
            buf[1] = 0xA3;
            if (len > 2) buf[2] = (uint8_t)D.long_cmd;
            if (len > 3) buf[3] = D.long_len & 0xFF;
            if (len > 4 && off == 6) buf[4] = (D.long_len >> 8) & 0xFF;
            if (len > off) memcpy(buf + off, D.long_reply, len - off < D.long_len ? len - off : D.long_len);
            D.long_len = 0;
        } else if (rid == 0x02 || rid == 0x03) {
            memcpy(buf, D.last_reply, len < IN_LEN ? len : IN_LEN);
            buf[0] = (uint8_t)rid;
        } else if (rid >= 0x07 && rid <= 0x0A) {
            cdc_chunk(buf, len, rid);
        } else ok = 0;
    }
    pthread_mutex_unlock(&D.mu);
    return ok;
}

EXPORT int td_set_feature(TdConn *c, const uint8_t *buf, size_t len)
{
    return td_write(c, buf, len) > 0;
}

EXPORT int td_get_input_report(TdConn *c, uint8_t *buf, size_t len)
{
    if (!c || !buf || len < 1) return 0;
    pthread_mutex_lock(&D.mu);
    int ok = !c->closed && buf[0] == 0x03;
    if (ok) memcpy(buf, D.last_reply, len < IN_LEN ? len : IN_LEN);
    pthread_mutex_unlock(&D.mu);
    return ok;
}

EXPORT int td_set_num_input_buffers(TdConn *c, unsigned n)
{
    if (!c || n < 2 || n > 512) return 0;
    pthread_mutex_lock(&D.mu);
    uint8_t (*q)[IN_LEN] = calloc(n, IN_LEN);
    unsigned keep = c->count < n ? c->count : n;
    for (unsigned i = 0; i < keep; i++) memcpy(q[i], c->q[(c->head + c->count - keep + i) % c->cap], IN_LEN);
    free(c->q);
    c->q = q;
    c->cap = n;
    c->head = 0;
    c->count = keep;
    pthread_mutex_unlock(&D.mu);
    return 1;
}

EXPORT unsigned td_get_num_input_buffers(TdConn *c) { return c ? c->cap : 0; }

EXPORT void td_flush(TdConn *c)
{
    if (!c) return;
    pthread_mutex_lock(&D.mu);
    c->count = 0;
    pthread_mutex_unlock(&D.mu);
}
