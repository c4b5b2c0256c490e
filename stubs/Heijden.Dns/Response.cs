// Stand-in for the Heijden.DNS response types, which no registry serves: only the members the
// plug-in reads.
using System.Net;

namespace Heijden.DNS
{
    /// <summary>Record types, by their DNS numbers.</summary>
    public enum QType
    {
        A = 1,
        SRV = 33
    }

    /// <summary>Record classes, by their DNS numbers.</summary>
    public enum QClass
    {
        IN = 1
    }

    public class Response
    {
        /// <summary>Empty when the lookup succeeded.</summary>
        public string Error { get; set; }

        public RecordSRV[] RecordsSRV { get; set; }

        public RecordA[] RecordsA { get; set; }
    }

    public class RecordSRV
    {
        public ushort PRIORITY { get; set; }

        public ushort WEIGHT { get; set; }

        /// <summary>The target host, with its trailing dot.</summary>
        public string TARGET { get; set; }
    }

    public class RecordA
    {
        public IPAddress Address { get; set; }
    }
}
