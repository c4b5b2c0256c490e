using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Device.Xsi.Client
{
	[GeneratedCode("xsd", "4.6.1055.0")]
	[DebuggerStepThrough]
	[XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
	public class CallCenterMonitoringStatus
	{
		private NonNegativeIntWithSeverity averageHandlingTimeField;

		private NonNegativeIntWithSeverity expectedWaitTimeField;

		private NonNegativeIntWithSeverity averageSpeedOfAnswerField;

		private NonNegativeIntWithSeverity longestWaitTimeField;

		private NonNegativeIntWithSeverity numCallsInQueueField;

		private int numAgentsAssignedField;

		private int numAgentsStaffedField;

		private int numStaffedAgentsIdleField;

		private int numStaffedAgentsUnavailableField;

		public NonNegativeIntWithSeverity averageHandlingTime
		{
			get
			{
				return this.averageHandlingTimeField;
			}
			set
			{
				this.averageHandlingTimeField = value;
			}
		}

		public NonNegativeIntWithSeverity expectedWaitTime
		{
			get
			{
				return this.expectedWaitTimeField;
			}
			set
			{
				this.expectedWaitTimeField = value;
			}
		}

		public NonNegativeIntWithSeverity averageSpeedOfAnswer
		{
			get
			{
				return this.averageSpeedOfAnswerField;
			}
			set
			{
				this.averageSpeedOfAnswerField = value;
			}
		}

		public NonNegativeIntWithSeverity longestWaitTime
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

		public NonNegativeIntWithSeverity numCallsInQueue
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

		public int numAgentsAssigned
		{
			get
			{
				return this.numAgentsAssignedField;
			}
			set
			{
				this.numAgentsAssignedField = value;
			}
		}

		public int numAgentsStaffed
		{
			get
			{
				return this.numAgentsStaffedField;
			}
			set
			{
				this.numAgentsStaffedField = value;
			}
		}

		public int numStaffedAgentsIdle
		{
			get
			{
				return this.numStaffedAgentsIdleField;
			}
			set
			{
				this.numStaffedAgentsIdleField = value;
			}
		}

		public int numStaffedAgentsUnavailable
		{
			get
			{
				return this.numStaffedAgentsUnavailableField;
			}
			set
			{
				this.numStaffedAgentsUnavailableField = value;
			}
		}

		public CallCenterMonitoringStatus()
		{
		}
	}
}
