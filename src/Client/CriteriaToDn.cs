namespace Device.Xsi.Client
{
    using System.Diagnostics;
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    public class CriteriaToDn
    {
        
        private CriteriaDnSelection toDnCriteriaSelectionField;
        
        private string[] phoneNumberListField;

    /// <remarks/>
    public CriteriaDnSelection toDnCriteriaSelection
    {
        get
        {
            return this.toDnCriteriaSelectionField;
        }
        set
        {
            this.toDnCriteriaSelectionField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
    [System.Xml.Serialization.XmlArrayItemAttribute("phoneNumber", DataType="token", IsNullable=false)]
    public string[] phoneNumberList
    {
        get
        {
            return this.phoneNumberListField;
        }
        set
        {
            this.phoneNumberListField = value;
        }
    }
    }
}
