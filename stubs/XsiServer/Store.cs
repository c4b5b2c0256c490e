// Stand-in for the XSI application server (not the real one): the users and the state it serves,
// loaded from the data file at start; what requests change (channels, subscriptions, calls, …) is kept in memory only.
using System.Security.Cryptography;
using System.Text;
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
    /// <summary>Set by PUT executive/preferredAnswerEndpoint (deviceLinePort) and PUT acd/dispositionCode.</summary>
    public string PreferredAnswerEndpoint, DispositionCode;
    /// <summary>
    /// ACD agent state (used for users a call center lists as agents): agentACDState, its unavailable code, the
    /// call centers joined, outgoing calls as a call center with that DNIS (call center id, DNIS name), and when the
    /// agent asked for assistance (ms).
    /// </summary>
    public string AcdState, UnavailableCode;
    public readonly HashSet<string> Joined = new(StringComparer.OrdinalIgnoreCase);
    public bool OutgoingAsCallCenter;
    public (string CallCenter, string Name)? OutgoingDnis;
    public readonly List<long> AssistanceRequests = new();
    /// <summary>The call log, oldest first: one entry per leg (placed, received or missed).</summary>
    public readonly List<CallLogEntry> CallLog = new();

    public string Attr(string name) => (string)Data.Attribute(name);
    public IEnumerable<XElement> Devices => Data.Elements("accessDevice");
}

/// <summary>
/// A call center of the data file (element Data): the users that may join it (Agents), its Supervisors, and the
/// calls waiting in its queue with the time each queued. LeftQueue counts the calls that left the queue, LeftQueueWait
/// adds up how long they waited (ms).
/// </summary>
public sealed class CallCenterQueue
{
    public string Id;
    public XElement Data;
    public readonly List<string> Agents = new(), Supervisors = new();
    public readonly List<(CallLeg Leg, long Since)> Queue = new();
    public int LeftQueue;
    public long LeftQueueWait;

    public string Attr(string name) => (string)Data.Attribute(name);
}

/// <summary>A call log entry: Kind is placed, received or missed; Remote the other party as the leg saw it then.</summary>
public sealed record CallLogEntry(string Kind, string CallId, Party Remote, long Time);

/// <summary>A directory entry: a user, or a call center (its name as first name).</summary>
public sealed record DirectoryEntry(string UserId, string FirstName, string LastName, string GroupId, string ServiceProvider,
    string Number, string Extension, string Department, string EmailAddress);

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

/// <summary>A party as a leg's user sees it: UserId is set when the party is a user of the data file.</summary>
public sealed record Party(string Name, string Number, string UserId);

/// <summary>
/// One user's side of a call. A call between two users has two legs (sharing TrackingId, each the other's Peer),
/// a call with a number that is no user has one. Conference holds the call ids of the user's legs conferenced
/// together (one list shared by them).
/// </summary>
public sealed class CallLeg
{
    public string Id, TrackingId, UserId, Personality, State, ReleasingParty, RecordingState, DispositionCode;
    public Party Remote;
    public CallLeg Peer;
    public long StartTime;
    public long? AnswerTime, HeldTime, ReleaseTime;
    public List<string> Conference;
    public readonly StringBuilder Digits = new();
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
    readonly Dictionary<string, CallLeg> _legs = new(StringComparer.Ordinal); // callId -> leg
    readonly Dictionary<string, CallCenterQueue> _callCenters = new(StringComparer.OrdinalIgnoreCase);
    readonly Dictionary<string, XElement> _groups = new(StringComparer.OrdinalIgnoreCase);
    /// <summary>
    /// Set by the host while it handles a request: the events the request causes are collected here and written to
    /// their channels once the reply is out, as the client expects the reply before the events.
    /// </summary>
    public List<(EventChannel Channel, string Doc)> Outbox;
    long _callSeq;

    // Data file: <xsiData baseline="…"><user id="…" password="…" firstName="…" …>
    //   <service name="…" [path="…"]>[service document]</service>…
    //   <accessDevice name="…" type="…" …><config>[config document]</config></accessDevice>…
    // </user>…<group id="…" …>…</group>…<callCenter id="…" …>…</callCenter>…</xsiData>  (see the data file)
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

            var acd = u.Element("acdAgent");
            (user.AcdState, user.UnavailableCode) = ((string)acd?.Attribute("state") ?? "Sign-Out", (string)acd?.Attribute("unavailableCode"));
            user.Joined.UnionWith(((string)acd?.Attribute("joined") ?? "").Split(' ', StringSplitOptions.RemoveEmptyEntries));
            store._users[user.Id] = user;
        }

        foreach (var g in root.Elements("group"))
        {
            store._groups[(string)g.Attribute("id")] = g;
        }

        foreach (var c in root.Elements("callCenter"))
        {
            var cc = new CallCenterQueue { Id = (string)c.Attribute("id"), Data = c };
            cc.Agents.AddRange(c.Elements("agent").Select(a => (string)a.Attribute("userId")));
            cc.Supervisors.AddRange(c.Elements("supervisor").Select(a => (string)a.Attribute("userId")));
            store._callCenters[cc.Id] = cc;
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

    public XElement FindGroup(string id) => id != null && _groups.TryGetValue(id, out var g) ? g : null;

    public CallCenterQueue FindCallCenter(string id) => id != null && _callCenters.TryGetValue(id, out var c) ? c : null;

    /// <summary>The call centers that list the user as an agent.</summary>
    public List<CallCenterQueue> CallCentersOf(User agent) =>
        _callCenters.Values.Where(c => c.Agents.Contains(agent.Id, StringComparer.OrdinalIgnoreCase)).ToList();

    /// <summary>The users, then the call centers, in data file order.</summary>
    public IEnumerable<DirectoryEntry> Directory() => _users.Values.Select(u => new DirectoryEntry(u.Attr("userId") ?? u.Id,
            u.Attr("firstName"), u.Attr("lastName"), u.Attr("groupId"), u.Attr("serviceProvider"), u.Attr("number"), u.Attr("extension"),
            u.Attr("department"), u.Attr("emailAddress")))
        .Concat(_callCenters.Values.Select(c => new DirectoryEntry(c.Id, c.Attr("name"), null, c.Attr("groupId"), c.Attr("serviceProvider"),
            c.Attr("number"), c.Attr("extension"), null, null)));

    /// <summary>
    /// Applies an agent's callCenterRequest: agentACDState (code: its agentUnavailableCode, only with Unavailable, one of
    /// the active codes of the agent's group), joins (call center id, available: join or leave), outgoing calls as a
    /// call center and the DNIS (call center id, DNIS name) they show. Everything is checked before anything changes;
    /// returns null or why it is refused. A change of state or joins sends each of the agent's call centers its
    /// queue statistics; a change of state or unavailable code sends the agent's "Call Center Agent" subscribers an
    /// AgentStateEvent, and each join or leave an ACDAgentJoinUpdateEvent (joined only when joined).
    /// </summary>
    public string AgentRequest(User agent, string state, string code, List<(string Id, bool Available)> joins, bool? asCallCenter,
        (string CallCenter, string Name)? dnis)
    {
        var centers = CallCentersOf(agent);
        CallCenterQueue Center(string id) => centers.FirstOrDefault(c => string.Equals(c.Id, id, StringComparison.OrdinalIgnoreCase));
        if (centers.Count == 0) return $"{agent.Id} is no call center agent";
        if (state is not (null or "Sign-In" or "Available" or "Unavailable" or "Wrap-Up" or "Sign-Out")) return "Unknown agentACDState " + state;
        if (code != null && (state ?? agent.AcdState) != "Unavailable") return "agentUnavailableCode needs agentACDState Unavailable";
        if (code != null && !(FindGroup(agent.Attr("groupId"))?.Elements("unavailableCode") ?? [])
                .Any(c => (string)c.Attribute("code") == code && (string)c.Attribute("active") != "false"))
        {
            return "Unknown agent unavailable code " + code;
        }

        if (joins.Where(j => Center(j.Id) == null).Select(j => j.Id ?? "").FirstOrDefault() is { } unknown) return "Unknown call center " + unknown;
        if (dnis is { } d && Center(d.CallCenter)?.Data.Elements("dnis").Any(e => (string)e.Attribute("name") == d.Name) != true)
        {
            return $"Unknown DNIS {d.Name} of call center {d.CallCenter}";
        }

        var joinsChanged = joins.Where(j => agent.Joined.Contains(j.Id) != j.Available).ToList();
        var changed = state != null && (state != agent.AcdState || code != agent.UnavailableCode) || joinsChanged.Count > 0;
        var before = (agent.AcdState, agent.UnavailableCode);
        if (state != null) (agent.AcdState, agent.UnavailableCode) = (state, state == "Unavailable" ? code : null);
        else if (code != null) agent.UnavailableCode = code;
        foreach (var (id, available) in joins)
        {
            if (available) agent.Joined.Add(Center(id).Id); else agent.Joined.Remove(Center(id).Id);
        }

        agent.OutgoingAsCallCenter = asCallCenter ?? agent.OutgoingAsCallCenter;
        if (dnis is { } set) agent.OutgoingDnis = (Center(set.CallCenter).Id, set.Name);
        else if (asCallCenter == false) agent.OutgoingDnis = null;
        if (changed) centers.ForEach(PublishQueueStatus);
        if ((agent.AcdState, agent.UnavailableCode) != before)
        {
            Publish(agent.Id, "Call Center Agent", EventData("AgentStateEvent", new XElement(Xsi + "agentStateInfo",
                new XElement(Xsi + "state", agent.AcdState), agent.UnavailableCode != null ? new XElement(Xsi + "unavailableCode", agent.UnavailableCode) : null)));
        }

        foreach (var (id, available) in joinsChanged)
        {
            Publish(agent.Id, "Call Center Agent", EventData("ACDAgentJoinUpdateEvent", new XElement(Xsi + "ccAgentJoinUpdateData",
                new XElement(Xsi + "joinInfo", new XElement(Xsi + "acdUserId", Center(id).Id), available ? new XElement(Xsi + "joined") : null))));
        }

        return null;
    }

    /// <summary>Sends the call center's queue statistics to its "Call Center Monitoring" subscribers.</summary>
    public void PublishQueueStatus(CallCenterQueue c) => Publish(c.Id, "Call Center Monitoring", EventData("CallCenterMonitoringEvent", MonitoringStatus(c)));

    /// <summary>
    /// Queue statistics from the state: agents assigned; staffed = joined and not signed out, idle = staffed and
    /// Available, unavailable = staffed and Unavailable; calls in queue and the longest wait (s); expected wait = the
    /// mean wait of the calls that left the queue (s). No queued call is ever handed to an agent here, so nothing is
    /// answered from the queue: average handling time and speed of answer are 0.
    /// </summary>
    XElement MonitoringStatus(CallCenterQueue c)
    {
        var staffed = c.Agents.Select(FindUser).Where(a => a != null && a.Joined.Contains(c.Id) && a.AcdState != "Sign-Out").ToList();
        XElement Value(string name, long v) => new(Xsi + name, new XElement(Xsi + "value", v));
        return new XElement(Xsi + "monitoringStatus", Value("averageHandlingTime", 0),
            Value("expectedWaitTime", c.LeftQueue == 0 ? 0 : c.LeftQueueWait / c.LeftQueue / 1000), Value("averageSpeedOfAnswer", 0),
            Value("longestWaitTime", c.Queue.Count == 0 ? 0 : (Now() - c.Queue.Min(q => q.Since)) / 1000), Value("numCallsInQueue", c.Queue.Count),
            new XElement(Xsi + "numAgentsAssigned", c.Agents.Count(a => FindUser(a) != null)), new XElement(Xsi + "numAgentsStaffed", staffed.Count),
            new XElement(Xsi + "numStaffedAgentsIdle", staffed.Count(a => a.AcdState == "Available")),
            new XElement(Xsi + "numStaffedAgentsUnavailable", staffed.Count(a => a.AcdState == "Unavailable")));
    }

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
        if (string.Equals(package, "Call Center Monitoring", StringComparison.OrdinalIgnoreCase) && FindCallCenter(targetId) is { } cc)
        {
            Deliver(sub, EventData("CallCenterMonitoringEvent", MonitoringStatus(cc))); // the statistics as they stand
        }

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
            var doc = Doc(EventDoc("SubscriptionEvent", new XElement(Xsi + "eventID", eventId),
                new XElement(Xsi + "sequenceNumber", ++sub.Sequence), new XElement(Xsi + "userId", sub.UserId),
                sub.ApplicationId != null ? new XElement(Xsi + "externalApplicationId", sub.ApplicationId) : null, new XElement(Xsi + "subscriptionId", sub.Id),
                new XElement(Xsi + "channelId", ch.Id), new XElement(Xsi + "targetId", sub.TargetId), data));
            if (Outbox != null) Outbox.Add((ch, doc)); else ch.Queue.Writer.TryWrite(doc);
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

    // Calls. Used while holding Gate like the rest; every change sends the "Advanced Call" events of the legs it touches.

    public CallLeg FindLeg(User user, string id) => id != null && _legs.TryGetValue(id, out var l) && l.UserId == user.Id ? l : null;

    /// <summary>The user whose extension or number is dialled (also after "tel:", "+" or with the country code before it).</summary>
    public User UserForNumber(string dialled) => _users.Values.FirstOrDefault(u => Reaches(u.Data, dialled));

    /// <summary>The call center whose extension or number, or one of whose DNIS, is dialled.</summary>
    public CallCenterQueue CallCenterForNumber(string dialled) =>
        _callCenters.Values.FirstOrDefault(c => Reaches(c.Data, dialled) || c.Data.Elements("dnis").Any(d => Reaches(d, dialled)));

    static bool Reaches(XElement e, string dialled) => Dialled(dialled).TrimStart('+') is { Length: > 0 } n &&
        (n == (string)e.Attribute("extension") || (string)e.Attribute("number") is { } number && (n == number || n == (string)e.Attribute("countryCode") + number));

    /// <summary>
    /// The caller's leg of a new call to number (alerting); the called user, if any, gets an alerting leg too. A call to
    /// a call center waits in its queue (alerting) until it is released.
    /// </summary>
    public CallLeg MakeCall(User caller, string number)
    {
        var callee = UserForNumber(number);
        var center = callee == null ? CallCenterForNumber(number) : null;
        var leg = NewLeg(caller.Id, "Originator", callee != null ? PartyOf(callee) : center != null
            ? new Party(center.Attr("name"), center.Attr("number") ?? center.Attr("extension"), center.Id) : new Party(null, Dialled(number), null), null);
        Log(leg, "placed");
        Send(leg, "CallOriginatedEvent");
        if (callee != null)
        {
            Link(leg, NewLeg(callee.Id, "Terminator", PartyOf(caller), leg.TrackingId));
            Send(leg.Peer, "CallReceivedEvent");
        }
        else if (center != null)
        {
            center.Queue.Add((leg, leg.StartTime));
            PublishQueueStatus(center);
        }

        return leg;
    }

    /// <summary>
    /// Applies a request on a leg and sends the events it causes; returns null, or why the leg's state does not allow
    /// it. Actions: talk, hold, release, blindtransfer (arg address), consultTransfer and conference (leg the held call,
    /// other the user's consult call), sendDTMF (arg digits), dispositioncode (arg code), pauseRecording, resumeRecording.
    /// </summary>
    public string CallAction(CallLeg leg, string action, string arg = null, CallLeg other = null)
    {
        var peer = leg.Peer;
        var legs = peer != null ? new[] { leg, peer } : new[] { leg };
        switch (action)
        {
            case "talk" when leg.State == "Alerting" && Answerable(leg):
                Log(leg, "received");
                foreach (var l in legs)
                {
                    (l.State, l.AnswerTime) = ("Active", l.AnswerTime ?? Now());
                    l.RecordingState ??= FindUser(l.UserId).Services.Any(s => s.Name == "Call Recording") ? "Started" : null;
                }

                foreach (var l in legs) Send(l, "CallAnsweredEvent");
                return null;
            case "talk" when leg.State == "Held":
                (leg.State, leg.HeldTime) = (peer?.State == "Held" ? "Remote Held" : "Active", null);
                Send(leg, "CallRetrievedEvent");
                if (peer?.State == "Remote Held") Update(peer, "Active", "CallUpdatedEvent");
                return null;
            case "hold" when leg.State is "Active" or "Remote Held":
                (leg.State, leg.HeldTime) = ("Held", Now());
                Send(leg, "CallHeldEvent");
                if (peer?.State == "Active") Update(peer, "Remote Held", "CallUpdatedEvent");
                return null;
            case "release":
                foreach (var l in legs) Release(l, l == leg ? "localRelease" : "remoteRelease");
                return null;
            case "blindtransfer" when leg.State != "Alerting" || Answerable(leg):
                // The other party (a user's leg, or the outside party of a one-leg call) goes on to the address.
                Release(leg, "localRelease");
                var target = UserForNumber(arg);
                var from = peer != null ? PartyOf(FindUser(peer.UserId)) : leg.Remote;
                var next = target != null ? NewLeg(target.Id, "Terminator", from, leg.TrackingId) : null;
                if (peer != null)
                {
                    (peer.Remote, peer.Peer) = (target != null ? PartyOf(target) : new Party(null, Dialled(arg), null), null);
                    if (next != null) Link(peer, next);
                    Update(peer, next != null ? "Alerting" : peer.State == "Remote Held" ? "Active" : peer.State, "CallUpdatedEvent");
                }

                if (next != null) Send(next, "CallReceivedEvent");
                return null;
            case "consultTransfer" or "conference" when other == leg:
                return "The held and the consult call must differ";
            case "consultTransfer" when leg.AnswerTime != null && other.AnswerTime != null:
                // The user leaves; the remote parties of the held and the consult call are joined into one call.
                var (a, b) = (peer, other.Peer);
                Release(leg, "localRelease");
                Release(other, "localRelease");
                if (a != null && b != null) b.TrackingId = a.TrackingId;
                foreach (var (l, remote, with) in new[] { (a, other.Remote, b), (b, leg.Remote, a) })
                {
                    if (l == null) continue;
                    (l.Remote, l.Peer, l.HeldTime) = (remote, with, null);
                    Update(l, "Active", "CallTransferredEvent");
                }

                return null;
            case "conference" when leg.AnswerTime != null && other.AnswerTime != null:
                var ids = new List<string> { leg.Id, other.Id };
                foreach (var l in new[] { leg, other })
                {
                    l.Conference = ids;
                    if (l.State != "Held") continue;
                    (l.State, l.HeldTime) = ("Active", null);
                    if (l.Peer?.State == "Remote Held") Update(l.Peer, "Active", "CallUpdatedEvent");
                }

                Publish(leg.UserId, "Advanced Call", EventData("ConferenceStartedEvent", ConferenceDoc("Active", ids)));
                return null;
            case "sendDTMF" when leg.State is "Active" or "Remote Held":
                leg.Digits.Append(arg);
                return null;
            case "dispositioncode":
                leg.DispositionCode = arg;
                Publish(leg.UserId, "Advanced Call", EventData("AgentDispositionCodeAddedEvent",
                    new XElement(Xsi + "dispositionCode", arg), new XElement(Xsi + "callId", leg.Id)));
                return null;
            case "pauseRecording" when leg.RecordingState == "Started":
                leg.RecordingState = "Paused";
                Send(leg, "CallRecordingPausedEvent");
                return null;
            case "resumeRecording" when leg.RecordingState == "Paused":
                leg.RecordingState = "Started";
                Send(leg, "CallRecordingResumedEvent");
                return null;
            default:
                return $"Call {leg.Id} ({leg.Personality}, {leg.State}, recording {leg.RecordingState ?? "none"}) does not allow {action}" +
                       (other != null ? $" with call {other.Id} ({other.Personality}, {other.State})" : "");
        }
    }

    /// <summary>The leg's <c>call</c> element as the events carry it.</summary>
    public static XElement CallDoc(CallLeg l) => new(Xsi + "call", Opt("callId", l.Id), Opt("extTrackingId", l.TrackingId),
        Opt("personality", l.Personality), Opt("state", l.State), Opt("releasingParty", l.ReleasingParty),
        new XElement(Xsi + "remoteParty", Opt("name", l.Remote.Name), Opt("address", "tel:" + l.Remote.Number), Opt("userId", l.Remote.UserId)),
        l.State == "Alerting" && Answerable(l) ? new XElement(Xsi + "allowAnswer") : null, Opt("startTime", l.StartTime),
        Opt("answerTime", l.AnswerTime), Opt("heldTime", l.HeldTime), Opt("releaseTime", l.ReleaseTime), Opt("recordingState", l.RecordingState));

    static XElement ConferenceDoc(string state, IEnumerable<string> callIds) => new(Xsi + "conference", new XElement(Xsi + "state", state),
        new XElement(Xsi + "conferenceParticipantList", callIds.Select(id =>
            new XElement(Xsi + "conferenceParticipant", new XElement(Xsi + "callId", id)))));

    static XElement Opt(string name, object value) => value == null ? null : new XElement(Xsi + name, value);

    /// <summary>An incoming leg never answered (a leg alerting again after a transfer is not answered by its own user).</summary>
    static bool Answerable(CallLeg l) => l.Personality == "Terminator" && l.AnswerTime == null;

    static Party PartyOf(User u) => new($"{u.Attr("firstName")} {u.Attr("lastName")}".Trim(), u.Attr("number") ?? u.Attr("extension"), u.Attr("userId") ?? u.Id);

    static string Dialled(string number) => number.Trim() is var n && n.StartsWith("tel:", StringComparison.OrdinalIgnoreCase) ? n[4..] : n;

    static long Now() => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

    static void Link(CallLeg a, CallLeg b) => (a.Peer, b.Peer) = (b, a);

    CallLeg NewLeg(string userId, string personality, Party remote, string trackingId)
    {
        var n = ++_callSeq;
        var leg = new CallLeg
        {
            Id = $"callhalf-{n}:0", TrackingId = trackingId ?? $"{n}:1", UserId = userId, Personality = personality,
            State = "Alerting", Remote = remote, StartTime = Now(),
        };
        _legs[leg.Id] = leg;
        return leg;
    }

    void Log(CallLeg l, string kind) => FindUser(l.UserId)?.CallLog.Add(new CallLogEntry(kind, l.Id, l.Remote, l.StartTime));

    void Send(CallLeg l, string type) => Publish(l.UserId, "Advanced Call", EventData(type, CallDoc(l)));

    void Update(CallLeg l, string state, string type)
    {
        l.State = state;
        Send(l, type);
    }

    /// <summary>
    /// Ends one leg (an incoming one never answered is logged as missed, a queued one leaves its queue); when it was the
    /// last leg left of a conference, the conference is released too.
    /// </summary>
    void Release(CallLeg l, string releasingParty)
    {
        (l.ReleasingParty, l.ReleaseTime) = (releasingParty, Now());
        if (Answerable(l)) Log(l, "missed");
        Update(l, "Released", "CallReleasedEvent");
        _legs.Remove(l.Id);
        foreach (var c in _callCenters.Values.Where(c => c.Queue.Any(q => q.Leg == l)).ToList())
        {
            c.LeftQueue++;
            c.LeftQueueWait += l.ReleaseTime.Value - c.Queue.First(q => q.Leg == l).Since;
            c.Queue.RemoveAll(q => q.Leg == l);
            PublishQueueStatus(c);
        }

        if (l.Conference != null && !l.Conference.Any(_legs.ContainsKey))
        {
            Publish(l.UserId, "Advanced Call", EventData("ConferenceReleasedEvent", ConferenceDoc("Released", l.Conference)));
        }
    }

    /// <summary>Root <c>Event</c> with xsi:type; prefix xsi is the XSI namespace, xsi1 the schema-instance one.</summary>
    static XElement EventDoc(string type, params object[] content) => new(Xsi + "Event",
        new XAttribute(XNamespace.Xmlns + "xsi", Xsi), new XAttribute(XNamespace.Xmlns + "xsi1", XsiInstance),
        new XAttribute(XsiInstance + "type", "xsi:" + type), content);

    public static string Doc(XElement root) => "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n" + root;
}
