using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Device.Xsi.Client;
using Device.Xsi.Client.EventArgs;
using Device.Xsi.Client.Http;
using UC.Common;
using UC.Common.Branding;
using UC.Common.Core;
using UC.Common.Extensions;
using UC.Common.Logging;
using UC.Common.Misc;
using UC.Common.Networking;
using UC.Common.Preferences;
using UC.Common.Utils;

namespace Device.Xsi
{
    /// <summary>
    /// Xsi operational instance.
    /// </summary>
    public class HttpXsiProvider : XsiProvider, ICredentialsProvider, IDisposable
    {
        /// <summary>
        /// Clients are cached per account key, so every call for the same username and server
        /// reuses one client and its session.
        /// </summary>
        readonly ConcurrentDictionary<string, XsiHttpClient> _clients = new ConcurrentDictionary<string, XsiHttpClient>();
        /// <summary>
        /// Locks per key, so first-time client creation for one account never blocks calls for
        /// another account.
        /// </summary>
        readonly AsyncDuplicateLock _lock = new AsyncDuplicateLock();
        /// <summary>
        /// Lazy so the HTTP client is only built when a token must be fetched; Dispose relies on
        /// IsValueCreated to avoid creating one just to dispose it.
        /// </summary>
        Lazy<System.Net.Http.HttpClient> _httpClient = new Lazy<System.Net.Http.HttpClient>(() => HttpClientFactory.Default.CreateHttpClient());

        /// <summary>
        /// Constructor.
        /// </summary>
        public HttpXsiProvider() : base(Tag.Header)
        {
        }

        /// <summary>
        /// Example: user "Alice" on server "Host" gives "alice!!!host". The password is not part of
        /// the key, so a changed password still maps to the same cached client and token.
        /// </summary>
        static string HashForPassword(LoginCredentials credentials)
        {
            //Combine the username with the environment since the password is specific to the subscriber account
            //and not the login (which could also be per device).
            return (credentials.Username + "!!!" + credentials.ServerOrDefault).ToLower();
        }

        void _OnResponse(object sender, HttpDataEventArgs e)
        {
            DataLogger.Log(Tag.Header, DataDirection.In, e.Data);
        }

        void _OnRequest(object sender, HttpDataEventArgs e)
        {
            DataLogger.Log(Tag.Header, DataDirection.Out, e.Data);
        }

        /// <summary>
        /// Sends the change password request to the Xsi server.
        /// </summary>
        public override Task ChangePassword(LoginCredentials creds, string oldPassword, string newPassword)
        {
            return InnerGeneric(creds, async client =>
            {
                await client.ChangePassword(oldPassword, newPassword);
                // Stored only after the server call completes; if ChangePassword throws, the saved
                // password stays as it was.
                Preferences.Default.SetEncryptedString(PreferencesTag.XsiPassword, newPassword, Tag.Header);
                return true;
            });
        }

        /// <summary>
        /// Fetch Xsi Services.
        /// </summary>
        /// <param name="credentials"></param>
        /// <returns>Returns the <see cref="Services"/> response.</returns>
        protected override Task<Services> InnerGetServices(LoginCredentials credentials)
        {
            return InnerGeneric(credentials, client => client.GetServices());
        }
        /// <summary>
        /// Fetch Xsi versions.
        /// </summary>
        /// <param name="credentials"></param>
        /// <returns>Returns the <see cref="Versions"/> response.</returns>
        protected override Task<Versions> InnerGetVersions(LoginCredentials credentials)
        {
            return InnerGeneric(credentials, client => client.GetVersions());
        }

        /// <summary>
        /// Fetch a service from the server and read it as an object.
        /// </summary>
        /// <typeparam name="T">The type to read the object as.</typeparam>
        /// <param name="credentials"></param>
        /// <param name="service">The Xsi service.</param>
        /// <returns>Returns the <see cref="ServiceWrapper{T}.Dto"/> of the Xsi service contents.</returns>
        /// <remarks>The <paramref name="service"/> parameter must match an Xsi service with a REST URI.</remarks>
        protected override Task<T> InnerFetchService<T>(LoginCredentials credentials, string service)
        {
            return InnerGeneric(credentials, client =>
            {
                return client.FetchServiceAs<T>(service);
            });
        }

        /// <summary>
        /// Fetch device profiles.
        /// </summary>
        /// <param name="credentials"></param>
        /// <returns>Returns the <see cref="AccessDevices1"/> response.</returns>
        protected override Task<AccessDevices1> InnerGetDeviceProfiles(LoginCredentials credentials)
        {
            return InnerGeneric(credentials, client => client.GetDeviceProfile());
        }

        /// <summary>
        /// Fetch user profile.
        /// </summary>
        /// <param name="credentials"></param>
        /// <returns>Returns the <see cref="Profile"/> response.</returns>
        protected override Task<Profile> InnerGetUserProfile(LoginCredentials credentials)
        {
            return InnerGeneric(credentials, client => client.GetUserProfile());
        }


        static string CreatePreferenceKey(string username, string envUri)
        {
            // Combine the username with the environment since the password is specific to the subscriber account
            // and not the login (which could also be per device).
            string combinedString = (username + "!!!" + envUri).ToLower();
            // The SHA-1 keeps the username and server out of the preference key in readable form;
            // the prefix and hash are lowercased together.
            return (Tag.PreferenceKey + combinedString.Sha1()).ToLower();
        }

        async Task<T> InnerGeneric<T>(LoginCredentials credentials, Func<XsiHttpClient, Task<T>> action)
        {
            string key = HashForPassword(credentials);
            XsiHttpClient client;
            // The lock covers only lookup and creation; calls on an existing client run after it
            // is released and may overlap.
            using (await _lock.LockAsync(key))
            {
                if (!_clients.TryGetValue(key, out client))
                {
                    // On first use, Create runs the action as part of setup and returns its result
                    // in Item1, so the action runs exactly once per call either way. If Create
                    // throws, nothing is cached and the next call tries again.
                    var init = await XsiHttpClient.Create(credentials.ServerOrDefault, Branding.Xsi.XsiEventsUrl.Value, action,
                                                          credentials.Username, credentials.Password, credentials.AccessToken?.Value, Branding.Xsi.UserAgent);
                    // Handlers are attached once, when the client is first cached.
                    init.Item2.Request += _OnRequest;
                    init.Item2.Response += _OnResponse;

                    _clients[key] = init.Item2;
                    return init.Item1;
                }
            }
            return await action(client);
        }

        /// <summary>
        /// Generates an OAuth token for the given credentials.
        /// </summary>
        /// <remarks>
        /// This method will return the token if one exists in cache. Otherwise, the token will be requested from
        /// the server.
        /// </remarks>
        public async Task<LoginCredentials> ProvideCredentials(LoginCredentials creds, string providerId, bool auto)
        {
            var storeKey = HashForPassword(creds);

            var token = Preferences.Default.GetString(PreferencesTag.OAuthToken, storeKey);
            // A cached token is reused until its preference entry is missing or empty; no expiry
            // is checked here.
            if (token.IsNullOrEmpty())
            {
                var tokenUriBuilder = new UriBuilder(creds.ServerOrDefault) { Path = Branding.Xsi.OAuthTokenPath };
                var tokenUri = tokenUriBuilder.ToString();

                var response = await _httpClient.Value
                                  .GetForResultAsString(tokenUri, DictionaryUtils.CreateStringDictionaryAndAdd(Branding.Xsi.ClientIdHeader, Branding.Xsi.ClientIdValue)
                                                                                 .AddInline("Authorization", @"Basic " + Convert.ToBase64String(ASCIIEncoding.ASCII.GetBytes(creds.Username + ":" + creds.Password))));
                var oauthResponse = Newtonsoft.Json.Linq.JToken.Parse(response);
                // Expects a body shaped like {"result":{"access_token":"..."}}.
                token = oauthResponse["result"].Value<string>("access_token");
                Preferences.Default.SetString(PreferencesTag.OAuthToken, token, storeKey);
            }
            // Works on a clone so the caller's credentials are left unchanged.
            var copy = (LoginCredentials)creds.Clone();
            copy.AccessToken = AccessToken.Permanent(token);
            return copy;
        }

        public void Dispose()
        {
            if (_httpClient.IsValueCreated)
            {
                _httpClient.Value.Dispose();
            }
        }
    }
}
