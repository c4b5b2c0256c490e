/*
 * Enumerations of the xsi schema namespace that let XmlSerializer map the server's text values
 * onto C# members. Where the schema text holds spaces, hyphens, a slash or a leading digit, an
 * XmlEnum attribute gives the exact text and the member name is a legal C# spelling. Members
 * without one are written and read by their own name, so spelling and case must match the server's
 * text exactly. Text that matches no member makes reading the containing document fail. Integer
 * values follow declaration order from zero, so reordering members changes any cast or stored
 * numbers.
 */
using System.Xml.Serialization;

namespace Device.Xsi.Client
{
    /// <summary>
    /// An unset field of this type holds SignIn, member zero, not a neutral state.
    /// </summary>
    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public enum AgentState
    {
        [XmlEnum("Sign-In")]
        SignIn,
        Available,
        Unavailable,
        /// <summary>
        /// Read from and written as Wrap-Up; the member name only drops the hyphen.
        /// </summary>
        [XmlEnum("Wrap-Up")]
        WrapUp,
        [XmlEnum("Sign-Out")]
        SignOut
    }

    /// <summary>
    /// Only RemoteHeld needs a mapping, for its space; Alerting is member zero and so the value of
    /// an unset field.
    /// </summary>
    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public enum CallState
    {
        Alerting,
        Active,
        Held,
        [XmlEnum("Remote Held")]
        RemoteHeld,
        Detached,
        Released,
        Idle
    }

    /// <summary>
    /// Every member uses its own name, so the XML text is exactly User, Group, ServiceProvider or
    /// System in this case.
    /// </summary>
    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public enum EntityType
    {
        User,
        Group,
        ServiceProvider,
        System
    }

    /// <summary>
    /// OffHook is member zero, so a default-initialized HookStatus reads as off-hook until a value
    /// is set.
    /// </summary>
    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public enum HookStatus
    {
        [XmlEnum("Off-Hook")]
        OffHook,
        [XmlEnum("On-Hook")]
        OnHook
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public enum Personality
    {
        Originator,
        Terminator,
        /// <summary>
        /// The text Click-to-Dial becomes ClicktoDial, with both hyphens dropped and the lower-case
        /// to kept.
        /// </summary>
        [XmlEnum("Click-to-Dial")]
        ClicktoDial
    }

    /// <summary>
    /// Same texts as CriteriaDnSelection, but a separate type, so each maps to its own schema type
    /// name.
    /// </summary>
    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public enum CriteriaFromDnSelection
    {
        Any,
        [XmlEnum("Specified Only")]
        SpecifiedOnly
    }

    /// <summary>
    /// The XML text is a whole phrase with its mixed case, such as Do not Ring if on a Call; the
    /// member name just drops the spaces.
    /// </summary>
    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public enum SimultaneousRingSelection
    {
        [XmlEnum("Do not Ring if on a Call")]
        DonotRingifonaCall,
        [XmlEnum("Ring for all Incoming Calls")]
        RingforallIncomingCalls
    }

    /// <summary>
    /// Busy, Forbidden and Hangup are bare words; every other cause is a two- or three-word phrase
    /// mapped by XmlEnum.
    /// </summary>
    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public enum InternalReleaseCause
    {
        Busy,
        Forbidden,
        [XmlEnum("Routing Failure")]
        RoutingFailure,
        [XmlEnum("Global Failure")]
        GlobalFailure,
        [XmlEnum("Request Failure")]
        RequestFailure,
        [XmlEnum("Server Failure")]
        ServerFailure,
        [XmlEnum("Translation Failure")]
        TranslationFailure,
        [XmlEnum("Temporarily Unavailable")]
        TemporarilyUnavailable,
        [XmlEnum("User Not Found")]
        UserNotFound,
        [XmlEnum("Request Timeout")]
        RequestTimeout,
        [XmlEnum("Dial Tone Timeout")]
        DialToneTimeout,
        [XmlEnum("Insufficient Credits")]
        InsufficientCredits,
        Hangup
    }

    /// <summary>
    /// XmlType gives the schema type name EndpointType, so the serializer knows this type by that
    /// name rather than the C# one.
    /// </summary>
    [XmlType(TypeName = "EndpointType", Namespace = "http://schema.broadsoft.com/xsi")]
    public enum AccessDeviceEndpointType
    {
        Primary,
        [XmlEnum("Shared Call Appearance")]
        SharedCallAppearance,
        [XmlEnum("Video Add On")]
        VideoAddOn,
        [XmlEnum("Public Service Identity")]
        PublicServiceIdentity,
        [XmlEnum("Music On Hold Internal")]
        MusicOnHoldInternal,
        [XmlEnum("Flexible Seating Guest")]
        FlexibleSeatingGuest,
        Mobility,
        All
    }

    /// <summary>
    /// None is member zero and the default; GonefortheDay keeps the lower-case words of Gone for
    /// the Day.
    /// </summary>
    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public enum PersonalAssistantPresence
    {
        None,
        [XmlEnum("Business Trip")]
        BusinessTrip,
        [XmlEnum("Gone for the Day")]
        GonefortheDay,
        Lunch,
        Meeting,
        [XmlEnum("Out Of Office")]
        OutOfOffice,
        [XmlEnum("Temporarily Out")]
        TemporarilyOut,
        Training,
        Unavailable,
        Vacation
    }

    /// <summary>
    /// None of these texts holds a space, so each is matched case-sensitively against its
    /// camel-case name, such as NonResponsiveChannel.
    /// </summary>
    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public enum ChannelTerminatedReason
    {
        DuplicateChannelSet,
        UserDeleted,
        NonResponsiveChannel,
        ExplicitDelete,
        Expired,
        UnknownChannel
    }

    /// <summary>
    /// Both texts are the member names as written, OnCallTime and IdleTime.
    /// </summary>
    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public enum CallCenterAgentOnCallAlertInfoAlertEvent
    {
        OnCallTime,
        IdleTime
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public enum ACDCallDispositionCodeLevel
    {
        Enterprise,
        Group,
        Queue
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public enum ACDExternalReportingMode
    {
        Enhanced,
        Off
    }

    /// <summary>
    /// The schema texts begin with a digit, which a C# identifier cannot, so each member takes an
    /// Item prefix: 0-Highest reads as Item0Highest and 3-Low as Item3Low. Declaration order also
    /// makes each integer value equal the leading digit, 0 to 3.
    /// </summary>
    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public enum ACDPriorityType
    {
        [XmlEnum("0-Highest")]
        Item0Highest,
        [XmlEnum("1-High")]
        Item1High,
        [XmlEnum("2-Medium")]
        Item2Medium,
        [XmlEnum("3-Low")]
        Item3Low
    }

    /// <summary>
    /// Service Provider here has a space, unlike EntityType.ServiceProvider, so the two enums
    /// cannot be converted into each other by their text.
    /// </summary>
    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public enum AccessDeviceLevel
    {
        System,
        [XmlEnum("Service Provider")]
        ServiceProvider,
        Group
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public enum AgentEscalation
    {
        Normal,
        Emergency
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public enum AnnouncementSelection
    {
        Default,
        Personal
    }

    /// <summary>
    /// SIT must appear in capitals, exactly as declared.
    /// </summary>
    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public enum CPDResult
    {
        SIT,
        Fax,
        VoiceMessaging
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public enum CallCenterManualNightServiceAnnouncementMode
    {
        [XmlEnum("Normal Announcement")]
        NormalAnnouncement,
        [XmlEnum("Manual Announcement")]
        ManualAnnouncement
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public enum CallCenterScheduledServiceAction
    {
        None,
        Busy,
        Transfer
    }

    /// <summary>
    /// Call Picked-Up mixes a space and a hyphen, and the member name drops both; Unknown is a bare
    /// word.
    /// </summary>
    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public enum CallUpdateReason
    {
        [XmlEnum("Call Transferred")]
        CallTransferred,
        [XmlEnum("Call Picked-Up")]
        CallPickedUp,
        [XmlEnum("Call Barged-In")]
        CallBargedIn,
        [XmlEnum("Call Monitored")]
        CallMonitored,
        [XmlEnum("Call Forwarded")]
        CallForwarded,
        [XmlEnum("Call Park Retrieved")]
        CallParkRetrieved,
        Unknown
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public enum CollaborateRoomType
    {
        MyRoom,
        InstantRoom,
        ProjectRoom
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public enum CommPilotExpressProfile
    {
        [XmlEnum("Available In Office")]
        AvailableInOffice,
        [XmlEnum("Available Out Of Office")]
        AvailableOutOfOffice,
        Busy,
        Unavailable
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public enum CommPilotExpressRedirectionAction
    {
        [XmlEnum("Transfer To Voice Mail")]
        TransferToVoiceMail,
        Forward
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public enum CommPilotExpressVoiceMailGreeting
    {
        [XmlEnum("No Answer")]
        NoAnswer,
        Unavailable
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public enum ConferenceState
    {
        Active,
        Held,
        Released
    }

    /// <summary>
    /// Barge-In, Silently Monitored and Supervisor Coached all need mappings, so no member here is
    /// written under its own name.
    /// </summary>
    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public enum ConferenceType
    {
        [XmlEnum("Barge-In")]
        BargeIn,
        [XmlEnum("Silently Monitored")]
        SilentlyMonitored,
        [XmlEnum("Supervisor Coached")]
        SupervisorCoached
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public enum CriteriaDnSelection
    {
        Any,
        [XmlEnum("Specified Only")]
        SpecifiedOnly
    }

    /// <summary>
    /// Shares its name with System.DayOfWeek, so code importing both System and Device.Xsi.Client
    /// must qualify which one it means. The integer values match System.DayOfWeek, Sunday 0 to
    /// Saturday 6.
    /// </summary>
    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public enum DayOfWeek
    {
        Sunday,
        Monday,
        Tuesday,
        Wednesday,
        Thursday,
        Friday,
        Saturday
    }

    /// <summary>
    /// Last follows Fourth, so the integer values run 0 to 4 and do not count weeks from one.
    /// </summary>
    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public enum DayOfWeekInMonth
    {
        First,
        Second,
        Third,
        Fourth,
        Last
    }

    /// <summary>
    /// Each text keeps its hyphen, Bellcore-dr2 to Bellcore-dr4, while the member name drops it.
    /// </summary>
    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public enum DistinctiveRing
    {
        [XmlEnum("Bellcore-dr2")]
        Bellcoredr2,
        [XmlEnum("Bellcore-dr3")]
        Bellcoredr3,
        [XmlEnum("Bellcore-dr4")]
        Bellcoredr4
    }

    /// <summary>
    /// Executive-Originator and Originator-Executive differ only in order, and each maps to its own
    /// member.
    /// </summary>
    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public enum ExecutiveAlertingCallingLineIdNameMode
    {
        Executive,
        [XmlEnum("Executive-Originator")]
        ExecutiveOriginator,
        [XmlEnum("Originator-Executive")]
        OriginatorExecutive,
        Originator,
        Custom
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public enum ExecutiveAlertingCallingLineIdPhoneNumberMode
    {
        Executive,
        Originator,
        Custom
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public enum ExecutiveAlertingMode
    {
        Simultaneous,
        Sequential
    }

    /// <summary>
    /// Any and Any Internal are different texts; Any is the bare member name, the other two Any
    /// forms need mappings.
    /// </summary>
    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public enum ExecutiveCallFilteringCriteriaDnSelection
    {
        Any,
        [XmlEnum("Any Internal")]
        AnyInternal,
        [XmlEnum("Any External")]
        AnyExternal,
        [XmlEnum("Specified Only")]
        SpecifiedOnly
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public enum ExecutiveCallFilteringMode
    {
        Simple,
        Advanced
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public enum ExecutiveCallSimpleFilterType
    {
        [XmlEnum("All Calls")]
        AllCalls,
        [XmlEnum("All Internal Calls")]
        AllInternalCalls,
        [XmlEnum("All External Calls")]
        AllExternalCalls
    }

    /// <summary>
    /// Voice Messaging and No Answer Processing are mapped; Forward is written under its own name.
    /// </summary>
    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public enum ExecutiveRolloverActionType
    {
        [XmlEnum("Voice Messaging")]
        VoiceMessaging,
        Forward,
        [XmlEnum("No Answer Processing")]
        NoAnswerProcessing
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public enum ExecutiveScreeningAlertType
    {
        Silent,
        [XmlEnum("Ring Splash")]
        RingSplash
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public enum ExtendedFileResourceSelection
    {
        File,
        URL,
        Default
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public enum GroupNightForwardingUserServiceActivationMode
    {
        [XmlEnum("Automatic On")]
        AutomaticOn,
        [XmlEnum("Always On")]
        AlwaysOn,
        Off
    }

    /// <summary>
    /// 3GP starts with a digit, hence Item3GP; the other formats keep their upper-case names as
    /// their texts.
    /// </summary>
    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public enum MediaFileType
    {
        WMA,
        WAV,
        [XmlEnum("3GP")]
        Item3GP,
        MOV
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public enum MeetMeConferenceRecordingState
    {
        /// <summary>
        /// Not Started is mapped, while Recording, Pause and End are written as named.
        /// </summary>
        [XmlEnum("Not Started")]
        NotStarted,
        Recording,
        Pause,
        End
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public enum MeetMeConferenceRecordingStoppedReason
    {
        Normal,
        [XmlEnum("Max Recording File Size Reached")]
        MaxRecordingFileSizeReached,
        [XmlEnum("Silence Only")]
        SilenceOnly,
        [XmlEnum("Media Failure")]
        MediaFailure
    }

    /// <summary>
    /// January is 0, so the integer value is one less than the calendar month number that DateTime
    /// uses.
    /// </summary>
    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public enum Month
    {
        January,
        February,
        March,
        April,
        May,
        June,
        July,
        August,
        September,
        October,
        November,
        December
    }

    /// <summary>
    /// The members are lower case because the XML texts are; the text Size would not read.
    /// </summary>
    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public enum OverflowReason
    {
        size,
        time
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public enum PlayCollectType
    {
        Treatment,
        MOH,
        Ringback,
        Busy,
        Silence
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public enum PlayCompletionReason
    {
        Match,
        NoMatch,
        Timeout,
        EOF,
        [XmlEnum("Stopped-OutOfQueue")]
        StoppedOutOfQueue,
        [XmlEnum("Stopped-NewPlayCollect")]
        StoppedNewPlayCollect,
        [XmlEnum("Stopped-OfferedWithRingback")]
        StoppedOfferedWithRingback,
        Error
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public enum PriorityAlertCriteriaFromDnSelection
    {
        [XmlEnum("Any External")]
        AnyExternal,
        [XmlEnum("Specified Only")]
        SpecifiedOnly
    }

    /// <summary>
    /// The slash in Automatic Hold/Retrieve Recall cannot appear in an identifier and is dropped
    /// along with the spaces.
    /// </summary>
    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public enum RecallType
    {
        [XmlEnum("Busy Camp On Callback")]
        BusyCampOnCallback,
        [XmlEnum("Call Transfer Recall")]
        CallTransferRecall,
        [XmlEnum("Call Park Recall")]
        CallParkRecall,
        [XmlEnum("Automatic Hold/Retrieve Recall")]
        AutomaticHoldRetrieveRecall,
        [XmlEnum("Executive-Assistant Call Push Recall")]
        ExecutiveAssistantCallPushRecall
    }

    /// <summary>
    /// All texts are lower case, and pause-stop and resume-stop keep their hyphens in the XML while
    /// their member names drop them.
    /// </summary>
    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public enum RecordingControls
    {
        none,
        record,
        pause,
        [XmlEnum("pause-stop")]
        pausestop,
        resume,
        [XmlEnum("resume-stop")]
        resumestop,
        stop
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public enum RecordingState
    {
        Pending,
        Started,
        Paused,
        Failed
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public enum RecordingStoppedReason
    {
        [XmlEnum("User Requested")]
        UserRequested,
        Failure
    }

    /// <summary>
    /// Texts are lower case and hyphenated, such as user-busy for userbusy and
    /// voicexml-script-termination for voicexmlscripttermination.
    /// </summary>
    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public enum RedirectReason
    {
        [XmlEnum("user-busy")]
        userbusy,
        [XmlEnum("no-answer")]
        noanswer,
        unavailable,
        unconditional,
        [XmlEnum("time-of-day")]
        timeofday,
        [XmlEnum("do-not-disturb")]
        donotdisturb,
        deflection,
        [XmlEnum("follow-me")]
        followme,
        [XmlEnum("out-of-service")]
        outofservice,
        away,
        transfer,
        voicemail,
        [XmlEnum("hunt-group")]
        huntgroup,
        [XmlEnum("call-center")]
        callcenter,
        [XmlEnum("route-point")]
        routepoint,
        [XmlEnum("agent-wrap-up")]
        agentwrapup,
        [XmlEnum("voicexml-script-termination")]
        voicexmlscripttermination,
        unknown
    }

    /// <summary>
    /// Both texts start lower case, localRelease and remoteRelease, and are matched as written.
    /// </summary>
    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public enum ReleasingParty
    {
        localRelease,
        remoteRelease
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public enum RoutePointCallFailureReason
    {
        CallFailureRequested,
        CallFailureDueToInactivity,
        RoutePointFailure
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public enum RoutePointCallReleaseReason
    {
        CallReleaseRequested,
        NoAnswerTimeOut,
        ReleasedWithCause
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public enum RoutePointStateChangeReason
    {
        FailureDetected,
        ExternalRequest
    }

    /// <summary>
    /// Group is member zero here, while AccessDeviceLevel starts with System, so the integer values
    /// of the two level enums do not line up.
    /// </summary>
    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public enum ScheduleLevel
    {
        Group,
        User,
        Enterprise
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public enum SelectiveCallRejectionCriteriaCallTypeSelection
    {
        Any,
        Forwarded,
        [XmlEnum("Specified Only")]
        SpecifiedOnly
    }

    /// <summary>
    /// EOF is upper case and remoteRelease camel case, matching the two texts exactly.
    /// </summary>
    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public enum TreatmentCompletionReason
    {
        EOF,
        remoteRelease
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public enum VoiceMessagingDisableMessageDepositSelection
    {
        Disconnect,
        Forward
    }

    /// <summary>
    /// Protocol names are upper case as written, POP3 and IMAP.
    /// </summary>
    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public enum VoiceMessagingMailServerProtocol
    {
        POP3,
        IMAP
    }

    /// <summary>
    /// The member keeps the lower-case and of Unified Voice and Email Messaging, since only the
    /// spaces are removed.
    /// </summary>
    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public enum VoiceMessagingMessageProcessing
    {
        [XmlEnum("Unified Voice and Email Messaging")]
        UnifiedVoiceandEmailMessaging,
        [XmlEnum("Deliver To Email Address Only")]
        DeliverToEmailAddressOnly
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public enum VoiceMessagingNoAnswerGreetingSelection
    {
        /// <summary>
        /// Alternate01 to Alternate03 keep their leading zeros, which are part of the text.
        /// </summary>
        Default,
        Personal,
        Alternate01,
        Alternate02,
        Alternate03
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public enum VoiceMessagingUserMailServerSelection
    {
        [XmlEnum("Group Mail Server")]
        GroupMailServer,
        [XmlEnum("Personal Mail Server")]
        PersonalMailServer
    }

    /// <summary>
    /// Every member except the first drops only the spaces and hyphens of its text, such as N-Way
    /// Call for NWayCall and Third-Party Voice Mail Support for ThirdPartyVoiceMailSupport.
    /// </summary>
    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public enum EventPackage
    {
        /// <summary>
        /// The text is Advanced Call, shorter than the member name; as member zero this is also the
        /// default value of an unset field.
        /// </summary>
        [XmlEnum("Advanced Call")]
        AdvancedCallInformation,
        [XmlEnum("Basic Call")]
        BasicCall,
        [XmlEnum("BroadWorks Anywhere")]
        BroadWorksAnywhere,
        [XmlEnum("Call Center Agent")]
        CallCenterAgent,
        [XmlEnum("Call Center Agent Monitoring")]
        CallCenterAgentMonitoring,
        [XmlEnum("Call Center Configuration")]
        CallCenterConfiguration,
        [XmlEnum("Call Center Monitoring")]
        CallCenterMonitoring,
        [XmlEnum("Call Center Queue")]
        CallCenterQueue,
        [XmlEnum("Call Forwarding Always")]
        CallForwardingAlways,
        [XmlEnum("Call Forwarding Always Secondary")]
        CallForwardingAlwaysSecondary,
        [XmlEnum("Call Forwarding Busy")]
        CallForwardingBusy,
        [XmlEnum("Call Forwarding No Answer")]
        CallForwardingNoAnswer,
        [XmlEnum("Call Park")]
        CallPark,
        [XmlEnum("Call Recording")]
        CallRecording,
        [XmlEnum("Call Transfer")]
        CallTransfer,
        [XmlEnum("Call Waiting")]
        CallWaiting,
        [XmlEnum("Collaborate Room")]
        CollaborateRoom,
        [XmlEnum("CommPilot Express")]
        CommPilotExpress,
        [XmlEnum("Do Not Disturb")]
        DoNotDisturb,
        [XmlEnum("Flexible Seating Guest")]
        FlexibleSeatingGuest,
        [XmlEnum("Hoteling Guest")]
        HotelingGuest,
        [XmlEnum("Last Number Redial")]
        LastNumberRedial,
        [XmlEnum("Meet Me Conference")]
        MeetMeConference,
        [XmlEnum("Music On Hold")]
        MusicOnHold,
        [XmlEnum("N-Way Call")]
        NWayCall,
        [XmlEnum("Personal Assistant")]
        PersonalAssistant,
        [XmlEnum("Push Notification Registration")]
        PushNotificationRegistration,
        [XmlEnum("Remote Office")]
        RemoteOffice,
        [XmlEnum("Route Point Queue")]
        RoutePointQueue,
        [XmlEnum("Security Classification")]
        SecurityClassification,
        [XmlEnum("Sequential Ring")]
        SequentialRing,
        [XmlEnum("Silent Alerting")]
        SilentAlerting,
        [XmlEnum("Simultaneous Ring Personal")]
        SimultaneousRingPersonal,
        [XmlEnum("Standard Call")]
        StandardCall,
        [XmlEnum("Third-Party Voice Mail Support")]
        ThirdPartyVoiceMailSupport,
        [XmlEnum("Three-Way Call")]
        ThreeWayCall,
        [XmlEnum("Voice Mail Message Summary")]
        VoiceMailMessageSummary,
        [XmlEnum("Voice Messaging")]
        VoiceMessaging
    }
}
