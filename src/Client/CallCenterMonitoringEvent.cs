namespace Device.Xsi.Client;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
public class CallCenterMonitoringEvent : EventData {
    
    private CallCenterMonitoringStatus monitoringStatusField;
    
    /// <remarks/>
    public CallCenterMonitoringStatus monitoringStatus {
        get {
            return this.monitoringStatusField;
        }
        set {
            this.monitoringStatusField = value;
        }
    }
}
