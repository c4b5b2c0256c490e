// Stand-in for the XSI application server (not the real one): the users and the state it serves,
// loaded from the data file at start; what requests change is kept in memory only.
using System.Security.Cryptography;
using System.Threading.Channels;
using System.Xml.Linq;

namespace XsiServer;

public sealed class User
{
    public string Id;
    public string Password;
    /// <summary>The user's element in the data file: profile attributes and accessDevice children.</summary>
    public XElement Data;
    /// <summary>Assigned services: display name and the path segment under services/.</summary>
    public readonly List<(string Name, string Path)> Services = new();
    /// <summary>
    /// Service documents keyed by their path under services/ (e.g. "RemoteOffice"). A sub-path such as
    /// "BroadWorksAnywhere/locations/+15550100" can later be a key of its own or be resolved inside its parent.
    /// </summary>
    public readonly Dictionary<string, XElement> ServiceDocs = new(StringComparer.OrdinalIgnoreCase);

    public string Attr(string name) => (string)Data.Attribute(name);
    public IEnumerable<XElement> Devices => Data.Elements("accessDevice");
}

/// <summary>An open event channel of a user: its stream writes the documents put in Queue, in order.</summary>
public sealed class EventChannel
{
    public string Id, UserId, ChannelSetId;
    public int Priority, Weight, Expires;
    public DateTime ExpiresAt;
    public readonly Channel<string> Queue = Channel.CreateUnbounded<string>();
}

/// <summary>
/// A subscription made by UserId to the events of TargetId for Package, delivered to UserId's channels of
/// ChannelSetId; the last acknowledgement of one of its events is kept.
/// </summary>
public sealed class EventSubscription
{
    public string Id, UserId, TargetId, Package, ChannelSetId, ApplicationId;
    public int Expires;
    public DateTime ExpiresAt;
    public long Sequence;
    public string LastAckEventId, LastAckReason;
    public int LastAckStatus;
}

public sealed class Store
{
    public static readonly XNamespace Xsi = "http://schema.broadsoft.com/xsi";
    public static readonly XNamespace XsiInstance = "http://www.w3.org/2001/XMLSchema-instance";

    /// <summary>Every read or change of the state below is done while holding this lock.</summary>
    public readonly object Gate = new();
    public string Baseline;
    readonly Dictionary<string, User> _users = new(StringComparer.OrdinalIgnoreCase);
    readonly Dictionary<string, string> _tokens = new(StringComparer.Ordinal); // bearer token -> user id
    readonly Dictionary<string, EventChannel> _channels = new(StringComparer.OrdinalIgnoreCase);
    readonly Dictionary<string, EventSubscription> _subscriptions = new(StringComparer.OrdinalIgnoreCase);
    readonly Dictionary<string, string> _sentEvents = new(StringComparer.OrdinalIgnoreCase); // eventID -> subscription id

    // Data file: <xsiData baseline="…"><user id="…" password="…" firstName="…" …>
    //   <service name="…" [path="…"]>[service document]</service>…
    //   <accessDevice name="…" type="…" …><config>[config document]</config></accessDevice>…
    // </user>…</xsiData>
    public static Store Load(string file)
    {
        var root = XElement.Load(file);
        var store = new Store { Baseline = (string)root.Attribute("baseline") };
        foreach (var u in root.Elements("user"))
        {
            var user = new User { Id = (string)u.Attribute("id"), Password = (string)u.Attribute("password"), Data = u };
            foreach (var s in u.Elements("service"))
            {
                var name = (string)s.Attribute("name");
                var path = (string)s.Attribute("path") ?? name.Replace(" ", "");
                if (s.Attribute("assigned")?.Value != "false")
                {
                    user.Services.Add((name, path));
                }

                var doc = s.Elements().FirstOrDefault();
                if (doc != null)
                {
                    user.ServiceDocs[path] = new XElement(doc);
                }
            }

            store._users[user.Id] = user;
        }

        return store;
    }

    public User FindUser(string id) => id != null && _users.TryGetValue(id, out var u) ? u : null;

    public XElement FindDevice(string name) => _users.Values.SelectMany(u => u.Devices)
        .FirstOrDefault(d => string.Equals((string)d.Attribute("name"), name, StringComparison.OrdinalIgnoreCase));

    public string IssueToken(User user)
    {
        var token = Convert.ToHexString(RandomNumberGenerator.GetBytes(24)).ToLowerInvariant();
        _tokens[token] = user.Id;
        return token;
    }

    public User UserForToken(string token) => _tokens.TryGetValue(token, out var id) ? FindUser(id) : null;

    // XSI-Events state. Like the rest, used while holding Gate; Publish and ExpireEvents take it themselves
    // (the lock is re-entrant), so they can be called from anywhere.

    public IEnumerable<EventChannel> ChannelsOf(string userId) =>
        _channels.Values.Where(c => string.Equals(c.UserId, userId, StringComparison.OrdinalIgnoreCase)).ToList();

    public IEnumerable<EventSubscription> SubscriptionsOf(string userId) =>
        _subscriptions.Values.Where(s => string.Equals(s.UserId, userId, StringComparison.OrdinalIgnoreCase)).ToList();

    /// <summary>A new channel; its first queued document is the Channel document carrying the new channelId.</summary>
    public EventChannel OpenChannel(User user, string channelSetId, int priority, int weight, int expires)
    {
        var ch = new EventChannel
        {
            Id = Guid.NewGuid().ToString(), UserId = user.Id, ChannelSetId = channelSetId,
            Priority = priority, Weight = weight, Expires = expires, ExpiresAt = DateTime.UtcNow.AddSeconds(expires),
        };
        _channels[ch.Id] = ch;
        ch.Queue.Writer.TryWrite(Doc(ChannelDoc(ch)));
        return ch;
    }

    public static XElement ChannelDoc(EventChannel ch) => new(Xsi + "Channel", new XElement(Xsi + "channelId", ch.Id),
        new XElement(Xsi + "channelSetId", ch.ChannelSetId), new XElement(Xsi + "priority", ch.Priority),
        new XElement(Xsi + "weight", ch.Weight), new XElement(Xsi + "expires", ch.Expires));

    public EventChannel FindChannel(User user, string id) =>
        id != null && _channels.TryGetValue(id, out var ch) && ch.UserId == user.Id ? ch : null;

    public void Heartbeat(EventChannel ch) => ch.Queue.Writer.TryWrite(Doc(new XElement(Xsi + "ChannelHeartBeat")));

    /// <summary>
    /// Forgets the channel and ends its stream; with a reason (ExplicitDelete, Expired, …) a
    /// ChannelTerminatedEvent is written first.
    /// </summary>
    public void CloseChannel(EventChannel ch, string reason)
    {
        _channels.Remove(ch.Id);
        if (reason != null)
        {
            ch.Queue.Writer.TryWrite(Doc(EventDoc("ChannelTerminatedEvent", new XElement(Xsi + "channelId", ch.Id),
                new XElement(Xsi + "reason", reason))));
        }

        ch.Queue.Writer.TryComplete();
    }

    public EventSubscription Subscribe(User user, string targetId, string package, string channelSetId, string applicationId, int expires)
    {
        var sub = new EventSubscription
        {
            Id = Guid.NewGuid().ToString(), UserId = user.Id, TargetId = targetId, Package = package,
            ChannelSetId = channelSetId, ApplicationId = applicationId,
        };
        Renew(sub, expires);
        _subscriptions[sub.Id] = sub;
        return sub;
    }

    public EventSubscription FindSubscription(User user, string id) =>
        id != null && _subscriptions.TryGetValue(id, out var s) && s.UserId == user.Id ? s : null;

    public void Renew(EventSubscription sub, int expires)
    {
        sub.Expires = expires;
        sub.ExpiresAt = DateTime.UtcNow.AddSeconds(expires);
    }

    public bool Unsubscribe(EventSubscription sub) => _subscriptions.Remove(sub.Id);

    /// <summary>Records the client's EventResponse for an event this server sent to the user; false if unknown.</summary>
    public bool Acknowledge(User user, string eventId, int status, string reason)
    {
        if (eventId == null || !_sentEvents.TryGetValue(eventId, out var subId) ||
            !_subscriptions.TryGetValue(subId, out var sub) || sub.UserId != user.Id)
        {
            return false;
        }

        _sentEvents.Remove(eventId);
        (sub.LastAckEventId, sub.LastAckStatus, sub.LastAckReason) = (eventId, status, reason);
        return true;
    }

    /// <summary>
    /// Delivers eventData (an <c>eventData</c> element with an xsi:type, see <see cref="EventData"/>) to every
    /// channel subscribed to the events of targetUserId for package (e.g. "Advanced Call"), each wrapped in a
    /// SubscriptionEvent. Returns the number of channels written to.
    /// </summary>
    public int Publish(string targetUserId, string package, XElement eventData)
    {
        lock (Gate)
        {
            var now = DateTime.UtcNow;
            return _subscriptions.Values.Where(s => s.ExpiresAt > now &&
                    string.Equals(s.TargetId, targetUserId, StringComparison.OrdinalIgnoreCase) &&
                    string.Equals(s.Package, package, StringComparison.OrdinalIgnoreCase))
                .ToList().Sum(s => Deliver(s, eventData));
        }
    }

    /// <summary><c>&lt;eventData xsi:type="xsi:{type}"&gt;content&lt;/eventData&gt;</c>, e.g. EventData("CallReceivedEvent", callElement).</summary>
    public static XElement EventData(string type, params object[] content) =>
        new(Xsi + "eventData", new XAttribute(XsiInstance + "type", "xsi:" + type), content);

    int Deliver(EventSubscription sub, XElement eventData)
    {
        var channels = ChannelsOf(sub.UserId).Where(c => c.ChannelSetId == sub.ChannelSetId).ToList();
        foreach (var ch in channels)
        {
            var eventId = Guid.NewGuid().ToString();
            _sentEvents[eventId] = sub.Id;
            // Its own namespace declarations are dropped so that "xsi:" in type values means the XSI namespace
            // bound on the root.
            var data = new XElement(eventData) { Name = Xsi + "eventData" };
            data.DescendantsAndSelf().Attributes().Where(a => a.IsNamespaceDeclaration).Remove();
            ch.Queue.Writer.TryWrite(Doc(EventDoc("SubscriptionEvent", new XElement(Xsi + "eventID", eventId),
                new XElement(Xsi + "sequenceNumber", ++sub.Sequence), new XElement(Xsi + "userId", sub.UserId),
                sub.ApplicationId != null ? new XElement(Xsi + "externalApplicationId", sub.ApplicationId) : null, new XElement(Xsi + "subscriptionId", sub.Id),
                new XElement(Xsi + "channelId", ch.Id), new XElement(Xsi + "targetId", sub.TargetId), data)));
        }

        return channels.Count;
    }

    /// <summary>Ends channels past their expiry (ChannelTerminatedEvent Expired) and drops expired subscriptions
    /// after sending them a SubscriptionTerminatedEvent.</summary>
    public void ExpireEvents()
    {
        lock (Gate)
        {
            var now = DateTime.UtcNow;
            foreach (var sub in _subscriptions.Values.Where(s => s.ExpiresAt <= now).ToList())
            {
                Deliver(sub, EventData("SubscriptionTerminatedEvent"));
                _subscriptions.Remove(sub.Id);
            }

            foreach (var ch in _channels.Values.Where(c => c.ExpiresAt <= now).ToList())
            {
                CloseChannel(ch, "Expired");
            }

            var live = _subscriptions.Keys.ToHashSet(StringComparer.OrdinalIgnoreCase);
            foreach (var stale in _sentEvents.Where(e => !live.Contains(e.Value)).Select(e => e.Key).ToList())
            {
                _sentEvents.Remove(stale);
            }
        }
    }

    /// <summary>Root <c>Event</c> with xsi:type; prefix xsi is the XSI namespace, xsi1 the schema-instance one.</summary>
    static XElement EventDoc(string type, params object[] content) => new(Xsi + "Event",
        new XAttribute(XNamespace.Xmlns + "xsi", Xsi), new XAttribute(XNamespace.Xmlns + "xsi1", XsiInstance),
        new XAttribute(XsiInstance + "type", "xsi:" + type), content);

    public static string Doc(XElement root) => "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n" + root;
}
