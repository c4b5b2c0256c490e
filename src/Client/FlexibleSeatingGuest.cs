using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Device.Xsi.Client
{
	[GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[DebuggerStepThroughAttribute()]
	[XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
	[XmlRootAttribute(Namespace="http://schema.broadsoft.com/xsi", IsNullable=false)]
	public partial class FlexibleSeatingGuest : ActivatableServiceInfo
	{
		private bool enableAssociationLimitField;

		private bool enableAssociationLimitFieldSpecified;

		private int associationLimitHoursField;

		private bool associationLimitHoursFieldSpecified;

		private string unlockPhonePINCodeField;

		private FlexibleSeatingGuestAccessDevice accessDeviceField;

		private string hostUserIdField;

		private string hostLastNameField;

		private string hostFirstNameField;

		private System.DateTime hostAssociationDateTimeField;

		private bool hostAssociationDateTimeFieldSpecified;

		private bool hostEnforcesAssociationLimitField;

		private bool hostEnforcesAssociationLimitFieldSpecified;

		private int hostAssociationLimitHoursField;

		private bool hostAssociationLimitHoursFieldSpecified;

		public bool enableAssociationLimit {
			get {
				return this.enableAssociationLimitField;
			}
			set {
				this.enableAssociationLimitField = value;
			}
		}
		
		[XmlIgnoreAttribute()]
		public bool enableAssociationLimitSpecified {
			get {
				return this.enableAssociationLimitFieldSpecified;
			}
			set {
				this.enableAssociationLimitFieldSpecified = value;
			}
		}

		public int associationLimitHours {
			get {
				return this.associationLimitHoursField;
			}
			set {
				this.associationLimitHoursField = value;
			}
		}
		
		[XmlIgnoreAttribute()]
		public bool associationLimitHoursSpecified {
			get {
				return this.associationLimitHoursFieldSpecified;
			}
			set {
				this.associationLimitHoursFieldSpecified = value;
			}
		}
		
		[XmlElementAttribute(DataType="token", IsNullable = true)]
		public string unlockPhonePINCode {
			get {
				return this.unlockPhonePINCodeField;
			}
			set {
				this.unlockPhonePINCodeField = value;
			}
		}
		
		public FlexibleSeatingGuestAccessDevice accessDevice {
			get {
				return this.accessDeviceField;
			}
			set {
				this.accessDeviceField = value;
			}
		}
		
		[XmlElementAttribute(DataType="token", IsNullable = true)]
		public string hostUserId {
			get {
				return this.hostUserIdField;
			}
			set {
				this.hostUserIdField = value;
			}
		}
		
		[XmlElementAttribute(DataType="token")]
		public string hostLastName {
			get {
				return this.hostLastNameField;
			}
			set {
				this.hostLastNameField = value;
			}
		}
		
		[XmlElementAttribute(DataType="token")]
		public string hostFirstName {
			get {
				return this.hostFirstNameField;
			}
			set {
				this.hostFirstNameField = value;
			}
		}
		
		public System.DateTime hostAssociationDateTime {
			get {
				return this.hostAssociationDateTimeField;
			}
			set {
				this.hostAssociationDateTimeField = value;
			}
		}
		
		[XmlIgnoreAttribute()]
		public bool hostAssociationDateTimeSpecified {
			get {
				return this.hostAssociationDateTimeFieldSpecified;
			}
			set {
				this.hostAssociationDateTimeFieldSpecified = value;
			}
		}

		public bool hostEnforcesAssociationLimit {
			get {
				return this.hostEnforcesAssociationLimitField;
			}
			set {
				this.hostEnforcesAssociationLimitField = value;
			}
		}
		
		[XmlIgnoreAttribute()]
		public bool hostEnforcesAssociationLimitSpecified {
			get {
				return this.hostEnforcesAssociationLimitFieldSpecified;
			}
			set {
				this.hostEnforcesAssociationLimitFieldSpecified = value;
			}
		}
		
		public int hostAssociationLimitHours {
			get {
				return this.hostAssociationLimitHoursField;
			}
			set {
				this.hostAssociationLimitHoursField = value;
			}
		}
		
		[XmlIgnoreAttribute()]
		public bool hostAssociationLimitHoursSpecified {
			get {
				return this.hostAssociationLimitHoursFieldSpecified;
			}
			set {
				this.hostAssociationLimitHoursFieldSpecified = value;
			}
		}
	}

	[GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[DebuggerStepThroughAttribute()]
	[XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
	public partial class FlexibleSeatingGuestAccessDevice
	{
        private string deviceNameField;

		private AccessDeviceLevel deviceLevelField;

		private string deviceLinePortField;

		[XmlElementAttribute(DataType="token")]
		public string deviceName {
			get {
				return this.deviceNameField;
			}
			set {
				this.deviceNameField = value;
			}
		}

		public AccessDeviceLevel deviceLevel {
			get {
				return this.deviceLevelField;
			}
			set {
				this.deviceLevelField = value;
			}
		}

		[XmlElementAttribute(DataType="token")]
		public string deviceLinePort {
			get {
				return this.deviceLinePortField;
			}
			set {
				this.deviceLinePortField = value;
			}
		}
	}
}
