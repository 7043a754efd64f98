// Stand-in for the Unity engine: WWW and WWWForm. http(s) URLs are fetched for real with System.Net.Http on a
// background task (GET, or POST when there is post data); "jar:file://<dataPath>!/assets/<name>" reads
// <dataPath>/StreamingAssets/<name> as an APK's assets are; "file://<path>" reads the file. A coroutine may yield a
// WWW: it is a CustomYieldInstruction that keeps waiting until isDone.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient s_Client = new HttpClient(new HttpClientHandler { UseProxy = false, UseCookies = false })
        {
            Timeout = Timeout.InfiniteTimeSpan
        };

        readonly string m_Url;
        readonly CancellationTokenSource m_Cancel = new CancellationTokenSource();
        volatile bool m_Done;
        byte[] m_Bytes = new byte[0];
        string m_Error;
        Dictionary<string, string> m_Headers = NewHeaders();
        Texture2D m_Texture;

        public WWW(string url) : this(url, (byte[])null, null) { }

        public WWW(string url, WWWForm form) : this(url, form == null ? null : form.data, form == null ? null : form.headers) { }

        public WWW(string url, byte[] postData) : this(url, postData, null) { }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            m_Url = url;
            string path = LocalPath(url);
            if (path != null)
            {
                ReadFile(path);
                return;
            }
            if (url == null || !(url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase)))
            {
                Finish(null, "<url> malformed", null);
                return;
            }
            Task.Run(() => Fetch(url, postData, headers));
        }

        static Dictionary<string, string> NewHeaders() => new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        // The file a jar:file:// or file:// URL names, or null for other URLs.
        static string LocalPath(string url)
        {
            if (url == null) return null;
            if (url.StartsWith("jar:file://", StringComparison.OrdinalIgnoreCase))
            {
                string rest = url.Substring("jar:file://".Length);
                int bang = rest.IndexOf("!/", StringComparison.Ordinal);
                if (bang < 0) return rest;
                string inner = rest.Substring(bang + 2);
                if (inner.StartsWith("assets/", StringComparison.Ordinal)) inner = inner.Substring("assets/".Length);
                return Path.Combine(rest.Substring(0, bang), "StreamingAssets", inner);
            }
            if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                string p = url.Substring("file://".Length);
                // file:///C:/x on Windows
                if (p.Length > 2 && p[0] == '/' && p[2] == ':') p = p.Substring(1);
                return p;
            }
            return null;
        }

        void ReadFile(string path)
        {
            try
            {
                if (!File.Exists(path))
                {
                    string unescaped = Uri.UnescapeDataString(path);
                    if (File.Exists(unescaped)) path = unescaped;
                }
                Finish(File.ReadAllBytes(path), null, null);
            }
            catch (Exception e)
            {
                Finish(null, "Couldn't open file " + path + " (" + e.Message + ")", null);
            }
        }

        async Task Fetch(string url, byte[] postData, Dictionary<string, string> headers)
        {
            try
            {
                var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
                string contentType = "application/x-www-form-urlencoded";
                if (headers != null)
                {
                    foreach (var h in headers)
                    {
                        if (string.Equals(h.Key, "Content-Type", StringComparison.OrdinalIgnoreCase)) contentType = h.Value;
                        else request.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    }
                }
                if (postData != null)
                {
                    request.Content = new ByteArrayContent(postData);
                    request.Content.Headers.TryAddWithoutValidation("Content-Type", contentType);
                }
                using (HttpResponseMessage response = await s_Client.SendAsync(request, m_Cancel.Token).ConfigureAwait(false))
                {
                    byte[] body = await response.Content.ReadAsByteArrayAsync(m_Cancel.Token).ConfigureAwait(false);
                    var headerMap = NewHeaders();
                    foreach (var h in response.Headers) headerMap[h.Key] = string.Join(", ", h.Value);
                    foreach (var h in response.Content.Headers) headerMap[h.Key] = string.Join(", ", h.Value);
                    int code = (int)response.StatusCode;
                    headerMap["STATUS"] = "HTTP/" + response.Version.ToString(2) + " " + code + " " + response.ReasonPhrase;
                    string error = code >= 400 ? code + " " + response.ReasonPhrase : null;
                    Finish(body, error, headerMap);
                }
            }
            catch (OperationCanceledException)
            {
                Finish(null, "Request aborted", null);
            }
            catch (Exception e)
            {
                Finish(null, "Cannot connect to destination host (" + (e.InnerException ?? e).Message + ")", null);
            }
        }

        void Finish(byte[] body, string error, Dictionary<string, string> headers)
        {
            if (m_Done) return;
            m_Bytes = body ?? new byte[0];
            m_Error = error;
            if (headers != null) m_Headers = headers;
            m_Done = true;
        }

        public override bool keepWaiting => !m_Done;

        public string url => m_Url;
        public bool isDone => m_Done;
        /// <summary>
        /// Progress jumps from 0 to 1 only when the request is done, unlike Unity's WWW, which
        /// reports fractional progress while downloading.
        /// </summary>
        public float progress => m_Done ? 1f : 0f;
        public string error => m_Done ? m_Error : null;
        public byte[] bytes => m_Done ? m_Bytes : new byte[0];
        public Dictionary<string, string> responseHeaders => m_Done ? m_Headers : NewHeaders();

        public string text
        {
            get
            {
                if (!m_Done) return "";
                string s = Encoding.UTF8.GetString(m_Bytes);
                return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
            }
        }

        // Art is not shipped: a downloaded picture is a blank placeholder texture.
        public Texture2D texture
        {
            get
            {
                if (m_Texture == null) m_Texture = new Texture2D(2, 2);
                return m_Texture;
            }
        }

        public void Dispose()
        {
            if (!m_Done) m_Cancel.Cancel();
        }

        public static string EscapeURL(string s) => EscapeURL(s, Encoding.UTF8);
        public static string EscapeURL(string s, Encoding e) => s == null ? null : HttpUtility.UrlEncode(s, e);
    }

    public class WWWForm
    {
        /// <summary>
        /// No member here adds entries, so these lists stay empty, m_Multipart stays false, data is
        /// an empty array and headers always name url-encoded content. Unity's WWWForm fills them
        /// through AddField and AddBinaryData.
        /// </summary>
        readonly List<string> m_Names = new List<string>();
        readonly List<byte[]> m_Values = new List<byte[]>();
        readonly List<string> m_FileNames = new List<string>();
        readonly List<string> m_Types = new List<string>();
        readonly string m_Boundary = "----StandInBoundary" + Guid.NewGuid().ToString("N");
        bool m_Multipart;

        public Dictionary<string, string> headers
        {
            get
            {
                var h = new Dictionary<string, string>();
                h["Content-Type"] = m_Multipart ? "multipart/form-data; boundary=\"" + m_Boundary + "\"" : "application/x-www-form-urlencoded";
                return h;
            }
        }

        public byte[] data
        {
            get
            {
                var ms = new MemoryStream();
                if (!m_Multipart)
                {
                    for (int i = 0; i < m_Names.Count; i++)
                    {
                        if (i > 0) ms.WriteByte((byte)'&');
                        byte[] part = Encoding.ASCII.GetBytes(HttpUtility.UrlEncode(m_Names[i], Encoding.UTF8) + "=" + HttpUtility.UrlEncode(m_Values[i]));
                        ms.Write(part, 0, part.Length);
                    }
                    return ms.ToArray();
                }
                for (int i = 0; i < m_Names.Count; i++)
                {
                    var head = new StringBuilder();
                    head.Append("--").Append(m_Boundary).Append("\r\n");
                    head.Append("Content-Disposition: form-data; name=\"").Append(m_Names[i]).Append('"');
                    if (m_FileNames[i] != null) head.Append("; filename=\"").Append(m_FileNames[i]).Append('"');
                    head.Append("\r\nContent-Type: ").Append(m_Types[i]).Append("\r\n\r\n");
                    byte[] h = Encoding.UTF8.GetBytes(head.ToString());
                    ms.Write(h, 0, h.Length);
                    ms.Write(m_Values[i], 0, m_Values[i].Length);
                    ms.Write(new byte[] { 13, 10 }, 0, 2);
                }
                byte[] tail = Encoding.UTF8.GetBytes("--" + m_Boundary + "--\r\n");
                ms.Write(tail, 0, tail.Length);
                return ms.ToArray();
            }
        }
    }
}
