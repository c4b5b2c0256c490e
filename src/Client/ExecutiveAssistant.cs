namespace Device.Xsi.Client
{
    using System.Diagnostics;
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schema.broadsoft.com/xsi", IsNullable=false)]
    public class ExecutiveAssistant
    {
        
        private bool enableDivertField;
        
        private bool enableDivertFieldSpecified;
        
        private string divertToPhoneNumberField;

        private ExecutiveDetails[] executivesField;

    /// <remarks/>
    public bool enableDivert
    {
        get
        {
            return this.enableDivertField;
        }
        set
        {
            this.enableDivertField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool enableDivertSpecified
    {
        get
        {
            return this.enableDivertFieldSpecified;
        }
        set
        {
            this.enableDivertFieldSpecified = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="token", IsNullable=true)]
    public string divertToPhoneNumber
    {
        get
        {
            return this.divertToPhoneNumberField;
        }
        set
        {
            this.divertToPhoneNumberField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlArrayItemAttribute("executiveDetails", IsNullable=false)]
    public ExecutiveDetails[] executives
    {
        get
        {
            return this.executivesField;
        }
        set
        {
            this.executivesField = value;
        }
    }
    }
}
