using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Device.Xsi.Client
{
    [GeneratedCode("xsd", "4.6.1055.0")]
    [DebuggerStepThrough()]
    [XmlType(AnonymousType = true, Namespace = "http://schema.broadsoft.com/xsi")]
    [XmlRoot(Namespace = "http://schema.broadsoft.com/xsi", IsNullable = false)]
    public class ACDNightService
    {
        private CallCenterScheduledServiceAction actionField;

        private bool actionSpecifiedField;

        private string businessHoursField;

        private bool forceNightServiceField;

        private bool forceNightServiceSpecifiedField;

        private bool allowManualOverrideViaFACField;

        private bool allowManualOverrideViaFACSpecifiedField;

        private string transferPhoneNumberField;

        private bool playAnnouncementBeforeActionField;

        private bool playAnnouncementBeforeActionSpecifiedField;

        private ExtendedFileResourceSelection audioMessageSelectionField;

        private bool audioMessageSelectionSpecifiedField;

        private CallCenterAnnouncementURLList audioUrlListField;

        private CallCenterAnnouncementFileList audioFileListField;

        private ExtendedFileResourceSelection videoMessageSelectionField;

        private bool videoMessageSelectionSpecifiedField;

        private CallCenterAnnouncementURLList videoUrlListField;

        private CallCenterAnnouncementFileList videoFileListField;

        private CallCenterManualNightServiceAnnouncementMode manualAnnouncementModeField;

        private bool manualAnnouncementModeSpecifiedField;

        private ExtendedFileResourceSelection manualAudioMessageSelectionField;

        private bool manualAudioMessageSelectionSpecifiedField;

        private CallCenterAnnouncementURLList manualAudioUrlListField;

        private CallCenterAnnouncementFileList manualAudioFileListField;

        private ExtendedFileResourceSelection manualVideoMessageSelectionField;

        private bool manualVideoMessageSelectionSpecifiedField;

        private CallCenterAnnouncementURLList manualVideoUrlListField;

        private CallCenterAnnouncementFileList manualVideoFileListField;

        /// <remarks/>
        public CallCenterScheduledServiceAction action
        {
            get
            {
                return this.actionField;
            }
            set
            {
                this.actionField = value;
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool actionSpecified
        {
            get
            {
                return this.actionSpecifiedField;
            }
            set
            {
                this.actionSpecifiedField = value;
            }
        }

        /// <remarks/>
        [XmlElement(DataType = "token", IsNullable = true)]
        public string businessHours
        {
            get
            {
                return this.businessHoursField;
            }
            set
            {
                this.businessHoursField = value;
            }
        }

        /// <remarks/>
        public bool forceNightService
        {
            get
            {
                return this.forceNightServiceField;
            }
            set
            {
                this.forceNightServiceField = value;
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool forceNightServiceSpecified
        {
            get
            {
                return this.forceNightServiceSpecifiedField;
            }
            set
            {
                this.forceNightServiceSpecifiedField = value;
            }
        }

        /// <remarks/>
        public bool allowManualOverrideViaFAC
        {
            get
            {
                return this.allowManualOverrideViaFACField;
            }
            set
            {
                this.allowManualOverrideViaFACField = value;
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool allowManualOverrideViaFACSpecified
        {
            get
            {
                return this.allowManualOverrideViaFACSpecifiedField;
            }
            set
            {
                this.allowManualOverrideViaFACSpecifiedField = value;
            }
        }

        /// <remarks/>
        [XmlElement(DataType = "token", IsNullable = true)]
        public string transferPhoneNumber
        {
            get
            {
                return this.transferPhoneNumberField;
            }
            set
            {
                this.transferPhoneNumberField = value;
            }
        }

        /// <remarks/>
        public bool playAnnouncementBeforeAction
        {
            get
            {
                return this.playAnnouncementBeforeActionField;
            }
            set
            {
                this.playAnnouncementBeforeActionField = value;
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool playAnnouncementBeforeActionSpecified
        {
            get
            {
                return this.playAnnouncementBeforeActionSpecifiedField;
            }
            set
            {
                this.playAnnouncementBeforeActionSpecifiedField = value;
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

        /// <remarks/>
        public CallCenterManualNightServiceAnnouncementMode manualAnnouncementMode
        {
            get
            {
                return this.manualAnnouncementModeField;
            }
            set
            {
                this.manualAnnouncementModeField = value;
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool manualAnnouncementModeSpecified
        {
            get
            {
                return this.manualAnnouncementModeSpecifiedField;
            }
            set
            {
                this.manualAnnouncementModeSpecifiedField = value;
            }
        }

        /// <remarks/>
        public ExtendedFileResourceSelection manualAudioMessageSelection
        {
            get
            {
                return this.manualAudioMessageSelectionField;
            }
            set
            {
                this.manualAudioMessageSelectionField = value;
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool manualAudioMessageSelectionSpecified
        {
            get
            {
                return this.manualAudioMessageSelectionSpecifiedField;
            }
            set
            {
                this.manualAudioMessageSelectionSpecifiedField = value;
            }
        }

        /// <remarks/>
        public CallCenterAnnouncementURLList manualAudioUrlList
        {
            get
            {
                return this.manualAudioUrlListField;
            }
            set
            {
                this.manualAudioUrlListField = value;
            }
        }

        /// <remarks/>
        public CallCenterAnnouncementFileList manualAudioFileList
        {
            get
            {
                return this.manualAudioFileListField;
            }
            set
            {
                this.manualAudioFileListField = value;
            }
        }

        /// <remarks/>
        public ExtendedFileResourceSelection manualVideoMessageSelection
        {
            get
            {
                return this.manualVideoMessageSelectionField;
            }
            set
            {
                this.manualVideoMessageSelectionField = value;
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool manualVideoMessageSelectionSpecified
        {
            get
            {
                return this.manualVideoMessageSelectionSpecifiedField;
            }
            set
            {
                this.manualVideoMessageSelectionSpecifiedField = value;
            }
        }

        /// <remarks/>
        public CallCenterAnnouncementURLList manualVideoUrlList
        {
            get
            {
                return this.manualVideoUrlListField;
            }
            set
            {
                this.manualVideoUrlListField = value;
            }
        }

        /// <remarks/>
        public CallCenterAnnouncementFileList manualVideoFileList
        {
            get
            {
                return this.manualVideoFileListField;
            }
            set
            {
                this.manualVideoFileListField = value;
            }
        }
    }
}
