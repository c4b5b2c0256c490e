namespace Device.Xsi.Client
{
	using System.CodeDom.Compiler;
	using System.Diagnostics;
	using System.Xml.Serialization;

	[DebuggerStepThrough]
	[XmlType(Namespace="http://schema.broadsoft.com/xsi")]
	[GeneratedCode("xsd", "4.6.1055.0")]
	public class RoutePointCallOverflowedTreatmentCompletedEvent : RoutePointEvent
	{
		private OverflowReason overFlowReasonField;

		private bool overFlowReasonSpecifiedField;

		private Redirect redirectField;

		private TreatmentCompletionReason reasonField;

		public OverflowReason overFlowReason
		{
			get
			{
				return this.overFlowReasonField;
			}
			set
			{
				this.overFlowReasonField = value;
			}
		}

		[XmlIgnore]
		public bool overFlowReasonSpecified
		{
			get
			{
				return this.overFlowReasonSpecifiedField;
			}
			set
			{
				this.overFlowReasonSpecifiedField = value;
			}
		}

		public Redirect redirect
		{
			get
			{
				return this.redirectField;
			}
			set
			{
				this.redirectField = value;
			}
		}

		public TreatmentCompletionReason reason
		{
			get
			{
				return this.reasonField;
			}
			set
			{
				this.reasonField = value;
			}
		}
	}
}
