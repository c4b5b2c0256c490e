/*
 * Implements a CTI telephony device on an XSI client. The keep-alive loop opens one connection,
 * made of a client, an event channel, startup settings and a profile. It keeps that connection in
 * one async-locked slot, and every telephony, directory, call-log and agent operation runs against
 * whatever the slot holds. Failures from these operations go through one handler: an unauthorized
 * or not-recognized answer erases the password, tears the connection down, marks the device gone
 * and forces a keep-alive pass, which then stops the loop. Otherwise the loop reconnects on
 * demand, checks that keep-alives are recent, refreshes subscriptions and backs off after errors.
 */
namespace Device.Xsi
{
    using System;
    using System.Linq;
    using System.Net;
    using System.Threading;
    using System.Threading.Tasks;
    using Client;
    using Client.Cti;
    using Client.Cti.Exceptions;
    using Client.EventArgs;
    using Extensions;
    using Localization;
    using Startup;
    using UC.Common;
    using UC.Common.Analytics;
    using UC.Common.Contacts;
    using UC.Common.Core;
    using UC.Common.Device;
    using UC.Common.Device.Features;
    using UC.Common.Exceptions;
    using UC.Common.Extensions;
    using UC.Common.Logging;
    using UC.Common.Misc;
    using UC.Common.Utils;
    using Call = UC.Common.Device.Call;
    using CallCenter = Device.Xsi.Client.CallCenter;
    using CallState = UC.Common.CallState;

    /// <summary>
    /// Registers this class under the XSI-CTI description as a CTI device.
    /// </summary>
    [DeviceDescription("XSI-CTI", Author = "John Smith", DeviceType = UC.Common.DeviceType.CTI)]
    public class CtiXsiDevice : XsiDevice, IDisposable
    {
        /// <summary>
        /// Passed to the base constructor, so the device type reported by the base class, for
        /// example in the traffic logs, is CTI.
        /// </summary>
        public const DeviceType Type = DeviceType.CTI;

        /// <summary>
        /// Largest allowed age, in milliseconds, of the client's last keep-alive. The test is
        /// strictly greater-than, so a keep-alive 61000 ms old fails KeepAliveCheck and one exactly
        /// 60000 ms old passes.
        /// </summary>
        public const int KeepAliveCheckTimeout = 60000;

        /// <summary>
        /// Delay in milliseconds between normal keep-alive passes. The error delay is also reset to
        /// this value after each fresh connection.
        /// </summary>
        private const int BreakInterval = 30000;
        /// <summary>
        /// Limit on growth of the error delay. It is only raised while it is below this value, so
        /// starting from 30000 and growing in 30000 steps it stops at exactly 300000.
        /// </summary>
        private const int MaxBreakInterval = 300000;
        /// <summary>
        /// Amount added to the error delay after each failed keep-alive pass that is not a
        /// credential rejection.
        /// </summary>
        private const int BreakStep = 30000;

        /// <summary>
        /// Bundles everything one successful connect produced, so that a single swap of the slot
        /// replaces the client, the event channel and the settings together. InnerLoad sets Profile
        /// after construction.
        /// </summary>
        private class XsiCtiConnection
        {
            private readonly XsiCtiClient client;
            private readonly XsiCtiChannel channel;
            private readonly CtiStartupInfo prm;

            public XsiCtiClient Client()
            {
                return client;
            }

            public XsiCtiChannel Channel()
            {
                return channel;
            }

            public CtiStartupInfo Props()
            {
                return prm;
            }

            /// <summary>
            /// Profile fetched at connect time. The agent feature's GetUser reads the directory
            /// mode from it.
            /// </summary>
            public Profile Profile { get; set; }

            public XsiCtiConnection(XsiCtiClient client, XsiCtiChannel channel, CtiStartupInfo prm)
            {
                this.client = client;
                this.channel = channel;
                this.prm = prm;
            }
        }

        /// <summary>
        /// Shared slot for the live connection; it is null while not connected. ConnectIfNeeded
        /// fills it, and DropConnection and HandleOverridableException empty it through Terminate.
        /// </summary>
        private readonly AsyncLocked<XsiCtiConnection> ConnectionObject = new AsyncLocked<XsiCtiConnection>();

        /// <summary>
        /// Becomes true after the first successful connect, so that every later connect is tracked
        /// in analytics as a transition.
        /// </summary>
        private bool gotAlready;
        /// <summary>
        /// Set when an operation's failure shows the credentials were rejected. From then on each
        /// keep-alive pass throws TerminateKeepAliveException; nothing here sets it back to false.
        /// </summary>
        private bool gone;

        private readonly XsiBasicFeature m_Basic;
        private readonly XsiPeerFeature m_Peer;
        private readonly XsiCallHistoryFeature m_CallHistory;
        private readonly XsiAgentFeature m_Agent;

        /// <summary>
        /// Each feature is created once and gets this device, through which it reaches
        /// ConnectionObject and HandleOverridableException.
        /// </summary>
        public CtiXsiDevice()
            : base(Type)
        {
            m_Basic = new XsiBasicFeature(this);
            m_Peer = new XsiPeerFeature(this);
            m_CallHistory = new XsiCallHistoryFeature(this);
            m_Agent = new XsiAgentFeature(this);
        }

        /// <summary>
        /// Answers the four feature types this device implements with its own instances. Every
        /// other type is left to the base class.
        /// </summary>
        public override IFeature GetFeature(FeatureType type)
        {
            switch (type)
            {
                case FeatureType.Telephony:
                    return m_Basic;
                case FeatureType.Favourite:
                    return m_Peer;
                case FeatureType.CallLogs:
                    return m_CallHistory;
                case FeatureType.AgentStatus:
                    return m_Agent;
            }

            return base.GetFeature(type);
        }

        /// <summary>
        /// Exception handler shared by the connection-slot operations. It returns null after
        /// shutting the connection down, or hands back the same connection when the failure is not
        /// a credential rejection.
        /// </summary>
        private async Task<XsiCtiConnection> HandleOverridableException(XsiCtiConnection conn, Exception exception)
        {
            var responseException = exception.FindException<HttpResponseException>();
            var authoritive = exception.FindException<AuthoritiveFailureException>();
            // Only two failures count as rejected credentials: an HTTP 401 response, or an
            // authoritative failure of kind NotRecognized. Any other error leaves the connection
            // in place.
            if ((responseException != null && responseException.StatusCode == HttpStatusCode.Unauthorized) || (authoritive != null && authoritive.Failure == AuthoritiveFailureException.FailureType.NotRecognized))
            {
                // Set before ForceKeepAlive, so the forced pass sees it and throws
                // TerminateKeepAliveException instead of reconnecting without a password.
                gone = true;
                ErasePassword();
                await Terminate(conn);
                ForceKeepAlive();
                return null;
            }
            return conn;
        }

        /// <summary>
        /// The user id is normalized through the connection's startup settings before the request,
        /// as in every user-scoped request in this class.
        /// </summary>
        protected override Task<Calls> GetCalls(string userId)
        {
            return ConnectionObject.UpdateObjectForResultOnException(
                conn =>
                {
                    var fixedUserId = conn.Props().FixUserId(userId);
                    return conn.Client().GetCalls(fixedUserId);
                }, HandleOverridableException);
        }

        /// <summary>
        /// Returns false when there is no connection or client, and true once the request
        /// completes. A request that throws goes to HandleOverridableException.
        /// </summary>
        protected override Task<bool> CallCenterRequest(CallCenter cc)
        {
            return ConnectionObject.UpdateObjectForResultOnException(async conn =>
            {
                if (conn?.Client() == null)
                    return false;

                await conn.Client().CallCenterRequest(cc);
                return true;
            }, HandleOverridableException, false);
        }

        protected override Task KeepAliveProc(DeviceBase.KeepAliveState arg)
        {
            return KeepAliveTask(arg);
        }

        /// <summary>
        /// Returns a success flag paired with the new subscription. The expiry comes from
        /// SubscriptionExpiresIn, and isSelf is passed through to the channel.
        /// </summary>
        protected override Task<Tuple<bool, Subscription>> SubscribeUser(string hostId, EventPackage ep, bool isSelf)
        {
            return ConnectionObject.UpdateObjectForResultOnException(async conn =>
            {
                // With no connection, the result is false with no subscription.
                if (conn == null)
                    return new Tuple<bool, Subscription>(false, null);

                try
                {
                    var newSubscription = await conn.Channel().AddSubscription(
                        conn.Props().FixUserId(hostId), ep, CancellationToken.None, SubscriptionExpiresIn, isSelf);
                    return new Tuple<bool, Subscription>(true, newSubscription);
                }
                catch (BadStatusCodeException)
                {
                    // A bad status code from the server still returns true, but with no
                    // subscription. That keeps it apart from the false result for a missing
                    // connection.
                    return new Tuple<bool, Subscription>(true, null);
                }
            }, HandleOverridableException, false);
        }

        /// <summary>
        /// Deletes the subscription on the server, using the host id, event package, subscription
        /// id and self flag stored in the item.
        /// </summary>
        protected override Task UnsubscribeUser(XsiSubscriptionManager.SubscriptionItem item)
        {
            return ConnectionObject.UpdateObjectOnException(
                conn => conn.Channel().DeleteSubscription(
                        conn.Props().FixUserId(item.HostId), item.EventPackage, item.SubscriptionId,
                        CancellationToken.None, item.IsSelf),
                HandleOverridableException);
        }

        /// <summary>
        /// Generic service read: the client deserializes the named service into responseType, and
        /// the result comes back as an object.
        /// </summary>
        protected override Task<object> FetchService(string name, Type responseType)
        {
            return ConnectionObject.UpdateObjectForResultOnException(
                conn => conn.Client().FetchService(name, responseType), HandleOverridableException);
        }

        protected override Task UpdateService(string name, object payload)
        {
            return ConnectionObject.UpdateObjectOnException(
                conn => conn.Client().UpdateService(name, payload), HandleOverridableException);
        }

        protected override Task AddService(string name, object payload)
        {
            return ConnectionObject.UpdateObjectOnException(
                conn => conn.Client().AddService(name, payload), HandleOverridableException);
        }

        protected override Task DeleteService(string name)
        {
            return ConnectionObject.UpdateObjectOnException(
                conn => conn.Client().DeleteService(name), HandleOverridableException);
        }

        /// <summary>
        /// Renewal runs under a reader lock and does not pass HandleOverridableException. A failure
        /// here therefore never erases the password or empties the slot; it simply propagates.
        /// </summary>
        protected override Task<Subscription> UpdateSubscription(XsiSubscriptionManager.SubscriptionItem item)
        {
            return ConnectionObject.ReaderLockForResult(
                conn => conn.Channel().UpdateSubscription(
                    conn.Props().FixUserId(item.HostId), item.EventPackage, item.SubscriptionId,
                    CancellationToken.None, 660, item.IsSelf));
        }

        /// <summary>
        /// Every error, including those from the exception handler, is swallowed, so callers can
        /// clear subscriptions without guarding the call.
        /// </summary>
        protected override async Task ClearAllSubscriptions()
        {
            try
            {
                await ConnectionObject.UpdateObjectOnException(ClearAllSubscriptions, HandleOverridableException, false);
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// The local manager is emptied first under its writer lock, and the removed items come
        /// back. Each item is then deleted on the server one at a time. If a delete throws, the
        /// items after it are gone locally but never deleted on the server, and the outer catch
        /// hides the error.
        /// </summary>
        private async Task ClearAllSubscriptions(XsiCtiConnection conn)
        {
            if (conn == null)
                return;

            var items = await SubscriptionManager.WriterLockForResult(
                m => Task.FromResult(m.Clear()), true);
            foreach (var item in items)
            {
                await conn.Channel().DeleteSubscription(
                    conn.Props().FixUserId(item.HostId), item.EventPackage, item.SubscriptionId,
                    CancellationToken.None, item.IsSelf);
            }
        }

        /// <summary>
        /// Fails the keep-alive pass when the server's keep-alives have gone stale. A null
        /// connection passes, because there is nothing to check.
        /// </summary>
        private Task KeepAliveCheck(XsiCtiConnection conn)
        {
            if (conn != null)
            {
                // Example: if LastKeepAlive was 61 seconds ago, the difference is 61000 ms, which
                // is above 60000, so the check throws.
                if ((DateTime.Now - conn.Client().LastKeepAlive).TotalMilliseconds > KeepAliveCheckTimeout)
                    throw new Exception(Language.XsiCtiKeepAliveError);
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// Terminates the current connection and empties the slot before the base class handles the
        /// hook state.
        /// </summary>
        protected override async Task DropConnection(HookState hs)
        {
            await ConnectionObject.UpdateObject(Terminate);
            await base.DropConnection(hs);
        }

        /// <summary>
        /// Detaches the connection's client and disconnects it. The result is always null, so the
        /// slot is emptied even if Disconnect throws.
        /// </summary>
        private async Task<XsiCtiConnection> Terminate(XsiCtiConnection conn)
        {
            if (conn?.Client() == null)
                return null;

            // The callbacks and traffic handlers are detached before disconnecting, so nothing
            // this client raises afterwards reaches the device. That includes the
            // channel-terminated callback, which would itself call DropConnection.
            conn.Client().OnSubscription = null;
            conn.Client().OnChannelTerminated = null;
            conn.Client().Received -= ClientOnData;
            conn.Client().Sent -= ClientOnSendData;

            try
            {
                await conn.Client().Disconnect();
            }
            catch
            {
                // ignored
            }

            return null;
        }

        private void ClientOnSendData(object sender, CtiDataEventArgs e)
        {
            // Logs outgoing traffic under the device type's name. The incoming handler below does
            // the same in the other direction.
            DataLogger.Log(base.DeviceType.ToString(), DataDirection.Outgoing, e.Buffer, e.Encoding);
        }

        private void ClientOnData(object sender, CtiDataEventArgs e)
        {
            DataLogger.Log(base.DeviceType.ToString(), DataDirection.Incoming, e.Buffer, e.Encoding);
        }

        /// <summary>
        /// Besides the base cleanup, only the peer feature is disposed here.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            m_Peer?.Dispose();
        }

        /// <summary>
        /// Builds and connects a new client and returns the resulting connection. It touches the
        /// slot only through its caller, ConnectIfNeeded.
        /// </summary>
        private async Task<XsiCtiConnection> InnerLoad(CtiStartupInfo prm, CancellationToken cancellationToken)
        {
            // Each connect attempt takes its host from the startup settings' NextServer. The port,
            // credentials, paths and SSL flag come from the same settings.
            var hostName = prm.NextServer();

            Logger.Debug(string.Format(Language.XsiMapCtiIpValue, hostName, prm.Port, prm.Username),
                GetType().Name, Language.XsiLoad, 594);

            if (gotAlready)
                Analyst.Current.TrackEvent(Language.XsiTransition);

            XsiCtiClient client = new XsiCtiClient
            {
                Host = hostName,
                Port = prm.Port,
                Username = prm.Username,
                Password = prm.Password,
                Actions = prm.Path,
                Events = prm.Query,
                Secure = prm.UseSsl,
                PrimaryApplicationId = GetApplicationId(true),
                SecondaryApplicationId = GetApplicationId(false)
            };

            // Subscription events from the server are queued for handling.
            client.OnSubscription = ev => EnqueueSubscription(ev);
            // When the event channel ends, the handler runs on the thread pool. It drops the
            // connection with the current hook state, then forces a keep-alive pass, which finds
            // an empty slot and reconnects.
            client.OnChannelTerminated = ev => Task.Run(async () =>
            {
                await DropConnection(m_Basic.HookState);
                ForceKeepAlive();
            });
            client.Received += ClientOnData;
            client.Sent += ClientOnSendData;

            XsiCtiConnection conn;

            try
            {
                // The subscription manager is replaced with an empty one before connecting,
                // because a new event channel is created further down.
                await SubscriptionManager.UpdateObject(m => Task.FromResult(new XsiSubscriptionManager()));

                await client.ConnectAsync();
                Logger.Debug(Language.XsiMapCtiConnectSuccess, GetType().Name, Language.XsiLoad, 632);

                var profile = await client.GetProfile(cancellationToken);

                UpdateOwnerContactFromProfile(profile, prm);

                // Call-center data is optional. The three fetches start at once, and each is then
                // waited on through WaitSilent, so all three are awaited together.
                if (UcEnvironment.IsCallCenterEnabled)
                {
                    var ccTask = client.FetchServiceAs<CallCenter>("GetCallCenters");
                    var ccUnavailableTask = profile.IsEnterprise ?
                                            client.GetEnterpriseUnavailableCodes(profile.details.groupId, profile.details.serviceProvider.Value) :
                                            client.GetServiceProviderUnavailableCodes(profile.details.groupId, profile.details.serviceProvider.Value);
                    var supervisorsTask = client.GetSupervisors();

                    await Task.WhenAll(
                        TaskUtils.WaitSilent(() => ccTask, null),
                        TaskUtils.WaitSilent(() => ccUnavailableTask, null),
                        TaskUtils.WaitSilent(() => supervisorsTask, null));

                    // Only the call-center fetch is required. If it failed, a warning is logged
                    // and the agent feature is not updated. The unavailable codes and the
                    // supervisors fall back to null when their own fetches faulted.
                    if (ccTask.Exception == null)
                    {
                        var cc = ccTask.Result;
                        ACDAgentUnavailableCodes cu = null;
                        if (!ccUnavailableTask.IsFaulted)
                            cu = ccUnavailableTask.Result;
                        Supervisors supervisors = null;
                        if (!supervisorsTask.IsFaulted)
                            supervisors = supervisorsTask.Result;
                        m_Agent.Update(cc, prm, cu, supervisors);
                    }
                    else
                    {
                        Logger.Warning(Language.XsiFetchCallCenterFailed + ccTask.Exception.Message, GetType().Name, Language.XsiLoad, 669);
                    }
                }

                // The event channel gets a fresh GUID as its id, so every connect uses a distinct
                // channel.
                var channel = await client.AddChannelAsync(Guid.NewGuid().ToString(), cancellationToken, 660);

                conn = new XsiCtiConnection(client, channel, prm);
                conn.Profile = profile;

                // The device is marked ready only after the client, profile and channel have all
                // succeeded.
                ReadyState(true);
            }
            catch (Exception e)
            {
                // On any failure the error is logged and the half-open client is disconnected,
                // with disconnect errors ignored. The error is then rethrown into KeepAliveTask's
                // error path, and gotAlready stays unchanged.
                Logger.Exception(e, GetType().Name, Language.XsiLoad, 687);

                await TaskUtils.WaitSilent(() => client.Disconnect(), null);

                throw;
            }

            gotAlready = true;
            return conn;
        }

        /// <summary>
        /// Creates the startup settings from the load configuration. The settings are returned as
        /// an untyped object, the same type that KeepAliveTask casts its initial state to.
        /// </summary>
        protected override async Task<object> InnerLoad(DeviceLoadInfo cfg)
        {
            return await CtiStartupInfo.CreateAsync(cfg);
        }

        /// <summary>
        /// One keep-alive pass. The order is: stop if the device is gone, connect if needed, check
        /// keep-alive freshness, then refresh subscriptions.
        /// </summary>
        private async Task KeepAliveTask(DeviceBase.KeepAliveState state)
        {
            var prm = (CtiStartupInfo)state.InitialState;

            // Reset on every pass, so a successful pass always waits BreakInterval; only the error
            // delay grows.
            state.NextIterationDelay = BreakInterval;

            try
            {
                if (gone)
                {
                    throw new TerminateKeepAliveException(Language.XsiInvalidatePassword);
                }

                // The initial peer subscription runs only on the pass that created the connection,
                // and the error delay is reset to BreakInterval at that point.
                if (await ConnectIfNeeded(prm, state.CancellationToken))
                {
                    state.NextIterationDelayOnException = BreakInterval;

                    await m_Peer.InitialSubscription(prm.Username);
                }

                // Runs KeepAliveCheck against the current connection. A rejected-credentials error
                // inside it goes through HandleOverridableException.
                await ConnectionObject.UpdateObjectOnException(KeepAliveCheck, HandleOverridableException, false);

                await UpdateSubscriptions();
            }
            catch (Exception e)
            {
                var nfe = e.FindException<BadStatusCodeException>();
                var af = e.FindException<AuthoritiveFailureException>();

                // Every failure drops the connection as Lost before anything else is decided, so
                // the next pass starts from an empty slot.
                await DropConnection(HookState.Lost);

                // A 401 status or a NotRecognized failure ends the loop for good and erases the
                // password. This test uses BadStatusCodeException, whereas
                // HandleOverridableException checks HttpResponseException.
                if ((nfe != null && nfe.StatusCode == (int)HttpStatusCode.Unauthorized) || (af != null && af.Failure == AuthoritiveFailureException.FailureType.NotRecognized))
                {
                    ErasePassword();
                    throw new TerminateKeepAliveException(Language.XsiNotAccepted, nfe);
                }

                // Backoff: starting from 30000, failures raise the error delay to 60000, then
                // 90000, and so on up to 300000, where it stays until a fresh connect resets it.
                if (state.NextIterationDelayOnException < MaxBreakInterval)
                    state.NextIterationDelayOnException += BreakStep;

                throw;
            }
        }

        /// <summary>
        /// Returns true only when this call created a new connection. The tuple carries that flag
        /// together with the connection to keep in the slot, which is unchanged when one already
        /// exists.
        /// </summary>
        private Task<bool> ConnectIfNeeded(CtiStartupInfo prm, CancellationToken cancellationToken)
        {
            return ConnectionObject.UpdateObjectForResult(async conn =>
            {
                if (conn == null)
                {
                    conn = await InnerLoad(prm, cancellationToken);
                    return new Tuple<bool, XsiCtiConnection>(true, conn);
                }
                return new Tuple<bool, XsiCtiConnection>(false, conn);
            }, null);
        }

        /// <summary>
        /// Telephony operations. Each one sends its call's host id to the client through the shared
        /// slot and HandleOverridableException.
        /// </summary>
        private class XsiBasicFeature : XsiDevice.XsiTelephonyFeature<CtiXsiDevice>
        {
            public XsiBasicFeature(CtiXsiDevice d)
                : base(d)
            {
            }

            /// <summary>
            /// Null or empty numbers come back unchanged. A number starting with the tel prefix
            /// (case-insensitive) is rebuilt with the device's area into a dial string. Every other
            /// number passes through as given.
            /// </summary>
            private string FixNumber(string number)
            {
                if (number.IsNullOrEmpty())
                    return number;

                if (number.StartsWith(Language.TelPrefix, StringComparison.OrdinalIgnoreCase))
                {
                    return UC.Common.Localization.AreaProvider.Default.CreateNumber(number, Device.Area).DialString;
                }

                return number;
            }

            /// <summary>
            /// A null endpoint sends a null line id.
            /// </summary>
            protected override Task InnerSetPreferredEndpoint(DialingEndpoint e)
            {
                return Device.ConnectionObject.UpdateObjectOnException(
                    conn => conn.Client().SetPreferredEndpoint(e?.LineId), Device.HandleOverridableException);
            }

            public override Task SetOutcome(string outcome, Call call = null)
            {
                return Device.ConnectionObject.UpdateObjectOnException(conn =>
                    conn.Client().SetDispositionCode(outcome, call?.HostId), Device.HandleOverridableException);
            }

            public override Task TransferBlind(Call call, PreparedNumber destination, DialingEndpoint dialingEndpoint)
            {
                return Device.ConnectionObject.UpdateObjectOnException(conn =>
                    conn.Client().BlindTransfer(call.HostId, FixNumber(destination.DialString)), Device.HandleOverridableException);
            }

            /// <summary>
            /// Starts an outgoing call and records it in the call hub as reserved.
            /// </summary>
            protected override async Task<Call> InnerInnerMakeCallAsync(PreparedNumber destination, DialingEndpoint dialingEndpoint, string origin = null)
            {
                // The endpoint id is split on colons. A primary or alternate first segment is
                // rewritten to the remote name. When the first segment is the direct-route name,
                // the second segment becomes remote instead. The first two segments go to Dial.
                var parts = dialingEndpoint.Id.Split(':');
                if (parts[0] == Language.XsiEndpointPrimary || parts[0] == Language.XsiEndpointAlternate)
                    parts[0] = Language.XsiEndpointRemote;

                if (parts[0] == Language.XsiEndpointDirectRoute)
                    parts[1] = Language.XsiEndpointRemote;

                var startInfo = await Device.ConnectionObject.UpdateObjectForResultOnException(conn =>
                    conn.Client().Dial(FixNumber(destination.DialString), parts.Optional(0), parts.Optional(1), FixNumber(origin)),
                    Device.HandleOverridableException);

                // The call hub entry uses the callId that Dial returned. The called contact is
                // built from the unmodified dial string, and the caller is the owner contact.
                var call = Device.CallHub.UpdateCall(new CallUpdateInfo(startInfo.callId, CallState.Reserved)
                {Direction = CallDirection.Outgoing, Called = Device.CreateContact(new ContactInfo(destination.DialString)), Caller = Device.OwnerContactInt}, UpdateCallAction.New);

                return call;
            }

            /// <summary>
            /// Picks up a call by number and records it in the call hub as an incoming connected
            /// call, using the callId returned by the server.
            /// </summary>
            public override async Task<Call> PickupCall(PreparedNumber destination, DialingEndpoint dialingEndpoint)
            {
                var startInfo = await Device.ConnectionObject.UpdateObjectForResultOnException(conn => conn.Client().DirectedCallPickup(FixNumber(destination.DialString), CancellationToken.None),
                    Device.HandleOverridableException);

                var call = Device.CallHub.UpdateCall(
                    new CallUpdateInfo(startInfo.callId, CallState.Connected) { Direction = CallDirection.Incoming }, UpdateCallAction.None);

                return call;
            }

            protected override async Task InnerAnswer(Call call, DialingEndpoint dialingEndpoint)
            {
                await Device.ConnectionObject.UpdateObjectOnException(conn => conn.Client().Talk(call.HostId),
                    Device.HandleOverridableException);
            }

            /// <summary>
            /// If the release fails, the call is still removed from the local hub, and the error is
            /// rethrown to the caller.
            /// </summary>
            public override async Task Hangup(Call call)
            {
                try
                {
                    await Device.ConnectionObject.UpdateObjectOnException(conn =>
                        conn.Client().ReleaseCall(call.HostId), Device.HandleOverridableException);
                }
                catch
                {
                    Device.CallHub.RemoveCallByHostId(call.HostId, true);
                    throw;
                }
            }

            public override Task Hold(Call call)
            {
                return Device.ConnectionObject.UpdateObjectOnException(conn =>
                    conn.Client().HoldCall(call.HostId), Device.HandleOverridableException);
            }

            /// <summary>
            /// Unhold uses the same Talk request as answering. On failure, the call is removed
            /// locally only when no XsiException is found in the error; the error is rethrown
            /// either way.
            /// </summary>
            protected override async Task InnerUnhold(Call call)
            {
                try
                {
                    await Device.ConnectionObject.UpdateObjectOnException(
                        conn => conn.Client().Talk(call.HostId), Device.HandleOverridableException);
                }
                catch (Exception e)
                {
                    var exception = e.FindException<XsiException>();
                    if (exception == null)
                        Device.CallHub.RemoveCallByHostId(call.HostId, true);
                    throw;
                }
            }

            /// <summary>
            /// Deflect sends the same blind transfer request as TransferBlind.
            /// </summary>
            public override Task Deflect(Call call, PreparedNumber destination)
            {
                return Device.ConnectionObject.UpdateObjectOnException(
                    conn => conn.Client().BlindTransfer(call.HostId, FixNumber(destination.DialString)),
                    Device.HandleOverridableException);
            }

            public override Task SendDigits(Call call, string digits)
            {
                return Device.ConnectionObject.UpdateObjectOnException(conn =>
                        conn.Client().TransmitDtmf(call.HostId, digits), Device.HandleOverridableException);
            }

            /// <summary>
            /// Completes a consult transfer between the held call and the active call; Conference
            /// below passes the same pair.
            /// </summary>
            public override Task TransferComplete(Call heldcall, Call call)
            {
                return Device.ConnectionObject.UpdateObjectOnException(
                    conn => conn.Client().ConsultTransfer(heldcall.HostId, call.HostId), Device.HandleOverridableException);
            }

            public override Task Conference(Call heldcall, Call call)
            {
                return Device.ConnectionObject.UpdateObjectOnException(
                    conn => conn.Client().Conference(heldcall.HostId, call.HostId), Device.HandleOverridableException);
            }

            /// <summary>
            /// Pauses recording for the call; RecordResume below resumes it.
            /// </summary>
            public override Task RecordSuspend(Call call)
            {
                return Device.ConnectionObject.UpdateObjectOnException(conn => conn.Client().PauseRecording(call.HostId), Device.HandleOverridableException);
            }

            public override Task RecordResume(Call call)
            {
                return Device.ConnectionObject.UpdateObjectOnException(conn => conn.Client().ResumeRecording(call.HostId), Device.HandleOverridableException);
            }
        }

        /// <summary>
        /// Call logs are fetched through the shared slot and its exception handler.
        /// </summary>
        private class XsiCallHistoryFeature : XsiDevice.XsiCallHistoryFeature<CtiXsiDevice>
        {
            public XsiCallHistoryFeature(CtiXsiDevice d)
                : base(d)
            {
            }

            protected override Task<CallLogs> InnerFetchCallHistory()
            {
                return Device.ConnectionObject.UpdateObjectForResultOnException(conn => conn.Client().GetCallLogs(),
                    Device.HandleOverridableException);
            }
        }

        /// <summary>
        /// Busy lamp field and directory access. Listing and search both branch on the device's
        /// directory mode.
        /// </summary>
        private class XsiPeerFeature : XsiDevice.XsiPeerFeature<CtiXsiDevice>
        {
            public XsiPeerFeature(CtiXsiDevice d)
                : base(d)
            {
            }

            protected override Task InnerPostBusyLampField(BusyLampField blf)
            {
                return Device.ConnectionObject.UpdateObjectOnException(conn =>
                    conn.Client().PostBusyLampField(blf, CancellationToken.None), Device.HandleOverridableException);
            }

            protected override Task<BusyLampField> InnerGetBusyLampField()
            {
                return Device.ConnectionObject.UpdateObjectForResultOnException(conn =>
                    conn.Client().GetBusyLampField(CancellationToken.None), Device.HandleOverridableException);
            }

            /// <summary>
            /// One page from the enterprise or group directory, filtered by user id. Any other
            /// directory mode throws NotSupportedException.
            /// </summary>
            protected override Task<IXsiGroup> InnerFetchPeersPage(string userId, int start, int count)
            {
                return Device.ConnectionObject.UpdateObjectForResultOnException<IXsiGroup>(async conn =>
                {
                    var mode = Device.DirectoryMode;
                    var client = conn.Client();
                    switch (mode)
                    {
                        case DirectoryMode.Enterprise:
                            return await client.GetEnterpriseDirectories(CancellationToken.None, start, count, DictionaryUtils.CreateStringDictionaryAndAdd(Language.UserId, userId));
                        case DirectoryMode.Group:
                            return await client.GetGroupDirectories(CancellationToken.None, start, count, DictionaryUtils.CreateStringDictionaryAndAdd(Language.UserId, userId));
                        default:
                            throw new NotSupportedException(mode.ToString());
                    }
                }, Device.HandleOverridableException);
            }

            /// <summary>
            /// Like a page fetch, but the filter comes from the search parameters. The offset and
            /// count also come from them.
            /// </summary>
            protected override Task<IXsiGroup> InnerSearchPeers(SearchParameters p)
            {
                return Device.ConnectionObject.UpdateObjectForResultOnException<IXsiGroup>(async conn =>
                {
                    var mode = Device.DirectoryMode;
                    var client = conn.Client();
                    switch (mode)
                    {
                        case DirectoryMode.Enterprise:
                            return await client.GetEnterpriseDirectories(CancellationToken.None, p.Offset, p.Count, p.ToXsiFilter());
                        case DirectoryMode.Group:
                            return await client.GetGroupDirectories(CancellationToken.None, p.Offset, p.Count, p.ToXsiFilter());
                        default:
                            throw new NotSupportedException(mode.ToString());
                    }
                }, Device.HandleOverridableException);
            }
        }

        /// <summary>
        /// Call-center agent requests. User-scoped requests normalize the user id first.
        /// </summary>
        private class XsiAgentFeature : XsiDevice.XsiAgentFeature<CtiXsiDevice>
        {
            public XsiAgentFeature(CtiXsiDevice d)
                : base(d)
            {
            }

            public override Task RequestAssistance()
            {
                return Device.ConnectionObject.UpdateObjectOnException(conn => conn.Client().RequestAssistance(), Device.HandleOverridableException);
            }

            /// <summary>
            /// Looks up one user. The directory mode comes from the connection's profile, not from
            /// the device.
            /// </summary>
            protected override Task<UserAdditionalEnterpriseGroupDetails> GetUser(string userId)
            {
                return Device.ConnectionObject.UpdateObjectForResultOnException(async conn =>
                {
                    var d = conn.Profile.DirectoryMode;

                    var parameters = DictionaryUtils.CreateStringDictionaryAndAdd(Language.UserId, conn.Props().FixUserId(userId));

                    IXsiGroup group;
                    if (d == DirectoryMode.Enterprise)
                        group = await conn.Client().GetEnterpriseDirectories(CancellationToken.None, 0, 1, parameters);
                    else
                        group = await conn.Client().GetGroupDirectories(CancellationToken.None, 0, 1, parameters);

                    // Only the first record is requested. If the directory returns no users, First
                    // throws InvalidOperationException.
                    return group.Users.First();
                }, Device.HandleOverridableException);
            }

            /// <summary>
            /// Fetches the ACD DNIS for the normalized user id.
            /// </summary>
            protected override Task<ACDDNIS> GetAcdDnis(string userId)
            {
                return Device.ConnectionObject.UpdateObjectForResultOnException(conn =>
                    conn.Client().GetAcdDnis(conn.Props().FixUserId(userId)), Device.HandleOverridableException);
            }

            /// <summary>
            /// Fetches the disposition codes for the normalized user id.
            /// </summary>
            protected override Task<ACDCallDispostionCodes> GetDispositionCodes(string userId)
            {
                return Device.ConnectionObject.UpdateObjectForResultOnException(conn =>
                    conn.Client().GetDispositionCodes(conn.Props().FixUserId(userId)), Device.HandleOverridableException);
            }
        }
    }
}
