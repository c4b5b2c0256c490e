using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Device.Xsi.Client
{
	[GeneratedCode("xsd", "4.6.1055.0")]
	[DebuggerStepThrough]
	[XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
	public class Redirection
	{
		private PartyInformation partyField;

		private RedirectReason reasonField;

		private bool reasonFieldSpecified;

		private int counterField;

		private bool counterFieldSpecified;

		public PartyInformation party
		{
			get
			{
				return this.partyField;
			}
			set
			{
				this.partyField = value;
			}
		}

		public RedirectReason reason
		{
			get
			{
				return this.reasonField;
			}
			set
			{
				this.reasonField = value;
			}
		}

		[XmlIgnore]
		public bool reasonSpecified
		{
			get
			{
				return this.reasonFieldSpecified;
			}
			set
			{
				this.reasonFieldSpecified = value;
			}
		}

		public int counter
		{
			get
			{
				return this.counterField;
			}
			set
			{
				this.counterField = value;
			}
		}

		[XmlIgnore]
		public bool counterSpecified
		{
			get
			{
				return this.counterFieldSpecified;
			}
			set
			{
				this.counterFieldSpecified = value;
			}
		}

		public Redirection()
		{
		}
	}
}
