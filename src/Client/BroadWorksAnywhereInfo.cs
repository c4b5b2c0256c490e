#pragma warning disable 1591

namespace Device.Xsi.Client {
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    [System.Xml.Serialization.XmlRootAttribute("BroadWorksAnywhere", Namespace="http://schema.broadsoft.com/xsi", IsNullable=false)]
    public partial class BroadWorksAnywhereInfo {
        private bool alertAllLocationsForClickToDialCallsField;

        private bool alertAllLocationsForClickToDialCallsFieldSpecified;

        private bool alertAllLocationsForGroupPagingCallsField;
        private bool alertAllLocationsForGroupPagingCallsFieldSpecified;
        
        private BroadWorksAnywhereLocationInfo[] locationsField;
        
        /// <remarks/>
        public bool alertAllLocationsForClickToDialCalls {
            get {
                return this.alertAllLocationsForClickToDialCallsField;
            }
            set {
                this.alertAllLocationsForClickToDialCallsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool alertAllLocationsForClickToDialCallsSpecified {
            get {
                return this.alertAllLocationsForClickToDialCallsFieldSpecified;
            }
            set {
                this.alertAllLocationsForClickToDialCallsFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool alertAllLocationsForGroupPagingCalls {
            get {
                return this.alertAllLocationsForGroupPagingCallsField;
            }
            set {
                this.alertAllLocationsForGroupPagingCallsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool alertAllLocationsForGroupPagingCallsSpecified {
            get {
                return this.alertAllLocationsForGroupPagingCallsFieldSpecified;
            }
            set {
                this.alertAllLocationsForGroupPagingCallsFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("location", IsNullable=false)]
        public BroadWorksAnywhereLocationInfo[] locations {
            get {
                return this.locationsField;
            }
            set {
                this.locationsField = value;
            }
        }
    }
}
