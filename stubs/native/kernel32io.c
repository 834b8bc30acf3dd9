/* Stand-in for the file, device and event calls of Windows kernel32.dll: CreateFile (files, and
 * the touch-controller device by the interface path setupapi enumerates), ReadFile / WriteFile
 * with or without OVERLAPPED, GetOverlappedResult, CancelIo / CancelIoEx, CreateEvent,
 * SetEvent, ResetEvent, WaitForSingleObject, DeviceIoControl. Error codes go to errno, where
 * Mono's SetLastError picks them up. */
#define _GNU_SOURCE
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <stdint.h>
#include <errno.h>
#include <fcntl.h>
#include <unistd.h>
#include <time.h>
#include <pthread.h>
#include <sys/stat.h>
#include "wstr.h"
#include "handles.h"
#include "touchdev.h"

#define EXPORT __attribute__((visibility("default")))

#define ERROR_FILE_NOT_FOUND 2
#define ERROR_ACCESS_DENIED 5
#define ERROR_INVALID_HANDLE 6
#define ERROR_GEN_FAILURE 31
#define ERROR_NOT_SUPPORTED 50
#define ERROR_FILE_EXISTS 80
#define ERROR_INVALID_PARAMETER 87
#define ERROR_OPERATION_ABORTED 995
#define ERROR_IO_INCOMPLETE 996
#define ERROR_IO_PENDING 997
#define ERROR_NOT_FOUND 1168
#define ERROR_INVALID_FUNCTION 1

#define STATUS_PENDING 0x103
#define STATUS_CANCELLED 0xC0000120u
#define STATUS_UNSUCCESSFUL 0xC0000001u

#define GENERIC_READ 0x80000000u
#define GENERIC_WRITE 0x40000000u
#define FILE_FLAG_OVERLAPPED 0x40000000u
#define CREATE_NEW 1
#define CREATE_ALWAYS 2
#define OPEN_EXISTING 3
#define OPEN_ALWAYS 4
#define TRUNCATE_EXISTING 5

#define WAIT_OBJECT_0 0
#define WAIT_TIMEOUT 0x102
#define WAIT_FAILED 0xFFFFFFFFu
#define INFINITE 0xFFFFFFFFu

typedef struct {
    uintptr_t Internal, InternalHigh;
    uint32_t Offset, OffsetHigh;
    intptr_t hEvent;
} OVERLAPPED;

/* ---- events ---- */

typedef struct {
    pthread_mutex_t mu;
    pthread_cond_t cv;
    int manual, state;
} Event;

static void event_free(void *o)
{
    Event *e = o;
    /* another thread may still wait on it; it is left allocated */
    (void)e;
}

static intptr_t create_event(int manual, int initial)
{
    Event *e = calloc(1, sizeof(Event));
    pthread_mutex_init(&e->mu, NULL);
    pthread_cond_init(&e->cv, NULL);
    e->manual = manual;
    e->state = initial;
    return stub_handle_new_obj(STUB_H_EVENT, -1, e, event_free);
}

EXPORT intptr_t CreateEventW(void *sa, int manual, int initial, const WCHAR16 *name)
{
    (void)sa; (void)name;
    return create_event(manual, initial);
}

EXPORT intptr_t CreateEventA(void *sa, int manual, int initial, const char *name)
{
    (void)sa; (void)name;
    return create_event(manual, initial);
}

static int event_set(intptr_t h, int state)
{
    Event *e = stub_handle_obj(h, STUB_H_EVENT);
    if (!e) return 0;
    pthread_mutex_lock(&e->mu);
    e->state = state;
    if (state) pthread_cond_broadcast(&e->cv);
    pthread_mutex_unlock(&e->mu);
    return 1;
}

EXPORT int SetEvent(intptr_t h)
{
    if (event_set(h, 1)) return 1;
    errno = ERROR_INVALID_HANDLE;
    return 0;
}

EXPORT int ResetEvent(intptr_t h)
{
    if (event_set(h, 0)) return 1;
    errno = ERROR_INVALID_HANDLE;
    return 0;
}

EXPORT uint32_t WaitForSingleObject(intptr_t h, uint32_t ms)
{
    Event *e = stub_handle_obj(h, STUB_H_EVENT);
    if (!e) {
        if (stub_handle_obj(h, STUB_H_DEVICE) || stub_handle_fd(h) >= 0) return WAIT_OBJECT_0;
        errno = ERROR_INVALID_HANDLE;
        return WAIT_FAILED;
    }
    struct timespec until;
    clock_gettime(CLOCK_REALTIME, &until);
    until.tv_sec += ms / 1000;
    until.tv_nsec += (long)(ms % 1000) * 1000000L;
    if (until.tv_nsec >= 1000000000L) { until.tv_sec++; until.tv_nsec -= 1000000000L; }
    uint32_t r = WAIT_OBJECT_0;
    pthread_mutex_lock(&e->mu);
    while (!e->state) {
        if (ms == 0) { r = WAIT_TIMEOUT; break; }
        if (ms == INFINITE) pthread_cond_wait(&e->cv, &e->mu);
        else if (pthread_cond_timedwait(&e->cv, &e->mu, &until) == ETIMEDOUT && !e->state) { r = WAIT_TIMEOUT; break; }
    }
    if (r == WAIT_OBJECT_0 && !e->manual) e->state = 0;
    pthread_mutex_unlock(&e->mu);
    return r;
}

/* ---- device handles and their pending I/O ---- */

typedef StubDev Dev;
typedef struct Op Op;
struct Op {
    Op *next;
    Dev *dev;
    OVERLAPPED *ov;          /* NULL for a synchronous read */
    uint8_t *buf;
    size_t len;
    volatile int cancel;
};


static pthread_mutex_t io_mu = PTHREAD_MUTEX_INITIALIZER;
static pthread_cond_t io_cv = PTHREAD_COND_INITIALIZER;
static Op *ops;

/* With io_mu held. */
static void complete(OVERLAPPED *ov, uintptr_t status, size_t n)
{
    ov->InternalHigh = n;
    ov->Internal = status;
    if (ov->hEvent) event_set(ov->hEvent & ~(intptr_t)1, 1);
    pthread_cond_broadcast(&io_cv);
}

static void op_unlink(Op *op)
{
    for (Op **pp = &ops; *pp; pp = &(*pp)->next)
        if (*pp == op) { *pp = op->next; break; }
}

static int cancel_ops(Dev *d, OVERLAPPED *ov)
{
    int n = 0;
    pthread_mutex_lock(&io_mu);
    for (Op *op = ops; op; op = op->next)
        if (op->dev == d && (!ov || op->ov == ov) && !op->cancel) {
            op->cancel = 1;
            if (op->ov) complete(op->ov, STATUS_CANCELLED, 0);
            n++;
        }
    pthread_cond_broadcast(&io_cv);
    pthread_mutex_unlock(&io_mu);
    if (n) td_wake(d->conn);
    return n;
}

static void dev_close(void *o)
{
    Dev *d = o;
    cancel_ops(d, NULL);
    td_close(d->conn);
}

static void *read_worker(void *arg)
{
    Op *op = arg;
    uint8_t tmp[64];
    int n = td_read(op->dev->conn, tmp, op->len < sizeof(tmp) ? op->len : sizeof(tmp), -1, &op->cancel);
    pthread_mutex_lock(&io_mu);
    if (!op->cancel) {
        if (n > 0) {
            memcpy(op->buf, tmp, n);
            complete(op->ov, 0, n);
        } else complete(op->ov, STATUS_UNSUCCESSFUL, 0);
    } else if (n > 0) {
        td_unread(op->dev->conn, tmp, n);
    }
    op_unlink(op);
    pthread_mutex_unlock(&io_mu);
    free(op);
    return NULL;
}

static intptr_t create_file(const char *path, uint32_t access, uint32_t disp, uint32_t flags)
{
    if (!path) { errno = ERROR_INVALID_PARAMETER; return STUB_INVALID_HANDLE; }
    if (!strncmp(path, "\\\\?\\", 4) || !strncmp(path, "\\\\.\\", 4)) {
        TdConn *c = td_open(path);
        if (!c) { errno = ERROR_FILE_NOT_FOUND; return STUB_INVALID_HANDLE; }
        Dev *d = calloc(1, sizeof(Dev));
        d->conn = c;
        d->overlapped = (flags & FILE_FLAG_OVERLAPPED) != 0;
        return stub_handle_new_obj(STUB_H_DEVICE, -1, d, dev_close);
    }
    int acc = (access & GENERIC_WRITE) ? ((access & GENERIC_READ) ? O_RDWR : O_WRONLY) : O_RDONLY;
    int of = 0;
    switch (disp) {
    case CREATE_NEW: of = O_CREAT | O_EXCL; break;
    case CREATE_ALWAYS: of = O_CREAT | O_TRUNC; break;
    case OPEN_ALWAYS: of = O_CREAT; break;
    case TRUNCATE_EXISTING: of = O_TRUNC; break;
    default: break;
    }
    int fd = open(path, acc | of, 0666);
    if (fd < 0) {
        errno = errno == EEXIST ? ERROR_FILE_EXISTS : errno == EACCES ? ERROR_ACCESS_DENIED : ERROR_FILE_NOT_FOUND;
        return STUB_INVALID_HANDLE;
    }
    return stub_handle_new(STUB_H_FILE, fd, NULL);
}

EXPORT intptr_t CreateFileW(const WCHAR16 *path, uint32_t access, uint32_t share, void *sa, uint32_t disp, uint32_t flags, intptr_t tmpl)
{
    (void)share; (void)sa; (void)tmpl;
    char *p = w16_to_utf8(path);
    intptr_t h = create_file(p, access, disp, flags);
    int e = errno;
    free(p);
    errno = e;
    return h;
}

EXPORT intptr_t CreateFileA(const char *path, uint32_t access, uint32_t share, void *sa, uint32_t disp, uint32_t flags, intptr_t tmpl)
{
    (void)share; (void)sa; (void)tmpl;
    return create_file(path, access, disp, flags);
}

EXPORT int ReadFile(intptr_t h, void *buf, uint32_t len, uint32_t *nread, OVERLAPPED *ov)
{
    if (nread) *nread = 0;
    Dev *d = stub_handle_obj(h, STUB_H_DEVICE);
    if (!d) {
        int fd = stub_handle_fd(h);
        if (fd < 0) { errno = ERROR_INVALID_HANDLE; return 0; }
        ssize_t r = ov ? pread(fd, buf, len, ov->Offset | (off_t)ov->OffsetHigh << 32) : read(fd, buf, len);
        if (r < 0) { errno = ERROR_GEN_FAILURE; return 0; }
        if (nread) *nread = (uint32_t)r;
        if (ov) { pthread_mutex_lock(&io_mu); complete(ov, 0, r); pthread_mutex_unlock(&io_mu); }
        return 1;
    }
    if (d->overlapped && ov) {
        uint8_t tmp[64];
        int n = td_read(d->conn, tmp, len < sizeof(tmp) ? len : sizeof(tmp), 0, NULL);
        pthread_mutex_lock(&io_mu);
        if (n > 0) {
            memcpy(buf, tmp, n);
            complete(ov, 0, n);
            pthread_mutex_unlock(&io_mu);
            if (nread) *nread = n;
            return 1;
        }
        Op *op = calloc(1, sizeof(Op));
        op->dev = d;
        op->ov = ov;
        op->buf = buf;
        op->len = len;
        ov->Internal = STATUS_PENDING;
        ov->InternalHigh = 0;
        if (ov->hEvent) event_set(ov->hEvent & ~(intptr_t)1, 0);
        op->next = ops;
        ops = op;
        pthread_t t;
        pthread_attr_t at;
        pthread_attr_init(&at);
        pthread_attr_setdetachstate(&at, PTHREAD_CREATE_DETACHED);
        if (pthread_create(&t, &at, read_worker, op) != 0) {
            op_unlink(op);
            complete(ov, STATUS_UNSUCCESSFUL, 0);
            free(op);
            pthread_mutex_unlock(&io_mu);
            pthread_attr_destroy(&at);
            errno = ERROR_GEN_FAILURE;
            return 0;
        }
        pthread_attr_destroy(&at);
        pthread_mutex_unlock(&io_mu);
        errno = ERROR_IO_PENDING;
        return 0;
    }
    /* synchronous read, cancellable from another thread */
    Op op = { 0 };
    op.dev = d;
    pthread_mutex_lock(&io_mu);
    op.next = ops;
    ops = &op;
    pthread_mutex_unlock(&io_mu);
    int n = td_read(d->conn, buf, len, -1, &op.cancel);
    pthread_mutex_lock(&io_mu);
    op_unlink(&op);
    pthread_mutex_unlock(&io_mu);
    if (n <= 0) { errno = op.cancel ? ERROR_OPERATION_ABORTED : ERROR_GEN_FAILURE; return 0; }
    if (nread) *nread = n;
    if (ov) { pthread_mutex_lock(&io_mu); complete(ov, 0, n); pthread_mutex_unlock(&io_mu); }
    return 1;
}

EXPORT int WriteFile(intptr_t h, const void *buf, uint32_t len, uint32_t *written, OVERLAPPED *ov)
{
    if (written) *written = 0;
    Dev *d = stub_handle_obj(h, STUB_H_DEVICE);
    ssize_t r;
    if (d) r = td_write(d->conn, buf, len);
    else {
        int fd = stub_handle_fd(h);
        if (fd < 0) { errno = ERROR_INVALID_HANDLE; return 0; }
        r = ov ? pwrite(fd, buf, len, ov->Offset | (off_t)ov->OffsetHigh << 32) : write(fd, buf, len);
    }
    if (r < 0) { errno = ERROR_GEN_FAILURE; return 0; }
    if (written) *written = (uint32_t)r;
    if (ov) { pthread_mutex_lock(&io_mu); complete(ov, 0, r); pthread_mutex_unlock(&io_mu); }
    return 1;
}

EXPORT int GetOverlappedResult(intptr_t h, OVERLAPPED *ov, uint32_t *n, int wait)
{
    (void)h;
    if (!ov) { errno = ERROR_INVALID_PARAMETER; return 0; }
    pthread_mutex_lock(&io_mu);
    while (ov->Internal == STATUS_PENDING && wait) pthread_cond_wait(&io_cv, &io_mu);
    uintptr_t st = ov->Internal;
    size_t got = ov->InternalHigh;
    pthread_mutex_unlock(&io_mu);
    if (st == STATUS_PENDING) { errno = ERROR_IO_INCOMPLETE; return 0; }
    if (n) *n = (uint32_t)got;
    if (st == 0) return 1;
    errno = st == STATUS_CANCELLED ? ERROR_OPERATION_ABORTED : ERROR_GEN_FAILURE;
    return 0;
}

EXPORT int CancelIoEx(intptr_t h, OVERLAPPED *ov)
{
    Dev *d = stub_handle_obj(h, STUB_H_DEVICE);
    if (!d) {
        if (stub_handle_fd(h) >= 0) { errno = ERROR_NOT_FOUND; return 0; }
        errno = ERROR_INVALID_HANDLE;
        return 0;
    }
    if (cancel_ops(d, ov)) return 1;
    errno = ERROR_NOT_FOUND;
    return 0;
}

EXPORT int CancelIo(intptr_t h)
{
    Dev *d = stub_handle_obj(h, STUB_H_DEVICE);
    if (!d) {
        if (stub_handle_fd(h) >= 0) return 1;
        errno = ERROR_INVALID_HANDLE;
        return 0;
    }
    cancel_ops(d, NULL);
    return 1;
}

/* No driver I/O controls exist for these handles (the USB host controller and hub names do
 * not open here), so every control code is refused. */
EXPORT int DeviceIoControl(intptr_t h, uint32_t code, void *in, uint32_t inlen, void *out, uint32_t outlen, uint32_t *ret, OVERLAPPED *ov)
{
    (void)code; (void)in; (void)inlen; (void)out; (void)outlen; (void)ov;
    if (ret) *ret = 0;
    if (!stub_handle_obj(h, STUB_H_DEVICE) && stub_handle_fd(h) < 0) { errno = ERROR_INVALID_HANDLE; return 0; }
    errno = ERROR_INVALID_FUNCTION;
    return 0;
}
