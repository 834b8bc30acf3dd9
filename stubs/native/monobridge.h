/* Stand-in helper: calls into the hosting Mono runtime (its embedding API, looked up in the
 * running process) so the user32 stand-in can reach the program's own windows, which live in
 * Mono's System.Windows.Forms. */
#ifndef STUB_MONOBRIDGE_H
#define STUB_MONOBRIDGE_H
#include <stdint.h>

typedef void MonoObject;
typedef void MonoMethod;
typedef void MonoClass;

/* 0 when the runtime or System.Windows.Forms (hence any window) is not there. */
int mb_ready(void);
/* Around every use of the calls below from an exported function: enter, then leave with the
 * cookie, on the same stack. */
void *mb_enter(void **stackdata);
void mb_leave(void *cookie, void **stackdata);
/* Around the waits of a thread of the stand-in's own that mb_ready has attached. */
void *mb_wait_enter(void **stackdata);
void mb_wait_leave(void *cookie, void **stackdata);
MonoClass *mb_class(const char *image, const char *ns, const char *name);
/* desc like "Control:FromHandle(intptr)" searched in klass. */
MonoMethod *mb_method(MonoClass *klass, const char *desc);
/* Invokes; NULL result and *failed = 1 when it throws. */
MonoObject *mb_invoke(MonoMethod *m, void *obj, void **args, int *failed);
void *mb_unbox(MonoObject *o);
MonoObject *mb_box(MonoClass *k, void *val);
MonoClass *mb_intptr_class(void);
MonoObject *mb_type_object(MonoClass *k);
MonoObject *mb_method_object(MonoMethod *m, MonoClass *k);
MonoObject *mb_object_array(int n, MonoObject **items);
#endif
