using System.Xml.Serialization;

namespace Device.Xsi.Client
{
    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class ACDCallAbandonedEvent : EventData
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class ACDCallAddedEvent : EventData
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class ACDCallAnsweredByAgentEvent : EventData
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class ACDCallBouncedEvent : EventData
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class ACDCallEscapedEvent : EventData
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class ACDCallOfferedToAgentEvent : EventData
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class ACDCallOverflowedEvent : EventData
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class ACDCallOverflowedTreatmentCompletedEvent : EventData
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class ACDCallPromotedEvent : EventData
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class ACDCallReleasedEvent : EventData
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class ACDCallReorderedEvent : EventData
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class ACDCallStrandedEvent : EventData
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class ACDCallStrandedTreatementCompletedEvent : EventData
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class ACDCallStrandedUnavailableEvent : EventData
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class ACDCallStrandedUnavailableTreatementCompletedEvent : EventData
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class ACDCallTransferredEvent : EventData
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class ACDCallUpdatedEvent : EventData
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class ACDConfigurationSubscriptionEvent : EventData
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class ACDEvent : EventData
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class ACDForcedForwardingEvent : EventData
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class ACDHolidayPolicyAppliedEvent : EventData
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class ACDHolidayPolicyTreatmentCompletedEvent : EventData
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class ACDHolidayServiceEvent : EventData
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class ACDNightPolicyAppliedEvent : EventData
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class ACDNightPolicyTreatmentCompletedEvent : EventData
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class ACDSubscriptionResyncEvent : ACDSubscriptionEvent
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class ACDWhisperStartedEvent : EventData
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class BroadWorksAnywhereEvent : ServiceEvent
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class CallAnsweredEvent : CallEvent
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class CallBargedInEvent : CallEvent
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class CallClientSessionInfoUpdatedEvent : CallEvent
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class CallCollectingEvent : CallEvent
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class CallDetachedEvent : CallEvent
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class CallForwardedEvent : CallEvent
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class CallHeldEvent : CallEvent
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class CallMonitoredEvent : CallEvent
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class CallOriginatedEvent : CallEvent
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class CallOriginatingEvent : CallEvent
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class CallParkRetrievedEvent : CallEvent
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class CallPickedUpEvent : CallEvent
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class CallReceivedEvent : CallEvent
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class CallRecordingPausedEvent : CallEvent
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class CallRecordingResumedEvent : CallEvent
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class CallRecordingStartedEvent : CallEvent
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class CallRecordingStartingEvent : CallEvent
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class CallReleasedEvent : CallEvent
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class CallReleasingEvent : CallEvent
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class CallRetrievedEvent : CallEvent
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class CallSecurityClassificationUpdatedEvent : CallEvent
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class CallSubscriptionResyncEvent : CallSubscriptionEvent
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class CallTransferredEvent : CallEvent
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class CallUpdatedEvent : CallEvent
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class CollaborateRoomStartedEvent : EventData
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class CollaborateRoomStoppedEvent : EventData
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class CollaborateRoomSubscriptionResyncEvent : CollaborateRoomSubscriptionEvent
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class ConferenceCallMadeDeafEvent : ConferenceEvent
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class ConferenceCallMadeUnDeafEvent : ConferenceEvent
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class ConferenceCallMutedEvent : ConferenceEvent
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class ConferenceCallUnMutedEvent : ConferenceEvent
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class ConferenceHeldEvent : ConferenceEvent
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class ConferenceMutedEvent : ConferenceEvent
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class ConferenceReleasedEvent : ConferenceEvent
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class ConferenceRetrievedEvent : ConferenceEvent
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class ConferenceStartedEvent : ConferenceEvent
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class ConferenceUnmutedEvent : ConferenceEvent
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class ConferenceUpdatedEvent : ConferenceEvent
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class RoutePointBusyStartedEvent : RoutePointEvent
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class RoutePointCallAbandonedEvent : RoutePointEvent
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class RoutePointCallAnsweredByAgentEvent : RoutePointEvent
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class RoutePointCallOfferedToAgentEvent : RoutePointEvent
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class RoutePointMOHStartedEvent : RoutePointEvent
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class RoutePointOutgoingCallAnsweredEvent : RoutePointEvent
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class RoutePointOutgoingCallOriginatedEvent : RoutePointEvent
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class RoutePointRecoveredEvent : EventData
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class RoutePointRingbackStartedEvent : RoutePointEvent
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class RoutePointSilenceStartedEvent : RoutePointEvent
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class RoutePointSubscriptionResyncEvent : RoutePointSubscriptionEvent
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class RoutePointTreatmentStartedEvent : RoutePointEvent
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class RoutePointWhisperStartedEvent : RoutePointEvent
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class SubscriptionTerminatedEvent : EventData
    {
    }
}
