namespace Device.Xsi.Client
{
    using System.Diagnostics;
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    public class ExecutiveAssistantDetails
    {
        
        private string userIdField;
        
        private bool optInField;
        
        private bool optInFieldSpecified;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
    public string userId
    {
        get
        {
            return this.userIdField;
        }
        set
        {
            this.userIdField = value;
        }
    }

    /// <remarks/>
    public bool optIn
    {
        get
        {
            return this.optInField;
        }
        set
        {
            this.optInField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool optInSpecified
    {
        get
        {
            return this.optInFieldSpecified;
        }
        set
        {
            this.optInFieldSpecified = value;
        }
    }
    }
}
