namespace Device.Xsi.Client;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
public class AgentSubscriptionEvent : EventData {
    
    private ACDAgentJoinData joinDataField;
    
    private AgentStateInformation stateInfoField;
    
    /// <remarks/>
    public ACDAgentJoinData joinData {
        get {
            return this.joinDataField;
        }
        set {
            this.joinDataField = value;
        }
    }
    
    /// <remarks/>
    public AgentStateInformation stateInfo {
        get {
            return this.stateInfoField;
        }
        set {
            this.stateInfoField = value;
        }
    }
}
