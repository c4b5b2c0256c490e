/*
 * Integration tests that sign a device in against the fixture's server and drive its peer
 * directory, peer monitoring, call history, call-center agent and profile settings features.
 * Results are checked both through the feature objects and by reading the server directly.
 * SmallPageServerFixture limits directory replies to two entries, and FeatureServerFixture edits
 * the server's data before the tests use it. FeatureTests signs a fresh device in before every
 * test through IAsyncLifetime and unloads it afterwards, so tests share the server's state but not
 * a device. Helper methods open separate HTTP clients as other users to place calls or read
 * server-side records.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Xml.Linq;
using Device.Xsi.Client;
using Device.Xsi.Client.Http;
using UC.Common;
using UC.Common.Branding;
using UC.Common.Core;
using UC.Common.Device;
using UC.Common.Device.Features;
using UC.Common.Device.ProfileSettings;
using UC.Common.EventArgs;
using UC.Common.Exceptions;
using UC.Common.Misc;
using Xunit;
using AgentState = UC.Common.AgentState;
using CallCenter = UC.Common.Device.CallCenter;

namespace Device.Xsi.Tests
{
    /// <summary>A server whose directory replies carry two entries at most.</summary>
    public class SmallPageServerFixture : XsiServerFixture
    {
        /// <summary>
        /// The directory holds five peers, so a page size of two splits the fetch into three
        /// replies (2 + 2 + 1). The paging test passes only if FetchPeers follows every page.
        /// </summary>
        protected override string Arguments => "--page-size 2";
    }

    public class DirectoryPagingTests : IClassFixture<SmallPageServerFixture>
    {
        readonly SmallPageServerFixture _server;

        public DirectoryPagingTests(SmallPageServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public async Task FetchPeersReadsPageAfterPage()
        {
            var alice = await ProbedHttpXsiDevice.SignIn(_server, "alice", "alice-pass-1");

            var peers = await ((PeerFeature<HttpXsiDevice>)alice.GetFeature(FeatureType.Peers)).FetchPeers();

            // Ordering the ids makes the check independent of the order pages arrive in. A dropped
            // page would show up as missing ids.
            Assert.Equal(new[] { "alice", "bob", "carol", "sales-cc", "support-cc" }, peers.Select(p => p.Id).OrderBy(i => i));
            await alice.Unload();
        }
    }

    /// <summary>alice's BroadWorks Anywhere summary and location under the paths the settings feature asks for.</summary>
    public class FeatureServerFixture : XsiServerFixture
    {
        /// <summary>
        /// Path given to the Anywhere service entry. The location entry added below appends
        /// /locations/&lt;number&gt; to it, so both sit under one service path.
        /// </summary>
        const string Anywhere = "exsi.user.services.UserServices()/broadWorksAnywhere";

        /// <summary>
        /// Finds the user's Anywhere service entry and points it at the path above; Single throws
        /// unless exactly one such entry exists. Right after it, an unassigned entry holding one
        /// location is inserted, which the settings test later expects to read back as the only
        /// location.
        /// </summary>
        protected override void Edit(XDocument data)
        {
            // Only the location payload is namespaced; the service elements are matched and
            // created without a namespace.
            XNamespace xsi = "http://schema.broadsoft.com/xsi";
            var anywhere = User(data, "alice").Elements("service").Single(s => (string)s.Attribute("name") == "BroadWorks Anywhere");
            anywhere.SetAttributeValue("path", Anywhere);
            anywhere.AddAfterSelf(new XElement("service", new XAttribute("name", "Anywhere location"), new XAttribute("path", Anywhere + "/locations/2025550188"),
                new XAttribute("assigned", "false"), new XElement(xsi + "BroadWorksAnywhereLocation", new XElement(xsi + "phoneNumber", "2025550188"),
                    new XElement(xsi + "description", "Alice mobile"), new XElement(xsi + "active", "true"))));
        }
    }

    /// <summary>The peers, call history, agent and settings features of a signed-in device.</summary>
    public class FeatureTests : IClassFixture<FeatureServerFixture>, IAsyncLifetime
    {
        /// <summary>
        /// Typed as the base fixture because only its Url is used, both for signing in and for the
        /// extra clients.
        /// </summary>
        readonly XsiServerFixture _server;
        /// <summary>
        /// xUnit builds a new class instance per test, and InitializeAsync fills this field each
        /// time, so every test gets its own signed-in device.
        /// </summary>
        ProbedHttpXsiDevice _alice;

        public FeatureTests(FeatureServerFixture server)
        {
            _server = server;
        }

        public async Task InitializeAsync()
        {
            _alice = await ProbedHttpXsiDevice.SignIn(_server, "alice", "alice-pass-1");
        }

        /// <summary>
        /// Runs after each test, including failed ones. Unloading empties the device's
        /// subscriptions, as the sign-out test checks.
        /// </summary>
        public Task DisposeAsync() => _alice.Unload();

        /// <summary>
        /// These feature properties are looked up on every access rather than cached, so they
        /// always read from the current test's device.
        /// </summary>
        PeerFeature<HttpXsiDevice> Peers => (PeerFeature<HttpXsiDevice>)_alice.GetFeature(FeatureType.Peers);

        AgentFeature<HttpXsiDevice> Agent => (AgentFeature<HttpXsiDevice>)_alice.GetFeature(FeatureType.Agent);

        IProfileSettingsFeature Settings => (IProfileSettingsFeature)_alice.GetFeature(FeatureType.ProfileSettings);

        /// <summary>
        /// Opens a separate client signed in as the given user, with the password built as user +
        /// "-pass-1". It runs the request through Create and keeps only the request's result
        /// (Item1). Reading t.Result inside the continuation rethrows a failed request wrapped in
        /// an AggregateException.
        /// </summary>
        Task<T> As<T>(string user, Func<XsiHttpClient, Task<T>> request) =>
            XsiHttpClient.Create(_server.Url, null, request, user, user + "-pass-1", null, null).ContinueWith(t => t.Result.Item1);

        /// <summary>
        /// Reads the user's call center record straight from the server, bypassing the device, so
        /// tests can see what the agent feature actually stored.
        /// </summary>
        Task<XElement> AgentOnServer() =>
            As("alice", async c => XElement.Parse(await c.RequestAsync(HttpMethod.Get, c.Actions, "v2.0/user/alice/services/CallCenter")));

        /// <summary>
        /// Matches on local name at any depth, so namespace prefixes do not matter, and only the
        /// first match in document order counts. It returns null when no element has that name,
        /// which the default outgoing number check relies on.
        /// </summary>
        static string Field(XElement e, string name) => e.Descendants().FirstOrDefault(d => d.Name.LocalName == name)?.Value;

        /// <summary>
        /// Picks the callCenterDetails entry whose serviceUserId equals the given id and returns
        /// its available text, for example "true" after Join. First throws if no entry matches.
        /// </summary>
        async Task<string> JoinedOnServer(string callCenterId) =>
            Field((await AgentOnServer()).Descendants().First(d => d.Name.LocalName == "callCenterDetails" && Field(d, "serviceUserId") == callCenterId), "available");

        [Fact]
        public async Task FetchPeersReadsTheWholeEnterpriseDirectory()
        {
            var peers = await Peers.FetchPeers();

            Assert.Equal(new[] { "alice", "bob", "carol", "sales-cc", "support-cc" }, peers.Select(p => p.Id).OrderBy(i => i));
            // FetchPeerById returns the short extension as the contact number, while the search
            // below returns the full number.
            var bob = await Peers.FetchPeerById("bob");
            Assert.Equal("Bob Baker", bob.Contact.Name);
            Assert.Equal("102", bob.Contact.Number);
        }

        [Fact]
        public async Task SearchFindsPeersByName()
        {
            // A name search is expected to match exactly one peer; Assert.Single fails on zero or
            // several.
            var found = await Peers.SearchPeers(new SearchParameters { Names = new[] { "Bob" } });

            Assert.Equal("bob", Assert.Single(found).Id);
            Assert.Equal("2025550102", found[0].Contact.Number);
        }

        [Fact]
        public async Task ADirectoryLargerThanTheFetchLimitIsRefused()
        {
            // This limit is a global setting shared by every device. It is lowered to 2 so the
            // five-entry directory exceeds it, and the finally block sets it back so later tests
            // are not refused.
            UcEnvironment.MaximumPeerFetchSize = 2;
            try
            {
                var error = await Assert.ThrowsAsync<MaximumPeerFetchSizeExceededException>(() => Peers.FetchPeers());
                // Available reports the directory's full size (5), not the limit that was
                // exceeded.
                Assert.Equal(5, error.Available);
            }
            finally
            {
                UcEnvironment.MaximumPeerFetchSize = 1000;
            }
        }

        [Fact]
        public async Task AMonitoredPeerFollowsItsCallsUntilItIsLetGo()
        {
            var bob = await Peers.FetchPeerById("bob");
            var watched = await Peers.MonitorPeer(bob);

            // The call is placed through a client signed in as the peer, not through the device,
            // so the device learns of it only through its monitoring.
            var call = await As("bob", c => c.MakeCall("2025550103", null, null));
            // Polls until the watched peer's hook state is OffHook. GetAs returns false while the
            // value is not set yet, so the condition stays false until then.
            await ProbedHttpXsiDevice.Until(() => watched.Info.GetAs(dg.gd.U(), out HookState s) && s == HookState.OffHook);
            Assert.True(watched.Info.GetAs(dg.gd.V(), out CallDirection? direction));
            Assert.Equal(CallDirection.Outbound, direction);

            // After unmonitoring, the peer's info drops back to Idle and only the device's own
            // packages remain, which shows the peer subscription was removed.
            await Peers.UnmonitorPeer(bob);
            Assert.True(watched.Info.GetAs(dg.gd.U(), out HookState after) && after == HookState.Idle);
            Assert.Equal(ProbedHttpXsiDevice.OwnPackages, await _alice.Packages());
            // Hangs up through the peer's client so the call does not carry over into other tests
            // on the shared server. The lambda returns true only because As needs a result type.
            await As("bob", async c => { await c.Hangup(call.callId); return true; });
        }

        [Fact]
        public async Task CallHistoryHasThePlacedReceivedAndMissedCalls()
        {
            // A second device signs in as the callee; DisposeAsync only unloads the first device,
            // so this one is unloaded at the end of the test.
            var bob = await ProbedHttpXsiDevice.SignIn(_server, "bob", "bob-pass-1");
            var phone = (TelephonyFeature<HttpXsiDevice>)_alice.TelephonyFeature();
            var line = new DialingEndpoint("Primary:line", "line");
            var answered = await phone.MakeCallAsync(new PreparedNumber("2025550102"), line);
            // The callee's call hub must show the incoming call before it can be answered.
            await ProbedHttpXsiDevice.Until(() => bob.CallHub.Calls.Count == 1);
            await ((TelephonyFeature<HttpXsiDevice>)bob.TelephonyFeature()).Answer(bob.CallHub.Calls.Single());
            // The first call is answered and then ended, giving Received on the callee's side and
            // Placed on the caller's. The second is hung up unanswered, giving Missed.
            await phone.Hangup(answered);
            await phone.Hangup(await phone.MakeCallAsync(new PreparedNumber("2025550102"), line));

            var history = await ((ICallHistoryFeature)bob.GetFeature(FeatureType.CallHistory)).FetchCallHistory();

            // Sorting by enum value makes the check independent of history order. Exactly two
            // entries are expected.
            Assert.Equal(new[] { CallHistoryKind.Missed, CallHistoryKind.Received }, history.Select(h => h.Kind).OrderBy(k => k));
            Assert.All(history, h => Assert.Equal("2025550101", h.Contact.Number));
            Assert.Contains(await ((ICallHistoryFeature)_alice.GetFeature(FeatureType.CallHistory)).FetchCallHistory(), h => h.Kind == CallHistoryKind.Placed);
            await bob.Unload();
        }

        [Fact]
        public async Task SignInLoadsTheAgentStateAndItsActiveBreakReasons()
        {
            Assert.Equal(AgentState.Available, Agent.AgentState.AgentState);
            // Only the break reasons loaded at sign-in are expected, in this order.
            Assert.Equal(new[] { "1001", "1002" }, Agent.BreakReasons.Cast<XsiBreakReasonInfo>().Select(b => b.Dto.code));
        }

        [Fact]
        public async Task FetchCallCentersGivesTheirCodesNumbersAndSupervisors()
        {
            // Cast to the Xsi-specific type to reach outcomes, outgoing numbers and supervisors.
            var sales = (XsiCallCenter)(await Agent.FetchCallCenters()).Single(c => c.Id == "sales-cc");

            // Compared after Trim, so whitespace around the server's name does not matter.
            Assert.Equal("Sales Queue", sales.Name.Trim());
            Assert.Contains(sales.Outcomes, o => o.Code == "10" && o.Description == "Sale");
            Assert.Equal(new[] { "SalesMain", "SalesPromo" }, sales.OutgoingNumbers.Select(n => n.Name));
            Assert.Equal("carol", Assert.Single(sales.Supervisors).userId);
        }

        [Fact]
        public async Task AMonitoredQueueReportsItsCalls()
        {
            var sales = (await Agent.FetchCallCenters()).Single(c => c.Id == "sales-cc");
            Bundle latest = null;
            // Keeps only sales-queue events that carry a queue length; any other event leaves
            // latest as it was, so an unrelated update cannot erase the last count.
            Agent.CallCenterInfo += (s, e) => latest = e.CallCenterId == "sales-cc" && e.Info.GetAs(BundleKeys.NumCallsInQueue, out int _) ? e.Info : latest;

            await Agent.Monitor(sales);
            // Placed from another user's client. The wait below expects this call to raise the
            // queue count to 1.
            var queued = await As("bob", c => c.MakeCall("2025550150", null, null));

            await ProbedHttpXsiDevice.Until(() => latest != null && latest.GetAs(BundleKeys.NumCallsInQueue, out int n) && n == 1);
            // Unmonitoring must remove the queue subscription and leave only the device's own
            // packages.
            await Agent.Unmonitor(sales);
            Assert.Equal(ProbedHttpXsiDevice.OwnPackages, await _alice.Packages());
            await As("bob", async c => { await c.Hangup(queued.callId); return true; });
        }

        [Fact]
        public async Task JoinAndLeaveACallCenter()
        {
            var support = (await Agent.FetchCallCenters()).Single(c => c.Id == "support-cc");
            CallCenterInfoEventArgs seen = null;
            // Records the most recent call center event of any kind.
            Agent.CallCenterInfo += (s, e) => seen = e;

            await Agent.Join(support);
            // Checked without waiting, so Join is expected to have raised the event before it
            // returns.
            Assert.True(seen.Info.GetAs(BundleKeys.Available, out bool joined) && joined);
            // The server's record must agree with the event.
            Assert.Equal("true", await JoinedOnServer("support-cc"));

            await Agent.Unjoin(support);
            Assert.True(seen.Info.GetAs(BundleKeys.Available, out bool stillJoined) && !stillJoined);
            Assert.Equal("false", await JoinedOnServer("support-cc"));
        }

        [Fact]
        public async Task AgentStateChangesCarryTheirBreakReason()
        {
            // Unavailable is sent together with break reason code 1001, and both are read back
            // from the server record.
            await Agent.ChangeState(new AgentStatePair(AgentState.Unavailable, "1001"));
            var onServer = await AgentOnServer();
            Assert.Equal("Unavailable", Field(onServer, "agentACDState"));
            Assert.Equal("1001", Field(onServer, "agentUnavailableCode"));

            // A code not among the loaded break reasons is refused with InvalidOperationException.
            await Assert.ThrowsAsync<InvalidOperationException>(() => Agent.ChangeState(new AgentStatePair(AgentState.Unavailable, "no-such-reason")));

            // Available takes no break reason, so null is passed.
            await Agent.ChangeState(new AgentStatePair(AgentState.Available, null));
            Assert.Equal("Available", Field(await AgentOnServer(), "agentACDState"));
        }

        [Fact]
        public async Task TheAgentStateFollowsAChangeWithoutSigningInAgain()
        {
            await Agent.ChangeState(new AgentStatePair(AgentState.Unavailable, "1002"));
            // Only the feature's own state is watched here. Until waits for the device to pick up
            // the change without a new sign-in.
            await ProbedHttpXsiDevice.Until(() => Agent.AgentState.AgentState == AgentState.Unavailable);
            Assert.Equal("1002", Agent.AgentState.BreakReasonId);

            await Agent.ChangeState(new AgentStatePair(AgentState.Available, null));
            await ProbedHttpXsiDevice.Until(() => Agent.AgentState.AgentState == AgentState.Available);
        }

        [Fact]
        public async Task OutgoingNumberIsADnisOrTheDefault()
        {
            var promo = (await Agent.FetchCallCenters()).Single(c => c.Id == "sales-cc").OutgoingNumbers.Single(n => n.Name == "SalesPromo");

            await Agent.SetOutgoingNumber(promo);
            Assert.Equal(promo.Id, Agent.OutgoingNumberId);
            // The server stores the chosen number under outgoingCallDNIS, and its name is read
            // back from there.
            Assert.Equal("SalesPromo", Field((await AgentOnServer()).Descendants().Single(d => d.Name.LocalName == "outgoingCallDNIS"), "name"));

            // Choosing the default clears the id locally and removes the outgoingCallDNIS element
            // from the server record, so Field returns null.
            await Agent.SetDefaultOutgoingNumber();
            Assert.Null(Agent.OutgoingNumberId);
            Assert.Null(Field(await AgentOnServer(), "outgoingCallDNIS"));
            // RequestAssistance is only expected to complete without throwing.
            await Agent.RequestAssistance();
        }

        [Fact]
        public async Task FetchSettingsReadsEveryMappedSettingLessTheExcludedOnes()
        {
            var all = await Settings.FetchSettings();
            Assert.Contains(all, s => s is CallForwardingAlwaysProfileSetting);
            Assert.Contains(all, s => s is DoNotDisturbProfileSetting);
            // Ten settings are mapped for this user with nothing excluded.
            Assert.Equal(10, all.Length);

            // The exclusion list is global branding. The test expects a lower-case partial name
            // and a full type name to both match, taking 10 settings down to 8.
            Branding.Xsi.ExcludeCallSettingsStringArray.Value = new[] { "donotdisturbprofile", "RemoteOfficeProfileSetting" };
            try
            {
                var left = await Settings.FetchSettings();
                Assert.Equal(8, left.Length);
                Assert.DoesNotContain(left, s => s is DoNotDisturbProfileSetting || s is RemoteOfficeProfileSetting);
            }
            finally
            {
                // Reset to an empty list so other tests see every setting again.
                Branding.Xsi.ExcludeCallSettingsStringArray.Value = new string[0];
            }
        }

        [Fact]
        public async Task AnUpdatedSettingIsReadBack()
        {
            await Settings.UpdateSetting(new CallForwardingNoAnswerProfileSetting { Enabled = true, NumRings = 5, Destination = "5550177" });
            var noAnswer = (CallForwardingNoAnswerProfileSetting)await Settings.FetchSetting(typeof(CallForwardingNoAnswerProfileSetting));
            Assert.True(noAnswer.Enabled);
            Assert.Equal(5, noAnswer.NumRings);
            Assert.Equal("5550177", noAnswer.Destination);

            var until = new DateTime(2030, 1, 2, 3, 4, 5, DateTimeKind.Utc);
            // Until is a UTC instant. It is compared after ToUniversalTime below, so the read-back
            // value may come back in another time zone kind.
            await Settings.UpdateSetting(new PersonalAssistantProfileSetting { Availability = PersonalAssistantPresence.Lunch, Until = until, TransferTo = "5550188", EnabledTransferTo = true });
            var assistant = (PersonalAssistantProfileSetting)await Settings.FetchSetting(typeof(PersonalAssistantProfileSetting));
            Assert.Equal(PersonalAssistantPresence.Lunch, assistant.Availability);
            Assert.Equal(until, assistant.Until.ToUniversalTime());
            // Setting an Until date means the setting does have an expiry.
            Assert.False(assistant.NoExpiry);
            Assert.Equal("5550188", assistant.TransferTo);

            var ring = new SimultaneousRingPersonalProfileSetting { Enabled = true, RingIfOnACall = true };
            ring.SimultaneousRingLocations.Add(new SimultaneousRingPersonalProfileSetting.SimultaneousRingLocationListItem { Destination = "5550166", AnswerConfirmationRequired = true });
            // This location is flagged as removed, so after the update only the first location
            // should remain.
            ring.SimultaneousRingLocations.Add(new SimultaneousRingPersonalProfileSetting.SimultaneousRingLocationListItem { Destination = "5550167", IsRemoved = true });
            await Settings.UpdateSetting(ring);
            var rings = (SimultaneousRingPersonalProfileSetting)await Settings.FetchSetting(typeof(SimultaneousRingPersonalProfileSetting));
            Assert.True(rings.RingIfOnACall);
            var location = Assert.Single(rings.SimultaneousRingLocations);
            Assert.Equal("5550166", location.Destination);
            Assert.True(location.AnswerConfirmationRequired);

            // The single location comes from FeatureServerFixture's edit of the server data.
            var anywhere = (BroadworksAnywhereProfileSetting)await Settings.FetchSetting(typeof(BroadworksAnywhereProfileSetting));
            Assert.Equal("Alice mobile", Assert.Single(anywhere.Locations).Description);
            anywhere.AlertAllLocationsForClickToDialCalls = true;
            await Settings.UpdateSetting(anywhere);
            // A fresh fetch confirms the changed flag was stored, not just kept on the local
            // object.
            Assert.True(((BroadworksAnywhereProfileSetting)await Settings.FetchSetting(typeof(BroadworksAnywhereProfileSetting))).AlertAllLocationsForClickToDialCalls);
        }
    }
}
