namespace Device.Xsi.Client.EventArgs
{
    using System;
    using Device.Xsi.Client.Cti;

    /// <summary>
    /// Event args with the returned data of a GET request.
    /// </summary>
    public class HttpDataEventArgs : System.EventArgs
    {
        /// <summary>
        /// The received HTTP data
        /// </summary>
        private readonly string _data;

        /// <summary>
        /// Default constructor for instances of <see cref="HttpDataEventArgs"/>.
        /// </summary>
        /// <param name="data"><see cref="Data"/></param>
        public HttpDataEventArgs(string data)
        {
            // The string is held as received, with no parsing or trimming.
            _data = data;
        }

        /// <summary>
        /// The received HTTP data
        /// </summary>
        public string Data
        {
            // Returns the string exactly as it was received.
            get { return _data; }
        }
    }
}
