using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Device.Xsi.Client
{
    [GeneratedCode("xsd", "4.6.1055.0")]
    [DebuggerStepThrough()]
    [XmlType(AnonymousType = true, Namespace = "http://schema.broadsoft.com/xsi")]
    [XmlRoot(Namespace = "http://schema.broadsoft.com/xsi", IsNullable = false)]
    public class ACDQueue
    {
        private ACDQueueEntry[] queueEntriesField;

        /// <remarks />
        [XmlArrayItem("queueEntry", IsNullable = false)]
        public ACDQueueEntry[] queueEntries
        {
            get
            {
                return this.queueEntriesField;
            }
            set
            {
                this.queueEntriesField = value;
            }
        }
    }
}
