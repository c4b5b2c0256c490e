namespace Device.Xsi.Client;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
public class CallCenterAgentMonitoringSubscriptionEvent : EventData {
    
    private CallCenterAgentMonitoringStatus monitoringStatusField;
    
    private CallCenterAgentOnCallAlertInfo alertInfoField;
    
    /// <remarks/>
    public CallCenterAgentMonitoringStatus monitoringStatus {
        get {
            return this.monitoringStatusField;
        }
        set {
            this.monitoringStatusField = value;
        }
    }
    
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
