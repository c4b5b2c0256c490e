#pragma warning disable 1591

namespace Device.Xsi.Client {
    using System.Xml;
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    public partial class CommPilotExpressRedirectionWithException {
        private bool sendCallsToVoiceMailExceptExcludedAddressesField;

        private bool sendCallsToVoiceMailExceptExcludedAddressesFieldSpecified;
        
        private Address excludedAddress1Field;
        
        private Address excludedAddress2Field;
        
        private Address excludedAddress3Field;
        
        private Address forwardToAddressField;
        
        /// <remarks/>
        public bool sendCallsToVoiceMailExceptExcludedAddresses {
            get {
                return this.sendCallsToVoiceMailExceptExcludedAddressesField;
            }
            set {
                this.sendCallsToVoiceMailExceptExcludedAddressesField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool sendCallsToVoiceMailExceptExcludedAddressesSpecified {
            get {
                return this.sendCallsToVoiceMailExceptExcludedAddressesFieldSpecified;
            }
            set {
                this.sendCallsToVoiceMailExceptExcludedAddressesFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public Address excludedAddress1 {
            get {
                return this.excludedAddress1Field;
            }
            set {
                this.excludedAddress1Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public Address excludedAddress2 {
            get {
                return this.excludedAddress2Field;
            }
            set {
                this.excludedAddress2Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public Address excludedAddress3 {
            get {
                return this.excludedAddress3Field;
            }
            set {
                this.excludedAddress3Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public Address forwardToAddress {
            get {
                return this.forwardToAddressField;
            }
            set {
                this.forwardToAddressField = value;
            }
        }
    }
}
