/* Stand-in for Windows hid.dll: the HidD_/HidP_ calls on a handle of the touch-controller
 * device (opened through the kernel32 stand-in), answered by the device stand-in. */
#include <stdlib.h>
#include <string.h>
#include <stdint.h>
#include <errno.h>
#include "wstr.h"
#include "handles.h"
#include "touchdev.h"

#define EXPORT __attribute__((visibility("default")))
#define ERROR_INVALID_HANDLE 6
#define ERROR_INVALID_PARAMETER 87
#define ERROR_INSUFFICIENT_BUFFER 122
#define ERROR_GEN_FAILURE 31
#define HIDP_STATUS_SUCCESS 0x00110000
#define HIDP_STATUS_INVALID_PREPARSED_DATA 0xC0110001

typedef struct { uint32_t d1; uint16_t d2, d3; uint8_t d4[8]; } GUID;
typedef struct { uint32_t Size; uint16_t VendorID, ProductID, VersionNumber; } HIDD_ATTRIBUTES;
typedef struct {
    uint16_t Usage, UsagePage, InputReportByteLength, OutputReportByteLength, FeatureReportByteLength;
    uint16_t Reserved[17];
    uint16_t NumberLinkCollectionNodes, NumberInputButtonCaps, NumberInputValueCaps, NumberInputDataIndices;
    uint16_t NumberOutputButtonCaps, NumberOutputValueCaps, NumberOutputDataIndices;
    uint16_t NumberFeatureButtonCaps, NumberFeatureValueCaps, NumberFeatureDataIndices;
} HIDP_CAPS;

#define PREPARSED_MAGIC 0x48494450u

typedef struct { uint32_t magic; uint16_t in, out, feature; } Preparsed;

static TdConn *conn_of(intptr_t h)
{
    StubDev *d = stub_handle_obj(h, STUB_H_DEVICE);
    if (!d) { errno = ERROR_INVALID_HANDLE; return NULL; }
    return d->conn;
}

EXPORT void HidD_GetHidGuid(GUID *g)
{
    static const GUID hid = { 0x4D1E55B2, 0xF16F, 0x11CF, { 0x88, 0xCB, 0x00, 0x11, 0x11, 0x00, 0x00, 0x30 } };
    if (g) *g = hid;
}

EXPORT int HidD_GetAttributes(intptr_t h, HIDD_ATTRIBUTES *a)
{
    if (!conn_of(h) || !a) return 0;
    a->Size = sizeof(*a);
    td_attributes(&a->VendorID, &a->ProductID, &a->VersionNumber);
    return 1;
}

EXPORT int HidD_GetPreparsedData(intptr_t h, Preparsed **pp)
{
    if (!conn_of(h) || !pp) return 0;
    Preparsed *p = calloc(1, sizeof(Preparsed));
    p->magic = PREPARSED_MAGIC;
    td_caps(&p->in, &p->out, &p->feature);
    *pp = p;
    return 1;
}

EXPORT int HidD_FreePreparsedData(Preparsed *p)
{
    if (!p || p->magic != PREPARSED_MAGIC) return 0;
    p->magic = 0;
    free(p);
    return 1;
}

EXPORT uint32_t HidP_GetCaps(Preparsed *p, HIDP_CAPS *caps)
{
    if (!p || p->magic != PREPARSED_MAGIC || !caps) return HIDP_STATUS_INVALID_PREPARSED_DATA;
    memset(caps, 0, sizeof(*caps));
    caps->UsagePage = 0xFF00;
    caps->Usage = 0x01;
    caps->InputReportByteLength = p->in;
    caps->OutputReportByteLength = p->out;
    caps->FeatureReportByteLength = p->feature;
    caps->NumberLinkCollectionNodes = 1;
    caps->NumberInputValueCaps = caps->NumberOutputValueCaps = caps->NumberFeatureValueCaps = 1;
    caps->NumberInputDataIndices = caps->NumberOutputDataIndices = caps->NumberFeatureDataIndices = 1;
    return HIDP_STATUS_SUCCESS;
}

EXPORT int HidD_GetFeature(intptr_t h, uint8_t *buf, uint32_t len)
{
    TdConn *c = conn_of(h);
    if (!c) return 0;
    if (!buf || len == 0) { errno = ERROR_INVALID_PARAMETER; return 0; }
    if (!td_get_feature(c, buf, len)) { errno = ERROR_GEN_FAILURE; return 0; }
    return 1;
}

EXPORT int HidD_SetFeature(intptr_t h, const uint8_t *buf, uint32_t len)
{
    TdConn *c = conn_of(h);
    if (!c) return 0;
    if (!buf || len == 0) { errno = ERROR_INVALID_PARAMETER; return 0; }
    if (!td_set_feature(c, buf, len)) { errno = ERROR_GEN_FAILURE; return 0; }
    return 1;
}

EXPORT int HidD_SetOutputReport(intptr_t h, const uint8_t *buf, uint32_t len)
{
    TdConn *c = conn_of(h);
    if (!c) return 0;
    if (!buf || len == 0) { errno = ERROR_INVALID_PARAMETER; return 0; }
    if (td_write(c, buf, len) < 0) { errno = ERROR_GEN_FAILURE; return 0; }
    return 1;
}

EXPORT int HidD_GetInputReport(intptr_t h, uint8_t *buf, uint32_t len)
{
    TdConn *c = conn_of(h);
    if (!c) return 0;
    if (!buf || len == 0) { errno = ERROR_INVALID_PARAMETER; return 0; }
    if (!td_get_input_report(c, buf, len)) { errno = ERROR_GEN_FAILURE; return 0; }
    return 1;
}

static int put_string(const char *s, void *buf, uint32_t len)
{
    if (!s) { errno = ERROR_GEN_FAILURE; return 0; }
    WCHAR16 *w = utf8_to_w16(s);
    size_t bytes = (w16len(w) + 1) * 2;
    if (!buf || len < 2) { free(w); errno = ERROR_INSUFFICIENT_BUFFER; return 0; }
    if (bytes > len) { bytes = len & ~1u; w[bytes / 2 - 1] = 0; }
    memcpy(buf, w, bytes);
    free(w);
    return 1;
}

EXPORT int HidD_GetProductString(intptr_t h, void *buf, uint32_t len)
{
    return conn_of(h) ? put_string(td_product(), buf, len) : 0;
}

EXPORT int HidD_GetManufacturerString(intptr_t h, void *buf, uint32_t len)
{
    return conn_of(h) ? put_string(td_manufacturer(), buf, len) : 0;
}

EXPORT int HidD_GetSerialNumberString(intptr_t h, void *buf, uint32_t len)
{
    return conn_of(h) ? put_string(td_serial(), buf, len) : 0;
}

EXPORT int HidD_SetNumInputBuffers(intptr_t h, uint32_t n)
{
    TdConn *c = conn_of(h);
    if (!c) return 0;
    if (!td_set_num_input_buffers(c, n)) { errno = ERROR_INVALID_PARAMETER; return 0; }
    return 1;
}

EXPORT int HidD_GetNumInputBuffers(intptr_t h, uint32_t *n)
{
    TdConn *c = conn_of(h);
    if (!c || !n) return 0;
    *n = td_get_num_input_buffers(c);
    return 1;
}

EXPORT int HidD_FlushQueue(intptr_t h)
{
    TdConn *c = conn_of(h);
    if (!c) return 0;
    td_flush(c);
    return 1;
}
