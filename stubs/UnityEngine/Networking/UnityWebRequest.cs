// Stand-in for Unity's UnityEngine.Networking.UnityWebRequest and DownloadHandler (no network here): a
// request to a file:// address reads the local file; any other request completes at once with
// Result.ConnectionError and its error text set.
using System;
using System.Collections;
using System.IO;

namespace UnityEngine.Networking
{
    /// <summary>Received data.</summary>
    public class DownloadHandler : IDisposable
    {
        public byte[] data { get; internal set; }
        public bool isDone { get; internal set; }
        public void Dispose() { }
    }

    /// <summary>The running request: yieldable, done when returned here.</summary>
    public class UnityWebRequestAsyncOperation : IEnumerator
    {
        internal UnityWebRequestAsyncOperation(UnityWebRequest request) { webRequest = request; }

        public UnityWebRequest webRequest { get; }

        object IEnumerator.Current => null;
        bool IEnumerator.MoveNext() => false;
        void IEnumerator.Reset() { }
    }

    /// <summary>An HTTP/file request.</summary>
    public class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }

        public UnityWebRequest(string url, string method)
        {
            this.url = url;
            this.method = method;
        }

        public string url { get; set; }
        public string method { get; set; }
        public DownloadHandler downloadHandler { get; set; } = new DownloadHandler();
        public Result result { get; private set; } = Result.InProgress;
        public string error { get; private set; }
        public long responseCode { get; private set; }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, "GET");

        /// <summary>
        /// The request finishes inside this call, including the file read or the failure, unlike
        /// Unity, where it runs in the background and completes over later frames.
        /// </summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            try
            {
                if (url != null && url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                {
                    downloadHandler.data = File.ReadAllBytes(new Uri(url).LocalPath);
                    result = Result.Success;
                    responseCode = 200;
                }
                else
                {
                    result = Result.ConnectionError;
                    error = "Cannot connect to destination host";
                }
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is UriFormatException)
            {
                result = Result.ConnectionError;
                error = "Cannot connect to destination host: " + e.Message;
            }
            downloadHandler.isDone = true;
            return new UnityWebRequestAsyncOperation(this);
        }
        public void Dispose() => downloadHandler?.Dispose();
    }
}
