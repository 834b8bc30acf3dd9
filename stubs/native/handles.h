/* Stand-in helper: the kernel object handle table of the kernel32 stand-in (files, the
 * touch-controller device, events), shared with the hid stand-in. */
#ifndef STUB_HANDLES_H
#define STUB_HANDLES_H
#include <stdint.h>

enum { STUB_H_FILE = 1, STUB_H_DEVICE = 2, STUB_H_EVENT = 3 };

#define STUB_INVALID_HANDLE ((intptr_t)-1)

/* Object of a STUB_H_DEVICE handle: the open touch-controller connection. */
struct TdConn;
typedef struct { struct TdConn *conn; int overlapped; } StubDev;

/* New handle for an fd or an object; close_fn (may be NULL) runs on CloseHandle. */
intptr_t stub_handle_new_obj(int kind, int fd, void *obj, void (*close_fn)(void *));
static inline intptr_t stub_handle_new(int kind, int fd, void *obj) { return stub_handle_new_obj(kind, fd, obj, 0); }
int stub_handle_close(intptr_t h);
/* Object / fd of a live handle of that kind; NULL / -1 otherwise. */
void *stub_handle_obj(intptr_t h, int kind);
int stub_handle_fd(intptr_t h);
#endif
