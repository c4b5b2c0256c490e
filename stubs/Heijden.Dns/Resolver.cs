// Stand-in for the Heijden.DNS resolver (Heijden.Dns.Portable), which no registry serves: only
// the members the plug-in calls. The lookup is handed on to DnsClient.
using System;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using DnsClient;
using Heijden.DNS;

namespace Heijden.Dns.Portable
{
    public class Resolver
    {
        readonly LookupClient _client;

        /// <summary>Asks the system's DNS servers.</summary>
        public Resolver()
        {
            _client = new LookupClient();
        }

        /// <summary>Asks the given DNS server, an IP address or a host name.</summary>
        public Resolver(string server, int port)
        {
            var address = IPAddress.TryParse(server, out var ip) ? ip : System.Net.Dns.GetHostAddresses(server).First();
            _client = new LookupClient(address, port);
        }

        /// <summary>The answers; a failed lookup does not throw but sets <see cref="Response.Error"/>.</summary>
        public async Task<Response> Query(string name, QType qtype, QClass qclass)
        {
            try
            {
                var answer = await _client.QueryAsync(name, (QueryType)qtype, (QueryClass)qclass);
                return new Response
                {
                    Error = answer.HasError ? answer.ErrorMessage : string.Empty,
                    RecordsSRV = answer.Answers.SrvRecords().Select(r => new RecordSRV { PRIORITY = r.Priority, WEIGHT = r.Weight, TARGET = r.Target.Value }).ToArray(),
                    RecordsA = answer.Answers.ARecords().Select(r => new RecordA { Address = r.Address }).ToArray()
                };
            }
            catch (DnsResponseException ex)
            {
                return new Response { Error = ex.Message, RecordsSRV = new RecordSRV[0], RecordsA = new RecordA[0] };
            }
        }
    }
}
