// Stand-in for the host application's SDK (UC.Common.Extensions); not the host's own code.
namespace UC.Common.Extensions
{
    public static class StringExtensions
    {
        public static string RemoveSpaces(this string s) => s?.Replace(" ", string.Empty);
    }
}
