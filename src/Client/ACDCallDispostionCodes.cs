using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Linq;
using System.Xml.Serialization;
using UC.Common;
using UC.Common.Device;
using UC.Common.Extensions;

namespace Device.Xsi.Client
{
    [GeneratedCode("xsd", "4.6.1055.0")]
    [DebuggerStepThrough()]
    [XmlType(AnonymousType = true, Namespace = "http://schema.broadsoft.com/xsi")]
    [XmlRoot(Namespace = "http://schema.broadsoft.com/xsi", IsNullable = false)]
    public class ACDCallDispostionCodes
    {
        /// <remarks/>
        public bool enableCallDispositionCodes
        {
            get;
            set;
        }

        /// <remarks/>
        public bool includeOrganizationCodes
        {
            get;
            set;
        }

        /// <remarks/>
        public bool forceUseOfCallDispositionCodes
        {
            get;
            set;
        }

        /// <remarks/>
        [XmlArrayItem("dispositionCodeDetail", IsNullable = false)]
        public ACDCallDispositionCodeDetail[] dispositionCodes
        {
            get;
            set;
        }

        public Outcome[] ToOutcomes(XsiCallCenter xsiCallCenter)
        {
            if (!enableCallDispositionCodes)
                return new Outcome[0];

            return dispositionCodes
                .ToEnumerableWithNullCheck()
                .Select(d => new XsiOutcome(xsiCallCenter, d))
                .Cast<Outcome>()
                .ToArray();
        }
    }
}
