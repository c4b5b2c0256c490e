namespace Device.Xsi.Client
{
    public partial class Profile
    {
        /// <summary>First and last name, as the directory shows them.</summary>
        public string FullName => (details?.firstName + " " + details?.lastName).Trim();

        public bool IsEnterprise => details?.serviceProvider?.isEnterprise ?? false;

        /// <summary>Users of an enterprise look up peers in the enterprise directory, others in their group's.</summary>
        public DirectoryMode DirectoryMode => IsEnterprise ? DirectoryMode.Enterprise : DirectoryMode.Group;
    }

    public partial class CallCenter
    {
        /// <summary>The service name under which the agent's call center settings are fetched.</summary>
        public static string XsiName => "CallCenter";
    }
}
