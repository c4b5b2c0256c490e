namespace Device.Xsi.Client
{
	using System.CodeDom.Compiler;
	using System.Diagnostics;
	using System.Xml.Serialization;

	[XmlType(Namespace="http://schema.broadsoft.com/xsi")]
	[DebuggerStepThrough]
	[GeneratedCode("xsd", "4.6.1055.0")]
	public class RoutePointCallReleasedEvent : RoutePointEvent
	{
		private RoutePointCallReleaseReason releaseReasonField;

		private ReleaseCause outgoingCallReleaseCauseField;

		private CPDResult cpdResultField;

		private bool cpdResultSpecifiedField;

		public RoutePointCallReleaseReason releaseReason
		{
			get
			{
				return this.releaseReasonField;
			}
			set
			{
				this.releaseReasonField = value;
			}
		}

		public ReleaseCause outgoingCallReleaseCause
		{
			get
			{
				return this.outgoingCallReleaseCauseField;
			}
			set
			{
				this.outgoingCallReleaseCauseField = value;
			}
		}

		public CPDResult cpdResult
		{
			get
			{
				return this.cpdResultField;
			}
			set
			{
				this.cpdResultField = value;
			}
		}

		[XmlIgnore]
		public bool cpdResultSpecified
		{
			get
			{
				return this.cpdResultSpecifiedField;
			}
			set
			{
				this.cpdResultSpecifiedField = value;
			}
		}
	}
}
