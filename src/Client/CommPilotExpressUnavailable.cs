#pragma warning disable 1591

namespace Device.Xsi.Client {
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    public partial class CommPilotExpressUnavailable {
        private CommPilotExpressRedirectionWithException incomingCallsField;
        
        private CommPilotExpressVoiceMailGreeting voiceMailGreetingField;

        private bool voiceMailGreetingFieldSpecified;
        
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
        public CommPilotExpressVoiceMailGreeting voiceMailGreeting {
            get {
                return this.voiceMailGreetingField;
            }
            set {
                this.voiceMailGreetingField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool voiceMailGreetingSpecified {
            get {
                return this.voiceMailGreetingFieldSpecified;
            }
            set {
                this.voiceMailGreetingFieldSpecified = value;
            }
        }
    }
}
