/* Stand-in for the Windows networking library mpr.dll (a system library, not on Linux): the one entry
 * point that IOUtility.UNCPath P/Invokes. No drive letter is mapped to a network share here, so every
 * local name answers ERROR_NOT_CONNECTED (2250) and the path stays as it is. */
#include <stdint.h>

#define API __attribute__((visibility("default")))
#define ERROR_NOT_CONNECTED 2250

API int32_t WNetGetConnectionW(const uint16_t *localName, uint16_t *remoteName, int32_t *length)
{
    return ERROR_NOT_CONNECTED;
}

API int32_t WNetGetConnection(const uint16_t *localName, uint16_t *remoteName, int32_t *length)
{
    return ERROR_NOT_CONNECTED;
}
