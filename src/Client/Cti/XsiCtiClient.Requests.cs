namespace Device.Xsi.Client.Cti
{
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// The typed forms of the requests: each sends through the untyped ones of the other half.
    /// </summary>
    public partial class XsiCtiClient
    {
        /// <summary>
        /// Sends the request and reads the response's payload as T; no payload gives default(T).
        /// </summary>
        internal async Task<T> Request<T>(RequestPayload request, CancellationToken ct)
        {
            return (T)await Request(request, typeof(T), ct);
        }

        internal Task<T> PostRequestPayload<T>(RequestPayload request, CancellationToken ct)
        {
            return Request<T>(request, ct);
        }

        internal Task DeleteRequestPayload(RequestPayload request, CancellationToken ct)
        {
            return Request(request, ct);
        }

        public async Task<T> FetchServiceAs<T>(string name, CancellationToken ct = default(CancellationToken))
        {
            return (T)await FetchService(name, typeof(T), ct);
        }
    }
}
