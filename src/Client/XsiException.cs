/*
 * Exception wrapping an ErrorInfo, whose summary becomes the message while the whole ErrorInfo
 * stays reachable through Error.
 */
using Device.Xsi.Client.Http;
using System;

namespace Device.Xsi.Client
{
    public class XsiException : Exception
    {

        readonly ErrorInfo _error;

        public XsiException(ErrorInfo e) : base(e.summary)
        {
            _error = e;
        
        }
        public ErrorInfo Error {
            get {

                return _error;
            }
        }
    }
}
