using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Device.Xsi.Client
{
	[GeneratedCode("xsd", "4.6.1055.0")]
	[DebuggerStepThrough]
	[XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
	public class ACDCallInfo
	{
		private string acdUserIdField;

		private string acdNameField;

		private Address acdNumberField;

		private int numCallsInQueueField;

		private int waitTimeField;

		private int longestWaitTimeField;

		private bool longestWaitTimeFieldSpecified;

		private EmptyContent holdReminderField;

		private PartyInformation callingPartyInfoField;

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

		public int numCallsInQueue
		{
			get
			{
				return this.numCallsInQueueField;
			}
			set
			{
				this.numCallsInQueueField = value;
			}
		}

		public int waitTime
		{
			get
			{
				return this.waitTimeField;
			}
			set
			{
				this.waitTimeField = value;
			}
		}

		public int longestWaitTime
		{
			get
			{
				return this.longestWaitTimeField;
			}
			set
			{
				this.longestWaitTimeField = value;
			}
		}

		[XmlIgnore]
		public bool longestWaitTimeSpecified
		{
			get
			{
				return this.longestWaitTimeFieldSpecified;
			}
			set
			{
				this.longestWaitTimeFieldSpecified = value;
			}
		}

		public EmptyContent holdReminder
		{
			get
			{
				return this.holdReminderField;
			}
			set
			{
				this.holdReminderField = value;
			}
		}

		public PartyInformation callingPartyInfo
		{
			get
			{
				return this.callingPartyInfoField;
			}
			set
			{
				this.callingPartyInfoField = value;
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

		public ACDCallInfo()
		{
		}
	}
}
