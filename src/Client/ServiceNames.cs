namespace Device.Xsi.Client
{
    /// <summary>
    /// Names of the call center services, as the server names them with the spaces removed.
    /// </summary>
    public static class ServiceNames
    {
        public static string ACDQueueCallDistribution() => "ACDQueueCallDistribution";

        public static string CallCenterEnhanced() => "CallCenter-Enhanced";

        public static string CallCenterStandard() => "CallCenter-Standard";

        public static string CallCenterPremium() => "CallCenter-Premium";

        public static string CallCenterAgentWorkload() => "CallCenterAgentWorkload";
    }
}
