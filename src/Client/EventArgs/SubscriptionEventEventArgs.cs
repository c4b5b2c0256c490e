namespace Device.Xsi.Client.EventArgs
{
    using System;
    using Device.Xsi.Client.Cti;

    /// <summary>
    /// Event args with a subscription event.
    /// </summary>
    public class SubscriptionEventEventArgs : EventArgs
    {
        /// <summary>
        /// The event
        /// </summary>
        private readonly SubscriptionEvent _event;

        /// <summary>
        /// Default constructor for instances of <see cref="SubscriptionEventEventArgs"/>.
        /// </summary>
        /// <param name="e"><see cref="Event"/></param>
        public SubscriptionEventEventArgs(SubscriptionEvent e)
        {
            // Wraps a single event. Listeners that need to keep it should store the
            // SubscriptionEvent itself.
            _event = e;
        }

        /// <summary>
        /// Subscription event
        /// </summary>
        public SubscriptionEvent Event
        {
            get
            {
                // Returns the event that was passed to the constructor.
                return _event;
            }
        }
    }
}
