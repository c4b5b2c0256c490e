/*
 * Holds CTI connection settings taken from the device host URL, plus a list of servers to cycle
 * through. CreateAsync is the only way to build one. When branding names a server lookup, it
 * resolves that through DNS and uses the result as the server list. Otherwise the list holds just
 * the URL's host name. Port, SSL, path and query always come from the host URL, even when servers
 * were resolved.
 */
using System;
using System.Threading.Tasks;
using Device.Xsi.Client.Cti;
using UC.Common.Branding;
using UC.Common.Device;
using UC.Common.Extensions;

namespace Device.Xsi.Startup
{
    internal class CtiStartupInfo : XsiStartupInfo
    {
        /// <summary>
        /// Position of the next server to hand out; it persists across NextServer calls.
        /// </summary>
        private int serverIndex;

        public string[] Servers
        {
            get { return servers; }
        }
        private readonly string[] servers;

        public int Port
        {
            get { return port; }
        }
        private readonly int port;

        public bool UseSsl
        {
            get { return useSsl; }
        }
        private readonly bool useSsl;

        public string Path
        {
            get { return path; }
        }
        private readonly string path;

        public string Query
        {
            get { return query; }
        }
        private readonly string query;

        public static async Task<CtiStartupInfo> CreateAsync(DeviceLoadInfo info)
        {
            if (!Branding.Xsi.ServerLookup.Value.IsNullOrEmpty())
            {
                var serverLookup = await XsiCtiClient.ResolveDns(Branding.Xsi.ServerLookup.Value, false);
                return new CtiStartupInfo(info, serverLookup);
            }

            return new CtiStartupInfo(info);
        }

        private CtiStartupInfo(DeviceLoadInfo info, string[] resolvedServers = null) : base(info)
        {
            string hostName;
            int hostPort;
            bool ssl;
            string urlPath, urlQuery;
            XsiCtiClient.ParseUrl(info.Host, out hostName, out hostPort, out ssl, out urlPath, out urlQuery);
                
            path = urlPath;
            query = urlQuery;
            useSsl = ssl;
            // Resolved servers fully replace the URL's host name rather than being added to it.
            servers = resolvedServers ?? new[] { hostName };
            port = hostPort;
        }

        public string NextServer()
        {
            // Wraps around at the end, so with two servers calls return the first, the second,
            // then the first again.
            if (serverIndex >= Servers.Length)
            {
                serverIndex = 0;
            }

            var server = Servers[serverIndex];
            serverIndex++;
            return server;
        }
    }
}
