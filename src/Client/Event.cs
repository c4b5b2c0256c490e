using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Device.Xsi.Client
{
    [GeneratedCode("xsd", "4.6.1055.0")]
    [DebuggerStepThrough]
    [XmlType(Namespace = "http://schema.broadsoft.com/XspXMLInterface")]
    [XmlRoot("event", Namespace = "http://schema.broadsoft.com/XspXMLInterface", IsNullable = false)]
    public class Event
    {
        public Event()
        {
            version = XsiVersion.Get();
        }

        /// <remarks />
        [XmlElement(Form = XmlSchemaForm.Unqualified, DataType = "token")]
        public string requestId { get; set; }

        /// <remarks />
        [XmlElement("emptyPayload", typeof(EmptyPayload))]
        [XmlElement("emptyRequestPayload", typeof(ResponsePayloadEmptyRequestPayload))]
        [XmlElement("payload", typeof(System.Xml.XmlElement))]
        public object Item { get; set; }

        /// <remarks />
        [XmlAttribute(DataType = "token")]
        [DefaultValue("17.0")]
        public string version { get; set; }
    }
}
