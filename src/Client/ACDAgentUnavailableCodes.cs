using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Linq;
using System.Xml.Serialization;
using UC.Common.Extensions;

namespace Device.Xsi.Client
{
    [GeneratedCode("xsd", "4.6.1055.0")]
    [DebuggerStepThrough()]
    [XmlType(AnonymousType = true, Namespace = "http://schema.broadsoft.com/xsi")]
    [XmlRoot(Namespace = "http://schema.broadsoft.com/xsi", IsNullable = false)]
    public class ACDAgentUnavailableCodes
    {
        private bool enableAgentUnavailableCodesField;

        private string defaultAgentUnavailableCodeOnDNDField;

        private string defaultAgentUnavailableCodeOnPersonalCallsField;

        private string defaultAgentUnavailableCodeOnConsecutiveBouncesField;

        private bool forceUseOfAgentUnavailableCodesField;

        private ACDAgentUnavailableCodeDetail[] unavailableCodesField;

        /// <remarks />
        public bool enableAgentUnavailableCodes
        {
            get
            {
                return this.enableAgentUnavailableCodesField;
            }
            set
            {
                this.enableAgentUnavailableCodesField = value;
            }
        }

        /// <remarks />
        [XmlElement(DataType = "token")]
        public string defaultAgentUnavailableCodeOnDND
        {
            get
            {
                return this.defaultAgentUnavailableCodeOnDNDField;
            }
            set
            {
                this.defaultAgentUnavailableCodeOnDNDField = value;
            }
        }

        /// <remarks />
        [XmlElement(DataType = "token")]
        public string defaultAgentUnavailableCodeOnPersonalCalls
        {
            get
            {
                return this.defaultAgentUnavailableCodeOnPersonalCallsField;
            }
            set
            {
                this.defaultAgentUnavailableCodeOnPersonalCallsField = value;
            }
        }

        /// <remarks />
        [XmlElement(DataType = "token")]
        public string defaultAgentUnavailableCodeOnConsecutiveBounces
        {
            get
            {
                return this.defaultAgentUnavailableCodeOnConsecutiveBouncesField;
            }
            set
            {
                this.defaultAgentUnavailableCodeOnConsecutiveBouncesField = value;
            }
        }

        /// <remarks />
        public bool forceUseOfAgentUnavailableCodes
        {
            get
            {
                return this.forceUseOfAgentUnavailableCodesField;
            }
            set
            {
                this.forceUseOfAgentUnavailableCodesField = value;
            }
        }

        /// <remarks />
        [XmlArrayItem("unavailableCodeDetail", IsNullable = false)]
        public ACDAgentUnavailableCodeDetail[] unavailableCodes
        {
            get
            {
                return this.unavailableCodesField;
            }
            set
            {
                this.unavailableCodesField = value;
            }
        }

        public XsiBreakReasonInfo[] ToBreakReasons()
        {
            if (!enableAgentUnavailableCodes)
                return new XsiBreakReasonInfo[0];

            return unavailableCodes
                .ToEnumerableWithNullCheck()
                .Where(b => b.active)
                .Select(b => new XsiBreakReasonInfo(b))
                .ToArray();
        }
    }
}
