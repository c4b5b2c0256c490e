namespace Device.Xsi.Client
{
    using System.Diagnostics;
    using System.Xml.Serialization;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    public class CallParkedAgainstEvent : EventData {
        
        private PartyInformation parkedPartyField;
        
        public PartyInformation parkedParty {
            get {
                return this.parkedPartyField;
            }
            set {
                this.parkedPartyField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    public class PushNotificationRegistrationEvent : EventData {
        
        private PushNotificationRegistrationEntry[] pushNotificationRegistrationsField;
        
        [System.Xml.Serialization.XmlArrayItemAttribute("pushNotificationRegistration", IsNullable=false)]
        public PushNotificationRegistrationEntry[] pushNotificationRegistrations {
            get {
                return this.pushNotificationRegistrationsField;
            }
            set {
                this.pushNotificationRegistrationsField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    public class MeetMeParticipantUpdatedEvent : EventData {
        
        private MeetMeConferenceParticipant[] conferenceParticipantsField;
        
        [System.Xml.Serialization.XmlArrayItemAttribute("conferenceParticipant", IsNullable=false)]
        public MeetMeConferenceParticipant[] conferenceParticipants {
            get {
                return this.conferenceParticipantsField;
            }
            set {
                this.conferenceParticipantsField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    public class MeetMeParticipantUnmutedEvent : EventData {
        
        private MeetMeConferenceParticipant[] conferenceParticipantsField;
        
        [System.Xml.Serialization.XmlArrayItemAttribute("conferenceParticipant", IsNullable=false)]
        public MeetMeConferenceParticipant[] conferenceParticipants {
            get {
                return this.conferenceParticipantsField;
            }
            set {
                this.conferenceParticipantsField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    public class MeetMeParticipantRetrievedEvent : EventData {
        
        private MeetMeConferenceParticipant[] conferenceParticipantsField;
        
        [System.Xml.Serialization.XmlArrayItemAttribute("conferenceParticipant", IsNullable=false)]
        public MeetMeConferenceParticipant[] conferenceParticipants {
            get {
                return this.conferenceParticipantsField;
            }
            set {
                this.conferenceParticipantsField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    public class MeetMeParticipantMutedEvent : EventData {
        
        private MeetMeConferenceParticipant[] conferenceParticipantsField;
        
        [System.Xml.Serialization.XmlArrayItemAttribute("conferenceParticipant", IsNullable=false)]
        public MeetMeConferenceParticipant[] conferenceParticipants {
            get {
                return this.conferenceParticipantsField;
            }
            set {
                this.conferenceParticipantsField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    public class MeetMeParticipantJoinedEvent : EventData {
        
        private MeetMeConferenceParticipant[] conferenceParticipantsField;
        
        [System.Xml.Serialization.XmlArrayItemAttribute("conferenceParticipant", IsNullable=false)]
        public MeetMeConferenceParticipant[] conferenceParticipants {
            get {
                return this.conferenceParticipantsField;
            }
            set {
                this.conferenceParticipantsField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    public class MeetMeParticipantHeldEvent : EventData {
        
        private MeetMeConferenceParticipant[] conferenceParticipantsField;
        
        [System.Xml.Serialization.XmlArrayItemAttribute("conferenceParticipant", IsNullable=false)]
        public MeetMeConferenceParticipant[] conferenceParticipants {
            get {
                return this.conferenceParticipantsField;
            }
            set {
                this.conferenceParticipantsField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    public class MeetMeParticipantLeftEvent : EventData {
        
        private string[] callIdsField;
        
        [System.Xml.Serialization.XmlArrayItemAttribute("callId", DataType="token", IsNullable=false)]
        public string[] callIds {
            get {
                return this.callIdsField;
            }
            set {
                this.callIdsField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    public class MeetMeLectureModeStoppedEvent : EventData {
        
        private MeetMeConferenceParticipant conferenceParticipantField;
        
        public MeetMeConferenceParticipant conferenceParticipant {
            get {
                return this.conferenceParticipantField;
            }
            set {
                this.conferenceParticipantField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    public class MeetMeLectureModeStartedEvent : EventData {
        
        private MeetMeConferenceParticipant conferenceParticipantField;
        
        public MeetMeConferenceParticipant conferenceParticipant {
            get {
                return this.conferenceParticipantField;
            }
            set {
                this.conferenceParticipantField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    public class MeetMeConferenceUnlockedEvent : EventData {
        
        private MeetMeConferenceParticipant conferenceParticipantField;
        
        public MeetMeConferenceParticipant conferenceParticipant {
            get {
                return this.conferenceParticipantField;
            }
            set {
                this.conferenceParticipantField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MeetMeConferenceSubscriptionResyncEvent))]
    public class MeetMeConferenceSubscriptionEvent : EventData {
        
        private MeetMeConference conferenceField;
        
        public MeetMeConference conference {
            get {
                return this.conferenceField;
            }
            set {
                this.conferenceField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    public class MeetMeConferenceSubscriptionResyncEvent : MeetMeConferenceSubscriptionEvent {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    public class MeetMeConferenceStoppedEvent : EventData {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    public class MeetMeConferenceStartedEvent : EventData {
        
        private string securityClassificationField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string securityClassification {
            get {
                return this.securityClassificationField;
            }
            set {
                this.securityClassificationField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    public class MeetMeConferenceSecurityClassificationUpdatedEvent : EventData {
        
        private string securityClassificationField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string securityClassification {
            get {
                return this.securityClassificationField;
            }
            set {
                this.securityClassificationField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    public class MeetMeConferenceRecordingStoppedEvent : EventData {
        
        private MeetMeConferenceParticipant conferenceParticipantField;
        
        private MeetMeConferenceRecordingStoppedReason reasonField;
        
        public MeetMeConferenceParticipant conferenceParticipant {
            get {
                return this.conferenceParticipantField;
            }
            set {
                this.conferenceParticipantField = value;
            }
        }
        
        public MeetMeConferenceRecordingStoppedReason reason {
            get {
                return this.reasonField;
            }
            set {
                this.reasonField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    public class MeetMeConferenceRecordingStartedEvent : EventData {
        
        private MeetMeConferenceParticipant conferenceParticipantField;
        
        public MeetMeConferenceParticipant conferenceParticipant {
            get {
                return this.conferenceParticipantField;
            }
            set {
                this.conferenceParticipantField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    public class MeetMeConferenceRecordingResumedEvent : EventData {
        
        private MeetMeConferenceParticipant conferenceParticipantField;
        
        public MeetMeConferenceParticipant conferenceParticipant {
            get {
                return this.conferenceParticipantField;
            }
            set {
                this.conferenceParticipantField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    public class MeetMeConferenceRecordingPausedEvent : EventData {
        
        private MeetMeConferenceParticipant conferenceParticipantField;
        
        public MeetMeConferenceParticipant conferenceParticipant {
            get {
                return this.conferenceParticipantField;
            }
            set {
                this.conferenceParticipantField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    public class MeetMeConferenceLockedEvent : EventData {
        
        private MeetMeConferenceParticipant conferenceParticipantField;
        
        public MeetMeConferenceParticipant conferenceParticipant {
            get {
                return this.conferenceParticipantField;
            }
            set {
                this.conferenceParticipantField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    public class MeetMeConferenceClientSessionInfoUpdatedEvent : EventData {
        
        private MeetMeConferenceInfo conferenceInfoField;
        
        public MeetMeConferenceInfo conferenceInfo {
            get {
                return this.conferenceInfoField;
            }
            set {
                this.conferenceInfoField = value;
            }
        }
    }
}
