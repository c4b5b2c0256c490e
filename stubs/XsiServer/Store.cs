// Stand-in for the XSI application server (not the real one): the users and the state it serves,
// loaded from the data file at start; what requests change is kept in memory only.
using System.Security.Cryptography;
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

public sealed class Store
{
    public static readonly XNamespace Xsi = "http://schema.broadsoft.com/xsi";

    /// <summary>Every read or change of the state below is done while holding this lock.</summary>
    public readonly object Gate = new();
    public string Baseline;
    readonly Dictionary<string, User> _users = new(StringComparer.OrdinalIgnoreCase);
    readonly Dictionary<string, string> _tokens = new(StringComparer.Ordinal); // bearer token -> user id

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
}
