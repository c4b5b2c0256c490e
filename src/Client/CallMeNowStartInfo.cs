using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Device.Xsi.Client
{
    [GeneratedCode("xsd", "4.6.1055.0")]
    [DebuggerStepThrough()]
    [XmlType(AnonymousType = true, Namespace = "http://schema.broadsoft.com/xsi")]
    [XmlRoot(Namespace = "http://schema.broadsoft.com/xsi", IsNullable = false)]
    public class CallMeNowStartInfo
    {
        private string passcodeField;

        /// <remarks/>
        public string passcode {
            get {
                return this.passcodeField;
            }
            set {
                this.passcodeField = value;
            }
        }
    }
}
