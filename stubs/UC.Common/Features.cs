// Stand-in for the host application's SDK (UC.Common.Device.Features): the features a device
// offers the host, and their bases; not the host's own code.
using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using UC.Common.Core;
using UC.Common.Device.ProfileSettings;
using UC.Common.EventArgs;

namespace UC.Common.Device.Features
{
    public enum FeatureType
    {
        Telephony,
        Peers,
        CallHistory,
        Agent,
        ProfileSettings,
        Favourite = Peers,
        CallLogs = CallHistory,
        AgentStatus = Agent
    }

    /// <summary>A feature a device offers the host.</summary>
    public interface IFeature
    {
    }

    public interface ITelephonyFeature : IFeature
    {
        HookState HookState { get; set; }

        CallHub CallHub { get; }

        Call CreateCall(CallUpdateInfo info);
    }

    public interface IPeerFeature : IFeature
    {
        MonitoredPeer GetMonitoredPeerById(string id);
    }

    public interface IAgentFeature : IFeature
    {
    }

    public interface IProfileSettingsFeature : IFeature
    {
        Task<IProfileSetting> FetchSetting(Type settingType);

        Task<IProfileSetting[]> FetchSettings();

        Task UpdateSetting(IProfileSetting setting);
    }

    public interface ICallHistoryFeature : IFeature
    {
        Task<CallHistoryItem[]> FetchCallHistory();
    }

    public abstract class Feature<T> : IFeature where T : DeviceBase
    {
        protected Feature(T device)
        {
            Device = device;
        }

        public T Device { get; }
    }

    /// <summary>Call control. The feature owns the hub of the device's calls.</summary>
    public abstract class TelephonyFeature<T> : Feature<T>, ITelephonyFeature where T : DeviceBase
    {
        protected TelephonyFeature(T device) : base(device)
        {
            CallHub = new CallHub(this, device.DeviceType.ToString());
        }

        public CallHub CallHub { get; }

        public HookState HookState { get; set; }

        public abstract Call CreateCall(CallUpdateInfo info);

        /// <summary>Places a call to the destination from the endpoint.</summary>
        public Task<Call> MakeCallAsync(PreparedNumber destination, DialingEndpoint dialingEndpoint, string origin = null) =>
            InnerMakeCallAsync(destination, dialingEndpoint, origin);

        public Task Answer(Call call, DialingEndpoint dialingEndpoint = null) => InnerAnswer(call, dialingEndpoint);

        public Task Unhold(Call call) => InnerUnhold(call);

        public abstract Task SetPreferredEndpoint(DialingEndpoint e = null);

        protected abstract Task<Call> InnerMakeCallAsync(PreparedNumber destination, DialingEndpoint dialingEndpoint, string origin = null);

        public abstract Task<Call> FeatureCall(PreparedNumber destination, DialingEndpoint dialingEndpoint);

        public abstract Task TransferBlind(Call call, PreparedNumber destination, DialingEndpoint dialingEndpoint);

        public abstract Task<Call> PickupCall(PreparedNumber destination, DialingEndpoint dialingEndpoint);

        protected abstract Task InnerAnswer(Call call, DialingEndpoint dialingEndpoint);

        public abstract Task Hangup(Call call);

        public abstract Task Hold(Call call);

        public abstract Task SetOutcome(string outcome, Call call = null);

        protected abstract Task InnerUnhold(Call call);

        public abstract Task Deflect(Call call, PreparedNumber destination);

        public abstract Task SendDigits(Call call, string digits);

        public abstract Task TransferComplete(Call heldcall, Call call);

        public abstract Task Conference(Call heldcall, Call call);

        public abstract Task RecordSuspend(Call call);

        public abstract Task RecordResume(Call call);
    }

    /// <summary>The directory's peers, and the peers the user watches.</summary>
    public abstract class PeerFeature<T> : Feature<T>, IPeerFeature, IDisposable where T : DeviceBase
    {
        readonly ConcurrentDictionary<string, MonitoredPeer> _monitored = new ConcurrentDictionary<string, MonitoredPeer>();

        protected PeerFeature(T device) : base(device)
        {
        }

        public abstract string PeerCacheKey { get; }

        public MonitoredPeer GetMonitoredPeerById(string id) => id != null && _monitored.TryGetValue(id, out var peer) ? peer : null;

        /// <summary>
        /// Starts watching the peer: its monitored form is registered before the device subscribes,
        /// and the watch ends when the result's stop token fires.
        /// </summary>
        public async Task<MonitoredPeer> MonitorPeer(Peer peer)
        {
            var monitored = _monitored.GetOrAdd(peer.Id, _ => CreateMonitoredPeer(peer));
            try
            {
                var result = await InnerMonitorPeer(peer);
                result.Stop.Token.Register(() => _ = UnmonitorPeer(peer));
                return monitored;
            }
            catch
            {
                _monitored.TryRemove(peer.Id, out _);
                throw;
            }
        }

        public async Task UnmonitorPeer(Peer peer)
        {
            if (_monitored.TryRemove(peer.Id, out var monitored))
            {
                await InnerUnmonitorPeer(peer);
                monitored.Detach();
            }
        }

        protected abstract MonitoredPeer CreateMonitoredPeer(Peer peer);

        protected abstract Task<MonitorResult> InnerMonitorPeer(Peer peer);

        protected abstract Task InnerUnmonitorPeer(Peer peer);

        public abstract Task<Peer> FetchPeerById(string id);

        public abstract Task<Peer[]> FetchPeers();

        public abstract Task<Peer[]> SearchPeers(SearchParameters p);

        public virtual void Dispose()
        {
            _monitored.Clear();
        }
    }

    /// <summary>The user as a call center agent.</summary>
    public abstract class AgentFeature<T> : Feature<T>, IAgentFeature where T : DeviceBase
    {
        protected AgentFeature(T device) : base(device)
        {
        }

        public event EventHandler<CallCenterInfoEventArgs> CallCenterInfo;

        public string OutgoingNumberId { get; protected set; }

        public BreakReasonInfo[] BreakReasons { get; protected set; }

        public AgentStatePair AgentState { get; protected set; }

        public abstract AgentStateInfo[] SupportedAgentStates { get; }

        public abstract Task<CallCenter[]> FetchCallCenters();

        /// <summary>Starts the call center's queue statistics, which arrive as <see cref="CallCenterInfo"/>.</summary>
        public Task Monitor(CallCenter callCenter) => InnerMonitor(callCenter);

        public Task Unmonitor(CallCenter callCenter) => InnerUnmonitor(callCenter);

        protected virtual Task InnerMonitor(CallCenter c) => Task.CompletedTask;

        protected virtual Task InnerUnmonitor(CallCenter c) => Task.CompletedTask;

        public abstract Task SetOutgoingNumber(OutgoingNumber outgoingNumber);

        public abstract Task SetDefaultOutgoingNumber();

        public abstract Task Join(CallCenter callCenter);

        public abstract Task Unjoin(CallCenter callCenter);

        public abstract Task ChangeState(AgentStatePair agentState);

        public abstract Task RequestAssistance();

        protected void RaiseCallCenterInfo(CallCenterInfoEventArgs args) => CallCenterInfo?.Invoke(this, args);
    }

    public static class FeatureExtensions
    {
        public static ITelephonyFeature TelephonyFeature(this DeviceBase device) => device.GetFeature(FeatureType.Telephony) as ITelephonyFeature;

        public static IPeerFeature PeerFeature(this DeviceBase device) => device.GetFeature(FeatureType.Peers) as IPeerFeature;

        public static IAgentFeature AgentFeature(this DeviceBase device) => device.GetFeature(FeatureType.Agent) as IAgentFeature;
    }
}
