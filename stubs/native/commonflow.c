/* Stand-in for the maker's native CommonFlow.dll, device part (the entry points of
 * 008 CommonFlow.cs). A device handle keeps the managed I/O callbacks it is given and talks to
 * the touch controller through them (write_then_read, wait_ack): api_update_ts_info reads the
 * controller's versions, mode, panel, sensor ID, IDs and block CRCs into the common info that
 * __<vp>_get_info hands back; api_print_ts_info prints it through the msg callback. The log
 * calls write a real log file. Jobs the managed code runs on its own (firmware update, CDC,
 * painting, C-model, sensor test: the paths chosen by the NoFwUpgradeCommonFlow and
 * NoReportCommonFlow folders) return the failure codes their callers handle. The exported
 * names are the ones the DllImports name. */
#define _GNU_SOURCE
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <stdarg.h>
#include <stdint.h>
#include <ctype.h>
#include <time.h>
#include <pthread.h>
#include "wstr.h"
#include "sha256.h"
#include "commonflow.h"

/* ---------------------------------------------------------------- structures (C# Pack = 1) */

#pragma pack(push, 1)
typedef struct { uint8_t id; uint16_t x, y; } key_v6;
typedef struct { uint8_t mode; uint16_t x_len, y_len; key_v6 keys[50]; } key_info_v6;
/* clicked is bool[50] (U1) in C#, which Mono marshals as 4 bytes per element */
typedef struct { key_info_v6 info; uint32_t clicked[50]; } key_info;
typedef struct { uint8_t mode; uint32_t crc[20]; char mode_str[32]; } ts_ic;
typedef struct {
    uint16_t x_min, y_min, x_max, y_max, pressure_min, pressure_max;
    int16_t x_tilt_min, x_tilt_max, y_tilt_min, y_tilt_max;
    uint16_t pen_x_min, pen_y_min, pen_x_max, pen_y_max;
} screen_info;
typedef struct {
    uint16_t x_resolution, y_resolution, x_ch, y_ch;
    uint8_t max_fingers, key_num, ic_num, support_modes, format, die_num, block_num, pen_modes, pen_format;
    uint16_t pen_x_resolution, pen_y_resolution;
} tp_info_v6;
typedef struct {
    char ic_name[6], mask_ver[2];
    uint32_t mm_addr, min_addr, max_addr;
    char module_name[32], ic_full_name[16];
} kernel_info;
typedef struct {
    uint32_t quirks;
    uint8_t interface;
    uint16_t customer_id, fwid;
    char pen_mode[64];
    uint8_t fw_ver[8], core_ver[8], tuning_ver[4], product_info[8];
    uint8_t dual_usb;
    uint8_t m2v_fw_ver[8];
    uint32_t m2v_checksum;
    struct { uint16_t pid; } sys;
    struct { uint32_t ver; uint8_t flag; } protocol;
    struct { uint16_t header; uint8_t mode; } func;
    struct { uint16_t header; uint8_t id; } sensor;
    ts_ic ic[32];
    screen_info screen;
    tp_info_v6 tp;
    key_info key;
    kernel_info mcu;
    struct { uint16_t pid, vid, rev; } hid;
    struct { uint32_t touch_size, touch_max_cnt, pen_size, pen_max_cnt; } fmt;
    struct { uint16_t header; uint8_t vdd33_lvd_flag, vdd33_lvd_level_sel; } pwr;
} common_info;
typedef struct {
    uint8_t no_retry, no_INT_ack, sw_reset_at_last, sensor_id_mask, bridge_i2c_address, not_change_normal_mode;
    uint32_t wait_ack_delay;
    uint8_t default_format_enabled, algo_byte, contact_byte;
} ts_settings;
#pragma pack(pop)

typedef int (*write_then_read_t)(const uint8_t *w, int wlen, uint8_t *r, int rlen, void *data);
typedef int (*read_in_t)(uint8_t *r, int rlen, uint32_t timeout_ms, void *data);
typedef void (*init_ack_t)(uint32_t timeout_ms, void *data);
typedef int (*wait_ack_t)(uint8_t cmd, uint32_t timeout_ms, void *data);
typedef int (*hw_reset_t)(uint32_t timeout_ms, void *data);
typedef int (*re_enum_t)(uint8_t type, void *data);
typedef void (*delay_ms_t)(uint32_t ms);
typedef void (*msg_t)(int level, const char *str);
typedef void (*mode_switch_notify_t)(uint8_t before, uint8_t is_bl, void *data);

typedef struct {
    write_then_read_t write_then_read;
    read_in_t read_ctrl_in, read_interrupt_in;
    init_ack_t init_ack;
    wait_ack_t wait_ack;
    hw_reset_t hw_reset;
    re_enum_t re_enum;
    delay_ms_t delay_ms;
    msg_t msg;
    write_then_read_t write_then_read_direct;
    mode_switch_notify_t mode_switch_notify;
} ts_callback;

#define DEV_MAGIC 0x43464456u

typedef struct {
    uint32_t magic;
    ts_callback cb;
    void *priv;
    char id[64];
    ts_settings set;
    uint32_t quirks;
    common_info info;
} dev_t_;

/* ---------------------------------------------------------------- log */

static pthread_mutex_t log_mu = PTHREAD_MUTEX_INITIALIZER;
static FILE *log_file;
static int log_level = 3, print_en = 1;
static msg_t last_msg;

EXPORT void set_print_en(uint8_t enable) { print_en = enable != 0; }
EXPORT void set_log_level(int level) { log_level = level; }

EXPORT int set_log_fopen(const WCHAR16 *filename)
{
    char *f = w16_to_utf8(filename);
    pthread_mutex_lock(&log_mu);
    if (log_file) fclose(log_file);
    log_file = f ? fopen(f, "a") : NULL;
    int r = log_file ? 0 : -1;
    pthread_mutex_unlock(&log_mu);
    free(f);
    return r;
}

EXPORT void set_log_fclose(void)
{
    pthread_mutex_lock(&log_mu);
    if (log_file) fclose(log_file);
    log_file = NULL;
    pthread_mutex_unlock(&log_mu);
}

EXPORT void set_log_fwrite(const char *str)
{
    pthread_mutex_lock(&log_mu);
    if (log_file && str) { fputs(str, log_file); fflush(log_file); }
    pthread_mutex_unlock(&log_mu);
}

void cf_log(void *devp, int level, const char *fmt, ...)
{
    dev_t_ *d = devp;
    if (level > log_level) return;
    char text[2048];
    va_list ap;
    va_start(ap, fmt);
    vsnprintf(text, sizeof(text), fmt, ap);
    va_end(ap);
    pthread_mutex_lock(&log_mu);
    if (log_file) { fputs(text, log_file); fflush(log_file); }
    pthread_mutex_unlock(&log_mu);
    msg_t m = d && d->magic == DEV_MAGIC ? d->cb.msg : last_msg;
    if (m) m(level, text);
    else if (print_en) { fputs(text, stdout); fflush(stdout); }
}

/* ---------------------------------------------------------------- device */

static dev_t_ *dev_of(void *h)
{
    dev_t_ *d = h;
    return d && d->magic == DEV_MAGIC ? d : NULL;
}

EXPORT void *ilitek_dev_init(uint8_t interface, const char *id, uint8_t need_update_ts_info, const ts_callback *cb, void *priv)
{
    if (!cb || !cb->write_then_read) return NULL;
    dev_t_ *d = calloc(1, sizeof(dev_t_));
    d->magic = DEV_MAGIC;
    d->cb = *cb;
    d->priv = priv;
    d->info.interface = interface;
    snprintf(d->id, sizeof(d->id), "%s", id ? id : "");
    d->set.sensor_id_mask = 0xFF;
    if (cb->msg) last_msg = cb->msg;
    if (need_update_ts_info && api_update_ts_info(d) < 0) {
        d->magic = 0;
        free(d);
        return NULL;
    }
    return d;
}

EXPORT void ilitek_dev_exit(void *h)
{
    dev_t_ *d = dev_of(h);
    if (!d) return;
    d->magic = 0;
    free(d);
}

EXPORT void ilitek_dev_setting(void *h, const ts_settings *s)
{
    dev_t_ *d = dev_of(h);
    if (d && s) d->set = *s;
}

EXPORT void ilitek_dev_set_sys_info(void *h, const uint16_t *sys)
{
    dev_t_ *d = dev_of(h);
    if (d && sys) d->info.sys.pid = *sys;
}

EXPORT void ilitek_dev_set_quirks(void *h, uint32_t quirks)
{
    dev_t_ *d = dev_of(h);
    if (d) d->info.quirks = d->quirks = quirks;
}

EXPORT void ilitek_dev_bind_callback(void *h, const ts_callback *cb)
{
    dev_t_ *d = dev_of(h);
    if (!d || !cb) return;
    d->cb = *cb;
    if (cb->msg) last_msg = cb->msg;
}

/* One command to the controller: payload w (command first), reply data into r. */
int cf_query(void *h, const uint8_t *w, int wlen, uint8_t *r, int rlen)
{
    dev_t_ *d = dev_of(h);
    if (!d) return -EINVAL_CF;
    int ret = d->cb.write_then_read(w, wlen, r, rlen, d->priv);
    if (ret < 0) cf_log(d, 0, "[CommonFlow] command 0x%02X failed (%d)\n", w[0], ret);
    return ret;
}

int cf_wait_ack(void *h, uint8_t cmd, uint32_t timeout_ms)
{
    dev_t_ *d = dev_of(h);
    if (!d) return -EINVAL_CF;
    if (!d->cb.wait_ack) return 0;
    return d->cb.wait_ack(cmd, timeout_ms, d->priv);
}

static int q1(dev_t_ *d, uint8_t cmd, uint8_t *r, int rlen)
{
    uint8_t w[1] = { cmd };
    return cf_query(d, w, 1, r, rlen);
}

EXPORT int api_update_ts_info(void *h)
{
    dev_t_ *d = dev_of(h);
    if (!d) return -EINVAL_CF;
    common_info *in = &d->info;
    uint8_t b[64];
    int ret;

    memset(b, 0, sizeof(b));
    if ((ret = q1(d, 0x42, b, 3)) < 0) return ret;
    in->protocol.ver = (uint32_t)b[0] << 16 | (uint32_t)b[1] << 8 | b[2];
    in->protocol.flag = b[0] == 6 ? 6 : b[0] == 3 ? 3 : (b[0] == 1 && b[1] > 7) ? 6 : 3;
    int v6 = in->protocol.flag == 6;

    memset(b, 0, sizeof(b));
    if ((ret = q1(d, 0xC0, b, 1)) < 0) return ret;
    in->ic[0].mode = b[0];
    snprintf(in->ic[0].mode_str, sizeof(in->ic[0].mode_str), "%s", b[0] == 0x5A ? "AP" : b[0] == 0x55 ? "BL" : "UNKNOWN");

    memset(b, 0, sizeof(b));
    if ((ret = q1(d, 0x40, b, 8)) < 0) return ret;
    memcpy(in->fw_ver, b, 8);

    uint32_t major = in->protocol.ver >> 16;
    int kernel_info = (major == 6 && in->protocol.ver >= 0x060009) || (major == 1 && in->protocol.ver >= 0x010803);
    memset(b, 0, sizeof(b));
    if (kernel_info && v6) {
        if ((ret = q1(d, 0x62, b, 42)) < 0) return ret;
        memcpy(in->mcu.ic_name, b, 5);
        in->mcu.mm_addr = b[7] | (uint32_t)b[8] << 8 | (uint32_t)b[9] << 16;
        memcpy(in->mcu.module_name, b + 10, 18);
        char name[8] = { 0 };
        memcpy(name, b, 5);
        snprintf(in->mcu.ic_full_name, sizeof(in->mcu.ic_full_name), "ILI%s", name);
    } else {
        if ((ret = q1(d, 0x61, b, 6)) < 0) return ret;
        snprintf(in->mcu.ic_name, sizeof(in->mcu.ic_name), "%02X%02X", b[1], b[0]);
        snprintf(in->mcu.ic_full_name, sizeof(in->mcu.ic_full_name), "ILI%02X%02X", b[1], b[0]);
    }

    if (in->ic[0].mode != 0x5A) return 0;              /* the rest is answered in AP mode only */

    memset(b, 0, sizeof(b));
    if ((ret = q1(d, 0x43, b, 8)) < 0) return ret;
    memcpy(in->core_ver, b, 8);
    if (v6) {
        memset(b, 0, sizeof(b));
        if (q1(d, 0x44, b, 4) >= 0) memcpy(in->tuning_ver, b, 4);
    }

    memset(b, 0, sizeof(b));
    if ((ret = q1(d, 0x20, b, v6 ? 16 : 15)) < 0) return ret;
    tp_info_v6 *tp = &in->tp;
    memset(tp, 0, sizeof(*tp));
    tp->x_resolution = b[0] | b[1] << 8;
    tp->y_resolution = b[2] | b[3] << 8;
    if (v6) {
        tp->x_ch = b[4] | b[5] << 8;
        tp->y_ch = b[6] | b[7] << 8;
        tp->max_fingers = b[8]; tp->key_num = b[9]; tp->ic_num = b[10]; tp->support_modes = b[11];
        tp->format = b[12]; tp->die_num = b[13]; tp->block_num = b[14]; tp->pen_modes = b[15];
    } else {
        tp->x_ch = b[4]; tp->y_ch = b[5]; tp->max_fingers = b[6]; tp->key_num = b[7];
        tp->support_modes = b[14]; tp->block_num = 1;
    }
    in->screen.x_max = tp->x_resolution;
    in->screen.y_max = tp->y_resolution;
    in->fmt.touch_size = 5;
    in->fmt.touch_max_cnt = tp->max_fingers;

    if (tp->key_num > 0) {
        int n = 5 + 5 * tp->key_num;
        uint8_t *k = calloc(n > 64 ? n : 64, 1);
        if (q1(d, 0x22, k, n) >= 0) {
            in->key.info.mode = k[0];
            in->key.info.x_len = k[1] << 8 | k[2];
            in->key.info.y_len = k[3] << 8 | k[4];
            for (int i = 0; i < tp->key_num && i < 50; i++) {
                in->key.info.keys[i].id = k[5 + 5 * i];
                in->key.info.keys[i].x = k[6 + 5 * i] << 8 | k[7 + 5 * i];
                in->key.info.keys[i].y = k[8 + 5 * i] << 8 | k[9 + 5 * i];
            }
        }
        free(k);
    }

    memset(b, 0, sizeof(b));
    if (q1(d, 0x27, b, 3) >= 0) {
        in->sensor.header = (uint16_t)(b[0] << 8 | b[1]);
        in->sensor.id = b[2] & d->set.sensor_id_mask;
    }
    memset(b, 0, sizeof(b));
    if (q1(d, 0x46, b, 4) >= 0) {
        in->customer_id = b[0] | b[1] << 8;
        in->fwid = b[2] | b[3] << 8;
    }
    memset(b, 0, sizeof(b));
    if (q1(d, 0x48, b, 6) >= 0) {
        in->hid.vid = b[0] | b[1] << 8;
        in->hid.pid = b[2] | b[3] << 8;
        in->hid.rev = b[4] | b[5] << 8;
    }
    memset(b, 0, sizeof(b));
    if (v6 && q1(d, 0x68, b, 3) >= 0) {
        in->func.header = 0x55AA;
        in->func.mode = b[0];
    }
    return api_get_ic_crc(d, 0);
}

/* CRC of each flash block, through the block CRC command (0xCF: run, ack, read). */
EXPORT int api_get_ic_crc(void *h, uint8_t final_fw_mode)
{
    (void)final_fw_mode;
    dev_t_ *d = dev_of(h);
    if (!d) return -EINVAL_CF;
    int blocks = d->info.tp.block_num;
    if (blocks > 20) blocks = 20;
    for (int i = 0; i < blocks; i++) {
        uint8_t run[3] = { 0xCF, 0x00, (uint8_t)i }, rd[2] = { 0xCF, 0x01 }, crc[2] = { 0 };
        int ret;
        if ((ret = cf_query(d, run, 3, NULL, 0)) < 0) return ret;
        if ((ret = cf_wait_ack(d, 0xCF, 5000)) < 0) return ret;
        if ((ret = cf_query(d, rd, 2, crc, 2)) < 0) return ret;
        d->info.ic[0].crc[i] = (uint32_t)crc[0] << 8 | crc[1];
    }
    return 0;
}

EXPORT void __ilitek_get_info(void *h, common_info *out)
{
    dev_t_ *d = dev_of(h);
    if (d && out) *out = d->info;
}

EXPORT void api_print_ts_info(void *h)
{
    dev_t_ *d = dev_of(h);
    if (!d) return;
    common_info *in = &d->info;
    cf_log(d, 3, "[Protocol Version] %u.%u.%u (V%u)\n", in->protocol.ver >> 16 & 0xFF, in->protocol.ver >> 8 & 0xFF, in->protocol.ver & 0xFF, in->protocol.flag);
    cf_log(d, 3, "[IC] %s, mode %s\n", in->mcu.ic_full_name, in->ic[0].mode_str);
    cf_log(d, 3, "[Firmware Version] %02X.%02X.%02X.%02X.%02X.%02X.%02X.%02X\n", in->fw_ver[0], in->fw_ver[1], in->fw_ver[2], in->fw_ver[3], in->fw_ver[4], in->fw_ver[5], in->fw_ver[6], in->fw_ver[7]);
    if (in->ic[0].mode != 0x5A) return;
    cf_log(d, 3, "[Core Version] %02X.%02X.%02X.%02X.%02X.%02X.%02X.%02X\n", in->core_ver[0], in->core_ver[1], in->core_ver[2], in->core_ver[3], in->core_ver[4], in->core_ver[5], in->core_ver[6], in->core_ver[7]);
    cf_log(d, 3, "[Panel] X channel %u, Y channel %u, X resolution %u, Y resolution %u, fingers %u, keys %u\n", in->tp.x_ch, in->tp.y_ch, in->tp.x_resolution, in->tp.y_resolution, in->tp.max_fingers, in->tp.key_num);
    cf_log(d, 3, "[Sensor ID] 0x%02X, [Customer ID] 0x%04X, [FWID] 0x%04X\n", in->sensor.id, in->customer_id, in->fwid);
    for (int i = 0; i < in->tp.block_num && i < 20; i++) cf_log(d, 3, "[Block %d CRC] 0x%04X\n", i, in->ic[0].crc[i]);
}

/* No second (M2V) controller answers on this connection: nothing is read. */
EXPORT void api_read_m2v_info(void *h) { (void)h; }
EXPORT void api_read_then_print_m2v_info(void *h) { (void)h; }

/* Reading the MP result block is left to the managed flow: failure code. */
EXPORT int api_read_mp_result(void *h) { return dev_of(h) ? -ENOTSUP_CF : -EINVAL_CF; }
EXPORT void api_decode_mp_result(void *h) { (void)h; }

EXPORT void rectify_ic_name(char *name, int size)
{
    if (!name || size <= 0) return;
    size_t n = strnlen(name, size);
    while (n > 0 && (name[n - 1] == ' ' || name[n - 1] == '\0')) name[--n] = 0;
}

EXPORT uint8_t is_29xx(void *h)
{
    dev_t_ *d = dev_of(h);
    return d && !strncmp(d->info.mcu.ic_name, "29", 2);
}

EXPORT void get_sha256(uint32_t start, uint32_t end, const uint8_t *buf, uint32_t size, uint8_t *out)
{
    if (!out) return;
    if (!buf || start >= size || end < start) { memset(out, 0, 32); return; }
    if (end >= size) end = size - 1;
    sha256(buf + start, end - start + 1, out);
}

/* ---------------------------------------------------------------- update */

#define UPD_MAGIC 0x43465550u
typedef struct { uint32_t magic; void *dev; void *cb[5]; void *priv; uint8_t setting[16]; } upd_t;

EXPORT void *ilitek_update_init(void *dev, uint8_t need_update_ts_info, const void *cb, void *priv)
{
    if (need_update_ts_info && dev_of(dev)) api_update_ts_info(dev);
    upd_t *u = calloc(1, sizeof(upd_t));
    u->magic = UPD_MAGIC;
    u->dev = dev;
    if (cb) memcpy(u->cb, cb, sizeof(u->cb));
    u->priv = priv;
    return u;
}

EXPORT void ilitek_update_exit(void *h)
{
    upd_t *u = h;
    if (u && u->magic == UPD_MAGIC) { u->magic = 0; free(u); }
}

EXPORT void ilitek_update_setting(void *h, const uint8_t *setting)
{
    upd_t *u = h;
    if (u && u->magic == UPD_MAGIC && setting) memcpy(u->setting, setting, 12);
}

/* The firmware update runs through the managed flow (NoFwUpgradeCommonFlow); here it fails. */
EXPORT int ilitek_update_load_fw(void *h, const WCHAR16 *name)
{
    upd_t *u = h;
    (void)name;
    if (!u || u->magic != UPD_MAGIC) return -EINVAL_CF;
    cf_log(u->dev, 0, "[CommonFlow] firmware update is run by the tool's own flow (NoFwUpgradeCommonFlow)\n");
    return -ENOTSUP_CF;
}

EXPORT int ilitek_update_start(void *h)
{
    upd_t *u = h;
    if (!u || u->magic != UPD_MAGIC) return -EINVAL_CF;
    return -ENOTSUP_CF;
}

/* ---------------------------------------------------------------- CDC, C-model, report, sensor test */

/* These sessions are created so their callers can release them, but their work runs through the
 * managed flows; each working call returns a failure code. */
#define SES_MAGIC 0x43465353u
typedef struct { uint32_t magic; void *dev; } ses_t;

static void *ses_new(void *dev) { ses_t *s = calloc(1, sizeof(ses_t)); s->magic = SES_MAGIC; s->dev = dev; return s; }
static int ses_ok(void *h) { ses_t *s = h; return s && s->magic == SES_MAGIC; }
static void ses_free(void *h) { if (ses_ok(h)) { ((ses_t *)h)->magic = 0; free(h); } }

EXPORT void *cdc_init(void *dev, uint8_t need_update, const void *cb, void *priv)
{
    (void)cb; (void)priv;
    if (!dev_of(dev)) return NULL;
    if (need_update) api_update_ts_info(dev);
    return ses_new(dev);
}
EXPORT void cdc_exit(void *h) { ses_free(h); }
EXPORT void cdc_set_data_length(void *h, uint16_t len) { (void)h; (void)len; }
EXPORT int cdc_prepare(void *h) { return ses_ok(h) ? -ENOTSUP_CF : -EINVAL_CF; }
EXPORT int cdc_unprepare(void *h) { return ses_ok(h) ? 0 : -EINVAL_CF; }
EXPORT int cdc_get_grid(void *h, void *setting) { (void)setting; return ses_ok(h) ? -ENOTSUP_CF : -EINVAL_CF; }
EXPORT void cdc_reset_grid(void *h) { (void)h; }
EXPORT void cdc_free(void *setting) { (void)setting; }

EXPORT void *c_model_init(void *dev, const void *cb, void *priv) { (void)cb; (void)priv; return dev_of(dev) ? ses_new(dev) : NULL; }
EXPORT void c_model_exit(void *h) { ses_free(h); }
EXPORT void c_model_setting(void *h, const void *setting) { (void)h; (void)setting; }
EXPORT int c_model_start(void *h) { return ses_ok(h) ? -ENOTSUP_CF : -EINVAL_CF; }
EXPORT int c_model_stop(void *h) { return ses_ok(h) ? 0 : -EINVAL_CF; }
EXPORT int __c_model_prepare(void *h) { return ses_ok(h) ? -ENOTSUP_CF : -EINVAL_CF; }
EXPORT void __c_model_packets_in(void *h, uint32_t len, const uint8_t *buf, uint8_t need_time_tag) { (void)h; (void)len; (void)buf; (void)need_time_tag; }

EXPORT int ilitek_report_update(void *h, void *report) { (void)report; return dev_of(h) ? -ENOTSUP_CF : -EINVAL_CF; }

EXPORT void *ilitek_sensortest_init(void *dev, uint8_t need_update, const void *st_cb, const void *cdc_cb, const void *fw_cb, void *priv)
{
    (void)st_cb; (void)cdc_cb; (void)fw_cb; (void)priv;
    if (!dev_of(dev)) return NULL;
    if (need_update) api_update_ts_info(dev);
    return ses_new(dev);
}
EXPORT void ilitek_sensortest_exit(void *h) { ses_free(h); }
EXPORT void ilitek_sensortest_setting(void *h, const void *setting) { (void)h; (void)setting; }
EXPORT int ilitek_sensortest_load_profile(void *h, const WCHAR16 *name) { (void)name; return ses_ok(h) ? -ENOTSUP_CF : -EINVAL_CF; }
EXPORT int ilitek_sensortest_start(void *h) { return ses_ok(h) ? -ENOTSUP_CF : -EINVAL_CF; }
