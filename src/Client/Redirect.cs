using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Device.Xsi.Client
{
	[GeneratedCode("xsd", "4.6.1055.0")]
	[DebuggerStepThrough]
	[XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
	public class Redirect
	{
		private Address addressField;

		private RedirectReason reasonField;

		private long redirectTimeField;

		public Address address
		{
			get
			{
				return this.addressField;
			}
			set
			{
				this.addressField = value;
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

		public long redirectTime
		{
			get
			{
				return this.redirectTimeField;
			}
			set
			{
				this.redirectTimeField = value;
			}
		}

		public Redirect()
		{
		}
	}
}
