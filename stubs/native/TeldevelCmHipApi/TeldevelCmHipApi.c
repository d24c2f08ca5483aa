/* Stand-in for the licensing runtime's HIP library (not rebuilt): it always refuses.
 *
 * Exports, under the EntryPoints of 005's TeldevelCmHipApiPINVOKE, the functions that the licence
 * reader (002's WIB_ReadCmcontainer.cs) reaches through ProgrammingEngine and the wrappers it walks,
 * and SWIG's callback registrations that the wrapper makes at type init. Initialisation fails with
 * CMHIP_ERROR_CODEMETER (no CodeMeter runtime); there are no boxes, firm items, product items or
 * options: object getters return null handles, counts and values 0. */
#include <stdlib.h>

/* 005's TeldevelCmHipApi.CMHIP_ERROR_* codes used here. */
#define CMHIP_ERROR_CODEMETER 9008
#define CMHIP_ERROR_NOT_INITIALIZED 9025

typedef void (*swig_exception_cb)(const char *message);
typedef void (*swig_exception_argument_cb)(const char *message, const char *param_name);
typedef char *(*swig_string_cb)(const char *str);

/* Stored as SWIG's runtime does; this library never raises an exception through them. */
static swig_exception_cb exception_callbacks[11];
static swig_exception_argument_cb exception_argument_callbacks[3];
static swig_string_cb string_callback;

void SWIGRegisterExceptionCallbacks_TeldevelCmHipApi(swig_exception_cb application, swig_exception_cb arithmetic,
    swig_exception_cb divide_by_zero, swig_exception_cb index_out_of_range, swig_exception_cb invalid_cast,
    swig_exception_cb invalid_operation, swig_exception_cb io, swig_exception_cb null_reference,
    swig_exception_cb out_of_memory, swig_exception_cb overflow, swig_exception_cb system_exception)
{
    swig_exception_cb all[11] = { application, arithmetic, divide_by_zero, index_out_of_range, invalid_cast,
        invalid_operation, io, null_reference, out_of_memory, overflow, system_exception };
    for (int i = 0; i < 11; i++)
        exception_callbacks[i] = all[i];
}

void SWIGRegisterExceptionArgumentCallbacks_TeldevelCmHipApi(swig_exception_argument_cb argument,
    swig_exception_argument_cb argument_null, swig_exception_argument_cb argument_out_of_range)
{
    exception_argument_callbacks[0] = argument;
    exception_argument_callbacks[1] = argument_null;
    exception_argument_callbacks[2] = argument_out_of_range;
}

void SWIGRegisterStringCallback_TeldevelCmHipApi(swig_string_cb callback)
{
    string_callback = callback;
}

/* The engine only remembers the code of its last refusal. */
typedef struct
{
    int last_error;
} engine;

void *CSharp_new_ProgrammingEngine(void)
{
    engine *e = malloc(sizeof(engine));
    if (e)
        e->last_error = CMHIP_ERROR_NOT_INITIALIZED;
    return e;
}

void CSharp_delete_ProgrammingEngine(void *self)
{
    free(self);
}

int CSharp_ProgrammingEngine_Initialize__SWIG_1(void *self, int port, int network_target, int license_target,
    int network_security, int license_security)
{
    (void)port; (void)network_target; (void)license_target; (void)network_security; (void)license_security;
    if (self)
        ((engine *)self)->last_error = CMHIP_ERROR_CODEMETER;
    return CMHIP_ERROR_CODEMETER;
}

int CSharp_ProgrammingEngine_LastErrorCode(void *self)
{
    return self ? ((engine *)self)->last_error : CMHIP_ERROR_CODEMETER;
}

/* A string of a wrapper that cannot exist here: empty, made through SWIG's string callback. */
char *CSharp_CmString_ToStdString(void *self)
{
    (void)self;
    return string_callback ? string_callback("") : NULL;
}

#define NO_OBJECT(name) void *CSharp_##name(void *self) { (void)self; return NULL; }
#define NO_OBJECT_AT(name, T) void *CSharp_##name(void *self, T key) { (void)self; (void)key; return NULL; }
#define ZERO(name, T) T CSharp_##name(void *self) { (void)self; return 0; }
#define UPCAST(type) void *CSharp_##type##_SWIGUpcast(void *p) { return p; }
#define DELETE(type) void CSharp_delete_##type(void *self) { (void)self; }

/* No box, no firm item, no product item, no option. */
NO_OBJECT(ProgrammingEngine_TargetBoxes)
NO_OBJECT_AT(CmBoxTable_At, int)
NO_OBJECT(CmBox_FirmItems)
NO_OBJECT_AT(FirmItemTable_Find, unsigned int)
NO_OBJECT(FirmItem_ProductItems)
NO_OBJECT_AT(ProductItemTable_At, int)
NO_OBJECT(ProductItem_Text)
NO_OBJECT(ProductItem_ProductCode)
NO_OBJECT(ProductItem_ProductItemOptions)
NO_OBJECT(ProductItem_ExpirationTime)
NO_OBJECT(ProductItem_ModuleItems)
NO_OBJECT_AT(ProductItemOptionTable_Find__SWIG_1, int)
NO_OBJECT(ExpirationTimePio_Time)
NO_OBJECT_AT(ModuleItemTable_At, int)
NO_OBJECT(ModuleItemPio_Text)
NO_OBJECT(TextPio_Text)

/* Counts and values. */
ZERO(ProductItemTable_Size, int)
ZERO(ProductCodePio_Value, unsigned int)
ZERO(CmDateTime_Year, int)
ZERO(CmDateTime_Month, int)
ZERO(CmDateTime_Day, int)
ZERO(CmDateTime_Hour, int)
ZERO(CmDateTime_Minute, int)
ZERO(CmDateTime_Second, int)

int CSharp_ProductItemOptionTable_Count(void *self, int type)
{
    (void)self; (void)type;
    return 0;
}

/* The wrappers' constructors and finalizers along that path. */
UPCAST(CmBoxTable) UPCAST(CmBox) UPCAST(FirmItemTable) UPCAST(FirmItem) UPCAST(ProductItemTable) UPCAST(ProductItem)
UPCAST(ProductItemOptionTable) UPCAST(ProductItemOption) UPCAST(ProductCodePio) UPCAST(TextPio)
UPCAST(ExpirationTimePio) UPCAST(ModuleItemTable) UPCAST(ModuleItemPio)

DELETE(InterfaceObject) DELETE(CmBoxTable) DELETE(CmBox) DELETE(FirmItemTable) DELETE(FirmItem) DELETE(ProductItemTable)
DELETE(ProductItem) DELETE(ProductItemOptionTable) DELETE(ProductItemOption) DELETE(ProductCodePio) DELETE(TextPio)
DELETE(ExpirationTimePio) DELETE(ModuleItemTable) DELETE(ModuleItemPio) DELETE(CmDateTime) DELETE(CmString)
