using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Device.Xsi.Client
{
	[GeneratedCode("xsd", "4.6.1055.0")]
	[DebuggerStepThrough]
	[XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
	public class TimestampWithSeverity
	{
		private long valueField;

		private int severityField;

		private bool severityFieldSpecified;

		private int prevSeverityField;

		private bool prevSeverityFieldSpecified;

		private int thresholdField;

		private bool thresholdFieldSpecified;

		public long value
		{
			get
			{
				return this.valueField;
			}
			set
			{
				this.valueField = value;
			}
		}

		public int severity
		{
			get
			{
				return this.severityField;
			}
			set
			{
				this.severityField = value;
			}
		}

		[XmlIgnore]
		public bool severitySpecified
		{
			get
			{
				return this.severityFieldSpecified;
			}
			set
			{
				this.severityFieldSpecified = value;
			}
		}

		public int prevSeverity
		{
			get
			{
				return this.prevSeverityField;
			}
			set
			{
				this.prevSeverityField = value;
			}
		}

		[XmlIgnore]
		public bool prevSeveritySpecified
		{
			get
			{
				return this.prevSeverityFieldSpecified;
			}
			set
			{
				this.prevSeverityFieldSpecified = value;
			}
		}

		public int threshold
		{
			get
			{
				return this.thresholdField;
			}
			set
			{
				this.thresholdField = value;
			}
		}

		[XmlIgnore]
		public bool thresholdSpecified
		{
			get
			{
				return this.thresholdFieldSpecified;
			}
			set
			{
				this.thresholdFieldSpecified = value;
			}
		}

		public TimestampWithSeverity()
		{
		}
	}
}
