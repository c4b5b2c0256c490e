namespace Device.Xsi.Client
{
	using System.CodeDom.Compiler;
	using System.Diagnostics;
	using System.Xml.Serialization;

	[GeneratedCode("xsd", "4.6.1055.0")]
	[XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
	[DebuggerStepThrough]
	public class RoutePointCallFailedEvent : RoutePointEvent
	{
		private RoutePointCallFailureReason failureReasonField;

		private Redirect redirectField;

		public RoutePointCallFailureReason failureReason
		{
			get
			{
				return this.failureReasonField;
			}
			set
			{
				this.failureReasonField = value;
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
	}
}
