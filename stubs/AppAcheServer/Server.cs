// Replacement of the AppAche ad API, which this machine can't reach: an HTTP server on 127.0.0.1
// serving the ads of ads.tsv by game key and language, a blank PNG as each ad's image, and counting clicks.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Unicode;
using System.Threading;
using System.Threading.Tasks;

namespace AppAcheServer
{
    public static class Server
    {
        static readonly byte[] blankPng = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII=");
        static readonly JsonSerializerOptions json = new JsonSerializerOptions { Encoder = JavaScriptEncoder.Create(UnicodeRanges.All) };
        static string address;
        static int clicks;

        public static int Clicks
        {
            get { return clicks; }
        }

        // Starts the server once, on a free port, and gives the API address: http://127.0.0.1:<port>/api/games/
        public static string Start()
        {
            if (address != null)
                return address;
            var ads = File.ReadLines(Path.Combine(AppContext.BaseDirectory, "AppAcheServer", "ads.tsv"))
                .Where(l => !l.StartsWith("#")).Select(l => l.Split('\t')).ToList();
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var root = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            var listener = new HttpListener();
            listener.Prefixes.Add(root);
            listener.Start();
            Task.Run(async () =>
            {
                while (true)
                {
                    var context = await listener.GetContextAsync();
                    try
                    {
                        Answer(context, ads, root);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("[AppAche API] " + e.Message);
                    }
                }
            });
            return address = root + "api/games/";
        }

        // GET /api/games/<key>/eng/ or /rus/: the ad; /image.png: its image; /click/: counts a click.
        static void Answer(HttpListenerContext context, List<string[]> ads, string root)
        {
            var path = context.Request.Url.AbsolutePath.Trim('/').Split('/');
            byte[] body = null;
            var type = "application/json; charset=utf-8";
            if (path.Length == 4 && path[0] == "api" && path[1] == "games" && ads.Any(a => a[0] == path[2]))
            {
                var key = path[2];
                var ad = ads.FirstOrDefault(a => a[0] == key && a[1] == path[3]);
                if (path[3] == "click")
                {
                    Interlocked.Increment(ref clicks);
                    Console.WriteLine("[AppAche API] click on " + key);
                    body = Encoding.UTF8.GetBytes("{}");
                }
                else if (path[3] == "image.png")
                {
                    body = blankPng;
                    type = "image/png";
                }
                else if (ad != null)
                {
                    var answer = new Dictionary<string, string> { ["caption"] = ad[2], ["image"] = root + "api/games/" + key + "/image.png", ["url"] = ad[3] };
                    body = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(answer, json));
                }
            }
            context.Response.StatusCode = body == null ? 404 : 200;
            context.Response.ContentType = type;
            context.Response.Close(body ?? new byte[0], false);
        }
    }
}
