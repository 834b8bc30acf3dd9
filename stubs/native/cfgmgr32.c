/* Stand-in for Windows cfgmgr32.dll: the configuration-manager device tree of the
 * touch-controller stand-in (root hub > USB device > HID interface). */
#include <stdlib.h>
#include <string.h>
#include <stdint.h>
#include "wstr.h"
#include "touchdev.h"

#define EXPORT __attribute__((visibility("default")))
#define CR_SUCCESS 0x00
#define CR_INVALID_POINTER 0x03
#define CR_INVALID_DEVNODE 0x05
#define CR_NO_SUCH_DEVNODE 0x0D
#define CR_BUFFER_SMALL 0x1A

static int locate(uint32_t *inst, const char *id)
{
    if (!inst) return CR_INVALID_POINTER;
    int node = id && *id ? td_node_by_id(id) : (td_present() ? TD_NODE_HUB : 0);
    if (!node) return CR_NO_SUCH_DEVNODE;
    *inst = (uint32_t)node;
    return CR_SUCCESS;
}

EXPORT int CM_Locate_DevNodeA(uint32_t *inst, const char *id, uint32_t flags)
{
    (void)flags;
    return locate(inst, id);
}

EXPORT int CM_Locate_DevNodeW(uint32_t *inst, const WCHAR16 *id, uint32_t flags)
{
    (void)flags;
    char *s = w16_to_utf8(id);
    int r = locate(inst, s);
    free(s);
    return r;
}

static int related(uint32_t *out, uint32_t inst, int node)
{
    if (!out) return CR_INVALID_POINTER;
    if (!td_node_id((int)inst)) return CR_INVALID_DEVNODE;
    if (!node) return CR_NO_SUCH_DEVNODE;
    *out = (uint32_t)node;
    return CR_SUCCESS;
}

EXPORT int CM_Get_Parent(uint32_t *out, uint32_t inst, uint32_t flags) { (void)flags; return related(out, inst, td_node_parent((int)inst)); }
EXPORT int CM_Get_Child(uint32_t *out, uint32_t inst, uint32_t flags) { (void)flags; return related(out, inst, td_node_child((int)inst)); }
EXPORT int CM_Get_Sibling(uint32_t *out, uint32_t inst, uint32_t flags) { (void)flags; return related(out, inst, 0); }

EXPORT int CM_Get_Device_ID_Size(uint32_t *len, uint32_t inst, uint32_t flags)
{
    (void)flags;
    if (!len) return CR_INVALID_POINTER;
    const char *id = td_node_id((int)inst);
    if (!id) return CR_INVALID_DEVNODE;
    *len = (uint32_t)strlen(id);
    return CR_SUCCESS;
}

EXPORT int CM_Get_Device_IDA(uint32_t inst, char *buf, uint32_t len, uint32_t flags)
{
    (void)flags;
    const char *id = td_node_id((int)inst);
    if (!id) return CR_INVALID_DEVNODE;
    if (!buf) return CR_INVALID_POINTER;
    size_t n = strlen(id);
    if (len < n) return CR_BUFFER_SMALL;
    memcpy(buf, id, n);
    if (len > n) buf[n] = 0;
    return CR_SUCCESS;
}

EXPORT int CM_Get_Device_IDW(uint32_t inst, WCHAR16 *buf, uint32_t len, uint32_t flags)
{
    (void)flags;
    const char *id = td_node_id((int)inst);
    if (!id) return CR_INVALID_DEVNODE;
    if (!buf) return CR_INVALID_POINTER;
    WCHAR16 *w = utf8_to_w16(id);
    size_t n = w16len(w);
    int r = CR_SUCCESS;
    if (len < n) r = CR_BUFFER_SMALL;
    else { memcpy(buf, w, n * 2); if (len > n) buf[n] = 0; }
    free(w);
    return r;
}
