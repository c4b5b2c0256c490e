#pragma warning disable 1591

namespace Device.Xsi.Client {
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    [System.Xml.Serialization.XmlRootAttribute("CallTransfer", Namespace="http://schema.broadsoft.com/xsi", IsNullable=false)]
    public partial class CallTransferInfo {
        private bool recallActiveField;

        private bool recallActiveFieldSpecified;

        private int recallNumberOfRingsField;

        private bool recallNumberOfRingsFieldSpecified;

        private bool busyCampOnActiveField;

        private bool busyCampOnActiveFieldSpecified;

        private int busyCampOnSecondsField;

        private bool busyCampOnSecondsFieldSpecified;

        private bool useDiversionInhibitorForBlindTransferField;

        private bool useDiversionInhibitorForBlindTransferFieldSpecified;

        private bool useDiversionInhibitorForConsultativeCallsField;

        private bool useDiversionInhibitorForConsultativeCallsFieldSpecified;
        
        /// <remarks/>
        public bool recallActive {
            get {
                return this.recallActiveField;
            }
            set {
                this.recallActiveField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool recallActiveSpecified {
            get {
                return this.recallActiveFieldSpecified;
            }
            set {
                this.recallActiveFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int recallNumberOfRings {
            get {
                return this.recallNumberOfRingsField;
            }
            set {
                this.recallNumberOfRingsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool recallNumberOfRingsSpecified {
            get {
                return this.recallNumberOfRingsFieldSpecified;
            }
            set {
                this.recallNumberOfRingsFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool busyCampOnActive {
            get {
                return this.busyCampOnActiveField;
            }
            set {
                this.busyCampOnActiveField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool busyCampOnActiveSpecified {
            get {
                return this.busyCampOnActiveFieldSpecified;
            }
            set {
                this.busyCampOnActiveFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int busyCampOnSeconds {
            get {
                return this.busyCampOnSecondsField;
            }
            set {
                this.busyCampOnSecondsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool busyCampOnSecondsSpecified {
            get {
                return this.busyCampOnSecondsFieldSpecified;
            }
            set {
                this.busyCampOnSecondsFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool useDiversionInhibitorForBlindTransfer {
            get {
                return this.useDiversionInhibitorForBlindTransferField;
            }
            set {
                this.useDiversionInhibitorForBlindTransferField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool useDiversionInhibitorForBlindTransferSpecified {
            get {
                return this.useDiversionInhibitorForBlindTransferFieldSpecified;
            }
            set {
                this.useDiversionInhibitorForBlindTransferFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool useDiversionInhibitorForConsultativeCalls {
            get {
                return this.useDiversionInhibitorForConsultativeCallsField;
            }
            set {
                this.useDiversionInhibitorForConsultativeCallsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool useDiversionInhibitorForConsultativeCallsSpecified {
            get {
                return this.useDiversionInhibitorForConsultativeCallsFieldSpecified;
            }
            set {
                this.useDiversionInhibitorForConsultativeCallsFieldSpecified = value;
            }
        }
    }
}
