// Stand-in for the host application's SDK (UC.Common.Networking); not the host's own code.
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Security;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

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

    public delegate Task OnDataDelegateAsync(byte[] buffer, int count);

    public class TcpClientFactory
    {
        public static TcpClientFactory Default { get; } = new TcpClientFactory();

        /// <summary>
        /// Connects within <paramref name="timeout"/>; with <paramref name="secure"/> the stream is
        /// an authenticated TLS stream. A certificate that fails only its chain (self-signed) is
        /// accepted when the host is loopback, as the stand-in servers' are.
        /// </summary>
        public async Task<Tuple<TcpClient, Stream>> Connect(string host, int port, TimeSpan timeout, bool secure)
        {
            var client = new TcpClient();
            try
            {
                using (var cts = new CancellationTokenSource(timeout))
                {
                    await client.ConnectAsync(host, port, cts.Token);
                    Stream stream = client.GetStream();
                    if (secure)
                    {
                        bool loopback = host == "localhost" || (IPAddress.TryParse(host.Trim('[', ']'), out var address) && IPAddress.IsLoopback(address));
                        var ssl = new SslStream(stream, false, (s, certificate, chain, errors) =>
                            errors == SslPolicyErrors.None || (loopback && errors == SslPolicyErrors.RemoteCertificateChainErrors));
                        await ssl.AuthenticateAsClientAsync(new SslClientAuthenticationOptions { TargetHost = host }, cts.Token);
                        stream = ssl;
                    }
                    return Tuple.Create(client, stream);
                }
            }
            catch
            {
                client.Dispose();
                throw;
            }
        }
    }
}
