// Stand-in for the game engine's WWW and WWWForm over HttpClient: the reply lands on the main thread at a frame.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient();
        readonly CancellationTokenSource cancel = new CancellationTokenSource();

        public string url { get; }
        public bool isDone { get; private set; }
        /// <summary>
        /// Progress jumps from 0 straight to 1 when the reply lands, while Unity's WWW reports a
        /// fraction as the download goes.
        /// </summary>
        public float progress => isDone ? 1f : 0f;
        public string error { get; private set; }
        public byte[] bytes { get; private set; } = Array.Empty<byte>();
        public string text => Encoding.UTF8.GetString(bytes);

        public WWW(string url) : this(url, null, null) { }
        public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
        /// <summary>GET, or POST when there is post data; runs on the thread pool and counts as pending work until done.</summary>
        WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
            if (postData != null) request.Content = new ByteArrayContent(postData);
            foreach (var h in headers ?? new Dictionary<string, string>())
                if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value)) request.Content?.Headers.TryAddWithoutValidation(h.Key, h.Value);
            EngineLoop.BeginPending();
            System.Threading.Tasks.Task.Run(async () =>
            {
                byte[] body = Array.Empty<byte>(); string err = null;
                try
                {
                    using (var reply = await client.SendAsync(request, cancel.Token))
                    {
                        body = await reply.Content.ReadAsByteArrayAsync(cancel.Token);
                        if (!reply.IsSuccessStatusCode) err = (int)reply.StatusCode + " " + reply.ReasonPhrase;
                    }
                }
                catch (OperationCanceledException) { err = cancel.IsCancellationRequested ? "aborted" : "timed out"; }
                catch (Exception e) { err = e.Message; }
                EngineLoop.PostCompleted(() => { bytes = body; error = err; isDone = true; });
            });
        }

        public void Dispose() => cancel.Cancel();
    }

    public class WWWForm
    {
        readonly List<string> fields = new List<string>();
        public void AddField(string fieldName, string value) => fields.Add(Uri.EscapeDataString(fieldName) + "=" + Uri.EscapeDataString(value ?? ""));
        internal byte[] data => Encoding.UTF8.GetBytes(string.Join("&", fields));
        internal Dictionary<string, string> headers => new Dictionary<string, string> { ["Content-Type"] = "application/x-www-form-urlencoded" };
    }
}
