namespace Device.Xsi.Client
{
	using System.CodeDom.Compiler;
	using System.Diagnostics;
	using System.Xml.Serialization;

	[XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
	[DebuggerStepThrough]
	[GeneratedCode("xsd", "4.6.1055.0")]
	public class RoutePointCallUpdatedEvent : RoutePointEvent
	{
		private CPDResult cpdResultField;

		private bool cpdResultSpecifiedField;

		private CallUpdateReason reasonField;

		private bool reasonSpecifiedField;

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

		public CallUpdateReason reason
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

		[XmlIgnore]
		public bool reasonSpecified
		{
			get
			{
				return this.reasonSpecifiedField;
			}
			set
			{
				this.reasonSpecifiedField = value;
			}
		}
	}
}
