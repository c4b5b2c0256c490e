namespace Device.Xsi.Client
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Xml.Serialization;

	[DebuggerStepThrough]
	[XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
	[GeneratedCode("xsd", "4.6.1055.0")]
	public class CollaborateRoomParticipantJoinedEvent : EventData
	{
		private CollaborateRoomParticipant[] collaborateRoomParticipantsField;

		[XmlArrayItem("roomParticipant", IsNullable = false)]
		public CollaborateRoomParticipant[] collaborateRoomParticipants
		{
			get
			{
				return this.collaborateRoomParticipantsField;
			}
			set
			{
				this.collaborateRoomParticipantsField = value;
			}
		}
	}
}
