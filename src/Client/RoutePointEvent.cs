namespace Device.Xsi.Client
{
	using System.CodeDom.Compiler;
	using System.Diagnostics;
	using System.Xml.Serialization;

	[DebuggerStepThrough]
	[GeneratedCode("xsd", "4.6.1055.0")]
	[XmlInclude(typeof(RoutePointWhisperStartedEvent))]
	[XmlInclude(typeof(RoutePointTreatmentStartedEvent))]
	[XmlInclude(typeof(RoutePointTreatmentCompletedEvent))]
	[XmlInclude(typeof(RoutePointSilenceStartedEvent))]
	[XmlInclude(typeof(RoutePointSilenceCompletedEvent))]
	[XmlInclude(typeof(RoutePointRingbackStartedEvent))]
	[XmlInclude(typeof(RoutePointRingbackCompletedEvent))]
	[XmlInclude(typeof(RoutePointOutgoingCallOriginatedEvent))]
	[XmlInclude(typeof(RoutePointOutgoingCallAnsweredEvent))]
	[XmlInclude(typeof(RoutePointMOHStartedEvent))]
	[XmlInclude(typeof(RoutePointMOHCompletedEvent))]
	[XmlInclude(typeof(RoutePointCallUpdatedEvent))]
	[XmlInclude(typeof(RoutePointCallTransferredEvent))]
	[XmlInclude(typeof(RoutePointCallReleasedEvent))]
	[XmlInclude(typeof(RoutePointCallOverflowedTreatmentCompletedEvent))]
	[XmlInclude(typeof(RoutePointCallOverflowedEvent))]
	[XmlInclude(typeof(RoutePointCallOfferedToAgentEvent))]
	[XmlInclude(typeof(RoutePointCallFailedEvent))]
	[XmlInclude(typeof(RoutePointCallBouncedEvent))]
	[XmlInclude(typeof(RoutePointCallAnsweredByAgentEvent))]
	[XmlInclude(typeof(RoutePointCallAddedEvent))]
	[XmlInclude(typeof(RoutePointCallAbandonedEvent))]
	[XmlInclude(typeof(RoutePointBusyStartedEvent))]
	[XmlInclude(typeof(RoutePointBusyCompletedEvent))]
	[XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
	public class RoutePointEvent : EventData
	{
		private RoutePointQueueEntry queueEntryField;

		public RoutePointQueueEntry queueEntry
		{
			get
			{
				return this.queueEntryField;
			}
			set
			{
				this.queueEntryField = value;
			}
		}
	}
}
