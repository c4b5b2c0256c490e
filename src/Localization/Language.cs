namespace Device.Xsi.Localization
{
    /// <summary>The plug-in's own texts and fixed names that the CTI device uses.</summary>
    public static class Language
    {
        /// <summary>The directory filter on a user's id.</summary>
        public static string UserId => "userId";

        /// <summary>The prefix of numbers that are turned into a local dial string.</summary>
        public static string TelPrefix => "tel:";

        public static string XsiCtiKeepAliveError => "No keep-alive from the CTI server within 60 seconds";

        /// <summary>The kinds of dialing endpoint id ("kind:line") and the kind they are dialled as.</summary>
        public static string XsiEndpointPrimary => "Primary";

        public static string XsiEndpointAlternate => "Secondary";

        public static string XsiEndpointDirectRoute => "DR";

        public static string XsiEndpointRemote => "Emergency";

        public static string XsiFetchCallCenterFailed => "Fetching the call center settings failed: ";

        public static string XsiInvalidatePassword => "The CTI server refused the credentials; the password was erased";

        /// <summary>Where the load messages come from, for the log.</summary>
        public static string XsiLoad => "InnerLoad";

        public static string XsiMapCtiConnectSuccess => "Connected to the CTI server";

        /// <summary>{0} the server, {1} the port, {2} the user.</summary>
        public static string XsiMapCtiIpValue => "Connecting to the CTI server {0}:{1} as {2}";

        public static string XsiNotAccepted => "The CTI server did not accept the credentials";

        /// <summary>The analytics event of a reconnect after a first successful load.</summary>
        public static string XsiTransition => "XSI-CTI reconnect";
    }
}
