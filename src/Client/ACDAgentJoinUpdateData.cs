using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Device.Xsi.Client
{
	[GeneratedCode("xsd", "4.6.1055.0")]
	[DebuggerStepThrough]
	[XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
	public class ACDAgentJoinUpdateData
	{
		private ACDAgentJoinInfo joinInfoField;

		public ACDAgentJoinInfo joinInfo
		{
			get
			{
				return this.joinInfoField;
			}
			set
			{
				this.joinInfoField = value;
			}
		}

		public ACDAgentJoinUpdateData()
		{
		}
	}
}
