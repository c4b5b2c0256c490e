// Stand-in for the host application's SDK (UC.Common.Localization); not the host's own code.
// The host knows the user's area and its dialing rules; the stand-in knows none, so it only
// normalises the digits.
using System.Linq;

namespace UC.Common.Localization
{
    /// <summary>The user's area: country and area codes.</summary>
    public class Area
    {
    }

    public class PhoneNumber
    {
        public PhoneNumber(string tel, string dialString)
        {
            Tel = tel;
            DialString = dialString;
        }

        /// <summary>The number in international form, digits only.</summary>
        public string Tel { get; }

        /// <summary>What the user dials for this number from the area.</summary>
        public string DialString { get; }
    }

    public class AreaProvider
    {
        public static AreaProvider Default { get; } = new AreaProvider();

        public PhoneNumber CreateNumber(string number, Area area)
        {
            var digits = new string((number ?? string.Empty).Where(char.IsDigit).ToArray());
            return new PhoneNumber(digits, digits);
        }
    }
}
