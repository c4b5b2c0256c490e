namespace Device.Xsi.Client
{
	using System.CodeDom.Compiler;
	using System.Diagnostics;
	using System.Xml.Serialization;

	[XmlType(Namespace="http://schema.broadsoft.com/xsi")]
	[GeneratedCode("xsd", "4.6.1055.0")]
	[DebuggerStepThrough]
	public class RoutePointBusyCompletedEvent : RoutePointEvent
	{
		private PlayCollectResult playCollectResultField;

		public PlayCollectResult playCollectResult
		{
			get
			{
				return this.playCollectResultField;
			}
			set
			{
				this.playCollectResultField = value;
			}
		}
	}
}
