namespace Device.Xsi.Client
{
	using System.CodeDom.Compiler;
	using System.Diagnostics;
	using System.Xml.Serialization;

	[DebuggerStepThrough]
	[GeneratedCode("xsd", "4.6.1055.0")]
	[XmlType(Namespace="http://schema.broadsoft.com/xsi")]
	public class RoutePointCallForwardedTreatmentCompletedEvent : EventData
	{
		private string callIdField;

		private string extTrackingIdField;

		private string routePointNameField;

		private Address routePointNumberField;

		private PartyInformation remotePartyField;

		private Redirect redirectField;

		private TreatmentCompletionReason reasonField;

		[XmlElement(DataType="token")]
		public string callId
		{
			get
			{
				return this.callIdField;
			}
			set
			{
				this.callIdField = value;
			}
		}

		[XmlElement(DataType="token")]
		public string extTrackingId
		{
			get
			{
				return this.extTrackingIdField;
			}
			set
			{
				this.extTrackingIdField = value;
			}
		}

		public string routePointName
		{
			get
			{
				return this.routePointNameField;
			}
			set
			{
				this.routePointNameField = value;
			}
		}

		public Address routePointNumber
		{
			get
			{
				return this.routePointNumberField;
			}
			set
			{
				this.routePointNumberField = value;
			}
		}

		public PartyInformation remoteParty
		{
			get
			{
				return this.remotePartyField;
			}
			set
			{
				this.remotePartyField = value;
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

	[XmlType(Namespace="http://schema.broadsoft.com/xsi")]
	[DebuggerStepThrough]
	[GeneratedCode("xsd", "4.6.1055.0")]
	public class RoutePointCallForwardedEvent : EventData
	{
		private string callIdField;

		private string extTrackingIdField;

		private string routePointNameField;

		private Address routePointNumberField;

		private PartyInformation remotePartyField;

		private Redirect redirectField;

		private EmptyContent treatmentStartedField;

		private Redirection[] redirectionsField;

		[XmlElement(DataType="token")]
		public string callId
		{
			get
			{
				return this.callIdField;
			}
			set
			{
				this.callIdField = value;
			}
		}

		[XmlElement(DataType="token")]
		public string extTrackingId
		{
			get
			{
				return this.extTrackingIdField;
			}
			set
			{
				this.extTrackingIdField = value;
			}
		}

		public string routePointName
		{
			get
			{
				return this.routePointNameField;
			}
			set
			{
				this.routePointNameField = value;
			}
		}

		public Address routePointNumber
		{
			get
			{
				return this.routePointNumberField;
			}
			set
			{
				this.routePointNumberField = value;
			}
		}

		public PartyInformation remoteParty
		{
			get
			{
				return this.remotePartyField;
			}
			set
			{
				this.remotePartyField = value;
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
