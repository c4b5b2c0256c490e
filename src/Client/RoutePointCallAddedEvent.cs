namespace Device.Xsi.Client
{
	using System.CodeDom.Compiler;
	using System.Diagnostics;
	using System.Xml.Serialization;

	[XmlType(Namespace="http://schema.broadsoft.com/xsi")]
	[DebuggerStepThrough]
	[GeneratedCode("xsd", "4.6.1055.0")]
	public class RoutePointCallAddedEvent : RoutePointEvent
	{
		private Redirection[] redirectionsField;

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
