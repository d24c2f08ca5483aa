/* Stand-in for the Windows HTTP library winhttp.dll (a system library, not on Linux): the entry points that
 * the Photon client's ProxyAutoConfig P/Invokes. No proxy auto-configuration is found here: a session opens,
 * the proxy lookup fails with ERROR_WINHTTP_AUTODETECTION_FAILED (12180, read back as the last error) and
 * leaves the proxy info empty. */
#include <errno.h>
#include <stdint.h>

#define API __attribute__((visibility("default")))
#define ERROR_WINHTTP_AUTODETECTION_FAILED 12180

API void *WinHttpOpen(const uint16_t *agent, int32_t accessType, void *proxyName, void *proxyBypass, int32_t flags)
{
    return (void *)1;
}

API int32_t WinHttpGetProxyForUrl(void *session, const uint16_t *url, void *autoProxyOptions, void *proxyInfo)
{
    errno = ERROR_WINHTTP_AUTODETECTION_FAILED;
    return 0;
}

API int32_t WinHttpCloseHandle(void *handle)
{
    return 1;
}
