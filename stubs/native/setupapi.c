/* Stand-in for Windows setupapi.dll: device information sets over the device tree of the
 * touch-controller stand-in (root hub, the USB device, its HID interface), so SetupDi
 * enumeration finds the controller's HID interface path, instance IDs and properties. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <stdint.h>
#include <errno.h>
#include "wstr.h"
#include "touchdev.h"

#define EXPORT __attribute__((visibility("default")))
#define ERROR_INVALID_DATA 13
#define ERROR_INVALID_PARAMETER 87
#define ERROR_INSUFFICIENT_BUFFER 122
#define ERROR_NO_MORE_ITEMS 259
#define ERROR_NOT_FOUND 1168
#define ERROR_INVALID_USER_BUFFER 1784
#define ERROR_INVALID_HANDLE 6
#define ERROR_INVALID_CLASS 0xE0000209

#define DIGCF_PRESENT 0x02
#define DIGCF_ALLCLASSES 0x04
#define DIGCF_DEVICEINTERFACE 0x10

#define REG_SZ 1
#define REG_DWORD 4
#define REG_MULTI_SZ 7
#define DEVPROP_TYPE_STRING 0x12
#define DEVPROP_TYPE_STRING_LIST 0x2012

typedef struct { uint32_t d1; uint16_t d2, d3; uint8_t d4[8]; } GUID;
typedef struct { uint32_t cbSize; GUID ClassGuid; uint32_t DevInst; uintptr_t Reserved; } SP_DEVINFO_DATA;
typedef struct { uint32_t cbSize; GUID InterfaceClassGuid; uint32_t Flags; uintptr_t Reserved; } SP_DEVICE_INTERFACE_DATA;
typedef struct { GUID fmtid; uint32_t pid; } DEVPROPKEY;

static const GUID GUID_HID_IFACE = { 0x4D1E55B2, 0xF16F, 0x11CF, { 0x88, 0xCB, 0x00, 0x11, 0x11, 0x00, 0x00, 0x30 } };
static const GUID GUID_USB_DEVICE_IFACE = { 0xA5DCBF10, 0x6530, 0x11D2, { 0x90, 0x1F, 0x00, 0xC0, 0x4F, 0xB9, 0x51, 0xED } };
static const GUID GUID_USB_HUB_IFACE = { 0xF18A0E88, 0xC30C, 0x11D0, { 0x88, 0x15, 0x00, 0xA0, 0xC9, 0x06, 0xBE, 0xD8 } };
static const GUID GUID_CLASS_HID = { 0x745A17A0, 0x74D3, 0x11D0, { 0xB6, 0xFE, 0x00, 0xA0, 0xC9, 0x0F, 0x57, 0xDA } };
static const GUID GUID_CLASS_USB = { 0x36FC9E60, 0xC465, 0x11CF, { 0x80, 0x56, 0x44, 0x45, 0x53, 0x54, 0x00, 0x00 } };
static const GUID DEVPKEY_BASE_DEVICE = { 0x4340A6C5, 0x93FA, 0x4706, { 0x97, 0x2C, 0x7B, 0x64, 0x80, 0x08, 0xA5, 0xA7 } };
static const GUID DEVPKEY_BASE_LOCATION = { 0xA45C254E, 0xDF1C, 0x4EFD, { 0x80, 0x20, 0x67, 0xD1, 0x46, 0xA8, 0x50, 0xE0 } };
static const GUID DEVPKEY_BASE_INSTANCE = { 0x78C34FC8, 0x104A, 0x4ACA, { 0x9E, 0xA4, 0x52, 0x4D, 0x52, 0x99, 0x6E, 0x57 } };

#define SET_MAGIC 0x53455431u

typedef struct {
    uint32_t magic;
    int nodes[4], n;
    int iface;               /* set built from an interface class */
} Set;

static int guid_eq(const GUID *a, const GUID *b) { return a && b && !memcmp(a, b, sizeof(GUID)); }

static const GUID *class_of(int node) { return node == TD_NODE_HID ? &GUID_CLASS_HID : &GUID_CLASS_USB; }
static const GUID *iface_of(int node)
{
    return node == TD_NODE_HID ? &GUID_HID_IFACE : node == TD_NODE_USB ? &GUID_USB_DEVICE_IFACE : &GUID_USB_HUB_IFACE;
}

static Set *set_of(void *h)
{
    Set *s = h;
    if (!s || s == (void *)-1 || s->magic != SET_MAGIC) { errno = ERROR_INVALID_HANDLE; return NULL; }
    return s;
}

static void *class_devs(const GUID *g, const char *enumerator, uint32_t flags)
{
    Set *s = calloc(1, sizeof(Set));
    s->magic = SET_MAGIC;
    s->iface = (flags & DIGCF_DEVICEINTERFACE) != 0;
    if (!td_present()) return s;
    for (int node = TD_NODE_HUB; node <= TD_NODE_HID; node++) {
        int take;
        if (flags & DIGCF_ALLCLASSES) take = 1;
        else if (s->iface) take = guid_eq(g, iface_of(node));
        else take = guid_eq(g, class_of(node));
        if (take && enumerator && *enumerator) {
            const char *id = td_node_id(node);
            size_t n = strlen(enumerator);
            take = !strncasecmp(id, enumerator, n) && id[n] == '\\';
        }
        if (take) s->nodes[s->n++] = node;
    }
    return s;
}

EXPORT void *SetupDiGetClassDevsW(const GUID *g, const WCHAR16 *enumerator, intptr_t hwnd, uint32_t flags)
{
    (void)hwnd;
    char *e = w16_to_utf8(enumerator);
    void *s = class_devs(g, e, flags);
    free(e);
    return s;
}

EXPORT void *SetupDiGetClassDevsA(const GUID *g, const char *enumerator, intptr_t hwnd, uint32_t flags)
{
    (void)hwnd;
    return class_devs(g, enumerator, flags);
}

EXPORT int SetupDiDestroyDeviceInfoList(void *h)
{
    Set *s = set_of(h);
    if (!s) return 0;
    s->magic = 0;
    free(s);
    return 1;
}

static int check_devinfo(SP_DEVINFO_DATA *d)
{
    if (!d || d->cbSize != sizeof(SP_DEVINFO_DATA)) { errno = ERROR_INVALID_USER_BUFFER; return 0; }
    return 1;
}

static void fill_devinfo(SP_DEVINFO_DATA *d, int node)
{
    d->ClassGuid = *class_of(node);
    d->DevInst = (uint32_t)node;
    d->Reserved = (uintptr_t)node;
}

EXPORT int SetupDiEnumDeviceInfo(void *h, uint32_t index, SP_DEVINFO_DATA *d)
{
    Set *s = set_of(h);
    if (!s) return 0;
    if (!check_devinfo(d)) return 0;
    if (index >= (uint32_t)s->n) { errno = ERROR_NO_MORE_ITEMS; return 0; }
    fill_devinfo(d, s->nodes[index]);
    return 1;
}

EXPORT int SetupDiEnumDeviceInterfaces(void *h, SP_DEVINFO_DATA *dev, const GUID *g, uint32_t index, SP_DEVICE_INTERFACE_DATA *out)
{
    Set *s = set_of(h);
    if (!s) return 0;
    if (!out || out->cbSize != sizeof(SP_DEVICE_INTERFACE_DATA)) { errno = ERROR_INVALID_USER_BUFFER; return 0; }
    uint32_t k = 0;
    for (int i = 0; i < s->n; i++) {
        int node = s->nodes[i];
        if (dev && dev->DevInst != (uint32_t)node) continue;
        if (!guid_eq(g, iface_of(node))) continue;
        if (k++ == index) {
            out->InterfaceClassGuid = *iface_of(node);
            out->Flags = 1;                         /* SPINT_ACTIVE */
            out->Reserved = (uintptr_t)node;
            return 1;
        }
    }
    errno = ERROR_NO_MORE_ITEMS;
    return 0;
}

/* Interface path of a node ("\\?\..." as the HID stand-in opens it). */
static void iface_path(int node, char *out, size_t n)
{
    if (node == TD_NODE_HID) { snprintf(out, n, "%s", td_interface_path()); return; }
    char id[256];
    snprintf(id, sizeof(id), "%s", td_node_id(node));
    for (char *p = id; *p; p++) if (*p == '\\') *p = '#';
    snprintf(out, n, "\\\\?\\%s#%s", id, node == TD_NODE_USB ? "{a5dcbf10-6530-11d2-901f-00c04fb951ed}" : "{f18a0e88-c30c-11d0-8815-00a0c906bed8}");
}

static int iface_node(Set *s, SP_DEVICE_INTERFACE_DATA *i)
{
    if (!i || i->cbSize != sizeof(SP_DEVICE_INTERFACE_DATA)) { errno = ERROR_INVALID_USER_BUFFER; return 0; }
    int node = (int)i->Reserved;
    for (int k = 0; k < s->n; k++) if (s->nodes[k] == node) return node;
    errno = ERROR_INVALID_PARAMETER;
    return 0;
}

EXPORT int SetupDiGetDeviceInterfaceDetailW(void *h, SP_DEVICE_INTERFACE_DATA *i, void *detail, uint32_t size, uint32_t *required, SP_DEVINFO_DATA *dev)
{
    Set *s = set_of(h);
    if (!s) return 0;
    int node = iface_node(s, i);
    if (!node) return 0;
    char path[512];
    iface_path(node, path, sizeof(path));
    WCHAR16 *w = utf8_to_w16(path);
    uint32_t need = 4 + (uint32_t)(w16len(w) + 1) * 2;
    if (required) *required = need;
    if (!detail || size < need) { free(w); errno = detail ? ERROR_INSUFFICIENT_BUFFER : ERROR_INSUFFICIENT_BUFFER; return 0; }
    uint32_t cb = *(uint32_t *)detail;
    if (cb != (sizeof(void *) == 8 ? 8 : 6)) { free(w); errno = ERROR_INVALID_USER_BUFFER; return 0; }
    memcpy((char *)detail + 4, w, (w16len(w) + 1) * 2);
    free(w);
    if (dev) { if (!check_devinfo(dev)) return 0; fill_devinfo(dev, node); }
    return 1;
}

EXPORT int SetupDiGetDeviceInterfaceDetailA(void *h, SP_DEVICE_INTERFACE_DATA *i, void *detail, uint32_t size, uint32_t *required, SP_DEVINFO_DATA *dev)
{
    Set *s = set_of(h);
    if (!s) return 0;
    int node = iface_node(s, i);
    if (!node) return 0;
    char path[512];
    iface_path(node, path, sizeof(path));
    uint32_t need = 4 + (uint32_t)strlen(path) + 1;
    if (required) *required = need;
    if (!detail || size < need) { errno = ERROR_INSUFFICIENT_BUFFER; return 0; }
    uint32_t cb = *(uint32_t *)detail;
    if (cb != (sizeof(void *) == 8 ? 8 : 5)) { errno = ERROR_INVALID_USER_BUFFER; return 0; }
    memcpy((char *)detail + 4, path, strlen(path) + 1);
    if (dev) { if (!check_devinfo(dev)) return 0; fill_devinfo(dev, node); }
    return 1;
}

static int dev_node(Set *s, SP_DEVINFO_DATA *d)
{
    if (!check_devinfo(d)) return 0;
    for (int k = 0; k < s->n; k++) if ((uint32_t)s->nodes[k] == d->DevInst) return s->nodes[k];
    errno = ERROR_INVALID_PARAMETER;
    return 0;
}

/* Copies a string (wide or narrow; chars counted in units) with the Windows size rules. */
static int put_chars(const char *v, int wide, void *buf, uint32_t units, uint32_t *required)
{
    WCHAR16 *w = utf8_to_w16(v);
    uint32_t need = wide ? (uint32_t)w16len(w) + 1 : (uint32_t)strlen(v) + 1;
    if (required) *required = need;
    if (!buf || units < need) { free(w); errno = ERROR_INSUFFICIENT_BUFFER; return 0; }
    if (wide) memcpy(buf, w, need * 2); else memcpy(buf, v, need);
    free(w);
    return 1;
}

EXPORT int SetupDiGetDeviceInstanceIdW(void *h, SP_DEVINFO_DATA *d, WCHAR16 *buf, uint32_t size, uint32_t *required)
{
    Set *s = set_of(h);
    int node = s ? dev_node(s, d) : 0;
    return node ? put_chars(td_node_id(node), 1, buf, size, required) : 0;
}

EXPORT int SetupDiGetDeviceInstanceIdA(void *h, SP_DEVINFO_DATA *d, char *buf, uint32_t size, uint32_t *required)
{
    Set *s = set_of(h);
    int node = s ? dev_node(s, d) : 0;
    return node ? put_chars(td_node_id(node), 0, buf, size, required) : 0;
}

/* Registry property of a node: type, and value as UTF-8 ('\n' separates REG_MULTI_SZ items). */
static int property(int node, uint32_t prop, uint32_t *type, char *out, size_t n, uint32_t *dword)
{
    uint16_t vid, pid, ver;
    td_attributes(&vid, &pid, &ver);
    const char *pfx = node == TD_NODE_HID ? "HID" : "USB";
    *type = REG_SZ;
    switch (prop) {
    case 0x00:
        snprintf(out, n, "%s", node == TD_NODE_HID ? "HID-compliant vendor-defined device" : node == TD_NODE_USB ? "USB Input Device" : "USB Root Hub (USB 3.0)");
        return 1;
    case 0x01:
        *type = REG_MULTI_SZ;
        if (node == TD_NODE_HUB) snprintf(out, n, "USB\\ROOT_HUB30");
        else snprintf(out, n, "%s\\VID_%04X&PID_%04X&REV_%04X\n%s\\VID_%04X&PID_%04X", pfx, vid, pid, ver, pfx, vid, pid);
        return 1;
    case 0x02:
        *type = REG_MULTI_SZ;
        snprintf(out, n, "%s", node == TD_NODE_HID ? "HID_DEVICE_UP:FF00_U:0001\nHID_DEVICE" : "USB\\Class_03&SubClass_00&Prot_00\nUSB\\Class_03");
        return 1;
    case 0x04:
        snprintf(out, n, "%s", node == TD_NODE_HID ? "" : node == TD_NODE_USB ? "HidUsb" : "USBHUB3");
        return node != TD_NODE_HID;
    case 0x07:
        snprintf(out, n, "%s", node == TD_NODE_HID ? "HIDClass" : "USB");
        return 1;
    case 0x08:
        snprintf(out, n, "%s", node == TD_NODE_HID ? "{745a17a0-74d3-11d0-b6fe-00a0c90f57da}" : "{36fc9e60-c465-11cf-8056-444553540000}");
        return 1;
    case 0x09:
        snprintf(out, n, "%s\\%04d", node == TD_NODE_HID ? "{745a17a0-74d3-11d0-b6fe-00a0c90f57da}" : "{36fc9e60-c465-11cf-8056-444553540000}", node);
        return 1;
    case 0x0B:
        snprintf(out, n, "%s", node == TD_NODE_HUB ? "(Standard USB Host Controller)" : td_manufacturer());
        return 1;
    case 0x0D:
        if (node != TD_NODE_USB) return 0;
        snprintf(out, n, "Port_#0001.Hub_#0001");
        return 1;
    case 0x0E:
        snprintf(out, n, "\\Device\\%08X", 0x40 + node);
        return 1;
    case 0x16:
        snprintf(out, n, "%s", pfx);
        return 1;
    case 0x1C:
        *type = REG_DWORD;
        *dword = node == TD_NODE_USB ? 1 : 0;
        return 1;
    case 0x23:
        if (node == TD_NODE_HID) return 0;
        *type = REG_MULTI_SZ;
        snprintf(out, n, "%s", node == TD_NODE_USB ? "PCIROOT(0)#PCI(1400)#USBROOT(0)#USB(1)" : "PCIROOT(0)#PCI(1400)#USBROOT(0)");
        return 1;
    default:
        return 0;
    }
}

static int registry_property(void *h, SP_DEVINFO_DATA *d, uint32_t prop, uint32_t *regtype, uint8_t *buf, uint32_t size, uint32_t *required, int wide)
{
    Set *s = set_of(h);
    int node = s ? dev_node(s, d) : 0;
    if (!node) return 0;
    char v[512];
    uint32_t type, dw = 0;
    if (!property(node, prop, &type, v, sizeof(v), &dw)) { errno = ERROR_INVALID_DATA; return 0; }
    if (regtype) *regtype = type;
    uint8_t tmp[1200];
    uint32_t bytes;
    if (type == REG_DWORD) { memcpy(tmp, &dw, 4); bytes = 4; }
    else {
        size_t len = strlen(v);
        if (wide) {
            bytes = (uint32_t)utf8n_to_w16(v, len, (WCHAR16 *)tmp) * 2;
            for (uint32_t i = 0; i < bytes; i += 2) if (tmp[i] == '\n' && tmp[i + 1] == 0) tmp[i] = 0;
            tmp[bytes] = tmp[bytes + 1] = 0; bytes += 2;
            if (type == REG_MULTI_SZ) { tmp[bytes] = tmp[bytes + 1] = 0; bytes += 2; }
        } else {
            memcpy(tmp, v, len);
            for (uint32_t i = 0; i < len; i++) if (tmp[i] == '\n') tmp[i] = 0;
            tmp[len] = 0; bytes = (uint32_t)len + 1;
            if (type == REG_MULTI_SZ) tmp[bytes++] = 0;
        }
    }
    if (required) *required = bytes;
    if (!buf || size < bytes) { errno = ERROR_INSUFFICIENT_BUFFER; return 0; }
    memcpy(buf, tmp, bytes);
    return 1;
}

EXPORT int SetupDiGetDeviceRegistryPropertyW(void *h, SP_DEVINFO_DATA *d, uint32_t prop, uint32_t *regtype, uint8_t *buf, uint32_t size, uint32_t *required)
{
    return registry_property(h, d, prop, regtype, buf, size, required, 1);
}

EXPORT int SetupDiGetDeviceRegistryPropertyA(void *h, SP_DEVINFO_DATA *d, uint32_t prop, uint32_t *regtype, uint8_t *buf, uint32_t size, uint32_t *required)
{
    return registry_property(h, d, prop, regtype, buf, size, required, 0);
}

EXPORT int SetupDiGetDevicePropertyW(void *h, SP_DEVINFO_DATA *d, const DEVPROPKEY *key, uint32_t *type, uint8_t *buf, uint32_t size, uint32_t *required, uint32_t flags)
{
    (void)flags;
    Set *s = set_of(h);
    int node = s ? dev_node(s, d) : 0;
    if (!node) return 0;
    if (!key) { errno = ERROR_INVALID_PARAMETER; return 0; }
    char v[512];
    uint32_t t = DEVPROP_TYPE_STRING, rt, dw;
    if (guid_eq(&key->fmtid, &DEVPKEY_BASE_DEVICE) && key->pid == 8) {          /* Parent */
        int p = td_node_parent(node);
        if (!p) { errno = ERROR_NOT_FOUND; return 0; }
        snprintf(v, sizeof(v), "%s", td_node_id(p));
    } else if (guid_eq(&key->fmtid, &DEVPKEY_BASE_LOCATION) && key->pid == 37) { /* LocationPaths */
        if (!property(node, 0x23, &rt, v, sizeof(v), &dw)) { errno = ERROR_NOT_FOUND; return 0; }
        t = DEVPROP_TYPE_STRING_LIST;
    } else if (guid_eq(&key->fmtid, &DEVPKEY_BASE_LOCATION) && key->pid == 15) { /* LocationInfo */
        if (!property(node, 0x0D, &rt, v, sizeof(v), &dw)) { errno = ERROR_NOT_FOUND; return 0; }
    } else if (guid_eq(&key->fmtid, &DEVPKEY_BASE_INSTANCE) && key->pid == 256) { /* InstanceId */
        snprintf(v, sizeof(v), "%s", td_node_id(node));
    } else { errno = ERROR_NOT_FOUND; return 0; }
    if (type) *type = t;
    WCHAR16 *w = utf8_to_w16(v);
    uint32_t bytes = (uint32_t)(w16len(w) + 1) * 2 + (t == DEVPROP_TYPE_STRING_LIST ? 2 : 0);
    if (required) *required = bytes;
    if (!buf || size < bytes) { free(w); errno = ERROR_INSUFFICIENT_BUFFER; return 0; }
    memset(buf, 0, bytes);
    memcpy(buf, w, (w16len(w) + 1) * 2);
    free(w);
    return 1;
}

static int class_guids(const char *name, GUID *list, uint32_t size, uint32_t *required)
{
    const GUID *g = NULL;
    if (name && !strcasecmp(name, "HIDClass")) g = &GUID_CLASS_HID;
    else if (name && !strcasecmp(name, "USB")) g = &GUID_CLASS_USB;
    if (required) *required = g ? 1 : 0;
    if (!g) return 1;
    if (!list || size < 1) { errno = ERROR_INSUFFICIENT_BUFFER; return 0; }
    list[0] = *g;
    return 1;
}

EXPORT int SetupDiClassGuidsFromNameW(const WCHAR16 *name, GUID *list, uint32_t size, uint32_t *required)
{
    char *n = w16_to_utf8(name);
    int r = class_guids(n, list, size, required);
    int e = errno;
    free(n);
    errno = e;
    return r;
}

EXPORT int SetupDiClassGuidsFromNameA(const char *name, GUID *list, uint32_t size, uint32_t *required)
{
    return class_guids(name, list, size, required);
}
