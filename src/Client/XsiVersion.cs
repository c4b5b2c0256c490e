namespace Device.Xsi.Client
{
    /// <summary>
    /// The version attribute of the CTI envelope documents (the schema's default).
    /// </summary>
    public static class XsiVersion
    {
        public static string Get() => "17.0";
    }
}
