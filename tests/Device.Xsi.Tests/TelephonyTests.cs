/*
 * Drives call control through three devices, alice, bob and carol, signed in to a shared XSI
 * server fixture. xUnit makes a new class instance for each test, so InitializeAsync signs all
 * three in before every test and DisposeAsync unloads them afterwards. Call actions go through
 * each device's TelephonyFeature, and their effects arrive as server events, so the helpers poll
 * the CallHub until the expected calls and states appear. Other tests feed event XML directly
 * through Receive, or use devices that never sign in to check failure paths.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Device.Xsi.Client;
using UC.Common;
using UC.Common.Branding;
using UC.Common.Device;
using UC.Common.Device.Features;
using UC.Common.Exceptions;
using Xunit;
using Call = UC.Common.Device.Call;
using CallState = UC.Common.CallState;

namespace Device.Xsi.Tests
{
    public class TelephonyTests : IClassFixture<XsiServerFixture>, IAsyncLifetime
    {
        /// <summary>
        /// Bob's and carol's numbers reach their devices; Outside is dialled only in the retry
        /// tests.
        /// </summary>
        const string BobNumber = "2025550102";
        const string CarolNumber = "2025550103";
        const string Outside = "5550199";
        readonly XsiServerFixture _server;
        ProbedHttpXsiDevice _alice, _bob, _carol;

        public TelephonyTests(XsiServerFixture server)
        {
            _server = server;
        }

        public async Task InitializeAsync()
        {
            _alice = await ProbedHttpXsiDevice.SignIn(_server, "alice", "alice-pass-1");
            _bob = await ProbedHttpXsiDevice.SignIn(_server, "bob", "bob-pass-1");
            _carol = await ProbedHttpXsiDevice.SignIn(_server, "carol", "carol-pass-1");
        }

        public async Task DisposeAsync()
        {
            foreach (var device in new[] { _alice, _bob, _carol })
            {
                await device.Unload();
            }
        }

        /// <summary>
        /// The cast throws InvalidCastException if the device's feature is of another type.
        /// </summary>
        static TelephonyFeature<HttpXsiDevice> Phone(HttpXsiDevice device) => (TelephonyFeature<HttpXsiDevice>)device.TelephonyFeature();

        /// <summary>
        /// Its port name "line" is what DigitsRecordingAndEndpointGoToTheServer later finds stored
        /// as the preferred endpoint.
        /// </summary>
        static DialingEndpoint Line => new DialingEndpoint("Primary:line", "line");

        /// <summary>
        /// Fails the test unless the device holds exactly one call.
        /// </summary>
        static Call Only(HttpXsiDevice device) => Assert.Single(device.CallHub.Calls);

        /// <summary>
        /// Waits until the device holds exactly one call and that call is in the given state.
        /// </summary>
        static Task State(HttpXsiDevice device, CallState state) =>
            ProbedHttpXsiDevice.Until(() => device.CallHub.Calls.Count == 1 && device.CallHub.Calls.Single().CallState == state);

        static Task NoCalls(HttpXsiDevice device) => ProbedHttpXsiDevice.Until(() => device.CallHub.Calls.Count == 0);

        /// <summary>
        /// Waits for bob's call to show as incoming before answering, because Answer needs bob's
        /// call object; it returns only once both sides report Connected.
        /// </summary>
        async Task<(Call Alice, Call Bob)> Connected()
        {
            var call = await Phone(_alice).MakeCallAsync(new PreparedNumber(BobNumber), Line);
            await State(_bob, CallState.Incoming);
            await Phone(_bob).Answer(Only(_bob));
            await State(_alice, CallState.Connected);
            await State(_bob, CallState.Connected);
            return (call, Only(_bob));
        }

        [Fact]
        public async Task MakeCallAlertsTheCalledUser()
        {
            var call = await Phone(_alice).MakeCallAsync(new PreparedNumber(BobNumber), Line);

            // The returned Call is the same object the hub holds, so later operations can use
            // either.
            await State(_alice, CallState.Outgoing);
            Assert.Same(call, Only(_alice));
            Assert.Equal(CallDirection.Outbound, call.Direction);
            await State(_bob, CallState.Incoming);
            Assert.Equal(CallDirection.Inbound, Only(_bob).Direction);
            Assert.True(Only(_bob).Actions.HasFlag(CallAction.Answer));
            // Tests end by hanging up so that no call is left on the shared server.
            await Phone(_alice).Hangup(call);
        }

        [Fact]
        public async Task AnswerConnectsBothParties()
        {
            var (alice, _) = await Connected();

            Assert.Equal(CallState.Connected, alice.CallState);
            await Phone(_alice).Hangup(alice);
        }

        [Fact]
        public async Task HangupReleasesTheCallOnBothSides()
        {
            var (alice, _) = await Connected();

            await Phone(_alice).Hangup(alice);

            await NoCalls(_alice);
            await NoCalls(_bob);
        }

        [Fact]
        public async Task HoldAndResume()
        {
            var (alice, _) = await Connected();

            await Phone(_alice).Hold(alice);
            await State(_alice, CallState.OnHold);
            await Phone(_alice).Unhold(alice);
            await State(_alice, CallState.Connected);
            await Phone(_alice).Hangup(alice);
        }

        [Fact]
        public async Task BlindTransferHandsTheCallerToTheNewDestination()
        {
            var (alice, bob) = await Connected();

            // Only bob's call goes away and carol starts ringing; alice's call stays up until she
            // hangs it up.
            await Phone(_bob).TransferBlind(bob, new PreparedNumber(CarolNumber), Line);

            await NoCalls(_bob);
            await State(_carol, CallState.Incoming);
            await Phone(_alice).Hangup(alice);
        }

        [Fact]
        public async Task DeflectSendsARingingCallOn()
        {
            var call = await Phone(_alice).MakeCallAsync(new PreparedNumber(BobNumber), Line);
            await State(_bob, CallState.Incoming);

            // Deflect works on a call that is still ringing, before any answer.
            await Phone(_bob).Deflect(Only(_bob), new PreparedNumber(CarolNumber));

            await NoCalls(_bob);
            await State(_carol, CallState.Incoming);
            await Phone(_alice).Hangup(call);
        }

        [Fact]
        public async Task ConsultTransferJoinsTheTwoOtherParties()
        {
            var (alice, bob) = await Connected();
            // Alice holds bob before the consult call; the wait then looks only for a call to
            // appear at carol, not for a particular state.
            await Phone(_alice).Hold(alice);
            var consult = await Phone(_alice).MakeCallAsync(new PreparedNumber(CarolNumber), Line);
            await ProbedHttpXsiDevice.Until(() => _carol.CallHub.Calls.Count == 1);
            await Phone(_carol).Answer(Only(_carol));

            // Alice leaves both calls, and bob and carol end up connected to each other.
            await Phone(_alice).TransferComplete(alice, consult);

            await NoCalls(_alice);
            await State(_bob, CallState.Connected);
            await State(_carol, CallState.Connected);
            await Phone(_bob).Hangup(Only(_bob));
        }

        [Fact]
        public async Task ConferenceJoinsTheHeldAndTheConsultCall()
        {
            var (alice, _) = await Connected();
            await Phone(_alice).Hold(alice);
            var consult = await Phone(_alice).MakeCallAsync(new PreparedNumber(CarolNumber), Line);
            await ProbedHttpXsiDevice.Until(() => _carol.CallHub.Calls.Count == 1);
            await Phone(_carol).Answer(Only(_carol));

            await Phone(_alice).Conference(alice, consult);

            // Both of alice's calls must be present and in the Conference state.
            await ProbedHttpXsiDevice.Until(() => _alice.CallHub.Calls.Count == 2 && _alice.CallHub.Calls.All(c => c.CallState == CallState.Conference));
            await Phone(_alice).Hangup(alice);
            await Phone(_alice).Hangup(consult);
            await NoCalls(_alice);
        }

        [Fact]
        public async Task DigitsRecordingAndEndpointGoToTheServer()
        {
            var (alice, _) = await Connected();

            // The # is sent URL-encoded as %23, and the server fixture's printed request line
            // shows it.
            await Phone(_alice).SendDigits(alice, "12#");
            Assert.True(_server.Printed("sendDTMF?dtmfDigits=12%23"));
            await Phone(_alice).RecordSuspend(alice);
            await Phone(_alice).RecordResume(alice);
            await Phone(_alice).SetPreferredEndpoint(Line);
            await Phone(_alice).Hangup(alice);

            // A separate client reads the stored preferred answer endpoint straight from the
            // server to confirm what SetPreferredEndpoint saved.
            var preferred = await Client.Http.XsiHttpClient.Create(_server.Url, null,
                c => c.RequestAsync(System.Net.Http.HttpMethod.Get, c.Actions, "v2.0/user/alice/executive/preferredAnswerEndpoint"), "alice", "alice-pass-1", null, null);
            Assert.Contains("<deviceLinePort>line</deviceLinePort>", preferred.Item1);

            // The call was hung up above, so sending digits on it fails.
            await Assert.ThrowsAsync<UserFriendlyException>(() => Phone(_alice).SendDigits(alice, "1"));
        }

        [Fact]
        public async Task PickupPlacesTheCallThroughTheServer()
        {
            var call = await Phone(_alice).PickupCall(new PreparedNumber(BobNumber), Line);

            Assert.Same(call, Only(_alice));
            await State(_bob, CallState.Incoming);
            await Phone(_alice).Hangup(call);
        }

        [Fact]
        public async Task OutcomeBecomesTheCallsDispositionCode()
        {
            var (alice, _) = await Connected();

            // The outcome set here appears on the call's Outcome property only later, hence the
            // wait.
            await Phone(_alice).SetOutcome("sale", alice);

            await ProbedHttpXsiDevice.Until(() => alice.Outcome == "sale");
            await Phone(_alice).Hangup(alice);
        }

        [Fact]
        public async Task MakeCallIsTriedOnceMoreAfterTheBrandedDelay()
        {
            // MakeCall starts on a device that has not signed in yet; the attempt made after the
            // 1500 ms delay only works if Load completes within that time. The finally block sets
            // the delay back to 0 for the other tests.
            Branding.Xsi.MakeCallRetryDelayMilliseconds.Value = 1500;
            var late = new ProbedHttpXsiDevice();
            try
            {
                var call = Phone(late).MakeCallAsync(new PreparedNumber(Outside), Line);
                await late.Load(new DeviceLoadInfo { Host = _server.Url, Username = "carol", Password = "carol-pass-1" });

                Assert.Equal(CallState.Alerting, (await call).CallState);
                await Phone(late).Hangup(await call);
            }
            finally
            {
                Branding.Xsi.MakeCallRetryDelayMilliseconds.Value = 0;
                await late.Unload();
            }
        }

        [Fact]
        public async Task WithoutARetryDelayAFailedCallIsNotTriedAgain()
        {
            var signedOut = new ProbedHttpXsiDevice();

            // With the delay at 0, a device that never signed in fails at once with
            // InvalidOperationException.
            await Assert.ThrowsAsync<InvalidOperationException>(() => Phone(signedOut).MakeCallAsync(new PreparedNumber(Outside), Line));
        }

        [Fact]
        public async Task AFailedHangupStillRemovesTheLocalCall()
        {
            // The call exists only in the local hub, under a host id the server does not know, so
            // the server rejects the hangup.
            var ghost = _alice.CallHub.UpdateCall(new CallUpdateInfo("no-such-call", CallState.Connected));

            await Assert.ThrowsAsync<UserFriendlyException>(() => Phone(_alice).Hangup(ghost));

            Assert.Empty(_alice.CallHub.Calls);
        }

        [Fact]
        public async Task AServerErrorOnResumeKeepsTheCallAnyOtherErrorDropsIt()
        {
            // The server's rejection of the resume keeps the call; a device that is not signed in
            // throws InvalidOperationException and the call is dropped.
            var ghost = _alice.CallHub.UpdateCall(new CallUpdateInfo("no-such-call", CallState.OnHold));
            await Assert.ThrowsAsync<UserFriendlyException>(() => Phone(_alice).Unhold(ghost));
            Assert.Same(ghost, Only(_alice));

            var signedOut = new ProbedHttpXsiDevice();
            var local = signedOut.CallHub.UpdateCall(new CallUpdateInfo("local", CallState.OnHold));
            await Assert.ThrowsAsync<InvalidOperationException>(() => Phone(signedOut).Unhold(local));
            Assert.Empty(signedOut.CallHub.Calls);
            // Removes the call left in alice's hub before DisposeAsync unloads her.
            _alice.CallHub.RemoveCallByHostId("no-such-call", true);
        }

        /// <summary>
        /// Builds a minimal call element; extra is inserted just before startTime.
        /// </summary>
        static string CallXml(string id, string personality, string state, string extra = "") =>
            $"<call><callId>{id}</callId><personality>{personality}</personality><state>{state}</state>" +
            $"<remoteParty><name>Dave</name><address>tel:5550123</address></remoteParty>{extra}<startTime>0</startTime></call>";

        [Fact]
        public async Task EventsMapToCallStates()
        {
            // An Originator call in the Alerting state shows locally as Connecting.
            await _alice.Receive($"<eventData i:type='CallOriginatingEvent'>{CallXml("e1", "Originator", "Alerting")}</eventData>");
            await State(_alice, CallState.Connecting);
            await _alice.Receive($"<eventData i:type='CallHeldEvent'>{CallXml("e1", "Originator", "Remote Held")}</eventData>");
            await _alice.Receive($"<eventData i:type='CallUpdatedEvent'>{CallXml("e1", "Originator", "Active")}</eventData>");
            // The update fills in the called number from the tel: address, and the state asserted
            // right after it is still Connecting.
            await ProbedHttpXsiDevice.Until(() => Only(_alice).Called?.Number == "5550123");
            Assert.Equal(CallState.Connecting, Only(_alice).CallState);

            // A subscription event that lists a Terminator call in the Active state adds it as an
            // inbound, connected call.
            await _alice.Receive("<eventData i:type='CallSubscriptionEvent'><hookStatus>Off-Hook</hookStatus><calls>" +
                                 CallXml("e2", "Terminator", "Active") + "</calls></eventData>");
            await ProbedHttpXsiDevice.Until(() => _alice.CallHub.GetCallByHostId("e2")?.CallState == CallState.Connected);
            Assert.Equal(CallDirection.Inbound, _alice.CallHub.GetCallByHostId("e2").Direction);

            // A redirected event naming both calls leaves alice's hub empty.
            await _alice.Receive($"<eventData i:type='CallRedirectedEvent'><calls>{CallXml("e1", "Originator", "Active")}{CallXml("e2", "Terminator", "Active")}</calls></eventData>");
            await NoCalls(_alice);
        }

        [Fact]
        public async Task AnAcdCallShowsItsQueueAsTheAcdGroup()
        {
            // The ACD information sets AcdGroupId from acdUserId and the group's number from
            // acdNumber with its sip: part removed.
            await _alice.Receive("<eventData i:type='CallReceivedEvent'>" + CallXml("q1", "Terminator", "Alerting",
                "<acdCallInfo><acdUserId>sales-queue</acdUserId><acdName>Sales</acdName><acdNumber>sip:5550100</acdNumber></acdCallInfo>") + "</eventData>");

            await State(_alice, CallState.Incoming);
            Assert.Equal("sales-queue", Only(_alice).AcdGroupId);
            Assert.Equal("5550100", Only(_alice).AcdGroup.Number);
            await _alice.Receive($"<eventData i:type='CallReleasedEvent'>{CallXml("q1", "Terminator", "Released")}</eventData>");
            await NoCalls(_alice);
        }

        [Fact]
        public async Task DoNotDisturbFollowsItsEvent()
        {
            // Each event sets IsDnd to its active value, and the test polls until the hub shows
            // it.
            await _alice.Receive("<eventData i:type='DoNotDisturbEvent'><info><active>true</active></info></eventData>");

            await ProbedHttpXsiDevice.Until(() => _alice.CallHub.IsDnd);
            await _alice.Receive("<eventData i:type='DoNotDisturbEvent'><info><active>false</active></info></eventData>");
            await ProbedHttpXsiDevice.Until(() => !_alice.CallHub.IsDnd);
        }
    }
}
