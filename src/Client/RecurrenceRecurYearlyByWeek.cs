namespace Device.Xsi.Client
{
    using System.Diagnostics;
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schema.broadsoft.com/xsi")]
    public class RecurrenceRecurYearlyByWeek
    {
        
        private int recurIntervalField;
        
        private bool recurIntervalFieldSpecified;
        
        private DayOfWeek dayOfWeekField;
        
        private DayOfWeekInMonth dayOfWeekInMonthField;

        private Month monthField;

    /// <remarks/>
    public int recurInterval
    {
        get
        {
            return this.recurIntervalField;
        }
        set
        {
            this.recurIntervalField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool recurIntervalSpecified
    {
        get
        {
            return this.recurIntervalFieldSpecified;
        }
        set
        {
            this.recurIntervalFieldSpecified = value;
        }
    }
    
    /// <remarks/>
    public DayOfWeek dayOfWeek
    {
        get
        {
            return this.dayOfWeekField;
        }
        set
        {
            this.dayOfWeekField = value;
        }
    }
    
    /// <remarks/>
    public DayOfWeekInMonth dayOfWeekInMonth
    {
        get
        {
            return this.dayOfWeekInMonthField;
        }
        set
        {
            this.dayOfWeekInMonthField = value;
        }
    }
    
    /// <remarks/>
    public Month month
    {
        get
        {
            return this.monthField;
        }
        set
        {
            this.monthField = value;
        }
    }
    }
}
