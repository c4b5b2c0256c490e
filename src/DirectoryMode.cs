namespace Device.Xsi
{
    /// <summary>Which directory the user's peers are read from.</summary>
    public enum DirectoryMode
    {
        Enterprise,
        Group
    }
}
