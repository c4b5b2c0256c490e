namespace Device.Xsi.Client;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
public class ACDAgentJoinUpdateEvent : EventData {
    
    private ACDAgentJoinUpdateData ccAgentJoinUpdateDataField;
    
    /// <remarks/>
    public ACDAgentJoinUpdateData ccAgentJoinUpdateData {
        get {
            return this.ccAgentJoinUpdateDataField;
        }
        set {
            this.ccAgentJoinUpdateDataField = value;
        }
    }
}
