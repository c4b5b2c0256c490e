// Stand-in for the host application's SDK (UC.Common); not the host's own code.
namespace UC.Common
{
    /// <summary>The kinds of device and profile the host knows.</summary>
    public enum DeviceType
    {
        Unknown,
        XlinkSip,
        XlinkXmpp,
        TetrixLink,
        five9,
        TDesk,
        Xmobile,
        Cisco_Switch
    }
}
