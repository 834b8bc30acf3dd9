/* Stand-in for the kernel object handle table of Windows kernel32.dll: handles the kernel32
 * stand-in hands out for files, the touch-controller device and events. */
#include <stdlib.h>
#include <unistd.h>
#include <pthread.h>
#include "handles.h"

#define EXPORT __attribute__((visibility("default")))
#define HBASE 0x100
#define MAXH 4096

typedef struct { int kind, fd; void *obj; void (*close_fn)(void *); } Slot;

static Slot slots[MAXH];
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

static Slot *slot_of(intptr_t h)
{
    if (h < HBASE || (h - HBASE) % 4 != 0 || (h - HBASE) / 4 >= MAXH) return NULL;
    Slot *s = &slots[(h - HBASE) / 4];
    return s->kind ? s : NULL;
}

EXPORT intptr_t stub_handle_new_obj(int kind, int fd, void *obj, void (*close_fn)(void *))
{
    pthread_mutex_lock(&lock);
    for (int i = 0; i < MAXH; i++)
        if (!slots[i].kind) {
            slots[i] = (Slot){ kind, fd, obj, close_fn };
            pthread_mutex_unlock(&lock);
            return HBASE + 4 * i;
        }
    pthread_mutex_unlock(&lock);
    return STUB_INVALID_HANDLE;
}

EXPORT int stub_handle_close(intptr_t h)
{
    pthread_mutex_lock(&lock);
    Slot *s = slot_of(h);
    if (!s) { pthread_mutex_unlock(&lock); return 0; }
    Slot c = *s;
    s->kind = 0;
    pthread_mutex_unlock(&lock);
    if (c.fd >= 0 && c.kind == STUB_H_FILE) close(c.fd);
    if (c.close_fn) c.close_fn(c.obj);
    return 1;
}

EXPORT void *stub_handle_obj(intptr_t h, int kind)
{
    pthread_mutex_lock(&lock);
    Slot *s = slot_of(h);
    void *o = s && s->kind == kind ? s->obj : NULL;
    pthread_mutex_unlock(&lock);
    return o;
}

EXPORT int stub_handle_fd(intptr_t h)
{
    pthread_mutex_lock(&lock);
    Slot *s = slot_of(h);
    int fd = s && s->kind == STUB_H_FILE ? s->fd : -1;
    pthread_mutex_unlock(&lock);
    return fd;
}
