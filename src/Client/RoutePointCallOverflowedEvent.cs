namespace Device.Xsi.Client
{
	using System.CodeDom.Compiler;
	using System.Diagnostics;
	using System.Xml.Serialization;

	[XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
	[DebuggerStepThrough]
	[GeneratedCode("xsd", "4.6.1055.0")]
	public class RoutePointCallOverflowedEvent : RoutePointEvent
	{
		private OverflowReason overFlowReasonField;

		private bool overFlowReasonSpecifiedField;

		private Redirect redirectField;

		private EmptyContent treatmentStartedField;

		private Redirection[] redirectionsField;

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

		public EmptyContent treatmentStarted
		{
			get
			{
				return this.treatmentStartedField;
			}
			set
			{
				this.treatmentStartedField = value;
			}
		}

		[XmlArrayItem("redirection", IsNullable=false)]
		public Redirection[] redirections
		{
			get
			{
				return this.redirectionsField;
			}
			set
			{
				this.redirectionsField = value;
			}
		}
	}
}
