using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Device.Xsi.Client
{
  /// <remarks/>
  [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
  [DebuggerStepThroughAttribute]
  [XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
  public class CallCenterAnnouncementFileList
  {
    
    private LabeledMediaFileResource file1Field;
    
    private LabeledMediaFileResource file2Field;
    
    private LabeledMediaFileResource file3Field;
    
    private LabeledMediaFileResource file4Field;
    
    /// <remarks/>
    [XmlElementAttribute(IsNullable=true)]
    public LabeledMediaFileResource file1
    {
      get {
        return this.file1Field;
      }
      set {
        this.file1Field = value;
      }
    }

    /// <remarks/>
    [XmlElementAttribute(IsNullable=true)]
    public LabeledMediaFileResource file2
    {
      get {
        return this.file2Field;
      }
      set {
        this.file2Field = value;
      }
    }

    /// <remarks/>
    [XmlElementAttribute(IsNullable=true)]
    public LabeledMediaFileResource file3
    {
      get {
        return this.file3Field;
      }
      set {
        this.file3Field = value;
      }
    }

    /// <remarks/>
    [XmlElementAttribute(IsNullable=true)]
    public LabeledMediaFileResource file4
    {
      get {
        return this.file4Field;
      }
      set {
        this.file4Field = value;
      }
    }
  }

  /// <remarks/>
  [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
  [DebuggerStepThroughAttribute]
  [XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
  public class LabeledMediaFileResource
  {
    
    private string descriptionField;
    
    private MediaFileType mediaTypeField;
    
    private object itemField;
    
    /// <remarks/>
    [XmlElementAttribute(DataType="token")]
    public string description
    {
      get {
        return this.descriptionField;
      }
      set {
        this.descriptionField = value;
      }
    }

    /// <remarks/>
    public MediaFileType mediaType
    {
      get {
        return this.mediaTypeField;
      }
      set {
        this.mediaTypeField = value;
      }
    }

    /// <remarks/>
    [XmlElementAttribute("content", typeof(byte[]), DataType="base64Binary")]
    [XmlElementAttribute("sourceFileName", typeof(string), DataType="token")]
    public object Item
    {
      get {
        return this.itemField;
      }
      set {
        this.itemField = value;
      }
    }
  }

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [DebuggerStepThroughAttribute]
    [XmlTypeAttribute(Namespace = "http://schema.broadsoft.com/xsi")]
    public class ACDDNISInfo
    {

        private string nameField;

        private string phoneNumberField;

        private string extensionField;

        private string priorityField;

        /// <remarks/>
        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(DataType = "token")]
        public string phoneNumber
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

        /// <remarks/>
        [XmlElementAttribute(DataType = "token")]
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
        public string priority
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
    }

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [DebuggerStepThroughAttribute]
    [XmlTypeAttribute(Namespace = "http://schema.broadsoft.com/xsi")]
    public class ACDDNISPrioritySetting
    {

        private bool promoteCallsFromPriority1to0Field;

        private int promoteCallsFromPriority1to0SecondsField;

        private bool promoteCallsFromPriority2to1Field;

        private int promoteCallsFromPriority2to1SecondsField;

        private bool promoteCallsFromPriority3to2Field;

        private int promoteCallsFromPriority3to2SecondsField;

        /// <remarks/>
        public bool promoteCallsFromPriority1to0
        {
            get
            {
                return this.promoteCallsFromPriority1to0Field;
            }
            set
            {
                this.promoteCallsFromPriority1to0Field = value;
            }
        }

        /// <remarks/>
        public int promoteCallsFromPriority1to0Seconds
        {
            get
            {
                return this.promoteCallsFromPriority1to0SecondsField;
            }
            set
            {
                this.promoteCallsFromPriority1to0SecondsField = value;
            }
        }

        /// <remarks/>
        public bool promoteCallsFromPriority2to1
        {
            get
            {
                return this.promoteCallsFromPriority2to1Field;
            }
            set
            {
                this.promoteCallsFromPriority2to1Field = value;
            }
        }

        /// <remarks/>
        public int promoteCallsFromPriority2to1Seconds
        {
            get
            {
                return this.promoteCallsFromPriority2to1SecondsField;
            }
            set
            {
                this.promoteCallsFromPriority2to1SecondsField = value;
            }
        }

        /// <remarks/>
        public bool promoteCallsFromPriority3to2
        {
            get
            {
                return this.promoteCallsFromPriority3to2Field;
            }
            set
            {
                this.promoteCallsFromPriority3to2Field = value;
            }
        }

        /// <remarks/>
        public int promoteCallsFromPriority3to2Seconds
        {
            get
            {
                return this.promoteCallsFromPriority3to2SecondsField;
            }
            set
            {
                this.promoteCallsFromPriority3to2SecondsField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [DebuggerStepThroughAttribute]
    [XmlTypeAttribute(Namespace = "http://schema.broadsoft.com/xsi")]
    public class ACDCallDispositionCodeDetail
    {

        private string codeField;

        private string descriptionField;

        private ACDCallDispositionCodeLevel levelField;

        private bool isDefaultField;

        private bool isDefaultFieldSpecified;

        /// <remarks/>
        public string code
        {
            get
            {
                return this.codeField;
            }
            set
            {
                this.codeField = value;
            }
        }

        /// <remarks/>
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

        /// <remarks/>
        public ACDCallDispositionCodeLevel level
        {
            get
            {
                return this.levelField;
            }
            set
            {
                this.levelField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public bool isDefault
        {
            get
            {
                return this.isDefaultField;
            }
            set
            {
                this.isDefaultField = value;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool isDefaultSpecified
        {
            get
            {
                return this.isDefaultFieldSpecified;
            }
            set
            {
                this.isDefaultFieldSpecified = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [DebuggerStepThroughAttribute]
    [XmlTypeAttribute(Namespace = "http://schema.broadsoft.com/xsi")]
    public class ACDAgentUnavailableCodeDetail
    {

        private bool activeField;

        private bool activeFieldSpecified;

        private string codeField;

        private string descriptionField;

        private bool isDefaultField;

        private bool isDefaultFieldSpecified;

        /// <remarks/>
        public bool active
        {
            get
            {
                return this.activeField;
            }
            set
            {
                this.activeField = value;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool activeSpecified
        {
            get
            {
                return this.activeFieldSpecified;
            }
            set
            {
                this.activeFieldSpecified = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(DataType = "token")]
        public string code
        {
            get
            {
                return this.codeField;
            }
            set
            {
                this.codeField = value;
            }
        }

        /// <remarks/>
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

        /// <remarks/>
        [XmlAttributeAttribute()]
        public bool isDefault
        {
            get
            {
                return this.isDefaultField;
            }
            set
            {
                this.isDefaultField = value;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool isDefaultSpecified
        {
            get
            {
                return this.isDefaultFieldSpecified;
            }
            set
            {
                this.isDefaultFieldSpecified = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [DebuggerStepThroughAttribute]
    [XmlTypeAttribute(Namespace = "http://schema.broadsoft.com/xsi")]
    public class ACDDNISDisplaySetting
    {

        private bool displayDNISNumberField;

        private bool displayDNISNameField;

        /// <remarks/>
        public bool displayDNISNumber
        {
            get
            {
                return this.displayDNISNumberField;
            }
            set
            {
                this.displayDNISNumberField = value;
            }
        }

        /// <remarks/>
        public bool displayDNISName
        {
            get
            {
                return this.displayDNISNameField;
            }
            set
            {
                this.displayDNISNameField = value;
            }
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [DebuggerStepThroughAttribute]
    [XmlTypeAttribute(TypeName="EventResponse", Namespace="http://schema.broadsoft.com/xsi")]
    [XmlRootAttribute("EventResponse", Namespace="http://schema.broadsoft.com/xsi", IsNullable=false)]
    public class EventResponse1
    {
        
        private string eventIDField;
        
        private int statusCodeField;
        
        private string reasonField;
        
        /// <remarks/>
        public string eventID
        {
            get {
                return this.eventIDField;
            }
            set {
                this.eventIDField = value;
            }
        }
        
        /// <remarks/>
        public int statusCode
        {
            get {
                return this.statusCodeField;
            }
            set {
                this.statusCodeField = value;
            }
        }
        
        /// <remarks/>
        public string reason
        {
            get {
                return this.reasonField;
            }
            set {
                this.reasonField = value;
            }
        }
    }

  /// <remarks/>
  [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
  [DebuggerStepThroughAttribute]
  [XmlTypeAttribute(Namespace = "http://schema.broadsoft.com/xsi")]
  public class PushNotificationDeviceToken
  {
    
    private string tokenField;
    
    private string[] pushNotificationEventsField;
    
    /// <remarks/>
    public string token
    {
      get {
        return this.tokenField;
      }
      set {
        this.tokenField = value;
      }
    }
    
    /// <remarks/>
    [XmlArrayItemAttribute("event", IsNullable=false)]
    public string[] pushNotificationEvents
    {
      get {
        return this.pushNotificationEventsField;
      }
      set {
        this.pushNotificationEventsField = value;
      }
    }
  }

  /// <remarks/>
  [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
  [DebuggerStepThroughAttribute]
  [XmlTypeAttribute(Namespace = "http://schema.broadsoft.com/xsi")]
  [XmlRootAttribute("PushNotificationRegistration", Namespace="http://schema.broadsoft.com/xsi", IsNullable=false)]
  public class PushNotificationRegistrationEntry
  {
    
    private string applicationIdField;
    
    private string applicationVersionField;
    
    private string registrationIdField;
    
    private string deviceOSTypeField;
    
    private string deviceOSVersionField;
    
    private PushNotificationDeviceToken[] deviceTokenListField;
    
    /// <remarks/>
    public string applicationId
    {
      get {
        return this.applicationIdField;
      }
      set {
        this.applicationIdField = value;
      }
    }
    
    /// <remarks/>
    public string applicationVersion
    {
      get {
        return this.applicationVersionField;
      }
      set {
        this.applicationVersionField = value;
      }
    }
    
    /// <remarks/>
    public string registrationId
    {
      get {
        return this.registrationIdField;
      }
      set {
        this.registrationIdField = value;
      }
    }
    
    /// <remarks/>
    public string deviceOSType
    {
      get {
        return this.deviceOSTypeField;
      }
      set {
        this.deviceOSTypeField = value;
      }
    }
    
    /// <remarks/>
    public string deviceOSVersion
    {
      get {
        return this.deviceOSVersionField;
      }
      set {
        this.deviceOSVersionField = value;
      }
    }
    
    /// <remarks/>
    [XmlArrayItemAttribute("deviceToken", IsNullable=false)]
    public PushNotificationDeviceToken[] deviceTokenList
    {
      get {
        return this.deviceTokenListField;
      }
      set {
        this.deviceTokenListField = value;
      }
    }
  }

  /// <remarks/>
  [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
  [DebuggerStepThroughAttribute]
  [XmlTypeAttribute(Namespace = "http://schema.broadsoft.com/xsi")]
  [XmlRootAttribute(Namespace="http://schema.broadsoft.com/xsi", IsNullable=false)]
  public class MeetMeConference
  {
    
    private MeetMeConferenceInfo conferenceInfoField;
    
    private MeetMeConferenceParticipant[] conferenceParticipantsField;
    
    /// <remarks/>
    public MeetMeConferenceInfo conferenceInfo
    {
      get {
        return this.conferenceInfoField;
      }
      set {
        this.conferenceInfoField = value;
      }
    }
    
    /// <remarks/>
    [XmlArrayItemAttribute("conferenceParticipant", IsNullable=false)]
    public MeetMeConferenceParticipant[] conferenceParticipants
    {
      get {
        return this.conferenceParticipantsField;
      }
      set {
        this.conferenceParticipantsField = value;
      }
    }
  }

  /// <remarks/>
  [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
  [DebuggerStepThroughAttribute]
  [XmlTypeAttribute(Namespace = "http://schema.broadsoft.com/xsi")]
  public class MeetMeConferenceInfo
  {
    
    private EmptyContent lectureModeField;
    
    private EmptyContent automaticLectureModeField;
    
    private EmptyContent lockField;
    
    private MeetMeConferenceRecordingState recordingStateField;
    
    private string securityClassificationField;
    
    private string clientSessionInfoField;
    
    /// <remarks/>
    public EmptyContent lectureMode
    {
      get {
        return this.lectureModeField;
      }
      set {
        this.lectureModeField = value;
      }
    }
    
    /// <remarks/>
    public EmptyContent automaticLectureMode
    {
      get {
        return this.automaticLectureModeField;
      }
      set {
        this.automaticLectureModeField = value;
      }
    }
    
    /// <remarks/>
    public EmptyContent @lock
    {
      get {
        return this.lockField;
      }
      set {
        this.lockField = value;
      }
    }
    
    /// <remarks/>
    public MeetMeConferenceRecordingState recordingState
    {
      get {
        return this.recordingStateField;
      }
      set {
        this.recordingStateField = value;
      }
    }
    
    /// <remarks/>
    [XmlElementAttribute(DataType="token")]
    public string securityClassification
    {
      get {
        return this.securityClassificationField;
      }
      set {
        this.securityClassificationField = value;
      }
    }
    
    /// <remarks/>
    [XmlElementAttribute(DataType="token")]
    public string clientSessionInfo
    {
      get {
        return this.clientSessionInfoField;
      }
      set {
        this.clientSessionInfoField = value;
      }
    }
  }

  /// <remarks/>
  [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
  [DebuggerStepThroughAttribute]
  [XmlTypeAttribute(Namespace = "http://schema.broadsoft.com/xsi")]
  public class MeetMeConferenceParticipant
  {
    
    private string callIdField;
    
    private PartyInformation partyInformationField;
    
    private EmptyContent activeTalkerField;
    
    private EmptyContent heldField;
    
    private EmptyContent moderatorField;
    
    private EmptyContent mutedField;
    
    private string uniqueIdentifierField;
    
    /// <remarks/>
    [XmlElementAttribute(DataType="token")]
    public string callId
    {
      get {
        return this.callIdField;
      }
      set {
        this.callIdField = value;
      }
    }
    
    /// <remarks/>
    public PartyInformation partyInformation
    {
      get {
        return this.partyInformationField;
      }
      set {
        this.partyInformationField = value;
      }
    }
    
    /// <remarks/>
    public EmptyContent activeTalker
    {
      get {
        return this.activeTalkerField;
      }
      set {
        this.activeTalkerField = value;
      }
    }
    
    /// <remarks/>
    public EmptyContent held
    {
      get {
        return this.heldField;
      }
      set {
        this.heldField = value;
      }
    }
    
    /// <remarks/>
    public EmptyContent moderator
    {
      get {
        return this.moderatorField;
      }
      set {
        this.moderatorField = value;
      }
    }
    
    /// <remarks/>
    public EmptyContent muted
    {
      get {
        return this.mutedField;
      }
      set {
        this.mutedField = value;
      }
    }
    
    /// <remarks/>
    public string uniqueIdentifier
    {
      get {
        return this.uniqueIdentifierField;
      }
      set {
        this.uniqueIdentifierField = value;
      }
    }
  }

  /// <remarks/>
  [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
  [DebuggerStepThroughAttribute]
  [XmlTypeAttribute(Namespace = "http://schema.broadsoft.com/xsi")]
  public class PlayCollectResult
  {
    
    private string playCollectIdField;

    private PlayCompletionReason completionReasonField;

    private string digitsField;

    private string errorReasonField;

    /// <remarks/>
    [XmlElementAttribute(DataType="token")]
    public string playCollectId
    {
      get {
        return this.playCollectIdField;
      }
      set {
        this.playCollectIdField = value;
      }
    }
    
    /// <remarks/>
    public PlayCompletionReason completionReason
    {
      get {
        return this.completionReasonField;
      }
      set {
        this.completionReasonField = value;
      }
    }
    
    /// <remarks/>
    public string digits
    {
      get {
        return this.digitsField;
      }
      set {
        this.digitsField = value;
      }
    }
    
    /// <remarks/>
    public string errorReason
    {
      get {
        return this.errorReasonField;
      }
      set {
        this.errorReasonField = value;
      }
    }
  }

  /// <remarks/>
  [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
  [DebuggerStepThroughAttribute]
  [XmlTypeAttribute(Namespace = "http://schema.broadsoft.com/xsi")]
  public class PlayCollectInfo
  {
    
    private string playCollectIdField;

    private PlayCollectType playCollectTypeField;

    /// <remarks/>
    [XmlElementAttribute(DataType="token")]
    public string playCollectId
    {
      get {
        return this.playCollectIdField;
      }
      set {
        this.playCollectIdField = value;
      }
    }
    
    /// <remarks/>
    public PlayCollectType playCollectType
    {
      get {
        return this.playCollectTypeField;
      }
      set {
        this.playCollectTypeField = value;
      }
    }
  }

  /// <remarks/>
  [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
  [DebuggerStepThroughAttribute]
  [XmlTypeAttribute(Namespace = "http://schema.broadsoft.com/xsi")]
  public class RoutePointQueueEntry
  {
    
    private string callIdField;
    
    private string extTrackingIdField;
    
    private PartyInformation remotePartyField;
    
    private long addTimeField;
    
    private bool addTimeFieldSpecified;
    
    private long removeTimeField;
    
    private bool removeTimeFieldSpecified;
    
    private EmptyContent bouncedField;
    
    private string routePointNameField;
    
    private Address routePointNumberField;
    
    private PlayCollectInfo playCollectInfoField;
    
    private EmptyContent outgoingCallField;
    
    private long outgoingCallAnswerTimeField;
    
    private bool outgoingCallAnswerTimeFieldSpecified;
    
    private string answeringUserIdField;
    
    private string answeringCallIdField;
    
    private string answeringNetworkCallIdField;
    
    /// <remarks/>
    [XmlElementAttribute(DataType="token")]
    public string callId
    {
      get {
        return this.callIdField;
      }
      set {
        this.callIdField = value;
      }
    }
    
    /// <remarks/>
    [XmlElementAttribute(DataType="token")]
    public string extTrackingId
    {
      get {
        return this.extTrackingIdField;
      }
      set {
        this.extTrackingIdField = value;
      }
    }
    
    /// <remarks/>
    public PartyInformation remoteParty
    {
      get {
        return this.remotePartyField;
      }
      set {
        this.remotePartyField = value;
      }
    }
    
    /// <remarks/>
    public long addTime
    {
      get {
        return this.addTimeField;
      }
      set {
        this.addTimeField = value;
      }
    }
    
    /// <remarks/>
    [XmlIgnoreAttribute()]
    public bool addTimeSpecified
    {
      get {
        return this.addTimeFieldSpecified;
      }
      set {
        this.addTimeFieldSpecified = value;
      }
    }
    
    /// <remarks/>
    public long removeTime
    {
      get {
        return this.removeTimeField;
      }
      set {
        this.removeTimeField = value;
      }
    }
    
    /// <remarks/>
    [XmlIgnoreAttribute()]
    public bool removeTimeSpecified
    {
      get {
        return this.removeTimeFieldSpecified;
      }
      set {
        this.removeTimeFieldSpecified = value;
      }
    }
    
    /// <remarks/>
    public EmptyContent bounced
    {
      get {
        return this.bouncedField;
      }
      set {
        this.bouncedField = value;
      }
    }
    
    /// <remarks/>
    public string routePointName
    {
      get {
        return this.routePointNameField;
      }
      set {
        this.routePointNameField = value;
      }
    }
    
    /// <remarks/>
    public Address routePointNumber
    {
      get {
        return this.routePointNumberField;
      }
      set {
        this.routePointNumberField = value;
      }
    }
    
    /// <remarks/>
    public PlayCollectInfo playCollectInfo
    {
      get {
        return this.playCollectInfoField;
      }
      set {
        this.playCollectInfoField = value;
      }
    }
    
    /// <remarks/>
    public EmptyContent outgoingCall
    {
      get {
        return this.outgoingCallField;
      }
      set {
        this.outgoingCallField = value;
      }
    }
    
    /// <remarks/>
    public long outgoingCallAnswerTime
    {
      get {
        return this.outgoingCallAnswerTimeField;
      }
      set {
        this.outgoingCallAnswerTimeField = value;
      }
    }
    
    /// <remarks/>
    [XmlIgnoreAttribute()]
    public bool outgoingCallAnswerTimeSpecified
    {
      get {
        return this.outgoingCallAnswerTimeFieldSpecified;
      }
      set {
        this.outgoingCallAnswerTimeFieldSpecified = value;
      }
    }
    
    /// <remarks/>
    [XmlElementAttribute(DataType="token")]
    public string answeringUserId
    {
      get {
        return this.answeringUserIdField;
      }
      set {
        this.answeringUserIdField = value;
      }
    }
    
    /// <remarks/>
    [XmlElementAttribute(DataType="token")]
    public string answeringCallId
    {
      get {
        return this.answeringCallIdField;
      }
      set {
        this.answeringCallIdField = value;
      }
    }
    
    /// <remarks/>
    [XmlElementAttribute(DataType="token")]
    public string answeringNetworkCallId
    {
      get {
        return this.answeringNetworkCallIdField;
      }
      set {
        this.answeringNetworkCallIdField = value;
      }
    }
  }

  /// <remarks/>
  [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
  [DebuggerStepThroughAttribute]
  [XmlTypeAttribute(Namespace = "http://schema.broadsoft.com/xsi")]
  [XmlRootAttribute(Namespace="http://schema.broadsoft.com/xsi", IsNullable=false)]
  public class CollaborateRoom
  {
    
    private CollaborateRoomSessionInfo roomSessionInfoField;
    
    private CollaborateRoomParticipant[] roomParticipantsField;
    
    /// <remarks/>
    public CollaborateRoomSessionInfo roomSessionInfo
    {
      get {
        return this.roomSessionInfoField;
      }
      set {
        this.roomSessionInfoField = value;
      }
    }
    
    /// <remarks/>
    [XmlArrayItemAttribute("roomParticipant", IsNullable=false)]
    public CollaborateRoomParticipant[] roomParticipants
    {
      get {
        return this.roomParticipantsField;
      }
      set {
        this.roomParticipantsField = value;
      }
    }
  }

  /// <remarks/>
  [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
  [DebuggerStepThroughAttribute]
  [XmlTypeAttribute(Namespace = "http://schema.broadsoft.com/xsi")]
  public class CollaborateRoomSessionInfo
  {
    
    private CollaborateRoomType roomTypeField;
    
    private bool roomTypeFieldSpecified;
    
    private string roomIdField;

    private EmptyContent lockedField;
    
    private string clientSessionInfoField;
    
    /// <remarks/>
    public CollaborateRoomType roomType
    {
      get {
        return this.roomTypeField;
      }
      set {
        this.roomTypeField = value;
      }
    }
    
    /// <remarks/>
    [XmlIgnoreAttribute()]
    public bool roomTypeSpecified
    {
      get {
        return this.roomTypeFieldSpecified;
      }
      set {
        this.roomTypeFieldSpecified = value;
      }
    }
    
    /// <remarks/>
    [XmlElementAttribute(DataType="token")]
    public string roomId
    {
      get {
        return this.roomIdField;
      }
      set {
        this.roomIdField = value;
      }
    }
    
    /// <remarks/>
    public EmptyContent locked
    {
      get {
        return this.lockedField;
      }
      set {
        this.lockedField = value;
      }
    }
    
    /// <remarks/>
    [XmlElementAttribute(DataType="token")]
    public string clientSessionInfo
    {
      get {
        return this.clientSessionInfoField;
      }
      set {
        this.clientSessionInfoField = value;
      }
    }
  }

  /// <remarks/>
  [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
  [DebuggerStepThroughAttribute]
  [XmlTypeAttribute(Namespace = "http://schema.broadsoft.com/xsi")]
  public class MessageSummary
  {
    
    private int newMessagesField;
    
    private bool newMessagesFieldSpecified;
    
    private int oldMessagesField;
    
    private bool oldMessagesFieldSpecified;
    
    private int newUrgentMessagesField;
    
    private bool newUrgentMessagesFieldSpecified;
    
    private int oldUrgentMessagesField;
    
    private bool oldUrgentMessagesFieldSpecified;
    
    /// <remarks/>
    public int newMessages
    {
      get {
        return this.newMessagesField;
      }
      set {
        this.newMessagesField = value;
      }
    }
    
    /// <remarks/>
    [XmlIgnoreAttribute()]
    public bool newMessagesSpecified
    {
      get {
        return this.newMessagesFieldSpecified;
      }
      set {
        this.newMessagesFieldSpecified = value;
      }
    }
    
    /// <remarks/>
    public int oldMessages
    {
      get {
        return this.oldMessagesField;
      }
      set {
        this.oldMessagesField = value;
      }
    }
    
    /// <remarks/>
    [XmlIgnoreAttribute()]
    public bool oldMessagesSpecified
    {
      get {
        return this.oldMessagesFieldSpecified;
      }
      set {
        this.oldMessagesFieldSpecified = value;
      }
    }
    
    /// <remarks/>
    public int newUrgentMessages
    {
      get {
        return this.newUrgentMessagesField;
      }
      set {
        this.newUrgentMessagesField = value;
      }
    }
    
    /// <remarks/>
    [XmlIgnoreAttribute()]
    public bool newUrgentMessagesSpecified
    {
      get {
        return this.newUrgentMessagesFieldSpecified;
      }
      set {
        this.newUrgentMessagesFieldSpecified = value;
      }
    }
    
    /// <remarks/>
    public int oldUrgentMessages
    {
      get {
        return this.oldUrgentMessagesField;
      }
      set {
        this.oldUrgentMessagesField = value;
      }
    }
    
    /// <remarks/>
    [XmlIgnoreAttribute()]
    public bool oldUrgentMessagesSpecified
    {
      get {
        return this.oldUrgentMessagesFieldSpecified;
      }
      set {
        this.oldUrgentMessagesFieldSpecified = value;
      }
    }
  }

  /// <remarks/>
  [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
  [DebuggerStepThroughAttribute]
  [XmlTypeAttribute(Namespace = "http://schema.broadsoft.com/xsi")]
  public class ConferenceParticipant
  {
    
    private string callIdField;
    
    private EmptyContent mutedField;
    
    private EmptyContent deafField;
    
    /// <remarks/>
    [XmlElementAttribute(DataType="token")]
    public string callId
    {
      get {
        return this.callIdField;
      }
      set {
        this.callIdField = value;
      }
    }
    
    /// <remarks/>
    public EmptyContent muted
    {
      get {
        return this.mutedField;
      }
      set {
        this.mutedField = value;
      }
    }
    
    /// <remarks/>
    public EmptyContent deaf
    {
      get {
        return this.deafField;
      }
      set {
        this.deafField = value;
      }
    }
  }

  /// <remarks/>
  [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
  [DebuggerStepThroughAttribute]
  [XmlTypeAttribute(Namespace = "http://schema.broadsoft.com/xsi")]
  [XmlRootAttribute(Namespace="http://schema.broadsoft.com/xsi", IsNullable=false)]
  public class Conference
  {
    
    private ConferenceState stateField;
    
    private bool stateFieldSpecified;
    
    private Endpoint endpointField;
    
    private int appearanceField;
    
    private bool appearanceFieldSpecified;
    
    private EmptyContent mutedField;
    
    private ConferenceType conferenceTypeField;
    
    private bool conferenceTypeFieldSpecified;
    
    private ConferenceParticipant[] conferenceParticipantListField;
    
    /// <remarks/>
    public ConferenceState state
    {
      get {
        return this.stateField;
      }
      set {
        this.stateField = value;
      }
    }
    
    /// <remarks/>
    [XmlIgnoreAttribute()]
    public bool stateSpecified
    {
      get {
        return this.stateFieldSpecified;
      }
      set {
        this.stateFieldSpecified = value;
      }
    }
    
    /// <remarks/>
    public Endpoint endpoint
    {
      get {
        return this.endpointField;
      }
      set {
        this.endpointField = value;
      }
    }
    
    /// <remarks/>
    public int appearance
    {
      get {
        return this.appearanceField;
      }
      set {
        this.appearanceField = value;
      }
    }
    
    /// <remarks/>
    [XmlIgnoreAttribute()]
    public bool appearanceSpecified
    {
      get {
        return this.appearanceFieldSpecified;
      }
      set {
        this.appearanceFieldSpecified = value;
      }
    }
    
    /// <remarks/>
    public EmptyContent muted
    {
      get {
        return this.mutedField;
      }
      set {
        this.mutedField = value;
      }
    }
    
    /// <remarks/>
    public ConferenceType conferenceType
    {
      get {
        return this.conferenceTypeField;
      }
      set {
        this.conferenceTypeField = value;
      }
    }
    
    /// <remarks/>
    [XmlIgnoreAttribute()]
    public bool conferenceTypeSpecified
    {
      get {
        return this.conferenceTypeFieldSpecified;
      }
      set {
        this.conferenceTypeFieldSpecified = value;
      }
    }
    
    /// <remarks/>
    [XmlArrayItemAttribute("conferenceParticipant", IsNullable=false)]
    public ConferenceParticipant[] conferenceParticipantList
    {
      get {
        return this.conferenceParticipantListField;
      }
      set {
        this.conferenceParticipantListField = value;
      }
    }
  }

  /// <remarks/>
  [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
  [DebuggerStepThroughAttribute]
  [XmlIncludeAttribute(typeof(NetworkEndpoint))]
  [XmlIncludeAttribute(typeof(ExecutiveAssistantEndpoint))]
  [XmlIncludeAttribute(typeof(BroadWorksMobilityEndpoint))]
  [XmlIncludeAttribute(typeof(RemoteOfficeEndpoint))]
  [XmlIncludeAttribute(typeof(BroadWorksAnywhereEndpoint))]
  [XmlIncludeAttribute(typeof(AccessEndpoint))]
  [XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
  public abstract class Endpoint
  {
  }

  /// <remarks/>
  [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
  [DebuggerStepThroughAttribute]
  [XmlIncludeAttribute(typeof(ExecutiveAssistantEndpoint))]
  [XmlIncludeAttribute(typeof(BroadWorksMobilityEndpoint))]
  [XmlIncludeAttribute(typeof(RemoteOfficeEndpoint))]
  [XmlIncludeAttribute(typeof(BroadWorksAnywhereEndpoint))]
  [XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
  public abstract class NetworkEndpoint : Endpoint
  {
    
    private Address addressField;
    
    /// <remarks/>
    public Address address
    {
      get {
        return this.addressField;
      }
      set {
        this.addressField = value;
      }
    }
  }

  /// <remarks/>
  [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
  [DebuggerStepThroughAttribute]
  [XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
  public class ExecutiveAssistantEndpoint : NetworkEndpoint
  {
  }

  /// <remarks/>
  [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
  [DebuggerStepThroughAttribute]
  [XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
  public class BroadWorksMobilityEndpoint : NetworkEndpoint
  {
  }

  /// <remarks/>
  [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
  [DebuggerStepThroughAttribute]
  [XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
  public class RemoteOfficeEndpoint : NetworkEndpoint
  {
  }

  /// <remarks/>
  [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
  [DebuggerStepThroughAttribute]
  [XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
  public class BroadWorksAnywhereEndpoint : NetworkEndpoint
  {
  }

  /// <remarks/>
  [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
  [DebuggerStepThroughAttribute]
  [XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
  public class AccessEndpoint : Endpoint
  {
    
    private string addressOfRecordField;
    
    /// <remarks/>
    [XmlElementAttribute(DataType="token")]
    public string addressOfRecord
    {
      get {
        return this.addressOfRecordField;
      }
      set {
        this.addressOfRecordField = value;
      }
    }
  }
}
