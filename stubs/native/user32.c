/* Stand-in for Windows user32.dll (the calls the programs P/Invoke). The program's own window
 * messages reach its windows through Mono's System.Windows.Forms: SendMessage runs the window
 * procedure on the window's thread and waits for it (Control.Invoke over XplatUI.SendMessage),
 * PostMessage queues the message (XplatUI.PostMessage). Window rectangles go through the
 * Control / XplatUI of the window; display queries read the X display and the monitors' EDID.
 * Global hot keys are grabbed on the X display and posted as WM_HOTKEY. Windows hooks do not
 * exist here: SetWindowsHookEx reports failure, which the callers handle. */
#define _GNU_SOURCE
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <stdint.h>
#include <errno.h>
#include <dlfcn.h>
#include <glob.h>
#include <pthread.h>
#include <unistd.h>
#include "monobridge.h"

#define EXPORT __attribute__((visibility("default")))
#define SWF "System.Windows.Forms"
#define ERROR_INVALID_WINDOW_HANDLE 1400
#define ERROR_CALL_NOT_IMPLEMENTED 120

static MonoObject *control_of(intptr_t h)
{
    int failed;
    if (!h || !mb_ready()) return NULL;
    MonoMethod *from = mb_method(mb_class(SWF, SWF, "Control"), "Control:FromHandle(intptr)");
    void *args[] = { &h };
    MonoObject *c = mb_invoke(from, NULL, args, &failed);
    return failed ? NULL : c;
}

static MonoObject *box_msg(unsigned msg)
{
    int m = (int)msg;
    return mb_box(mb_class(SWF, SWF, "Msg"), &m);
}

static intptr_t send_message(intptr_t h, unsigned msg, intptr_t w, intptr_t l)
{
    MonoObject *ctl = control_of(h);
    if (!ctl) { errno = ERROR_INVALID_WINDOW_HANDLE; return 0; }
    int failed;
    MonoClass *xplat = mb_class(SWF, SWF, "XplatUI");
    MonoClass *wndproc = mb_class(SWF, SWF, "XplatUIDriver/WndProc");
    MonoClass *delegate = mb_class("mscorlib", "System", "Delegate");
    MonoMethod *send = mb_method(xplat, "XplatUI:SendMessage(intptr,Msg,intptr,intptr)");
    MonoMethod *create = mb_method(delegate, "Delegate:CreateDelegate(Type,MethodInfo)");
    MonoMethod *invoke = mb_method(mb_class(SWF, SWF, "Control"), "Control:Invoke(Delegate,object[])");
    if (!send || !wndproc || !create || !invoke) return 0;
    void *cargs[] = { mb_type_object(wndproc), mb_method_object(send, xplat) };
    MonoObject *del = mb_invoke(create, NULL, cargs, &failed);
    if (failed) return 0;
    MonoObject *items[] = { mb_box(mb_intptr_class(), &h), box_msg(msg), mb_box(mb_intptr_class(), &w), mb_box(mb_intptr_class(), &l) };
    void *iargs[] = { del, mb_object_array(4, items) };
    MonoObject *r = mb_invoke(invoke, ctl, iargs, &failed);
    return failed || !r ? 0 : *(intptr_t *)mb_unbox(r);
}

static int post_message(intptr_t h, unsigned msg, intptr_t w, intptr_t l)
{
    if (!control_of(h)) { errno = ERROR_INVALID_WINDOW_HANDLE; return 0; }
    int failed;
    MonoMethod *post = mb_method(mb_class(SWF, SWF, "XplatUI"), "XplatUI:PostMessage(intptr,Msg,intptr,intptr)");
    int m = (int)msg;
    void *args[] = { &h, &m, &w, &l };
    MonoObject *r = mb_invoke(post, NULL, args, &failed);
    return failed || !r ? 0 : *(uint8_t *)mb_unbox(r);
}

/* Runs call in Mono's GC-unsafe state, as managed code expects (see mb_enter). */
#define IN_MONO(type, call) { void *st_; void *ck_ = mb_enter(&st_); type r_ = call; mb_leave(ck_, &st_); return r_; }

EXPORT intptr_t SendMessageW(intptr_t h, unsigned msg, intptr_t w, intptr_t l) IN_MONO(intptr_t, send_message(h, msg, w, l))
EXPORT intptr_t SendMessageA(intptr_t h, unsigned msg, intptr_t w, intptr_t l) IN_MONO(intptr_t, send_message(h, msg, w, l))
EXPORT int PostMessageW(intptr_t h, unsigned msg, intptr_t w, intptr_t l) IN_MONO(int, post_message(h, msg, w, l))
EXPORT int PostMessageA(intptr_t h, unsigned msg, intptr_t w, intptr_t l) IN_MONO(int, post_message(h, msg, w, l))

typedef struct { int left, top, right, bottom; } RECT;

static int get_window_rect(intptr_t h, RECT *rc)
{
    MonoObject *ctl = control_of(h);
    if (!ctl || !rc) { errno = ERROR_INVALID_WINDOW_HANDLE; return 0; }
    int failed;
    MonoClass *control = mb_class(SWF, SWF, "Control");
    MonoObject *b = mb_invoke(mb_method(control, "Control:get_Bounds()"), ctl, NULL, &failed);
    if (failed || !b) return 0;
    int r[4];
    memcpy(r, mb_unbox(b), sizeof(r));                 /* Rectangle: x, y, width, height */
    MonoObject *parent = mb_invoke(mb_method(control, "Control:get_Parent()"), ctl, NULL, &failed);
    if (!failed && parent) {
        void *args[] = { r };
        MonoObject *s = mb_invoke(mb_method(control, "Control:RectangleToScreen(Rectangle)"), parent, args, &failed);
        if (!failed && s) memcpy(r, mb_unbox(s), sizeof(r));
    }
    rc->left = r[0];
    rc->top = r[1];
    rc->right = r[0] + r[2];
    rc->bottom = r[1] + r[3];
    return 1;
}

EXPORT int GetWindowRect(intptr_t h, RECT *rc) IN_MONO(int, get_window_rect(h, rc))

static int move_window(intptr_t h, int x, int y, int w, int hgt, int repaint)
{
    (void)repaint;
    if (!control_of(h)) { errno = ERROR_INVALID_WINDOW_HANDLE; return 0; }
    int failed;
    MonoMethod *set = mb_method(mb_class(SWF, SWF, "XplatUI"), "XplatUI:SetWindowPos(intptr,int,int,int,int)");
    void *args[] = { &h, &x, &y, &w, &hgt };
    mb_invoke(set, NULL, args, &failed);
    return !failed;
}

EXPORT int MoveWindow(intptr_t h, int x, int y, int w, int hgt, int repaint) IN_MONO(int, move_window(h, x, y, w, hgt, repaint))

/* Global hot keys: grabbed on the X display's root window through a connection of the stand-in's
 * own; a thread watches it and posts WM_HOTKEY (wParam id, lParam vk << 16 | modifiers) to the
 * window that registered the key, as Windows does. Keys: F1-F24, A-Z, 0-9. */
#define WM_HOTKEY 0x0312
#define X_KEYPRESS 2
#define X_GRABMODEASYNC 1
#define X_LOCKS ((1u << 1) | (1u << 4))        /* CapsLock, NumLock: ignored */

typedef struct { int type; unsigned long serial; int send_event; void *display; unsigned long window, root, subwindow, time;
                 int x, y, x_root, y_root; unsigned state, keycode; int same_screen; } XKeyEv;
typedef union { int type; XKeyEv key; long pad[24]; } XEv;

static struct {
    pthread_mutex_t lock;
    void *d;
    unsigned long root;
    int n;
    struct { intptr_t h; int id; unsigned mods, vk, state; int code; } k[32];
    int (*grab)(void *, int, unsigned, unsigned long, int, int, int);
    int (*ungrab)(void *, int, unsigned, unsigned long);
    int (*pending)(void *);
    int (*next)(void *, XEv *);
    int (*flush)(void *);
} hk = { .lock = PTHREAD_MUTEX_INITIALIZER };

static void *hotkey_thread(void *arg)
{
    (void)arg;
    void *st, *ck;
    mb_ready();                                          /* attach this thread to the runtime */
    ck = mb_wait_enter(&st);
    for (;;) {
        XEv ev;
        int got = 0;
        pthread_mutex_lock(&hk.lock);
        if (hk.pending(hk.d) > 0) { hk.next(hk.d, &ev); got = ev.type == X_KEYPRESS; }
        intptr_t h = 0;
        int id = 0;
        unsigned lparam = 0;
        for (int i = 0; got && i < hk.n; i++)
            if (hk.k[i].code == (int)ev.key.keycode && hk.k[i].state == (ev.key.state & ~X_LOCKS)) {
                h = hk.k[i].h; id = hk.k[i].id; lparam = hk.k[i].vk << 16 | hk.k[i].mods;
            }
        pthread_mutex_unlock(&hk.lock);
        if (h) {
            mb_wait_leave(ck, &st);
            post_message(h, WM_HOTKEY, id, lparam);
            ck = mb_wait_enter(&st);
        }
        else if (!got)
            usleep(20000);
    }
    return NULL;
}

static int hotkey_open(void)
{
    if (hk.d) return 1;
    void *x = dlopen("libX11.so.6", RTLD_NOW);
    if (!x) return 0;
    void *(*open)(const char *) = dlsym(x, "XOpenDisplay");
    unsigned long (*root)(void *) = dlsym(x, "XDefaultRootWindow");
    *(void **)&hk.grab = dlsym(x, "XGrabKey");
    *(void **)&hk.ungrab = dlsym(x, "XUngrabKey");
    *(void **)&hk.pending = dlsym(x, "XPending");
    *(void **)&hk.next = dlsym(x, "XNextEvent");
    *(void **)&hk.flush = dlsym(x, "XFlush");
    if (!open || !root || !hk.grab || !hk.ungrab || !hk.pending || !hk.next || !hk.flush || !(hk.d = open(NULL))) return 0;
    hk.root = root(hk.d);
    pthread_t t;
    pthread_create(&t, NULL, hotkey_thread, NULL);
    pthread_detach(t);
    return 1;
}

static void hotkey_grab(int i, int on)
{
    static const unsigned locks[] = { 0, 1u << 1, 1u << 4, X_LOCKS };
    for (int j = 0; j < 4; j++)
        if (on) hk.grab(hk.d, hk.k[i].code, hk.k[i].state | locks[j], hk.root, 0, X_GRABMODEASYNC, X_GRABMODEASYNC);
        else hk.ungrab(hk.d, hk.k[i].code, hk.k[i].state | locks[j], hk.root);
    hk.flush(hk.d);
}

EXPORT int RegisterHotKey(intptr_t h, int id, unsigned mods, unsigned vk)
{
    unsigned long sym = vk >= 0x70 && vk <= 0x87 ? 0xFFBE + (vk - 0x70)          /* F1..F24 */
                      : vk >= 'A' && vk <= 'Z' ? 'a' + (vk - 'A')
                      : vk >= '0' && vk <= '9' ? vk : 0;
    pthread_mutex_lock(&hk.lock);
    int ok = sym && hk.n < 32 && hotkey_open();
    if (ok) {
        void *x = dlopen("libX11.so.6", RTLD_NOW);
        int (*code)(void *, unsigned long) = dlsym(x, "XKeysymToKeycode");
        int i = hk.n++;
        hk.k[i].h = h; hk.k[i].id = id; hk.k[i].mods = mods; hk.k[i].vk = vk;
        hk.k[i].code = code(hk.d, sym);
        hk.k[i].state = (mods & 1 ? 1u << 3 : 0) | (mods & 2 ? 1u << 2 : 0) | (mods & 4 ? 1u : 0) | (mods & 8 ? 1u << 6 : 0);
        hotkey_grab(i, 1);
    }
    pthread_mutex_unlock(&hk.lock);
    if (!ok) errno = ERROR_CALL_NOT_IMPLEMENTED;
    return ok;
}

EXPORT int UnregisterHotKey(intptr_t h, int id)
{
    int found = 0;
    pthread_mutex_lock(&hk.lock);
    for (int i = 0; i < hk.n; i++)
        if (hk.k[i].h == h && hk.k[i].id == id) {
            hotkey_grab(i, 0);
            hk.k[i] = hk.k[--hk.n];
            found = 1;
            break;
        }
    pthread_mutex_unlock(&hk.lock);
    return found;
}

EXPORT intptr_t SetWindowsHookExA(int id, void *proc, intptr_t inst, int thread) { (void)id; (void)proc; (void)inst; (void)thread; errno = ERROR_CALL_NOT_IMPLEMENTED; return 0; }
EXPORT intptr_t SetWindowsHookExW(int id, void *proc, intptr_t inst, int thread) { return SetWindowsHookExA(id, proc, inst, thread); }
EXPORT int UnhookWindowsHookEx(intptr_t hook) { (void)hook; return 0; }
EXPORT intptr_t CallNextHookEx(intptr_t hook, int code, intptr_t w, intptr_t l) { (void)hook; (void)code; (void)w; (void)l; return 0; }

/* ---- display ---- */

typedef struct __attribute__((packed)) {
    int cb;
    char DeviceName[32];
    char DeviceString[128];
    int StateFlags;
    char DeviceID[128];
    char DeviceKey[128];
} DISPLAY_DEVICEA;

typedef struct __attribute__((packed)) {
    char dmDeviceName[32];
    short dmSpecVersion, dmDriverVersion, dmSize, dmDriverExtra;
    int dmFields;
    int dmPositionX, dmPositionY, dmDisplayOrientation, dmDisplayFixedOutput;
    short dmColor, dmDuplex, dmYResolution, dmTTOption, dmCollate;
    char dmFormName[32];
    short dmLogPixels;
    int dmBitsPerPel, dmPelsWidth, dmPelsHeight, dmDisplayFlags, dmDisplayFrequency;
} DEVMODEA_HEAD;

#define DISPLAY_DEVICE_ATTACHED_TO_DESKTOP 0x1
#define DISPLAY_DEVICE_PRIMARY_DEVICE 0x4
#define DISPLAY_DEVICE_ACTIVE 0x1
#define DM_BITSPERPEL 0x40000
#define DM_PELSWIDTH 0x80000
#define DM_PELSHEIGHT 0x100000
#define DM_DISPLAYFREQUENCY 0x400000
#define DM_DISPLAYORIENTATION 0x80
#define DM_POSITION 0x20

/* Size and depth of the X display; 0 when there is none. */
static int x_display(int *w, int *h, int *depth)
{
    void *x = dlopen("libX11.so.6", RTLD_NOW);
    if (!x) return 0;
    void *(*open)(const char *) = dlsym(x, "XOpenDisplay");
    int (*def)(void *) = dlsym(x, "XDefaultScreen");
    int (*dw)(void *, int) = dlsym(x, "XDisplayWidth");
    int (*dh)(void *, int) = dlsym(x, "XDisplayHeight");
    int (*dd)(void *, int) = dlsym(x, "XDefaultDepth");
    int (*cl)(void *) = dlsym(x, "XCloseDisplay");
    void *d = open && def && dw && dh && dd && cl ? open(NULL) : NULL;
    if (!d) return 0;
    int s = def(d);
    *w = dw(d, s);
    *h = dh(d, s);
    *depth = dd(d, s);
    cl(d);
    return 1;
}

/* PnP id (e.g. "ABC1234") of the n-th connected monitor that has an EDID; 0 if none. */
static int monitor_pnp(unsigned n, char *out)
{
    glob_t g;
    int found = 0;
    if (glob("/sys/class/drm/card*-*/edid", 0, NULL, &g) != 0) return 0;
    unsigned k = 0;
    for (size_t i = 0; i < g.gl_pathc && !found; i++) {
        unsigned char e[128];
        FILE *f = fopen(g.gl_pathv[i], "rb");
        if (!f) continue;
        size_t r = fread(e, 1, sizeof(e), f);
        fclose(f);
        if (r < 12 || k++ != n) continue;
        unsigned m = (e[8] << 8) | e[9];
        sprintf(out, "%c%c%c%04X", '@' + ((m >> 10) & 31), '@' + ((m >> 5) & 31), '@' + (m & 31), e[10] | (e[11] << 8));
        found = 1;
    }
    globfree(&g);
    return found;
}

EXPORT int EnumDisplayDevicesA(const char *device, unsigned num, DISPLAY_DEVICEA *dd, unsigned flags)
{
    (void)flags;
    int w, h, depth;
    if (!dd || !x_display(&w, &h, &depth)) return 0;
    int cb = dd->cb;
    memset(dd, 0, sizeof(*dd));
    dd->cb = cb;
    if (!device) {
        if (num != 0) return 0;
        strcpy(dd->DeviceName, "\\\\.\\DISPLAY1");
        strcpy(dd->DeviceString, "X11 display");
        dd->StateFlags = DISPLAY_DEVICE_ATTACHED_TO_DESKTOP | DISPLAY_DEVICE_PRIMARY_DEVICE;
        return 1;
    }
    char pnp[16];
    if (!monitor_pnp(num, pnp)) return 0;
    snprintf(dd->DeviceName, sizeof(dd->DeviceName), "%s\\Monitor%u", device, num);
    strcpy(dd->DeviceString, "Generic PnP Monitor");
    dd->StateFlags = DISPLAY_DEVICE_ACTIVE | DISPLAY_DEVICE_ATTACHED_TO_DESKTOP;
    snprintf(dd->DeviceID, sizeof(dd->DeviceID), "MONITOR\\%s\\{4d36e96e-e325-11ce-bfc1-08002be10318}\\%04u", pnp, num);
    return 1;
}

EXPORT int EnumDisplaySettingsA(const char *device, int mode, DEVMODEA_HEAD *dm)
{
    int w, h, depth;
    if (!dm || (mode != -1 && mode != -2 && mode != 0) || !x_display(&w, &h, &depth)) return 0;
    snprintf(dm->dmDeviceName, sizeof(dm->dmDeviceName), "%s", device ? device : "\\\\.\\DISPLAY1");
    dm->dmFields = DM_BITSPERPEL | DM_PELSWIDTH | DM_PELSHEIGHT | DM_DISPLAYFREQUENCY | DM_DISPLAYORIENTATION | DM_POSITION;
    dm->dmPositionX = dm->dmPositionY = 0;
    dm->dmDisplayOrientation = 0;
    dm->dmBitsPerPel = depth;
    dm->dmPelsWidth = w;
    dm->dmPelsHeight = h;
    dm->dmDisplayFrequency = 60;
    return 1;
}

/* The X display's mode is not changed from here: DISP_CHANGE_FAILED. */
EXPORT int ChangeDisplaySettingsExA(const char *device, void *dm, intptr_t hwnd, unsigned flags, void *param)
{
    (void)device; (void)dm; (void)hwnd; (void)flags; (void)param;
    return -1;
}

/* The console window (kernel32's GetConsoleWindow pseudo handle): its show state is only kept,
 * since a terminal's window is not the program's to hide. Returns whether it was visible. */
#define CONSOLE_PSEUDO_HWND ((intptr_t)0x7FFF0C01)
static int console_shown = 1;

EXPORT int ShowWindow(intptr_t h, int cmd)
{
    if (h != CONSOLE_PSEUDO_HWND) { errno = ERROR_INVALID_WINDOW_HANDLE; return 0; }
    int was = console_shown;
    console_shown = (cmd != 0 && cmd != 2 && cmd != 6 && cmd != 7 && cmd != 11); /* SW_HIDE, minimize forms */
    return was;
}

/* Device arrival and removal messages: the touch-controller stand-in is attached for the whole
 * run and never comes or goes, so the registration is kept and no message follows it. */
static int dev_notify_count;

EXPORT intptr_t RegisterDeviceNotificationW(intptr_t h, void *filter, unsigned flags)
{
    (void)flags;
    if (!filter) { errno = 87; return 0; }                 /* ERROR_INVALID_PARAMETER */
    (void)h;
    return (intptr_t)0x7FFF0D00 + (++dev_notify_count);
}

EXPORT intptr_t RegisterDeviceNotificationA(intptr_t h, void *filter, unsigned flags)
{
    return RegisterDeviceNotificationW(h, filter, flags);
}
