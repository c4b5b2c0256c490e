#pragma warning disable 1591

namespace Device.Xsi.Client {
    using System.Xml;
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    public partial class CommPilotExpressRedirection {
        private CommPilotExpressRedirectionAction actionField;

        private bool actionFieldSpecified;
        
        private Address forwardingAddressField;
        
        /// <remarks/>
        public CommPilotExpressRedirectionAction action {
            get {
                return this.actionField;
            }
            set {
                this.actionField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool actionSpecified {
            get {
                return this.actionFieldSpecified;
            }
            set {
                this.actionFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public Address forwardingAddress {
            get {
                return this.forwardingAddressField;
            }
            set {
                this.forwardingAddressField = value;
            }
        }
    }
}
