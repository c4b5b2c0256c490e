/*
 * Declares the classes that XmlSerializer maps to and from XSI documents, nearly all in the xsi
 * schema namespace, with two empty payload roots in the XspXMLInterface namespace. Classes marked
 * XmlRoot can stand as a whole document whose root element takes the class name, such as Profile
 * or CallCenter, while the others appear only as elements nested inside them. Optional value-type
 * elements follow the serializer's Specified pattern: a bool flag beside each field decides
 * whether the field is written and records whether it was read. Events enter through BaseEvent,
 * whose Event root resolves to SubscriptionEvent or ChannelTerminatedEvent by xsi:type.
 */
using System;
using System.Xml.Serialization;

namespace Device.Xsi.Client
{
    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class ActivatableServiceInfo
    {
        /// <summary>
        /// When this element is absent, reading leaves false, so only activeSpecified tells an
        /// absent element from an explicit false.
        /// </summary>
        public bool active { get; set; }

        /// <summary>
        /// Pairs with active by the serializer's naming rule: active is written only while this is
        /// true, and reading sets it to true when the element was present; XmlIgnore keeps the flag
        /// itself out of the XML.
        /// </summary>
        [XmlIgnore]
        public bool activeSpecified { get; set; }
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class Address
    {
        /// <summary>
        /// The element's text content becomes this string, so an address element holds the URI
        /// directly as text, with no child element and with the anyURI schema type.
        /// </summary>
        [XmlText(DataType = "anyURI")]
        public string Value { get; set; }
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class PartyInformation
    {
        public string name { get; set; }

        public Address address { get; set; }
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class ServiceEntry
    {
        public string name { get; set; }
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class AccessDevice
    {
        public string deviceType { get; set; }

        public string deviceName { get; set; }

        public string deviceLinePort { get; set; }

        public string deviceTypeUrl { get; set; }

        /// <summary>
        /// The enum has its own Specified flag, so endpointType is left out unless
        /// endpointTypeSpecified is set; otherwise whatever value the field holds would still be
        /// written.
        /// </summary>
        public AccessDeviceEndpointType endpointType { get; set; }

        [XmlIgnore]
        public bool endpointTypeSpecified { get; set; }

        public string version { get; set; }

        /// <summary>
        /// A nested element with its own userName and password children; a null reference is left
        /// out of the written document.
        /// </summary>
        public DeviceManagementUserNamePassword deviceUserNamePassword { get; set; }
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class DeviceManagementUserNamePassword
    {
        public string userName { get; set; }

        public string password { get; set; }
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class UserInfo
    {
        public string firstName { get; set; }

        public string lastName { get; set; }
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class UserDetails : UserInfo
    {
        public string userId { get; set; }

        public string groupId { get; set; }

        /// <summary>
        /// Serialized as a serviceProvider element whose text is Value and whose isEnterprise
        /// attribute comes from ServiceProvider.
        /// </summary>
        public ServiceProvider serviceProvider { get; set; }

        public string number { get; set; }

        public string extension { get; set; }
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class UserDetailInfo : UserDetails
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class ServiceProvider
    {
        /// <summary>
        /// Written as an attribute of the serviceProvider element rather than as a child; as a bool
        /// with no Specified flag it is always written, false when unset.
        /// </summary>
        [XmlAttribute]
        public bool isEnterprise { get; set; }

        [XmlText]
        public string Value { get; set; }
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class CallLogsEntries
    {
        /// <summary>
        /// XmlElement on the array drops any wrapper element: each entry is a callLogsEntry element
        /// directly under the parent, and reading two such elements gives an array of length two.
        /// </summary>
        [XmlElement("callLogsEntry")]
        public CallLogsEntry[] callLogsEntry { get; set; }
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class CallLogsEntry
    {
        public string countryCode { get; set; }

        public string phoneNumber { get; set; }

        public string name { get; set; }

        /// <summary>
        /// No Specified flag, so the time element is always written, and a document without it
        /// leaves default(DateTime) here.
        /// </summary>
        public DateTime time { get; set; }

        public string callLogId { get; set; }
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    [XmlRoot(Namespace = "http://schema.broadsoft.com/xsi", IsNullable = false)]
    public partial class RemoteOffice : ActivatableServiceInfo
    {
        /// <summary>
        /// Adds the number to the inherited active element; base-class members are serialized
        /// first, so active comes before remoteOfficeNumber.
        /// </summary>
        public Address remoteOfficeNumber { get; set; }
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    [XmlRoot(Namespace = "http://schema.broadsoft.com/xsi", IsNullable = false)]
    public partial class PersonalAssistant : ActivatableServiceInfo
    {
        public PersonalAssistantPresence presence { get; set; }

        [XmlIgnore]
        public bool presenceSpecified { get; set; }

        public bool enableTransferToAttendant { get; set; }

        [XmlIgnore]
        public bool enableTransferToAttendantSpecified { get; set; }

        public string attendantNumber { get; set; }

        public bool ringSplash { get; set; }

        [XmlIgnore]
        public bool ringSplashSpecified { get; set; }

        public bool enableExpirationTime { get; set; }

        [XmlIgnore]
        public bool enableExpirationTimeSpecified { get; set; }

        public DateTime? expirationTime { get; set; }

        [XmlIgnore]
        public bool expirationTimeSpecified { get; set; }

        /// <summary>
        /// XmlArrayItem keeps a wrapper: the list appears as a callToNumberList element whose
        /// children are each named callToNumber.
        /// </summary>
        [XmlArrayItem("callToNumber", IsNullable = false)]
        public CallToNumber[] callToNumberList { get; set; }
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    [XmlRoot(Namespace = "http://schema.broadsoft.com/xsi", IsNullable = false)]
    public partial class SimultaneousRingPersonal : ActivatableServiceInfo
    {
        public SimultaneousRingSelection incomingCalls { get; set; }

        /// <summary>
        /// Same wrapper layout as callToNumberList, here a simRingLocations element holding
        /// simRingLocation items, each with an address and its own answerConfirmationRequired flag
        /// pair.
        /// </summary>
        [XmlArrayItem("simRingLocation", IsNullable = false)]
        public SimultaneousRingLocation[] simRingLocations { get; set; }

        /// <summary>
        /// Another wrapped list: a criteriaActivationList element with criteriaActivation children.
        /// </summary>
        [XmlArrayItem("criteriaActivation", IsNullable = false)]
        public CriteriaActivation[] criteriaActivationList { get; set; }
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class SimultaneousRingLocation
    {
        public Address address { get; set; }

        public bool answerConfirmationRequired { get; set; }

        [XmlIgnore]
        public bool answerConfirmationRequiredSpecified { get; set; }
    }

    /// <summary>
    /// An XSI event document: its root element is <c>Event</c>, the concrete kind comes with xsi:type.
    /// </summary>
    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    [XmlRoot("Event", Namespace = "http://schema.broadsoft.com/xsi", IsNullable = false)]
    [XmlInclude(typeof(SubscriptionEvent))]
    [XmlInclude(typeof(ChannelTerminatedEvent))]
    public abstract partial class BaseEvent
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class SubscriptionEvent : BaseEvent
    {
        public string eventID { get; set; }

        public string subscriptionId { get; set; }

        public EventData eventData { get; set; }
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class ChannelTerminatedEvent : BaseEvent
    {
        /// <summary>
        /// An enum with no Specified flag, so reason is always written when a
        /// ChannelTerminatedEvent is serialized.
        /// </summary>
        public ChannelTerminatedReason reason { get; set; }
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class EmptyContent
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class CallToNumber
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class CallCenterAnnouncementURLList
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class CollaborateRoomParticipant
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class MessageInfo
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class MessageMediaContent
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class VoiceMessagingAlternateNoAnswerGreeting
    {
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/XspXMLInterface")]
    [XmlRoot("emptyPayload", Namespace = "http://schema.broadsoft.com/XspXMLInterface", IsNullable = false)]
    public partial class EmptyPayload
    {
    }

    [XmlType(AnonymousType = true, Namespace = "http://schema.broadsoft.com/XspXMLInterface")]
    [XmlRoot("emptyRequestPayload", Namespace = "http://schema.broadsoft.com/XspXMLInterface", IsNullable = false)]
    public partial class ResponsePayloadEmptyRequestPayload
    {
    }

    [XmlType(AnonymousType = true, Namespace = "http://schema.broadsoft.com/xsi")]
    [XmlRoot(Namespace = "http://schema.broadsoft.com/xsi", IsNullable = false)]
    public partial class Profile
    {
        /// <summary>
        /// Declared as UserDetails, so it carries the firstName and lastName of UserInfo ahead of
        /// userId, groupId, serviceProvider, number and extension.
        /// </summary>
        public UserDetails details { get; set; }

        public UserAdditionalDetails additionalDetails { get; set; }

        /// <summary>
        /// An int paired with passwordExpiresDaysSpecified; when the element is absent the value
        /// stays 0, so the flag is the only sign that no expiry count was sent.
        /// </summary>
        public int passwordExpiresDays { get; set; }

        [XmlIgnore]
        public bool passwordExpiresDaysSpecified { get; set; }

        public string countryCode { get; set; }
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class UserAdditionalDetails
    {
        public string department { get; set; }

        public string emailAddress { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = "http://schema.broadsoft.com/xsi")]
    [XmlRoot(Namespace = "http://schema.broadsoft.com/xsi", IsNullable = false)]
    public partial class Versions
    {
        public Commands commands { get; set; }
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class Commands
    {
        public string baseline { get; set; }
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    [XmlRoot(Namespace = "http://schema.broadsoft.com/xsi", IsNullable = false)]
    public partial class Subscription
    {
        public EntityType targetIdType { get; set; }

        [XmlIgnore]
        public bool targetIdTypeSpecified { get; set; }

        [XmlElement("event")]
        public EventPackage @event { get; set; }

        [XmlIgnore]
        public bool eventSpecified { get; set; }

        public int expires { get; set; }

        [XmlIgnore]
        public bool expiresSpecified { get; set; }

        /// <summary>
        /// Despite the property name Item, the element it reads and writes is channelSetId; code
        /// sets the channel set of a subscription through Item.
        /// </summary>
        [XmlElement("channelSetId")]
        public string Item { get; set; }

        public string applicationId { get; set; }

        public string subscriptionId { get; set; }
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    [XmlRoot(Namespace = "http://schema.broadsoft.com/xsi", IsNullable = false)]
    public partial class Channel
    {
        public string channelSetId { get; set; }

        public string channelId { get; set; }

        /// <summary>
        /// priority, weight and expires each follow the Specified pattern, so a Channel written
        /// with only channelSetId and channelId set leaves all three out.
        /// </summary>
        public int priority { get; set; }

        [XmlIgnore]
        public bool prioritySpecified { get; set; }

        public int weight { get; set; }

        [XmlIgnore]
        public bool weightSpecified { get; set; }

        public int expires { get; set; }

        [XmlIgnore]
        public bool expiresSpecified { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = "http://schema.broadsoft.com/xsi")]
    [XmlRoot(Namespace = "http://schema.broadsoft.com/xsi", IsNullable = false)]
    public partial class CallCenter
    {
        public AgentState agentACDState { get; set; }

        [XmlIgnore]
        public bool agentACDStateSpecified { get; set; }

        /// <summary>
        /// Here the Specified flag guards a string: agentUnavailableCode is written only when
        /// agentUnavailableCodeSpecified is true, even if the string itself is non-null.
        /// </summary>
        public string agentUnavailableCode { get; set; }

        [XmlIgnore]
        public bool agentUnavailableCodeSpecified { get; set; }

        /// <summary>
        /// Written as a callCenterList element holding callCenterDetails items, each with a
        /// serviceUserId and an optional available flag.
        /// </summary>
        [XmlArrayItem("callCenterDetails", IsNullable = false)]
        public CallCenterDetails[] callCenterList { get; set; }

        public bool makeOutgoingCallsAsCallCenter { get; set; }

        [XmlIgnore]
        public bool makeOutgoingCallsAsCallCenterSpecified { get; set; }

        public DNISKey outgoingCallDNIS { get; set; }

        [XmlIgnore]
        public bool outgoingCallDNISSpecified { get; set; }
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class CallCenterDetails
    {
        public string serviceUserId { get; set; }

        public bool available { get; set; }

        [XmlIgnore]
        public bool availableSpecified { get; set; }
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class DNISKey
    {
        public string serviceUserId { get; set; }

        public string name { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = "http://schema.broadsoft.com/xsi")]
    [XmlRoot(Namespace = "http://schema.broadsoft.com/xsi", IsNullable = false)]
    public partial class Portal
    {
        public string oldPassword { get; set; }

        public string newPassword { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = "http://schema.broadsoft.com/xsi")]
    [XmlRoot(Namespace = "http://schema.broadsoft.com/xsi", IsNullable = false)]
    public partial class PreferredAnswerEndpoint
    {
        public PreferredEndpoint endpoint { get; set; }
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class PreferredEndpoint
    {
        public string deviceLinePort { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = "http://schema.broadsoft.com/xsi")]
    [XmlRoot(Namespace = "http://schema.broadsoft.com/xsi", IsNullable = false)]
    public partial class Enterprise
    {
        /// <summary>
        /// Paging counters with no Specified flags: all three are always written and read as 0 when
        /// absent, so a reply that omits them cannot be told from one reporting zeros by these
        /// fields alone.
        /// </summary>
        public int startIndex { get; set; }

        public int numberOfRecords { get; set; }

        public int totalAvailableRecords { get; set; }

        /// <summary>
        /// Directory entries come as directoryDetails items inside an enterpriseDirectory element;
        /// Group uses the same item type under groupDirectory.
        /// </summary>
        [XmlArrayItem("directoryDetails", IsNullable = false)]
        public UserAdditionalEnterpriseGroupDetails[] enterpriseDirectory { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = "http://schema.broadsoft.com/xsi")]
    [XmlRoot(Namespace = "http://schema.broadsoft.com/xsi", IsNullable = false)]
    public partial class Group
    {
        public int startIndex { get; set; }

        public int numberOfRecords { get; set; }

        public int totalAvailableRecords { get; set; }

        [XmlArrayItem("directoryDetails", IsNullable = false)]
        public UserAdditionalEnterpriseGroupDetails[] groupDirectory { get; set; }
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/xsi")]
    public partial class UserAdditionalEnterpriseGroupDetails : UserDetails
    {
        /// <summary>
        /// Written after the inherited elements, since the serializer puts base members first:
        /// firstName, lastName, userId, groupId, serviceProvider, number, extension, then
        /// additionalDetails.
        /// </summary>
        public UserAdditionalDetails additionalDetails { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = "http://schema.broadsoft.com/xsi")]
    [XmlRoot(Namespace = "http://schema.broadsoft.com/xsi", IsNullable = false)]
    public partial class BroadWorksAnywhereLocation
    {
        /// <summary>
        /// Only description among the two strings has a Specified flag, so phoneNumber is written
        /// whenever it is non-null while description also needs descriptionSpecified set.
        /// </summary>
        public string phoneNumber { get; set; }

        public string description { get; set; }

        [XmlIgnore]
        public bool descriptionSpecified { get; set; }

        public bool active { get; set; }

        [XmlIgnore]
        public bool activeSpecified { get; set; }

        public bool broadworksCallControl { get; set; }

        [XmlIgnore]
        public bool broadworksCallControlSpecified { get; set; }

        public bool useDiversionInhibitor { get; set; }

        [XmlIgnore]
        public bool useDiversionInhibitorSpecified { get; set; }

        public bool answerConfirmationRequired { get; set; }

        [XmlIgnore]
        public bool answerConfirmationRequiredSpecified { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = "http://schema.broadsoft.com/xsi")]
    [XmlRoot(Namespace = "http://schema.broadsoft.com/xsi", IsNullable = false)]
    public partial class Personal
    {
    }

    [XmlType(AnonymousType = true, Namespace = "http://schema.broadsoft.com/xsi")]
    [XmlRoot(Namespace = "http://schema.broadsoft.com/xsi", IsNullable = false)]
    public partial class EnterpriseCommon
    {
    }

    [XmlType(AnonymousType = true, Namespace = "http://schema.broadsoft.com/xsi")]
    [XmlRoot(Namespace = "http://schema.broadsoft.com/xsi", IsNullable = false)]
    public partial class GroupCommon
    {
    }

    [XmlType(AnonymousType = true, Namespace = "http://schema.broadsoft.com/xsi")]
    [XmlRoot(Namespace = "http://schema.broadsoft.com/xsi", IsNullable = false)]
    public partial class Calls
    {
    }

    [XmlType(AnonymousType = true, Namespace = "http://schema.broadsoft.com/xsi")]
    [XmlRoot(Namespace = "http://schema.broadsoft.com/xsi", IsNullable = false)]
    public partial class BusyLampField
    {
    }
}
