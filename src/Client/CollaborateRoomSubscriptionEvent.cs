namespace Device.Xsi.Client;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(CollaborateRoomSubscriptionResyncEvent))]
public class CollaborateRoomSubscriptionEvent : EventData {
    
    private CollaborateRoom conferenceField;
    
    /// <remarks/>
    public CollaborateRoom conference {
        get {
            return this.conferenceField;
        }
        set {
            this.conferenceField = value;
        }
    }
}
