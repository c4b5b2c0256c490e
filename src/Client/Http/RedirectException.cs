/*
 * Exception carrying both URLs of a redirect in read-only fields, which are also embedded in the
 * message as old -> new.
 */
using System;

namespace Device.Xsi.Client.Http
{
    public class RedirectException : Exception
    {
        readonly string _oldUrl;
        readonly string _newUrl;
        public string OldUrl { get { return _oldUrl; } }
        public string NewUrl { get { return _newUrl; } }
        public RedirectException(string oldUrl, string newUrl) : base("Redirected connection should be aborted: " + oldUrl + " -> " + newUrl)
        {
            _oldUrl = oldUrl;
            _newUrl = newUrl;
        }
    }
}
