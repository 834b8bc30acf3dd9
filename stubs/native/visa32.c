/* Stand-in for visa32.dll (VISA) with a function generator attached over USB: the resource
 * manager finds the one instrument, and the instrument keeps every SCPI setting it is sent
 * ("HEADER value") and answers queries ("HEADER?" gives the kept value, *IDN? its identity).
 * Settings: ITS_VISA_INI (default visa32.ini beside this library) [Instrument] Resource, IDN;
 * without the file the defaults below are used; Present=0 detaches it. The kept settings
 * persist in <settings>.state so a later process finds them. */
#define _GNU_SOURCE
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>
#include <stdint.h>
#include <dlfcn.h>
#include <pthread.h>

#define EXPORT __attribute__((visibility("default")))

#define VI_SUCCESS 0
#define VI_ERROR_INV_OBJECT ((int)0xBFFF000E)
#define VI_ERROR_RSRC_NFOUND ((int)0xBFFF0011)
#define VI_ERROR_TMO ((int)0xBFFF0015)
#define VI_ERROR_NSUP_ATTR ((int)0xBFFF001D)

#define RM_SESSION 1
#define FIND_LIST 2
#define INSTR_SESSION 3

typedef struct { char key[64]; char val[128]; } Setting;

static struct {
    pthread_mutex_t mu;
    int init, present, open, find_pos;
    char resource[256], idn[256], state[4200];
    Setting set[128];
    int nset;
    char pending[1024];
    int attr_key[32];
    uint8_t attr_val[32];
    int nattr;
} V = { PTHREAD_MUTEX_INITIALIZER };

static void lib_dir(char *out, size_t n)
{
    Dl_info info;
    if (dladdr((void *)lib_dir, &info) && info.dli_fname) {
        snprintf(out, n, "%s", info.dli_fname);
        char *e = strrchr(out, '/');
        if (e) { *e = 0; return; }
    }
    snprintf(out, n, ".");
}

static char *trim(char *s)
{
    while (isspace((unsigned char)*s)) s++;
    char *e = s + strlen(s);
    while (e > s && isspace((unsigned char)e[-1])) *--e = 0;
    return s;
}

static void put(const char *key, const char *val)
{
    for (int i = 0; i < V.nset; i++)
        if (!strcmp(V.set[i].key, key)) { snprintf(V.set[i].val, sizeof(V.set[i].val), "%s", val); return; }
    if (V.nset < 128) {
        snprintf(V.set[V.nset].key, sizeof(V.set[0].key), "%s", key);
        snprintf(V.set[V.nset].val, sizeof(V.set[0].val), "%s", val);
        V.nset++;
    }
}

static const char *get(const char *key)
{
    for (int i = 0; i < V.nset; i++) if (!strcmp(V.set[i].key, key)) return V.set[i].val;
    return NULL;
}

static void save(void)
{
    /* written aside, then renamed over the state, so a reader never sees it half written */
    char tmp[sizeof(V.state) + 4];
    snprintf(tmp, sizeof(tmp), "%s.new", V.state);
    FILE *f = fopen(tmp, "w");
    if (!f) return;
    for (int i = 0; i < V.nset; i++) fprintf(f, "%s\t%s\n", V.set[i].key, V.set[i].val);
    fclose(f);
    rename(tmp, V.state);
}

static void init(void)
{
    if (V.init) return;
    V.init = 1;
    char path[4096], dir[4000];
    const char *env = getenv("ITS_VISA_INI");
    if (env && *env) snprintf(path, sizeof(path), "%s", env);
    else { lib_dir(dir, sizeof(dir)); snprintf(path, sizeof(path), "%s/visa32.ini", dir); }
    snprintf(V.resource, sizeof(V.resource), "USB::0x0699::0x0346::C000001::INSTR");
    snprintf(V.idn, sizeof(V.idn), "TEKTRONIX,AFG3021C,C000001,SCPI:99.0 FV:3.1.1");
    V.present = 1;
    FILE *f = fopen(path, "r");
    if (f) {
        char line[512];
        while (fgets(line, sizeof(line), f)) {
            char *eq = strchr(line, '=');
            if (!eq || *trim(line) == ';') continue;
            *eq = 0;
            char *k = trim(line), *v = trim(eq + 1);
            if (!strcasecmp(k, "Resource")) snprintf(V.resource, sizeof(V.resource), "%s", v);
            else if (!strcasecmp(k, "IDN")) snprintf(V.idn, sizeof(V.idn), "%s", v);
            else if (!strcasecmp(k, "Present")) V.present = atoi(v) != 0;
        }
        fclose(f);
    }
    snprintf(V.state, sizeof(V.state), "%s.state", path);
    f = fopen(V.state, "r");
    if (f) {
        char line[256];
        while (fgets(line, sizeof(line), f)) {
            char *tab = strchr(line, '\t');
            if (!tab) continue;
            *tab = 0;
            put(line, trim(tab + 1));
        }
        fclose(f);
    }
}

/* Short form of a SCPI header, upper case: "SOURce1:FREQuency" and "SOUR1:FREQ" give the same
 * key (upper-case letters, digits and separators are kept; a header written all in upper case
 * is kept whole). */
static void header_key(const char *h, char *out, size_t n)
{
    size_t o = 0;
    int has_lower = 0;
    for (const char *p = h; *p; p++) if (islower((unsigned char)*p)) has_lower = 1;
    for (const char *p = h; *p && o + 1 < n; p++) {
        char c = *p;
        if (has_lower && islower((unsigned char)c)) continue;
        out[o++] = (char)toupper((unsigned char)c);
    }
    out[o] = 0;
}

static void scpi(char *cmd)
{
    char *c = trim(cmd);
    if (!*c) return;
    char *sp = c;
    while (*sp && !isspace((unsigned char)*sp)) sp++;
    char hdr[128], key[128];
    snprintf(hdr, sizeof(hdr), "%.*s", (int)(sp - c), c);
    char *val = trim(sp);
    size_t hl = strlen(hdr);
    if (hl && hdr[hl - 1] == '?') {
        hdr[hl - 1] = 0;
        header_key(hdr, key, sizeof(key));
        const char *ans;
        if (!strcmp(key, "*IDN")) ans = V.idn;
        else if (!strcmp(key, "*OPC")) ans = "1";
        else if (!strcmp(key, "SYST:ERR")) ans = "0,\"No error\"";
        else ans = get(key) ? get(key) : "0";
        size_t pl = strlen(V.pending);
        snprintf(V.pending + pl, sizeof(V.pending) - pl, "%s%s", pl ? ";" : "", ans);
        return;
    }
    header_key(hdr, key, sizeof(key));
    if (!strcmp(key, "*RST")) { V.nset = 0; save(); return; }
    if (!strcasecmp(val, "ON")) val = "1";
    else if (!strcasecmp(val, "OFF")) val = "0";
    put(key, val);
    save();
}

EXPORT int viOpenDefaultRM(int *sesn)
{
    pthread_mutex_lock(&V.mu);
    init();
    pthread_mutex_unlock(&V.mu);
    if (sesn) *sesn = RM_SESSION;
    return VI_SUCCESS;
}

EXPORT int viFindRsrc(int sesn, const char *expr, int *list, int *count, char *desc)
{
    (void)expr;
    if (sesn != RM_SESSION) return VI_ERROR_INV_OBJECT;
    pthread_mutex_lock(&V.mu);
    init();
    int present = V.present;
    if (present && desc) strcpy(desc, V.resource);
    V.find_pos = 1;
    pthread_mutex_unlock(&V.mu);
    if (list) *list = FIND_LIST;
    if (count) *count = present ? 1 : 0;
    return present ? VI_SUCCESS : VI_ERROR_RSRC_NFOUND;
}

EXPORT int viFindNext(int list, char *desc)
{
    (void)desc;
    if (list != FIND_LIST) return VI_ERROR_INV_OBJECT;
    return VI_ERROR_RSRC_NFOUND;
}

EXPORT int viOpen(int sesn, const char *name, int mode, int timeout, int *vi)
{
    (void)mode; (void)timeout;
    if (sesn != RM_SESSION) return VI_ERROR_INV_OBJECT;
    pthread_mutex_lock(&V.mu);
    init();
    int ok = V.present && name && !strcasecmp(name, V.resource);
    if (ok) { V.open = 1; V.pending[0] = 0; }
    pthread_mutex_unlock(&V.mu);
    if (!ok) return VI_ERROR_RSRC_NFOUND;
    if (vi) *vi = INSTR_SESSION;
    return VI_SUCCESS;
}

EXPORT int viClose(int vi)
{
    pthread_mutex_lock(&V.mu);
    int r = VI_SUCCESS;
    if (vi == INSTR_SESSION) V.open = 0;
    else if (vi == RM_SESSION) V.open = 0;        /* closing the manager closes its sessions */
    else if (vi != FIND_LIST) r = VI_ERROR_INV_OBJECT;
    pthread_mutex_unlock(&V.mu);
    return r;
}

EXPORT int viWrite(int vi, const uint8_t *buf, int count, int *ret)
{
    if (ret) *ret = 0;
    pthread_mutex_lock(&V.mu);
    if (vi != INSTR_SESSION || !V.open) { pthread_mutex_unlock(&V.mu); return VI_ERROR_INV_OBJECT; }
    char *text = malloc(count + 1);
    memcpy(text, buf, count);
    text[count] = 0;
    char *save_p = NULL;
    for (char *c = strtok_r(text, ";\n", &save_p); c; c = strtok_r(NULL, ";\n", &save_p)) scpi(c);
    free(text);
    pthread_mutex_unlock(&V.mu);
    if (ret) *ret = count;
    return VI_SUCCESS;
}

EXPORT int viRead(int vi, uint8_t *buf, int count, int *ret)
{
    if (ret) *ret = 0;
    pthread_mutex_lock(&V.mu);
    if (vi != INSTR_SESSION || !V.open) { pthread_mutex_unlock(&V.mu); return VI_ERROR_INV_OBJECT; }
    if (!V.pending[0]) { pthread_mutex_unlock(&V.mu); return VI_ERROR_TMO; }
    char out[1100];
    int n = snprintf(out, sizeof(out), "%s\n", V.pending);
    if (n > count) n = count;
    memcpy(buf, out, n);
    V.pending[0] = 0;
    pthread_mutex_unlock(&V.mu);
    if (ret) *ret = n;
    return VI_SUCCESS;
}

EXPORT int viGetAttribute(int vi, int attr, uint8_t *state)
{
    pthread_mutex_lock(&V.mu);
    int r = VI_ERROR_NSUP_ATTR;
    if (vi == INSTR_SESSION || vi == RM_SESSION) {
        if (state) *state = 0;
        r = VI_SUCCESS;
        for (int i = 0; i < V.nattr; i++) if (V.attr_key[i] == attr && state) *state = V.attr_val[i];
    } else r = VI_ERROR_INV_OBJECT;
    pthread_mutex_unlock(&V.mu);
    return r;
}

EXPORT int viSetAttribute(int vi, int attr, uint8_t state)
{
    if (vi != INSTR_SESSION && vi != RM_SESSION) return VI_ERROR_INV_OBJECT;
    pthread_mutex_lock(&V.mu);
    int i;
    for (i = 0; i < V.nattr; i++) if (V.attr_key[i] == attr) break;
    if (i < 32) { V.attr_key[i] = attr; V.attr_val[i] = state; if (i == V.nattr) V.nattr++; }
    pthread_mutex_unlock(&V.mu);
    return VI_SUCCESS;
}

EXPORT int viStatusDesc(int vi, int status, char *desc)
{
    (void)vi;
    const char *t;
    switch (status) {
    case VI_SUCCESS: t = "VI_SUCCESS: Operation completed successfully."; break;
    case VI_ERROR_INV_OBJECT: t = "VI_ERROR_INV_OBJECT: The given session or object reference is invalid."; break;
    case VI_ERROR_RSRC_NFOUND: t = "VI_ERROR_RSRC_NFOUND: Insufficient location information or resource not present in the system."; break;
    case VI_ERROR_TMO: t = "VI_ERROR_TMO: Timeout expired before operation completed."; break;
    case VI_ERROR_NSUP_ATTR: t = "VI_ERROR_NSUP_ATTR: The specified attribute is not defined or supported."; break;
    default: t = "Unknown status code."; break;
    }
    if (desc) strcpy(desc, t);
    return VI_SUCCESS;
}
