// Stand-in for the host application's SDK (UC.Common.Device): peers, agents and call history;
// not the host's own code.
using System;
using System.Threading;
using UC.Common.Contacts;
using UC.Common.Device.Features;
using UC.Common.Misc;

namespace UC.Common.Device
{
    /// <summary>Someone in the user's directory.</summary>
    public class Peer
    {
        public Peer(string id)
        {
            Id = id;
        }

        public string Id { get; }

        public bool IsStatic { get; set; }

        public Contact Contact { get; set; }

        public string ImAddress { get; set; }
    }

    /// <summary>A peer whose line the user watches; <see cref="Info"/> carries what is seen of it.</summary>
    public abstract class MonitoredPeer
    {
        protected MonitoredPeer(Peer peer)
        {
            Peer = peer;
        }

        public Peer Peer { get; }

        public Bundle Info { get; } = Bundle.FromDictionary(new System.Collections.Generic.Dictionary<string, object>());

        public bool IsInvalid { get; private set; }

        public string InvalidReason { get; private set; }

        public virtual void MakeInvalid(string message = null)
        {
            IsInvalid = true;
            InvalidReason = message;
        }

        public virtual void Detach()
        {
        }
    }

    public class MonitorResult
    {
        public MonitorResult(IPeerFeature feature, CancellationTokenSource stop)
        {
            Feature = feature;
            Stop = stop;
        }

        public IPeerFeature Feature { get; }

        /// <summary>Cancelled when the monitoring is to end.</summary>
        public CancellationTokenSource Stop { get; }
    }

    public class AgentStateInfo
    {
        public AgentStateInfo(AgentState state, string description)
        {
            State = state;
            Description = description;
        }

        public AgentState State { get; }

        public string Description { get; }
    }

    public class AgentStatePair
    {
        public AgentStatePair(AgentState agentState, string breakReasonId)
        {
            AgentState = agentState;
            BreakReasonId = breakReasonId;
        }

        public AgentState AgentState { get; }

        public string BreakReasonId { get; }
    }

    /// <summary>An entry of a server's call log, as a call history item is made from it.</summary>
    public interface ICallHistoryEntry
    {
        string Name { get; }

        string Number { get; }

        DateTime Time { get; }
    }

    public enum CallHistoryKind
    {
        Missed,
        Placed,
        Received
    }

    public class CallHistoryItem
    {
        CallHistoryItem(CallHistoryKind kind, Contact contact, DateTime time)
        {
            Kind = kind;
            Contact = contact;
            Time = time;
        }

        public CallHistoryKind Kind { get; }

        public Contact Contact { get; }

        public DateTime Time { get; }

        static CallHistoryItem Create(CallHistoryKind kind, Func<string, string, Contact> contactFactory, ICallHistoryEntry entry) =>
            new CallHistoryItem(kind, contactFactory(entry.Name, entry.Number), entry.Time);

        public static CallHistoryItem CreateMissed(Func<string, string, Contact> contactFactory, ICallHistoryEntry entry) =>
            Create(CallHistoryKind.Missed, contactFactory, entry);

        public static CallHistoryItem CreatePlaced(Func<string, string, Contact> contactFactory, ICallHistoryEntry entry) =>
            Create(CallHistoryKind.Placed, contactFactory, entry);

        public static CallHistoryItem CreateReceived(Func<string, string, Contact> contactFactory, ICallHistoryEntry entry) =>
            Create(CallHistoryKind.Received, contactFactory, entry);
    }
}

namespace UC.Common.Device.Contracts
{
    public static class ContractStrings
    {
        public static class PlayerDataKeys
        {
            public static class Exchange
            {
                public const string ProviderCallIdKey = "provider.callId";

                public const string ProviderExternalTrackingKey = "provider.externalTrackingId";
            }
        }
    }
}
