using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Device.Xsi.Client
{
	[GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[DebuggerStepThroughAttribute()]
	[XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
	public partial class FlexibleSeatingGuestEvent : ServiceEvent
	{
		private FlexibleSeatingGuest infoField;

		public FlexibleSeatingGuest info {
			get {
				return this.infoField;
			}
			set {
				this.infoField = value;
			}
		}
	}
}
