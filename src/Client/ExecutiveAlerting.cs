namespace Device.Xsi.Client
{
    using System.Diagnostics;
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schema.broadsoft.com/xsi", IsNullable=false)]
    public class ExecutiveAlerting
    {
        
        private ExecutiveAlertingMode alertingModeField;
        
        private bool alertingModeFieldSpecified;
        
        private ExecutiveAlertingCallingLineIdNameMode alertingCallingLineIdNameModeField;
        
        private bool alertingCallingLineIdNameModeFieldSpecified;
        
        private string alertingCustomCallingLineIdNameField;
        
        private string unicodeAlertingCustomCallingLineIdNameField;
        
        private ExecutiveAlertingCallingLineIdPhoneNumberMode alertingCallingLineIdPhoneNumberModeField;
        
        private bool alertingCallingLineIdPhoneNumberModeFieldSpecified;
        
        private string alertingCustomCallingLineIdPhoneNumberField;
        
        private int callPushRecallNumberOfRingsField;
        
        private bool callPushRecallNumberOfRingsFieldSpecified;
        
        private int nextAssistantNumberOfRingsField;
        
        private bool nextAssistantNumberOfRingsFieldSpecified;
        
        private bool enableRolloverField;

        private bool enableRolloverFieldSpecified;
        
        private int rolloverWaitTimeSecondsField;
        
        private bool rolloverWaitTimeSecondsFieldSpecified;
        
        private ExecutiveRolloverActionType rolloverActionField;
        
        private bool rolloverActionFieldSpecified;
        
        private string rolloverForwardToPhoneNumberField;

        /// <remarks/>
        public ExecutiveAlertingMode alertingMode
        {
            get
            {
                return this.alertingModeField;
            }
            set
            {
                this.alertingModeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool alertingModeSpecified
        {
            get
            {
                return this.alertingModeFieldSpecified;
            }
            set
            {
                this.alertingModeFieldSpecified = value;
            }
        }

        /// <remarks/>
        public ExecutiveAlertingCallingLineIdNameMode alertingCallingLineIdNameMode
        {
            get
            {
                return this.alertingCallingLineIdNameModeField;
            }
            set
            {
                this.alertingCallingLineIdNameModeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool alertingCallingLineIdNameModeSpecified
        {
            get
            {
                return this.alertingCallingLineIdNameModeFieldSpecified;
            }
            set
            {
                this.alertingCallingLineIdNameModeFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string alertingCustomCallingLineIdName
        {
            get
            {
                return this.alertingCustomCallingLineIdNameField;
            }
            set
            {
                this.alertingCustomCallingLineIdNameField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string unicodeAlertingCustomCallingLineIdName
        {
            get
            {
                return this.unicodeAlertingCustomCallingLineIdNameField;
            }
            set
            {
                this.unicodeAlertingCustomCallingLineIdNameField = value;
            }
        }

        /// <remarks/>
        public ExecutiveAlertingCallingLineIdPhoneNumberMode alertingCallingLineIdPhoneNumberMode
        {
            get
            {
                return this.alertingCallingLineIdPhoneNumberModeField;
            }
            set
            {
                this.alertingCallingLineIdPhoneNumberModeField = value;
            }
        }
    
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool alertingCallingLineIdPhoneNumberModeSpecified
        {
            get
            {
                return this.alertingCallingLineIdPhoneNumberModeFieldSpecified;
            }
            set
            {
                this.alertingCallingLineIdPhoneNumberModeFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string alertingCustomCallingLineIdPhoneNumber
        {
            get
            {
                return this.alertingCustomCallingLineIdPhoneNumberField;
            }
            set
            {
                this.alertingCustomCallingLineIdPhoneNumberField = value;
            }
        }

        /// <remarks/>
        public int callPushRecallNumberOfRings
        {
            get
            {
                return this.callPushRecallNumberOfRingsField;
            }
            set
            {
                this.callPushRecallNumberOfRingsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool callPushRecallNumberOfRingsSpecified
        {
            get
            {
                return this.callPushRecallNumberOfRingsFieldSpecified;
            }
            set
            {
                this.callPushRecallNumberOfRingsFieldSpecified = value;
            }
        }

        /// <remarks/>
        public int nextAssistantNumberOfRings
        {
            get
            {
                return this.nextAssistantNumberOfRingsField;
            }
            set
            {
                this.nextAssistantNumberOfRingsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool nextAssistantNumberOfRingsSpecified
        {
            get
            {
                return this.nextAssistantNumberOfRingsFieldSpecified;
            }
            set
            {
                this.nextAssistantNumberOfRingsFieldSpecified = value;
            }
        }

        /// <remarks/>
        public bool enableRollover
        {
            get
            {
                return this.enableRolloverField;
            }
            set
            {
                this.enableRolloverField = value;
            }
        }
    
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableRolloverSpecified
        {
            get
            {
                return this.enableRolloverFieldSpecified;
            }
            set
            {
                this.enableRolloverFieldSpecified = value;
            }
        }
    
        /// <remarks/>
        public int rolloverWaitTimeSeconds
        {
            get
            {
                return this.rolloverWaitTimeSecondsField;
            }
            set
            {
                this.rolloverWaitTimeSecondsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool rolloverWaitTimeSecondsSpecified
        {
            get
            {
                return this.rolloverWaitTimeSecondsFieldSpecified;
            }
            set
            {
                this.rolloverWaitTimeSecondsFieldSpecified = value;
            }
        }
    
        /// <remarks/>
        public ExecutiveRolloverActionType rolloverAction
        {
            get
            {
                return this.rolloverActionField;
            }
            set
            {
                this.rolloverActionField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool rolloverActionSpecified
        {
            get
            {
                return this.rolloverActionFieldSpecified;
            }
            set
            {
                this.rolloverActionFieldSpecified = value;
            }
        }
    
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string rolloverForwardToPhoneNumber
        {
            get
            {
                return this.rolloverForwardToPhoneNumberField;
            }
            set
            {
                this.rolloverForwardToPhoneNumberField = value;
            }
        }
    }
}
