namespace Device.Xsi
{
    public static class Tag
    {
        /// <summary>The provider id, also the tag of its logs and the entropy of its stored secrets.</summary>
        public const string Header = "XSI";

        /// <summary>Prefix of the preference keys this plug-in stores per user.</summary>
        public const string PreferenceKey = "xsi.";
    }
}
