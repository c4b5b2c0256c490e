using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Device.Xsi.Client
{
	[GeneratedCode("xsd", "4.6.1055.0")]
	[DebuggerStepThrough]
	[XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
	public class AgentStateInformation
	{
		private AgentState stateField;

		private TimestampWithSeverity stateTimestampField;

		private string unavailableCodeField;

		private string wrapUpCallIdField;

		private long signInTimestampField;

		private bool signInTimestampFieldSpecified;

		private int totalAvailableTimeField;

		private bool totalAvailableTimeFieldSpecified;

		private NonNegativeIntWithSeverity averageWrapUpTimeField;

		private string wrapUpCallCenterUserIdField;

		public AgentState state
		{
			get
			{
				return this.stateField;
			}
			set
			{
				this.stateField = value;
			}
		}

		public TimestampWithSeverity stateTimestamp
		{
			get
			{
				return this.stateTimestampField;
			}
			set
			{
				this.stateTimestampField = value;
			}
		}

		[XmlElement(DataType = "token")]
		public string unavailableCode
		{
			get
			{
				return this.unavailableCodeField;
			}
			set
			{
				this.unavailableCodeField = value;
			}
		}

		[XmlElement(DataType = "token")]
		public string wrapUpCallId
		{
			get
			{
				return this.wrapUpCallIdField;
			}
			set
			{
				this.wrapUpCallIdField = value;
			}
		}

		public long signInTimestamp
		{
			get
			{
				return this.signInTimestampField;
			}
			set
			{
				this.signInTimestampField = value;
			}
		}

		[XmlIgnore]
		public bool signInTimestampSpecified
		{
			get
			{
				return this.signInTimestampFieldSpecified;
			}
			set
			{
				this.signInTimestampFieldSpecified = value;
			}
		}

		public int totalAvailableTime
		{
			get
			{
				return this.totalAvailableTimeField;
			}
			set
			{
				this.totalAvailableTimeField = value;
			}
		}

		[XmlIgnore]
		public bool totalAvailableTimeSpecified
		{
			get
			{
				return this.totalAvailableTimeFieldSpecified;
			}
			set
			{
				this.totalAvailableTimeFieldSpecified = value;
			}
		}

		public NonNegativeIntWithSeverity averageWrapUpTime
		{
			get
			{
				return this.averageWrapUpTimeField;
			}
			set
			{
				this.averageWrapUpTimeField = value;
			}
		}

		[XmlElement(DataType = "token")]
		public string wrapUpCallCenterUserId
		{
			get
			{
				return this.wrapUpCallCenterUserIdField;
			}
			set
			{
				this.wrapUpCallCenterUserIdField = value;
			}
		}

		public AgentStateInformation()
		{
		}
	}
}
