/*
 * Finds the proxy that Windows HTTP services would use for a given target URL, either by running a
 * supplied PAC script URL or by auto-detecting one. GetProxyForUrlUsingPac opens a WinHTTP
 * session, fills an auto-proxy options struct, asks WinHTTP for the proxy, and cuts the returned
 * proxy list down to its first host:port entry. On failure it looks up the Win32 last-error code
 * in a static table of WinHTTP error texts. The session handle is opened and closed within each
 * call, so the read-only error table is the only state kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ExitGames.Client.Photon {
    // See http://msdn.microsoft.com/en-us/library/aa383153.aspx
    public class ProxyAutoConfig {
        /// <summary>
        /// Maps WinHTTP error codes to readable descriptions and is read only through
        /// WinHTTPErrorDescription, so codes not listed here get no description.
        /// </summary>
        private static Dictionary<int, string> winhttpErrors = new Dictionary<int, string> {
            { 12178, "Returned by WinHttpGetProxyForUrl when a proxy for the specified URL cannot be located."},
            { 12180, "Returned by WinHttpDetectAutoProxyConfigUrl if WinHTTP was unable to discover the URL of the Proxy Auto-Configuration (PAC) file."},
            { 12166, "An error occurred executing the script code in the Proxy Auto-Configuration (PAC) file."},
            { 12103, "Returned by the HttpRequest object if a specified option cannot be requested after the Open method has been called."},
            { 12102, "Returned by the HttpRequest object if a requested operation cannot be performed after calling the Send method."},
            { 12100, "Returned by the HttpRequest object if a requested operation cannot be performed before calling the Open method."},
            { 12101, "Returned by the HttpRequest object if a requested operation cannot be performed before calling the Send method."},
            { 12029, "Returned if connection to the server failed."},
            { 12183, "Returned by WinHttpReceiveResponse when an overflow condition is encountered in the course of parsing chunked encoding."},
            { 12044, "Returned by WinHttpReceiveResponse when the server requests client authentication."},
            { 12030, "The connection with the server has been reset or terminated, or an incompatible SSL protocol was encountered.For example, WinHTTP version 5.1 does not support SSL2 unless the client specifically enables it."},
            { 12181, "Returned by WinHttpReceiveResponse when a larger number of headers were present in a response than WinHTTP could receive."},
            { 12150, "The requested header cannot be located."},
            { 12182, "Returned by WinHttpReceiveResponse when the size of headers received exceeds the limit for the request handle."},
            { 12019, "The requested operation cannot be carried out because the handle supplied is not in the correct state."},
            { 12018, "The type of handle supplied is incorrect for this operation."},
            { 12004, "An internal error has occurred."},
            { 12009, "A request to WinHttpQueryOption or WinHttpSetOption specified an invalid option value."},
            { 12152, "The server response cannot be parsed."},
            { 12005, "The URL is not valid."},
            { 12015, "The login attempt failed. When this error is encountered, the request handle should be closed with WinHttpCloseHandle. A new request handle must be created before retrying the function that originally produced this error."},
            { 12007, "The server name cannot be resolved."},
            { 12017, "The operation was canceled, usually because the handle on which the request was operating was closed before the operation completed."},
            { 12011, "The requested option cannot be set, only queried."},
            { 12156, "The redirection failed because either the scheme changed or all attempts made to redirect failed(default is five attempts)."},
            { 12032, "The WinHTTP function failed.The desired function can be retried on the same request handle."},
            { 12184, "Returned when an incoming response exceeds an internal WinHTTP size limit."},
            { 12177, "An error was encountered while executing a script."},
            { 12038, "Returned when a certificate CN name does not match the passed value(equivalent to a CERT_E_CN_NO_MATCH error)."},
            { 12037, "Indicates that a required certificate is not within its validity period when verifying against the current system clock or the timestamp in the signed file, or that the validity periods of the certification chain do not nest correctly(equivalent to a CERT_E_EXPIRED or a CERT_E_VALIDITYPERIODNESTING error)."},
            { 12057, "Indicates that revocation cannot be checked because the revocation server was offline(equivalent to CRYPT_E_REVOCATION_OFFLINE)."},
            { 12170, "Indicates that a certificate has been revoked(equivalent to CRYPT_E_REVOKED)."},
            { 12179, "Indicates that a certificate is not valid for the requested usage(equivalent to CERT_E_WRONG_USAGE)."},
            { 12157, "Indicates that an error occurred having to do with a secure channel(equivalent to error codes that begin with \"SEC_E_\" and \"SEC_I_\" listed in the \"winerror.h\" header file)."},
            { 12175, "One or more errors were found in the Secure Sockets Layer(SSL) certificate sent by the server.To determine what type of error was encountered, check for a WINHTTP_CALLBACK_STATUS_SECURE_FAILURE notification in a status callback function.For more information, see WINHTTP_STATUS_CALLBACK."},
            { 12045, "Indicates that a certificate chain was processed, but terminated in a root certificate that is not trusted by the trust provider (equivalent to CERT_E_UNTRUSTEDROOT)."},
            { 12169	, "Indicates that a certificate is invalid(equivalent to errors such as CERT_E_ROLE, CERT_E_PATHLENCONST, CERT_E_CRITICAL, CERT_E_PURPOSE, CERT_E_ISSUERCHAINING, CERT_E_MALFORMED and CERT_E_CHAINING)."},
            { 12012, "The WinHTTP function support is being shut down or unloaded."},
            { 12002, "The request has timed out."},
            { 12167, "The PAC file cannot be downloaded.For example, the server referenced by the PAC URL may not have been reachable, or the server returned a 404 NOT FOUND response."},
            { 12176, "The script type is not supported."},
            { 12006, "The URL specified a scheme other than \"http:\" or \"https:\"."},
        };

        /// <summary>
        /// Managed mirror of the native auto-proxy options passed by ref to WinHttpGetProxyForUrl;
        /// sequential layout keeps the native field order, and the Unicode charset marshals the
        /// string as a wide-char pointer.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct WINHTTP_AUTOPROXY_OPTIONS {
            /// <summary>
            /// U4 marshalling sends these ints as unsigned 32-bit values.
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            internal int dwFlags;
            [MarshalAs(UnmanagedType.U4)]
            internal int dwAutoDetectFlags;
            /// <summary>
            /// Set only in PAC mode and left null when auto-detecting.
            /// </summary>
            internal string lpszAutoConfigUrl;
            /// <summary>
            /// Reserved fields stay at their zero defaults because the struct is created with new.
            /// </summary>
            internal IntPtr lpvReserved;
            [MarshalAs(UnmanagedType.U4)]
            internal int dwReserved;
            /// <summary>
            /// Marshalled as a 4-byte Win32 BOOL by default and set to true before every lookup.
            /// </summary>
            internal bool fAutoLoginIfChallenged;
        }

        // See http://msdn.microsoft.com/en-us/library/aa384123.aspx
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct WINHTTP_PROXY_INFO {
            /// <summary>
            /// Reports whether the result names a proxy, is a direct connection, or is the default.
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            internal int dwAccessType;
            /// <summary>
            /// WinHTTP fills this with a pointer to a wide string that the caller reads and then
            /// releases after the call.
            /// </summary>
            internal IntPtr pwszProxy;
            internal IntPtr pwszProxyBypass;
        }

        // See http://msdn.microsoft.com/en-us/library/aa384122.aspx
        const int WINHTTP_ACCESS_TYPE_DEFAULT_PROXY = 0;
        /// <summary>
        /// Alternatives to the access type actually used, since GetProxyForUrlUsingPac always opens
        /// its session with WINHTTP_ACCESS_TYPE_DEFAULT_PROXY.
        /// </summary>
        const int WINHTTP_ACCESS_TYPE_NO_PROXY = 1;
        const int WINHTTP_ACCESS_TYPE_NAMED_PROXY = 3;

        // See http://msdn.microsoft.com/en-us/library/aa384109.aspx#WINHTTP_AUTOPROXY_AUTO_DETECT
        const int WINHTTP_AUTOPROXY_AUTO_DETECT = 0x00000001;
        /// <summary>
        /// CONFIG_URL is chosen when a PAC URL is given and AUTO_DETECT otherwise; the two are
        /// never combined in dwFlags.
        /// </summary>
        const int WINHTTP_AUTOPROXY_CONFIG_URL = 0x00000002;
        const int WINHTTP_AUTOPROXY_RUN_INPROCESS = 0x00010000;
        const int WINHTTP_AUTOPROXY_RUN_OUTPROCESS_ONLY = 0x00020000;

        // See http://msdn.microsoft.com/en-us/library/aa384113.aspx#WINHTTP_AUTO_DETECT_TYPE_DHCP
        const int WINHTTP_AUTO_DETECT_TYPE_DHCP = 0x00000001;
        /// <summary>
        /// DHCP and DNS_A are ORed together into dwAutoDetectFlags in the auto-detect case.
        /// </summary>
        const int WINHTTP_AUTO_DETECT_TYPE_DNS_A = 0x00000002;

        // See http://msdn.microsoft.com/en-us/library/aa384098.aspx
        [DllImport("winhttp.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        static extern IntPtr WinHttpOpen(string pwszUserAgent, int dwAccessType, IntPtr pwszProxyName, IntPtr pwszProxyBypass, int dwFlags);

        // See http://msdn.microsoft.com/en-us/library/aa384066.aspx
        [DllImport("winhttp.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        static extern bool WinHttpCloseHandle(IntPtr hInternet);

        /// <summary>
        /// Returns false on failure, and SetLastError = true lets Marshal.GetLastWin32Error read
        /// the error code afterwards.
        /// </summary>
        [DllImport("winhttp.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        static extern bool WinHttpGetProxyForUrl(IntPtr hSession, string lpcwszUrl, ref WINHTTP_AUTOPROXY_OPTIONS pAutoProxyOptions, ref WINHTTP_PROXY_INFO pProxyInfo);

        // http://msdn.microsoft.com/en-us/library/aa383143.aspx  for GetLastError
        static string WinHTTPErrorDescription(int code) {
            string description = "";
            // TryGetValue sets description to null when the code is not in the table, so an
            // unknown code returns null rather than the empty string it started with.
            winhttpErrors.TryGetValue(code, out description);
            return description;
        }

        // See http://msdn.microsoft.com/en-us/library/aa383153.aspx
        public static int GetProxyForUrlUsingPac(string targetUrl, string proxyScriptUrl, out string proxyUrl, out string errDescr) {
            // No explicit proxy name or bypass list is given, and flags 0 requests a synchronous
            // session.
            IntPtr hSession = WinHttpOpen("Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.1; SV1; .NET CLR 1.1.4322)", WINHTTP_ACCESS_TYPE_DEFAULT_PROXY,
                            IntPtr.Zero, // WINHTTP_ACCESS_TYPE_NAMED_PROXY does not work; seems like this makes winhttp ignore pac?! WINHTTP_ACCESS_TYPE_NO_PROXY will cause winhttp to open a direct connection
                            IntPtr.Zero, 0);

            WINHTTP_AUTOPROXY_OPTIONS autoProxyOptions = new WINHTTP_AUTOPROXY_OPTIONS();
            WINHTTP_PROXY_INFO proxyInfo = new WINHTTP_PROXY_INFO();
            // Starting both pointers at zero lets the frees below run only on pointers that
            // WinHTTP actually set.
            proxyInfo.pwszProxy = proxyInfo.pwszProxyBypass = IntPtr.Zero;

            // A non-empty script URL selects PAC mode; a null or empty one falls back to
            // auto-detection.
            if (!string.IsNullOrEmpty(proxyScriptUrl)) {
                autoProxyOptions.dwFlags = WINHTTP_AUTOPROXY_CONFIG_URL;
                autoProxyOptions.lpszAutoConfigUrl = proxyScriptUrl;
                autoProxyOptions.dwAutoDetectFlags = 0;
                // Error message if you use PAC and auto detection at the same time:  12178: "The WinHTTP function could not detect the Internet connection type for your computer, given the supplied configuration information."
            }
            else {
                // Auto-detection tries DHCP and DNS discovery of the PAC file.
                autoProxyOptions.dwFlags = WINHTTP_AUTOPROXY_AUTO_DETECT;
                // Not nessesary, only use first method
                autoProxyOptions.dwAutoDetectFlags = WINHTTP_AUTO_DETECT_TYPE_DHCP | WINHTTP_AUTO_DETECT_TYPE_DNS_A;
            }
            autoProxyOptions.fAutoLoginIfChallenged = true;

            // WinHttpGetProxyForUrl leaks per call for some PAC file configuration (http://support.microsoft.com/kb/2062291), so we must use WinHttpCloseHandle at the end
            bool result = WinHttpGetProxyForUrl(hSession, targetUrl, ref autoProxyOptions, ref proxyInfo);

            // error stays 0 on success, and errDescr is assigned before the branch because out
            // parameters must be set on every path.
            int error = 0;
            errDescr = "";
            if (!result) {
                // The error is read straight after the failing call so that no later P/Invoke can
                // overwrite the last error first.
                error = Marshal.GetLastWin32Error();  // Only reliable for synchronous use
                errDescr = WinHTTPErrorDescription(error); // Might not be necessary described by GetLastError
            }

            // The pointer is checked regardless of result, so proxyUrl is assigned on every path.
            if (proxyInfo.pwszProxy != IntPtr.Zero) {
                // The string is copied into managed memory before the native buffer is freed.
                proxyUrl = Marshal.PtrToStringUni(proxyInfo.pwszProxy);
                Marshal.FreeHGlobal(proxyInfo.pwszProxy);
                // Works for "PROXY host:port" and lists like "PROXY host:port; PROXY host:port; DIRECT"
                string[] servers = proxyUrl.Split(';');
                // For example, "PROXY a:80; PROXY b:81; DIRECT" splits into three entries, and the
                // first becomes "a:80"; a bare "host:port" entry passes through with only
                // trimming.
                proxyUrl = servers[0].Replace("PROXY ", "").Trim();
            }
            else {
                // No proxy pointer yields an empty string, not null.
                proxyUrl = "";
            }

            if (proxyInfo.pwszProxyBypass != IntPtr.Zero) {
                // The bypass list is never returned to the caller; it is only released.
                Marshal.FreeHGlobal(proxyInfo.pwszProxyBypass);
            }

            // Free resources
            WinHttpCloseHandle(hSession);
            // Returns 0 on success, otherwise the Win32 error code, whose text is in errDescr, or
            // null if the code is not in the table.
            return error;  // Returns 0 is success
        }
    }
}
