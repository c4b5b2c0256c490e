#pragma warning disable 1591

namespace Device.Xsi.Client {
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    public partial class CommPilotExpressAvailableOutOfOffice {
        private CommPilotExpressRedirection incomingCallsField;
        
        private CommPilotExpressEmailNotify incomingCallNotifyField;
        
        /// <remarks/>
        public CommPilotExpressRedirection incomingCalls {
            get {
                return this.incomingCallsField;
            }
            set {
                this.incomingCallsField = value;
            }
        }
        
        /// <remarks/>
        public CommPilotExpressEmailNotify incomingCallNotify {
            get {
                return this.incomingCallNotifyField;
            }
            set {
                this.incomingCallNotifyField = value;
            }
        }
    }
}
