/* Stand-in helper: declarations shared by the two halves of the CommonFlow stand-in
 * (commonflow.c: device flow; genlog.c: log and report files). */
#ifndef STUB_COMMONFLOW_H
#define STUB_COMMONFLOW_H
#include <stdint.h>

#define EXPORT __attribute__((visibility("default")))
#define EINVAL_CF 22
#define ENOTSUP_CF 95

void cf_log(void *dev, int level, const char *fmt, ...);
int cf_query(void *dev, const uint8_t *w, int wlen, uint8_t *r, int rlen);
int cf_wait_ack(void *dev, uint8_t cmd, uint32_t timeout_ms);
EXPORT int api_update_ts_info(void *dev);
EXPORT int api_get_ic_crc(void *dev, uint8_t final_fw_mode);
#endif
