// Stand-in for the host application's SDK (UC.Common.Device): calls and the hub that keeps
// them; not the host's own code.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using UC.Common.Contacts;
using UC.Common.Device.Features;
using UC.Common.EventArgs;
using UC.Common.Misc;

namespace UC.Common.Device
{
    /// <summary>A line or device the user's calls ring on or go out from.</summary>
    public class DialingEndpoint
    {
        public DialingEndpoint(string id, string lineId)
        {
            Id = id;
            LineId = lineId;
        }

        public string Id { get; }

        public string LineId { get; }
    }

    /// <summary>A number as the host prepared it for dialing.</summary>
    public class PreparedNumber
    {
        public PreparedNumber(string dialString)
        {
            DialString = dialString;
        }

        public string DialString { get; }
    }

    [Flags]
    public enum CallAction
    {
        None = 0,
        Answer = 1,
        Consult = 2,
        Park = 4,
        AnswerGlobal = 8
    }

    public enum UpdateCallAction
    {
        None,
        New,
        Set
    }

    /// <summary>A change to a call; what is left unset keeps the call's current value.</summary>
    public class CallUpdateInfo
    {
        /// <summary>The state that leaves the call's state as it is.</summary>
        public const CallState KeepState = (CallState)(-1);

        public CallUpdateInfo(string hostId, CallState state = KeepState)
        {
            HostId = hostId;
            State = state;
        }

        public string HostId { get; }

        public CallState State { get; set; }

        public CallDirection? Direction { get; set; }

        public string Outcome { get; set; }

        public bool IsCallerOwner { get; set; }

        public Contact Caller { get; set; }

        public bool IsCalledOwner { get; set; }

        public Contact Called { get; set; }

        public DateTime? StartTimeUtc { get; set; }

        public Contact AcdGroup { get; set; }

        public string AcdGroupId { get; set; }

        public string EndpointReplace { get; set; }

        public object Data { get; set; }

        public Dictionary<string, string> CustomDataAddOrUpdate { get; set; }
    }

    /// <summary>A call as the host shows it.</summary>
    public abstract class Call
    {
        readonly Dictionary<string, string> _customData = new Dictionary<string, string>();

        protected Call(ITelephonyFeature feature, CallUpdateInfo info)
        {
            Feature = feature;
            HostId = info.HostId;
            CallState = CallState.Idle;
        }

        public ITelephonyFeature Feature { get; }

        public string HostId { get; }

        public CallState CallState { get; private set; }

        public CallDirection Direction { get; private set; }

        public Contact Caller { get; private set; }

        public Contact Called { get; private set; }

        public bool IsCallerOwner { get; private set; }

        public bool IsCalledOwner { get; private set; }

        public DateTime? StartTimeUtc { get; private set; }

        public string Outcome { get; private set; }

        public Contact AcdGroup { get; private set; }

        public string AcdGroupId { get; private set; }

        /// <summary>The addresses of record of the device the call is on.</summary>
        public IEnumerable<string> Aors { get; private set; } = Enumerable.Empty<string>();

        public IReadOnlyDictionary<string, string> CustomData => _customData;

        /// <summary>The party at the other end.</summary>
        public Contact OtherParty => IsCallerOwner ? Called : Caller;

        public abstract bool AnswerRequiresPrimary { get; }

        /// <summary>What the user may do with the call in its current state.</summary>
        public virtual CallAction Actions
        {
            get
            {
                switch (CallState)
                {
                    case CallState.Incoming:
                    case CallState.Alerting:
                        return Direction == CallDirection.Inbound ? CallAction.Answer : CallAction.None;
                    case CallState.Connected:
                    case CallState.OnHold:
                        return CallAction.Consult | CallAction.Park;
                    default:
                        return CallAction.None;
                }
            }
        }

        /// <summary>Applies what the update sets and reports the keys it changed.</summary>
        public virtual UpdateResult Update(CallUpdateInfo info)
        {
            var changed = new List<string>();
            void Set<TValue>(string key, TValue value, TValue current, Action<TValue> apply)
            {
                if (!EqualityComparer<TValue>.Default.Equals(value, current))
                {
                    apply(value);
                    changed.Add(key);
                }
            }

            if (info.Direction.HasValue)
            {
                Set(nameof(Direction), info.Direction.Value, Direction, v => Direction = v);
            }
            if (info.Caller != null || info.Called != null)
            {
                Set(nameof(Caller), info.Caller, Caller, v => Caller = v);
                Set(nameof(Called), info.Called, Called, v => Called = v);
                Set(nameof(IsCallerOwner), info.IsCallerOwner, IsCallerOwner, v => IsCallerOwner = v);
                Set(nameof(IsCalledOwner), info.IsCalledOwner, IsCalledOwner, v => IsCalledOwner = v);
            }
            if (info.StartTimeUtc.HasValue)
            {
                Set(nameof(StartTimeUtc), info.StartTimeUtc, StartTimeUtc, v => StartTimeUtc = v);
            }
            if (info.Outcome != null)
            {
                Set(nameof(Outcome), info.Outcome, Outcome, v => Outcome = v);
            }
            if (info.AcdGroup != null)
            {
                Set(nameof(AcdGroup), info.AcdGroup, AcdGroup, v => AcdGroup = v);
                Set(nameof(AcdGroupId), info.AcdGroupId, AcdGroupId, v => AcdGroupId = v);
            }
            if (info.EndpointReplace != null)
            {
                Aors = new[] { info.EndpointReplace };
                changed.Add(nameof(Aors));
            }
            foreach (var pair in info.CustomDataAddOrUpdate ?? new Dictionary<string, string>())
            {
                _customData[pair.Key] = pair.Value;
                changed.Add(pair.Key);
            }
            // The state goes last, so whoever sees the new state sees the rest of the update too.
            if (info.State != CallUpdateInfo.KeepState)
            {
                Set(nameof(CallState), info.State, CallState, v => CallState = v);
            }
            return new UpdateResult(changed);
        }

        internal void End()
        {
            CallState = CallState.Terminated;
        }
    }

    /// <summary>
    /// The calls of one line, kept by the server's call id. The line is off hook while it has
    /// calls and idle when the last one ends.
    /// </summary>
    public class CallHub
    {
        readonly ITelephonyFeature _parent;
        readonly ConcurrentDictionary<string, Call> _calls = new ConcurrentDictionary<string, Call>();
        readonly object _sync = new object();
        HookState _hookState;
        Call _lastCall;

        public CallHub(ITelephonyFeature parent, string id)
        {
            _parent = parent;
            Id = id;
        }

        public string Id { get; }

        public event EventHandler<HookStateChangedEventArgs> HookStateChanged;

        public IReadOnlyCollection<Call> Calls => _calls.Values.ToArray();

        public HookState HookState
        {
            get => _hookState;
            set
            {
                if (_hookState == value)
                {
                    return;
                }
                _hookState = value;
                HookStateChanged?.Invoke(this, new HookStateChangedEventArgs(value));
            }
        }

        public bool IsDnd { get; set; }

        /// <summary>The other party of the call last updated.</summary>
        public Contact OtherParty => _lastCall?.OtherParty;

        /// <summary>The direction of the call last updated.</summary>
        public CallDirection? DirectionState => _lastCall?.Direction;

        public Call GetCallByHostId(string hostId) => hostId != null && _calls.TryGetValue(hostId, out var call) ? call : null;

        /// <summary>Applies the update to the call with its host id, creating the call when the hub does not know it yet.</summary>
        public Call UpdateCall(CallUpdateInfo info, UpdateCallAction action = UpdateCallAction.None)
        {
            lock (_sync)
            {
                var call = _calls.GetOrAdd(info.HostId, _ => _parent.CreateCall(info));
                call.Update(info);
                _lastCall = call;
                HookState = HookState.OffHook;
                return call;
            }
        }

        /// <summary>Removes and ends the call; false when the hub does not know it.</summary>
        public bool RemoveCallByHostId(string hostId, bool end)
        {
            lock (_sync)
            {
                if (hostId == null || !_calls.TryRemove(hostId, out var call))
                {
                    return false;
                }
                if (end)
                {
                    call.End();
                }
                if (_calls.IsEmpty)
                {
                    HookState = HookState.Idle;
                }
                return true;
            }
        }
    }
}
