namespace Device.Xsi.Client.EventArgs
{
    using System;
    using System.Text;

    /// <summary>
    /// Class which holds the data received from a HTTP stream
    /// </summary>
    public class CtiDataEventArgs
    {
        /// <summary>
        /// The encoding which is used for interpreting the Buffer
        /// </summary>
        private Encoding _Encoding = Encoding.UTF8;

        /// <summary>
        /// The complete buffer
        /// </summary>
        private readonly byte[] _buffer;

        /// <summary>
        /// Default constructor for instances of <see cref="CtiDataEventArgs"/>.
        /// </summary>
        /// <param name="buffer">The buffer which got returned by XSI</param>
        public CtiDataEventArgs(byte[] buffer)
        {
            // The array is stored as given and never copied. Changes made to it afterwards by the
            // caller are visible through Buffer.
            _buffer = buffer;
        }

        /// <summary>
        /// The used encoding for reading the buffer, default is UTF8
        /// </summary>
        public Encoding Encoding
        {
            get
            {
                // Defaults to UTF8. It only affects how listeners decode Buffer; the bytes
                // themselves are never changed.
                return _Encoding;
            }

            set
            {
                // Any listener can set this, and the value is shared with every later reader of
                // the same args instance.
                _Encoding = value;
            }
        }

        /// <summary>
        /// The complete buffer
        /// </summary>
        public byte[] Buffer
        {
            get
            {
                // Returns the same array reference on every call, so callers must not change it if
                // other listeners also read it.
                return _buffer;
            }
        }
    }
}
