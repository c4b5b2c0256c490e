using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Device.Xsi.Client
{
    [GeneratedCode("xsd", "4.6.1055.0")]
    [DebuggerStepThrough()]
    [XmlType(AnonymousType = true, Namespace = "http://schema.broadsoft.com/xsi")]
    [XmlRoot(Namespace = "http://schema.broadsoft.com/xsi", IsNullable = false)]
    public class ACDDNISKey
    {
        private string dnisPhoneNumberField;

        private string extensionField;

        private bool useCustomCLIDSettingsField;

        private bool useCustomCLIDSettingsSpecifiedField;

        private string callingLineIdPhoneNumberField;

        private string callingLineIdLastNameField;

        private string callingLineIdFirstNameField;

        private bool useCustomDnisAnnouncementSettingsField;

        private bool useCustomDnisAnnouncementSettingsSpecifiedField;

        private ACDPriorityType priorityField;

        private bool allowOutgoingACDCallField;

        private bool allowOutgoingACDCallSpecifiedField;

        /// <remarks/>
        [XmlElement(DataType = "token")]
        public string dnisPhoneNumber
        {
            get
            {
                return this.dnisPhoneNumberField;
            }
            set
            {
                this.dnisPhoneNumberField = value;
            }
        }

        /// <remarks/>
        [XmlElement(DataType = "token")]
        public string extension
        {
            get
            {
                return this.extensionField;
            }
            set
            {
                this.extensionField = value;
            }
        }

        /// <remarks/>
        public bool useCustomCLIDSettings
        {
            get
            {
                return this.useCustomCLIDSettingsField;
            }
            set
            {
                this.useCustomCLIDSettingsField = value;
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool useCustomCLIDSettingsSpecified
        {
            get
            {
                return this.useCustomCLIDSettingsSpecifiedField;
            }
            set
            {
                this.useCustomCLIDSettingsSpecifiedField = value;
            }
        }

        /// <remarks/>
        [XmlElement(DataType = "token")]
        public string callingLineIdPhoneNumber
        {
            get
            {
                return this.callingLineIdPhoneNumberField;
            }
            set
            {
                this.callingLineIdPhoneNumberField = value;
            }
        }

        /// <remarks/>
        [XmlElement(DataType = "token")]
        public string callingLineIdLastName
        {
            get
            {
                return this.callingLineIdLastNameField;
            }
            set
            {
                this.callingLineIdLastNameField = value;
            }
        }

        /// <remarks/>
        [XmlElement(DataType = "token")]
        public string callingLineIdFirstName
        {
            get
            {
                return this.callingLineIdFirstNameField;
            }
            set
            {
                this.callingLineIdFirstNameField = value;
            }
        }

        /// <remarks/>
        public bool useCustomDnisAnnouncementSettings
        {
            get
            {
                return this.useCustomDnisAnnouncementSettingsField;
            }
            set
            {
                this.useCustomDnisAnnouncementSettingsField = value;
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool useCustomDnisAnnouncementSettingsSpecified
        {
            get
            {
                return this.useCustomDnisAnnouncementSettingsSpecifiedField;
            }
            set
            {
                this.useCustomDnisAnnouncementSettingsSpecifiedField = value;
            }
        }

        /// <remarks/>
        public ACDPriorityType priority
        {
            get
            {
                return this.priorityField;
            }
            set
            {
                this.priorityField = value;
            }
        }

        /// <remarks/>
        public bool allowOutgoingACDCall
        {
            get
            {
                return this.allowOutgoingACDCallField;
            }
            set
            {
                this.allowOutgoingACDCallField = value;
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool allowOutgoingACDCallSpecified
        {
            get
            {
                return this.allowOutgoingACDCallSpecifiedField;
            }
            set
            {
                this.allowOutgoingACDCallSpecifiedField = value;
            }
        }
    }
}
