using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Device.Xsi.Client
{
	[GeneratedCode("xsd", "4.6.1055.0")]
	[DebuggerStepThrough]
	[XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
	[XmlRoot(Namespace = "http://schema.broadsoft.com/xsi", IsNullable = false)]
	public class Call
	{
		private string callIdField;

		private string extTrackingIdField;

		private string networkCallIdField;

		private Personality personalityField;

		private CallState stateField;

		private ReleaseCause releaseCauseField;

		private ReleasingParty releasingPartyField;

		private bool releasingPartyFieldSpecified;

		private PartyInformation remotePartyField;

		private Redirection[] redirectionsField;

		private Redirect redirectField;

		private Endpoint endpointField;

		private int appearanceField;

		private bool appearanceFieldSpecified;

		private EmptyContent allowAnswerField;

		private EmptyContent allowRetrieveField;

		private string alternateAddressTypeField;

		private string huntGroupUserIdField;

		private DistinctiveRing distinctiveRingField;

		private bool distinctiveRingFieldSpecified;

		private EmptyContent diversionInhibitedField;

		private RecallType recallTypeField;

		private bool recallTypeFieldSpecified;

		private long startTimeField;

		private long answerTimeField;

		private bool answerTimeFieldSpecified;

		private long heldTimeField;

		private bool heldTimeFieldSpecified;

		private int totalHeldTimeField;

		private bool totalHeldTimeFieldSpecified;

		private long detachedTimeField;

		private bool detachedTimeFieldSpecified;

		private long releaseTimeField;

		private bool releaseTimeFieldSpecified;

		private ACDCallInfo acdCallInfoField;

		private AgentEscalation agentEscalationField;

		private bool agentEscalationFieldSpecified;

		private ACDOutgoingCallInfo acdOutgoingCallInfoField;

		private EmptyContent groupCallParkLocationSelectedField;

		private EmptyContent recordedField;

		private string findMeFollowMeUserIdField;

		private RecordingControls allowedRecordingControlsField;

		private bool allowedRecordingControlsFieldSpecified;

		private RecordingState recordingStateField;

		private bool recordingStateFieldSpecified;

		private string executiveUserIdField;

		private PartyInformation recallFromPartyField;

		private string securityClassificationField;

		private string clientSessionInfoField;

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

		[XmlElement(DataType = "token")]
		public string networkCallId
		{
			get
			{
				return this.networkCallIdField;
			}
			set
			{
				this.networkCallIdField = value;
			}
		}

		public Personality personality
		{
			get
			{
				return this.personalityField;
			}
			set
			{
				this.personalityField = value;
			}
		}

		public CallState state
		{
			get
			{
				return this.stateField;
			}
			set
			{
				this.stateField = value;
			}
		}

		public ReleaseCause releaseCause
		{
			get
			{
				return this.releaseCauseField;
			}
			set
			{
				this.releaseCauseField = value;
			}
		}

		public ReleasingParty releasingParty
		{
			get
			{
				return this.releasingPartyField;
			}
			set
			{
				this.releasingPartyField = value;
			}
		}

		[XmlIgnore]
		public bool releasingPartySpecified
		{
			get
			{
				return this.releasingPartyFieldSpecified;
			}
			set
			{
				this.releasingPartyFieldSpecified = value;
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

		[XmlArrayItem("redirection", IsNullable = false)]
		public Redirection[] redirections
		{
			get
			{
				return this.redirectionsField;
			}
			set
			{
				this.redirectionsField = value;
			}
		}

		public Redirect redirect
		{
			get
			{
				return this.redirectField;
			}
			set
			{
				this.redirectField = value;
			}
		}

		public Endpoint endpoint
		{
			get
			{
				return this.endpointField;
			}
			set
			{
				this.endpointField = value;
			}
		}

		public int appearance
		{
			get
			{
				return this.appearanceField;
			}
			set
			{
				this.appearanceField = value;
			}
		}

		[XmlIgnore]
		public bool appearanceSpecified
		{
			get
			{
				return this.appearanceFieldSpecified;
			}
			set
			{
				this.appearanceFieldSpecified = value;
			}
		}

		public EmptyContent allowAnswer
		{
			get
			{
				return this.allowAnswerField;
			}
			set
			{
				this.allowAnswerField = value;
			}
		}

		public EmptyContent allowRetrieve
		{
			get
			{
				return this.allowRetrieveField;
			}
			set
			{
				this.allowRetrieveField = value;
			}
		}

		public string alternateAddressType
		{
			get
			{
				return this.alternateAddressTypeField;
			}
			set
			{
				this.alternateAddressTypeField = value;
			}
		}

		[XmlElement(DataType = "token")]
		public string huntGroupUserId
		{
			get
			{
				return this.huntGroupUserIdField;
			}
			set
			{
				this.huntGroupUserIdField = value;
			}
		}

		public DistinctiveRing distinctiveRing
		{
			get
			{
				return this.distinctiveRingField;
			}
			set
			{
				this.distinctiveRingField = value;
			}
		}

		[XmlIgnore]
		public bool distinctiveRingSpecified
		{
			get
			{
				return this.distinctiveRingFieldSpecified;
			}
			set
			{
				this.distinctiveRingFieldSpecified = value;
			}
		}

		public EmptyContent diversionInhibited
		{
			get
			{
				return this.diversionInhibitedField;
			}
			set
			{
				this.diversionInhibitedField = value;
			}
		}

		public RecallType recallType
		{
			get
			{
				return this.recallTypeField;
			}
			set
			{
				this.recallTypeField = value;
			}
		}

		[XmlIgnore]
		public bool recallTypeSpecified
		{
			get
			{
				return this.recallTypeFieldSpecified;
			}
			set
			{
				this.recallTypeFieldSpecified = value;
			}
		}

		public long startTime
		{
			get
			{
				return this.startTimeField;
			}
			set
			{
				this.startTimeField = value;
			}
		}

		public long answerTime
		{
			get
			{
				return this.answerTimeField;
			}
			set
			{
				this.answerTimeField = value;
			}
		}

		[XmlIgnore]
		public bool answerTimeSpecified
		{
			get
			{
				return this.answerTimeFieldSpecified;
			}
			set
			{
				this.answerTimeFieldSpecified = value;
			}
		}

		public long heldTime
		{
			get
			{
				return this.heldTimeField;
			}
			set
			{
				this.heldTimeField = value;
			}
		}

		[XmlIgnore]
		public bool heldTimeSpecified
		{
			get
			{
				return this.heldTimeFieldSpecified;
			}
			set
			{
				this.heldTimeFieldSpecified = value;
			}
		}

		public int totalHeldTime
		{
			get
			{
				return this.totalHeldTimeField;
			}
			set
			{
				this.totalHeldTimeField = value;
			}
		}

		[XmlIgnore]
		public bool totalHeldTimeSpecified
		{
			get
			{
				return this.totalHeldTimeFieldSpecified;
			}
			set
			{
				this.totalHeldTimeFieldSpecified = value;
			}
		}

		public long detachedTime
		{
			get
			{
				return this.detachedTimeField;
			}
			set
			{
				this.detachedTimeField = value;
			}
		}

		[XmlIgnore]
		public bool detachedTimeSpecified
		{
			get
			{
				return this.detachedTimeFieldSpecified;
			}
			set
			{
				this.detachedTimeFieldSpecified = value;
			}
		}

		public long releaseTime
		{
			get
			{
				return this.releaseTimeField;
			}
			set
			{
				this.releaseTimeField = value;
			}
		}

		[XmlIgnore]
		public bool releaseTimeSpecified
		{
			get
			{
				return this.releaseTimeFieldSpecified;
			}
			set
			{
				this.releaseTimeFieldSpecified = value;
			}
		}

		public ACDCallInfo acdCallInfo
		{
			get
			{
				return this.acdCallInfoField;
			}
			set
			{
				this.acdCallInfoField = value;
			}
		}

		public AgentEscalation agentEscalation
		{
			get
			{
				return this.agentEscalationField;
			}
			set
			{
				this.agentEscalationField = value;
			}
		}

		[XmlIgnore]
		public bool agentEscalationSpecified
		{
			get
			{
				return this.agentEscalationFieldSpecified;
			}
			set
			{
				this.agentEscalationFieldSpecified = value;
			}
		}

		public ACDOutgoingCallInfo acdOutgoingCallInfo
		{
			get
			{
				return this.acdOutgoingCallInfoField;
			}
			set
			{
				this.acdOutgoingCallInfoField = value;
			}
		}

		public EmptyContent groupCallParkLocationSelected
		{
			get
			{
				return this.groupCallParkLocationSelectedField;
			}
			set
			{
				this.groupCallParkLocationSelectedField = value;
			}
		}

		public EmptyContent recorded
		{
			get
			{
				return this.recordedField;
			}
			set
			{
				this.recordedField = value;
			}
		}

		[XmlElement(DataType = "token")]
		public string findMeFollowMeUserId
		{
			get
			{
				return this.findMeFollowMeUserIdField;
			}
			set
			{
				this.findMeFollowMeUserIdField = value;
			}
		}

		public RecordingControls allowedRecordingControls
		{
			get
			{
				return this.allowedRecordingControlsField;
			}
			set
			{
				this.allowedRecordingControlsField = value;
			}
		}

		[XmlIgnore]
		public bool allowedRecordingControlsSpecified
		{
			get
			{
				return this.allowedRecordingControlsFieldSpecified;
			}
			set
			{
				this.allowedRecordingControlsFieldSpecified = value;
			}
		}

		public RecordingState recordingState
		{
			get
			{
				return this.recordingStateField;
			}
			set
			{
				this.recordingStateField = value;
			}
		}

		[XmlIgnore]
		public bool recordingStateSpecified
		{
			get
			{
				return this.recordingStateFieldSpecified;
			}
			set
			{
				this.recordingStateFieldSpecified = value;
			}
		}

		[XmlElement(DataType = "token")]
		public string executiveUserId
		{
			get
			{
				return this.executiveUserIdField;
			}
			set
			{
				this.executiveUserIdField = value;
			}
		}

		public PartyInformation recallFromParty
		{
			get
			{
				return this.recallFromPartyField;
			}
			set
			{
				this.recallFromPartyField = value;
			}
		}

		[XmlElement(DataType = "token")]
		public string securityClassification
		{
			get
			{
				return this.securityClassificationField;
			}
			set
			{
				this.securityClassificationField = value;
			}
		}

		[XmlElement(DataType = "token")]
		public string clientSessionInfo
		{
			get
			{
				return this.clientSessionInfoField;
			}
			set
			{
				this.clientSessionInfoField = value;
			}
		}

		public bool IsIncoming => personality != Personality.ClicktoDial && personality != 0;

		public Call()
		{
		}
	}
}
