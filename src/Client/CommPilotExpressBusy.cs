#pragma warning disable 1591

namespace Device.Xsi.Client {
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    public partial class CommPilotExpressBusy {
        private CommPilotExpressRedirectionWithException incomingCallsField;
        
        private CommPilotExpressEmailNotify voiceMailNotifyField;
        
        /// <remarks/>
        public CommPilotExpressRedirectionWithException incomingCalls {
            get {
                return this.incomingCallsField;
            }
            set {
                this.incomingCallsField = value;
            }
        }
        
        /// <remarks/>
        public CommPilotExpressEmailNotify voiceMailNotify {
            get {
                return this.voiceMailNotifyField;
            }
            set {
                this.voiceMailNotifyField = value;
            }
        }
    }
}
