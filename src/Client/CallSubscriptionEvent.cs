namespace Device.Xsi.Client;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(CallSubscriptionResyncEvent))]
public class CallSubscriptionEvent : EventData {
    
    private Call[] callsField;
    
    private Conference conferenceField;
    
    private HookStatus hookStatusField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlArrayItemAttribute("call", IsNullable=false)]
    public Call[] calls {
        get {
            return this.callsField;
        }
        set {
            this.callsField = value;
        }
    }
    
    /// <remarks/>
    public Conference conference {
        get {
            return this.conferenceField;
        }
        set {
            this.conferenceField = value;
        }
    }
    
    /// <remarks/>
    public HookStatus hookStatus {
        get {
            return this.hookStatusField;
        }
        set {
            this.hookStatusField = value;
        }
    }
}
