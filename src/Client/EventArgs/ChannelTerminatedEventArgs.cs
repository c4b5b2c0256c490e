namespace Device.Xsi.Client.EventArgs
{
    using System;

    /// <summary>
    /// Args for the <see cref="XsiCtiClient.ChannelTerminated"/> event.
    /// </summary>
    public class ChannelTerminatedEventArgs : EventArgs
    {
        /// <summary>
        /// The channel id for the terminated channel
        /// </summary>
        private readonly string _channelId;

        /// <summary>
        /// The reason for the termination
        /// </summary>
        private readonly ChannelTerminatedReason _reason;

        /// <summary>
        /// Constructor for instances of <see cref="ChannelTerminatedEventArgs"/>.
        /// </summary>
        /// <param name="channelId"><see cref="_channelId"/></param>
        /// <param name="channelTerminatedReason"><see cref="Reason"/></param>
        public ChannelTerminatedEventArgs(string channelId, ChannelTerminatedReason channelTerminatedReason)
        {
            // Both values are fixed at construction, so handlers that keep the args see values
            // that never change.
            _channelId = channelId;
            _reason = channelTerminatedReason;
        }

        /// <summary>
        /// The channel id for the terminated channel
        /// </summary>
        public string ChannelId
        {
            // This is the id of the channel that ended, which may not belong to any XsiCtiChannel
            // still held by the caller.
            get { return _channelId; }
        }

        /// <summary>
        /// The reason for the termination
        /// </summary>
        public ChannelTerminatedReason Reason
        {
            // The reason is passed through exactly as the caller supplied it.
            get { return _reason; }
        }
    }
}
