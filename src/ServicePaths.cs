/*
 * Returns the fixed segment names that select a user's call-setting services under services/, one
 * parameterless method per service, each returning a constant string.
 */
namespace Device.Xsi
{
    /// <summary>The service paths under services/ of the user's call settings.</summary>
    public static class ServicePaths
    {
        public static string GetCallForwardingAlways() => "CallForwardingAlways";

        public static string GetCallForwardingNotReachable() => "CallForwardingNotReachable";

        public static string GetCallForwardingNoAnswer() => "CallForwardingNoAnswer";

        public static string GetCallForwardingBusy() => "CallForwardingBusy";

        public static string GetCallingLineIDDeliveryBlocking() => "CallingLineIDDeliveryBlocking";

        /// <summary>
        /// RemoteOffice, PersonalAssistant and SimultaneousRingPersonal match the root element
        /// names of the SchemaTypes classes of the same names.
        /// </summary>
        public static string GetRemoteOffice() => "RemoteOffice";

        public static string GetDoNotDisturb() => "DoNotDisturb";

        public static string GetPersonalAssistant() => "PersonalAssistant";

        public static string GetSimultaneousRingPersonal() => "SimultaneousRingPersonal";
    }
}
