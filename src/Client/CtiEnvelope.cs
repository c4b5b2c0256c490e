/*
 * XmlSerializer shapes for the XSI envelope. A request carries an id, optional base64 credentials
 * and one payload. A response carries the id, a numeric status and a raw payload element.
 * RequestPayload names the XSI path, HTTP method, params and optional body, and the named request
 * subclasses add no members, so each serializes as a plain payload element. Request's constructor
 * fills version from XsiVersion.Get, and the serializer runs that constructor when reading as
 * well.
 */
using System.ComponentModel;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Device.Xsi.Client
{
    /// <summary>
    /// requestId and the credentials element are unqualified, so only the request root carries the
    /// namespace.
    /// </summary>
    [XmlType(Namespace = "http://schema.broadsoft.com/XspXMLInterface")]
    [XmlRoot("request", Namespace = "http://schema.broadsoft.com/XspXMLInterface", IsNullable = false)]
    public class Request
    {
        /// <summary>
        /// On reading, this runs before attributes are applied, so a request without a version
        /// attribute keeps the value XsiVersion.Get gave.
        /// </summary>
        public Request()
        {
            version = XsiVersion.Get();
        }

        /// <summary>
        /// A null id writes no requestId element.
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified, DataType = "token")]
        public string requestId { get; set; }

        /// <summary>
        /// The choice identifier picks the element name, and credentials is its only option; the
        /// bytes travel as base64 text.
        /// </summary>
        [XmlElement("credentials", typeof(byte[]), Form = XmlSchemaForm.Unqualified, DataType = "base64Binary")]
        [XmlChoiceIdentifier("ItemElementName")]
        public byte[] Item { get; set; }

        /// <summary>
        /// Kept out of the XML; since credentials is the enum's only member and its zero value, a
        /// new Request already holds the right choice.
        /// </summary>
        [XmlIgnore]
        public ItemChoiceType ItemElementName { get; set; }

        /// <summary>
        /// The runtime type picks the element: EmptyPayload gives emptyPayload,
        /// ResponsePayloadEmptyRequestPayload gives emptyRequestPayload and an XmlElement gives
        /// payload. Any other type makes serialization throw, so a RequestPayload must first become
        /// an XmlElement.
        /// </summary>
        [XmlElement("emptyPayload", typeof(EmptyPayload))]
        [XmlElement("emptyRequestPayload", typeof(ResponsePayloadEmptyRequestPayload))]
        [XmlElement("payload", typeof(XmlElement))]
        public object Item1 { get; set; }

        /// <summary>
        /// XmlSerializer omits an attribute whose value equals its DefaultValue, so a version of
        /// 17.0 is sent with no version attribute.
        /// </summary>
        [XmlAttribute(DataType = "token")]
        [DefaultValue("17.0")]
        public string version { get; set; }
    }

    /// <summary>
    /// IncludeInSchema false keeps this selector enum out of generated schemas.
    /// </summary>
    [XmlType(Namespace = "http://schema.broadsoft.com/XspXMLInterface", IncludeInSchema = false)]
    public enum ItemChoiceType
    {
        credentials
    }

    [XmlType(Namespace = "http://schema.broadsoft.com/XspXMLInterface")]
    [XmlRoot("response", Namespace = "http://schema.broadsoft.com/XspXMLInterface", IsNullable = false)]
    public class Response
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified, DataType = "token")]
        public string requestId { get; set; }

        /// <summary>
        /// A response without statusCode leaves 0, which Succeded reports as a failure.
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public int statusCode { get; set; }

        /// <summary>
        /// Kept as a raw XmlElement, null when the response has no payload.
        /// </summary>
        [XmlElement("payload", typeof(XmlElement))]
        public object Item { get; set; }

        /// <summary>True for a 2xx status.</summary>
        [XmlIgnore]
        public bool Succeded => statusCode >= 200 && statusCode < 300;
    }

    /// <summary>One request to the server: the XSI path, the HTTP method and an optional XSI document.</summary>
    [XmlType(Namespace = "http://schema.broadsoft.com/XspXMLInterface")]
    [XmlRoot("payload", Namespace = "http://schema.broadsoft.com/XspXMLInterface", IsNullable = false)]
    public class RequestPayload
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string uri { get; set; }

        [XmlElement(Form = XmlSchemaForm.Unqualified, DataType = "token")]
        public string method { get; set; }

        /// <summary>
        /// The @ lets the C# keyword name the property; the element is named params explicitly.
        /// </summary>
        [XmlElement("params", Form = XmlSchemaForm.Unqualified)]
        public string @params { get; set; }

        /// <summary>
        /// The body sits inside a payload child of the payload root; null writes no child.
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public XmlElement payload { get; set; }
    }

    /// <summary>The values of <see cref="RequestPayload.method"/> and <see cref="RequestPayload.params"/>.</summary>
    public static class UriPayload
    {
        public static class Methods
        {
            public const string Get = "GET";
            public const string Post = "POST";
            public const string Put = "PUT";
            public const string Delete = "DELETE";
        }

        public static class Params
        {
            public const string Json = "json";
        }
    }

    // Requests that XsiRequest builds under their own names; each is sent as a plain payload.
    [XmlRoot("payload", Namespace = "http://schema.broadsoft.com/XspXMLInterface", IsNullable = false)]
    public class ReleaseRequest : RequestPayload { }

    /// <summary>
    /// Like the request classes around it, this adds no members, so it serializes exactly as
    /// RequestPayload under the root name payload.
    /// </summary>
    [XmlRoot("payload", Namespace = "http://schema.broadsoft.com/XspXMLInterface", IsNullable = false)]
    public class EscalateToSupervisorRequest : RequestPayload { }

    [XmlRoot("payload", Namespace = "http://schema.broadsoft.com/XspXMLInterface", IsNullable = false)]
    public class TalkRequest : RequestPayload { }

    [XmlRoot("payload", Namespace = "http://schema.broadsoft.com/XspXMLInterface", IsNullable = false)]
    public class ConsultativeTransferRequest : RequestPayload { }

    [XmlRoot("payload", Namespace = "http://schema.broadsoft.com/XspXMLInterface", IsNullable = false)]
    public class HoldRequest : RequestPayload { }

    [XmlRoot("payload", Namespace = "http://schema.broadsoft.com/XspXMLInterface", IsNullable = false)]
    public class PauseRecordingRequest : RequestPayload { }

    [XmlRoot("payload", Namespace = "http://schema.broadsoft.com/XspXMLInterface", IsNullable = false)]
    public class ResumeRecordingRequest : RequestPayload { }

    [XmlRoot("payload", Namespace = "http://schema.broadsoft.com/XspXMLInterface", IsNullable = false)]
    public class BlindTransferRequest : RequestPayload { }

    [XmlRoot("payload", Namespace = "http://schema.broadsoft.com/XspXMLInterface", IsNullable = false)]
    public class TransmitDTMFRequest : RequestPayload { }

    [XmlRoot("payload", Namespace = "http://schema.broadsoft.com/XspXMLInterface", IsNullable = false)]
    public class DialRequest : RequestPayload { }

    [XmlRoot("payload", Namespace = "http://schema.broadsoft.com/XspXMLInterface", IsNullable = false)]
    public class DirectedCallPickupRequest : RequestPayload { }

    [XmlRoot("payload", Namespace = "http://schema.broadsoft.com/XspXMLInterface", IsNullable = false)]
    public class UpdateSubscriptionRequest : RequestPayload { }

    [XmlRoot("payload", Namespace = "http://schema.broadsoft.com/XspXMLInterface", IsNullable = false)]
    public class DeleteSubscriptionRequest : RequestPayload { }

    [XmlRoot("payload", Namespace = "http://schema.broadsoft.com/XspXMLInterface", IsNullable = false)]
    public class AddUserSubscriptionRequest : RequestPayload { }

    [XmlRoot("payload", Namespace = "http://schema.broadsoft.com/XspXMLInterface", IsNullable = false)]
    public class AddChannelRequest : RequestPayload { }
}
