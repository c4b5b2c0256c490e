namespace Device.Xsi.Client
{
	using System.CodeDom.Compiler;
	using System.Diagnostics;
	using System.Xml.Serialization;

	[DebuggerStepThrough]
	[XmlInclude(typeof(RoutePointSubscriptionResyncEvent))]
	[XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
	[GeneratedCode("xsd", "4.6.1055.0")]
	public class RoutePointSubscriptionEvent : EventData
	{
		private RoutePointQueueEntry[] queueEntriesField;

		[XmlArrayItem("queueEntry", IsNullable = false)]
		public RoutePointQueueEntry[] queueEntries
		{
			get
			{
				return this.queueEntriesField;
			}
			set
			{
				this.queueEntriesField = value;
			}
		}
	}
}
