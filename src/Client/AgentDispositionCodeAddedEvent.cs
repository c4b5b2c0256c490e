namespace Device.Xsi.Client;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
public class AgentDispositionCodeAddedEvent : EventData {
    
    private string dispositionCodeField;
    
    private string callIdField;
    
    /// <remarks/>
    public string dispositionCode {
        get {
            return this.dispositionCodeField;
        }
        set {
            this.dispositionCodeField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
    public string callId {
        get {
            return this.callIdField;
        }
        set {
            this.callIdField = value;
        }
    }
}
