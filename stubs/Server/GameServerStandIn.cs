// Stand-in for the game server and the CDN: one HttpListener on 127.0.0.1 answering API calls with data files.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;

namespace Server
{
    /// <summary>
    /// POST or GET /api/&lt;Controller&gt;/&lt;Action&gt; answers with Server/data/&lt;Controller&gt;_&lt;Action&gt;.json (the same
    /// file every call); /cdn/&lt;path&gt; serves Server/cdn/&lt;path&gt;. Both folders sit beside the running program.
    /// </summary>
    public static class GameServerStandIn
    {
        static HttpListener listener;
        static readonly ConcurrentDictionary<string, string> overrides = new ConcurrentDictionary<string, string>();
        public static string DataFolder => Path.Combine(AppContext.BaseDirectory, "Server", "data");
        public static string CdnFolder => Path.Combine(AppContext.BaseDirectory, "Server", "cdn");

        /// <summary>Starts listening on StandInSettings.Port; a second call does nothing.</summary>
        public static void Start()
        {
            lock (overrides)
            {
                if (listener != null) return;
                var l = new HttpListener();
                l.Prefixes.Add($"http://127.0.0.1:{StandInSettings.Port}/");
                l.Start();
                listener = l;
                Task.Run(Loop);
            }
        }

        /// <summary>Test hook: answers "Controller_Action" (or a CDN path such as "meta/info.txt") with this text instead of its file until ClearOverrides.</summary>
        public static void Override(string call, string json) => overrides[call] = json;
        public static void ClearOverrides() => overrides.Clear();

        static async Task Loop()
        {
            while (true)
            {
                var context = await listener.GetContextAsync();
                _ = Task.Run(() => Answer(context));
            }
        }

        static void Answer(HttpListenerContext context)
        {
            var response = context.Response;
            try
            {
                context.Request.InputStream.CopyTo(Stream.Null);
                var path = Uri.UnescapeDataString(context.Request.Url.AbsolutePath).TrimStart('/');
                byte[] body = null;
                if (path.StartsWith("api/"))
                {
                    var call = path.Substring(4).Trim('/').Replace('/', '_');
                    if (overrides.TryGetValue(call, out var json)) body = Encoding.UTF8.GetBytes(json);
                    else body = Read(DataFolder, call + ".json");
                    response.ContentType = "application/json; charset=utf-8";
                }
                else if (path.StartsWith("cdn/")) body = overrides.TryGetValue(path.Substring(4), out var text) ? Encoding.UTF8.GetBytes(text) : Read(CdnFolder, path.Substring(4));
                if (body == null)
                {
                    Console.Error.WriteLine($"server stand-in: nothing for /{path}");
                    response.StatusCode = 404;
                    response.ContentType = "text/plain";
                    body = Encoding.UTF8.GetBytes("not found");
                }
                response.ContentLength64 = body.Length;
                response.OutputStream.Write(body, 0, body.Length);
            }
            catch (Exception e) { Console.Error.WriteLine("server stand-in: " + e.Message); }
            finally { try { response.Close(); } catch (Exception) { } }
        }

        /// <summary>The file's bytes, or null when missing or outside the folder.</summary>
        static byte[] Read(string folder, string relative)
        {
            var root = Path.GetFullPath(folder) + Path.DirectorySeparatorChar;
            var file = Path.GetFullPath(Path.Combine(root, relative));
            return file.StartsWith(root) && File.Exists(file) ? File.ReadAllBytes(file) : null;
        }
    }
}
