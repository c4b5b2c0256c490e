using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Device.Xsi.Client
{
	[GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[DebuggerStepThroughAttribute()]
	[XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
	public partial class ACDCallForwardedTreatmentCompletedEvent : EventData
	{
        private string callIdField;

		private string extTrackingIdField;

		private string acdNameField;

		private Address acdNumberField;

		private PartyInformation remotePartyField;

		private Redirect redirectField;

		private TreatmentCompletionReason reasonField;

		[XmlElementAttribute(DataType="token")]
		public string callId {
			get {
				return this.callIdField;
			}
			set {
				this.callIdField = value;
			}
		}

		[XmlElementAttribute(DataType="token")]
		public string extTrackingId {
			get {
				return this.extTrackingIdField;
			}
			set {
				this.extTrackingIdField = value;
			}
		}

		public string acdName {
			get {
				return this.acdNameField;
			}
			set {
				this.acdNameField = value;
			}
		}

		public Address acdNumber {
			get {
				return this.acdNumberField;
			}
			set {
				this.acdNumberField = value;
			}
		}

		public PartyInformation remoteParty {
			get {
				return this.remotePartyField;
			}
			set {
				this.remotePartyField = value;
			}
		}

		public Redirect redirect {
			get {
				return this.redirectField;
			}
			set {
				this.redirectField = value;
			}
		}

		public TreatmentCompletionReason reason {
			get {
				return this.reasonField;
			}
			set {
				this.reasonField = value;
			}
		}
	}
}
