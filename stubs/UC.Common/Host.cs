// Stand-in for the host application's SDK (UC.Common.Analytics, UC.Common.Platform); not the
// host's own code.
namespace UC.Common.Analytics
{
    /// <summary>The host's usage analytics; the stand-in only counts the events.</summary>
    public class Analyst
    {
        public static Analyst Current { get; } = new Analyst();

        public void TrackEvent(string name) => UC.Common.Logging.Logger.Debug("event " + name, "analytics");
    }
}

namespace UC.Common.Platform
{
    public enum PlatformKind
    {
        Desktop,
        Mobile
    }

    /// <summary>The platform the host runs on.</summary>
    public class Platform
    {
        public static Platform Current { get; } = new Platform();

        public PlatformKind Kind { get; set; } = PlatformKind.Desktop;

        public bool IsMobile() => Kind == PlatformKind.Mobile;
    }
}
