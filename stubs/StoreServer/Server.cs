// Stands in for the servers the shop app calls (its own back end, the marketplace's sites, ipinfo.io and the
// image hosts): one HttpListener that picks the site by the Host header.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace StoreServer
{
    /// <summary>The command-line settings.</summary>
    public sealed class Settings
    {
        public int Port = 5080;
        public bool StatusOn = true;
        public bool UpdateRequired;
        public string Version = "1.0";
        public string Markup = "1.25";
        public string Country = "US";

        public static Settings Parse(string[] args)
        {
            var s = new Settings();
            for (int i = 0; i < args.Length; i++)
            {
                string name = args[i];
                if (i + 1 >= args.Length) throw new ArgumentException("missing value after " + name);
                string value = args[++i];
                switch (name)
                {
                    case "--port": s.Port = int.Parse(value, CultureInfo.InvariantCulture); break;
                    case "--status": s.StatusOn = OnOff(value, "on", "off", name); break;
                    case "--update-required": s.UpdateRequired = OnOff(value, "yes", "no", name); break;
                    case "--version": s.Version = value; break;
                    case "--markup":
                        decimal.Parse(value, NumberStyles.Float, CultureInfo.InvariantCulture);
                        s.Markup = value;
                        break;
                    case "--country": s.Country = value.ToUpperInvariant(); break;
                    default: throw new ArgumentException("unknown option " + name);
                }
            }
            return s;
        }

        static bool OnOff(string value, string yes, string no, string name)
        {
            if (value == yes) return true;
            if (value == no) return false;
            throw new ArgumentException(name + " takes " + yes + " or " + no);
        }
    }

    /// <summary>A request as the sites see it: host without port, path, query and posted form merged.</summary>
    public sealed class Request
    {
        public string Host;
        public string Path;
        public Dictionary<string, string> Query;
        public Dictionary<string, string> Form;
        public string ClientAddress;

        /// <summary>A form field, else the query's, else empty.</summary>
        public string this[string name] =>
            Form.TryGetValue(name, out string v) || Query.TryGetValue(name, out v) ? v : string.Empty;
    }

    public sealed class Response
    {
        public int Status = 200;
        public string ContentType = "text/html; charset=utf-8";
        public byte[] Body = Array.Empty<byte>();
        public List<KeyValuePair<string, string>> Headers = new List<KeyValuePair<string, string>>();

        public static Response Text(string text, string contentType = "text/html; charset=utf-8", int status = 200) =>
            new Response { Status = status, ContentType = contentType, Body = Encoding.UTF8.GetBytes(text) };
        public static Response Json(string json) => Text(json, "application/json; charset=utf-8");
        public static Response NotFound() => Text("<html><body><h1>404 Not Found</h1></body></html>", status: 404);
    }

    public sealed class Server : IDisposable
    {
        readonly HttpListener _listener;
        readonly Backend _backend;
        readonly Marketplace _marketplace;

        public int Port { get; }
        public string Url => "http://127.0.0.1:" + Port;

        Server(HttpListener listener, int port, Settings settings, Catalog catalog)
        {
            _listener = listener;
            Port = port;
            _backend = new Backend(settings);
            _marketplace = new Marketplace(catalog, settings);
            Task.Run(AcceptLoop);
        }

        /// <summary>Port 0 picks a free port. args are the options (--status off, ...); a --port among them is ignored.</summary>
        public static Server Start(int port, params string[] args)
        {
            Settings settings = Settings.Parse(args ?? Array.Empty<string>());
            Catalog catalog = Catalog.Load(Catalog.DefaultPath());
            for (int attempt = 0; ; attempt++)
            {
                int p = port != 0 ? port : FreePort();
                // A host-specific prefix would only take requests whose Host header names 127.0.0.1, so the
                // listener takes every host name; requests from anywhere but this machine are refused.
                var listener = new HttpListener();
                listener.Prefixes.Add("http://+:" + p + "/");
                try
                {
                    listener.Start();
                    settings.Port = p;
                    return new Server(listener, p, settings, catalog);
                }
                catch (HttpListenerException) when (port == 0 && attempt < 20)
                {
                    listener.Close();
                }
            }
        }

        static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Any, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        public void Dispose()
        {
            try { _listener.Stop(); _listener.Close(); } catch (ObjectDisposedException) { }
        }

        async Task AcceptLoop()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await _listener.GetContextAsync(); }
                catch (Exception) { return; }
                _ = Task.Run(() => Serve(context));
            }
        }

        void Serve(HttpListenerContext context)
        {
            Response response;
            try
            {
                // Only loopback clients get an answer, and any other address gets 403 Forbidden,
                // whereas the public sites routed below, such as ipinfo.io, answer callers from
                // any address.
                if (!IPAddress.IsLoopback(context.Request.RemoteEndPoint.Address))
                    response = Response.Text("Forbidden", "text/plain", 403);
                else
                    response = Route(Read(context.Request));
            }
            catch (Exception e)
            {
                response = Response.Text("Internal Server Error: " + e.Message, "text/plain", 500);
            }
            try
            {
                HttpListenerResponse r = context.Response;
                r.StatusCode = response.Status;
                r.ContentType = response.ContentType;
                foreach (var h in response.Headers) r.AppendHeader(h.Key, h.Value);
                r.ContentLength64 = response.Body.Length;
                r.OutputStream.Write(response.Body, 0, response.Body.Length);
                r.Close();
            }
            catch (Exception) { }
        }

        Response Route(Request request)
        {
            string path = request.Path.ToLowerInvariant();
            // Every path ending in .jpg, .jpeg or .png, on any host, gets a blank white PNG sent
            // as image/png, even under a JPEG name, where a real image host sends the stored
            // picture itself.
            if (path.EndsWith(".jpg") || path.EndsWith(".jpeg") || path.EndsWith(".png"))
                return new Response { ContentType = "image/png", Body = BlankPng.For(request.Path) };

            switch (request.Host)
            {
                case "www.storefront.example":
                case "storefront.example":
                    return _backend.Handle(request);
                case "ipinfo.io":
                case "www.ipinfo.io":
                    return _marketplace.IpInfo(request);
                case "www.aliexpress.com":
                case "aliexpress.com":
                case "m.aliexpress.com":
                case "desc.aliexpress.com":
                    return _marketplace.Handle(request);
                default:
                    return Response.NotFound();
            }
        }

        static Request Read(HttpListenerRequest r)
        {
            string host = r.Headers["Host"] ?? string.Empty;
            int colon = host.LastIndexOf(':');
            if (colon > 0 && !host.EndsWith("]")) host = host.Substring(0, colon);

            string raw = r.RawUrl ?? "/";
            int q = raw.IndexOf('?');
            string path = q < 0 ? raw : raw.Substring(0, q);

            string body = string.Empty;
            if (r.HasEntityBody)
                using (var reader = new StreamReader(r.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();

            return new Request
            {
                Host = host.ToLowerInvariant(),
                Path = WebUtility.UrlDecode(path),
                Query = ParseUrlEncoded(q < 0 ? string.Empty : raw.Substring(q + 1)),
                Form = ParseUrlEncoded(body),   // WWWForm posts url-encoded fields
                ClientAddress = r.RemoteEndPoint.Address.ToString(),
            };
        }

        static Dictionary<string, string> ParseUrlEncoded(string text)
        {
            var fields = new Dictionary<string, string>();
            foreach (string pair in text.Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = pair.IndexOf('=');
                string name = WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
                fields[name] = eq < 0 ? string.Empty : WebUtility.UrlDecode(pair.Substring(eq + 1));
            }
            return fields;
        }
    }

    /// <summary>Stands in for every picture the app loads: a blank PNG, WxH when the name ends in _WxH.ext (a
    /// resized copy, as the marketplace's image hosts name them), else 64x64.</summary>
    static class BlankPng
    {
        static readonly Dictionary<(int, int), byte[]> Cache = new Dictionary<(int, int), byte[]>();

        public static byte[] For(string path)
        {
            int w = 64, h = 64;
            var m = System.Text.RegularExpressions.Regex.Match(path, @"_(\d{1,4})x(\d{1,4})\.(jpe?g|png)$", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            if (m.Success)
            {
                w = Math.Clamp(int.Parse(m.Groups[1].Value), 1, 2000);
                h = Math.Clamp(int.Parse(m.Groups[2].Value), 1, 2000);
            }
            lock (Cache)
            {
                if (!Cache.TryGetValue((w, h), out byte[] png)) Cache[(w, h)] = png = Make(w, h);
                return png;
            }
        }

        static byte[] Make(int width, int height)
        {
            var raw = new byte[(width * 3 + 1) * height];   // filter byte 0, then white RGB pixels
            for (int y = 0; y < height; y++)
                Array.Fill(raw, (byte)255, y * (width * 3 + 1) + 1, width * 3);
            byte[] compressed;
            using (var ms = new MemoryStream())
            {
                using (var z = new System.IO.Compression.ZLibStream(ms, System.IO.Compression.CompressionLevel.Optimal, true))
                    z.Write(raw, 0, raw.Length);
                compressed = ms.ToArray();
            }
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var ihdr = new byte[13];
            BigEndian(ihdr, 0, (uint)width);
            BigEndian(ihdr, 4, (uint)height);
            ihdr[8] = 8;   // bit depth
            ihdr[9] = 2;   // truecolour
            Chunk(png, "IHDR", ihdr);
            Chunk(png, "IDAT", compressed);
            Chunk(png, "IEND", Array.Empty<byte>());
            return png.ToArray();
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            var head = new byte[8];
            BigEndian(head, 0, (uint)data.Length);
            Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
            s.Write(head);
            s.Write(data);
            uint crc = 0xFFFFFFFF;
            foreach (byte[] part in new[] { Encoding.ASCII.GetBytes(type), data })
                foreach (byte x in part)
                {
                    crc ^= x;
                    for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
                }
            var tail = new byte[4];
            BigEndian(tail, 0, crc ^ 0xFFFFFFFF);
            s.Write(tail);
        }

        static void BigEndian(byte[] b, int at, uint v)
        {
            b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
        }
    }
}
