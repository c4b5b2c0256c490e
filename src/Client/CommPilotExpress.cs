#pragma warning disable 1591

namespace Device.Xsi.Client {
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    [System.Xml.Serialization.XmlRootAttribute("CommPilotExpress", Namespace="http://schema.broadsoft.com/xsi", IsNullable=false)]
    public partial class CommPilotExpress {
        private System.Nullable<CommPilotExpressProfile> profileField;

        private bool profileFieldSpecified;

        private CommPilotExpressAvailableInOffice availableInOfficeField;
        
        private CommPilotExpressAvailableOutOfOffice availableOutOfOfficeField;
        
        private CommPilotExpressBusy busyField;
        
        private CommPilotExpressUnavailable unavailableField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<CommPilotExpressProfile> profile {
            get {
                return this.profileField;
            }
            set {
                this.profileField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool profileSpecified {
            get {
                return this.profileFieldSpecified;
            }
            set {
                this.profileFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public CommPilotExpressAvailableInOffice availableInOffice {
            get {
                return this.availableInOfficeField;
            }
            set {
                this.availableInOfficeField = value;
            }
        }
        
        /// <remarks/>
        public CommPilotExpressAvailableOutOfOffice availableOutOfOffice {
            get {
                return this.availableOutOfOfficeField;
            }
            set {
                this.availableOutOfOfficeField = value;
            }
        }
        
        /// <remarks/>
        public CommPilotExpressBusy busy {
            get {
                return this.busyField;
            }
            set {
                this.busyField = value;
            }
        }
        
        /// <remarks/>
        public CommPilotExpressUnavailable unavailable {
            get {
                return this.unavailableField;
            }
            set {
                this.unavailableField = value;
            }
        }
    }
}
