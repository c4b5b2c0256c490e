using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Device.Xsi.Client
{
    [GeneratedCode("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThrough()]
    [XmlType(AnonymousType = true, Namespace = "http://schema.broadsoft.com/XspXMLInterface")]
    [XmlRoot(Namespace = "http://schema.broadsoft.com/XspXMLInterface", IsNullable = false)]
    public class keepalive
    {
        public keepalive()
        {
            version = XsiVersion.Get();
        }

        /// <remarks />
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "token")]
        public string requestId
        {
            get;
            set;
        }

        /// <remarks />
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int period
        {
            get;
            set;
        }

        /// <remarks />
        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "token")]
        [DefaultValue("17.0")]
        public string version
        {
            get;
            set;
        }
    }
}
