// Stand-in for the game server: a small HTTP server on a loopback address that serves the catalogues (master lists)
// as JSON arrays from Data/<key>.json, the ad ops ("ga" get ad, "aws" ad was shown) at /doi_game, and the promo-code
// redeem (/v2/giftpin/accounts/<account>/redeem/<code>) from Data/promocodes.json. It also answers requests that come
// through it as an HTTP proxy (absolute-form targets), whatever their host.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace Backend
{
    public static class Program
    {
        /// <summary>Port from the first argument or BACKEND_PORT (default 8080); runs until the process ends.</summary>
        public static void Main(string[] args)
        {
            var portText = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("BACKEND_PORT");
            using var server = BackendServer.Start(string.IsNullOrEmpty(portText) ? 8080 : int.Parse(portText));
            Console.WriteLine("Game server stand-in listening on " + server.BaseUrl);
            Thread.Sleep(Timeout.Infinite);
        }
    }

    /// <summary>The server: Start(port) listens on 127.0.0.1 (port 0 takes a free one); Dispose stops it.</summary>
    public sealed class BackendServer : IDisposable
    {
        readonly TcpListener listener;
        readonly string dataDir;
        /// <summary>Ad ids each device has been shown (by the "aws" op).</summary>
        readonly Dictionary<string, HashSet<int>> shownAds = new Dictionary<string, HashSet<int>>();

        /// <summary>http://127.0.0.1:port/</summary>
        public string BaseUrl { get; }
        public int Port { get; }

        BackendServer(int port, string dataDir)
        {
            this.dataDir = dataDir;
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            BaseUrl = $"http://127.0.0.1:{Port}/";
            Task.Run(AcceptLoop);
        }

        public static BackendServer Start(int port = 0, string dataDir = null) =>
            new BackendServer(port, dataDir ?? Path.Combine(AppContext.BaseDirectory, "Data"));

        public void Dispose() => listener.Stop();

        async Task AcceptLoop()
        {
            while (true)
            {
                TcpClient client;
                try { client = await listener.AcceptTcpClientAsync(); }
                catch (Exception) { return; }
                _ = Task.Run(() => Serve(client));
            }
        }

        /// <summary>Reads one request (request line, headers, Content-Length body), answers it and closes.</summary>
        void Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    var stream = client.GetStream();
                    var reader = new StreamReader(stream, Encoding.UTF8);
                    var requestLine = reader.ReadLine();
                    if (requestLine == null) return;
                    int length = 0;
                    for (var line = reader.ReadLine(); !string.IsNullOrEmpty(line); line = reader.ReadLine())
                        if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase)) length = int.Parse(line.Substring(15).Trim());
                    var body = new char[length];
                    for (int read = 0; read < length;)
                    {
                        int n = reader.Read(body, read, length - read);
                        if (n <= 0) break;
                        read += n;
                    }
                    var parts = requestLine.Split(' ');
                    var (status, text) = Answer(parts.Length > 1 ? parts[1] : "/", new string(body));
                    var bytes = Encoding.UTF8.GetBytes(text);
                    var head = $"HTTP/1.1 {status} {(status == 200 ? "OK" : status == 404 ? "Not Found" : "Bad Request")}\r\n" +
                               $"Content-Type: text/plain; charset=utf-8\r\nContent-Length: {bytes.Length}\r\nConnection: close\r\n\r\n";
                    stream.Write(Encoding.ASCII.GetBytes(head));
                    stream.Write(bytes);
                }
                catch (IOException) { }
            }
        }

        /// <summary>Status and body for a request target (origin-form or absolute-form) and its body.</summary>
        (int, string) Answer(string target, string body)
        {
            var path = Uri.TryCreate(target, UriKind.Absolute, out var uri) ? uri.AbsolutePath : target.Split('?')[0];
            var segments = path.Trim('/').Split('/');
            if (segments[0] == "doi_game") return (200, AdOp(ParseForm(body)));
            if (segments.Length == 6 && segments[0] == "v2" && segments[1] == "giftpin" && segments[4] == "redeem")
                return Redeem(Uri.UnescapeDataString(segments[5]));
            var file = Path.Combine(dataDir, segments[0] + ".json");
            if (segments.Length == 1 && segments[0] != "" && segments[0] != "ads" && segments[0] != "promocodes" && File.Exists(file))
                return (200, File.ReadAllText(file));
            return (404, "not found: " + path);
        }

        static Dictionary<string, string> ParseForm(string body) =>
            body.Split('&', StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split('=', 2))
                .ToDictionary(p => WebUtility.UrlDecode(p[0]), p => p.Length > 1 ? WebUtility.UrlDecode(p[1]) : "");

        /// <summary>
        /// "ga": dt = sj.version.platform.base64(device) (the version has dots too); answers the first ad of Data/ads.json that the device has
        /// not been shown, as base64 JSON. "aws": dt = adId.base64(device); remembers the ad as shown.
        /// </summary>
        string AdOp(Dictionary<string, string> form)
        {
            form.TryGetValue("op", out var op);
            form.TryGetValue("dt", out var dt);
            var fields = (dt ?? "").Split('.');
            var ads = JsonDocument.Parse(File.ReadAllText(Path.Combine(dataDir, "ads.json"))).RootElement.EnumerateArray().ToList();
            lock (shownAds)
            {
                if (op == "ga")
                {
                    if (fields.Length < 4 || fields[0] != "sj" || fields[^1] == "") return "[err]bad data[/err]";
                    var shown = Shown(fields[^1]);
                    var ad = ads.FirstOrDefault(a => !shown.Contains(a.GetProperty("id").GetInt32()));
                    if (ad.ValueKind == JsonValueKind.Undefined) return "[err]no ad available[/err]";
                    return "[res]" + Convert.ToBase64String(Encoding.UTF8.GetBytes(ad.GetRawText())) + "[/res]";
                }
                if (op == "aws")
                {
                    if (fields.Length != 2 || !int.TryParse(fields[0], out var adId) || fields[1] == "") return "[err]bad data[/err]";
                    if (!ads.Any(a => a.GetProperty("id").GetInt32() == adId)) return "[err]unknown ad " + adId + "[/err]";
                    Shown(fields[1]).Add(adId);
                    return "[res]ok[/res]";
                }
            }
            return "[err]unknown op[/err]";
        }

        HashSet<int> Shown(string device)
        {
            if (!shownAds.TryGetValue(device, out var set)) shownAds[device] = set = new HashSet<int>();
            return set;
        }

        /// <summary>A code of Data/promocodes.json gets its reward as JSON; any other code a 404 with an error.</summary>
        (int, string) Redeem(string code)
        {
            var codes = JsonDocument.Parse(File.ReadAllText(Path.Combine(dataDir, "promocodes.json"))).RootElement;
            if (codes.TryGetProperty(code, out var reward))
                return (200, "{\"code\":" + JsonSerializer.Serialize(code) + ",\"reward\":" + reward.GetRawText() + "}");
            return (404, "{\"error\":\"unknown code\"}");
        }
    }
}
