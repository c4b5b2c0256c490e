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
    public class ACDDNIS
    {
        private ACDDNISDisplaySetting dnisDisplaySettingField;

        private ACDDNISPrioritySetting dnisPrioritySettingField;

        private ACDDNISInfo[] dnisInfoListField;

        /// <remarks/>
        public ACDDNISDisplaySetting dnisDisplaySetting
        {
            get
            {
                return this.dnisDisplaySettingField;
            }
            set
            {
                this.dnisDisplaySettingField = value;
            }
        }

        /// <remarks/>
        public ACDDNISPrioritySetting dnisPrioritySetting
        {
            get
            {
                return this.dnisPrioritySettingField;
            }
            set
            {
                this.dnisPrioritySettingField = value;
            }
        }

        /// <remarks/>
        [XmlArrayItem("dnisInfo", IsNullable = false)]
        public ACDDNISInfo[] dnisInfoList
        {
            get
            {
                return this.dnisInfoListField;
            }
            set
            {
                this.dnisInfoListField = value;
            }
        }

        public XsiOutgoingNumber[] ToDnisInfos(XsiCallCenter callCenter)
        {
            return dnisInfoList
                .ToEnumerableWithNullCheck()
                .Select(i => { XsiOutgoingNumber dnisInfo; return XsiOutgoingNumber.TryParse(callCenter, i.name, i, out dnisInfo) ? dnisInfo : null; })
                .Where(i => i != null)
                .ToArray();
        }
    }
}
