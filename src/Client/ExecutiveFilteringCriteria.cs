namespace Device.Xsi.Client
{
    using System.Diagnostics;
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schema.broadsoft.com/xsi", IsNullable=false)]
    public class ExecutiveFilteringCriteria
    {
        private bool filterField;
        
        private bool filterFieldSpecified;
        
        private CriteriaWithExecutiveFiltering criteriaField;

    /// <remarks/>
    public bool filter
    {
        get
        {
            return this.filterField;
        }
        set
        {
            this.filterField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool filterSpecified
    {
        get
        {
            return this.filterFieldSpecified;
        }
        set
        {
            this.filterFieldSpecified = value;
        }
    }
    
    /// <remarks/>
    public CriteriaWithExecutiveFiltering criteria
    {
        get
        {
            return this.criteriaField;
        }
        set
        {
            this.criteriaField = value;
        }
    }
    }
}
