using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Device.Xsi.Client
{
	[GeneratedCode("xsd", "4.6.1055.0")]
	[DebuggerStepThrough]
	[XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
	public class ReleaseCause
	{
		private InternalReleaseCause internalReleaseCauseField;

		private string q850CauseField;

		private string sipStatusField;

		private string cdrTerminationCauseField;

		public InternalReleaseCause internalReleaseCause
		{
			get
			{
				return this.internalReleaseCauseField;
			}
			set
			{
				this.internalReleaseCauseField = value;
			}
		}

		public string q850Cause
		{
			get
			{
				return this.q850CauseField;
			}
			set
			{
				this.q850CauseField = value;
			}
		}

		public string sipStatus
		{
			get
			{
				return this.sipStatusField;
			}
			set
			{
				this.sipStatusField = value;
			}
		}

		[XmlElement(DataType = "token")]
		public string cdrTerminationCause
		{
			get
			{
				return this.cdrTerminationCauseField;
			}
			set
			{
				this.cdrTerminationCauseField = value;
			}
		}

		public ReleaseCause()
		{
		}
	}
}
