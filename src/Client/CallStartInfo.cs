using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Device.Xsi.Client
{
    [GeneratedCode("xsd", "4.6.1055.0")]
    [DebuggerStepThrough()]
    [XmlType(AnonymousType = true, Namespace = "http://schema.broadsoft.com/xsi")]
    [XmlRoot(Namespace = "http://schema.broadsoft.com/xsi", IsNullable = false)]
    public class CallStartInfo
    {
        private string callIdField;

        private string externalTrackingIdField;

        /// <remarks/>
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

        /// <remarks/>
        [XmlElement(DataType = "token")]
        public string externalTrackingId
        {
            get
            {
                return this.externalTrackingIdField;
            }
            set
            {
                this.externalTrackingIdField = value;
            }
        }
    }
}
