#pragma warning disable 1591

namespace Device.Xsi.Client {
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    public partial class CommPilotExpressAvailableInOffice {
        private Address additionalPhoneNumberToRingField;
        
        private CommPilotExpressRedirection busySettingField;
        
        private CommPilotExpressRedirection noAnswerSettingField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public Address additionalPhoneNumberToRing {
            get {
                return this.additionalPhoneNumberToRingField;
            }
            set {
                this.additionalPhoneNumberToRingField = value;
            }
        }
        
        /// <remarks/>
        public CommPilotExpressRedirection busySetting {
            get {
                return this.busySettingField;
            }
            set {
                this.busySettingField = value;
            }
        }
        
        /// <remarks/>
        public CommPilotExpressRedirection noAnswerSetting {
            get {
                return this.noAnswerSettingField;
            }
            set {
                this.noAnswerSettingField = value;
            }
        }
    }
}
