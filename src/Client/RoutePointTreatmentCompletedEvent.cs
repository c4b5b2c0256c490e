namespace Device.Xsi.Client
{
	using System.CodeDom.Compiler;
	using System.Diagnostics;
	using System.Xml.Serialization;

	[DebuggerStepThrough]
	[GeneratedCode("xsd", "4.6.1055.0")]
	[XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
	public class RoutePointTreatmentCompletedEvent : RoutePointEvent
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
