using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Device.Xsi.Client
{
	[GeneratedCode("xsd", "4.6.1055.0")]
	[DebuggerStepThrough]
	[XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
	public class ACDAgentJoinData
	{
		private ACDAgentJoinInfo[] joinInfosField;

		[XmlArrayItem("joinInfo", IsNullable = false)]
		public ACDAgentJoinInfo[] joinInfos
		{
			get
			{
				return this.joinInfosField;
			}
			set
			{
				this.joinInfosField = value;
			}
		}

		public ACDAgentJoinData()
		{
		}
	}
}
