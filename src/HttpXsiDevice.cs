/*
 * Signs in to an XSI server over HTTP and keeps one XsiState (client, event channel, startup info
 * and profile) in an async-locked container that every device and feature operation goes through.
 * KeepAliveProc drives the connection: LetMeIn builds a fresh state only when there is none or its
 * channel has faulted, KeepAlive then checks the channel's heartbeat, and subscriptions are
 * refreshed. A failed iteration drops the connection and lengthens the retry delay.
 * ExceptionProcedure is passed as the failure handler to almost every container call; on an HTTP
 * 401 it erases the password, stops the state and marks the device terminated, which ends the next
 * keepalive. The nested feature classes reach the server through the same container and the same
 * handler.
 */
using Device.Xsi.Client;
using Device.Xsi.Client.EventArgs;
using Device.Xsi.Client.Http;
using Device.Xsi.Extensions;
using Device.Xsi.Startup;
using Nito.AsyncEx;
using System;
using System.Linq;
using System.Threading.Tasks;
using UC.Common;
using UC.Common.Analytics;
using UC.Common.Branding;
using UC.Common.Core;
using UC.Common.Device;
using UC.Common.Device.Features;
using UC.Common.Exceptions;
using UC.Common.Extensions;
using UC.Common.Logging;
using UC.Common.Misc;
using UC.Common.Utils;
using SearchParameters = UC.Common.Core.SearchParameters;

namespace Device.Xsi
{
    using Call = UC.Common.Device.Call;
    using CallCenter = Device.Xsi.Client.CallCenter;

    [DeviceDescription("XSI-HTTP", DeviceType = DeviceType.Red, Author = "Jane Doe")]
    public class HttpXsiDevice : XsiDevice, IDisposable
    {
        /// <summary>
        /// A channel whose last heartbeat is older than this many milliseconds is treated as dead
        /// by KeepAlive; it is a little more than twice the 15 second interval the channel is
        /// initialized with.
        /// </summary>
        private const int KEEPALIVE_TIMEOUT = 35000;
        /// <summary>
        /// Normal delay between keepalive iterations, and also the starting error delay after each
        /// successful sign-in.
        /// </summary>
        private const int KEEPALIVE_INTERVAL = 15000;
        /// <summary>
        /// Added to the error delay after each failed iteration until it reaches
        /// KEEPALIVE_INTERVAL_MAX.
        /// </summary>
        private const int KEEPALIVE_INTERVAL_ON_ERROR_INCREASE = 30000;
        /// <summary>
        /// Growth stops once the error delay reaches this value, though the last step can pass it;
        /// see the example in KeepAliveProc.
        /// </summary>
        private const int KEEPALIVE_INTERVAL_MAX = 300000;

        /// <summary>
        /// Set only by ExceptionProcedure after a 401 and never cleared in this class, so from then
        /// on every keepalive iteration ends the loop.
        /// </summary>
        private bool isTerminated;
        private readonly XsiTelephonyFeature telephonyFeature;
        private readonly XsiPeerFeature peerFeature;
        private readonly XsiAgentFeature agentFeature;
        private readonly XsiCallHistoryFeature callHistoryFeature;

        public HttpXsiDevice()
            : base(DeviceType.Red)
        {
            this.telephonyFeature = new XsiTelephonyFeature(this);
            this.peerFeature = new XsiPeerFeature(this);
            this.callHistoryFeature = new XsiCallHistoryFeature(this);
            this.agentFeature = new XsiAgentFeature(this);
        }

        /// <summary>
        /// Holds the current session; null means not signed in. LetMeIn replaces it, while
        /// DestroyState and a 401 in ExceptionProcedure clear it.
        /// </summary>
        private readonly AsyncLocked<XsiState> stateContainer = new AsyncLocked<XsiState>();

        /// <summary>
        /// Returns the server's call list for a user whose id is first normalised through the
        /// signed-in startup info; failures go through ExceptionProcedure.
        /// </summary>
        protected override async Task<Client.Calls> GetCalls(string userId)
        {
            return await this.stateContainer.UpdateObjectForResultOnException(async state =>
            {
                var fixedUserId = state.Info.FixUserId(userId);
                return await state.Xsi.GetCalls(fixedUserId);
            }, (state, ex) => ExceptionProcedure(state, ex));
        }

        /// <summary>
        /// Returns false without any request when nothing is signed in; otherwise sends the
        /// call-center update and returns true.
        /// </summary>
        protected override async Task<bool> CallCenterRequest(CallCenter cc)
        {
            return await this.stateContainer.UpdateObjectForResultOnException(async state => 
            {
                if (state?.Xsi == null)
                    return false;
                await state.Xsi.CallCenterRequest(cc);
                return true;
            }, (state, ex) => ExceptionProcedure(state, ex), false);
        }

        /// <summary>
        /// Item1 says whether the attempt counts as handled, Item2 is the server subscription. With
        /// no state it returns (false, null) so the caller can retry later.
        /// </summary>
        protected override async Task<Tuple<bool, Client.Subscription>> SubscribeUser(string hostId, EventPackage ep, bool isSelf)
        {
            return await this.stateContainer.UpdateObjectForResultOnException<Tuple<bool, Client.Subscription>>(async state =>
            {
                if (state == null)
                    return new Tuple<bool, Client.Subscription>(false, null);
                try
                {
                    var fixedHostId = state.Info.FixUserId(hostId);
                    var subscription = await state.Channel.Subscribe(fixedHostId, ep, SubscriptionExpiresIn, isSelf);
                    return new Tuple<bool, Client.Subscription>(true, subscription);
                }
                catch (Exception e)
                {
                    // The HttpResponseException may be wrapped at any depth, so the whole
                    // inner-exception chain is searched. A 403 gives (true, null): the user is
                    // treated as handled but has no subscription. A 401 is handled separately by
                    // ExceptionProcedure.
                    if (e.EnumerateInnerExceptions()
                        .OfType<HttpResponseException>()
                        .Any(ex => ex.StatusCode == System.Net.HttpStatusCode.Forbidden))
                    {
                        return new Tuple<bool, Client.Subscription>(true, null);
                    }
                    throw;
                }
            }, (state, ex) => ExceptionProcedure(state, ex), false);
        }

        /// <summary>
        /// Removes one server-side subscription by id through the current channel.
        /// </summary>
        protected override async Task UnsubscribeUser(XsiSubscriptionManager.SubscriptionItem item)
        {
            await this.stateContainer.UpdateObjectOnException(
                async state => { await state.Channel.Unsubscribe(item.SubscriptionId); },
                (state, ex) => ExceptionProcedure(state, ex));
        }

        /// <summary>
        /// KeepAliveProc casts arg.InitialState back to HostStartupInfo, so the object produced
        /// here must be of that type.
        /// </summary>
        protected override Task<object> InnerLoad(DeviceLoadInfo cfg)
        {
            var xsiConfig = new HostStartupInfo(cfg);
            return Task.FromResult((object)xsiConfig);
        }

        /// <summary>
        /// Serves the four features built in the constructor; every other feature type is left to
        /// the base class.
        /// </summary>
        public override IFeature GetFeature(FeatureType type)
        {
            switch (type)
            {
                case FeatureType.Telephony:
                    return this.telephonyFeature;
                case FeatureType.Peers:
                    return this.peerFeature;
                case FeatureType.CallHistory:
                    return this.callHistoryFeature;
                case FeatureType.Agent:
                    return this.agentFeature;
                default:
                    return base.GetFeature(type);
            }
        }

        /// <summary>
        /// Runs one keepalive iteration: sign in if needed, check the channel, refresh
        /// subscriptions. Any exception drops the connection, grows the retry delay and is rethrown
        /// to the keepalive loop.
        /// </summary>
        protected override async Task KeepAliveProc(DeviceBase.KeepAliveState arg)
        {
            Logger.Trace($"{this.VerboseDescription()} [XSI] starts KEEPALIVE");
            var s = (HostStartupInfo) arg.InitialState;

            // Reset on every iteration, so a success after failures returns to the normal 15
            // second cadence.
            arg.NextIterationDelay = KEEPALIVE_INTERVAL;

            try
            {
                // This exception is thrown inside the try, so the catch below also drops the
                // connection before rethrowing it unchanged.
                if (this.isTerminated)
                    throw new TerminateKeepAliveException(Strings.GoodbyeMessage);
                // True only when a new state was built; false when a healthy state already exists.
                var success = await this.LetMeIn(s);
                if (success)
                {
                    Logger.Debug($"{this.VerboseDescription()}: Signed in");
                    // A fresh sign-in resets the backoff so the next failure starts again from 15
                    // seconds.
                    arg.NextIterationDelayOnException = KEEPALIVE_INTERVAL;
                    // The subscription manager was just replaced with an empty one during sign-in,
                    // so the signed-in user's own subscriptions are created here.
                    await this.peerFeature.InitialSubscription(s.Username);
                    Logger.Debug($"{this.VerboseDescription()}: Subscribed");
                }
                // Throws when the channel has faulted or its heartbeat is stale; the exception
                // reaches the catch below unless ExceptionProcedure handles it.
                await this.stateContainer.UpdateObjectOnException(this.KeepAlive,
                    (state, ex) => this.ExceptionProcedure(state, ex), false);
                await this.UpdateSubscriptions();
            }
            catch (Exception e)
            {
                Logger.Debug($"{this.VerboseDescription()}: Exception");
                // Destroying the state here makes the next iteration's LetMeIn see null and sign
                // in from scratch.
                await this.DropConnection(HookState.Failed);
                Logger.Debug($"{this.VerboseDescription()}: Connection dropped");
                var responseException = e.FindException<HttpResponseException>();
                // A 401 means the stored credentials were rejected, so the password is erased and
                // the loop is ended rather than retried.
                if (responseException != null && responseException.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                {
                    Logger.Debug($"{this.VerboseDescription()}: Forbidden");
                    this.ErasePassword();
                    throw new TerminateKeepAliveException(DeviceDisconnectionReason, responseException);
                }
                // Example: after a sign-in the error delay is 15000; nine failures raise it to
                // 285000, which is still below 300000, so a tenth makes it 315000 and it grows no
                // further.
                if (arg.NextIterationDelayOnException < KEEPALIVE_INTERVAL_MAX)
                {
                    arg.NextIterationDelayOnException += KEEPALIVE_INTERVAL_ON_ERROR_INCREASE;
                    Logger.Debug(string.Format(Strings.AdaptiveKeepalive, this.VerboseDescription(),
                        arg.NextIterationDelayOnException));
                }
                throw;
            }
        }

        /// <summary>
        /// The state is stopped and cleared before the base class updates the hook state, so no
        /// caller can still reach the old client afterwards.
        /// </summary>
        protected override async Task DropConnection(HookState hookState)
        {
            Logger.Trace($"{this.VerboseDescription()} dropping connection with hooksState: {hookState}");
            await this.stateContainer.UpdateObject(DestroyState);
            await base.DropConnection(hookState);
        }

        /// <summary>
        /// Renews a subscription under a reader lock only, with no ExceptionProcedure, so any
        /// failure goes straight to the caller.
        /// </summary>
        protected override async Task<Client.Subscription> UpdateSubscription(XsiSubscriptionManager.SubscriptionItem item)
        {
            return await this.stateContainer.ReaderLockForResult(state => state.Channel.UpdateSubscription(item.SubscriptionId, item.EventPackage, SubscriptionExpiresIn, true));
        }

        /// <summary>
        /// FetchService, UpdateService, AddService and DeleteService each pass a named XSI service
        /// request to the current client and share ExceptionProcedure for failures.
        /// </summary>
        protected override async Task<object> FetchService(string name, Type responseType)
        {
            return await this.stateContainer.UpdateObjectForResultOnException(
                       async state => await state.Xsi.FetchService(name, responseType),
                       (state, ex) => ExceptionProcedure(state, ex)
                   );
        }

        protected override async Task UpdateService(string name, object payload)
        {
            await this.stateContainer.UpdateObjectOnException(state => state.Xsi.UpdateService(name, payload),
                (state, ex) => ExceptionProcedure(state, ex));
        }
        protected override async Task AddService(string xsiName, object payload)
        {
            await this.stateContainer.UpdateObjectOnException(state => state.Xsi.AddService(xsiName, payload),
                (state, ex) => ExceptionProcedure(state, ex));
        }
        protected override async Task DeleteService(string xsiName)
        {
            await this.stateContainer.UpdateObjectOnException(state => state.Xsi.DeleteService(xsiName),
               (state, ex) => ExceptionProcedure(state, ex));
        }

        /// <summary>
        /// Disposes the peer feature after the base class has been disposed.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            this.peerFeature?.Dispose();
        }

        #region Subscribe/Unsubscribe

        /// <summary>
        /// Empties the local subscription manager under its writer lock and takes the removed
        /// items, then unsubscribes them all on the server in parallel. WaitSilent keeps one failed
        /// unsubscribe from stopping the others. With no state it does nothing.
        /// </summary>
        protected override async Task ClearAllSubscriptions()
        {
            await this.stateContainer.UpdateObjectOnException(
                        async state =>
                        {
                            if (state == null)
                                return;

                            var items = await this.SubscriptionManager.WriterLockForResult(sm => Task.FromResult(sm.Clear()), true);
                            await Task.WhenAll(items.Select(item => UC.Common.Utils.TaskUtils.WaitSilent(() => state.Channel.Unsubscribe(item.SubscriptionId))));
                        },
                        (state, ex) => ExceptionProcedure(state, ex), false);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Builds a new session only when there is none or the current channel has faulted. It
        /// returns (false, state) to keep a healthy state, or (true, newState) after a full
        /// sign-in. The lambda passes no failure handler, so sign-in errors go to KeepAliveProc.
        /// </summary>
        private async Task<bool> LetMeIn(HostStartupInfo info)
        {
            Logger.Trace($"{this.VerboseDescription()} channel used {info.Username}");

            return await this.stateContainer.UpdateObjectForResult<bool>(async state =>
            {
                if (state != null)
                {
                    // The channel's SyncRoot is also taken by KeepAlive, so the channel state is
                    // read consistently with the heartbeat check.
                    lock (state.Channel.SyncRoot)
                    {
                        if (state.Channel.State != XsiHttpChannel.ChannelState.Faulted)
                            return new Tuple<bool, XsiState>(false, state); //let other thread perform request
                    }
                }
                // Reaching this point with a non-null state means a faulted session is being
                // replaced, which is what gets tracked.
                if (state != null)
                {
                    Analyst.Current.TrackEvent("Xsi create new state");
                }

                Logger.Debug($"Creating channel to {info.Host} as {info.Username}");

                // The new channel carries none of the old server subscriptions, so the manager is
                // replaced with an empty one before connecting.
                await this.SubscriptionManager.UpdateObject(x => Task.FromResult(new XsiSubscriptionManager()));

                // Creates the HTTP client and runs GetUserProfile as the first request; Item1 of
                // the result is the profile and Item2 the client.
                var tupleConnection = await XsiHttpClient.Create(
                    info.Host,
                    Branding.Xsi.XsiEventsUrl.Value,
                    client => client.GetUserProfile(),
                    info.Username,
                    info.Password,
                    info.AccessToken?.Value,
                    Branding.Xsi.UserAgent,
                    primaryApplicationId: GetApplicationId(true),
                    secondaryApplicationId: GetApplicationId(false));

                var xsiClient = tupleConnection.Item2;
                // Every raw HTTP request and response of the new client is copied to DataLogger.
                xsiClient.Request += this.XsiChannelOnServerRequest;
                xsiClient.Response += this.XsiChannelOnServerResponse;

                var profile = tupleConnection.Item1;

                Logger.Debug($@"Profile retrieved: {profile:N}");

                // The owner contact is refreshed from the profile on every new sign-in.
                this.UpdateOwnerContactFromProfile(profile, info);

                // The three call-center requests run in parallel. WaitSilent waits for each one
                // without throwing, so each task's fault is checked separately afterwards.
                if (UcEnvironment.IsCallCenterEnabled)
                {
                    var getCallCenterTask = xsiClient.FetchServiceAs<CallCenter>(CallCenter.XsiName);
                    var getACDAgentUnavailableCodesTask = profile.IsEnterprise ? xsiClient.GetEnterpriseUnavailableCodes(profile.details.groupId, profile.details.serviceProvider.Value) : xsiClient.GetServiceProviderUnavailableCodes(profile.details.groupId, profile.details.serviceProvider.Value);
                    var getSupervisors = xsiClient.GetSupervisors();
                    await Task.WhenAll(TaskUtils.WaitSilent(() => getCallCenterTask), TaskUtils.WaitSilent(() => getACDAgentUnavailableCodesTask), TaskUtils.WaitSilent(() => getSupervisors));
                    // The agent feature is updated only when the call-center fetch succeeded;
                    // unavailable codes and supervisors are passed as null when their own requests
                    // failed.
                    if (getCallCenterTask.Exception == null)
                    {
                        var callCenter = getCallCenterTask.Result;
                        ACDAgentUnavailableCodes aCDAgentUnavailableCodes = null;
                        Supervisors supervisors = null;
                        if (!getACDAgentUnavailableCodesTask.IsFaulted)
                        {
                            aCDAgentUnavailableCodes = getACDAgentUnavailableCodesTask.Result;
                        }
                        if (!getSupervisors.IsFaulted)
                        {
                            supervisors = getSupervisors.Result;
                        }
                        this.agentFeature.Update(callCenter, info, aCDAgentUnavailableCodes,
                            supervisors);
                    }
                    else
                        Logger.Warning($"failed to get ACD agent {getCallCenterTask.Exception.InnerException?.Message ?? getCallCenterTask.Exception.ToString()}");
                }

                // OnSubscription is set before Initialize, while StateChanged is attached only
                // after Initialize returns, so state changes during initialization never reach
                // XsiChannelOnStateChanged.
                var channel = xsiClient.CreateChannel();
                channel.OnSubscription = arg => this.EnqueueSubscription(arg);
                await channel.Initialize(TimeSpan.FromMilliseconds(KEEPALIVE_INTERVAL));
                channel.StateChanged += this.XsiChannelOnStateChanged;

                var newState = new XsiState(xsiClient, channel, info);
                newState.Profile = profile;
                // Marks the device registered once the new client and channel are ready.
                this.ReadyState(true, HookState.Registered);
                // The old state is stopped only after the new one is fully built, so a failed
                // sign-in leaves the previous state in the container.
                if (state != null)
                    await state.Stop();
                return new Tuple<bool, XsiState>(true, newState);
            }, null);
        }

        /// <summary>
        /// Raised by the channel on any state change; only Faulted starts a reconnect. The
        /// reconnect runs on the thread pool and is not awaited, so the channel's event is not
        /// blocked by it.
        /// </summary>
        private void XsiChannelOnStateChanged(object sender, System.EventArgs e)
        {
            if (sender.Cast<XsiHttpChannel>().State == XsiHttpChannel.ChannelState.Faulted)
            {
                Task.Run(this.Reconnect);
            }
        }

        /// <summary>
        /// Drops the connection while keeping the telephony feature's current hook state, then
        /// starts a keepalive iteration at once, which signs in again because the state is now
        /// null.
        /// </summary>
        private async Task Reconnect()
        {
            await this.DropConnection(this.telephonyFeature.HookState);
            this.ForceKeepAlive();
        }

        /// <summary>
        /// Returns the state unchanged for any failure other than an HTTP 401 found anywhere in the
        /// exception chain. On a 401 it marks the device terminated, erases the password, stops the
        /// state, starts a keepalive iteration that will then end the loop, and returns null.
        /// </summary>
        private async Task<XsiState> ExceptionProcedure(XsiState state, Exception e)
        {
            var responseException = e.FindException<HttpResponseException>();
            if (responseException == null || responseException.StatusCode != System.Net.HttpStatusCode.Unauthorized)
                return state;

            this.isTerminated = true;
            this.ErasePassword();
            if (state != null)
                await state.Stop();
            this.ForceKeepAlive();
            return null;
        }

        /// <summary>
        /// Does no network call; it only checks the channel the server keeps open. A null state
        /// passes, because LetMeIn decides whether to sign in.
        /// </summary>
        private Task KeepAlive(XsiState state)
        {
            if (state == null)
                return Task.CompletedTask;

            lock (state.Channel.SyncRoot)
            {
                if (state.Channel.State == XsiHttpChannel.ChannelState.Faulted)
                {
                    Logger.Debug($"{this.VerboseDescription()} exception: channel state is faulted");
                    throw state.Channel.Error;
                }

                // Example: if the last heartbeat was 36 seconds ago, 36000 is greater than 35000
                // and the check throws, which sends KeepAliveProc into its failure path.
                if ((DateTime.Now - state.Channel.LastHeartBeatTime).TotalMilliseconds > KEEPALIVE_TIMEOUT)
                    throw new Exception(@"Server channel doesn't confirm that it is alive");
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// Always returns null so the container ends up empty; a failure to stop is only logged, so
        /// dropping the connection cannot fail at this step.
        /// </summary>
        private async Task<XsiState> DestroyState(XsiState state)
        {
            Logger.Debug($"{this.VerboseDescription()} destroying state");
            try
            {
                if (state != null)
                    await state.Stop();
                Logger.Debug($"{this.VerboseDescription()} state destroyed");
            }
            catch (Exception e)
            {
                Logger.Warning($"{this.VerboseDescription()} failed to destroy state: {e.Message}");
            }

            return null;
        }

        #endregion

        #region HTTP Debug logger

        /// <summary>
        /// Logs the raw body of each server response, tagged with the device type.
        /// </summary>
        private void XsiChannelOnServerResponse(object sender, HttpDataEventArgs args)
        {
            DataLogger.Log(this.DeviceType.ToString(), DataDirection.Incoming, args.Data);
        }

        /// <summary>
        /// Logs the raw body of each request sent to the server, tagged with the device type.
        /// </summary>
        private void XsiChannelOnServerRequest(object sender, HttpDataEventArgs args)
        {
            DataLogger.Log(this.DeviceType.ToString(), DataDirection.Outgoing, args.Data);
        }

        #endregion

        #region State

        /// <summary>
        /// One signed-in session: the client for requests, the event channel, the startup info used
        /// to sign in, and the profile fetched at sign-in.
        /// </summary>
        private class XsiState : IDisposable
        {
            public XsiState(XsiHttpClient xsi, XsiHttpChannel channel, HostStartupInfo info)
            {
                this.Xsi = xsi;
                this.Channel = channel;
                this.Info = info;
            }

            public Client.Profile Profile { get; set; }

            public XsiHttpClient Xsi { get; }

            public XsiHttpChannel Channel { get; }

            public HostStartupInfo Info { get; }

            /// <summary>
            /// Disposes only the client; Stop is the path that also stops and disposes the channel.
            /// </summary>
            public void Dispose()
            {
                this.Xsi?.Dispose();
            }

            /// <summary>
            /// Errors while stopping the channel are swallowed, and both the client and the channel
            /// are disposed even if stopping fails.
            /// </summary>
            public async Task Stop()
            {
                try
                {
                    if (this.Channel != null)
                        await this.Channel.Stop();
                }
                catch
                {
                }
                finally
                {
                    this.Xsi?.Dispose();
                    this.Channel?.Dispose();
                }
            }
        }

        #endregion

        #region Agent

        /// <summary>
        /// Agent feature whose server calls go through the owning device's state container and
        /// ExceptionProcedure.
        /// </summary>
        private class XsiAgentFeature : XsiDevice.XsiAgentFeature<HttpXsiDevice>
        {
            public XsiAgentFeature(HttpXsiDevice device) : base(device) { }

            /// <summary>
            /// Sends an assistance request for the signed-in agent.
            /// </summary>
            public override Task RequestAssistance()
            {
                return Device.stateContainer.UpdateObjectOnException(state => state.Xsi.RequestAssistance(), (state, ex) => Device.ExceptionProcedure(state, ex));
            }

            /// <summary>
            /// Looks up one directory entry matching the user id, asking for a single result
            /// starting at 0. Enterprise or group directory is chosen from the signed-in profile's
            /// mode; First throws InvalidOperationException when nothing matches.
            /// </summary>
            protected override async Task<UserAdditionalEnterpriseGroupDetails> GetUser(string userId)
            {
                return await Device.stateContainer.UpdateObjectForResultOnException(async state =>
                {
                    var fixedUserId = state.Info.FixUserId(userId);
                    var profile = state.Profile;
                    var param = DictionaryUtils.CreateStringDictionaryAndAdd(XsiConstants.UserId, fixedUserId);
                    IXsiGroup grp = profile.DirectoryMode == DirectoryMode.Enterprise ? (IXsiGroup)await state.Xsi.GetEnterpriseDirectories(0, 1, param) : await state.Xsi.GetGroupDirectories(0, 1, param);
                    return grp.Users.First();
                }, (state, ex) => Device.ExceptionProcedure(state, ex));
            }

            /// <summary>
            /// Fetches the user's ACD DNIS data after normalising the user id.
            /// </summary>
            protected override async Task<ACDDNIS> GetAcdDnis(string userId)
            {
                return await Device.stateContainer.UpdateObjectForResultOnException(async state => 
                {
                    var fixedUserId = state.Info.FixUserId(userId);
                    return await state.Xsi.GetAcdDnis(fixedUserId);
                }, (state, ex) => Device.ExceptionProcedure(state, ex));
            }

            /// <summary>
            /// Fetches the disposition codes available to the user after normalising the user id.
            /// </summary>
            protected override async Task<ACDCallDispostionCodes> GetDispositionCodes(string userId)
            {
                return await Device.stateContainer.UpdateObjectForResultOnException(async state =>
                {
                    var fixedUserId = state.Info.FixUserId(userId);
                    return await state.Xsi.GetDispositionCodes(fixedUserId);
                }, (state, ex) => Device.ExceptionProcedure(state, ex));
            }
        }

        #endregion

        #region CallHistory

        /// <summary>
        /// Call-history feature that reads the call logs through the device's current client.
        /// </summary>
        private class XsiCallHistoryFeature : XsiDevice.XsiCallHistoryFeature<HttpXsiDevice>
        {
            public XsiCallHistoryFeature(HttpXsiDevice device) : base(device) { }

            protected override async Task<Client.CallLogs> InnerFetchCallHistory()
            {
                return await Device.stateContainer.UpdateObjectForResultOnException((state => state.Xsi.GetCallLogs()), (state, ex) => Device.ExceptionProcedure(state, ex));
            }
        }
        #endregion

        #region Telephony

        /// <summary>
        /// Telephony feature: each call operation is sent to the server by the call's HostId
        /// through the current client.
        /// </summary>
        private class XsiTelephonyFeature : XsiDevice.XsiTelephonyFeature<HttpXsiDevice>
        {
            public XsiTelephonyFeature(HttpXsiDevice device) : base(device) { }

            /// <summary>
            /// A null endpoint sends an answer-endpoint object whose endpoint is null; otherwise
            /// the endpoint's LineId is sent as the device line port.
            /// </summary>
            protected override async Task InnerSetPreferredEndpoint(DialingEndpoint e)
            {
                await Device.stateContainer.UpdateObjectOnException(async state => 
                {
                    await state.Xsi.SetPreferredEndpoint(new PreferredAnswerEndpoint
                    {
                        endpoint = e != null ? new PreferredEndpoint()
                        {
                            deviceLinePort = e.LineId
                        } : null
                    });
                }, (state, ex) => Device.ExceptionProcedure(state, ex));
            }
            /// <summary>
            /// Transfers without consultation to the destination's dial string; dialingEndpoint is
            /// not used.
            /// </summary>
            public override async Task TransferBlind(Call call, PreparedNumber destination, DialingEndpoint dialingEndpoint)
            {
                await Device.stateContainer.UpdateObjectOnException(async state => 
                { 
                    await state.Xsi.BlindTransfer(call.HostId, destination.DialString);
                }, (state, ex) => {
                    return Device.ExceptionProcedure(state, ex);
                });
            }

            /// <summary>
            /// The endpoint id is split on ':' and the parts go to MakeCall. Example: "Primary:x"
            /// becomes ["Emergency", "x"], and "DR:y" becomes ["DR", "Emergency"].
            /// </summary>
            protected override async Task<Call> InnerInnerMakeCallAsync(PreparedNumber destination, DialingEndpoint dialingEndpoint, string origin = null)
            {
                var parts = dialingEndpoint.Id.Split(':');
                const string primary = @"Primary";
                const string secondary = @"Secondary";
                if (parts[0] == primary || parts[0] == secondary)
                {
                    parts[0] = @"Emergency"; //too wierd but it is how xsi API works
                }
                const string dr = @"DR";
                if (parts[0] == dr)
                {
                    parts[1] = @"Emergency";
                }
                var info = await Device.stateContainer.UpdateObjectForResultOnException(async state => await state.Xsi.MakeCall(destination.DialString, parts.Optional(0), parts.Optional(1), origin)
                   , (state, ex) =>
                   {
                       return Device.ExceptionProcedure(state, ex);
                   });
                // The call is recorded locally as an outgoing Alerting call under the id the
                // server returned, with the owner as caller and the dialled number as called
                // party.
                var call = CallHub.UpdateCall(new CallUpdateInfo(info.callId, UC.Common.CallState.Alerting) { Direction = UC.Common.CallDirection.Outgoing, Called = Device.CreateContact(new UC.Common.Contacts.ContactInfo(destination.DialString, null, null)), Caller = Device.OwnerContactInt }, UpdateCallAction.Set);
                return call;
            }

            /// <summary>
            /// Picks up a call ringing at the destination and records it locally as an incoming
            /// ConnectedInactive call under the id the server returned.
            /// </summary>
            public override async Task<Call> PickupCall(PreparedNumber destination, DialingEndpoint dialingEndpoint)
            {
                var info = await Device.stateContainer.UpdateObjectForResultOnException(
                    state => state.Xsi.DirectedCallPickup(destination.DialString),
                    (state, e) => Device.ExceptionProcedure(state, e));
                var call = CallHub.UpdateCall(new CallUpdateInfo(info.callId, UC.Common.CallState.ConnectedInactive) { Direction = UC.Common.CallDirection.Incoming }, UpdateCallAction.Set);
                return call;
            }

            /// <summary>
            /// Answers by sending Talk for the call.
            /// </summary>
            protected override async Task InnerAnswer(Call call, DialingEndpoint dialingEndpoint)
            {
                await Device.stateContainer.UpdateObjectOnException(async state => { await state.Xsi.Talk(call.HostId); },
                    (state, ex) => Device.ExceptionProcedure(state, ex));
            }

            /// <summary>
            /// If hang-up fails, the call is still removed locally before the error is rethrown, so
            /// a dead call does not stay in CallHub.
            /// </summary>
            public override async Task Hangup(Call call)
            {
                try
                {
                    await Device.stateContainer.UpdateObjectOnException(
                        async state => { await state.Xsi.Hangup(call.HostId); },
                        (state, ex) => Device.ExceptionProcedure(state, ex));
                }
                catch
                {
                    CallHub.RemoveCallByHostId(call.HostId, true);
                    throw;
                }
            }

            /// <summary>
            /// Places the call on hold on the server.
            /// </summary>
            public override async Task Hold(Call call)
            {
                await Device.stateContainer.UpdateObjectOnException(async state =>
                    {
                        await state.Xsi.Hold(call.HostId);
                    },
                    (state, ex) => Device.ExceptionProcedure(state, ex));
            }

            /// <summary>
            /// Sets a disposition code; with no call, a null call id is sent.
            /// </summary>
            public override async Task SetOutcome(string outcome, Call call = null)
            {
                await Device.stateContainer.UpdateObjectOnException(async state =>
                    {
                        await state.Xsi.SetDispositionCode(outcome, call?.HostId);
                    },
                    (state, ex) => Device.ExceptionProcedure(state, ex));
            }

            /// <summary>
            /// Resumes a held call by sending Talk. A failure that is not an XsiException is taken
            /// to mean the call is gone, so it is removed locally before rethrowing.
            /// </summary>
            protected override async Task InnerUnhold(Call call)
            {
                try
                {
                    await Device.stateContainer.UpdateObjectOnException(async state => { await state.Xsi.Talk(call.HostId); },
                        (state, ex) => Device.ExceptionProcedure(state, ex));
                }
                catch (Exception ex)
                {
                    var xsiEx = ex.FindException<XsiException>();
                    if (xsiEx == null)
                        CallHub.RemoveCallByHostId(call.HostId, true);
                    throw;
                }
            }

            /// <summary>
            /// Deflect uses the same blind-transfer request as TransferBlind.
            /// </summary>
            public override async Task Deflect(Call call, PreparedNumber destination)
            {
                await Device.stateContainer.UpdateObjectOnException(
                    async state => { await state.Xsi.BlindTransfer(call.HostId, destination.DialString); },
                    (state, ex) => Device.ExceptionProcedure(state, ex));
            }

            /// <summary>
            /// Sends DTMF digits on the call.
            /// </summary>
            public override async Task SendDigits(Call call, string digits)
            {
                await Device.stateContainer.UpdateObjectOnException(
                    async state => { await state.Xsi.TransmitDtmf(call.HostId, digits); },
                    (state, ex) => Device.ExceptionProcedure(state, ex));
            }

            /// <summary>
            /// Completes a consultative transfer between the held call and the active call.
            /// </summary>
            public override async Task TransferComplete(UC.Common.Device.Call heldcall, UC.Common.Device.Call call)
            {
                await Device.stateContainer.UpdateObjectOnException(
                    async state => { await state.Xsi.ConsultTransfer(heldcall.HostId, call.HostId); },
                    (state, ex) => Device.ExceptionProcedure(state, ex));
            }

            /// <summary>
            /// Joins the held call and the active call into a conference.
            /// </summary>
            public override async Task Conference(UC.Common.Device.Call heldcall, UC.Common.Device.Call call)
            {
                await Device.stateContainer.UpdateObjectOnException(
                    async state => { await state.Xsi.Conference(heldcall.HostId, call.HostId); },
                    (state, ex) => Device.ExceptionProcedure(state, ex));
            }

            /// <summary>
            /// RecordSuspend and RecordResume pause and resume recording for the call by its
            /// HostId.
            /// </summary>
            public override async Task RecordSuspend(UC.Common.Device.Call call)
            {
                await Device.stateContainer.UpdateObjectOnException(
                    async state => { await state.Xsi.RecordSuspend(call.HostId); },
                    (state, ex) => Device.ExceptionProcedure(state, ex));
            }

            public override async Task RecordResume(UC.Common.Device.Call call)
            {
                await Device.stateContainer.UpdateObjectOnException(
                    async state => { await state.Xsi.RecordResume(call.HostId); },
                    (state, ex) => Device.ExceptionProcedure(state, ex));
            }
        }

        #endregion

        #region BLF

        /// <summary>
        /// Busy-lamp-field and directory feature backed by the device's current client.
        /// </summary>
        private class XsiPeerFeature : XsiDevice.XsiPeerFeature<HttpXsiDevice>
        {
            public XsiPeerFeature(HttpXsiDevice device) : base(device) { }

            /// <summary>
            /// Sends the busy lamp field configuration to the server.
            /// </summary>
            protected override async Task InnerPostBusyLampField(BusyLampField blf)
            {
                await Device.stateContainer.UpdateObjectOnException(state => state.Xsi.PostBusyLampField(blf),
                    (state, ex) => Device.ExceptionProcedure(state, ex));
            }

            /// <summary>
            /// Reads the busy lamp field configuration from the server.
            /// </summary>
            protected override async Task<BusyLampField> InnerGetBusyLampField()
            {
                return await Device.stateContainer.UpdateObjectForResultOnException(
                    state => state.Xsi.GetBusyLampField(), (state, ex) => Device.ExceptionProcedure(state, ex));
            }

            /// <summary>
            /// Returns null when not signed in. The directory is chosen from the device's
            /// DirectoryMode rather than the profile, and any mode other than Enterprise or Group
            /// throws NotSupportedException.
            /// </summary>
            protected override async Task<IXsiGroup> InnerFetchPeersPage(string userId, int start, int count)
            {
                return await Device.stateContainer.UpdateObjectForResultOnException<IXsiGroup>(async state =>
                {
                    if (state == null)
                        return null;
                    var mode = Device.DirectoryMode;
                    switch (mode)
                    {
                        case DirectoryMode.Enterprise:
                        {
                            return await state.Xsi.GetEnterpriseDirectories(start, count, DictionaryUtils.CreateStringDictionaryAndAdd(XsiConstants.UserId, userId));
                        }
                        case DirectoryMode.Group:
                        {
                            return await state.Xsi.GetGroupDirectories(start, count, DictionaryUtils.CreateStringDictionaryAndAdd(XsiConstants.UserId, userId));
                        }
                        default:
                            throw new NotSupportedException(mode.ToString());
                    }
                }, (state, ex) => Device.ExceptionProcedure(state, ex), false);
            }

            /// <summary>
            /// Searches from p.Offset in fixed blocks of 50, using the filter built from p; with no
            /// state it returns null, and unsupported modes throw.
            /// </summary>
            protected override async Task<IXsiGroup> InnerSearchPeers(SearchParameters p)
            {
                return await Device.stateContainer.UpdateObjectForResultOnException<IXsiGroup>(async state =>
                {
                    if (state == null)
                        return null;
                    var mode = Device.DirectoryMode;
                    const int blockCount = 50;
                    switch (mode)
                    {
                        case DirectoryMode.Enterprise:
                        {
                            return await state.Xsi.GetEnterpriseDirectories(p.Offset, blockCount, p.ToXsiFilter());
                        }
                        case DirectoryMode.Group:
                        {
                            return await state.Xsi.GetGroupDirectories(p.Offset, blockCount, p.ToXsiFilter());
                        }
                        default:
                            throw new NotSupportedException(mode.ToString());
                    }
                }, (state, ex) => Device.ExceptionProcedure(state, ex), false);
            }

        }

        #endregion
    }

}
