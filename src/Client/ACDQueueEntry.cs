using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Device.Xsi.Client
{
	[GeneratedCode("xsd", "4.6.1055.0")]
	[DebuggerStepThrough]
	[XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
	public class ACDQueueEntry
	{
		private string callIdField;

		private string extTrackingIdField;

		private PartyInformation remotePartyField;

		private long addTimeField;

		private long removeTimeField;

		private bool removeTimeFieldSpecified;

		private EmptyContent mandatoryEntranceField;

		private EmptyContent bouncedField;

		private EmptyContent reorderedField;

		private int preservedWaitTimeField;

		private bool preservedWaitTimeFieldSpecified;

		private string acdNameField;

		private Address acdNumberField;

		private ACDPriorityType acdPriorityField;

		private bool acdPriorityFieldSpecified;

		private long addTimeInPriorityBucketField;

		private bool addTimeInPriorityBucketFieldSpecified;

		private int preservedWaitTimeInPriorityBucketField;

		private bool preservedWaitTimeInPriorityBucketFieldSpecified;

		private string answeringUserIdField;

		private string answeringCallIdField;

		private string answeringNetworkCallIdField;

		[XmlElement(DataType = "token")]
		public string callId
		{
			get
			{
				return this.callIdField;
			}
			set
			{
				this.callIdField = value;
			}
		}

		[XmlElement(DataType = "token")]
		public string extTrackingId
		{
			get
			{
				return this.extTrackingIdField;
			}
			set
			{
				this.extTrackingIdField = value;
			}
		}

		public PartyInformation remoteParty
		{
			get
			{
				return this.remotePartyField;
			}
			set
			{
				this.remotePartyField = value;
			}
		}

		public long addTime
		{
			get
			{
				return this.addTimeField;
			}
			set
			{
				this.addTimeField = value;
			}
		}

		public long removeTime
		{
			get
			{
				return this.removeTimeField;
			}
			set
			{
				this.removeTimeField = value;
			}
		}

		[XmlIgnore]
		public bool removeTimeSpecified
		{
			get
			{
				return this.removeTimeFieldSpecified;
			}
			set
			{
				this.removeTimeFieldSpecified = value;
			}
		}

		public EmptyContent mandatoryEntrance
		{
			get
			{
				return this.mandatoryEntranceField;
			}
			set
			{
				this.mandatoryEntranceField = value;
			}
		}

		public EmptyContent bounced
		{
			get
			{
				return this.bouncedField;
			}
			set
			{
				this.bouncedField = value;
			}
		}

		public EmptyContent reordered
		{
			get
			{
				return this.reorderedField;
			}
			set
			{
				this.reorderedField = value;
			}
		}

		public int preservedWaitTime
		{
			get
			{
				return this.preservedWaitTimeField;
			}
			set
			{
				this.preservedWaitTimeField = value;
			}
		}

		[XmlIgnore]
		public bool preservedWaitTimeSpecified
		{
			get
			{
				return this.preservedWaitTimeFieldSpecified;
			}
			set
			{
				this.preservedWaitTimeFieldSpecified = value;
			}
		}

		public string acdName
		{
			get
			{
				return this.acdNameField;
			}
			set
			{
				this.acdNameField = value;
			}
		}

		public Address acdNumber
		{
			get
			{
				return this.acdNumberField;
			}
			set
			{
				this.acdNumberField = value;
			}
		}

		public ACDPriorityType acdPriority
		{
			get
			{
				return this.acdPriorityField;
			}
			set
			{
				this.acdPriorityField = value;
			}
		}

		[XmlIgnore]
		public bool acdPrioritySpecified
		{
			get
			{
				return this.acdPriorityFieldSpecified;
			}
			set
			{
				this.acdPriorityFieldSpecified = value;
			}
		}

		public long addTimeInPriorityBucket
		{
			get
			{
				return this.addTimeInPriorityBucketField;
			}
			set
			{
				this.addTimeInPriorityBucketField = value;
			}
		}

		[XmlIgnore]
		public bool addTimeInPriorityBucketSpecified
		{
			get
			{
				return this.addTimeInPriorityBucketFieldSpecified;
			}
			set
			{
				this.addTimeInPriorityBucketFieldSpecified = value;
			}
		}

		public int preservedWaitTimeInPriorityBucket
		{
			get
			{
				return this.preservedWaitTimeInPriorityBucketField;
			}
			set
			{
				this.preservedWaitTimeInPriorityBucketField = value;
			}
		}

		[XmlIgnore]
		public bool preservedWaitTimeInPriorityBucketSpecified
		{
			get
			{
				return this.preservedWaitTimeInPriorityBucketFieldSpecified;
			}
			set
			{
				this.preservedWaitTimeInPriorityBucketFieldSpecified = value;
			}
		}

		[XmlElement(DataType = "token")]
		public string answeringUserId
		{
			get
			{
				return this.answeringUserIdField;
			}
			set
			{
				this.answeringUserIdField = value;
			}
		}

		[XmlElement(DataType = "token")]
		public string answeringCallId
		{
			get
			{
				return this.answeringCallIdField;
			}
			set
			{
				this.answeringCallIdField = value;
			}
		}

		[XmlElement(DataType = "token")]
		public string answeringNetworkCallId
		{
			get
			{
				return this.answeringNetworkCallIdField;
			}
			set
			{
				this.answeringNetworkCallIdField = value;
			}
		}

		public ACDQueueEntry()
		{
		}
	}
}
