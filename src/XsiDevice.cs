/*
 * Connects a telephony client to an XSI server. It keeps server event subscriptions for the own
 * user, for monitored peers and for call centers, and turns the events those subscriptions deliver
 * into call, do-not-disturb and agent updates. Events enter through EnqueueSubscription into a
 * first-in, first-out queue, and one background reader started in the constructor drains it in
 * order. Each event is matched to its registered subscription and routed either to the agent and
 * peer features or to the call hub of the own user or of a monitored peer. The features share one
 * subscription registry, wrapped in AsyncLocked, and the paths here that register or unregister do
 * so under its writer lock. Subclasses supply the server calls through the abstract members, and
 * the nested feature classes build on them.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using Device.Xsi.Client;
using UC.Common;
using UC.Common.Contacts;
using UC.Common.Core;
using UC.Common.Device;
using UC.Common.Device.Features;
using UC.Common.Device.ProfileSettings;
using UC.Common.EventArgs;
using UC.Common.Exceptions;
using UC.Common.Extensions;
using UC.Common.Localization;
using UC.Common.Logging;
using UC.Common.Misc;
using UC.Common.Preferences;
using UC.Common.Branding;
using UC.Common.Platform;
using UC.Common.Utils;
using AgentState = UC.Common.AgentState;
using XsiAgentState = Device.Xsi.Client.AgentState;
using CallState = UC.Common.CallState;
using XsiCallState = Device.Xsi.Client.CallState;
using CallCenter = UC.Common.Device.CallCenter;
using CallCenterDto = Device.Xsi.Client.CallCenter;
using Call = Device.Xsi.Client.Call;

namespace Device.Xsi
{
    /// <summary>
    ///     Base class for all XSI.
    ///     Has featuers such as peer and call data retrieval, call center retrieval, presence and call data monitoring.
    /// </summary>
    public abstract class XsiDevice : DeviceBase, IDisposable
    {
        private const string DisableDonotDisturbDigits = "*97";
        /// <summary>
        ///     A lock to make sure we are properly syncronised when we are accessing the subscription manager.
        /// </summary>
        protected readonly AsyncLocked<XsiSubscriptionManager> SubscriptionManager = new AsyncLocked<XsiSubscriptionManager>(new XsiSubscriptionManager());
        /// <summary>
        ///     The lifetime of a subscription, in seconds.
        /// </summary>
        protected const int SubscriptionExpiresIn = 3600;
        /// <summary>
        /// The time, in seconds, after which the subscription might renew.
        /// </summary>
        private const int SubscriptionRenewTimeS = 3000;
        /// <summary>
        /// Required event packages for this XSI device.
        /// </summary>
        private readonly EventPackage[] _requiredEventPackages;
        /// <summary>
        /// Required event packages only for this XSI device when when adding to the peer feature.
        /// </summary>
        private readonly EventPackage[] _requiredEventPeerPackages;
        /// <summary>
        /// Event packages for this call center.
        /// </summary>
        private static readonly EventPackage[] CallCenterEventPackages;
        /// <summary>
        /// Supported agent states.
        /// </summary>
        private static readonly XsiAgentStateInfo[] States;
        /// <summary>
        /// Agent states by their common state.
        /// </summary>
        private static readonly Dictionary<AgentState, XsiAgentStateInfo> StateMap;
        /// <summary>
        /// Maps XSI agent states to common agent states.
        /// </summary>
        private static readonly Dictionary<XsiAgentState, AgentState> XsiToXma;
        /// <summary>
        /// Queue of received subscription events.
        /// </summary>
        private readonly BlockingCollection<SubscriptionEvent> _sq = new BlockingCollection<SubscriptionEvent>(new ConcurrentQueue<SubscriptionEvent>());

        #region Features

        private readonly XsiProfileSettingsFeature _profileSettings;
        /// <summary>
        /// Runs Watch in the background. Dispose cancels it.
        /// </summary>
        private readonly RunningTask _readerTask;
        /// <summary>
        /// Set from the fetched profile in UpdateOwnerContactFromProfile and read by the peer
        /// feature as its cache key.
        /// </summary>
        private DirectoryMode _directoryMode;
        #endregion

        #region Abstract
        /// <summary>
        ///     SHOULD NOT BE USED BY END-USER.
        ///     Fetches the current calls of a user.
        /// </summary>
        /// <param name="userId">Monitored user id.</param>
        /// <returns>The calls.</returns>
        protected abstract Task<Calls> GetCalls(string userId);
        /// <summary>
        ///     SHOULD NOT BE USED BY END-USER.
        ///     Sends a call center request for the agent.
        /// </summary>
        /// <param name="cc">The call center.</param>
        /// <returns>Result if the request succeeded.</returns>
        protected abstract Task<bool> CallCenterRequest(CallCenterDto cc);
        /// <summary>
        /// Subscribes to the XSI server.
        /// </summary>
        /// <param name="hostId">Peer id.</param>
        /// <param name="ep">Event package to use.</param>
        /// <param name="isSelf">True if our own feed.</param>
        /// <returns></returns>
        protected abstract Task<Tuple<bool, Subscription>> SubscribeUser(string hostId, EventPackage ep, bool isSelf);
        /// <summary>
        /// Unsubscribes to the XSI server.
        /// </summary>
        /// <param name="item">Item fetched from the subscription server.</param>
        /// <returns>Task async.</returns>
        protected abstract Task UnsubscribeUser(XsiSubscriptionManager.SubscriptionItem item);
        /// <summary>
        ///     See <see cref="ProfileSettingSupport.IOperator.Get" />.
        /// </summary>
        protected abstract Task<object> FetchService(string name, Type responseType);
        /// <summary>
        ///     See <see cref="ProfileSettingSupport.IOperator.Put" />.
        /// </summary>
        protected abstract Task UpdateService(string name, object payload);
        /// <summary>
        ///     See <see cref="ProfileSettingSupport.IOperator.Post" />.
        /// </summary>
        protected abstract Task AddService(string xsiName, object payload);
        /// <summary>
        ///     See <see cref="ProfileSettingSupport.IOperator.Delete" />.
        /// </summary>
        protected abstract Task DeleteService(string xsiName);
        /// <summary>
        ///     Clears all subscriptions.
        /// </summary>
        /// <returns>Async task.</returns>
        protected abstract Task ClearAllSubscriptions();
        /// <summary>
        ///     Renews a subscription.
        /// </summary>
        /// <param name="item">The subscription (queried from <see cref="XsiSubscriptionManager" />).
        /// </param>
        /// <returns>The renewed subscription.</returns>
        protected abstract Task<Subscription> UpdateSubscription(XsiSubscriptionManager.SubscriptionItem item);
        #endregion

        /// <summary>
        /// Runs once, before the type is first used. ToDictionary throws on a duplicate key, so
        /// each common state and each XSI state may appear only once in the table.
        /// </summary>
        static XsiDevice()
        {
            CallCenterEventPackages = new[] { EventPackage.CallCenterMonitoring, EventPackage.CallCenterQueue };
            States = new[]
            {
                new XsiAgentStateInfo(XsiAgentState.Available, AgentState.Available, null),
                new XsiAgentStateInfo(XsiAgentState.Unavailable, AgentState.Unavailable, ""),
                new XsiAgentStateInfo(XsiAgentState.WrapUp, AgentState.WrapUp, ""),
                new XsiAgentStateInfo(XsiAgentState.SignOut, AgentState.SignOut, "")
            };
            // ChangeState indexes this map directly, so a common state outside the table throws
            // KeyNotFoundException there.
            StateMap = States.ToDictionary(s => s.State);
            XsiToXma = States.ToDictionary(s => s.XsiState, s => s.State);
        }

        /// <summary>
        /// Builds the application id sent to the server.
        /// </summary>
        /// <param name="primary">True for the primary application id.</param>
        /// <returns>The application id.</returns>
        protected static string GetApplicationId(bool primary)
        {
            // With primary true, the result is the branding user agent string, then, separated by
            // spaces, the executing assembly's version, the platform kind and the primary
            // application id, and finally " 1". The secondary form ends with the secondary id and
            // " 2".
            var appId = primary ? Preferences.Xsi.PrimaryApplicationId : Preferences.Xsi.SecondaryApplicationId;
            return Branding.Xsi.UserAgentString.Value
                   + string.Format(" {0} {1} {2}", Assembly.GetExecutingAssembly().GetName().Version, Platform.Current.Kind, appId)
                   + string.Format(" {0}", primary ? 1 : 2);
        }

        /// <summary>
        ///     Common ctro for all XSI devices.
        /// </summary>
        /// <param name="type"><see cref="DeviceType" />.</param>
        protected XsiDevice(DeviceType type)
            : base(type)
        {
            // On mobile platforms none of the required packages are subscribed, so both arrays are
            // left empty.
            if (!Platform.Current.IsMobile())
            {
                var required = new List<EventPackage>();
                required.AddRange(new[] { EventPackage.DoNotDisturb, EventPackage.CallForwardingAlways, EventPackage.VoiceMailMessageSummary });
                if (UcEnvironment.IsCallCenterEnabled)
                    required.Add(EventPackage.CallCenterAgent);
                _requiredEventPackages = required.ToArray();

                var requiredPeer = new List<EventPackage> { EventPackage.DoNotDisturb };
                if (UcEnvironment.IsCallCenterEnabled)
                    requiredPeer.Add(EventPackage.CallCenterAgent);
                _requiredEventPeerPackages = requiredPeer.ToArray();
            }
            else
            {
                _requiredEventPackages = new EventPackage[0];
                _requiredEventPeerPackages = new EventPackage[0];
            }
            _profileSettings = new XsiProfileSettingsFeature(this);
            // The queue already exists at this point because field initializers run before the
            // constructor body. Events queued from now on are handled by Watch.
            _readerTask = RunningTask.Start(Watch);
        }

        /// <summary>
        ///     Get an individual feature, if supported.
        /// </summary>
        /// <param name="type">Feature type.</param>
        /// <returns>The matching interface.</returns>
        public override IFeature GetFeature(FeatureType type)
        {
            // This base implementation serves only profile settings; every other feature type
            // yields null.
            switch (type)
            {
                case FeatureType.ProfileSettings:   return _profileSettings;
                default:                return null;
            }
        }

        /// <summary>
        /// Directory mode that determines how to use the directory information.
        /// </summary>
        protected DirectoryMode DirectoryMode
        {
            get { return _directoryMode; }
            private set { _directoryMode = value; }
        }

        /// <summary>
        /// Common unload for all XSI devices.
        /// </summary>
        /// <param name="reset">True if resetting.</param>
        /// <returns></returns>
        protected override async Task InnerUnload(bool reset)
        {
            // Because DropConnection sits in a finally block, the device ends on hook and not
            // ready even when clearing the server subscriptions throws. That exception still
            // propagates after DropConnection completes.
            try
            {
                await ClearAllSubscriptions();
            }
            finally
            {
                await DropConnection(HookState.OnHook);
            }
        }

        /// <summary>
        /// Erases the stored password.
        /// </summary>
        protected void ErasePassword()
        {
            Preferences.Default.SetEncryptedString("xsi.password", string.Empty, "ENCRYPTION_KEY_PLACEHOLDER");
        }

        /// <summary>
        ///     Hang up the device.
        /// </summary>
        /// <param name="hookState">Final <see cref="HookState" />.</param>
        protected virtual Task DropConnection(HookState hookState)
        {
            // The device is marked not ready before the telephony feature's hook state is set to
            // the requested value.
            IsReady = false;
            this.TelephonyFeature().HookState = hookState;
            return Task.CompletedTask;
        }

        /// <summary>
        /// Renews the subscriptions.
        /// </summary>
        /// <returns></returns>
        protected async Task UpdateSubscriptions()
        {
            Logger.Trace("Updating subscriptions..");
            // The scan holds only the reader lock and copies out the items at least
            // SubscriptionRenewTimeS (3000) seconds old. A subscription created 2999 seconds ago
            // is left for a later call. Each renewal below takes the writer lock separately, so
            // other registry users can run between renewals.
            var subscriptions = await SubscriptionManager.ReaderLockForResult(mgr => Task.FromResult(mgr.GetItems(z => z.SecondsSinceCreated >= SubscriptionRenewTimeS)));
            if (!subscriptions.Any())
            {
                Logger.Debug("No subscription to update.");
                return;
            }
            foreach (var item in subscriptions)
            {
                // The writer lock stays held across the server call, so mgr.Update swaps the old
                // id for the new one without another caller seeing the stale entry in between.
                await SubscriptionManager.WriterLock(async mgr =>
                {
                    try
                    {
                        Logger.Debug($"Updating subscription: '{item.EventPackage}'[{item.SubscriptionId}].");
                        var sub = await UpdateSubscription(item);
                        Logger.Debug($"Updated subscription: '{item.EventPackage}'[{item.SubscriptionId}].");
                        // The registry entry keeps its host, package and self flag; only its id
                        // changes, to the one the server returned.
                        mgr.Update(item.SubscriptionId, sub.subscriptionId);
                    }
                    catch (Exception e)
                    {
                        // FindException searches the caught exception for an XsiException. Only a
                        // message containing this code leads to a re-subscribe. Any other failure
                        // is caught with no further action, so the item stays registered under its
                        // old id and still matches the age filter on the next scan.
                        var xp = e.FindException<XsiException>();
                        if (xp != null && xp.Message.Contains("27049", StringComparison.OrdinalIgnoreCase))
                        {
                            // Either the subscription doesn't exist or the subscription
                            // id doesn't match the subscription id on the request.
                            // We need to re-subscribe, again.
                            try
                            {
                                Logger.Debug($"Subscription '{item.EventPackage}'[{item.SubscriptionId}] is not exist. Re-subscribing..");
                                // Runs under the writer lock already held by this loop, so
                                // ResetSubscription works on mgr directly instead of locking
                                // again.
                                await ResetSubscription(mgr, item.SubscriptionId);
                                Logger.Debug($"Subscription '{item.EventPackage}'[{item.SubscriptionId}] re-subscribed.");
                            }
                            catch (Exception e2)
                            {
                                // A failed re-subscribe is only logged. By then ResetSubscription
                                // has already removed the old entry in its finally block.
                                Logger.Warning($"Failed to re-subscribe '{item.EventPackage}'[{item.SubscriptionId}]: {e2.Message}.");
                            }
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Re-subscribes an existing suvbscription
        /// </summary>
        /// <param name="mgr"><see cref="XsiSubscriptionManager"/>.</param>
        /// <param name="oldSubscriptionId">Old subscription id. (may be disposed already).</param>
        /// <returns></returns>
        protected async Task ResetSubscription(XsiSubscriptionManager mgr, string oldSubscriptionId)
        {
            // If the id is no longer registered, the method returns without any server request.
            // This happens, for example, when an unmonitor removed the entry before a termination
            // event for it was handled.
            var item = mgr.GetItemById(oldSubscriptionId);
            if (item == null)
                return;
            try
            {
                // The new subscription reuses the old entry's host, package and self flag.
                var result = await SubscribeUser(item.HostId, item.EventPackage, item.IsSelf);
                if (result.Item2 == null)
                    return;
                // The new entry is registered before the finally block removes the old id, so the
                // host and package stay present in the registry throughout the swap.
                mgr.Register(result.Item2.subscriptionId, item.EventPackage, item.HostId, item.IsSelf);
            }
            finally
            {
                // The old entry is removed in every case, including when SubscribeUser throws or
                // returns no subscription. In those cases the host loses that package until
                // something subscribes it again.
                mgr.Unregister(oldSubscriptionId);
            }
        }

        /// <summary>
        ///     Updates the owner contacts and the directory mode from the fetched profile.
        /// </summary>
        /// <param name="profile">Fetched profile.</param>
        /// <param name="info">Startupinfo.</param>
        protected void UpdateOwnerContactFromProfile(Profile profile, XsiStartupInfo info)
        {
            // PeerCacheKey reads this value, so changing the profile's directory mode also changes
            // the peer cache key.
            DirectoryMode = profile.DirectoryMode;
            // The internal contact carries the internal number together with the email and
            // department from the startup info. The external contact below has only the external
            // number and the owner name.
            OwnerContactInt = CreateContact(new ContactInfo(info.InternalTel, info.OwnerName)
            {
                InternalInfo = new ContactInfo.InternalContactInfo
                {
                    Email = info.Info.Email,
                    Department = info.Info.Department
                }
            });
            OwnerContactExt = CreateContact(new ContactInfo(info.ExternalTel, info.OwnerName));
        }

        /// <summary>
        /// Queues a received subscription event for processing.
        /// </summary>
        /// <param name="e">Event.</param>
        protected void EnqueueSubscription(SubscriptionEvent e)
        {
            // After Dispose has completed adding, events are discarded here instead of queued.
            if (!_sq.IsAddingCompleted)
            {
                _sq.TryAdd(e);
            }
        }

        /// <summary>
        /// Agent feature that handles XSI agent events.
        /// </summary>
        internal interface IXsiAgentFeature
        {
            /// <summary>
            /// HandleAgentEvent reaches the agent feature through this interface, so routing works
            /// without knowing the feature's generic type.
            /// </summary>
            void HandleJoinEvent(ACDAgentJoinUpdateEvent aaj);
            void HandleCallCenterMonitoringEvent(string itemHostId, CallCenterMonitoringEvent ccme);
            void HandleAgentStateEvent(AgentStateEvent ase);
        }

        /// <summary>
        /// Peer feature that handles XSI agent events of peers.
        /// </summary>
        internal interface IXsiPeerFeature
        {
            /// <summary>
            /// The peer side of the same routing. HandleAgentEvent passes each agent event along
            /// with the host id of the subscription it arrived on.
            /// </summary>
            void HandleAgentSubscriptionEvent(string hostId, AgentSubscriptionEvent ase);
            void HandleAgentStateEvent(string hostId, AgentStateEvent ase);
        }

        /// <summary>
        /// Telephony feature that exposes its call hub.
        /// </summary>
        protected interface IXsiTelephonyFeature
        {
            /// <summary>
            /// Lets InnerAssignAsync reach the own user's call hub, through the explicit
            /// implementation in XsiTelephonyFeature.
            /// </summary>
            CallHub CallHub { get; }
        }

        /// <summary>
        /// XSI agent feautre/
        /// </summary>
        /// <typeparam name="T">Base XSI type.</typeparam>
        protected abstract class XsiAgentFeature<T> : AgentFeature<T>, IXsiAgentFeature
            where T : XsiDevice
        {
            /// <summary>
            /// Joined state per call center.
            /// </summary>
            private readonly ConcurrentDictionary<string, bool> _states;

            /// <summary>
            /// The last agent call center settings.
            /// </summary>
            private CallCenterDto _lastCc;
            /// <summary>
            /// Startup info.
            /// </summary>
            private XsiStartupInfo _si;
            /// <summary>
            /// The supervisors previously fetched.
            /// </summary>
            private Supervisors _supervisors;

            /// <summary>
            /// Ctor.
            /// </summary>
            /// <param name="p">Parent.</param>
            protected XsiAgentFeature(T p)
                : base(p)
            {
                // Keyed by call center id. It is written by InnerJoin, by join events and by the
                // first InnerMonitor of a center, and read whenever availability is reported.
                _states = new ConcurrentDictionary<string, bool>();
            }

            /// <summary>
            /// Gets the user info.
            /// </summary>
            /// <param name="userId">User id regardless of ACD.</param>
            /// <returns>Matching user, if aplicable.</returns>
            protected abstract Task<UserAdditionalEnterpriseGroupDetails> GetUser(string userId);

            /// <summary>
            /// Gets the ACD DNIS for the user.
            /// </summary>
            /// <param name="userId">User id.</param>
            /// <returns>Async task, result.</returns>
            protected abstract Task<ACDDNIS> GetAcdDnis(string userId);

            /// <summary>
            /// Fetches disposition codes of this agent. Might not succeed and return null.
            /// </summary>
            /// <param name="userId">Agent service user id.</param>
            /// <returns>Async task.</returns>
            protected abstract Task<ACDCallDispostionCodes> GetDispositionCodes(string userId);

            // xsi only.
            internal void Update(CallCenterDto cc, XsiStartupInfo si, ACDAgentUnavailableCodes breakReasons = null, Supervisors supervisors = null)
            {
                // All three stored values are replaced together. FetchCallCenters and
                // ConvertCallCenter read them later, so no call center list is available before
                // the first Update.
                _supervisors = supervisors;
                _lastCc = cc;
                _si = si;

                // The outgoing number id is set only when the server reports that outgoing calls
                // use a call center number and also names the DNIS. Otherwise the previously set
                // id is left unchanged.
                if (_lastCc.makeOutgoingCallsAsCallCenter && _lastCc.outgoingCallDNIS != null)
                {
                    // Supplement unique id.
                    OutgoingNumberId = XsiOutgoingNumber.CreateId(si.FixUserId(_lastCc.outgoingCallDNIS.serviceUserId), _lastCc.outgoingCallDNIS.name);
                }
                // A missing list of unavailable codes gives an empty set of break reasons, never
                // null.
                BreakReasons = breakReasons != null ? breakReasons.ToBreakReasons().Cast<BreakReasonInfo>().ToArray() : new BreakReasonInfo[0];
                // An agent state absent from XsiToXma becomes default(AgentState), paired with the
                // server's unavailable code.
                AgentState = new AgentStatePair(XsiDevice.XsiToXma.GetValueOrDefault(_lastCc.agentACDState), _lastCc.agentUnavailableCode);
            }

            /// <summary>
            /// Fetch call centers and manage them (fetched, not so much subscription for events).
            /// For each queue, please call <see cref="Monitor"/> or <see cref="Unmonitor"/> on the <see cref="CallCenter"/> type.
            /// </summary>
            /// <returns>
            /// <see cref="Task" />.
            /// </returns>
            public override async Task<CallCenter[]> FetchCallCenters()
            {
                // Before the first Update there is nothing to convert, so the result is empty.
                if (_lastCc == null)
                    return new CallCenter[0];
                // Call centers are converted concurrently, and each conversion makes three server
                // requests of its own.
                var ccsGot
                    = await Task.WhenAll(_lastCc.callCenterList.Select(cc => ConvertCallCenter(cc)));
                return ccsGot.Cast<CallCenter>().Where(c => c != null).ToArray();
            }

            /// <summary>
            /// See base <see cref="AgentFeature.SupportedAgentStates"/>.
            /// </summary>
            public override AgentStateInfo[] SupportedAgentStates => XsiDevice.States.Cast<AgentStateInfo>().ToArray();

            /// <summary>
            /// Converts a Xsi call center information object into a call center class.
            /// </summary>
            /// <param name="cc"><see cref="CallCenterDetails"/>.</param>
            /// <returns><see cref="XsiCallCenter"/>.</returns>
            /// <remarks>
            /// The function also fetches agent information, including external phone number,
            /// department, email, name and surname.
            /// It also tries to fetch the ACD DNIS. However, the operation sometimes fails due
            /// to xsp configuration issues, hence we tolerate and bypass this failure silently.
            /// </remarks>
            private async Task<XsiCallCenter> ConvertCallCenter(CallCenterDetails cc)
            {
                // All three requests start before any is awaited, so they run concurrently. Each
                // task's Exception is checked afterwards, so one failure does not abort the whole
                // conversion.
                var dispositionCodesTask = GetDispositionCodes(cc.serviceUserId);
                var dnisTask = GetAcdDnis(cc.serviceUserId);
                var userRawTask = GetUser(cc.serviceUserId);
                // The service user id serves as the display name when the user lookup fails or
                // returns nothing.
                string ownName = cc.serviceUserId;
                await Task.WhenAll(
                    TaskUtils.WaitSilent(() => dispositionCodesTask),
                    TaskUtils.WaitSilent(() => dnisTask),
                    TaskUtils.WaitSilent(() => userRawTask));
                UserAdditionalEnterpriseGroupDetails result = null;
                if (userRawTask.Exception == null)
                    result = userRawTask.Result;
                if (result != null)
                {
                    // Names are HTML-decoded before FixBrokenChars. For example, firstName "Ann"
                    // and lastName "O&#39;Neil" are joined as "Ann O'Neil".
                    var first = HttpUtility.HtmlDecode(result.firstName).FixBrokenChars();
                    var last = HttpUtility.HtmlDecode(result.lastName).FixBrokenChars();
                    ownName = string.Join(" ", first, last);
                }
                // Result is read only when the task finished without an exception. Otherwise a
                // warning is logged and null is used, so a call center can exist without
                // disposition codes or a DNIS.
                var dispositionCodes = dispositionCodesTask.Exception.IfNullOrDefault(e => dispositionCodesTask.Result, e =>
                {
                    Logger.Warning("Could not get dispotion codes: " + e.Message);
                    return null;
                });
                var dnisResult = dnisTask.Exception.IfNullOrDefault(e => dnisTask.Result, e =>
                {
                    Logger.Warning("Could not get DNIS: " + e.Message);
                    return null;
                });
                // Supervisors come from the list passed to the last Update, restricted to entries
                // for this service user id and flattened. When no list was stored, the result is
                // an empty array.
                var supervisors = _supervisors?.callCenters.Where(z => z.serviceUserID == cc.serviceUserId).SelectMany(k=>k.supervisorList).ToArray();
                if (supervisors==null)
                    supervisors= new UserDetailInfo[0];
                // The call center id is the service user id after FixUserId. Subscriptions and
                // _states use this id as the host key.
                return new XsiCallCenter(this, _si.FixUserId(cc.serviceUserId), ownName, cc, supervisors, dispositionCodes, dnisResult);
            }

            /// <summary>
            /// Implements Unmonitor. Override with base.InnerUnmonitor after your implementation.
            /// </summary>
            /// <param name="c">Call center to unmonitor.</param>
            /// <returns>To be awaited.</returns>
            protected override async Task InnerUnmonitor(CallCenter c)
            {
                Logger.Trace("Unmonitoring callcenter " + c.VerboseDescription());
                var xsic = (XsiCallCenter)c;
                // This center's non-self entries are unregistered inside the writer lock before
                // any server call. Events that still arrive for them are then not found, and
                // InnerAssignAsync drops them.
                var items = await ((XsiDevice)Device).SubscriptionManager.WriterLockForResult(mgr =>
                {
                    var ritems = mgr.GetItems(z => !z.IsSelf && z.HostId == xsic.Id);
                    foreach (var item in ritems)
                    {
                        mgr.Unregister(item.SubscriptionId);
                    }
                    return Task.FromResult(ritems);
                }, true);
                // The server unsubscribes run concurrently outside the lock. Each failure is
                // logged and stops neither the other calls nor the removal already done.
                await Task.WhenAll(items.Select(async d =>
                {
                    try
                    {
                        await ((XsiDevice)Device).UnsubscribeUser(d);
                    }
                    catch (Exception e)
                    {
                        Logger.Error(e.Message);
                    }
                }).ToArray());
            }

            /// <summary>
            /// Implements Monitor. Override with base.InnerMonitor after your implementation.
            /// </summary>
            /// <param name="c">Call center to monitor.</param>
            /// <returns>To be awaited.</returns>
            protected override async Task InnerMonitor(CallCenter c)
            {
                Logger.Trace("Monitoring Callcenter " + c.VerboseDescription());
                var xsic = (XsiCallCenter)c;
                // Both call center packages are subscribed concurrently, and each acquires the
                // writer lock separately.
                var items = await Task.WhenAll(XsiDevice.CallCenterEventPackages.Select(ep => SubscribeItem(xsic, ep)));
                if(items.Any())
                {
                    // Availability is raised only when every subscription succeeded. GetOrAdd
                    // keeps a state already known from a join or an earlier report, and falls back
                    // to the DTO's available flag only for a center seen for the first time.
                    if(items.All(z=>z))
                        RaiseCallCenterInfo(new CallCenterInfoEventArgs(xsic.Id, Bundle.FromDictionary(new Dictionary<string, object>{{ BundleKeys.Available, _states.GetOrAdd(xsic.Id, xsic.CallCenterDetailsDto.available) }})));
                }
            }

            /// <summary>
            /// Subscribe a call center to a package.
            /// </summary>
            /// <param name="xsic">Expected to be a XSI call center.</param>
            /// <param name="package">Package to subscribe to.</param>
            /// <returns>true/false whether the package is subscribed.</returns>
            private async Task<bool> SubscribeItem(XsiCallCenter xsic, EventPackage package)
            {
                // The whole check-and-subscribe runs under the writer lock, so two concurrent
                // monitors of the same center and package end in a single server subscription.
                return await ((XsiDevice)Device).SubscriptionManager.WriterLockForResult(mgr => SubscribeUser(mgr, xsic, package));
            }

            private async Task<bool> SubscribeUser(XsiSubscriptionManager mgr, CallCenter c, EventPackage ep)
            {
                // The existing-entry check matches host id and package but not the self flag. An
                // existing entry counts as success without a server call.
                var item = mgr.GetItems(i => i.HostId == c.Id).FirstOrDefault(i => i.EventPackage == ep);
                if (item != null)
                    return true;
                var res = await ((XsiDevice) Device).SubscribeUser(c.Id, ep, false);
                if (res.Item1)
                    mgr.Register(res.Item2.subscriptionId, ep, c.Id, false);
                return res.Item1;
            }

            public override async Task SetOutgoingNumber(OutgoingNumber outgoingNumber)
            {
                // A null number is allowed and means the default. The request then turns
                // call-center outgoing calls off and leaves the DNIS unspecified.
                var ox = (XsiOutgoingNumber)outgoingNumber;
                var isDefined = ox != null;
                DNISKey k=null;
                if (isDefined)
                {
                    var xsc = (XsiCallCenter)ox.CallCenter;
                    // The DNIS key pairs the name returned by FixName with the id of the call
                    // center that owns the number.
                    k = new DNISKey
                    {
                        name = XsiOutgoingNumber.FixName(ox.Dto.name),
                        serviceUserId = xsc.Id
                    };
                }
                // The Specified flags tell the server which fields of this partial request to
                // apply. Here the unavailable code is marked as not sent.
                var result = await ((XsiDevice)Device).CallCenterRequest(new CallCenterDto
                {
                    agentUnavailableCodeSpecified = false,
                    makeOutgoingCallsAsCallCenter = isDefined,
                    makeOutgoingCallsAsCallCenterSpecified = true,
                    outgoingCallDNISSpecified = isDefined,
                    outgoingCallDNIS = k
                });
                // The local id changes only after the server accepts the request, so a refused
                // request keeps the previous outgoing number. A null number sets the id to null.
                if (result)
                {
                    OutgoingNumberId = ox?.Id;
                }
            }

            /// <summary>
            /// Default outgoing number.
            /// </summary>
            /// <returns>async task.</returns>
            public override Task SetDefaultOutgoingNumber()
            {
                return SetOutgoingNumber(null);
            }

            /// <summary>
            /// See base <see cref="AgentFeature.Join"/>.
            /// </summary>
            /// <param name="callCenter">Call center to join.</param>
            public override Task Join(CallCenter callCenter)
            {
                return InnerJoin(callCenter, true);
            }

            /// <summary>
            /// See base <see cref="AgentFeature.Unjoin"/>.
            /// </summary>
            /// <param name="callCenter">Call center to unjoin.</param>
            public override Task Unjoin(CallCenter callCenter)
            {
                return InnerJoin(callCenter, false);
            }

            private async Task InnerJoin(CallCenter i, bool isJoin = true)
            {
                // A null call center is ignored without sending any request.
                if (i == null)
                {
                    return;
                }
                var center = (XsiCallCenter)i;
                Logger.Trace($"{nameof(InnerJoin)} {center.VerboseDescription()}");
                // If the server refuses, the method returns before _states changes or any event is
                // raised.
                if (
                    !await
                        ((XsiDevice) Device).CallCenterRequest(new CallCenterDto
                        {
                            agentUnavailableCodeSpecified = false,
                            callCenterList = new[]
                            {
                                new CallCenterDetails
                                {
                                    serviceUserId = center.Id,
                                    available = isJoin,
                                    availableSpecified = true
                                }
                            }
                        })) return;
                // The new state is recorded and then reported as the Available value for this
                // center.
                _states[center.Id] = isJoin;
                RaiseCallCenterInfo(new CallCenterInfoEventArgs(center.Id, Bundle.FromDictionary(
                    new Dictionary<string, object>
                    {{BundleKeys.Available, _states[center.Id]}})));
            }

            /// <summary>
            /// See base <see cref="AgentFeature.ChangeState(AgentStatePair)"/>.
            /// </summary>
            /// <param name="agentState">Agent statepair.</param>
            public override Task ChangeState(AgentStatePair agentState)
            {
                // Throws KeyNotFoundException for any common state outside the four in States.
                var state = XsiDevice.StateMap[agentState.AgentState];
                XsiBreakReasonInfo info = null;
                // A break reason id must match the code of one of the current BreakReasons.
                // Otherwise First throws InvalidOperationException before any request is sent.
                if (agentState.BreakReasonId != null)
                {
                    info =
                        BreakReasons.ToEnumerableWithNullCheck()
                            .Cast<XsiBreakReasonInfo>()
                            .First(i => i.Dto.code == agentState.BreakReasonId);
                }
                // The request's Task<bool> is returned as a plain Task, so the caller does not see
                // whether the server accepted the change.
                return ((XsiDevice)Device).CallCenterRequest(
                    new CallCenterDto
                    {
                        agentACDState = state.XsiState,
                        agentACDStateSpecified = true,
                        agentUnavailableCode = info?.Dto.code,
                        agentUnavailableCodeSpecified =  info!=null
                    });
            }


            /// <summary>
            /// Handles a call center monitoring event.
            /// </summary>
            /// <param name="id">Internal id (not service user id) that was sent to the query/monitoring.</param>
            /// <param name="ccme">The data.</param>
            public void HandleCallCenterMonitoringEvent(string id, CallCenterMonitoringEvent ccme)
            {
                // Some statistics are wrapped values read through .value, while others are plain
                // counts. The id is the host id of the subscription the event arrived on.
                var ccmes = ccme.monitoringStatus;
                var info = Bundle.FromDictionary(new Dictionary<string, object>
                {
                    { BundleKeys.AverageHandlingTime, ccmes.averageHandlingTime.value },
                    { BundleKeys.AverageSpeedOfAnswer, ccmes.averageSpeedOfAnswer.value },
                    { BundleKeys.LongestWaitTime, ccmes.longestWaitTime.value},
                    { BundleKeys.ExpectedWaitTime, ccmes.expectedWaitTime.value},
                    { BundleKeys.NumAgentsAssigned, ccmes.numAgentsAssigned},
                    { BundleKeys.NumAgentsStaffed, ccmes.numAgentsStaffed},
                    { BundleKeys.NumAgentsStaffedIdle, ccmes.numStaffedAgentsIdle},
                    { BundleKeys.NumAgentsStaffedUnavailable, ccmes.numStaffedAgentsUnavailable},
                    { BundleKeys.NumCallsInQueue, ccmes.numCallsInQueue.value}
                });
                RaiseCallCenterInfo(new CallCenterInfoEventArgs(id, info));
            }

            /// <summary>
            /// Handles an agent state event.
            /// </summary>
            /// <param name="ase">Data.</param>
            public void HandleAgentStateEvent(AgentStateEvent ase)
            {
                // Uses the same mapping as Update, so an unknown XSI state gives
                // default(AgentState).
                AgentState = new AgentStatePair(XsiDevice.XsiToXma.GetValueOrDefault(ase.agentStateInfo.state), ase.agentStateInfo.unavailableCode);
            }

            /// <summary>
            /// Handles a join event.
            /// </summary>
            /// <param name="aaj">Data.</param>
            public void HandleJoinEvent(ACDAgentJoinUpdateEvent aaj)
            {
                // The ACD user id from the event is both the _states key and the id in the raised
                // info.
                var id = aaj.ccAgentJoinUpdateData.joinInfo.acdUserId;
                // Any non-null joined value counts as joined; only a missing value counts as not
                // joined.
                var isJoined = !(aaj.ccAgentJoinUpdateData.joinInfo.joined == null);
                _states[id] = isJoined;
                RaiseCallCenterInfo(new CallCenterInfoEventArgs(id, Bundle.FromDictionary(new Dictionary<string, object> { { BundleKeys.Available, isJoined } })));
            }
        }

        /// <summary>
        /// Adapts the device to ProfileSettingSupport. Each mapping performs its Get or Set through
        /// the IOperator methods here, which forward to the device's abstract service calls.
        /// </summary>
        private class XsiProfileSettingsFeature : Feature<XsiDevice>, IProfileSettingsFeature, ProfileSettingSupport.IOperator
        {
            public XsiProfileSettingsFeature(XsiDevice c)
                : base(c)
            {
            }

            public Task<IProfileSetting> FetchSetting(Type settingType)
            {
                // First throws InvalidOperationException when no mapping has this type.
                return ProfileSettingSupport.Mappings.First(c => c.XsiType == settingType).Get(this);
            }

            public async Task<IProfileSetting[]> FetchSettings()
            {
                // Names from the branding exclusion list are compared case-insensitively.
                var excludedSettingsList = Branding.Xsi.ExcludeCallSettingsStringArray.Value.ToSet(StringComparer.OrdinalIgnoreCase);
                var bag = new ConcurrentBag<IProfileSetting>();
                await Task.WhenAll(ProfileSettingSupport.Mappings.Where( z=>
                    {
                        var name = z.XsiType.Name;
                        // A mapping is skipped when the list holds its type name, or that name
                        // without a trailing "setting". For a type named FooSetting, either
                        // "FooSetting" or "foo" excludes it.
                        var nameS = name.StripSuffix("setting", StringComparison.OrdinalIgnoreCase);
                        return !(excludedSettingsList.Contains(name) || excludedSettingsList.Contains(nameS));
                    }).Select(z=>TaskUtils.WaitSilent(async ()=>
                {
                    // All fetches run concurrently. A fetch that fails adds nothing to the bag, so
                    // the result holds only the settings that could be read, in no fixed order.
                    var obj = await z.Get(this);
                    bag.Add(obj);
                })));
                return bag.ToArray();
            }

            public Task UpdateSetting(IProfileSetting callSetting)
            {
                // The mapping is looked up by the setting's runtime type; a type with no mapping
                // throws KeyNotFoundException.
                return ProfileSettingSupport.MappingsByXsiType[callSetting.GetType()].Set(this, callSetting);
            }

            public Task Delete(string xsiName)
            {
                return Device.DeleteService(xsiName);
            }

            public Task Post(string xsiName, object payload)
            {
                return Device.AddService(xsiName, payload);
            }

            public Task<object> Get(string name, Type responseType)
            {
                return Device.FetchService(name, responseType);
            }

            public Task Put(string name, object payload)
            {
                return Device.UpdateService(name, payload);
            }
        }

        #region Features implementation
        /// <summary>
        ///     XSI <see cref="ICallHistoryFeature" />.
        ///     Please override <see cref="InnerFetchCallHistory" />.
        /// </summary>
        protected abstract class XsiCallHistoryFeature<T> : Feature<T>, ICallHistoryFeature
            where T : XsiDevice
        {
            private readonly XsiDevice _device;

            protected XsiCallHistoryFeature(T device)
                : base(device)
            {
                _device = device;
            }

            /// <summary>
            ///     Fetches the raw call logs.
            /// </summary>
            /// <returns>
            ///     <see cref="Task" />.
            /// </returns>
            protected abstract Task<CallLogs> InnerFetchCallHistory();

            /// <summary>
            /// Fetches the call history (missed, placed and received).
            /// </summary>
            /// <returns>
            /// <see cref="CallHistoryItem" />[].
            /// </returns>
            public async Task<CallHistoryItem[]> FetchCallHistory()
            {
                var callLogs = await InnerFetchCallHistory();

                // A null response from the subclass yields an empty history.
                if (callLogs == null)
                {
                    return new CallHistoryItem[0];
                }

                var items = new List<CallHistoryItem>();

                // The delegate takes the name first and the number second, while ContactInfo takes
                // the number first, so the CallHistoryItem factories must call it name first.
                Func<string, string, Contact> cf = (name, number) =>_device.CreateContact(new ContactInfo(number, name));

                // A category may have no entries, in which case its null list is skipped. The
                // result lists missed items, then placed, then received.
                var itemsMissed = callLogs.missed.callLogsEntry?.Select(entry => CallHistoryItem.CreateMissed(cf, entry));
                var itemsPlaced = callLogs.placed.callLogsEntry?.Select(entry => CallHistoryItem.CreatePlaced(cf, entry));
                var itemsReceived = callLogs.received.callLogsEntry?.Select(entry => CallHistoryItem.CreateReceived(cf, entry));

                if (itemsMissed != null) items.AddRange(itemsMissed);
                if (itemsPlaced != null) items.AddRange(itemsPlaced);
                if (itemsReceived != null) items.AddRange(itemsReceived);

                return items.ToArray();
            }
        }

        /// <summary>
        /// XSI telephony feature.
        /// </summary>
        /// <typeparam name="T">Base XSI type.</typeparam>
        protected abstract class XsiTelephonyFeature<T> : TelephonyFeature<T>, IXsiTelephonyFeature
            where T : XsiDevice
        {
            /// <summary>
            /// Whether setting the preferred endpoint succeeded, per line id.
            /// </summary>
            private readonly ConcurrentDictionary<string, bool> _endpointStates = new ConcurrentDictionary<string, bool>(StringComparer.OrdinalIgnoreCase);

            /// <summary>
            /// Sets the preferred endpoint on the server.
            /// </summary>
            /// <param name="dialingEndpoint">Endpoint.</param>
            /// <returns>Async task.</returns>
            protected abstract Task InnerSetPreferredEndpoint(DialingEndpoint dialingEndpoint);

            /// <summary>
            /// Places a call on the server.
            /// </summary>
            /// <returns>The call.</returns>
            protected abstract Task<UC.Common.Device.Call> InnerInnerMakeCallAsync(PreparedNumber destination, DialingEndpoint dialingEndpoint, string origin = null);

            protected XsiTelephonyFeature(T device)
                : base(device)
            {
            }

            public override async Task SetPreferredEndpoint(DialingEndpoint e = null)
            {
                // The outcome is recorded in the finally block, so a failure is stored as false
                // before the exception is rethrown to the caller. A null endpoint is still sent to
                // the server but never recorded.
                var succeeded = true;
                try
                {
                    await InnerSetPreferredEndpoint(e);
                }
                catch
                {
                    succeeded = false;
                    throw;
                }
                finally
                {
                    if (e != null)
                        _endpointStates[e.LineId] = succeeded;
                }
            }

            protected override async Task<UC.Common.Device.Call> InnerMakeCallAsync(PreparedNumber destination, DialingEndpoint dialingEndpoint, string origin = null)
            {
                try
                {
                    return await InnerInnerMakeCallAsync(destination, dialingEndpoint, origin);
                }
                catch (Exception)
                {
                    // With a delay of zero or less, the first failure propagates unchanged.
                    if (Branding.Xsi.MakeCallRetryDelayMilliseconds.Value <= 0)
                        throw;
                    // Otherwise exactly one retry follows. With a delay of 500, the call waits 500
                    // milliseconds and tries again, and any exception from that second attempt
                    // propagates.
                    await Task.Delay(Branding.Xsi.MakeCallRetryDelayMilliseconds.Value);
                    return await InnerInnerMakeCallAsync(destination, dialingEndpoint, origin);
                }
            }

            public override Task<UC.Common.Device.Call> FeatureCall(PreparedNumber destination, DialingEndpoint dialingEndpoint)
            {
                // Feature calls take the same retry path, without an origin.
                return InnerMakeCallAsync(destination, dialingEndpoint);
            }

            public override UC.Common.Device.Call CreateCall(CallUpdateInfo info)
            {
                // Whether sending DTMF is allowed is read from branding each time a call object is
                // created.
                return new XsiCall(this, info, Branding.Xsi.AllowSendDtmfAction.Value);
            }

            CallHub IXsiTelephonyFeature.CallHub
            {
                get { return base.CallHub; }
            }
        }

        /// <summary>
        /// XSI peer feature.
        /// </summary>
        /// <typeparam name="T">Base XSI type.</typeparam>
        protected abstract class XsiPeerFeature<T> : PeerFeature<T>, IXsiPeerFeature where T : XsiDevice
        {
            /// <summary>
            /// One queued subscribe request. The consumer sets Package from IsStatic; the requester
            /// does not choose it.
            /// </summary>
            private class MonitoringRequest
            {
                /// <summary>
                /// Monitored Id.
                /// </summary>
                public string Target { get; set; }
                /// <summary>
                /// Indicator that if the sender is the device itself.
                /// </summary>
                public bool IsSelf { get; set; }
                /// <summary>
                /// The package to monitor.
                /// </summary>
                public EventPackage Package { get; set; }
                /// <summary>
                /// Completion source to notify the requester.
                /// </summary>
                public TaskCompletionSource<MonitorResult> CompletionSource { get; set; }
                /// <summary>
                /// True if the monitored peer is static.
                /// </summary>
                public bool IsStatic { get; set; }
            }
            /// <summary>
            /// Requests from InnerMonitorPeer wait here until the single consumer takes them, so
            /// peer subscriptions are made one at a time, in arrival order.
            /// </summary>
            private readonly BlockingCollection<MonitoringRequest> _inmq;
            private readonly RunningTask _consumer;
            private const int BatchSize = 100;

            protected abstract Task InnerPostBusyLampField(BusyLampField blf);
            protected abstract Task<BusyLampField> InnerGetBusyLampField();
            protected abstract Task<IXsiGroup> InnerFetchPeersPage(string userId, int start, int count);
            protected abstract Task<IXsiGroup> InnerSearchPeers(SearchParameters p);

            public XsiPeerFeature(T c) : base(c)
            {
                _inmq = new BlockingCollection<MonitoringRequest>();
                // The consumer runs until Dispose cancels its token. Each request either completes
                // or fails its completion source, so an error in one request does not leave its
                // caller waiting.
                _consumer = RunningTask.Start(async ct =>
                {
                    var device = (XsiDevice)Device;
                    try
                    {
                        foreach (var request in _inmq.GetConsumingEnumerable(ct))
                        {
                            try
                            {
                                // The package depends only on IsStatic: static peers get
                                // do-not-disturb, all others get advanced call information. The
                                // own-user request from InitialSubscription is not static, so it
                                // uses advanced call information.
                                request.Package = request.IsStatic ? EventPackage.DoNotDisturb : EventPackage.AdvancedCallInformation;
                                var subscribed = await device.SubscriptionManager.WriterLockForResult(async mgr =>
                                {
                                    // Matches self flag, host and package. An existing entry
                                    // completes the request as a success without a server call.
                                    var existing = mgr.GetItems(z => z.IsSelf == request.IsSelf && z.HostId == request.Target && z.EventPackage == request.Package);
                                    if (existing.Any())
                                    {
                                        Logger.Warning("This monitoring request as already been registered");
                                        return true;
                                    }
                                    // The server call runs while the writer lock is held, which
                                    // keeps the check above valid until Register.
                                    var res = await device.SubscribeUser(request.Target, request.Package, request.IsSelf);
                                    if (!res.Item1)
                                        return false;
                                    mgr.Register(res.Item2.subscriptionId, request.Package, request.Target, request.IsSelf);
                                    return true;
                                });
                                if (!subscribed)
                                {
                                    // A refused subscription fails the caller's task with a
                                    // generic exception, and the loop moves on to the next
                                    // request.
                                    request.CompletionSource.TrySetException(new Exception("Unknown error"));
                                    continue;
                                }
                                // For a non-static peer, the token source cancels itself after one
                                // hour; for a static peer it never times out. The source is handed
                                // to MonitorResult.
                                var stopSource = new CancellationTokenSource(request.IsStatic
                                    ? Timeout.InfiniteTimeSpan
                                    : TimeSpan.FromHours(1));
                                request.CompletionSource.TrySetResult(new MonitorResult(this, stopSource));
                            }
                            catch (Exception e)
                            {
                                request.CompletionSource.TrySetException(e);
                            }
                        }
                    }
                    finally
                    {
                        // On cancellation, requests still in the queue are failed with
                        // OperationCanceledException so their callers stop waiting.
                        MonitoringRequest item;
                        while (_inmq.TryTake(out item))
                        {
                            item.CompletionSource.TrySetException(new OperationCanceledException());
                        }
                    }
                });
            }
            /// <summary>
            /// See base <see cref="PeerFeature.Dispose()"/>.
            /// </summary>
            public override void Dispose()
            {
                // Base disposal runs first. Each later step swallows its own exception, so the
                // other step still runs.
                base.Dispose();
                try
                {
                    _consumer.Cancel();
                }
                catch
                {
                    /* IGNORE */
                }
                try
                {
                    // After CompleteAdding, the Add in InnerMonitorPeer throws
                    // InvalidOperationException, as BlockingCollection does for any add after
                    // completion.
                    _inmq.CompleteAdding();
                }
                catch
                {
                    /* IGNORE */
                }
            }
            /// <summary>
            /// See base. <see cref="PeerFeature.PeerCacheKey"/>. 
            /// </summary>
            public override string PeerCacheKey
            {
                // The key is the mode's name, so peers cached under one directory mode stay apart
                // from those of another.
                get { return ((XsiDevice)Device).DirectoryMode.ToString(); }
            }

            /// <summary>
            /// Initial subscription.
            /// </summary>
            /// <param name="meId">User id.</param>
            /// <returns>Async task.</returns>
            public async Task InitialSubscription(string meId)
            {
                // The own user's call feed is requested through the peer queue first, marked as
                // self. This waits until the consumer has handled the request, and throws if it
                // failed.
                await InnerMonitorPeer(meId, true);
                var device = (XsiDevice)Device;
                // The own user also gets each required package it does not hold yet. A package the
                // server refuses (403) comes back with no subscription and is not registered.
                await device.SubscriptionManager.WriterLock(async mgr =>
                {
                    // The Where clause is evaluated during iteration inside the writer lock, so
                    // each check also sees registrations made earlier in this loop.
                    foreach (var ep in device._requiredEventPackages.Where(p => !mgr.GetItems(z => z.IsSelf && z.HostId == meId && z.EventPackage == p).Any()))
                    {
                        var res = await device.SubscribeUser(meId, ep, true);
                        // Registered as self. InnerUnmonitor and InnerUnmonitorPeer skip self
                        // entries, so unmonitoring a peer or call center never removes these.
                        if (res.Item2 != null)
                            mgr.Register(res.Item2.subscriptionId, ep, meId, true);
                    }
                });
            }
            /// <summary>
            /// Monitors peer (not by MonitoredPeer).
            /// </summary>
            /// <param name="hostId">Peer id.</param>
            /// <param name="isSelf">Indicator to represent if the monitoring if the target is this device (the controller).</param>
            /// <param name="isStatic">SHOULD NOT BE USED BY END-USER.</param>
            /// <returns>Result.</returns>
            protected async Task<MonitorResult> InnerMonitorPeer(string hostId, bool isSelf, bool isStatic = false)
            {
                // RunContinuationsAsynchronously keeps the waiting caller's continuation off the
                // consumer loop, so the consumer can move to the next request as soon as it
                // completes this one.
                var c = new MonitoringRequest()
                {
                    Target = hostId,
                    IsSelf = isSelf,
                    CompletionSource =
                            new TaskCompletionSource<MonitorResult>(TaskCreationOptions.RunContinuationsAsynchronously),
                    IsStatic = isStatic
                };
                // Throws InvalidOperationException once the feature has been disposed and adding
                // is complete.
                _inmq.Add(c);
                return await c.CompletionSource.Task;
            }

            protected override MonitoredPeer CreateMonitoredPeer(Peer peer)
            {
                // Each monitored peer is built on the device's telephony feature.
                return new XsiMonitoredPeer(((XsiDevice)Device).TelephonyFeature(), peer);
            }

            /// <summary>
            /// InnerMonitorPeer. See base.
            /// </summary>
            protected override Task<MonitorResult> InnerMonitorPeer(Peer peer)
            {
                Logger.Trace(nameof(InnerMonitorPeer) + ": " + peer.VerboseDescription());
                // Peer monitoring is never self. The peer's static flag is passed on and chooses
                // both the package and the timeout.
                return InnerMonitorPeer(peer.Id, false, peer.IsStatic);
            }

            /// <summary>
            /// Unmonitors a peer.
            /// </summary>
            /// <param name="peer">Peer.</param>
            /// <returns>Async task.</returns>
            protected override Task InnerUnmonitorPeer(Peer peer)
            {
                Logger.Trace(nameof(InnerUnmonitorPeer) + ": " + peer.VerboseDescription());
                // Runs entirely under the writer lock. Unlike call center unmonitoring, the
                // entries are removed only after the server calls.
                return ((XsiDevice)Device).SubscriptionManager.WriterLock(async mgr =>
                {
                    var items =
                        mgr.GetItems(z => !z.IsSelf && z.HostId == peer.Id).ToList();
                    try
                    {
                        // The peer's non-self subscriptions are unsubscribed concurrently, and
                        // failures are not reported.
                        await Task.WhenAll(items.Select(item => TaskUtils.WaitSilent(() => ((XsiDevice)Device).UnsubscribeUser(item))));
                    }
                    finally
                    {
                        // Unregistering in the finally block clears the entries whatever the
                        // server calls did.
                        items.ForEach(item => mgr.Unregister(item.SubscriptionId));
                    }
                }, true);
            }

            /// <summary>
            /// See base <see cref="PeerFeature.FetchPeerById"/>.
            /// </summary>
            /// <param name="id">Service user id of the peer, LDAP uri, peer type reference, etc.</param>
            /// <returns><see cref="Peer"/>, null if not exist.</returns>
            public override async Task<Peer> FetchPeerById(string id)
            {
                // The id is passed to the paged fetch as its exact-id filter. When nothing
                // matches, the result is null.
                return (await FetchAllPeers(id)).FirstOrDefault();
            }

            /// <summary>
            /// FetchPeers. See base.
            /// </summary>
            public override Task<Peer[]> FetchPeers()
            {
                // Fetches every page, with no id filter.
                return FetchAllPeers();
            }

            /// <summary>
            /// See base <see cref="PeerFeature.SearchPeers"/>.
            /// </summary>
            /// <param name="p">Search parameters.</param>
            /// <returns>Matching peers.</returns>
            public override async Task<Peer[]> SearchPeers(SearchParameters p)
            {
                // A null result from the server search yields no peers.
                var users = await InnerSearchPeers(p);

                if (users == null)
                {
                    return new Peer[0];
                }

                // Search results are converted with DetailsToPeerEx, which passes true as the
                // second ToPeer argument. Page fetches use DetailsToPeer, which passes false.
                return users.Users.Select(DetailsToPeerEx).ToArray();
            }

            private async Task<Peer[]> FetchAllPeers(string exactId=null)
            {
                var peers = new List<Peer>();
                var start = 0;
                IXsiGroup users;

                do
                {
                    // Each page asks for at most MaximumPeerFetchSize records, starting at the
                    // running offset.
                    users = await InnerFetchPeersPage(exactId, start, UcEnvironment.MaximumPeerFetchSize);

                    // A null page ends the loop and returns the peers gathered so far.
                    if (users == null)
                    {
                        break;
                    }

                    // Example: with a maximum of 500, a directory reporting 1200 records throws on
                    // the first page. Paging therefore goes on only for directories that fit
                    // within the maximum but come back in several smaller pages.
                    if (users.totalAvailableRecords > UcEnvironment.MaximumPeerFetchSize)
                    {
                        throw new MaximumPeerFetchSizeExceededException(UcEnvironment.MaximumPeerFetchSize,
                            users.totalAvailableRecords);
                    }

                    var currentPage = users.Users.Select(DetailsToPeer).ToArray();

                    peers.AddRange(currentPage);

                    // The offset advances by the number of records this page actually returned.
                    // With 300 records available and 100 per page, the loop runs three times, at
                    // offsets 0, 100 and 200.
                    start += users.numberOfRecords;
                } while (start < users.totalAvailableRecords);

                return peers.ToArray();
            }

            /// <summary>
            /// Converts UserAdditionalEnterpriseGroupDetails to a peer for search results.
            /// </summary>
            /// <param name="d">UserAdditionalEnterpriseGroupDetails instance.</param>
            /// <returns>A Peer instance.</returns>
            private Peer DetailsToPeerEx(UserAdditionalEnterpriseGroupDetails d)
            {
                // Both converters read the IM address field named in branding; they differ only in
                // the flag passed to ToPeer.
                return d.ToPeer(Device, true, Branding.Xsi.ImAddressField.Value);
            }

            /// <summary>
            /// Converts UserAdditionalEnterpriseGroupDetails to a peer.
            /// </summary>
            /// <param name="d">UserAdditionalEnterpriseGroupDetails instance.</param>
            /// <returns>A Peer instance.</returns>
            private Peer DetailsToPeer(UserAdditionalEnterpriseGroupDetails d)
            {
                return d.ToPeer(Device, false, Branding.Xsi.ImAddressField.Value);
            }

            /// <summary>
            /// Both agent event types feed the same handler; each supplies its own state field.
            /// </summary>
            public void HandleAgentSubscriptionEvent(string hostId, AgentSubscriptionEvent ase)
            {
                HandleAgentStateInformation(hostId, ase.stateInfo);
            }

            public void HandleAgentStateEvent(string hostId, AgentStateEvent ase)
            {
                HandleAgentStateInformation(hostId, ase.agentStateInfo);
            }

            private void HandleAgentStateInformation(string hostId, AgentStateInformation asi)
            {
                // Events for a peer that is not currently monitored, or that carry no state
                // information, are dropped.
                var target = GetMonitoredPeerById(hostId);
                if (target == null)
                    return;
                if (asi == null)
                    return;
                var values = new Dictionary<string, object>
                {
                    {BundleKeys.UserAgentState, new AgentStatePair(XsiDevice.XsiToXma.GetValueOrDefault(asi.state), asi.unavailableCode)}
                };
                // Only the agent state key is passed to UpdateFrom.
                target.Info.UpdateFrom(values);
            }
        }
        #endregion

        #region Reader

        /// <summary>
        /// Events are handled one at a time, in the order they were queued. The loop ends when the
        /// token is cancelled or when the queue is completed and empty.
        /// </summary>
        private async Task Watch(CancellationToken ct)
        {
            foreach (var ev in _sq.GetConsumingEnumerable(ct))
            {
                try
                {
                    // A failure is logged and the loop continues, so one bad event does not stop
                    // later ones from being processed.
                    await InnerAssignAsync(ev);
                }
                catch (Exception ex)
                {
                    Logger.Warning("An error occurred: " + ex.Message);
                }
            }
        }
        #endregion

        #region Privates
        /// <summary>
        /// Handles agent and call center events.
        /// </summary>
        /// <param name="item">Subscription item.</param>
        /// <param name="e">Event.</param>
        /// <returns>True if the event was handled.</returns>
        private bool HandleAgentEvent(XsiSubscriptionManager.SubscriptionItem item, SubscriptionEvent e)
        {
            // Either feature may be missing. The result tells InnerAssignAsync whether the event
            // was consumed here.
            var agent = this.AgentFeature().Cast<IXsiAgentFeature>();
            var peers = this.PeerFeature().Cast<IXsiPeerFeature>();
            var data = e.eventData;
            var join = data as ACDAgentJoinUpdateEvent;
            if (join != null)
            {
                agent?.HandleJoinEvent(join);
                return agent != null;
            }
            var ccme = data as CallCenterMonitoringEvent;
            if (ccme != null)
            {
                agent?.HandleCallCenterMonitoringEvent(item.HostId, ccme);
                return agent != null;
            }
            var ase = data as AgentStateEvent;
            if (ase != null)
            {
                // Agent state events on the own subscription update the agent feature. Every agent
                // state event, own or not, also goes to the peer feature, which drops hosts it
                // does not monitor.
                if (item.IsSelf)
                    agent?.HandleAgentStateEvent(ase);
                peers?.HandleAgentStateEvent(item.HostId, ase);
                return agent != null || peers != null;
            }
            // ACD subscription events are consumed without any action.
            if (data is ACDSubscriptionEvent)
                return true;
            var asub = data as AgentSubscriptionEvent;
            if (asub != null)
            {
                peers?.HandleAgentSubscriptionEvent(item.HostId, asub);
                return peers != null;
            }
            // Any other event goes on to call handling.
            return false;
        }

        /// <summary>
        /// Handle single subscription event.
        /// </summary>
        /// <param name="e">Event.</param>
        private async Task InnerAssignAsync(SubscriptionEvent e)
        {
            Logger.Trace(e.VerboseDescription());
            var ed = e.eventData;
            // The subscription is looked up by id under the reader lock. Events for ids that are
            // no longer registered, for example after an unmonitor, are dropped.
            var subscription = await SubscriptionManager.ReaderLockForResult(mgr => Task.FromResult(mgr.GetItemById(e.subscriptionId)));
            if (subscription == null)
            {
                Logger.Debug("Subscription not found for " + e.VerboseDescription());
                return;
            }
            Logger.Debug("Processing event for " + subscription.VerboseDescription());
            // Agent and call center events are handled first, and processing ends here when one is
            // consumed.
            if (HandleAgentEvent(subscription, e))
                return;
            CallHub callHub;
            // Own-user events update the telephony feature's call hub; peer events update the hub
            // of the matching monitored peer.
            if (subscription.IsSelf)
            {
                callHub = this.TelephonyFeature().Cast<IXsiTelephonyFeature>().CallHub;
            }
            else
            {
                var peer = (XsiMonitoredPeer)this.PeerFeature().GetMonitoredPeerById(subscription.HostId);
                // Events for a peer that is not monitored, or that has no call hub, stop here.
                // This happens before every check below, including the termination check.
                if (peer?.CallHub == null)
                    return;
                callHub = peer.CallHub;
            }
            if (ed is SubscriptionTerminatedEvent)
            {
                // A terminated subscription is renewed in the background, not on this reader.
                ResumeSubscription(e.subscriptionId);
                return;
            }
            var dnd = ed as DoNotDisturbEvent;
            if (dnd != null)
            {
                // A missing info block counts as do-not-disturb off.
                callHub.IsDnd = dnd.info?.active ?? false;
                return;
            }
            // The type checks run in this order, and the first match handles the event.
            var cse = ed as CallSubscriptionEvent;
            if (cse != null)
            {
                // The event's hook state is applied only for peers; the own user's hook state is
                // not changed here.
                if (!subscription.IsSelf)
                    callHub.HookState = cse.hookStatus == HookStatus.OffHook ? HookState.OffHook : HookState.Idle;
                ProcessEvent(cse, callHub);
                return;
            }
            var cre = ed as CallRedirectedEvent;
            if (cre != null)
            {
                ProcessEvent(cre, callHub);
                return;
            }
            var ce = ed as CallEvent;
            if (ce != null)
            {
                ProcessEvent(ce, callHub);
                return;
            }
            var conf = ed as ConferenceEvent;
            if (conf != null)
            {
                ProcessEvent(conf, callHub);
                return;
            }
            var adc = ed as AgentDispositionCodeAddedEvent;
            if (adc != null)
            {
                ProcessEvent(adc, callHub);
            }
        }

        private void ResumeSubscription(string subscriptionId)
        {
            // Task.Run lets the reader continue without waiting for the writer lock or the server
            // call. The returned task is not awaited, so a failure in it is not reported here.
            Task.Run(() => SubscriptionManager.WriterLock(mgr => ResetSubscription(mgr, subscriptionId)));
        }

        #region Receivers
        private void ProcessEvent(CallEvent ed, CallHub callHub)
        {
            Logger.Trace(nameof(ProcessEvent) + ed.VerboseDescription() + " for " + callHub.VerboseDescription() + ".");
            var call = ed.call;
            // A terminated call is removed by its server id instead of being updated.
            var state = GetCallState(ed);
            if (state == CallState.Terminated)
            {
                callHub.RemoveCallByHostId(call.callId, true);
                return;
            }
            ProcessCall(callHub, call, state);
        }

        private void ProcessEvent(CallRedirectedEvent ed, CallHub callHub)
        {
            Logger.Trace($"{nameof(ProcessEvent)} {ed}");
            // Each redirected call is removed from this hub; a null list does nothing.
            if (ed.calls == null)
                return;
            foreach (var call in ed.calls)
            {
                callHub.RemoveCallByHostId(call.callId, true);
            }
        }

        private void ProcessEvent(CallSubscriptionEvent ed, CallHub callHub)
        {
            Logger.Trace($"{nameof(ProcessEvent)} {ed} for {callHub}");
            if (ed.calls == null)
                return;
            // Each call in the snapshot is mapped separately, and calls whose state has no mapping
            // are skipped.
            foreach (var c in ed.calls)
            {
                CallState state;
                if (!GetCallState(c, ed, out state)) continue;
                // A call first seen already connected first gets an update with Incoming or
                // Outgoing state and its direction, then the Connected update from ProcessCall.
                if (state == CallState.Connected)
                {
                    callHub.UpdateCall(new CallUpdateInfo(c.callId, c.IsIncoming ? CallState.Incoming : CallState.Outgoing) {Direction = c.IsIncoming ? CallDirection.Inbound : CallDirection.Outbound});
                }
                ProcessCall(callHub, c, state);
            }
        }

        private void ProcessEvent(AgentDispositionCodeAddedEvent ed, CallHub ch)
        {
            Logger.Trace(nameof(ProcessEvent) + ed + " for "+ch);
            // Only the disposition code is sent, as Outcome, together with the same
            // (CallState)(-1) value that GetCallState returns for events it does not map.
            ch.UpdateCall(new CallUpdateInfo(ed.callId, (CallState)(-1)) { Outcome = ed.dispositionCode });
        }

        private void ProcessEvent(ConferenceEvent ce, CallHub callHub)
        {
            Logger.Trace($"{nameof(ProcessEvent)} {ce} for {callHub}");
            // A conference without a participant list is ignored.
            var p = ce.conference.conferenceParticipantList;
            if (p == null)
                return;
            // A started or updated conference puts every participant's call into Conference, and a
            // released one removes them. Other conference event types change nothing.
            if (ce is ConferenceStartedEvent || ce is ConferenceUpdatedEvent)
            {
                foreach (var cp in p)
                {
                    callHub.UpdateCall(new CallUpdateInfo(cp.callId) { State = CallState.Conference });
                }
            }
            else if (ce is ConferenceReleasedEvent)
            {
                foreach (var cp in p)
                {
                    callHub.RemoveCallByHostId(cp.callId, true);
                }
            }
        }

        protected void ProcessCall(CallHub callHub, Call call, CallState state)
        {
            Logger.Trace($"{nameof(ProcessCall)} {callHub.VerboseDescription()} {call.VerboseDescription()} {state}");
            // The remote number is the address with the SIP prefix removed, or the unknown dial
            // string when there is no address. For an outgoing call, a leading tel prefix is also
            // removed just below.
            var n = call.remoteParty.address?.Value.Replace(Constants.SipPrefix, String.Empty)??Constants.UnknownDialString;
            var r = call.remoteParty.name;
            string alt = null;
            string altName = null;
            Contact acdGroup = null;
            string agentCallerId = null;
            var isOutgoing = !call.IsIncoming;
            var dir = isOutgoing ? CallDirection.Outbound : CallDirection.Inbound;
            if (isOutgoing && n.StartsWith(Constants.TelPrefix))
                n = n.Substring(Constants.TelPrefix.Length);

            // A name that just repeats the number, or that is exactly "anonymous", becomes the
            // unknown dial string. For example, name "2001" with number "2001" gives the unknown
            // dial string.
            if (r == n || r.ToSafeString().Equals("anonymous", StringComparison.InvariantCulture))
            {
                r = Constants.UnknownDialString;
            }
            // Only the first redirection is examined. When its reason is call forwarding, the
            // remote name becomes unknown and the forwarding party becomes the alternate contact.
            if (call.redirections != null)
            {
                if (call.redirections[0].reason.ToSafeString().Equals("CallForwarding", StringComparison.InvariantCulture))
                {
                    r = Constants.UnknownDialString;
                    alt = call.redirections?[0].party?.address?.Value.Replace(Constants.SipPrefix, String.Empty) ?? Constants.UnknownDialString;
                    altName = call.redirections?[0].party?.name;
                }
            }
            // Incoming ACD information is used when present; outgoing ACD information is used only
            // when it is absent.
            if (call.acdCallInfo != null)
            {
                var acdNumber = call.acdCallInfo?.acdNumber?.Value.Replace(Constants.SipPrefix, string.Empty) ??
                                Constants.UnknownDialString;
                var acdName = call.acdCallInfo?.acdName;
                acdGroup = CreateContact(new ContactInfo(acdNumber, acdName));
                agentCallerId = call.acdCallInfo?.acdUserId;
            }
            else if (call.acdOutgoingCallInfo != null)
            {
                var acdNumber = call.acdOutgoingCallInfo?.acdNumber?.Value.Replace(Constants.SipPrefix, string.Empty) ??
                                Constants.UnknownDialString;
                var acdName = call.acdOutgoingCallInfo?.acdName;
                acdGroup = CreateContact(new ContactInfo(acdNumber, acdName));
                agentCallerId = call.acdOutgoingCallInfo?.acdUserId;
            }
            var remoteContact = CreateContact(new ContactInfo(n, r));
            var alternateContact = alt==null?null : CreateContact(new ContactInfo(alt, altName));
            string endPointReplace = null;
            // EndpointReplace depends on the call's endpoint type. An access endpoint gives its
            // address of record and a remote office gives a fixed number. The third type gives its
            // address without the SIP prefix, normalized through AreaProvider when it starts with
            // a plus.
            if (call.endpoint is AccessEndpoint)
            {
                endPointReplace = ((AccessEndpoint)call.endpoint).addressOfRecord;
            }
            else if (call.endpoint is RemoteOfficeEndpoint)
            {
                endPointReplace = Constants.RemoteOfficeDummyNumber;
            }
            else if (call.endpoint is BroadWorksAnywhereEndpoint)
            {
                var wa = ((BroadWorksAnywhereEndpoint) call.endpoint).address.Value.StripPrefix(Constants.SipPrefix, StringComparison.OrdinalIgnoreCase);
                if (wa.StartsWith(Constants.StandardPlus))
                {
                    wa = AreaProvider.Default.CreateNumber(wa, null).DialString;
                }
                endPointReplace = wa;
            }
            // Example: an outgoing call with no forwarding gets a null Caller with IsCallerOwner
            // true, and Called is the remote contact. An incoming forwarded call gets the remote
            // contact as Caller and the forwarding party as Called, with both owner flags false.
            var info = new CallUpdateInfo(call.callId)
            {
                Direction = dir,
                IsCallerOwner = isOutgoing && alternateContact == null,
                Caller = isOutgoing ? alternateContact : remoteContact,
                IsCalledOwner = !isOutgoing && alternateContact == null,
                Called = isOutgoing ? remoteContact : alternateContact,
                StartTimeUtc = call.startTime.DateTimeFromUnixTimestampMillis(),
                State = state,
                AcdGroup = acdGroup,
                AcdGroupId = agentCallerId,
                EndpointReplace = endPointReplace,
                Data = call
            };
            callHub.UpdateCall(info);
        }
        #endregion

        protected CallState GetCallState(CallEvent ed)
        {
            // The type tests run in order and the first match decides. Released and picked-up
            // calls count as terminated.
            if (ed is CallReleasedEvent || ed is CallPickedUpEvent)
            {
                return CallState.Terminated;
            }
            if (ed is CallBargedInEvent || ed is CallMonitoredEvent)
            {
                return CallState.Conference;
            }
            if (ed is CallReceivedEvent)
            {
                return CallState.Incoming;
            }
            if (ed is CallAnsweredEvent)
            {
                return CallState.Connected;
            }
            if (ed is CallReleasingEvent)
            {
                // A release caused by a hangup gives Disconnecting; any other release cause gives
                // Idle.
                return ed.call.releaseCause.internalReleaseCause == InternalReleaseCauses.HANGUP ? CallState.Disconnecting : CallState.Idle;
            }
            // A held event whose call is not in the Held state goes on to the remaining checks.
            if (ed is CallHeldEvent && ed.call.state == XsiCallState.Held)
            {
                return CallState.OnHold;
            }
            if (ed is CallOriginatedEvent)
            {
                return CallState.Outgoing;
            }
            if (ed is CallParkRetrievedEvent)
            {
                return CallState.Connected;
            }
            if (ed is CallRetrievedEvent)
            {
                return CallState.Connected;
            }
            if (ed is CallCollectingEvent)
            {
                return CallState.Pending;
            }
            if (ed is CallOriginatingEvent)
            {
                // An originating call that is already alerting counts as Connecting; otherwise it
                // is still Pending.
                return ed.call.state == XsiCallState.Alerting ? CallState.Connecting : CallState.Pending;
            }
            if (ed is CallTransferredEvent || ed is CallForwardedEvent)
            {
                // Transferred and forwarded calls get the same value as unmatched events, and
                // ProcessEvent passes that value on to ProcessCall.
                return (CallState)(-1);
            }
            return (CallState)(-1);
        }

        /// <summary>
        /// Maps one call from a subscription snapshot. It returns false for states it does not map,
        /// and the caller then skips that call.
        /// </summary>
        private static bool GetCallState(Call c, CallSubscriptionEvent ed, out CallState i)
        {
            var ok = true;
            i = CallState.Terminated;
            // When the event carries a conference, every call of the event maps to Conference,
            // whatever its own state.
            if (ed.conference != null)
            {
                i = CallState.Conference;
            }
            else if (c.state == XsiCallState.Alerting)
            {
                // Alerting maps to Incoming regardless of the call's direction.
                i = CallState.Incoming;
            }
            else if (c.state == XsiCallState.Held)
            {
                i = CallState.OnHold;
            }
            else if (c.state == XsiCallState.Active ||
                c.state == XsiCallState.RemoteHeld)
            {
                // A call held by the remote side still counts as Connected.
                i = CallState.Connected;
            }
            else
            {
                ok = false;
            }
            return ok;
        }
        #endregion

        /// <summary>
        /// Stops the event reader and completes the event queue.
        /// If implementing a local dispose is needed, please use a function which overrides and calls this base function.
        /// </summary>
        public virtual void Dispose()
        {
            try
            {
                // The reader is cancelled first and the queue is completed next. Each step has its
                // own try block, so a failure in one does not skip the other. After this,
                // EnqueueSubscription drops new events.
                _readerTask?.Cancel();
            }
            catch
            {
                /* IGNORE */
            }
            try
            {
                _sq?.CompleteAdding();
            }
            catch
            {
                /* IGNORE */
            }
        }
    }
}
