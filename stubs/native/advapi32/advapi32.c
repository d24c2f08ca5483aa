/* Stand-in for the Windows registry functions of advapi32.dll (a system library, not on Linux) that the
 * Photon client's ProxySystemSettings P/Invokes: there is no registry here, so no key opens
 * (ERROR_FILE_NOT_FOUND) and no value is found. */
#include <stdint.h>

#define API __attribute__((visibility("default")))
#define ERROR_FILE_NOT_FOUND 2

API int32_t RegOpenKeyExW(uintptr_t key, const uint16_t *subKey, int32_t options, int32_t sam, uintptr_t *result)
{
    *result = 0;
    return ERROR_FILE_NOT_FOUND;
}

API int32_t RegOpenKeyEx(uintptr_t key, const uint16_t *subKey, int32_t options, int32_t sam, uintptr_t *result)
{
    return RegOpenKeyExW(key, subKey, options, sam, result);
}

API int32_t RegQueryValueExW(uintptr_t key, const uint16_t *name, int32_t reserved, void *type, void *data, int32_t *size)
{
    return ERROR_FILE_NOT_FOUND;
}

API int32_t RegQueryValueEx(uintptr_t key, const uint16_t *name, int32_t reserved, void *type, void *data, int32_t *size)
{
    return ERROR_FILE_NOT_FOUND;
}

API int32_t RegCloseKey(uintptr_t key)
{
    return 0;
}
