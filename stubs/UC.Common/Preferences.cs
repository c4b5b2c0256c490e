// Stand-in for the host application's SDK (UC.Common.Preferences); not the host's own code.
// The host keeps preferences on disk, encrypting the secret ones; the stand-in keeps them in
// memory for the life of the process.
using System.Collections.Concurrent;

namespace UC.Common.Preferences
{
    public class Preferences
    {
        readonly ConcurrentDictionary<string, string> _values = new ConcurrentDictionary<string, string>();

        public static Preferences Default { get; } = new Preferences();

        public void SetEncryptedString(string key, string value, string entropy)
        {
            _values[key] = value;
        }

        public string GetString(string key, string subKey) => _values.TryGetValue(key + "/" + subKey, out var value) ? value : null;

        public void SetString(string key, string value, string subKey)
        {
            _values[key + "/" + subKey] = value;
        }

        public static class Xsi
        {
            public static string PrimaryApplicationId { get; set; } = System.Guid.NewGuid().ToString();

            public static string SecondaryApplicationId { get; set; } = System.Guid.NewGuid().ToString();
        }

        /// <summary>The key of the CTI password.</summary>
        public string MiCCCTIPassword => "cti.password";
    }

    /// <summary>Preference keys of the XSI plug-ins.</summary>
    public static class PreferencesTag
    {
        public const string XsiPassword = "xsi.password";

        public const string OAuthToken = "xsi.oauthToken";
    }
}
