namespace Device.Xsi.Client
{
    using System.Diagnostics;
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    public class CriteriaWithPriorityAlert : Criteria
    {
        private PriorityAlertCriteriaFromDn criteriaFromDnField;
        
        private CallToNumber[] criteriaCallToNumberField;

    /// <remarks/>
    public PriorityAlertCriteriaFromDn criteriaFromDn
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
    
    /// <remarks/>
    [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
    [System.Xml.Serialization.XmlArrayItemAttribute("callToNumber", IsNullable=false)]
    public CallToNumber[] criteriaCallToNumber
    {
        get
        {
            return this.criteriaCallToNumberField;
        }
        set
        {
            this.criteriaCallToNumberField = value;
        }
    }
    }
}
