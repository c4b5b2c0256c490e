namespace Device.Xsi.Client
{
    using System.Diagnostics;
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    public class CriteriaWithToDn : Criteria
    {
        private CriteriaToDn criteriaToDnField;

    /// <remarks/>
    public CriteriaToDn criteriaToDn
    {
        get
        {
            return this.criteriaToDnField;
        }
        set
        {
            this.criteriaToDnField = value;
        }
    }
    }
}
