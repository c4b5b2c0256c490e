using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Device.Xsi.Client
{
	[GeneratedCode("xsd", "4.6.1055.0")]
	[DebuggerStepThrough]
	[XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
	public class ACDAgentJoinInfo
	{
		private string acdUserIdField;

		private EmptyContent joinedField;

		private int skillLevelField;

		private bool skillLevelFieldSpecified;

		[XmlElement(DataType = "token")]
		public string acdUserId
		{
			get
			{
				return this.acdUserIdField;
			}
			set
			{
				this.acdUserIdField = value;
			}
		}

		public EmptyContent joined
		{
			get
			{
				return this.joinedField;
			}
			set
			{
				this.joinedField = value;
			}
		}

		public int skillLevel
		{
			get
			{
				return this.skillLevelField;
			}
			set
			{
				this.skillLevelField = value;
			}
		}

		[XmlIgnore]
		public bool skillLevelSpecified
		{
			get
			{
				return this.skillLevelFieldSpecified;
			}
			set
			{
				this.skillLevelFieldSpecified = value;
			}
		}

		public ACDAgentJoinInfo()
		{
		}
	}
}
