using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Device.Xsi.Client
{
	[GeneratedCode("xsd", "4.6.1055.0")]
	[DebuggerStepThrough]
	[XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
	public class SequentialRingLocation
	{
		private Address addressField;

		private int numberOfRingsField;

		private bool numberOfRingsFieldSpecified;

		private bool answerConfirmationRequiredField;

		private bool answerConfirmationRequiredFieldSpecified;

		[XmlElement(IsNullable = true)]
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

		public int numberOfRings
		{
			get
			{
				return this.numberOfRingsField;
			}
			set
			{
				this.numberOfRingsField = value;
			}
		}

		[XmlIgnore]
		public bool numberOfRingsSpecified
		{
			get
			{
				return this.numberOfRingsFieldSpecified;
			}
			set
			{
				this.numberOfRingsFieldSpecified = value;
			}
		}

		public bool answerConfirmationRequired
		{
			get
			{
				return this.answerConfirmationRequiredField;
			}
			set
			{
				this.answerConfirmationRequiredField = value;
			}
		}

		[XmlIgnore]
		public bool answerConfirmationRequiredSpecified
		{
			get
			{
				return this.answerConfirmationRequiredFieldSpecified;
			}
			set
			{
				this.answerConfirmationRequiredFieldSpecified = value;
			}
		}

		public SequentialRingLocation()
		{
		}
	}
}
