/* Stand-in for Windows kernel32.dll (the calls the programs P/Invoke): the profile (INI) calls
 * live in ini.c; here GetSystemDefaultLCID, _lopen, CloseHandle, MoveFileEx, LoadLibrary.
 * Strings: the A forms take UTF-8 (Mono's CharSet.Ansi/Auto), the W forms UTF-16. */
#define _GNU_SOURCE
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <stdint.h>
#include <errno.h>
#include <fcntl.h>
#include <unistd.h>
#include <dlfcn.h>
#include <sys/stat.h>
#include <strings.h>
#include "wstr.h"
#include "handles.h"

#define EXPORT __attribute__((visibility("default")))

#define ERROR_FILE_NOT_FOUND 2
#define ERROR_ACCESS_DENIED 5
#define ERROR_INVALID_HANDLE 6
#define ERROR_NOT_SAME_DEVICE 17
#define ERROR_ALREADY_EXISTS 183

/* LCID of the system locale, from the POSIX locale variables. */
EXPORT int GetSystemDefaultLCID(void)
{
    static const struct { const char *prefix; int lcid; } map[] = {
        { "zh_TW", 0x0404 }, { "zh_HK", 0x0C04 }, { "zh_CN", 0x0804 }, { "zh_SG", 0x1004 },
        { "ja", 0x0411 }, { "ko", 0x0412 }, { "de", 0x0407 }, { "fr", 0x040C },
        { "en_GB", 0x0809 }, { "en", 0x0409 },
    };
    const char *l = getenv("LC_ALL");
    if (!l || !*l) l = getenv("LC_CTYPE");
    if (!l || !*l) l = getenv("LANG");
    if (l)
        for (size_t i = 0; i < sizeof(map) / sizeof(map[0]); i++)
            if (strncmp(l, map[i].prefix, strlen(map[i].prefix)) == 0) return map[i].lcid;
    return 0x0409;
}

/* _lopen(path, OF_READ 0 | OF_WRITE 1 | OF_READWRITE 2 | share flags): HFILE or HFILE_ERROR. */
EXPORT intptr_t _lopen(const char *path, int mode)
{
    int acc = (mode & 3) == 1 ? O_WRONLY : (mode & 3) == 2 ? O_RDWR : O_RDONLY;
    int fd = path ? open(path, acc) : -1;
    if (fd < 0) return -1;
    return stub_handle_new(STUB_H_FILE, fd, NULL);
}

EXPORT int CloseHandle(intptr_t h)
{
    if (stub_handle_close(h)) return 1;
    errno = ERROR_INVALID_HANDLE;
    return 0;
}

#define MOVEFILE_REPLACE_EXISTING 1
#define MOVEFILE_COPY_ALLOWED 2

static int copy_file(const char *from, const char *to)
{
    int in = open(from, O_RDONLY), out;
    struct stat st;
    if (in < 0) return 0;
    fstat(in, &st);
    out = open(to, O_WRONLY | O_CREAT | O_TRUNC, st.st_mode & 0777);
    if (out < 0) { close(in); return 0; }
    char buf[65536];
    ssize_t r;
    int ok = 1;
    while ((r = read(in, buf, sizeof(buf))) > 0)
        if (write(out, buf, r) != r) { ok = 0; break; }
    if (r < 0) ok = 0;
    close(in);
    if (close(out) != 0) ok = 0;
    return ok;
}

static int move_file(const char *from, const char *to, unsigned flags)
{
    struct stat st;
    if (!from || stat(from, &st) != 0) { errno = ERROR_FILE_NOT_FOUND; return 0; }
    if (!to) {                                  /* NULL target: delete (at reboot on Windows) */
        if (unlink(from) == 0) return 1;
        errno = ERROR_ACCESS_DENIED;
        return 0;
    }
    if (!(flags & MOVEFILE_REPLACE_EXISTING) && access(to, F_OK) == 0) { errno = ERROR_ALREADY_EXISTS; return 0; }
    if (rename(from, to) == 0) return 1;
    if (errno == EXDEV) {
        if (!(flags & MOVEFILE_COPY_ALLOWED)) { errno = ERROR_NOT_SAME_DEVICE; return 0; }
        if (copy_file(from, to) && unlink(from) == 0) return 1;
    }
    errno = ERROR_ACCESS_DENIED;
    return 0;
}

EXPORT int MoveFileExA(const char *from, const char *to, unsigned flags)
{
    return move_file(from, to, flags);
}

EXPORT int MoveFileExW(const WCHAR16 *from, const WCHAR16 *to, unsigned flags)
{
    char *f = w16_to_utf8(from), *t = w16_to_utf8(to);
    int r = move_file(f, t, flags);
    free(f); free(t);
    return r;
}

/* A DLL name "X.dll" loads libX.so the way Mono does, beside this library first. */
static void *load_library(const char *name)
{
    if (!name) return NULL;
    void *h = dlopen(name, RTLD_NOW);
    if (h) return h;
    char base[4096], path[4096 + 64];
    const char *slash = strrchr(name, '/');
    snprintf(base, sizeof(base), "%s", slash ? slash + 1 : name);
    size_t n = strlen(base);
    if (n > 4 && strcasecmp(base + n - 4, ".dll") == 0) base[n - 4] = 0;
    Dl_info info;
    if (dladdr((void *)load_library, &info) && info.dli_fname) {
        char dir[4096];
        snprintf(dir, sizeof(dir), "%s", info.dli_fname);
        char *e = strrchr(dir, '/');
        if (e) *e = 0; else strcpy(dir, ".");
        snprintf(path, sizeof(path), "%s/lib%s.so", dir, base);
        if ((h = dlopen(path, RTLD_NOW))) return h;
    }
    snprintf(path, sizeof(path), "lib%s.so", base);
    return dlopen(path, RTLD_NOW);
}

EXPORT void *LoadLibraryA(const char *name) { return load_library(name); }

EXPORT void *LoadLibraryW(const WCHAR16 *name)
{
    char *n = w16_to_utf8(name);
    void *h = load_library(n);
    free(n);
    return h;
}

/* The console window: the terminal the process writes to. There is no window handle here, so a
 * fixed pseudo handle stands for it (user32's ShowWindow knows it); 0 when the process has no
 * terminal, as Windows gives for a process without a console. */
#define CONSOLE_PSEUDO_HWND ((intptr_t)0x7FFF0C01)

EXPORT intptr_t GetConsoleWindow(void)
{
    return (isatty(0) || isatty(1) || isatty(2)) ? CONSOLE_PSEUDO_HWND : 0;
}
