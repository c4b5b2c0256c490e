namespace Device.Xsi.Client;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
public class ACDNightServiceEvent : EventData {
    
    private EmptyContent activeField;
    
    private EmptyContent forceNightServiceField;
    
    /// <remarks/>
    public EmptyContent active {
        get {
            return this.activeField;
        }
        set {
            this.activeField = value;
        }
    }
    
    /// <remarks/>
    public EmptyContent forceNightService {
        get {
            return this.forceNightServiceField;
        }
        set {
            this.forceNightServiceField = value;
        }
    }
}
