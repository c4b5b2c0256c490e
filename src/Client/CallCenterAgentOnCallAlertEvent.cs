namespace Device.Xsi.Client;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
public class CallCenterAgentOnCallAlertEvent : EventData {
    
    private CallCenterAgentOnCallAlertInfo alertInfoField;
    
    /// <remarks/>
    public CallCenterAgentOnCallAlertInfo alertInfo {
        get {
            return this.alertInfoField;
        }
        set {
            this.alertInfoField = value;
        }
    }
}
