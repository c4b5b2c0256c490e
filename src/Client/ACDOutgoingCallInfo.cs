using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Device.Xsi.Client
{
	[GeneratedCode("xsd", "4.6.1055.0")]
	[DebuggerStepThrough]
	[XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
	public class ACDOutgoingCallInfo
	{
		private string acdUserIdField;

		private string acdNameField;

		private Address acdNumberField;

		private EmptyContent routePointField;

		private string dispositionCodeField;

		private string postCallAgentStateField;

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

		public string acdName
		{
			get
			{
				return this.acdNameField;
			}
			set
			{
				this.acdNameField = value;
			}
		}

		public Address acdNumber
		{
			get
			{
				return this.acdNumberField;
			}
			set
			{
				this.acdNumberField = value;
			}
		}

		public EmptyContent routePoint
		{
			get
			{
				return this.routePointField;
			}
			set
			{
				this.routePointField = value;
			}
		}

		public string dispositionCode
		{
			get
			{
				return this.dispositionCodeField;
			}
			set
			{
				this.dispositionCodeField = value;
			}
		}

		public string postCallAgentState
		{
			get
			{
				return this.postCallAgentStateField;
			}
			set
			{
				this.postCallAgentStateField = value;
			}
		}

		public ACDOutgoingCallInfo()
		{
		}
	}
}
