// Stand-in for the XSI application server (not the real one): host, authentication and routing of the
// XSI-Actions and XSI-Events requests the plug-in sends (profile, services and settings, devices, calls, directories,
// call logs, call center agent and queues), the OAuth token path and the device configuration files.
// Subscriptions to a user or call center take any package; events go to their subscribers: Advanced Call (calls,
// conferences, disposition codes, Do Not Disturb), Do Not Disturb (DoNotDisturbEvent), Call Center Agent
// (AgentStateEvent on a change of the agent's state or unavailable code, ACDAgentJoinUpdateEvent on a join or leave)
// and Call Center Monitoring (the queue statistics).
// Usage: dotnet run --project stubs/XsiServer -- [--urls http://localhost:5080] [--data users.xml] [--token-path /oauth/token]
//        [--channel-expires 3600]  the longest a channel may live (seconds): longer requests are cut to it
//        [--page-size 1000]  the most directory entries one reply carries: larger pages are cut to it
//        [--event-delay 100]  how long after its reply the events a request causes are sent (milliseconds)
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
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
var maxChannelExpires = int.Parse(builder.Configuration["channel-expires"] ?? "3600");
var maxPageSize = int.Parse(builder.Configuration["page-size"] ?? "1000");
var eventDelay = int.Parse(builder.Configuration["event-delay"] ?? "100");
var store = Store.Load(dataFile);
Console.WriteLine($"XSI stand-in: data {dataFile}, token path {tokenPath}");

var app = builder.Build();
using var expiry = new Timer(_ => store.ExpireEvents(), null, 1000, 1000);
var eventsSent = Task.CompletedTask; // the batches of events go out one after the other, in the order the requests made them
app.Run(async ctx =>
{
    var req = ctx.Request;
    var body = req.ContentLength > 0 || req.Headers.TransferEncoding.Count > 0
        ? await new StreamReader(req.Body, Encoding.UTF8).ReadToEndAsync()
        : null;
    Reply reply;
    List<(EventChannel Channel, string Doc)> events;
    Task batchSent = Task.CompletedTask;
    lock (store.Gate)
    {
        store.Outbox = new();
        try
        {
            reply = Route(ctx, body);
        }
        finally
        {
            (events, store.Outbox) = (store.Outbox, null);
        }

        if (reply.Stream == null && events.Count > 0)
        {
            var due = DateTime.UtcNow.AddMilliseconds(eventDelay);
            batchSent = eventsSent = eventsSent.ContinueWith(async _ =>
            {
                var wait = due - DateTime.UtcNow;
                if (wait > TimeSpan.Zero)
                {
                    await Task.Delay(wait);
                }

                SendEvents();
            }).Unwrap();
        }
    }

    // The events a request causes go out after its reply (the client handles the reply first, e.g. a new call's id).
    void SendEvents() => events.ForEach(e => e.Channel.Queue.Writer.TryWrite(e.Doc));
    Console.WriteLine($"{DateTime.Now:HH:mm:ss} {req.Method} {req.Path}{req.QueryString} -> {reply.Status}");
    if (reply.Stream != null)
    {
        SendEvents();
        await StreamChannel(ctx, reply.Stream);
        return;
    }

    ctx.Response.StatusCode = reply.Status;
    if (reply.Status == 401)
    {
        ctx.Response.Headers.WWWAuthenticate = "Basic realm=\"xsi\"";
    }

    try
    {
        if (reply.Body != null)
        {
            ctx.Response.ContentType = reply.Type;
            await ctx.Response.WriteAsync(reply.Body);
        }

        await ctx.Response.CompleteAsync();
    }
    finally
    {
        await batchSent;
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

    return Events(ctx, segs, body) ?? Actions(ctx, segs, body);
}

// XSI-Events: any path prefix, routed on the trailing segments (null: not an events request). Channels,
// subscriptions and events carry no user in the path: they belong to the authenticated user.
Reply Events(HttpContext ctx, string[] segs, string body)
{
    string End(int i) => segs.Length >= i ? segs[^i] : null;
    var noUser = !segs.Contains("user");
    var kind = (ctx.Request.Method, End(1), End(2), End(3)) switch
    {
        ("POST", "channel", _, _) when segs[0] == "com.broadsoft.async" => "open",
        ("PUT", "heartbeat", _, "channel") when noUser => "heartbeat",
        ("PUT" or "DELETE", _, "channel", _) when noUser => "channel",
        ("PUT" or "DELETE", _, "subscription", _) when noUser => "subscription",
        ("POST", "event", _, _) when noUser => "event",
        ("POST", _, "user", _) => "subscribe",
        _ => null,
    };
    if (kind == null)
    {
        return null;
    }

    var user = Authenticate(ctx, null);
    if (user == null)
    {
        return new Reply(401);
    }

    var sent = ParseXml(body);
    int? Int(string name) => int.TryParse(Child(sent, name), out var v) ? v : null;
    var ch = kind is "heartbeat" or "channel" ? store.FindChannel(user, kind == "heartbeat" ? End(2) : End(1)) : null;
    var sub = kind == "subscription" ? store.FindSubscription(user, End(1)) : null;
    switch (kind, ctx.Request.Method)
    {
        case ("open", _):
            if (sent?.Name != X("Channel") || string.IsNullOrEmpty(Child(sent, "channelSetId")))
            {
                return Error(400, 4000, "Expected <Channel> with channelSetId");
            }

            var opened = store.OpenChannel(user, Child(sent, "channelSetId"), Int("priority") ?? 1, Int("weight") ?? 100, Math.Min(Int("expires") ?? 3600, maxChannelExpires));
            return new Reply(200) { Stream = opened };
        case ("heartbeat" or "channel", _) when ch == null:
            return NotFound("channel " + (kind == "heartbeat" ? End(2) : End(1)));
        case ("heartbeat", _):
            store.Heartbeat(ch);
            return new Reply(200);
        case ("channel", _):
            store.CloseChannel(ch, "ExplicitDelete");
            return new Reply(200);
        case ("subscription", _) when sub == null:
            return Error(404, 27049, "Subscription not found: " + End(1));
        case ("subscription", "PUT"):
            store.Renew(sub, Int("expires") ?? sub.Expires);
            sub.ApplicationId = Child(sent, "applicationId") ?? sub.ApplicationId;
            return Xml(SubscriptionDoc(sub));
        case ("subscription", _):
            store.Unsubscribe(sub);
            return new Reply(200);
        case ("event", _):
            return store.Acknowledge(user, Child(sent, "eventID"), Int("statusCode") ?? 0, Child(sent, "reason"))
                ? new Reply(200)
                : NotFound("event " + Child(sent, "eventID"));
        default: // subscribe: to a user or a call center
            var target = store.FindUser(End(1))?.Id ?? store.FindCallCenter(End(1))?.Id;
            if (target == null)
            {
                return NotFound("user " + End(1));
            }

            if (sent?.Name != X("Subscription") || string.IsNullOrEmpty(Child(sent, "event")) ||
                string.IsNullOrEmpty(Child(sent, "channelSetId")))
            {
                return Error(400, 4000, "Expected <Subscription> with event and channelSetId");
            }

            return Xml(SubscriptionDoc(store.Subscribe(user, target, Child(sent, "event"), Child(sent, "channelSetId"),
                Child(sent, "applicationId"), Int("expires") ?? 3600)));
    }
}

static XElement SubscriptionDoc(EventSubscription s) => new(X("Subscription"), new XElement(X("subscriptionId"), s.Id),
    new XElement(X("targetIdType"), "User"), new XElement(X("targetId"), s.TargetId), new XElement(X("event"), s.Package),
    new XElement(X("expires"), s.Expires), new XElement(X("channelSetId"), s.ChannelSetId),
    s.ApplicationId != null ? new XElement(X("applicationId"), s.ApplicationId) : null);

// The long-lived channel response: writes the channel's queued documents (the Channel document first) back
// to back, flushing each, outside the store lock, until the channel ends, the client leaves or the server stops.
async Task StreamChannel(HttpContext ctx, EventChannel ch)
{
    ctx.Response.StatusCode = 200;
    ctx.Response.ContentType = "application/xml";
    using var stop = CancellationTokenSource.CreateLinkedTokenSource(ctx.RequestAborted, app.Lifetime.ApplicationStopping);
    try
    {
        await foreach (var doc in ch.Queue.Reader.ReadAllAsync(stop.Token))
        {
            await ctx.Response.WriteAsync(doc, stop.Token);
            await ctx.Response.Body.FlushAsync(stop.Token);
        }
    }
    catch (Exception e) when (e is OperationCanceledException or IOException)
    {
    }
    finally
    {
        lock (store.Gate)
        {
            store.CloseChannel(ch, null);
        }

        Console.WriteLine($"{DateTime.Now:HH:mm:ss} channel {ch.Id} of {ch.UserId} closed");
    }
}

// XSI-Actions: any path prefix, routed on what follows the first "user" segment (or a bare trailing "v2.0", or
// group/{id}/… and serviceUser/{id}/… for call centers).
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
            : method == "GET" ? Acd(ctx, segs) : NotFound(ctx.Request.Path);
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
        case ("GET", "log"):
            return Xml(CallLogs(user));
        case ("GET", "directories/Enterprise" or "directories/Group"):
            return Xml(Directory(ctx, user, rest[1]));
        case ("GET", _) when sub.Equals("services/CallCenter", StringComparison.OrdinalIgnoreCase) && store.CallCentersOf(user).Count > 0:
            return Xml(AgentDoc(user));
        case ("PUT", "executive/callCenterRequest"):
            return CallCenterRequest(user, body);
        case ("GET", "telephony/agentSupervisors"):
            return Xml(new XElement(X("Supervisors"), new XElement(X("callCenters"), store.CallCentersOf(user).Select(c =>
                new XElement(X("callCenter"), new XElement(X("serviceUserID"), c.Id), new XElement(X("supervisorList"),
                    c.Supervisors.Select(store.FindUser).Where(s => s != null).Select(s => new XElement(X("userDetails"), Details(s)))))))));
        case ("POST", "acd/assistance"):
            if (store.CallCentersOf(user).Count == 0)
            {
                return Error(400, 4000, $"{user.Id} is no call center agent");
            }

            user.AssistanceRequests.Add(DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
            return new Reply(200);
        case ("GET", "services"):
            var prefix = "/" + string.Join('/', segs[..(ui + 2)]) + "/services/";
            return Xml(new XElement(X("Services"), user.Services.Select(s =>
                new XElement(X("service"), new XElement(X("name"), s.Name), new XElement(X("uri"), prefix + s.Path)))));
    }

    if (rest.Length >= 2 && rest[0] == "services")
    {
        return Service(user, method, string.Join('/', rest[1..]), body);
    }

    if ((rest.Length >= 1 && rest[0] == "calls") || sub is "acd/dispositionCode" or "executive/preferredAnswerEndpoint")
    {
        return Calls(ctx, user, method, rest, body);
    }

    return NotFound(ctx.Request.Path);
}

// Telephony: calls/… (make, answer/resume, hold, release, transfers, conference, DTMF, disposition, recording), the
// disposition code without a call and the preferred answer endpoint. The calls and their events are the store's.
Reply Calls(HttpContext ctx, User user, string method, string[] rest, string body)
{
    string Q(string name) => ctx.Request.Query[name].FirstOrDefault() is { Length: > 0 } v ? v : null;
    var sent = ParseXml(body);
    string action = null, arg = null, callId = rest.Length > 1 ? rest[1] : null, otherId = null;
    switch (method, string.Join('/', rest))
    {
        case ("POST", "calls"):
            if (Q("number") == null)
            {
                return Error(400, 4000, "Missing parameter: number");
            }

            var leg = store.MakeCall(user, Q("number"));
            return Xml(new XElement(X("CallStartInfo"), new XElement(X("callId"), leg.Id), new XElement(X("externalTrackingId"), leg.TrackingId)));
        case ("PUT", "acd/dispositionCode") when Q("dispositionCode") is { } code:
            user.DispositionCode = code;
            return new Reply(200);
        case ("PUT", "acd/dispositionCode"):
            return Error(400, 4000, "Missing parameter: dispositionCode");
        case ("PUT", "executive/preferredAnswerEndpoint"):
            if (sent?.Name != X("PreferredAnswerEndpoint"))
            {
                return Error(400, 4000, "Expected <PreferredAnswerEndpoint>");
            }

            user.PreferredAnswerEndpoint = Child(sent.Element(X("endpoint")), "deviceLinePort");
            return new Reply(200);
        case ("GET", "executive/preferredAnswerEndpoint"):
            return Xml(new XElement(X("PreferredAnswerEndpoint"), user.PreferredAnswerEndpoint is { } port
                ? new XElement(X("endpoint"), new XElement(X("deviceLinePort"), port)) : null));
        case ("POST", "calls/conference"):
            // The held call is the body's participant that is not the target (the consult call).
            (action, otherId) = ("conference", Q("target"));
            callId = sent?.Descendants(X("callId")).Select(e => e.Value).FirstOrDefault(id => id != otherId);
            arg = callId != null && otherId != null ? "" : null;
            break;
        case ("DELETE", _) when rest.Length == 2:
            (action, arg) = ("release", "");
            break;
        case ("PUT", _) when rest.Length == 3 && rest[2] is "talk" or "hold" or "blindtransfer" or "consultTransfer" or
                                  "sendDTMF" or "dispositioncode" or "pauseRecording" or "resumeRecording":
            action = rest[2];
            (arg, otherId) = action switch
            {
                "blindtransfer" => (Q("address"), null),
                "consultTransfer" => (Q("target") != null ? "" : null, Q("target")),
                "sendDTMF" => (Q("dtmfDigits"), null),
                "dispositioncode" => (Q("dispositionCode"), null),
                _ => ("", (string)null),
            };
            break;
    }

    if (action == null || rest[0] != "calls")
    {
        return NotFound(ctx.Request.Path);
    }

    if (arg == null)
    {
        return action == "blindtransfer" ? Error(400, 1116, "Invalid transfer address") : Error(400, 4000, $"Missing parameter or body for {action}");
    }

    var call = store.FindLeg(user, callId);
    var other = otherId != null ? store.FindLeg(user, otherId) : null;
    if (call == null || otherId != null && other == null)
    {
        return NotFound("call " + (call == null ? callId : otherId));
    }

    return store.CallAction(call, action, arg, other) is { } refused ? Error(400, 4000, refused) : new Reply(200);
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

            var wasActive = Child(docs.GetValueOrDefault(key), "active") is "true" or "1";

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

            // A change of Do Not Disturb's active flag goes to the user's Do Not Disturb and Advanced Call subscribers.
            if (key.Equals("DoNotDisturb", StringComparison.OrdinalIgnoreCase) && (Child(docs[key], "active") is "true" or "1") != wasActive)
            {
                foreach (var package in new[] { "Do Not Disturb", "Advanced Call" })
                {
                    store.Publish(user.Id, package, Store.EventData("DoNotDisturbEvent", new XElement(X("info"), docs[key].Elements())));
                }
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
    XElement E(string name) => Opt(name, u.Attr(name));
    var more = new XElement(X("additionalDetails"), E("department"), E("emailAddress"));
    return new XElement(X("Profile"), new XElement(X("details"), Details(u)), more.HasElements ? more : null, E("passwordExpiresDays"), E("countryCode"));
}

// The user's userDetails fields (Profile details, supervisors).
static object[] Details(User u) => [new XElement(X("userId"), u.Attr("userId") ?? u.Id), Opt("firstName", u.Attr("firstName")),
    Opt("lastName", u.Attr("lastName")), Opt("groupId", u.Attr("groupId")), u.Attr("serviceProvider") is { } sp
        ? new XElement(X("serviceProvider"), new XAttribute("isEnterprise", u.Attr("isEnterprise") ?? "false"), sp)
        : null, Opt("number", u.Attr("number")), Opt("extension", u.Attr("extension"))];

// GET directories/{Enterprise|Group}: the users and call centers of the requester's service provider (Enterprise) or
// of its group too (Group) that match the criteria, one page of them. Query: searchCriteriaExactUserGroup.start (1-based)
// and .responsesPerPage, then key=value criteria, sent raw (not URL-encoded). A key names a field: userId and
// subscriberId → userId, groupId, serviceProviderId, firstName, lastName, emailAddress and userEmailAddress →
// emailAddress, number, extension (other keys are ignored). A value in single quotes is literal, a trailing * (after
// the quotes) makes it a prefix, % inside matches any run of characters; case is ignored. An empty value ('' too) or
// a lone * constrains nothing. The criteria left are OR-ed (the client sends one query under several keys); with none
// left every entry matches. totalAvailableRecords counts all matches.
XElement Directory(HttpContext ctx, User user, string mode)
{
    int start = 1, size = int.MaxValue;
    var criteria = new List<(Func<DirectoryEntry, string> Field, Regex Pattern)>();
    foreach (var pair in (ctx.Request.QueryString.Value ?? "").TrimStart('?').Split('&', StringSplitOptions.RemoveEmptyEntries))
    {
        var eq = pair.IndexOf('=');
        var (key, value) = eq < 0 ? (pair, "") : (pair[..eq], Uri.UnescapeDataString(pair[(eq + 1)..]));
        Func<DirectoryEntry, string> field = key switch
        {
            "userId" or "subscriberId" => e => e.UserId,
            "groupId" => e => e.GroupId,
            "serviceProviderId" => e => e.ServiceProvider,
            "firstName" => e => e.FirstName,
            "lastName" => e => e.LastName,
            "emailAddress" or "userEmailAddress" => e => e.EmailAddress,
            "number" => e => e.Number,
            "extension" => e => e.Extension,
            _ => null,
        };
        if (key == "searchCriteriaExactUserGroup.start") start = int.TryParse(value, out var n) ? Math.Max(n, 1) : 1;
        else if (key == "searchCriteriaExactUserGroup.responsesPerPage") size = int.TryParse(value, out var m) ? Math.Max(m, 0) : size;
        else if (field != null && Pattern(value) is { } pattern) criteria.Add((field, pattern));
    }

    static bool Same(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
    var matches = store.Directory().Where(e => Same(e.ServiceProvider, user.Attr("serviceProvider")) &&
            (mode == "Enterprise" || Same(e.GroupId, user.Attr("groupId"))) &&
            (criteria.Count == 0 || criteria.Any(c => c.Pattern.IsMatch(c.Field(e) ?? ""))))
        .ToList();
    var page = matches.Skip(start - 1).Take(Math.Min(size, maxPageSize)).ToList();
    return new XElement(X(mode), new XElement(X("startIndex"), start), new XElement(X("numberOfRecords"), page.Count),
        new XElement(X("totalAvailableRecords"), matches.Count), new XElement(X(mode == "Enterprise" ? "enterpriseDirectory" : "groupDirectory"),
            page.Select(e => new XElement(X("directoryDetails"), Opt("userId", e.UserId), Opt("firstName", e.FirstName), Opt("lastName", e.LastName),
                Opt("groupId", e.GroupId), Opt("number", e.Number), Opt("extension", e.Extension),
                e.Department != null || e.EmailAddress != null
                    ? new XElement(X("additionalDetails"), Opt("department", e.Department), Opt("emailAddress", e.EmailAddress))
                    : null))));
}

// A directory criterion's value as a pattern (see Directory); null when it constrains nothing.
static Regex Pattern(string value)
{
    var prefix = value.EndsWith('*');
    var text = prefix ? value[..^1] : value;
    text = text.Length >= 2 && text[0] == '\'' && text[^1] == '\'' ? text[1..^1] : text;
    return text.Length == 0 ? null : new Regex("^" + string.Join(".*", text.Split('%').Select(Regex.Escape)) + (prefix ? "" : "$"),
        RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
}

// GET log: the user's calls as the server saw them, newest first: placed, received and missed (each always present).
XElement CallLogs(User u) => new(X("CallLogs"), new[] { "placed", "received", "missed" }.Select(kind => new XElement(X(kind),
    u.CallLog.Where(e => e.Kind == kind).Reverse().Select(e => new XElement(X("callLogsEntry"),
        Opt("countryCode", store.FindUser(e.Remote.UserId)?.Attr("countryCode") ?? u.Attr("countryCode")), Opt("phoneNumber", e.Remote.Number),
        Opt("name", e.Remote.Name), new XElement(X("time"), DateTimeOffset.FromUnixTimeMilliseconds(e.Time).ToString("yyyy-MM-dd'T'HH:mm:ss.fffK")),
        new XElement(X("callLogId"), e.CallId))))));

// GET services/CallCenter of an agent: the agent state, every call center it is an agent of (available = joined).
XElement AgentDoc(User u) => new(X("CallCenter"), new XElement(X("agentACDState"), u.AcdState),
    u.AcdState == "Unavailable" ? Opt("agentUnavailableCode", u.UnavailableCode) : null,
    new XElement(X("callCenterList"), store.CallCentersOf(u).Select(c => new XElement(X("callCenterDetails"),
        new XElement(X("serviceUserId"), c.Id), new XElement(X("available"), u.Joined.Contains(c.Id) ? "true" : "false")))),
    new XElement(X("makeOutgoingCallsAsCallCenter"), u.OutgoingAsCallCenter ? "true" : "false"),
    u.OutgoingDnis is { } d ? new XElement(X("outgoingCallDNIS"), new XElement(X("serviceUserId"), d.CallCenter), new XElement(X("name"), d.Name)) : null);

// PUT executive/callCenterRequest: a CallCenter document carrying the agent state, joins/leaves and outgoing DNIS to apply.
Reply CallCenterRequest(User user, string body)
{
    var sent = ParseXml(body);
    if (sent?.Name.LocalName != "CallCenter")
    {
        return Error(400, 4000, "Expected <CallCenter>");
    }

    static XElement Part(XElement e, string name) => e?.Elements().FirstOrDefault(c => c.Name.LocalName == name);
    static bool? Flag(string v) => v == null ? null : v.Trim() is "true" or "1";
    var joins = Part(sent, "callCenterList")?.Elements().Where(e => Flag(Child(e, "available")) != null)
        .Select(e => (Child(e, "serviceUserId"), Flag(Child(e, "available")).Value)).ToList() ?? [];
    var dnis = Part(sent, "outgoingCallDNIS") is { } o ? (Child(o, "serviceUserId"), Child(o, "name")) : ((string, string)?)null;
    return store.AgentRequest(user, Child(sent, "agentACDState"), Child(sent, "agentUnavailableCode"), joins,
        Flag(Child(sent, "makeOutgoingCallsAsCallCenter")), dnis) is { } refused ? Error(400, 4000, refused) : new Reply(200);
}

// GET group/{id}/acd/voiceUnavailable?entid|spid={service provider}: the group's agent unavailable codes.
// GET serviceUser/{id}/acd/dispositionCode, serviceUser/{id}/directories/acddnis: a call center's disposition codes, DNIS.
Reply Acd(HttpContext ctx, string[] segs)
{
    static string Flag(XElement e, string name) => (string)e.Attribute(name) ?? "false";
    static XElement Attr(XElement e, string name, string attr) => Opt(name, (string)e.Attribute(attr));
    string After(string seg, out string id)
    {
        var i = Array.IndexOf(segs, seg);
        id = i >= 0 && i + 1 < segs.Length ? segs[i + 1] : null;
        return id != null ? string.Join('/', segs[(i + 2)..]) : null;
    }

    if (After("group", out var groupId) == "acd/voiceUnavailable")
    {
        var group = store.FindGroup(groupId);
        var sp = ctx.Request.Query["entid"].FirstOrDefault() ?? ctx.Request.Query["spid"].FirstOrDefault();
        return group == null || sp != null && !string.Equals(sp, (string)group.Attribute("serviceProvider"), StringComparison.OrdinalIgnoreCase)
            ? NotFound($"group {groupId} of {sp}")
            : Xml(new XElement(X("ACDAgentUnavailableCodes"), new XElement(X("enableAgentUnavailableCodes"), Flag(group, "enableAgentUnavailableCodes")),
                new XElement(X("unavailableCodes"), group.Elements("unavailableCode").Select(c => new XElement(X("unavailableCodeDetail"),
                    new XElement(X("active"), (string)c.Attribute("active") ?? "true"), Attr(c, "code", "code"), Attr(c, "description", "description"))))));
    }

    var what = After("serviceUser", out var centerId);
    var center = store.FindCallCenter(centerId);
    return (what, center) switch
    {
        (_, null) => NotFound(ctx.Request.Path),
        // Root named as the client's class (ACDCallDispostionCodes) declares it.
        ("acd/dispositionCode", _) => Xml(new XElement(X("ACDCallDispostionCodes"),
            new XElement(X("enableCallDispositionCodes"), Flag(center.Data, "enableCallDispositionCodes")),
            new XElement(X("includeOrganizationCodes"), Flag(center.Data, "includeOrganizationCodes")),
            new XElement(X("forceUseOfCallDispositionCodes"), Flag(center.Data, "forceUseOfCallDispositionCodes")),
            new XElement(X("dispositionCodes"), center.Data.Elements("dispositionCode").Where(d => (string)d.Attribute("active") != "false")
                .Select(d => new XElement(X("dispositionCodeDetail"), Attr(d, "code", "code"), Attr(d, "description", "description"),
                    new XElement(X("level"), (string)d.Attribute("level") ?? "Queue")))))),
        ("directories/acddnis", _) => Xml(new XElement(X("ACDDNIS"), new XElement(X("dnisInfoList"), center.Data.Elements("dnis").Select(d =>
            new XElement(X("dnisInfo"), Attr(d, "name", "name"), Attr(d, "phoneNumber", "number"), Attr(d, "extension", "extension"),
                Attr(d, "priority", "priority")))))),
        _ => NotFound(ctx.Request.Path),
    };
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

static string Child(XElement e, string name) => e?.Elements().FirstOrDefault(c => c.Name.LocalName == name)?.Value;

static XName X(string name) => Store.Xsi + name;

static XElement Opt(string name, object value) => value == null ? null : new XElement(X(name), value);

static Reply Xml(XElement doc) => new(200, "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n" + doc);

static Reply NotFound(string what) => Error(404, 4008, "Not found: " + what);

static Reply Error(int status, int code, string text) => Xml(new XElement(X("ErrorInfo"),
    new XElement(X("summary"), $"[Error {code}] {text}"), new XElement(X("summaryEnglish"), $"[Error {code}] {text}"),
    new XElement(X("errorCode"), code))) with { Status = status };

record Reply(int Status, string Body = null, string Type = "application/xml; charset=utf-8")
{
    /// <summary>Set for a channel open: the response is that channel's stream.</summary>
    public EventChannel Stream { get; init; }
}
