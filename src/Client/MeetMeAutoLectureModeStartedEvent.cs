namespace Device.Xsi.Client
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Xml.Serialization;

	[XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
	[DebuggerStepThrough]
	[GeneratedCode("xsd", "4.6.1055.0")]
	public class MeetMeAutoLectureModeStartedEvent : EventData
	{
		private MeetMeConferenceParticipant[] unmutedParticipantsField;

		[XmlArrayItem("conferenceParticipant", IsNullable = false)]
		public MeetMeConferenceParticipant[] unmutedParticipants
		{
			get
			{
				return this.unmutedParticipantsField;
			}
			set
			{
				this.unmutedParticipantsField = value;
			}
		}
	}
}
