using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Device.Xsi.Client
{
    [GeneratedCode("xsd", "4.6.1055.0")]
    [DebuggerStepThrough()]
    [XmlType(AnonymousType = true, Namespace = "http://schema.broadsoft.com/xsi")]
    [XmlRoot(Namespace = "http://schema.broadsoft.com/xsi", IsNullable = false)]
    public class ACDForcedForwarding : ActivatableServiceInfo
    {
        private string forwardToPhoneNumberField;

        private bool allowEnableViaFACField;

        private bool allowEnableViaFACSpecifiedField;

        private bool playAnnouncementBeforeForwardingField;

        private bool playAnnouncementBeforeForwardingSpecifiedField;

        private ExtendedFileResourceSelection audioMessageSelectionField;

        private bool audioMessageSelectionSpecifiedField;

        private CallCenterAnnouncementURLList audioUrlListField;

        private CallCenterAnnouncementFileList audioFileListField;

        private ExtendedFileResourceSelection videoMessageSelectionField;

        private bool videoMessageSelectionSpecifiedField;

        private CallCenterAnnouncementURLList videoUrlListField;

        private CallCenterAnnouncementFileList videoFileListField;

        /// <remarks/>
        [XmlElement(DataType = "token", IsNullable = true)]
        public string forwardToPhoneNumber
        {
            get
            {
                return this.forwardToPhoneNumberField;
            }
            set
            {
                this.forwardToPhoneNumberField = value;
            }
        }

        /// <remarks/>
        public bool allowEnableViaFAC
        {
            get
            {
                return this.allowEnableViaFACField;
            }
            set
            {
                this.allowEnableViaFACField = value;
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool allowEnableViaFACSpecified
        {
            get
            {
                return this.allowEnableViaFACSpecifiedField;
            }
            set
            {
                this.allowEnableViaFACSpecifiedField = value;
            }
        }

        /// <remarks/>
        public bool playAnnouncementBeforeForwarding
        {
            get
            {
                return this.playAnnouncementBeforeForwardingField;
            }
            set
            {
                this.playAnnouncementBeforeForwardingField = value;
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool playAnnouncementBeforeForwardingSpecified
        {
            get
            {
                return this.playAnnouncementBeforeForwardingSpecifiedField;
            }
            set
            {
                this.playAnnouncementBeforeForwardingSpecifiedField = value;
            }
        }

        /// <remarks/>
        public ExtendedFileResourceSelection audioMessageSelection
        {
            get
            {
                return this.audioMessageSelectionField;
            }
            set
            {
                this.audioMessageSelectionField = value;
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool audioMessageSelectionSpecified
        {
            get
            {
                return this.audioMessageSelectionSpecifiedField;
            }
            set
            {
                this.audioMessageSelectionSpecifiedField = value;
            }
        }

        /// <remarks/>
        public CallCenterAnnouncementURLList audioUrlList
        {
            get
            {
                return this.audioUrlListField;
            }
            set
            {
                this.audioUrlListField = value;
            }
        }

        /// <remarks/>
        public CallCenterAnnouncementFileList audioFileList
        {
            get
            {
                return this.audioFileListField;
            }
            set
            {
                this.audioFileListField = value;
            }
        }

        /// <remarks/>
        public ExtendedFileResourceSelection videoMessageSelection
        {
            get
            {
                return this.videoMessageSelectionField;
            }
            set
            {
                this.videoMessageSelectionField = value;
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool videoMessageSelectionSpecified
        {
            get
            {
                return this.videoMessageSelectionSpecifiedField;
            }
            set
            {
                this.videoMessageSelectionSpecifiedField = value;
            }
        }

        /// <remarks/>
        public CallCenterAnnouncementURLList videoUrlList
        {
            get
            {
                return this.videoUrlListField;
            }
            set
            {
                this.videoUrlListField = value;
            }
        }

        /// <remarks/>
        public CallCenterAnnouncementFileList videoFileList
        {
            get
            {
                return this.videoFileListField;
            }
            set
            {
                this.videoFileListField = value;
            }
        }
    }
}
