using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Xml.Serialization;
using UC.Common.Extensions;

namespace Device.Xsi.Client
{

    /// <summary>
    /// Information for the Third Party Voice Mail Support service
    /// </summary>
    [GeneratedCode("xsd", "4.6.1055.0")]
    [DebuggerStepThrough()]
    [XmlType(AnonymousType = true, Namespace = "http://schema.broadsoft.com/xsi")]
    [XmlRoot(Namespace = "http://schema.broadsoft.com/xsi", IsNullable = false)]
    public partial class ThirdPartyVoiceMailSupport : ActivatableServiceInfo
    {

        private bool busyRedirectToVoiceMailField;

        private bool busyRedirectToVoiceMailFieldSpecified;

        private bool noAnswerRedirectToVoiceMailField;

        private bool noAnswerRedirectToVoiceMailFieldSpecified;

        private bool alwaysRedirectToVoiceMailField;

        private bool alwaysRedirectToVoiceMailFieldSpecified;

        private bool outOfPrimaryZoneRedirectToVoiceMailField;

        private bool outOfPrimaryZoneRedirectToVoiceMailFieldSpecified;

        private int noAnswerNumberOfRingsField;

        private bool noAnswerNumberOfRingsFieldSpecified;

        /// <summary>
        /// If true, calls redirected to voice mail will be greeted with the busy greeting.
        /// </summary>
        public bool busyRedirectToVoiceMail
        {
            get
            {
                return this.busyRedirectToVoiceMailField;
            }
            set
            {
                this.busyRedirectToVoiceMailField = value;
            }
        }

        [XmlIgnore()]
        public bool busyRedirectToVoiceMailSpecified
        {
            get
            {
                return this.busyRedirectToVoiceMailFieldSpecified;
            }
            set
            {
                this.busyRedirectToVoiceMailFieldSpecified = value;
            }
        }

        /// <summary>
        /// If true, calls redirected to voice mail will be greeted with the no-answer greeting.
        /// </summary>
        public bool noAnswerRedirectToVoiceMail
        {
            get
            {
                return this.noAnswerRedirectToVoiceMailField;
            }
            set
            {
                this.noAnswerRedirectToVoiceMailField = value;
            }
        }

        [XmlIgnore()]
        public bool noAnswerRedirectToVoiceMailSpecified
        {
            get
            {
                return this.noAnswerRedirectToVoiceMailFieldSpecified;
            }
            set
            {
                this.noAnswerRedirectToVoiceMailFieldSpecified = value;
            }
        }

        /// <summary>
        /// If true, calls are redirected to voice mail.
        /// </summary>
        public bool alwaysRedirectToVoiceMail
        {
            get
            {
                return this.alwaysRedirectToVoiceMailField;
            }
            set
            {
                this.alwaysRedirectToVoiceMailField = value;
            }
        }

        [XmlIgnore()]
        public bool alwaysRedirectToVoiceMailSpecified
        {
            get
            {
                return this.alwaysRedirectToVoiceMailFieldSpecified;
            }
            set
            {
                this.alwaysRedirectToVoiceMailFieldSpecified = value;
            }
        }

        /// <summary>
        /// If true, calls redirected to voice mail will be greeted with the offline greeting.
        /// </summary>
        public bool outOfPrimaryZoneRedirectToVoiceMail
        {
            get
            {
                return this.outOfPrimaryZoneRedirectToVoiceMailField;
            }
            set
            {
                this.outOfPrimaryZoneRedirectToVoiceMailField = value;
            }
        }

        [XmlIgnore()]
        public bool outOfPrimaryZoneRedirectToVoiceMailSpecified
        {
            get
            {
                return this.outOfPrimaryZoneRedirectToVoiceMailFieldSpecified;
            }
            set
            {
                this.outOfPrimaryZoneRedirectToVoiceMailFieldSpecified = value;
            }
        }

        /// <summary>
        /// The number of rings the call will ring before being redirected.
        /// </summary>
        public int noAnswerNumberOfRings
        {
            get
            {
                return this.noAnswerNumberOfRingsField;
            }
            set
            {
                this.noAnswerNumberOfRingsField = value;
            }
        }

        [XmlIgnore()]
        public bool noAnswerNumberOfRingsSpecified
        {
            get
            {
                return this.noAnswerNumberOfRingsFieldSpecified;
            }
            set
            {
                this.noAnswerNumberOfRingsFieldSpecified = value;
            }
        }
    }

    /// <summary>
    /// List of alias phone numbers for the user.
    /// </summary>
    [GeneratedCode("xsd", "4.6.1055.0")]
    [DebuggerStepThrough()]
    [XmlType(AnonymousType = true, Namespace = "http://schema.broadsoft.com/xsi")]
    [XmlRoot(Namespace = "http://schema.broadsoft.com/xsi", IsNullable = false)]
    public partial class VoiceMessagingAliasList
    {

        private string[] phoneNumberField;

        /// <summary>
        /// Phone number.
        /// </summary>
        [XmlElement("phoneNumber", DataType = "token")]
        public string[] phoneNumber
        {
            get
            {
                return this.phoneNumberField;
            }
            set
            {
                this.phoneNumberField = value;
            }
        }
    }

    /// <summary>
    /// List of distribution list members.
    /// </summary>
    [GeneratedCode("xsd", "4.6.1055.0")]
    [DebuggerStepThrough()]
    [XmlType(AnonymousType = true, Namespace = "http://schema.broadsoft.com/xsi")]
    [XmlRoot(Namespace = "http://schema.broadsoft.com/xsi", IsNullable = false)]
    public partial class VoiceMessagingDistributionList
    {

        private string descriptionField;

        private string[] phoneNumberListField;

        /// <summary>
        /// Description of the distribution list.
        /// </summary>
        [XmlElement(DataType = "token", IsNullable = true)]
        public string description
        {
            get
            {
                return this.descriptionField;
            }
            set
            {
                this.descriptionField = value;
            }
        }

        /// <summary>
        /// List of phone numbers that are members of the distribution list.
        /// </summary>
        [XmlArray(IsNullable = true)]
        [XmlArrayItem("phoneNumber", DataType = "token", IsNullable = false)]
        public string[] phoneNumberList
        {
            get
            {
                return this.phoneNumberListField;
            }
            set
            {
                this.phoneNumberListField = value;
            }
        }
    }

    /// <summary>
    /// The greeting settings for the Voice Messaging Service
    /// </summary>
    [GeneratedCode("xsd", "4.6.1055.0")]
    [DebuggerStepThrough()]
    [XmlType(AnonymousType = true, Namespace = "http://schema.broadsoft.com/xsi")]
    [XmlRoot(Namespace = "http://schema.broadsoft.com/xsi", IsNullable = false)]
    public partial class VoiceMessagingGreetings
    {

        private AnnouncementSelection busyAnnouncementSelectionField;

        private bool busyAnnouncementSelectionFieldSpecified;

        private LabeledMediaFileResource busyPersonalAudioFileField;

        private LabeledMediaFileResource busyPersonalVideoFileField;

        private VoiceMessagingNoAnswerGreetingSelection noAnswerAnnouncementSelectionField;

        private bool noAnswerAnnouncementSelectionFieldSpecified;

        private LabeledMediaFileResource noAnswerPersonalAudioFileField;

        private LabeledMediaFileResource noAnswerPersonalVideoFileField;

        private bool disableExtendedAwayMessageDepositField;

        private bool disableExtendedAwayMessageDepositFieldSpecified;

        private bool enableExtendedAwayGreetingField;

        private bool enableExtendedAwayGreetingFieldSpecified;

        private LabeledMediaFileResource noAnswerExtendedAwayAudioFileField;

        private LabeledMediaFileResource noAnswerExtendedAwayVideoFileField;

        private VoiceMessagingAlternateNoAnswerGreeting noAnswerAlternateGreeting01Field;

        private VoiceMessagingAlternateNoAnswerGreeting noAnswerAlternateGreeting02Field;

        private VoiceMessagingAlternateNoAnswerGreeting noAnswerAlternateGreeting03Field;

        private int noAnswerNumberOfRingsField;

        private bool noAnswerNumberOfRingsFieldSpecified;

        private bool disableMessageDepositField;

        private bool disableMessageDepositFieldSpecified;

        private VoiceMessagingDisableMessageDepositSelection disableMessageDepositActionField;

        private bool disableMessageDepositActionFieldSpecified;

        private string greetingOnlyForwardDestinationField;

        /// <summary>
        /// The Voice Messaging busy greeting selection. The busy greeting can be disabled, silence,
        /// a personal audio greeting, or a file repository audio greeting
        /// </summary>
        public AnnouncementSelection busyAnnouncementSelection
        {
            get
            {
                return this.busyAnnouncementSelectionField;
            }
            set
            {
                this.busyAnnouncementSelectionField = value;
            }
        }

        [XmlIgnore()]
        public bool busyAnnouncementSelectionSpecified
        {
            get
            {
                return this.busyAnnouncementSelectionFieldSpecified;
            }
            set
            {
                this.busyAnnouncementSelectionFieldSpecified = value;
            }
        }

        /// <summary>
        /// The personal voice messaging busy greeting audio file. The Xsi server expects this
        /// structured as the VoiceMessagingResourceEdit.
        /// </summary>
        public LabeledMediaFileResource busyPersonalAudioFile
        {
            get
            {
                return this.busyPersonalAudioFileField;
            }
            set
            {
                this.busyPersonalAudioFileField = value;
            }
        }

        /// <summary>
        /// The personal voice messaging busy greeting video file. The Xsi server expects this
        /// structured as the VoiceMessagingResourceEdit.
        /// </summary>
        public LabeledMediaFileResource busyPersonalVideoFile
        {
            get
            {
                return this.busyPersonalVideoFileField;
            }
            set
            {
                this.busyPersonalVideoFileField = value;
            }
        }

        /// <summary>
        /// The Voice Messaging no answer greeting selection. The no answer greeting can be disabled,
        /// silence, a personal audio greeting, or a file repository audio greeting
        /// </summary>
        public VoiceMessagingNoAnswerGreetingSelection noAnswerAnnouncementSelection
        {
            get
            {
                return this.noAnswerAnnouncementSelectionField;
            }
            set
            {
                this.noAnswerAnnouncementSelectionField = value;
            }
        }

        [XmlIgnore()]
        public bool noAnswerAnnouncementSelectionSpecified
        {
            get
            {
                return this.noAnswerAnnouncementSelectionFieldSpecified;
            }
            set
            {
                this.noAnswerAnnouncementSelectionFieldSpecified = value;
            }
        }

        /// <summary>
        /// The personal voice messaging no answer greeting audio file. The Xsi server expects this
        /// structured as the VoiceMessagingResourceEdit.
        /// </summary>
        public LabeledMediaFileResource noAnswerPersonalAudioFile
        {
            get
            {
                return this.noAnswerPersonalAudioFileField;
            }
            set
            {
                this.noAnswerPersonalAudioFileField = value;
            }
        }

        /// <summary>
        /// The personal voice messaging no answer greeting video file. The Xsi server expects this
        /// structured as the VoiceMessagingResourceEdit.
        /// </summary>
        public LabeledMediaFileResource noAnswerPersonalVideoFile
        {
            get
            {
                return this.noAnswerPersonalVideoFileField;
            }
            set
            {
                this.noAnswerPersonalVideoFileField = value;
            }
        }

        /// <summary>
        /// If true, the ability to deposit extended away voice messages is disabled.
        /// </summary>
        public bool disableExtendedAwayMessageDeposit
        {
            get
            {
                return this.disableExtendedAwayMessageDepositField;
            }
            set
            {
                this.disableExtendedAwayMessageDepositField = value;
            }
        }

        [XmlIgnore()]
        public bool disableExtendedAwayMessageDepositSpecified
        {
            get
            {
                return this.disableExtendedAwayMessageDepositFieldSpecified;
            }
            set
            {
                this.disableExtendedAwayMessageDepositFieldSpecified = value;
            }
        }

        /// <summary>
        /// If true, the extended away greeting is enabled.
        /// </summary>
        public bool enableExtendedAwayGreeting
        {
            get
            {
                return this.enableExtendedAwayGreetingField;
            }
            set
            {
                this.enableExtendedAwayGreetingField = value;
            }
        }

        [XmlIgnore()]
        public bool enableExtendedAwayGreetingSpecified
        {
            get
            {
                return this.enableExtendedAwayGreetingFieldSpecified;
            }
            set
            {
                this.enableExtendedAwayGreetingFieldSpecified = value;
            }
        }

        /// <summary>
        /// The personal voice messaging extended away greeting audio file. The Xsi server expects this
        /// structured as the VoiceMessagingResourceEdit.
        /// </summary>
        public LabeledMediaFileResource noAnswerExtendedAwayAudioFile
        {
            get
            {
                return this.noAnswerExtendedAwayAudioFileField;
            }
            set
            {
                this.noAnswerExtendedAwayAudioFileField = value;
            }
        }

        /// <summary>
        /// The personal voice messaging extended away greeting video file. The Xsi server expects this
        /// structured as the VoiceMessagingResourceEdit.
        /// </summary>
        public LabeledMediaFileResource noAnswerExtendedAwayVideoFile
        {
            get
            {
                return this.noAnswerExtendedAwayVideoFileField;
            }
            set
            {
                this.noAnswerExtendedAwayVideoFileField = value;
            }
        }

        /// <summary>
        /// The alternate no answer greeting, and it's activation schedules
        /// </summary>
        public VoiceMessagingAlternateNoAnswerGreeting noAnswerAlternateGreeting01
        {
            get
            {
                return this.noAnswerAlternateGreeting01Field;
            }
            set
            {
                this.noAnswerAlternateGreeting01Field = value;
            }
        }

        /// <summary>
        /// The alternate no answer greeting, and it's activation schedules
        /// </summary>
        public VoiceMessagingAlternateNoAnswerGreeting noAnswerAlternateGreeting02
        {
            get
            {
                return this.noAnswerAlternateGreeting02Field;
            }
            set
            {
                this.noAnswerAlternateGreeting02Field = value;
            }
        }

        /// <summary>
        /// The alternate no answer greeting, and it's activation schedules
        /// </summary>
        public VoiceMessagingAlternateNoAnswerGreeting noAnswerAlternateGreeting03
        {
            get
            {
                return this.noAnswerAlternateGreeting03Field;
            }
            set
            {
                this.noAnswerAlternateGreeting03Field = value;
            }
        }

        /// <summary>
        /// The number of rings the call will have to ring before being forwarded to voice mail
        /// </summary>
        public int noAnswerNumberOfRings
        {
            get
            {
                return this.noAnswerNumberOfRingsField;
            }
            set
            {
                this.noAnswerNumberOfRingsField = value;
            }
        }

        [XmlIgnore()]
        public bool noAnswerNumberOfRingsSpecified
        {
            get
            {
                return this.noAnswerNumberOfRingsFieldSpecified;
            }
            set
            {
                this.noAnswerNumberOfRingsFieldSpecified = value;
            }
        }

        /// <summary>
        /// If true, will disable calls from sending voice mail messages to the user.
        /// </summary>
        public bool disableMessageDeposit
        {
            get
            {
                return this.disableMessageDepositField;
            }
            set
            {
                this.disableMessageDepositField = value;
            }
        }

        [XmlIgnore()]
        public bool disableMessageDepositSpecified
        {
            get
            {
                return this.disableMessageDepositFieldSpecified;
            }
            set
            {
                this.disableMessageDepositFieldSpecified = value;
            }
        }

        /// <summary>
        /// What voice messages will do if deposit is disabled either by calendar or disableMessageDeposit
        /// field
        /// </summary>
        public VoiceMessagingDisableMessageDepositSelection disableMessageDepositAction
        {
            get
            {
                return this.disableMessageDepositActionField;
            }
            set
            {
                this.disableMessageDepositActionField = value;
            }
        }

        [XmlIgnore()]
        public bool disableMessageDepositActionSpecified
        {
            get
            {
                return this.disableMessageDepositActionFieldSpecified;
            }
            set
            {
                this.disableMessageDepositActionFieldSpecified = value;
            }
        }

        /// <summary>
        /// If phone number and greeting are only, forward all calls here.
        /// </summary>
        [XmlElement(DataType = "token", IsNullable = true)]
        public string greetingOnlyForwardDestination
        {
            get
            {
                return this.greetingOnlyForwardDestinationField;
            }
            set
            {
                this.greetingOnlyForwardDestinationField = value;
            }
        }
    }

    /// <summary>
    /// Information for the Voice Messaging service.
    /// </summary>
    [GeneratedCode("xsd", "4.6.1055.0")]
    [DebuggerStepThrough()]
    [XmlType(AnonymousType = true, Namespace = "http://schema.broadsoft.com/xsi")]
    [XmlRoot(Namespace = "http://schema.broadsoft.com/xsi", IsNullable = false)]
    public partial class VoiceMessaging : ActivatableServiceInfo
    {

        private VoiceMessagingMessageProcessing processingField;

        private bool processingFieldSpecified;

        private string voiceMessageDeliveryEmailAddressField;

        private bool usePhoneMessageWaitingIndicatorField;

        private bool usePhoneMessageWaitingIndicatorFieldSpecified;

        private bool sendVoiceMessageNotifyEmailField;

        private bool sendVoiceMessageNotifyEmailFieldSpecified;

        private string voiceMessageNotifyEmailAddressField;

        private bool sendCarbonCopyVoiceMessageField;

        private bool sendCarbonCopyVoiceMessageFieldSpecified;

        private string voiceMessageCarbonCopyEmailAddressField;

        private bool transferOnZeroToPhoneNumberField;

        private bool transferOnZeroToPhoneNumberFieldSpecified;

        private string transferPhoneNumberField;

        private bool alwaysRedirectToVoiceMailField;

        private bool alwaysRedirectToVoiceMailFieldSpecified;

        private bool busyRedirectToVoiceMailField;

        private bool busyRedirectToVoiceMailFieldSpecified;

        private bool noAnswerRedirectToVoiceMailField;

        private bool noAnswerRedirectToVoiceMailFieldSpecified;

        private bool outOfPrimaryZoneRedirectToVoiceMailField;

        private bool outOfPrimaryZoneRedirectToVoiceMailFieldSpecified;

        /// <summary>
        /// confirmationOnly - Only confirms that a message was left.
        /// sendCopyOfMessageToMyEmailAddress - Send the message and store a copy on the broadworks
        /// voice messaging server.
        /// sendCopyOfMessageToMyEmailAddressAndDelete - Send the message and delete it from the broadworks
        /// voice messaging server.
        /// sendCopyOfMessageToRecipientMailServerAddress - Send the message to the configured email
        /// address and store a copy on the broadworks voice messaging server.
        /// sendCopyOfMessageToMyEmailAddressRecipientMailServerAddressAndDelete - Send the message
        /// to both the personal email address and configured email address and delete it from the broadworks
        /// voice messaging server.
        /// </summary>
        public VoiceMessagingMessageProcessing processing
        {
            get
            {
                return this.processingField;
            }
            set
            {
                this.processingField = value;
            }
        }

        [XmlIgnore()]
        public bool processingSpecified
        {
            get
            {
                return this.processingFieldSpecified;
            }
            set
            {
                this.processingFieldSpecified = value;
            }
        }

        /// <summary>
        /// E-mail address where voice messages should be delivered.
        /// </summary>
        [XmlElement(DataType = "token", IsNullable = true)]
        public string voiceMessageDeliveryEmailAddress
        {
            get
            {
                return this.voiceMessageDeliveryEmailAddressField;
            }
            set
            {
                this.voiceMessageDeliveryEmailAddressField = value;
            }
        }

        /// <summary>
        /// Select if the phone message waiting indicator is turned on when there are 1 or more voice
        /// messages.
        /// </summary>
        public bool usePhoneMessageWaitingIndicator
        {
            get
            {
                return this.usePhoneMessageWaitingIndicatorField;
            }
            set
            {
                this.usePhoneMessageWaitingIndicatorField = value;
            }
        }

        [XmlIgnore()]
        public bool usePhoneMessageWaitingIndicatorSpecified
        {
            get
            {
                return this.usePhoneMessageWaitingIndicatorFieldSpecified;
            }
            set
            {
                this.usePhoneMessageWaitingIndicatorFieldSpecified = value;
            }
        }

        /// <summary>
        /// Select if voice message notification email should be sent to voiceMessageNotifyEmailAddress
        /// when a voice message is deposited.
        /// </summary>
        public bool sendVoiceMessageNotifyEmail
        {
            get
            {
                return this.sendVoiceMessageNotifyEmailField;
            }
            set
            {
                this.sendVoiceMessageNotifyEmailField = value;
            }
        }

        [XmlIgnore()]
        public bool sendVoiceMessageNotifyEmailSpecified
        {
            get
            {
                return this.sendVoiceMessageNotifyEmailFieldSpecified;
            }
            set
            {
                this.sendVoiceMessageNotifyEmailFieldSpecified = value;
            }
        }

        /// <summary>
        /// E-mail address to send voice message notification emails to.
        /// </summary>
        [XmlElement(DataType = "token", IsNullable = true)]
        public string voiceMessageNotifyEmailAddress
        {
            get
            {
                return this.voiceMessageNotifyEmailAddressField;
            }
            set
            {
                this.voiceMessageNotifyEmailAddressField = value;
            }
        }

        /// <summary>
        /// Select if a carbon copy of voice messages is to be sent to voiceMessageCarbonCopyEmailAddress.
        /// </summary>
        public bool sendCarbonCopyVoiceMessage
        {
            get
            {
                return this.sendCarbonCopyVoiceMessageField;
            }
            set
            {
                this.sendCarbonCopyVoiceMessageField = value;
            }
        }

        [XmlIgnore()]
        public bool sendCarbonCopyVoiceMessageSpecified
        {
            get
            {
                return this.sendCarbonCopyVoiceMessageFieldSpecified;
            }
            set
            {
                this.sendCarbonCopyVoiceMessageFieldSpecified = value;
            }
        }

        /// <summary>
        /// E-mail address to send voice message carbon copies to.
        /// </summary>
        [XmlElement(DataType = "token", IsNullable = true)]
        public string voiceMessageCarbonCopyEmailAddress
        {
            get
            {
                return this.voiceMessageCarbonCopyEmailAddressField;
            }
            set
            {
                this.voiceMessageCarbonCopyEmailAddressField = value;
            }
        }

        /// <summary>
        /// Select if calls to the voicemail portal are to transfered out if the user enters 0.
        /// </summary>
        public bool transferOnZeroToPhoneNumber
        {
            get
            {
                return this.transferOnZeroToPhoneNumberField;
            }
            set
            {
                this.transferOnZeroToPhoneNumberField = value;
            }
        }

        [XmlIgnore()]
        public bool transferOnZeroToPhoneNumberSpecified
        {
            get
            {
                return this.transferOnZeroToPhoneNumberFieldSpecified;
            }
            set
            {
                this.transferOnZeroToPhoneNumberFieldSpecified = value;
            }
        }

        /// <summary>
        /// Phone number to which calls are to be transfered.
        /// </summary>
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

        /// <summary>
        /// If true, calls are to be forwarded to voice mail.
        /// </summary>
        public bool alwaysRedirectToVoiceMail
        {
            get
            {
                return this.alwaysRedirectToVoiceMailField;
            }
            set
            {
                this.alwaysRedirectToVoiceMailField = value;
            }
        }

        [XmlIgnore()]
        public bool alwaysRedirectToVoiceMailSpecified
        {
            get
            {
                return this.alwaysRedirectToVoiceMailFieldSpecified;
            }
            set
            {
                this.alwaysRedirectToVoiceMailFieldSpecified = value;
            }
        }

        /// <summary>
        /// If true, calls redirected to voice mail are to be greeted with the busy greeting.
        /// </summary>
        public bool busyRedirectToVoiceMail
        {
            get
            {
                return this.busyRedirectToVoiceMailField;
            }
            set
            {
                this.busyRedirectToVoiceMailField = value;
            }
        }

        [XmlIgnore()]
        public bool busyRedirectToVoiceMailSpecified
        {
            get
            {
                return this.busyRedirectToVoiceMailFieldSpecified;
            }
            set
            {
                this.busyRedirectToVoiceMailFieldSpecified = value;
            }
        }

        /// <summary>
        /// If true, calls redirected to voice mail are to be greeted with the no-answer greeting.
        /// </summary>
        public bool noAnswerRedirectToVoiceMail
        {
            get
            {
                return this.noAnswerRedirectToVoiceMailField;
            }
            set
            {
                this.noAnswerRedirectToVoiceMailField = value;
            }
        }

        [XmlIgnore()]
        public bool noAnswerRedirectToVoiceMailSpecified
        {
            get
            {
                return this.noAnswerRedirectToVoiceMailFieldSpecified;
            }
            set
            {
                this.noAnswerRedirectToVoiceMailFieldSpecified = value;
            }
        }

        /// <summary>
        /// If true, calls redirected to voice mail will be greeted with the offline greeting.
        /// </summary>
        public bool outOfPrimaryZoneRedirectToVoiceMail
        {
            get
            {
                return this.outOfPrimaryZoneRedirectToVoiceMailField;
            }
            set
            {
                this.outOfPrimaryZoneRedirectToVoiceMailField = value;
            }
        }

        [XmlIgnore()]
        public bool outOfPrimaryZoneRedirectToVoiceMailSpecified
        {
            get
            {
                return this.outOfPrimaryZoneRedirectToVoiceMailFieldSpecified;
            }
            set
            {
                this.outOfPrimaryZoneRedirectToVoiceMailFieldSpecified = value;
            }
        }
    }


    /// <summary>
    /// The mail server settings for the Voice Messaging Service
    /// </summary>
    [GeneratedCode("xsd", "4.6.1055.0")]
    [DebuggerStepThrough()]
    [XmlType(AnonymousType = true, Namespace = "http://schema.broadsoft.com/xsi")]
    [XmlRoot(Namespace = "http://schema.broadsoft.com/xsi", IsNullable = false)]
    public partial class VoiceMessagingMailServer
    {

        private VoiceMessagingUserMailServerSelection mailServerSelectionField;

        private bool mailServerSelectionFieldSpecified;

        private string groupMailServerEmailAddressField;

        private string groupMailServerUserIdField;

        private string groupMailServerPasswordField;

        private object itemField;

        private string personalMailServerNetAddressField;

        private VoiceMessagingMailServerProtocol personalMailServerProtocolField;

        private bool personalMailServerProtocolFieldSpecified;

        private bool personalMailServerRealDeleteForImapField;

        private bool personalMailServerRealDeleteForImapFieldSpecified;

        private string personalMailServerEmailAddressField;

        private string personalMailServerUserIdField;

        private string personalMailServerPasswordField;

        /// <summary>
        /// Select the mail server for messages (on-net external, off-net external, internal, or personal).
        /// </summary>
        public VoiceMessagingUserMailServerSelection mailServerSelection
        {
            get
            {
                return this.mailServerSelectionField;
            }
            set
            {
                this.mailServerSelectionField = value;
            }
        }

        [XmlIgnore()]
        public bool mailServerSelectionSpecified
        {
            get
            {
                return this.mailServerSelectionFieldSpecified;
            }
            set
            {
                this.mailServerSelectionFieldSpecified = value;
            }
        }

        /// <summary>
        /// The group mail server email address of the destination.
        /// </summary>
        [XmlElement(DataType = "token")]
        public string groupMailServerEmailAddress
        {
            get
            {
                return this.groupMailServerEmailAddressField;
            }
            set
            {
                this.groupMailServerEmailAddressField = value;
            }
        }

        /// <summary>
        /// The groups mail server user id.
        /// </summary>
        [XmlElement(DataType = "token")]
        public string groupMailServerUserId
        {
            get
            {
                return this.groupMailServerUserIdField;
            }
            set
            {
                this.groupMailServerUserIdField = value;
            }
        }

        /// <summary>
        /// Users password for accessing the group mail server. Only Sent in responses - Xsi ignores
        /// requests with this value. To change the password use the xsi-api advanced password
        /// service.
        /// </summary>
        [XmlElement(DataType = "token")]
        public string groupMailServerPassword
        {
            get
            {
                return this.groupMailServerPasswordField;
            }
            set
            {
                this.groupMailServerPasswordField = value;
            }
        }

        /// <summary>
        /// The group voice messaging full mailbox limit in kilobytes (# between 1 - 20480), or true
        /// to use the group default.
        /// </summary>
        [XmlElement("groupMailServerFullMailboxLimit", typeof(int))]
        [XmlElement("useGroupDefaultMailServerFullMailboxLimit", typeof(bool))]
        public object Item
        {
            get
            {
                return this.itemField;
            }
            set
            {
                this.itemField = value;
            }
        }

        /// <summary>
        /// The personal mail servers net address. The hostname or ask for SRV record lookup.
        /// </summary>
        [XmlElement(DataType = "token")]
        public string personalMailServerNetAddress
        {
            get
            {
                return this.personalMailServerNetAddressField;
            }
            set
            {
                this.personalMailServerNetAddressField = value;
            }
        }

        /// <summary>
        /// The users mail server protocol.
        /// </summary>
        public VoiceMessagingMailServerProtocol personalMailServerProtocol
        {
            get
            {
                return this.personalMailServerProtocolField;
            }
            set
            {
                this.personalMailServerProtocolField = value;
            }
        }

        [XmlIgnore()]
        public bool personalMailServerProtocolSpecified
        {
            get
            {
                return this.personalMailServerProtocolFieldSpecified;
            }
            set
            {
                this.personalMailServerProtocolFieldSpecified = value;
            }
        }

        /// <summary>
        /// If true, remove deleted messages from the imap server's trash.
        /// </summary>
        public bool personalMailServerRealDeleteForImap
        {
            get
            {
                return this.personalMailServerRealDeleteForImapField;
            }
            set
            {
                this.personalMailServerRealDeleteForImapField = value;
            }
        }

        [XmlIgnore()]
        public bool personalMailServerRealDeleteForImapSpecified
        {
            get
            {
                return this.personalMailServerRealDeleteForImapFieldSpecified;
            }
            set
            {
                this.personalMailServerRealDeleteForImapFieldSpecified = value;
            }
        }

        /// <summary>
        /// The users mail servers email address.
        /// </summary>
        [XmlElement(DataType = "token")]
        public string personalMailServerEmailAddress
        {
            get
            {
                return this.personalMailServerEmailAddressField;
            }
            set
            {
                this.personalMailServerEmailAddressField = value;
            }
        }

        /// <summary>
        /// The users mail server login id.
        /// </summary>
        [XmlElement(DataType = "token")]
        public string personalMailServerUserId
        {
            get
            {
                return this.personalMailServerUserIdField;
            }
            set
            {
                this.personalMailServerUserIdField = value;
            }
        }

        /// <summary>
        /// The users mail server login password. Only Sent in responses - Xsi ignores requests with
        /// this value. To change the password use the xsi-api advanced password service.
        /// </summary>
        [XmlElement(DataType = "token")]
        public string personalMailServerPassword
        {
            get
            {
                return this.personalMailServerPasswordField;
            }
            set
            {
                this.personalMailServerPasswordField = value;
            }
        }
    }

    /// <summary>
    /// List of voice messages for the user.
    /// </summary>
    [GeneratedCode("xsd", "4.6.1055.0")]
    [DebuggerStepThrough()]
    [XmlType(AnonymousType = true, Namespace = "http://schema.broadsoft.com/xsi")]
    [XmlRoot(Namespace = "http://schema.broadsoft.com/xsi", IsNullable = false)]
    public partial class VoiceMessagingMessages
    {

        private MessageInfo[] messageInfoListField;

        /// <summary>
        /// messageInfo data structure.
        /// </summary>
        [XmlArrayItem("messageInfo", IsNullable = false)]
        public MessageInfo[] messageInfoList
        {
            get
            {
                return this.messageInfoListField;
            }
            set
            {
                this.messageInfoListField = value;
            }
        }
    }

    /// <summary>
    /// Voice message detail record.
    /// </summary>
    [GeneratedCode("xsd", "4.6.1055.0")]
    [DebuggerStepThrough()]
    [XmlType(AnonymousType = true, Namespace = "http://schema.broadsoft.com/xsi")]
    [XmlRoot(Namespace = "http://schema.broadsoft.com/xsi", IsNullable = false)]
    public partial class VoiceMessage
    {

        private MessageInfo messageInfoField;

        private MessageMediaContent messageMediaContentField;

        /// <summary>
        /// The attributes of a voice message.
        /// </summary>
        public MessageInfo messageInfo
        {
            get
            {
                return this.messageInfoField;
            }
            set
            {
                this.messageInfoField = value;
            }
        }

        /// <summary>
        /// The media content of a voice message.
        /// </summary>
        public MessageMediaContent messageMediaContent
        {
            get
            {
                return this.messageMediaContentField;
            }
            set
            {
                this.messageMediaContentField = value;
            }
        }
    }

    /// <summary>
    /// Voice Portal Settings.
    /// </summary>
    [GeneratedCode("xsd", "4.6.1055.0")]
    [DebuggerStepThrough()]
    [XmlType(AnonymousType = true, Namespace = "http://schema.broadsoft.com/xsi")]
    [XmlRoot(Namespace = "http://schema.broadsoft.com/xsi", IsNullable = false)]
    public partial class VoicePortal
    {

        private bool usePersonalizedNameField;

        private bool usePersonalizedNameFieldSpecified;

        private bool voicePortalAutoLoginField;

        private bool voicePortalAutoLoginFieldSpecified;

        private LabeledMediaFileResource personalizedNameAudioFileField;

        /// <summary>
        /// If true, playback the subscriber's personalized name when they are accessing their voice
        /// portal.
        /// </summary>
        public bool usePersonalizedName
        {
            get
            {
                return this.usePersonalizedNameField;
            }
            set
            {
                this.usePersonalizedNameField = value;
            }
        }

        [XmlIgnore()]
        public bool usePersonalizedNameSpecified
        {
            get
            {
                return this.usePersonalizedNameFieldSpecified;
            }
            set
            {
                this.usePersonalizedNameFieldSpecified = value;
            }
        }

        /// <summary>
        /// If true, automatically log the user into their voice portal based on the user's calling
        /// line ID.
        /// </summary>
        public bool voicePortalAutoLogin
        {
            get
            {
                return this.voicePortalAutoLoginField;
            }
            set
            {
                this.voicePortalAutoLoginField = value;
            }
        }

        [XmlIgnore()]
        public bool voicePortalAutoLoginSpecified
        {
            get
            {
                return this.voicePortalAutoLoginFieldSpecified;
            }
            set
            {
                this.voicePortalAutoLoginFieldSpecified = value;
            }
        }

        /// <summary>
        /// The personalized name file. Only sent in responses - Xsi ignores requests with this value.
        /// </summary>
        public LabeledMediaFileResource personalizedNameAudioFile
        {
            get
            {
                return this.personalizedNameAudioFileField;
            }
            set
            {
                this.personalizedNameAudioFileField = value;
            }
        }
    }


    /// <summary>
    /// Available users data type. This is used to return the set of users a given user can query
    /// availability for.
    /// </summary>
    [GeneratedCode("xsd", "4.6.1055.0")]
    [DebuggerStepThrough()]
    [XmlType(AnonymousType = true, Namespace = "http://schema.broadsoft.com/xsi")]
    [XmlRoot(Namespace = "http://schema.broadsoft.com/xsi", IsNullable = false)]
    public partial class AvailableUsers
    {

        private UserDetailInfo[] userDetailsField;

        [XmlElement("userDetails")]
        public UserDetailInfo[] userDetails
        {
            get
            {
                return this.userDetailsField;
            }
            set
            {
                this.userDetailsField = value;
            }
        }
    }

    [DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://schema.broadsoft.com/xsi")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://schema.broadsoft.com/xsi", IsNullable = false)]
    public partial class Services
    {

        [System.Xml.Serialization.XmlElementAttribute("service")]
        public ServiceEntry[] service { get; set; }

        /// <summary>
        /// Convenient to see if Retrieve Stats can be called
        /// </summary>
        public bool IsCallCenterEnabled => service != null && service.Any(a => s_callCenterServices.Contains(a.name.RemoveSpaces()));

        /// <summary>
        /// List of Service names that are for Call Center
        /// </summary>
        static readonly HashSet<string> s_callCenterServices = new HashSet<string>(
            new[]
            {
                ServiceNames.ACDQueueCallDistribution(),
                ServiceNames.CallCenterEnhanced(),
                ServiceNames.CallCenterStandard(),
                ServiceNames.CallCenterPremium(),
                ServiceNames.CallCenterAgentWorkload()
            }, StringComparer.OrdinalIgnoreCase);
    }

    [DebuggerStepThrough()]
    [GeneratedCode("xsd", "4.6.1055.0")]
    [XmlType(AnonymousType = true, Namespace = "http://schema.broadsoft.com/xsi")]
    [XmlRoot("AccessDevices", Namespace = "http://schema.broadsoft.com/xsi", IsNullable = false)]
    public partial class AccessDevices1
    {

        private AccessDevice[] accessDeviceField;

        /// <summary>
        /// This inner structure list holds the following attributes: AccessDeviceEndpointECLData.
        /// The Endpoint Enhanced Call Logs Sub-Application adds these attributes and can be removed
        /// from the response by using the Xsi-Actions HTTP header and specifying a subset of the
        /// Endpoint Call Logs. If the HTTP header is not specified, then all of the attributes of
        /// the Endpoint like call history are returned.
        /// </summary>
        [XmlElement("accessDevice")]
        public AccessDevice[] accessDevice
        {
            get
            {
                return this.accessDeviceField;
            }
            set
            {
                this.accessDeviceField = value;
            }
        }
    }

    /// <summary>
    /// Available Hosts data type. This is used to return the set of hosts a given user can check
    /// availability for.
    /// </summary>
    [GeneratedCode("xsd", "4.6.1055.0")]
    [DebuggerStepThrough()]
    [XmlType(AnonymousType = true, Namespace = "http://schema.broadsoft.com/xsi")]
    [XmlRoot(Namespace = "http://schema.broadsoft.com/xsi", IsNullable = false)]
    public partial class AvailableFlexibleSeatingHosts
    {

        private string[] hostUserIdListField;

        [XmlArrayItem("userID", DataType = "token", IsNullable = false)]
        public string[] hostUserIdList
        {
            get
            {
                return this.hostUserIdListField;
            }
            set
            {
                this.hostUserIdListField = value;
            }
        }
    }

    /// <summary>
    /// Available Hosts data type. This is used to return the set of hosts a given user can check
    /// availability for.
    /// </summary>
    [GeneratedCode("xsd", "4.6.1055.0")]
    [DebuggerStepThrough()]
    [XmlType(AnonymousType = true, Namespace = "http://schema.broadsoft.com/xsi")]
    [XmlRoot(Namespace = "http://schema.broadsoft.com/xsi", IsNullable = false)]
    public partial class AvailableHotelingHosts
    {

        private string[] hostUserIdListField;

        [XmlArrayItem("userID", DataType = "token", IsNullable = false)]
        public string[] hostUserIdList
        {
            get
            {
                return this.hostUserIdListField;
            }
            set
            {
                this.hostUserIdListField = value;
            }
        }
    }

    /// <summary>
    /// List of phone numbers User can use to access the Broadworks Anywhere Portal.
    /// </summary>
    [GeneratedCode("xsd", "4.6.1055.0")]
    [DebuggerStepThrough()]
    [XmlType(AnonymousType = true, Namespace = "http://schema.broadsoft.com/xsi")]
    [XmlRoot(Namespace = "http://schema.broadsoft.com/xsi", IsNullable = false)]
    public partial class BroadWorksAnywherePortal
    {

        private string[] phoneNumbersField;

        /// <summary>
        /// Phone numbers that the user is authenticated to use to access the broadworks anywhere portal.
        /// </summary>
        [XmlArrayItem("phoneNumber", DataType = "token", IsNullable = false)]
        public string[] phoneNumbers
        {
            get
            {
                return this.phoneNumbersField;
            }
            set
            {
                this.phoneNumbersField = value;
            }
        }
    }

    [DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://schema.broadsoft.com/xsi")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://schema.broadsoft.com/xsi", IsNullable = false)]
    public partial class CallCenters
    {

        [System.Xml.Serialization.XmlElementAttribute("callCenter")]
        public CallCentersCallCenter[] callCenter { get; set; }
    }

    [DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class CallCentersCallCenter
    {

        private string serviceUserIDField;

        private int numberCallsInQueueField;

        private bool numberCallsInQueueFieldSpecified;

        [System.Xml.Serialization.XmlElementAttribute(DataType = "token")]
        public string serviceUserID
        {
            get
            {
                return this.serviceUserIDField;
            }
            set
            {
                this.serviceUserIDField = value;
            }
        }

        public int numberCallsInQueue
        {
            get
            {
                return this.numberCallsInQueueField;
            }
            set
            {
                this.numberCallsInQueueField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool numberCallsInQueueSpecified
        {
            get
            {
                return this.numberCallsInQueueFieldSpecified;
            }
            set
            {
                this.numberCallsInQueueFieldSpecified = value;
            }
        }
    }

    [DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://schema.broadsoft.com/xsi")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://schema.broadsoft.com/xsi", IsNullable = false)]
    public partial class CallCenterAgents
    {

        [System.Xml.Serialization.XmlElementAttribute("callCenter")]
        public CallCenterAgentsCallCenter[] callCenter { get; set; }
    }

    [DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class CallCenterAgentsCallCenter
    {

        private string serviceUserIDField;

        private UserDetailInfo[] agentListField;

        [System.Xml.Serialization.XmlElementAttribute(DataType = "token")]
        public string serviceUserID
        {
            get
            {
                return this.serviceUserIDField;
            }
            set
            {
                this.serviceUserIDField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("userDetails", typeof(UserDetailInfo), IsNullable = false)]
        public UserDetailInfo[] agentList
        {
            get
            {
                return this.agentListField;
            }
            set
            {
                this.agentListField = value;
            }
        }
    }

    [DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://schema.broadsoft.com/xsi")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://schema.broadsoft.com/xsi", IsNullable = false)]
    public partial class CallCenterReportingServer
    {
    }

    [DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://schema.broadsoft.com/xsi")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://schema.broadsoft.com/xsi", IsNullable = false)]
    public partial class Supervisors
    {

        [System.Xml.Serialization.XmlArrayItemAttribute("callCenter", IsNullable = false)]
        public SupervisorsCallCenter[] callCenters { get; set; }

        [System.Xml.Serialization.XmlArrayItemAttribute("supervisorList", IsNullable = false)]
        [System.Xml.Serialization.XmlArrayItemAttribute("userDetails", IsNullable = false, NestingLevel = 1)]
        public UserInfo[][] routePoint { get; set; }
    }

    [DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class SupervisorsCallCenter
    {

        private string serviceUserIDField;

        private UserDetailInfo[] supervisorListField;

        [System.Xml.Serialization.XmlElementAttribute(DataType = "token")]
        public string serviceUserID
        {
            get
            {
                return this.serviceUserIDField;
            }
            set
            {
                this.serviceUserIDField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("userDetails", typeof(UserDetailInfo), IsNullable = false)]
        public UserDetailInfo[] supervisorList
        {
            get
            {
                return this.supervisorListField;
            }
            set
            {
                this.supervisorListField = value;
            }
        }
    }

    [DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://schema.broadsoft.com/xsi")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://schema.broadsoft.com/xsi", IsNullable = false)]
    public partial class CallLogs
    {

        private CallLogsEntries placedField;

        private CallLogsEntries receivedField;

        private CallLogsEntries missedField;

        /// <summary>
        /// The calls an endpoint placed.
        /// </summary>
        public CallLogsEntries placed
        {
            get
            {
                return this.placedField;
            }
            set
            {
                this.placedField = value;
            }
        }

        /// <summary>
        /// The calls an endpoint received.
        /// </summary>
        public CallLogsEntries received
        {
            get
            {
                return this.receivedField;
            }
            set
            {
                this.receivedField = value;
            }
        }

        /// <summary>
        /// The calls an endpoint missed.
        /// </summary>
        public CallLogsEntries missed
        {
            get
            {
                return this.missedField;
            }
            set
            {
                this.missedField = value;
            }
        }
    }
}
