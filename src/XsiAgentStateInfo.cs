/*
 * Pairs a common agent state value with the raw XSI agent state it came from, so both stay
 * available together.
 */
using UC.Common.Device;

namespace Device.Xsi
{
    using AgentState = UC.Common.AgentState;

    public class XsiAgentStateInfo : AgentStateInfo
    {
        readonly Client.AgentState _xsiState;

        public XsiAgentStateInfo(Client.AgentState xsiState, AgentState value, string description = null) : base(value, description)
        {
            _xsiState = xsiState;
        }

        public Client.AgentState XsiState { get { return _xsiState; } }
    }
}
