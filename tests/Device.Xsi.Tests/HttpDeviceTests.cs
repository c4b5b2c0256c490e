/*
 * Tests of the HTTP device's sign-in, sign-out, subscription renewal and reconnection, and of its
 * event channel on its own. ProbedHttpXsiDevice subclasses the device to expose its subscription
 * list, force renewal and inject events. It also supplies SignIn and Until, which the feature
 * tests use as well. Device tests run against fixture servers. EventChannelTests instead starts an
 * HttpListener that answers channel POSTs with a chunked stream written in set pieces, so the
 * channel's handling of split and ended streams can be checked without a full server.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Device.Xsi.Client;
using Device.Xsi.Client.Http;
using UC.Common;
using UC.Common.Device;
using UC.Common.Device.Features;
using Xunit;

namespace Device.Xsi.Tests
{
    /// <summary>The device as the host loads it, with a look at its subscriptions.</summary>
    public class ProbedHttpXsiDevice : HttpXsiDevice
    {
        /// <summary>The packages the device subscribes its own user to, in enum order.</summary>
        public static readonly EventPackage[] OwnPackages = { EventPackage.AdvancedCallInformation, EventPackage.CallCenterAgent, EventPackage.CallForwardingAlways, EventPackage.DoNotDisturb, EventPackage.VoiceMailMessageSummary };

        /// <summary>The host enables call centers before it makes any device, so every device requires the agent package.</summary>
        static ProbedHttpXsiDevice()
        {
            // A static constructor runs before the first instance is made, so the first device
            // SignIn creates already sees the flag.
            UcEnvironment.IsCallCenterEnabled = true;
        }

        /// <summary>
        /// Takes the item snapshot under the manager's reader lock, so it is not read in the middle
        /// of an update.
        /// </summary>
        public Task<XsiSubscriptionManager.SubscriptionItem[]> Subscriptions() =>
            SubscriptionManager.ReaderLockForResult(m => Task.FromResult(m.GetItems()));

        /// <summary>
        /// Sorted by enum value so it can be compared directly with OwnPackages, which lists the
        /// packages in enum order.
        /// </summary>
        public async Task<EventPackage[]> Packages() => (await Subscriptions()).Select(s => s.EventPackage).OrderBy(p => p).ToArray();

        /// <summary>
        /// Single throws unless exactly one self subscription to call information exists.
        /// </summary>
        public async Task<XsiSubscriptionManager.SubscriptionItem> OwnCalls() =>
            (await Subscriptions()).Single(s => s.IsSelf && s.EventPackage == EventPackage.AdvancedCallInformation);

        /// <summary>Makes every subscription old enough to renew, then runs the renewal.</summary>
        public async Task RenewAged()
        {
            foreach (var item in await Subscriptions())
            {
                // Backdates each item's creation time by 3001 seconds so the renewal pass treats
                // it as due.
                item.CreatedAt = DateTime.Now.AddSeconds(-3001);
            }
            await UpdateSubscriptions();
        }

        /// <summary>Hands the device an event on its own subscription, as its channel does.</summary>
        public async Task Receive(string eventDataXml)
        {
            // Wraps the given event data in an envelope addressed to the device's own call
            // subscription. The i:type attribute selects the derived event class, and the cast
            // fails if deserialization does not yield a SubscriptionEvent.
            var own = (await OwnCalls()).SubscriptionId;
            var e = (SubscriptionEvent)new System.Xml.Serialization.XmlSerializer(typeof(BaseEvent)).Deserialize(new System.IO.StringReader(
                "<Event xmlns='http://schema.broadsoft.com/xsi' xmlns:i='http://www.w3.org/2001/XMLSchema-instance' i:type='SubscriptionEvent'>" +
                $"<subscriptionId>{own}</subscriptionId>{eventDataXml}</Event>"));
            EnqueueSubscription(e);
        }

        public static async Task<ProbedHttpXsiDevice> SignIn(XsiServerFixture server, string user, string password)
        {
            var device = new ProbedHttpXsiDevice();
            // InternalTel becomes the owner's contact number, which the sign-in test checks as
            // "101".
            await device.Load(new DeviceLoadInfo { Host = server.Url, Username = user, Password = password, InternalTel = "101", OwnerName = "Alice Archer" });
            // Waiting for either readiness or termination lets a refused sign-in return instead of
            // hanging. The next wait then expects all five own subscriptions to appear and fails
            // through Until's assert if they do not.
            await Until(() => device.IsReady || device.TerminationReason != null);
            await Until(async () => (await device.Subscriptions()).Length == OwnPackages.Length);
            return device;
        }

        /// <summary>
        /// Wraps a plain condition so both overloads share one polling loop.
        /// </summary>
        public static async Task Until(Func<bool> condition) => await Until(() => Task.FromResult(condition()));

        public static async Task Until(Func<Task<bool>> condition)
        {
            // Checks up to 200 times, 50 ms apart, so about ten seconds in all. A last check is
            // then asserted, so a condition that never comes true fails with a message instead of
            // passing silently.
            for (var i = 0; i < 200 && !await condition(); i++)
            {
                await Task.Delay(50);
            }
            Assert.True(await condition(), "the device did not get there in time");
        }
    }

    /// <summary>A server that cuts every event channel to two seconds.</summary>
    public class ShortChannelServerFixture : XsiServerFixture
    {
        /// <summary>
        /// The short channel lifetime lets the reconnect test see a channel end within Until's time
        /// budget.
        /// </summary>
        protected override string Arguments => "--channel-expires 2";
    }

    public class HttpDeviceTests : IClassFixture<XsiServerFixture>
    {
        readonly XsiServerFixture _server;

        public HttpDeviceTests(XsiServerFixture server)
        {
            _server = server;
        }

        /// <summary>
        /// Opens a client signed in as the device's user, so tests can act on the server behind the
        /// device's back.
        /// </summary>
        Task<Tuple<string, XsiHttpClient>> Events(Func<XsiHttpClient, Task<string>> request) =>
            XsiHttpClient.Create(_server.Url, null, request, "alice", "alice-pass-1", null, null);

        [Fact]
        public async Task SignInMakesTheDeviceReadyAndSubscribesItsOwnCalls()
        {
            var device = await ProbedHttpXsiDevice.SignIn(_server, "alice", "alice-pass-1");

            Assert.True(device.IsReady);
            Assert.Equal(HookState.Registered, device.TelephonyFeature().HookState);
            Assert.Equal("101", device.OwnerContactInt.Number);
            // The peer cache key names the directory mode in use.
            Assert.Equal(nameof(DirectoryMode.Enterprise), ((PeerFeature<HttpXsiDevice>)device.GetFeature(FeatureType.Peers)).PeerCacheKey);
            // Right after sign-in, every subscription belongs to the device's own user.
            Assert.All(await device.Subscriptions(), s => Assert.True(s.IsSelf));
            Assert.Equal(ProbedHttpXsiDevice.OwnPackages, await device.Packages());
            await device.Unload();
        }

        [Fact]
        public async Task SignOutClearsTheSubscriptionsOnTheServer()
        {
            var device = await ProbedHttpXsiDevice.SignIn(_server, "alice", "alice-pass-1");
            var subscription = await device.OwnCalls();

            await device.Unload();

            Assert.False(device.IsReady);
            Assert.Equal(HookState.OnHook, device.TelephonyFeature().HookState);
            Assert.Empty(await device.Subscriptions());
            // Once signed out, the server no longer accepts a delete for the old subscription id.
            var error = await Assert.ThrowsAnyAsync<Exception>(() => Events(c => c.RequestAsync(HttpMethod.Delete, c.Events, "subscription/" + subscription.SubscriptionId)));
            // The inner exception carries the server's error code in its message.
            Assert.Contains("27049", error.InnerException.Message);
        }

        [Fact]
        public async Task RefusedCredentialsEndTheKeepAliveLoop()
        {
            var refused = new ProbedHttpXsiDevice();
            await refused.Load(new DeviceLoadInfo { Host = _server.Url, Username = "alice", Password = "wrong" });
            await ProbedHttpXsiDevice.Until(() => refused.TerminationReason != null);

            // Refused credentials end the device with its disconnection reason as the termination
            // reason and leave the hook state Failed.
            Assert.Equal(refused.DeviceDisconnectionReason, refused.TerminationReason);
            Assert.False(refused.IsReady);
            Assert.Equal(HookState.Failed, refused.TelephonyFeature().HookState);
        }

        [Fact]
        public async Task RenewalKeepsTheSubscriptionAndRestartsItsAge()
        {
            var device = await ProbedHttpXsiDevice.SignIn(_server, "alice", "alice-pass-1");
            var before = (await device.Subscriptions()).Select(s => s.SubscriptionId).OrderBy(i => i);

            await device.RenewAged();

            var after = await device.Subscriptions();
            // Renewal keeps the same subscription ids, and the next check shows each age was
            // restarted.
            Assert.Equal(before, after.Select(s => s.SubscriptionId).OrderBy(i => i));
            Assert.All(after, s => Assert.True(s.SecondsSinceCreated < 60));
            await device.Unload();
        }

        [Fact]
        public async Task ASubscriptionTheServerNoLongerKnowsIsMadeAgain()
        {
            var device = await ProbedHttpXsiDevice.SignIn(_server, "alice", "alice-pass-1");
            var before = await device.OwnCalls();
            // Deletes the subscription on the server only; the device still holds the old id until
            // the renewal pass finds it gone.
            await Events(c => c.RequestAsync(HttpMethod.Delete, c.Events, "subscription/" + before.SubscriptionId));

            await device.RenewAged();

            // A new id shows the subscription was made again, and the package list stays complete.
            Assert.NotEqual(before.SubscriptionId, (await device.OwnCalls()).SubscriptionId);
            Assert.Equal(ProbedHttpXsiDevice.OwnPackages, await device.Packages());
            await device.Unload();
        }
    }

    public class HttpDeviceReconnectTests : IClassFixture<ShortChannelServerFixture>
    {
        readonly ShortChannelServerFixture _server;

        public HttpDeviceReconnectTests(ShortChannelServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public async Task AnEndedChannelIsOpenedAgainByTheNextPass()
        {
            var device = await ProbedHttpXsiDevice.SignIn(_server, "alice", "alice-pass-1");
            var first = (await device.OwnCalls()).SubscriptionId;

            // With two-second channels, the device must reopen its channel and end up with a
            // subscription id other than the first one.
            await ProbedHttpXsiDevice.Until(async () => device.IsReady && (await device.Subscriptions()).Any(s => s.SubscriptionId != first));

            Assert.Equal(HookState.Registered, device.TelephonyFeature().HookState);
            await device.Unload();
        }
    }

    /// <summary>The event channel against a server that writes the channel stream in the given pieces, 300 ms apart, then ends it.</summary>
    public sealed class EventChannelTests : IDisposable
    {
        readonly HttpListener _listener = new HttpListener();
        /// <summary>
        /// Pieces written to each channel POST. Empty by default, so the response closes at once
        /// with no body.
        /// </summary>
        byte[][] _stream = new byte[0][];

        public EventChannelTests()
        {
            Port = StandInProcess.FreePort();
            _listener.Prefixes.Add($"http://localhost:{Port}/");
            _listener.Start();
            // Accept loop on a background task. The task is discarded because it runs until the
            // listener closes.
            _ = Task.Run(async () =>
            {
                while (_listener.IsListening)
                {
                    var ctx = await _listener.GetContextAsync();
                    // Only channel POSTs get the stream; every other request is closed with an
                    // empty reply.
                    if (ctx.Request.HttpMethod == "POST" && ctx.Request.Url.AbsolutePath.EndsWith("/channel"))
                    {
                        // Chunked encoding with a flush after each piece sends the pieces
                        // separately, and the 300 ms pause keeps them apart.
                        ctx.Response.SendChunked = true;
                        foreach (var piece in _stream)
                        {
                            await ctx.Response.OutputStream.WriteAsync(piece);
                            await ctx.Response.OutputStream.FlushAsync();
                            await Task.Delay(300);
                        }
                    }
                    // Closing the response ends the stream, which the tests expect to fault the
                    // channel.
                    ctx.Response.Close();
                }
            });
        }

        int Port { get; }

        /// <summary>
        /// Create's request just returns the client, and Item2 is the client that builds the
        /// channel.
        /// </summary>
        async Task<XsiHttpChannel> Channel() =>
            (await XsiHttpClient.Create($"http://localhost:{Port}/com.broadsoft.xsi-actions", null, c => Task.FromResult(c), "alice", "x", null, null)).Item2.CreateChannel();

        [Fact]
        public async Task AStreamClosedBeforeTheChannelOpensFaultsIt()
        {
            // _stream is left empty, so the server closes the channel before any channel document
            // arrives.
            var channel = await Channel();

            var opening = channel.Initialize(TimeSpan.FromSeconds(15));

            // The read loop fails Initialize just before it marks the channel Faulted.
            await ProbedHttpXsiDevice.Until(() => opening.IsFaulted && channel.State == XsiHttpChannel.ChannelState.Faulted);
        }

        [Fact]
        public async Task ACharacterSplitAcrossReadsIsKeptAndTheEndedStreamFaultsTheChannel()
        {
            var doc = Encoding.UTF8.GetBytes("<Channel xmlns='http://schema.broadsoft.com/xsi'><channelId>ch1</channelId></Channel>" +
                "<xsi:Event xmlns:xsi='http://schema.broadsoft.com/xsi' xmlns:xsi1='http://www.w3.org/2001/XMLSchema-instance' xsi1:type='xsi:SubscriptionEvent'>" +
                "<xsi:eventID>e1</xsi:eventID><xsi:subscriptionId>s1</xsi:subscriptionId><xsi:eventData xsi1:type='xsi:CallReceivedEvent'>" +
                "<xsi:call><xsi:callId>c1</xsi:callId><xsi:remoteParty><xsi:name>Zoë</xsi:name></xsi:remoteParty></xsi:call></xsi:eventData></xsi:Event>");
            // Cuts the bytes just after the first 0xC3 byte, so, as the test's name describes, the
            // two pieces divide a multibyte character of the remote party's name.
            var cut = Array.IndexOf(doc, (byte)0xC3) + 1;
            _stream = new[] { doc[..cut], doc[cut..] };
            var channel = await Channel();
            SubscriptionEvent received = null;
            channel.OnSubscription = e => received = e;

            // The channel document lies wholly in the first piece, so Initialize can complete
            // before the rest arrives.
            await channel.Initialize(TimeSpan.FromSeconds(15));
            await ProbedHttpXsiDevice.Until(() => received != null && channel.State == XsiHttpChannel.ChannelState.Faulted);

            // The remote name must decode intact even though its bytes came in two reads.
            Assert.Equal("Zoë", ((CallReceivedEvent)received.eventData).call.remoteParty.name);
            await channel.Stop();
        }

        /// <summary>
        /// Closing the listener stops the accept loop.
        /// </summary>
        public void Dispose() => _listener.Close();
    }
}
