using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Device.Xsi.Client
{
	[GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[DebuggerStepThroughAttribute()]
	[XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
	[XmlRootAttribute(Namespace="http://schema.broadsoft.com/xsi", IsNullable=false)]
	public partial class ConnectedLineIdentificationPresentation : ActivatableServiceInfo
	{
	}
}
