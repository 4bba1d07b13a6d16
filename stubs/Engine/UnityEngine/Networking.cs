// Stand-in for the engine (UnityEngine.Networking): UnityWebRequest does real HTTP with a shared HttpClient;
// the frame driver picks the result up on a later frame (isDone, then the waiting coroutine resumes).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        public const string kHttpVerbGET = "GET", kHttpVerbPOST = "POST", kHttpVerbPUT = "PUT", kHttpVerbHEAD = "HEAD", kHttpVerbDELETE = "DELETE", kHttpVerbCREATE = "CREATE";
        public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }

        static readonly HttpClient http = new HttpClient(new SocketsHttpHandler { UseCookies = false }) { Timeout = Timeout.InfiniteTimeSpan };
        static readonly List<UnityWebRequest> inFlight = new List<UnityWebRequest>();

        readonly Dictionary<string, string> headers = new Dictionary<string, string>();
        Dictionary<string, string> responseHeaders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        Task<(int, byte[], Dictionary<string, string>)> task;
        CancellationTokenSource cts;
        UnityWebRequestAsyncOperation op;

        public string url { get; set; }
        public string method { get; set; } = kHttpVerbGET;
        public DownloadHandler downloadHandler { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public bool disposeDownloadHandlerOnDispose { get; set; } = true;
        public bool disposeUploadHandlerOnDispose { get; set; } = true;
        public int timeout { get; set; }
        public long responseCode { get; private set; } = -1;
        public bool isDone { get; private set; }
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get; private set; }
        public string error { get; private set; }
        /// <summary>
        /// Only 0 before completion or 1 after it, while Unity reports fractional progress during
        /// the download.
        /// </summary>
        public float downloadProgress { get { return isDone ? 1f : 0f; } }

        public UnityWebRequest() { }
        public UnityWebRequest(string url) { this.url = url; }
        public UnityWebRequest(Uri uri) { url = uri.ToString(); }
        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
        { this.url = url; this.method = method; this.downloadHandler = downloadHandler; this.uploadHandler = uploadHandler; }

        public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerBuffer(), null); }


        public void SetRequestHeader(string name, string value) { headers[name] = value; }
        public string GetRequestHeader(string name) { return headers.TryGetValue(name, out var v) ? v : null; }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            // A second call returns the first operation again, while Unity throws an
            // InvalidOperationException when a request is sent twice.
            if (op != null) return op;
            op = new UnityWebRequestAsyncOperation { webRequest = this };
            var msg = new HttpRequestMessage(new HttpMethod(method), url);
            var body = uploadHandler?.data;
            if (body != null)
            {
                msg.Content = new ByteArrayContent(body);
                string ct = uploadHandler.contentType ?? GetRequestHeader("Content-Type") ?? "application/octet-stream";
                msg.Content.Headers.TryAddWithoutValidation("Content-Type", ct);
            }
            foreach (var kv in headers)
            {
                if (string.Equals(kv.Key, "Content-Type", StringComparison.OrdinalIgnoreCase)) { msg.Content?.Headers.Remove("Content-Type"); msg.Content?.Headers.TryAddWithoutValidation(kv.Key, kv.Value); }
                else msg.Headers.TryAddWithoutValidation(kv.Key, kv.Value);
            }
            cts = timeout > 0 ? new CancellationTokenSource(TimeSpan.FromSeconds(timeout)) : new CancellationTokenSource();
            var token = cts.Token;
            task = Task.Run(async () =>
            {
                using (var resp = await http.SendAsync(msg, token).ConfigureAwait(false))
                {
                    var bytes = await resp.Content.ReadAsByteArrayAsync(token).ConfigureAwait(false);
                    var hs = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    foreach (var h in resp.Headers.Concat(resp.Content.Headers)) hs[h.Key] = string.Join(", ", h.Value);
                    return ((int)resp.StatusCode, bytes, hs);
                }
            });
            lock (inFlight) inFlight.Add(this);
            return op;
        }


        void Finish((int, byte[], Dictionary<string, string>)? res, string failure)
        {
            if (res.HasValue)
            {
                var (code, bytes, hs) = res.Value;
                responseCode = code;
                responseHeaders = hs;
                downloadHandler?.Receive(bytes);
                if (code >= 400) { isHttpError = true; error = "HTTP/1.1 " + code + " " + ((System.Net.HttpStatusCode)code); }
            }
            else
            {
                responseCode = 0;
                isNetworkError = true;
                error = failure;
            }
            isDone = true;
            Runtime.Log("Http", method + " " + url + " -> " + (error ?? responseCode.ToString()));
            op.Complete();
        }

        // called by the frame driver at the start of each frame
        internal static void Poll()
        {
            UnityWebRequest[] list;
            lock (inFlight) list = inFlight.ToArray();
            foreach (var r in list)
            {
                if (!r.task.IsCompleted) continue;
                lock (inFlight) inFlight.Remove(r);
                if (r.task.Status == TaskStatus.RanToCompletion) r.Finish(r.task.Result, null);
                else if (r.task.IsCanceled || r.cts.IsCancellationRequested) r.Finish(null, "Request timeout");
                else r.Finish(null, "Cannot connect to destination host");
            }
        }
        // the host's frame waits (at most this long, in real time) for requests in flight
        internal static void WaitInFlight(TimeSpan max)
        {
            Task[] tasks;
            lock (inFlight) tasks = inFlight.Select(r => (Task)r.task).ToArray();
            if (tasks.Length == 0) return;
            try { Task.WaitAll(tasks, max); } catch (AggregateException) { }
        }
        internal static void Reset()
        {
            lock (inFlight)
            {
                foreach (var r in inFlight) r.cts?.Cancel();
                inFlight.Clear();
            }
        }

        public void Dispose()
        {
            if (!isDone && task != null) { cts?.Cancel(); lock (inFlight) inFlight.Remove(this); }
            if (disposeDownloadHandlerOnDispose) downloadHandler?.Dispose();
            if (disposeUploadHandlerOnDispose) uploadHandler?.Dispose();
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
        /// <summary>
        /// Stays at 0.5 until the request is done, while Unity reports the real transfer progress.
        /// </summary>
        public override float progress { get { return webRequest.isDone ? 1f : 0.5f; } }
    }

    public class DownloadHandler : IDisposable
    {
        internal byte[] bytes;
        public byte[] data { get { return GetData(); } }
        public string text { get { return GetText(); } }
        public bool isDone { get; internal set; }
        protected virtual byte[] GetData() { return bytes; }
        protected virtual string GetText()
        {
            var d = GetData();
            return d == null ? null : Encoding.UTF8.GetString(d);
        }
        internal virtual void Receive(byte[] b) { bytes = b; isDone = true; }
        public virtual void Dispose() { }
    }
    public sealed class DownloadHandlerBuffer : DownloadHandler
    {
    }
    public sealed class DownloadHandlerTexture : DownloadHandler
    {
        Texture2D tex;
        public DownloadHandlerTexture() { }
        /// <summary>
        /// readable is ignored in this stub, while Unity uses it to decide whether the texture's
        /// pixels can be read from script.
        /// </summary>
        public DownloadHandlerTexture(bool readable) { }
        public Texture2D texture { get { return tex; } }
        internal override void Receive(byte[] b) { base.Receive(b); tex = Texture2D.FromBytes(b); }
    }
    public sealed class DownloadHandlerAssetBundle : DownloadHandler
    {
        AssetBundle bundle;
        /// <summary>
        /// crc and version are ignored in both constructors: no checksum check is made and nothing
        /// is cached, while Unity checks the CRC of the downloaded bundle and uses the version for
        /// its bundle cache.
        /// </summary>
        public DownloadHandlerAssetBundle(string url, uint crc) { }
        public DownloadHandlerAssetBundle(string url, uint version, uint crc) { }
        public AssetBundle assetBundle { get { return bundle; } }
        internal override void Receive(byte[] b) { base.Receive(b); bundle = AssetBundle.LoadFromMemory(b); }
        public static AssetBundle GetContent(UnityWebRequest www) { return (www.downloadHandler as DownloadHandlerAssetBundle)?.assetBundle; }
    }
    public sealed class DownloadHandlerFile : DownloadHandler
    {
        readonly string path;
        public DownloadHandlerFile(string path) { this.path = path; }
        internal override void Receive(byte[] b)
        {
            base.Receive(b);
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
            System.IO.File.WriteAllBytes(path, b);
        }
    }

    public static class UnityWebRequestAssetBundle
    {
        public static UnityWebRequest GetAssetBundle(string uri, uint version, uint crc) { return new UnityWebRequest(uri, "GET", new DownloadHandlerAssetBundle(uri, version, crc), null); }
    }

    public class UploadHandler : IDisposable
    {
        internal byte[] payload;
        public byte[] data { get { return payload; } }
        public string contentType { get; set; }
        public virtual void Dispose() { }
    }
    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { payload = data; }
    }

    /// <summary>
    /// Has no certificate check in this stub, unlike Unity's CertificateHandler, which has a
    /// ValidateCertificate method that a subclass overrides.
    /// </summary>
    public class CertificateHandler : IDisposable
    {
        public void Dispose() { }
    }
}
