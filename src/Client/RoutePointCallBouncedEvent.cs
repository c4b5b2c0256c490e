namespace Device.Xsi.Client
{
	using System.CodeDom.Compiler;
	using System.Diagnostics;
	using System.Xml.Serialization;

	[XmlType(Namespace="http://schema.broadsoft.com/xsi")]
	[DebuggerStepThrough]
	[GeneratedCode("xsd", "4.6.1055.0")]
	public class RoutePointCallBouncedEvent : RoutePointEvent
	{
		private Redirect redirectField;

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
