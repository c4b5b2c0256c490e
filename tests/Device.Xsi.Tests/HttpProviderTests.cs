/*
 * Runs the HTTP provider and the HTTP client against an XSI server fixture that xUnit creates once
 * and shares across every test in the class, so anything a test changes on the server, such as a
 * password, stays changed for the tests after it. ProviderServerFixture edits the server data
 * before it serves, adding a service to alice and giving two of her services the paths the
 * provider requests. Each test builds its own provider or client, signs in with fresh credentials
 * and checks profile fields, policy states, dialing endpoints, password change, token sign-in,
 * error mapping and how the events path is derived. Tests that set Branding values, which are
 * static, reset the ones they must in finally.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using Device.Xsi.Client;
using Device.Xsi.Client.Http;
using UC.Common.Branding;
using UC.Common.Core;
using UC.Common.Device;
using UC.Common.Exceptions;
using Xunit;

namespace Device.Xsi.Tests
{
    /// <summary>
    /// The server data for the provider jobs: alice holds a service whose name is a key of the
    /// policy map, and her BroadWorks Anywhere and Remote Office documents sit under the service
    /// names the provider asks for.
    /// </summary>
    public class ProviderServerFixture : XsiServerFixture
    {
        /// <summary>
        /// Receives the server's XML data before it is served; User picks alice's element and the
        /// three steps below change only her services.
        /// </summary>
        protected override void Edit(XDocument data)
        {
            var alice = User(data, "alice");
            // The name added here is the value
            // GetPoliciesGivesOneStatePerFeatureActiveWhereAServiceGrantsIt later expects as the
            // Id of every active policy.
            alice.Add(new XElement("service", new XAttribute("name", dg.gd.aF())));
            // Single throws unless alice has exactly one service of that name, so the fixture
            // fails to build if the base data lacks it or holds it twice.
            alice.Elements("service").Single(s => (string)s.Attribute("name") == "BroadWorks Anywhere").SetAttributeValue("path", dg.gd.CV());
            alice.Elements("service").Single(s => (string)s.Attribute("name") == "Remote Office").SetAttributeValue("path", dg.gd.Z());
        }
    }

    public class HttpProviderTests : IClassFixture<ProviderServerFixture>
    {
        readonly ProviderServerFixture _server;

        public HttpProviderTests(ProviderServerFixture server)
        {
            _server = server;
        }

        /// <summary>
        /// Builds a new credentials object on each call, so a test that changes the returned
        /// object, as ProvideCredentialsAddsATokenThatSignsIn does, leaves the other tests'
        /// credentials untouched.
        /// </summary>
        LoginCredentials Alice(string password = "alice-pass-1") =>
            new LoginCredentials { Server = _server.Url, Username = "alice", Password = password };

        [Fact]
        public async Task GetUserProfileReadsTheUsersProfile()
        {
            var profile = await new HttpXsiProvider().GetUserProfile(Alice());

            Assert.Equal("Alice Archer", profile.Name);
            Assert.Equal("Sales", profile.Department);
            Assert.Equal("alice@example.com", profile.Email);
            Assert.Equal("alice", profile.UserId);
            Assert.Equal("101", profile.InternalTel);
            // Only the trailing digits are compared, so whatever the profile puts before them
            // passes.
            Assert.EndsWith("12025550101", profile.ExternalTel);
            // Accepts any expiry between 89 and 91 days from the time of the assertion, which
            // leaves a day of slack on both sides.
            Assert.InRange(profile.PasswordExpiresUtc.Value, DateTime.UtcNow.AddDays(89), DateTime.UtcNow.AddDays(91));
        }

        [Fact]
        public async Task GetPoliciesGivesOneStatePerFeatureActiveWhereAServiceGrantsIt()
        {
            var policies = await new HttpXsiProvider().GetPolicies(Alice(), null);

            var features = Enum.GetValues<ControlledFeature>();
            // Equal counts together with equal sorted sequences mean each ControlledFeature value
            // appears exactly once, with none missing and none repeated.
            Assert.Equal(features.Length, policies.Length);
            Assert.Equal(features.OrderBy(f => f), policies.Select(p => p.PolicyFeature).OrderBy(f => f));
            // Only the two directory features come out active for alice; every other feature's
            // state is inactive.
            Assert.Equal(new[] { ControlledFeature.XsiDirectoryContact, ControlledFeature.XsiDirectoryEnterprise },
                policies.Where(p => p.IsActive).Select(p => p.PolicyFeature).OrderBy(f => f));
            Assert.All(policies.Where(p => p.IsActive), p => Assert.Equal(dg.gd.aF(), p.Id));
        }

        [Fact]
        public async Task GetDeviceProfilesListsTheUsersDialingEndpoints()
        {
            var profiles = await new HttpXsiProvider().GetDeviceProfiles(Alice());

            // The first profile is the user's own; its endpoints are sorted by Ordinal before the
            // checks because the order in the list is not asserted.
            var user = profiles.First();
            Assert.Equal(DeviceClass.User, user.DeviceClass);
            Assert.Equal(_server.Url, user.Server);
            Assert.Equal("alice", user.Username);
            Assert.EndsWith("22.0.1123_ap999999", user.PlatformVersion);
            var endpoints = user.DialingEndpoints.OrderBy(e => e.Ordinal).ToArray();
            Assert.Equal(new[] { "alice_101@example.com", "2025550188", dg.gd.T() }, endpoints.Select(e => e.Id));
            Assert.Equal(new[] { 1, 2, 3 }, endpoints.Select(e => e.Ordinal));
            // The second endpoint, at ordinal 2, is the only one whose device class is checked.
            Assert.Equal(DeviceClass.HostedAnywhere, endpoints[1].DeviceClass);
        }

        [Fact]
        public async Task WithoutDeviceEndpointsTheAllDevicesEndpointStandsAlone()
        {
            // Both branding settings are global, so the finally block puts them back whether or
            // not the assertion passes; with them on, the profile holds a single endpoint whose Id
            // is NoneSetId.
            Branding.Current.SetString(dg.gd.Ct(), bool.TrueString);
            Branding.Xsi.AllDevicesEndpoint.Value = true;
            try
            {
                var user = (await new HttpXsiProvider().GetDeviceProfiles(Alice())).First();
                Assert.Equal(DialingEndpointInfo.NoneSetId, Assert.Single(user.DialingEndpoints).Id);
            }
            finally
            {
                Branding.Current.SetString(dg.gd.Ct(), null);
                Branding.Xsi.AllDevicesEndpoint.Value = false;
            }
        }

        [Fact]
        public async Task ChangePasswordMakesTheNewPasswordTheOneThatSignsIn()
        {
            // Uses bob rather than alice because the changed password outlives this test on the
            // shared server and alice signs in elsewhere with her first password.
            var bob = new LoginCredentials { Server = _server.Url, Username = "bob", Password = "bob-pass-1" };
            await new HttpXsiProvider().ChangePassword(bob, "bob-pass-1", "bob-pass-2");

            // After the change the old password is refused with an authentication failure, not
            // some other failure type.
            var refused = await Assert.ThrowsAsync<AuthoritiveFailureException>(() => new HttpXsiProvider().GetUserProfile(bob));
            Assert.Equal(AuthoritiveFailureException.FailureType.Authentication, refused.Failure);

            // Changes the same credentials object in place, so the next call signs in with the new
            // password.
            bob.Password = "bob-pass-2";
            Assert.Equal("Bob Baker", (await new HttpXsiProvider().GetUserProfile(bob)).Name);
        }

        [Fact]
        public async Task ProvideCredentialsAddsATokenThatSignsIn()
        {
            // These branding values are set before the credentials are requested and are not reset
            // afterwards.
            Branding.Xsi.OAuthTokenPath = "/oauth/token";
            Branding.Xsi.ClientIdHeader = "X-Client-Id";
            Branding.Xsi.ClientIdValue = "tests";
            var credentials = await new HttpXsiProvider().ProvideCredentials(Alice(), Tag.Header, false);

            Assert.False(string.IsNullOrEmpty(credentials.AccessToken.Value));
            // Overwriting the password shows that the profile call signs in with the access token
            // added to the credentials.
            credentials.Password = "not-the-password";
            Assert.Equal("Alice Archer", (await new HttpXsiProvider().GetUserProfile(credentials)).Name);
        }

        [Fact]
        public async Task AnErrorDocumentBecomesAUserFriendlyException()
        {
            // Create takes the server URL, an optional events URL, a callback run with the new
            // client, the user name and password; asking for an unknown service name makes the
            // server answer with an error document.
            var error = await Assert.ThrowsAsync<UserFriendlyException>(() =>
                XsiHttpClient.Create(_server.Url, null, c => c.FetchServiceAs<RemoteOffice>("NoSuchService"), "alice", "alice-pass-1", null, null));

            var xsi = Assert.IsType<XsiException>(error.InnerException);
            // The message is the trimmed error summary, then " Reference Id: " and the error code;
            // a summary of " Not found " with code 42 would give "Not found Reference Id: 42".
            Assert.Equal(error.Message, xsi.Error.summary.Trim() + " Reference Id: " + xsi.Error.errorCode);
            Assert.Equal("XSI Failure", error.Title);
        }

        /// <summary>
        /// Three cases: a URL whose path already names the actions segment keeps it as the actions
        /// path, a bare host gets the slash-separated default paths, and an events URL equal to the
        /// host changes nothing. In each the events path is the actions path with events in place
        /// of actions.
        /// </summary>
        [Theory]
        [InlineData("http://localhost/com.broadsoft.xsi-actions", "com.broadsoft.xsi-actions", "com.broadsoft.xsi-events")]
        [InlineData("http://localhost", "com.broadsoft/xsi-actions", "com.broadsoft/xsi-events")]
        [InlineData("http://localhost", "com.broadsoft/xsi-actions", "com.broadsoft/xsi-events", "http://localhost")]
        public async Task EventsPathIsTheActionsPathWithEventForAction(string url, string actions, string events, string eventUrl = null)
        {
            // The callback hands back the client itself, so Item1 is the client whose paths are
            // checked.
            var client = (await XsiHttpClient.Create(url, eventUrl, c => Task.FromResult(c), "alice", "x", null, null)).Item1;

            Assert.Equal(actions, client.Actions);
            Assert.Equal(events, client.Events);
        }
    }
}
