// Stand-in for the host application's SDK (UC.Common.Networking); not the host's own code.
using System;
using System.Net.Http;

namespace UC.Common.Networking
{
    public class HttpClientFactory
    {
        public static HttpClientFactory Default { get; } = new HttpClientFactory();

        /// <summary>A client on a new handler, which <paramref name="configure"/> may change or wrap.</summary>
        public HttpClient CreateHttpClient(Func<HttpClientHandler, HttpMessageHandler> configure = null)
        {
            var handler = new HttpClientHandler();
            return new HttpClient(configure == null ? handler : configure(handler));
        }
    }
}
