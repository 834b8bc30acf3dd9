/* Stand-in for the touch controller itself (the USB HID touch-panel controller the device tools
 * talk to). The Windows HID stand-ins (kernel32 CreateFile/ReadFile/WriteFile, hid, setupapi,
 * cfgmgr32) hand it every output and feature report; it answers from its own settings and memory.
 * Settings: the INI file named by ITS_DEVICE_INI (default touchdev.ini beside this library);
 * memory (flash and mode) persists in ITS_DEVICE_STATE (default <settings>.state). */
#ifndef STUB_TOUCHDEV_H
#define STUB_TOUCHDEV_H
#include <stddef.h>
#include <stdint.h>

typedef struct TdConn TdConn;

/* Device nodes (cfgmgr32 DEVINST values): 1 root hub, 2 USB device, 3 HID interface. */
enum { TD_NODE_HUB = 1, TD_NODE_USB = 2, TD_NODE_HID = 3 };

int td_present(void);
void td_attributes(uint16_t *vid, uint16_t *pid, uint16_t *version);
/* UTF-8 strings owned by the device. */
const char *td_interface_path(void);
const char *td_node_id(int node);
const char *td_product(void);
const char *td_manufacturer(void);
const char *td_serial(void);
int td_node_parent(int node);
int td_node_child(int node);
int td_node_by_id(const char *id);

void td_caps(uint16_t *input_len, uint16_t *output_len, uint16_t *feature_len);

/* NULL when path does not name the device. */
TdConn *td_open(const char *path);
void td_close(TdConn *c);
/* One output report (byte 0 = report ID); returns len or -1. */
int td_write(TdConn *c, const uint8_t *buf, size_t len);
/* Next input report into buf: >0 bytes, 0 on timeout, -1 when *cancel is set or c is closed.
 * timeout_ms < 0 waits without end. */
int td_read(TdConn *c, uint8_t *buf, size_t len, int timeout_ms, volatile int *cancel);
/* Puts a report taken by td_read back at the front of the queue. */
void td_unread(TdConn *c, const uint8_t *buf, size_t len);
/* Wakes the readers of c so they see a cancel. */
void td_wake(TdConn *c);
int td_get_feature(TdConn *c, uint8_t *buf, size_t len);
int td_set_feature(TdConn *c, const uint8_t *buf, size_t len);
int td_get_input_report(TdConn *c, uint8_t *buf, size_t len);
int td_set_num_input_buffers(TdConn *c, unsigned n);
unsigned td_get_num_input_buffers(TdConn *c);
void td_flush(TdConn *c);
#endif
