using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Device.Xsi.Client
{
	[GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[DebuggerStepThroughAttribute()]
	[XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
	[XmlIncludeAttribute(typeof(VoiceMessagingEvent))]
	[XmlIncludeAttribute(typeof(ThreeWayCallEvent))]
	[XmlIncludeAttribute(typeof(ThirdPartyVoiceMailSupportEvent))]
	[XmlIncludeAttribute(typeof(SimultaneousRingPersonalEvent))]
	[XmlIncludeAttribute(typeof(SilentAlertingEvent))]
	[XmlIncludeAttribute(typeof(SequentialRingEvent))]
	[XmlIncludeAttribute(typeof(SecurityClassificationEvent))]
	[XmlIncludeAttribute(typeof(RemoteOfficeEvent))]
	[XmlIncludeAttribute(typeof(PersonalAssistantEvent))]
	[XmlIncludeAttribute(typeof(NWayCallEvent))]
	[XmlIncludeAttribute(typeof(MusicOnHoldEvent))]
	[XmlIncludeAttribute(typeof(LastNumberRedialEvent))]
	[XmlIncludeAttribute(typeof(FlexibleSeatingGuestEvent))]
	[XmlIncludeAttribute(typeof(HotelingGuestEvent))]
	[XmlIncludeAttribute(typeof(DoNotDisturbEvent))]
	[XmlIncludeAttribute(typeof(CommPilotExpressEvent))]
	[XmlIncludeAttribute(typeof(CallForwardingNoAnswerEvent))]
	[XmlIncludeAttribute(typeof(CallForwardingBusyEvent))]
	[XmlIncludeAttribute(typeof(CallForwardingAlwaysSecondaryEvent))]
	[XmlIncludeAttribute(typeof(CallForwardingAlwaysEvent))]
	[XmlIncludeAttribute(typeof(CallWaitingEvent))]
	[XmlIncludeAttribute(typeof(CallTransferEvent))]
	[XmlIncludeAttribute(typeof(BroadWorksAnywhereEvent))]
	public abstract partial class ServiceEvent : EventData
	{

        private EmptyContent unassignedField;

		public EmptyContent unassigned {
			get {
				return this.unassignedField;
			}
			set {
				this.unassignedField = value;
			}
		}
	}

	[GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[DebuggerStepThroughAttribute()]
	[XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
	public partial class VoiceMessagingEvent : ServiceEvent
	{
		private ActivatableServiceInfo infoField;

		public ActivatableServiceInfo info {
			get {
				return this.infoField;
			}
			set {
				this.infoField = value;
			}
		}
	}

	[GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[DebuggerStepThroughAttribute()]
	[XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
	public partial class ThreeWayCallEvent : ServiceEvent
	{
	}

	[GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[DebuggerStepThroughAttribute()]
	[XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
	public partial class ThirdPartyVoiceMailSupportEvent : ServiceEvent
	{
		private ActivatableServiceInfo infoField;

		public ActivatableServiceInfo info {
			get {
				return this.infoField;
			}
			set {
				this.infoField = value;
			}
		}
	}

	[GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[DebuggerStepThroughAttribute()]
	[XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
	public partial class SimultaneousRingPersonalEvent : ServiceEvent
	{
		private SimultaneousRingPersonal infoField;

		public SimultaneousRingPersonal info {
			get {
				return this.infoField;
			}
			set {
				this.infoField = value;
			}
		}
	}

	[GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[DebuggerStepThroughAttribute()]
	[XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
	public partial class SilentAlertingEvent : ServiceEvent
	{
		private ActivatableServiceInfo infoField;

		public ActivatableServiceInfo info {
			get {
				return this.infoField;
			}
			set {
				this.infoField = value;
			}
		}
	}

	[GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[DebuggerStepThroughAttribute()]
	[XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
	public partial class SequentialRingEvent : ServiceEvent
	{
		private SequentialRing infoField;

		public SequentialRing info {
			get {
				return this.infoField;
			}
			set {
				this.infoField = value;
			}
		}
	}

	[GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[DebuggerStepThroughAttribute()]
	[XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
	public partial class SecurityClassificationEvent : ServiceEvent
	{
		private SecurityClassificationInfo infoField;

		public SecurityClassificationInfo info {
			get {
				return this.infoField;
			}
			set {
				this.infoField = value;
			}
		}
	}

	[GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[DebuggerStepThroughAttribute()]
	[XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
	public partial class RemoteOfficeEvent : ServiceEvent
	{
		private RemoteOffice infoField;

		public RemoteOffice info {
			get {
				return this.infoField;
			}
			set {
				this.infoField = value;
			}
		}
	}

	[GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[DebuggerStepThroughAttribute()]
	[XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
	public partial class PersonalAssistantEvent : ServiceEvent
	{
		private PersonalAssistant infoField;

		public PersonalAssistant info {
			get {
				return this.infoField;
			}
			set {
				this.infoField = value;
			}
		}
	}

	[GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[DebuggerStepThroughAttribute()]
	[XmlTypeAttribute(TypeName="N-WayCallEvent", Namespace="http://schema.broadsoft.com/xsi")]
	public partial class NWayCallEvent : ServiceEvent
	{
	}

	[GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[DebuggerStepThroughAttribute()]
	[XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
	public partial class MusicOnHoldEvent : ServiceEvent
	{
		private ActivatableServiceInfo infoField;

		public ActivatableServiceInfo info {
			get {
				return this.infoField;
			}
			set {
				this.infoField = value;
			}
		}
	}

	[GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[DebuggerStepThroughAttribute()]
	[XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
	public partial class LastNumberRedialEvent : ServiceEvent
	{
	}
}
