// Stands in for the magazine's content server: serves www/ (any path, query ignored), logs every
// request, and records what mail.php and RegisterDeviceIDtoDB.php receive in DATA/posted.log.
using System.Runtime.CompilerServices;
using Microsoft.AspNetCore.Http;

public static class Server
{
    public static void Main(string[] args) => Build(args).Run();

    static string Here([CallerFilePath] string p = "") => Path.GetDirectoryName(p);

    static string Fields(IEnumerable<KeyValuePair<string, Microsoft.Extensions.Primitives.StringValues>> f) =>
        string.Join("&", f.Select(kv => kv.Key + "=" + kv.Value));

    // Options: --urls URL, --data DIR (where posted.log goes; default a new temp folder).
    public static WebApplication Build(string[] args, string wwwRoot = null)
    {
        var b = WebApplication.CreateBuilder(args);
        b.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
        var app = b.Build();
        string www = wwwRoot ?? Path.Combine(Here(), "www");
        string data = app.Configuration["data"] ?? Directory.CreateTempSubdirectory("server-").FullName;
        Directory.CreateDirectory(data);
        string posted = Path.Combine(data, "posted.log");
        Console.WriteLine("www: " + www + "\ndata: " + data);
        app.Run(async c =>
        {
            var r = c.Request;
            string path = r.Path.Value, q = Fields(r.Query), form = r.HasFormContentType ? Fields(await r.ReadFormAsync()) : "";
            Console.WriteLine(r.Method + " " + path + (q == "" ? "" : " ?" + q) + (form == "" ? "" : " form: " + form));
            string reply = path switch { "/mail.php" => "OK", "/RegisterDeviceIDtoDB.php" => "0", _ => null };
            if (reply != null)
            {
                lock (posted) File.AppendAllText(posted, path + " " + string.Join("&", new[] { q, form }.Where(s => s != "")) + "\n");
                await c.Response.WriteAsync(reply);
                return;
            }
            string file = Path.Combine(www, path.TrimStart('/'));
            if (!File.Exists(file)) { c.Response.StatusCode = 404; return; }
            c.Response.ContentType = Path.GetExtension(file) switch
            {
                ".html" => "text/html; charset=utf-8",
                ".php" or ".txt" or ".xml" or "" => "text/plain; charset=utf-8",
                _ => "application/octet-stream"
            };
            await c.Response.SendFileAsync(file);
        });
        return app;
    }
}
