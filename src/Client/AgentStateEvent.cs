namespace Device.Xsi.Client;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
public class AgentStateEvent : EventData {
    
    private AgentStateInformation agentStateInfoField;
    
    /// <remarks/>
    public AgentStateInformation agentStateInfo {
        get {
            return this.agentStateInfoField;
        }
        set {
            this.agentStateInfoField = value;
        }
    }
}
