namespace Device.Xsi.Client;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(ACDSubscriptionResyncEvent))]
public class ACDSubscriptionEvent : EventData {
    
    private ACDQueueEntry[] queueEntriesField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlArrayItemAttribute("queueEntry", IsNullable=false)]
    public ACDQueueEntry[] queueEntries {
        get {
            return this.queueEntriesField;
        }
        set {
            this.queueEntriesField = value;
        }
    }
}
