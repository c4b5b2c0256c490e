namespace Device.Xsi
{
    public static class Constants
    {
        public const string SipPrefix = "sip:";

        public const string TelPrefix = "tel:";

        /// <summary>What a party without a number or a shown name is called.</summary>
        public const string UnknownDialString = "Unknown";

        public const string StandardPlus = "+";

        /// <summary>The endpoint shown for calls on the user's Remote Office number.</summary>
        public const string RemoteOfficeDummyNumber = "RemoteOffice";
    }

    public static class XsiConstants
    {
        /// <summary>The directory filter on a user's id.</summary>
        public const string UserId = "userId";
    }

    public static class Strings
    {
        public const string GoodbyeMessage = "The server refused the credentials; signed out";

        /// <summary>{0} the device, {1} the next delay in milliseconds.</summary>
        public const string AdaptiveKeepalive = "{0}: next keep-alive attempt in {1} ms";
    }

    public static class InternalReleaseCauses
    {
        /// <summary>The release of a call that a party hung up.</summary>
        public const Client.InternalReleaseCause HANGUP = Client.InternalReleaseCause.Hangup;
    }
}
