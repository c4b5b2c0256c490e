namespace Device.Xsi.Client
{
	using System.CodeDom.Compiler;
	using System.Diagnostics;
	using System.Xml.Serialization;

	[XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
	[DebuggerStepThrough]
	[GeneratedCode("xsd", "4.6.1055.0")]
	public class RoutePointFailedEvent : EventData
	{
		private RoutePointStateChangeReason stateChangeReasonField;

		public RoutePointStateChangeReason stateChangeReason
		{
			get
			{
				return this.stateChangeReasonField;
			}
			set
			{
				this.stateChangeReasonField = value;
			}
		}
	}
}
