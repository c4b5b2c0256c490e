// Stand-in for the host application's SDK (UC.Common.Branding); not the host's own code.
// The host reads its branding from its own package; here each value is a setting the host
// (the example, a test) sets before it uses the plug-in.
using System.Collections.Generic;

namespace UC.Common.Branding
{
    public class Setting<T>
    {
        public Setting(T value = default(T))
        {
            Value = value;
        }

        public T Value { get; set; }
    }

    /// <summary>Branded strings looked up by key.</summary>
    public class BrandedStrings
    {
        readonly Dictionary<string, string> _values = new Dictionary<string, string>();

        public string GetString(string key) => _values.TryGetValue(key, out var value) ? value : null;

        public string TryGetStringOrDefault(string key, string defaultValue) => GetString(key) ?? defaultValue;

        public void SetString(string key, string value) => _values[key] = value;
    }

    public static class Branding
    {
        public static BrandedStrings Current { get; } = new BrandedStrings();

        public static class Xsi
        {
            public static Setting<string> XsiEventsUrl { get; } = new Setting<string>();

            public static Setting<string> UserAgentString { get; } = new Setting<string>("UC");

            public static Setting<bool> AllowRemoteDeviceConsult { get; } = new Setting<bool>();

            public static Setting<IEnumerable<string>> ExcludeCallSettingsStringArray { get; } = new Setting<IEnumerable<string>>(new string[0]);

            public static Setting<int> MakeCallRetryDelayMilliseconds { get; } = new Setting<int>();

            public static Setting<bool> AllowSendDtmfAction { get; } = new Setting<bool>();

            public static Setting<string> ImAddressField { get; } = new Setting<string>();

            public static string UserAgent { get; set; }

            public static string OAuthTokenPath { get; set; }

            public static string ClientIdHeader { get; set; }

            public static string ClientIdValue { get; set; }

            public static Setting<string> FmcNameString { get; } = new Setting<string>();

            public static Setting<bool> AllDevicesEndpoint { get; } = new Setting<bool>();

            public static Setting<bool> RingAllDevices { get; } = new Setting<bool>();

            /// <summary>The branding key that says whether a web desktop client is available.</summary>
            public static string WdmAvailable { get; set; } = "xsi/wdmAvailable";

            /// <summary>The DNS SRV name that lists the CTI servers; none by default.</summary>
            public static Setting<string> ServerLookup { get; } = new Setting<string>();

            /// <summary>Whether the CTI connection uses TLS.</summary>
            public static Setting<bool> CtiTls { get; } = new Setting<bool>();
        }

        public static class Sip
        {
            public static Setting<string> TransportType { get; } = new Setting<string>();

            public static Setting<int?> Port { get; } = new Setting<int?>();
        }

        public static class License
        {
            /// <summary>The licence server, "host" or "host:port".</summary>
            public static Setting<string> Server { get; } = new Setting<string>();

            public static Setting<LicenseMap> LicensesMap { get; } = new Setting<LicenseMap>(new LicenseMap());
        }
    }

    /// <summary>Licence names by service name; an unknown service has none (null).</summary>
    public class LicenseMap
    {
        readonly Dictionary<string, string> _names = new Dictionary<string, string>();

        public string this[string key]
        {
            get => key != null && _names.TryGetValue(key, out var name) ? name : null;
            set => _names[key] = value;
        }
    }
}
