/*
 * Startup settings that keep the device host string exactly as given, next to the base
 * credentials.
 */
using UC.Common.Device;

namespace Device.Xsi.Startup
{
    internal class HostStartupInfo : XsiStartupInfo
    {
        private readonly string host;

        public HostStartupInfo(DeviceLoadInfo info) : base(info)
        {
            host = info.Host;
        }

        public string Host
        {
            get { return host; }
        }
    }
}
