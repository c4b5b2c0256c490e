namespace Device.Xsi.Client
{
    using System.Diagnostics;
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CriteriaWithFromDnAndCallToNumber))]
    public class CriteriaWithFromDn : Criteria
    {
        private CriteriaFromDn criteriaFromDnField;

    /// <remarks/>
    public CriteriaFromDn criteriaFromDn
    {
        get
        {
            return this.criteriaFromDnField;
        }
        set
        {
            this.criteriaFromDnField = value;
        }
    }
    }
}
