/* Stand-in for Windows' ole32.dll (CoCreateInstance) and user32.dll (foreground window), for Mono on Linux.
 * Not the real thing. Built twice from this one file, as bin/libole32.so and bin/libuser32.so (see the
 * BuildNativeStandIns target in stubs/Excel/Microsoft.Office.Interop.Excel.csproj); put bin/ on
 * LD_LIBRARY_PATH. CoCreateInstance knows only Excel's class id and hands out the managed
 * Microsoft.Office.Interop.Excel.ApplicationClass of stubs/Excel through Mono's embedding API (the mono
 * binary exports those functions, so nothing is linked here). There is no Windows desktop, so user32
 * reports no foreground window. */
#include <stdint.h>
#include <string.h>

typedef int32_t HRESULT;
typedef struct { uint32_t Data1; uint16_t Data2, Data3; uint8_t Data4[8]; } GUID;
typedef struct IUnknown { struct IUnknownVtbl *lpVtbl; } IUnknown;
typedef struct IUnknownVtbl {
    HRESULT (*QueryInterface)(IUnknown *self, const GUID *riid, void **ppv);
    uint32_t (*AddRef)(IUnknown *self);
    uint32_t (*Release)(IUnknown *self);
} IUnknownVtbl;

#define S_OK ((HRESULT)0)
#define E_POINTER ((HRESULT)0x80004003)
#define E_FAIL ((HRESULT)0x80004005)
#define CLASS_E_NOAGGREGATION ((HRESULT)0x80040110)
#define REGDB_E_CLASSNOTREG ((HRESULT)0x80040154)

/* Mono's embedding API, as exported by the mono binary. */
typedef void (*MonoFunc)(void *data, void *user_data);
extern void mono_assembly_foreach(MonoFunc func, void *user_data);
extern void *mono_assembly_get_image(void *assembly);
extern const char *mono_image_get_name(void *image);
extern void *mono_get_corlib(void);
extern void *mono_class_from_name(void *image, const char *name_space, const char *name);
extern void *mono_class_get_method_from_name(void *klass, const char *name, int param_count);
extern void *mono_domain_get(void);
extern void *mono_object_new(void *domain, void *klass);
extern void mono_runtime_object_init(void *obj);
extern void *mono_runtime_invoke(void *method, void *obj, void **params, void **exc);
extern void *mono_object_unbox(void *obj);

static const GUID CLSID_ExcelApplication =
    { 0x00024500, 0x0000, 0x0000, { 0xC0, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x46 } };
static const char *EXCEL_ASSEMBLY = "Microsoft.Office.Interop.Excel";

static void find_image(void *assembly, void *user_data)
{
    void *image = mono_assembly_get_image(assembly);
    void **found = user_data;
    if (!*found && strcmp(mono_image_get_name(image), EXCEL_ASSEMBLY) == 0)
        *found = image;
}

HRESULT CoCreateInstance(const GUID *rclsid, IUnknown *outer, uint32_t context, const GUID *riid, void **ppv)
{
    void *image = NULL, *klass, *obj, *marshal, *method, *boxed, *exc = NULL;
    IUnknown *unknown;
    HRESULT hr;
    (void)context;
    if (!ppv)
        return E_POINTER;
    *ppv = NULL;
    if (!rclsid || memcmp(rclsid, &CLSID_ExcelApplication, sizeof(GUID)) != 0)
        return REGDB_E_CLASSNOTREG;
    if (outer)
        return CLASS_E_NOAGGREGATION;
    /* The program that asks for Excel refers to the stand-in's interfaces, so it is loaded by now. */
    mono_assembly_foreach(find_image, &image);
    if (!image || !(klass = mono_class_from_name(image, EXCEL_ASSEMBLY, "ApplicationClass")))
        return REGDB_E_CLASSNOTREG;
    obj = mono_object_new(mono_domain_get(), klass);
    if (!obj)
        return E_FAIL;
    mono_runtime_object_init(obj);
    marshal = mono_class_from_name(mono_get_corlib(), "System.Runtime.InteropServices", "Marshal");
    method = marshal ? mono_class_get_method_from_name(marshal, "GetIUnknownForObject", 1) : NULL;
    if (!method)
        return E_FAIL;
    boxed = mono_runtime_invoke(method, NULL, &obj, &exc);
    if (exc || !boxed)
        return E_FAIL;
    unknown = *(IUnknown **)mono_object_unbox(boxed);
    if (!unknown)
        return E_FAIL;
    hr = unknown->lpVtbl->QueryInterface(unknown, riid, ppv);
    unknown->lpVtbl->Release(unknown);
    return hr;
}

/* user32: no Windows desktop here, so there is never a foreground window. */
void *GetForegroundWindow(void)
{
    return NULL;
}

uint32_t GetWindowThreadProcessId(void *window, uint32_t *process_id)
{
    (void)window;
    if (process_id)
        *process_id = 0;
    return 0;
}
