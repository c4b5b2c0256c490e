namespace Device.Xsi.Client
{
    public static class CallEventStrings
    {
        /// <summary>{0} is the call id, {1} its start time.</summary>
        public static string VerboseDescriptionFormat() => "Call {0} started at {1}";
    }
}
