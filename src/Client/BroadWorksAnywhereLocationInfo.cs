#pragma warning disable 1591

namespace Device.Xsi.Client {
    using System.Xml;
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    public partial class BroadWorksAnywhereLocationInfo {
        private string locationUriField;
        
        private Address phoneNumberField;
        
        private bool activeField;

        private bool activeFieldSpecified;
        
        private string descriptionField;
        
        private CriteriaActivation[] criteriaActivationsField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string locationUri {
            get {
                return this.locationUriField;
            }
            set {
                this.locationUriField = value;
            }
        }
        
        /// <remarks/>
        public Address phoneNumber {
            get {
                return this.phoneNumberField;
            }
            set {
                this.phoneNumberField = value;
            }
        }
        
        /// <remarks/>
        public bool active {
            get {
                return this.activeField;
            }
            set {
                this.activeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool activeSpecified {
            get {
                return this.activeFieldSpecified;
            }
            set {
                this.activeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("criteriaActivation", IsNullable=false)]
        public CriteriaActivation[] criteriaActivations {
            get {
                return this.criteriaActivationsField;
            }
            set {
                this.criteriaActivationsField = value;
            }
        }
    }
}
