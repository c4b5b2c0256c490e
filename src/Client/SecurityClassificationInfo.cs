#pragma warning disable 1591

namespace Device.Xsi.Client {
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    public partial class SecurityClassificationInfo {
        private string[] allowedLevelsField;
        
        private string overrideLevelField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("classification", DataType="token", IsNullable=false)]
        public string[] allowedLevels {
            get {
                return this.allowedLevelsField;
            }
            set {
                this.allowedLevelsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="token", IsNullable=true)]
        public string overrideLevel {
            get {
                return this.overrideLevelField;
            }
            set {
                this.overrideLevelField = value;
            }
        }
    }
}
