// Stand-in for the XSI application server (not the real one): host, authentication and routing of the
// XSI-Actions requests the plug-in sends, the OAuth token path and the device configuration files.
// Usage: dotnet run --project stubs/XsiServer -- [--urls http://localhost:5080] [--data users.xml] [--token-path /oauth/token]
using System.Net;
using System.Text;
using System.Text.Json;
using System.Xml.Linq;
using XsiServer;

var builder = WebApplication.CreateBuilder(args);
var urls = builder.Configuration["urls"] ?? "http://localhost:5080";
foreach (var url in urls.Split(';', StringSplitOptions.RemoveEmptyEntries))
{
    var host = new Uri(url.Replace("*", "0.0.0.0").Replace("+", "0.0.0.0")).Host;
    if (host != "localhost" && !(IPAddress.TryParse(host.Trim('[', ']'), out var ip) && IPAddress.IsLoopback(ip)))
    {
        Console.Error.WriteLine($"Refusing to listen on {url}: loopback addresses only (use localhost).");
        return 2;
    }
}

builder.WebHost.UseUrls(urls);
builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
var dataFile = Path.GetFullPath(builder.Configuration["data"] ?? Path.Combine(AppContext.BaseDirectory, "users.xml"));
var tokenPath = "/" + (builder.Configuration["token-path"] ?? "/oauth/token").Trim('/');
var store = Store.Load(dataFile);
Console.WriteLine($"XSI stand-in: data {dataFile}, token path {tokenPath}");

var app = builder.Build();
app.Run(async ctx =>
{
    var req = ctx.Request;
    var body = req.ContentLength > 0 || req.Headers.TransferEncoding.Count > 0
        ? await new StreamReader(req.Body, Encoding.UTF8).ReadToEndAsync()
        : null;
    Reply reply;
    lock (store.Gate)
    {
        reply = Route(ctx, body);
    }

    Console.WriteLine($"{DateTime.Now:HH:mm:ss} {req.Method} {req.Path}{req.QueryString} -> {reply.Status}");
    ctx.Response.StatusCode = reply.Status;
    if (reply.Status == 401)
    {
        ctx.Response.Headers.WWWAuthenticate = "Basic realm=\"xsi\"";
    }

    if (reply.Body != null)
    {
        ctx.Response.ContentType = reply.Type;
        await ctx.Response.WriteAsync(reply.Body);
    }
});
app.Run();
return 0;

Reply Route(HttpContext ctx, string body)
{
    var path = ctx.Request.Path.Value ?? "/";
    var segs = path.Split('/', StringSplitOptions.RemoveEmptyEntries);
    if (string.Equals(path.TrimEnd('/'), tokenPath, StringComparison.OrdinalIgnoreCase))
    {
        return Token(ctx);
    }

    if (segs.Length >= 2 && segs[0] == "dms")
    {
        return DeviceConfig(ctx, segs[1]);
    }

    return Actions(ctx, segs, body);
}

// XSI-Actions: any path prefix, routed on what follows the first "user" segment (or a bare trailing "v2.0").
Reply Actions(HttpContext ctx, string[] segs, string body)
{
    var ui = Array.IndexOf(segs, "user");
    var pathUser = ui >= 0 && ui + 1 < segs.Length ? segs[ui + 1] : null;
    var user = Authenticate(ctx, pathUser);
    if (user == null)
    {
        return new Reply(401);
    }

    var method = ctx.Request.Method;
    if (pathUser == null)
    {
        return method == "GET" && segs.Length > 0 && segs[^1] == "v2.0"
            ? Xml(new XElement(X("Versions"), new XElement(X("commands"), new XElement(X("baseline"), store.Baseline))))
            : NotFound(ctx.Request.Path);
    }

    var rest = segs[(ui + 2)..];
    var sub = string.Join('/', rest);
    switch (method, sub)
    {
        case ("GET", "profile"):
            return Xml(Profile(user));
        case ("GET", "profile/device"):
            return Xml(new XElement(X("AccessDevices"), user.Devices.Select(d => AccessDevice(ctx, d))));
        case ("PUT", "profile/password"):
            return ChangePassword(user, body);
        case ("GET", "services"):
            var prefix = "/" + string.Join('/', segs[..(ui + 2)]) + "/services/";
            return Xml(new XElement(X("Services"), user.Services.Select(s =>
                new XElement(X("service"), new XElement(X("name"), s.Name), new XElement(X("uri"), prefix + s.Path)))));
    }

    if (rest.Length >= 2 && rest[0] == "services")
    {
        return Service(user, method, string.Join('/', rest[1..]), body);
    }

    return NotFound(ctx.Request.Path);
}

// GET/PUT/POST/DELETE services/{name}: PUT replaces, POST adds or merges child elements, DELETE removes.
Reply Service(User user, string method, string key, string body)
{
    var docs = user.ServiceDocs;
    switch (method)
    {
        case "GET":
            return docs.TryGetValue(key, out var doc) ? Xml(doc) : NotFound("service " + key);
        case "DELETE":
            return docs.Remove(key) ? new Reply(200) : NotFound("service " + key);
        case "PUT" or "POST":
            var sent = ParseXml(body);
            if (sent == null)
            {
                return Error(400, 4000, "Request body is not an XML document");
            }

            if (method == "POST" && docs.TryGetValue(key, out var old) && old.Name == sent.Name)
            {
                foreach (var child in sent.Elements())
                {
                    var same = old.Element(child.Name);
                    if (same != null) same.ReplaceWith(child); else old.Add(child);
                }
            }
            else
            {
                docs[key] = sent;
            }

            return new Reply(200);
        default:
            return NotFound("service " + key);
    }
}

Reply ChangePassword(User user, string body)
{
    var portal = ParseXml(body);
    string Field(string name) => portal?.Elements().FirstOrDefault(e => e.Name.LocalName == name)?.Value;
    if (portal?.Name.LocalName != "Portal" || string.IsNullOrEmpty(Field("newPassword")))
    {
        return Error(400, 4000, "Expected <Portal> with oldPassword and newPassword");
    }

    if (Field("oldPassword") != user.Password)
    {
        return Error(400, 4003, "Old password is not correct");
    }

    user.Password = Field("newPassword");
    return new Reply(200);
}

XElement Profile(User u)
{
    XElement E(string name) => u.Attr(name) is { } v ? new XElement(X(name), v) : null;
    var sp = u.Attr("serviceProvider") is { } spv
        ? new XElement(X("serviceProvider"), new XAttribute("isEnterprise", u.Attr("isEnterprise") ?? "false"), spv)
        : null;
    var details = new XElement(X("details"), new XElement(X("userId"), u.Attr("userId") ?? u.Id),
        E("firstName"), E("lastName"), E("groupId"), sp, E("number"), E("extension"));
    var more = new XElement(X("additionalDetails"), E("department"), E("emailAddress"));
    return new XElement(X("Profile"), details, more.HasElements ? more : null, E("passwordExpiresDays"), E("countryCode"));
}

XElement AccessDevice(HttpContext ctx, XElement d)
{
    XElement E(string name, string attr) => d.Attribute(attr) is { } a ? new XElement(X(name), a.Value) : null;
    var url = (string)d.Attribute("typeUrl");
    if (url != null && url.StartsWith('/'))
    {
        // Relative URL in the data: point back at this server. The client's Host header carries no
        // port, so the port is the one the request came in on.
        url = $"{ctx.Request.Scheme}://{ctx.Request.Host.Host}:{ctx.Connection.LocalPort}{url}";
    }

    var creds = d.Attribute("userName") != null
        ? new XElement(X("deviceUserNamePassword"), E("userName", "userName"), E("password", "password"))
        : null;
    return new XElement(X("accessDevice"), E("deviceType", "type"), E("deviceName", "name"), E("deviceLinePort", "linePort"),
        url != null ? new XElement(X("deviceTypeUrl"), url) : null, E("endpointType", "endpointType"), E("version", "version"), creds);
}

// GET /dms/{device}/...: the device's configuration file (no namespace), Basic auth with the device
// credentials unless the device has none or says configAuth="none".
Reply DeviceConfig(HttpContext ctx, string name)
{
    var device = store.FindDevice(name);
    var config = device?.Element("config")?.Elements().FirstOrDefault();
    if (ctx.Request.Method != "GET" || config == null)
    {
        return NotFound(ctx.Request.Path);
    }

    var (u, p) = BasicCredentials(ctx);
    var need = (string)device.Attribute("userName");
    if (need != null && (string)device.Attribute("configAuth") != "none" &&
        (u != need || p != (string)device.Attribute("password")))
    {
        return new Reply(401);
    }

    return Xml(config);
}

// GET {token path} with Basic auth: issues a fresh bearer token for that user.
Reply Token(HttpContext ctx)
{
    var (name, password) = BasicCredentials(ctx);
    var user = store.FindUser(name);
    if (ctx.Request.Method != "GET" || user == null || user.Password != password)
    {
        return new Reply(401);
    }

    var json = JsonSerializer.Serialize(new { result = new { access_token = store.IssueToken(user) } });
    return new Reply(200, json, "application/json; charset=utf-8");
}

// Basic user:password of a known user, or a bearer token this server issued; the user in the path,
// when there is one, must be the authenticated user.
User Authenticate(HttpContext ctx, string pathUser)
{
    var header = ctx.Request.Headers.Authorization.ToString();
    User user = null;
    if (header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase))
    {
        user = store.UserForToken(header[7..].Trim());
    }
    else
    {
        var (name, password) = BasicCredentials(ctx);
        user = store.FindUser(name);
        if (user != null && user.Password != password) user = null;
    }

    return user != null && (pathUser == null || string.Equals(user.Id, pathUser, StringComparison.OrdinalIgnoreCase)) ? user : null;
}

static (string, string) BasicCredentials(HttpContext ctx)
{
    var header = ctx.Request.Headers.Authorization.ToString();
    if (!header.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
    {
        return (null, null);
    }

    try
    {
        var text = Encoding.UTF8.GetString(Convert.FromBase64String(header[6..].Trim()));
        var colon = text.IndexOf(':');
        return colon < 0 ? (null, null) : (text[..colon], text[(colon + 1)..]);
    }
    catch (FormatException)
    {
        return (null, null);
    }
}

static XElement ParseXml(string text)
{
    try { return string.IsNullOrWhiteSpace(text) ? null : XElement.Parse(text); }
    catch (System.Xml.XmlException) { return null; }
}

static XName X(string name) => Store.Xsi + name;

static Reply Xml(XElement doc) => new(200, "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n" + doc);

static Reply NotFound(string what) => Error(404, 4008, "Not found: " + what);

static Reply Error(int status, int code, string text) => Xml(new XElement(X("ErrorInfo"),
    new XElement(X("summary"), $"[Error {code}] {text}"), new XElement(X("summaryEnglish"), $"[Error {code}] {text}"),
    new XElement(X("errorCode"), code))) with { Status = status };

record Reply(int Status, string Body = null, string Type = "application/xml; charset=utf-8");
