/* Stand-in helper: calls into the hosting Mono runtime (its embedding API, looked up with dlsym
 * in the running process) so the user32 stand-in can reach the program's own windows in Mono's
 * System.Windows.Forms. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <string.h>
#include <pthread.h>
#include "monobridge.h"

typedef void MonoDomain;
typedef void MonoImage;
typedef void MonoAssembly;
typedef void MonoType;
typedef void MonoMethodDesc;

static struct {
    MonoDomain *(*get_root_domain)(void);
    void *(*thread_attach)(MonoDomain *);
    void (*assembly_foreach)(void (*)(void *, void *), void *);
    MonoImage *(*assembly_get_image)(MonoAssembly *);
    const char *(*image_get_name)(MonoImage *);
    MonoClass *(*class_from_name)(MonoImage *, const char *, const char *);
    MonoMethodDesc *(*method_desc_new)(const char *, int);
    MonoMethod *(*method_desc_search_in_class)(MonoMethodDesc *, MonoClass *);
    void (*method_desc_free)(MonoMethodDesc *);
    MonoObject *(*runtime_invoke)(MonoMethod *, void *, void **, MonoObject **);
    void *(*object_unbox)(MonoObject *);
    MonoObject *(*value_box)(MonoDomain *, MonoClass *, void *);
    MonoClass *(*get_intptr_class)(void);
    MonoClass *(*get_object_class)(void);
    MonoType *(*class_get_type)(MonoClass *);
    MonoObject *(*type_get_object)(MonoDomain *, MonoType *);
    MonoObject *(*method_get_object)(MonoDomain *, MonoMethod *, MonoClass *);
    MonoObject *(*array_new)(MonoDomain *, MonoClass *, uintptr_t);
    char *(*array_addr_with_size)(MonoObject *, int, uintptr_t);
    void (*gc_wbarrier_set_arrayref)(MonoObject *, void *, MonoObject *);
    void *(*enter_gc_unsafe)(void **);
    void (*exit_gc_unsafe)(void *, void **);
    void *(*enter_gc_safe)(void **);
    void (*exit_gc_safe)(void *, void **);
} api;
static int api_ok = -1;
static pthread_once_t once = PTHREAD_ONCE_INIT;

static void load_api(void)
{
#define L(f, n) if (!(*(void **)&api.f = dlsym(RTLD_DEFAULT, n))) { api_ok = 0; return; }
    L(get_root_domain, "mono_get_root_domain");
    L(thread_attach, "mono_thread_attach");
    L(assembly_foreach, "mono_assembly_foreach");
    L(assembly_get_image, "mono_assembly_get_image");
    L(image_get_name, "mono_image_get_name");
    L(class_from_name, "mono_class_from_name");
    L(method_desc_new, "mono_method_desc_new");
    L(method_desc_search_in_class, "mono_method_desc_search_in_class");
    L(method_desc_free, "mono_method_desc_free");
    L(runtime_invoke, "mono_runtime_invoke");
    L(object_unbox, "mono_object_unbox");
    L(value_box, "mono_value_box");
    L(get_intptr_class, "mono_get_intptr_class");
    L(get_object_class, "mono_get_object_class");
    L(class_get_type, "mono_class_get_type");
    L(type_get_object, "mono_type_get_object");
    L(method_get_object, "mono_method_get_object");
    L(array_new, "mono_array_new");
    L(array_addr_with_size, "mono_array_addr_with_size");
    L(gc_wbarrier_set_arrayref, "mono_gc_wbarrier_set_arrayref");
    L(enter_gc_unsafe, "mono_threads_enter_gc_unsafe_region");
    L(exit_gc_unsafe, "mono_threads_exit_gc_unsafe_region");
    L(enter_gc_safe, "mono_threads_enter_gc_safe_region");
    L(exit_gc_safe, "mono_threads_exit_gc_safe_region");
#undef L
    api_ok = 1;
}

struct find { const char *name; MonoImage *found; };

static void find_image(void *assembly, void *data)
{
    struct find *f = data;
    MonoImage *img = api.assembly_get_image(assembly);
    if (!f->found && img && strcmp(api.image_get_name(img), f->name) == 0) f->found = img;
}

static MonoImage *image_of(const char *name)
{
    struct find f = { name, NULL };
    api.assembly_foreach(find_image, &f);
    return f.found;
}

int mb_ready(void)
{
    pthread_once(&once, load_api);
    if (api_ok != 1 || !api.get_root_domain()) return 0;
    api.thread_attach(api.get_root_domain());
    return image_of("System.Windows.Forms") != NULL;
}

/* A P/Invoke runs in Mono's GC-safe (blocking) state; calls into the runtime must leave it. */
void *mb_enter(void **stackdata)
{
    pthread_once(&once, load_api);
    return api_ok == 1 ? api.enter_gc_unsafe(stackdata) : NULL;
}

void mb_leave(void *cookie, void **stackdata)
{
    if (api_ok == 1) api.exit_gc_unsafe(cookie, stackdata);
}

/* A thread of the stand-in's own, attached by mb_ready, waits outside the runtime in between. */
void *mb_wait_enter(void **stackdata)
{
    return api_ok == 1 ? api.enter_gc_safe(stackdata) : NULL;
}

void mb_wait_leave(void *cookie, void **stackdata)
{
    if (api_ok == 1) api.exit_gc_safe(cookie, stackdata);
}

MonoClass *mb_class(const char *image, const char *ns, const char *name)
{
    MonoImage *img = image_of(image);
    return img ? api.class_from_name(img, ns, name) : NULL;
}

MonoMethod *mb_method(MonoClass *klass, const char *desc)
{
    if (!klass) return NULL;
    MonoMethodDesc *d = api.method_desc_new(desc, 0);
    MonoMethod *m = api.method_desc_search_in_class(d, klass);
    api.method_desc_free(d);
    return m;
}

MonoObject *mb_invoke(MonoMethod *m, void *obj, void **args, int *failed)
{
    MonoObject *exc = NULL;
    if (!m) { *failed = 1; return NULL; }
    MonoObject *r = api.runtime_invoke(m, obj, args, &exc);
    *failed = exc != NULL;
    return exc ? NULL : r;
}

void *mb_unbox(MonoObject *o) { return api.object_unbox(o); }
MonoObject *mb_box(MonoClass *k, void *val) { return api.value_box(api.get_root_domain(), k, val); }
MonoClass *mb_intptr_class(void) { return api.get_intptr_class(); }
MonoObject *mb_type_object(MonoClass *k) { return api.type_get_object(api.get_root_domain(), api.class_get_type(k)); }
MonoObject *mb_method_object(MonoMethod *m, MonoClass *k) { return api.method_get_object(api.get_root_domain(), m, k); }

MonoObject *mb_object_array(int n, MonoObject **items)
{
    MonoObject *arr = api.array_new(api.get_root_domain(), api.get_object_class(), n);
    for (int i = 0; i < n; i++)
        api.gc_wbarrier_set_arrayref(arr, api.array_addr_with_size(arr, sizeof(void *), i), items[i]);
    return arr;
}
