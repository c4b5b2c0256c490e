namespace Device.Xsi.Client.Cti
{
    using System.Threading;
    using System.Threading.Tasks;
    using Device.Xsi.Client.Helpers;

    /// <summary>
    /// Represents an XsiCti channel
    /// </summary>
    public class XsiCtiChannel
    {
        /// <summary>
        /// The XSI channel which is subscribed to
        /// </summary>
        private readonly Channel _channel;
        /// <summary>
        /// The XsiCti Client
        /// </summary>
        private readonly XsiCtiClient _xsiCtiClient;
        /// <summary>
        /// The channel set id
        /// </summary>
        private readonly string _channelSetId;

        /// <summary>
        /// Constructor for instances of <see cref="XsiCtiChannel"/>.
        /// </summary>
        /// <param name="xsiCtiClient">The client which created this channel</param>
        /// <param name="channelSetId">The channel set id</param>
        /// <param name="channel">The channel returned by XSI</param>
        internal XsiCtiChannel(XsiCtiClient xsiCtiClient, string channelSetId, Channel channel)
        {
            // The channel set id is stored apart from the Channel so that every subscription call
            // made through this wrapper reports into the same set, whatever the Channel object
            // holds.
            _xsiCtiClient = xsiCtiClient;
            _channel = channel;
            _channelSetId = channelSetId;
        }

        /// <summary>
        /// The channel which is linked to this instance
        /// </summary>
        public Channel Channel
        {
            // Returns the same Channel instance that was passed to the constructor.
            get { return _channel; }
        }

        /// <summary>
        /// The client which created this channel
        /// </summary>
        public XsiCtiClient XsiCtiClient
        {
            // Its Events base uri and application ids are read again on every subscription call,
            // so changes on the client show up in later requests.
            get { return _xsiCtiClient; }
        }

        /// <summary>
        /// The channel set id
        /// </summary>
        public string ChannelSetId
        {
            // Sent as the Item of every subscription payload built by this wrapper.
            get { return _channelSetId; }
        }

        /// <summary>
        /// Deletes a subscription
        /// </summary>
        /// <param name="userId">ID of the user who subscribed the event.</param>
        /// <param name="eventPackage">Event package to remove</param>
        /// <param name="subscriptionId">Id number that was chosen when the subscription was requested.</param>
        /// <param name="ct"><see cref="CancellationToken"/> for async control.</param>
        /// <param name="usePrimaryAppId">Specify which Application ID should be used</param>
        /// <returns>Task.</returns>
        public Task DeleteSubscription(string userId, EventPackage eventPackage, string subscriptionId, CancellationToken ct, bool usePrimaryAppId = true)
        {
            // usePrimaryAppId only picks which of the client's two application ids goes into the
            // payload. To remove a subscription, pass the same id and event package that were used
            // when it was added.
            return _xsiCtiClient.DeleteRequestPayload(
                XsiRequest.DeleteSubscription(_xsiCtiClient.Events, eventPackage, userId, subscriptionId, _channelSetId, usePrimaryAppId ? _xsiCtiClient.PrimaryApplicationId : _xsiCtiClient.SecondaryApplicationId), ct);
        }

        /// <summary>
        /// Updates a Subscription.
        /// </summary>
        /// <param name="userId">ID of the user who subscribed the event.</param>
        /// <param name="eventPackage">Event package for subscription.</param>
        /// <param name="subscriptionId">Id number that was chosen when the subscription was requested.</param>
        /// <param name="ct"><see cref="CancellationToken"/> for async control.</param>
        /// <param name="expires">The number of seconds that may elapse before the server expires the subscription.</param>
        /// <param name="usePrimaryAppId">Specify which Application ID should be used</param>
        /// <returns><see cref="Subscription"/></returns>
        public Task<Subscription> UpdateSubscription(string userId, EventPackage eventPackage, string subscriptionId, CancellationToken ct, int expires = 660, bool usePrimaryAppId = true)
        {
            // expires defaults to 660 seconds, the same default as AddSubscription, so a renewal
            // without an explicit value keeps the original lifetime.
            return _xsiCtiClient.PostRequestPayload<Subscription>(
                XsiRequest.UpdateSubscription(_xsiCtiClient.Events, eventPackage, userId, subscriptionId, _channelSetId, usePrimaryAppId ? _xsiCtiClient.PrimaryApplicationId : _xsiCtiClient.SecondaryApplicationId, expires), ct);
        }

        /// <summary>
        /// Adds a Subscription.
        /// </summary>
        /// <param name="userId">ID of the user who subscribed the event.</param>
        /// <param name="eventPackage">Event package for subscription.</param>
        /// <param name="ct"><see cref="CancellationToken"/> for async control.</param>
        /// <param name="expires">The number of seconds that may elapse before the server expires the subscription.</param>
        /// <param name="usePrimaryAppId">Specify which Application ID should be used</param>
        /// <returns><see cref="Subscription"/></returns>
        public Task<Subscription> AddSubscription(string userId, EventPackage eventPackage, CancellationToken ct, int expires = 660, bool usePrimaryAppId = true)
        {
            // The subscription is always created against the user id with the target type set to
            // User. The returned Subscription is whatever the client deserialises from the
            // response.
            return _xsiCtiClient.PostRequestPayload<Subscription>(
                   XsiRequest.AddUserSubscription(_xsiCtiClient.Events, userId, eventPackage, _channelSetId, usePrimaryAppId ? _xsiCtiClient.PrimaryApplicationId : _xsiCtiClient.SecondaryApplicationId, expires), ct);
        }
    }
}
