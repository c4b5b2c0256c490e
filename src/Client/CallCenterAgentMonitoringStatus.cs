using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Device.Xsi.Client
{
	[GeneratedCode("xsd", "4.6.1055.0")]
	[DebuggerStepThrough]
	[XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
	public class CallCenterAgentMonitoringStatus
	{
		private NonNegativeIntWithSeverity averageACDCallTimeField;

		private NonNegativeIntWithSeverity averageACDOutgoingCallTimeField;

		public NonNegativeIntWithSeverity averageACDCallTime
		{
			get
			{
				return this.averageACDCallTimeField;
			}
			set
			{
				this.averageACDCallTimeField = value;
			}
		}

		public NonNegativeIntWithSeverity averageACDOutgoingCallTime
		{
			get
			{
				return this.averageACDOutgoingCallTimeField;
			}
			set
			{
				this.averageACDOutgoingCallTimeField = value;
			}
		}

		public CallCenterAgentMonitoringStatus()
		{
		}
	}
}
