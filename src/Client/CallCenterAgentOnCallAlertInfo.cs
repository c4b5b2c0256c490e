using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Device.Xsi.Client
{
	[GeneratedCode("xsd", "4.6.1055.0")]
	[DebuggerStepThrough]
	[XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
	public class CallCenterAgentOnCallAlertInfo
	{
		private CallCenterAgentOnCallAlertInfoAlertEvent alertEventField;

		private TimestampWithSeverity timestampField;

		public CallCenterAgentOnCallAlertInfoAlertEvent alertEvent
		{
			get
			{
				return this.alertEventField;
			}
			set
			{
				this.alertEventField = value;
			}
		}

		public TimestampWithSeverity timestamp
		{
			get
			{
				return this.timestampField;
			}
			set
			{
				this.timestampField = value;
			}
		}

		public CallCenterAgentOnCallAlertInfo()
		{
		}
	}
}
