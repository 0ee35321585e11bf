// Stand-in for the Unity engine's networking: WWW, WWWForm and UnityEngine.Networking.UnityWebRequest,
// run on HttpClient without holding up the frames. With the setting STUB_SERVER (read at each request)
// every request goes there instead: same path and query, the original host in the Host header.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    internal sealed class NetResult
    {
        public byte[] body = Array.Empty<byte>();
        public long status;
        public string reason = "", networkError;
        public Dictionary<string, string> headers = new Dictionary<string, string>();
    }

    internal static class Net
    {
        static readonly HttpClient client = new HttpClient(new SocketsHttpHandler
        {
            UseCookies = false,
            AutomaticDecompression = DecompressionMethods.All,
            ConnectTimeout = TimeSpan.FromSeconds(10),
        }) { Timeout = TimeSpan.FromSeconds(20) };

        static readonly List<(Task<NetResult> task, Action<NetResult> done)> pending = new List<(Task<NetResult>, Action<NetResult>)>();

        internal static bool InFlight => pending.Count > 0;

        internal static void Start(string url, string method, byte[] body, IDictionary<string, string> headers, Action<NetResult> done)
        {
            Task<NetResult> task;
            try { task = Send(url, method, body, headers); }
            catch (Exception e) { task = Task.FromResult(new NetResult { networkError = e.Message }); }
            pending.Add((task, done));
        }

        static Task<NetResult> Send(string url, string method, byte[] body, IDictionary<string, string> headers)
        {
            var uri = new Uri(url);
            if (uri.IsFile) return Task.Run(() => File.Exists(uri.LocalPath)
                ? new NetResult { body = File.ReadAllBytes(uri.LocalPath), status = 200 }
                : new NetResult { networkError = "Couldn't open file " + uri.LocalPath });
            if (uri.Scheme != "http" && uri.Scheme != "https") throw new ArgumentException("Unsupported URL " + url);
            var req = new HttpRequestMessage(new HttpMethod(method), uri);
            string stub = Environment.GetEnvironmentVariable("STUB_SERVER");
            if (!string.IsNullOrEmpty(stub))
            {
                req.RequestUri = new Uri(stub.TrimEnd('/') + uri.PathAndQuery);
                req.Headers.Host = uri.Authority;
            }
            if (body != null) req.Content = new ByteArrayContent(body);
            if (headers != null)
                foreach (KeyValuePair<string, string> h in headers)
                {
                    if (h.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase))
                    {
                        req.Content ??= new ByteArrayContent(Array.Empty<byte>());
                        req.Content.Headers.Remove("Content-Type");
                        req.Content.Headers.TryAddWithoutValidation("Content-Type", h.Value);
                    }
                    else req.Headers.TryAddWithoutValidation(h.Key, h.Value);
                }
            return Run(req);
        }

        static async Task<NetResult> Run(HttpRequestMessage req)
        {
            var r = new NetResult();
            try
            {
                using HttpResponseMessage resp = await client.SendAsync(req).ConfigureAwait(false);
                r.body = await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                r.status = (long)resp.StatusCode;
                r.reason = resp.ReasonPhrase ?? "";
                r.headers["STATUS"] = "HTTP/" + resp.Version + " " + r.status + " " + r.reason;
                foreach (var h in resp.Headers) r.headers[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                foreach (var h in resp.Content.Headers) r.headers[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
            }
            catch (Exception e) { r.networkError = e is TaskCanceledException ? "Request timeout" : e.InnerException?.Message ?? e.Message; }
            finally { req.Dispose(); }
            return r;
        }

        // Completed requests become visible at the start of a frame, on the main thread.
        internal static void Publish()
        {
            foreach (var p in pending.ToArray())
                if (p.task.IsCompleted)
                {
                    pending.Remove(p);
                    p.done(p.task.IsCompletedSuccessfully ? p.task.Result : new NetResult { networkError = p.task.Exception?.GetBaseException().Message });
                }
        }

        // Waits in real time until a request in flight completes (or the timeout passes).
        internal static void WaitAny(int milliseconds)
        {
            Task[] tasks = pending.ConvertAll(p => (Task)p.task).ToArray();
            if (tasks.Length > 0) Task.WaitAny(tasks, milliseconds);
        }

        internal static void Clear() => pending.Clear();
    }

    public sealed class WWWForm
    {
        readonly List<string> fields = new List<string>();
        public void AddField(string fieldName, string value)
        {
            if (value == null) throw new ArgumentNullException(nameof(value));
            fields.Add(WWW.EscapeURL(fieldName) + "=" + WWW.EscapeURL(value));
        }
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString(System.Globalization.CultureInfo.InvariantCulture));
        public byte[] data => Encoding.UTF8.GetBytes(string.Join("&", fields));
        public Dictionary<string, string> headers => new Dictionary<string, string> { ["Content-Type"] = "application/x-www-form-urlencoded" };
    }

    public sealed class WWW : CustomYieldInstruction, IDisposable
    {
        NetResult result;
        public string url { get; }

        public WWW(string url) : this(url, null, null) { }
        public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
        public WWW(string url, byte[] postData) : this(url, postData, new Dictionary<string, string> { ["Content-Type"] = "application/x-www-form-urlencoded" }) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            Net.Start(url, postData == null ? "GET" : "POST", postData, headers, r => result = r);
        }

        public bool isDone => result != null;
        public override bool keepWaiting => result == null;
        /// <summary>
        /// Progress here is only 0 before the result arrives and 1 after it; Unity's WWW reports
        /// fractional download progress in between.
        /// </summary>
        public float progress => isDone ? 1f : 0f;
        public byte[] bytes => result?.body ?? Array.Empty<byte>();
        public string text => Encoding.UTF8.GetString(bytes);
        /// <summary>
        /// This gives null before completion and an empty string after a successful response, where
        /// Unity's WWW gives null whenever there is no error.
        /// </summary>
        public string error => result == null ? null : result.networkError ?? (result.status >= 400 ? result.status + " " + result.reason : "");
        public Dictionary<string, string> responseHeaders => result != null ? new Dictionary<string, string>(result.headers) : new Dictionary<string, string>();
        public Texture2D texture
        {
            get
            {
                var t = new Texture2D(8, 8);
                t.LoadImage(bytes);
                return t;
            }
        }
        /// <summary>
        /// Dispose does nothing in this stub; in Unity it aborts a download still in progress and
        /// frees the request.
        /// </summary>
        public void Dispose() { }

        public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
        public static string UnEscapeURL(string s) => WebUtility.UrlDecode(s);
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        internal byte[] bytes = Array.Empty<byte>();
        public byte[] data => bytes;
        public string text => Encoding.UTF8.GetString(bytes);
        public bool isDone { get; internal set; }
    }
    public sealed class DownloadHandlerBuffer : DownloadHandler { }

    public sealed class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
    }

    public class UnityWebRequest : IDisposable
    {
        readonly Dictionary<string, string> headers = new Dictionary<string, string>();
        NetResult result;
        public string url { get; set; }
        public string method { get; set; } = "GET";
        public DownloadHandler downloadHandler { get; set; } = new DownloadHandlerBuffer();

        public static UnityWebRequest Get(string uri) => new UnityWebRequest { url = uri };
        public void SetRequestHeader(string name, string value) => headers[name] = value;

        public AsyncOperation Send() => SendWebRequest();
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var op = new UnityWebRequestAsyncOperation { webRequest = this };
            Net.Start(url, method, null, headers, r =>
            {
                result = r;
                if (downloadHandler != null) { downloadHandler.bytes = r.body; downloadHandler.isDone = true; }
                op.isDone = true;
            });
            return op;
        }

        public bool isDone => result != null;
        public string error => result?.networkError;
        public bool isNetworkError => result?.networkError != null;
        public bool isHttpError => result != null && result.networkError == null && result.status >= 400;
        /// <summary>
        /// Dispose does nothing here, while Unity's UnityWebRequest aborts an unfinished request
        /// and releases its native resources.
        /// </summary>
        public void Dispose() { }
    }
}
