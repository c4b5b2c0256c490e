// Stand-in for the host application's SDK (UC.Common.Exceptions); not the host's own code.
using System;
using System.Net;

namespace UC.Common.Exceptions
{
    public class HttpResponseException : Exception
    {
        public HttpResponseException(HttpStatusCode statusCode, string content)
            : base($"HTTP {(int)statusCode} {statusCode}")
        {
            StatusCode = statusCode;
            Content = content;
        }

        public HttpStatusCode StatusCode { get; }

        public string Content { get; }
    }

    /// <summary>The server refused the user for good: the host stops retrying.</summary>
    public class AuthoritiveFailureException : Exception
    {
        public enum FailureType
        {
            Unknown,
            InvalidCredentials,
            Authentication,
            Authorization,
            NotRecognized,
            DeviceGroupsNotProvisioned
        }

        public AuthoritiveFailureException(FailureType failure, Exception inner)
            : base("Authoritive failure: " + failure, inner)
        {
            Failure = failure;
        }

        public FailureType Failure { get; }
    }

    public class MaximumPeerFetchSizeExceededException : Exception
    {
        public MaximumPeerFetchSizeExceededException(int maximum, int available)
            : base($"The directory holds {available} peers, more than the {maximum} that may be fetched")
        {
            Maximum = maximum;
            Available = available;
        }

        public int Maximum { get; }

        public int Available { get; }
    }

    /// <summary>An error whose message the host shows the user as it is.</summary>
    public class UserFriendlyException : Exception
    {
        public UserFriendlyException(string message, Exception inner) : base(message, inner)
        {
        }

        public string Title { get; set; }
    }
}
