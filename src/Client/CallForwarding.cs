using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Device.Xsi.Client
{
	[GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[DebuggerStepThroughAttribute()]
	[XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
	[XmlIncludeAttribute(typeof(CallForwardingNotReachable))]
	[XmlIncludeAttribute(typeof(CallForwardingNoAnswer))]
	[XmlIncludeAttribute(typeof(CallForwardingBusy))]
	[XmlIncludeAttribute(typeof(CallForwardingAlwaysSecondary))]
	[XmlIncludeAttribute(typeof(CallForwardingAlways))]
	public partial class CallForwarding : ActivatableServiceInfo
	{
        private Address forwardToPhoneNumberField;

        [XmlElementAttribute(IsNullable = true)]
        public Address forwardToPhoneNumber
        {
            get
            {
                return this.forwardToPhoneNumberField;
            }
            set
            {
                this.forwardToPhoneNumberField = value;
            }
        }
    }

	[GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[DebuggerStepThroughAttribute()]
	[XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
	[XmlRootAttribute(Namespace="http://schema.broadsoft.com/xsi", IsNullable=false)]
	public partial class CallForwardingNotReachable : CallForwarding
	{
	}

	[GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[DebuggerStepThroughAttribute()]
	[XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
	[XmlRootAttribute(Namespace="http://schema.broadsoft.com/xsi", IsNullable=false)]
	public partial class CallForwardingNoAnswer : CallForwarding
	{
		private int numberOfRingsField;

		private bool numberOfRingsFieldSpecified;

		public int numberOfRings {
			get {
				return this.numberOfRingsField;
			}
			set {
				this.numberOfRingsField = value;
			}
		}
		
		[XmlIgnoreAttribute()]
		public bool numberOfRingsSpecified {
			get {
				return this.numberOfRingsFieldSpecified;
			}
			set {
				this.numberOfRingsFieldSpecified = value;
			}
		}
	}

	[GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[DebuggerStepThroughAttribute()]
	[XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
	[XmlRootAttribute(Namespace="http://schema.broadsoft.com/xsi", IsNullable=false)]
	public partial class CallForwardingBusy : CallForwarding
	{
	}

	[GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[DebuggerStepThroughAttribute()]
	[XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
	[XmlRootAttribute(Namespace="http://schema.broadsoft.com/xsi", IsNullable=false)]
	public partial class CallForwardingAlwaysSecondary : CallForwarding
	{
        private bool ringSplashField;

		private bool ringSplashFieldSpecified;

		public bool ringSplash {
			get {
				return this.ringSplashField;
			}
			set {
				this.ringSplashField = value;
			}
		}
		
		[XmlIgnoreAttribute()]
		public bool ringSplashSpecified {
			get {
				return this.ringSplashFieldSpecified;
			}
			set {
				this.ringSplashFieldSpecified = value;
			}
		}
	}

	[GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[DebuggerStepThroughAttribute()]
	[XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
	[XmlRootAttribute(Namespace="http://schema.broadsoft.com/xsi", IsNullable=false)]
	public partial class CallForwardingAlways : CallForwarding
	{
		private bool ringSplashField;

		private bool ringSplashFieldSpecified;

		public bool ringSplash {
			get {
				return this.ringSplashField;
			}
			set {
				this.ringSplashField = value;
			}
		}
		
		[XmlIgnoreAttribute()]
		public bool ringSplashSpecified {
			get {
				return this.ringSplashFieldSpecified;
			}
			set {
				this.ringSplashFieldSpecified = value;
			}
		}
	}
}
