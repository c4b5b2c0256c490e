// Stand-in for the host application's SDK (UC.Common); not the host's own code.
namespace UC.Common
{
    /// <summary>The kinds of device and profile the host knows.</summary>
    public enum DeviceType
    {
        Unknown,
        Red,
        XlinkSip,
        XlinkXmpp,
        TetrixLink,
        five9,
        TDesk,
        Xmobile,
        Cisco_Switch,
        CTI
    }

    /// <summary>The state of a call as the host shows it; -1 stands for "no state".</summary>
    public enum CallState
    {
        Idle,
        Pending,
        Reserved,
        Alerting,
        Incoming,
        Outgoing,
        Connecting,
        Connected,
        ConnectedInactive,
        OnHold,
        Conference,
        Disconnecting,
        Terminated,
        Diverted
    }

    public enum AgentState
    {
        Available,
        Unavailable,
        WrapUp,
        SignOut
    }

    public enum CallDirection
    {
        Inbound,
        Outbound,
        Incoming = Inbound,
        Outgoing = Outbound
    }

    public enum HookState
    {
        Idle,
        OnHook,
        OffHook,
        Registered,
        Failed,
        Lost,
        Invalid
    }

    public enum SimultaneousRing
    {
        DoNotRingWhenOnACall,
        RingAllCalls
    }

    /// <summary>What the host's environment enables; the host sets it before it loads devices.</summary>
    public static class UcEnvironment
    {
        public static bool IsCallCenterEnabled { get; set; }

        /// <summary>The most peers a directory fetch may return, and its page size.</summary>
        public static int MaximumPeerFetchSize { get; set; } = 1000;

        /// <summary>The CTI port to use whatever the server's URL says; null for none.</summary>
        public static int? Port { get; set; }
    }
}
