/*
 * Wraps an XSI-style REST service in three HttpClient instances: one for action requests, one for
 * short event requests, and one with no timeout for long-lived streaming responses. The last two
 * share one cookie container. The private constructor splits the actions URL into a lowercased
 * base URI and a path, and derives the events base and path from it or from a separate events URL.
 * Initialize must run before any request, because requests read the endpoints it fills with
 * resolved IP addresses. The per-operation methods only build a relative path and an optional XML
 * body and hand them to RequestAsync, which sends, logs, handles redirects and maps failures to
 * exceptions. Create keeps building fresh clients while the server answers with redirects.
 */
using Device.Xsi.Client.EventArgs;
using System.Net;
using System.Net.Http;
using System;
using System.Text;
using System.Threading.Tasks;
using System.Net.Http.Headers;
using UC.Common.Extensions;
using UC.Common.Exceptions;
using System.Xml.Serialization;
using UC.Common.Networking;
using Nito.AsyncEx;
using System.Threading;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace Device.Xsi.Client.Http
{
    public class XsiHttpClient : IDisposable
    {
        public class ErrorEventArgs : System.EventArgs
        {
            public Exception Error { get; set; }
        }

        /// <summary>
        /// Shared by the handlers of _httpClientEvents and _longPollingHttpClient, so session
        /// cookies set by one are sent by the other. CreateRequest also reads it to build the
        /// cookie header used for request logging; _httpClient does not use it.
        /// </summary>
        private readonly CookieContainer _cookieContainer;
        /// <summary>
        /// Action client: auto-redirect is off so RequestAsync sees 3xx responses itself, and each
        /// request has a 15-second timeout and sends Connection: close.
        /// </summary>
        private readonly HttpClient _httpClient;
        /// <summary>
        /// Streaming client with an infinite timeout, so a long-poll response can stay open as long
        /// as the server keeps it.
        /// </summary>
        private readonly HttpClient _longPollingHttpClient;
        private readonly HttpClient _httpClientEvents;
        private const string Path = "v2.0";
        /// <summary>
        /// In seconds; applied to the action and event clients but not to the streaming client.
        /// </summary>
        private const int RequestTimeout = 15;
        /// <summary>
        /// Prepended to the relative path only when CreateRequest is called with isEvents true,
        /// which happens only from StreamingRequestAsync.
        /// </summary>
        private const string BroadWorksAsyncPath = "/com.broadsoft.async/";
        /// <summary>
        /// When true, RequestAsync resolves the redirect host and resends the same request there.
        /// Create sets it to false so that a redirect surfaces as a RedirectException instead.
        /// </summary>
        public bool FollowRedirect { get; set; } = true;

        public string Username { get; set; }

        public string Password { get; set; }

        /// <summary>
        /// A random GUID unless Create is given a non-empty value.
        /// </summary>
        public string PrimaryApplicationId { get; set; } = Guid.NewGuid().ToString();

        public string SecondaryApplicationId { get; set; } = Guid.NewGuid().ToString();

        /// <summary>
        /// Path of the actions URL without its leading slash. It is the type argument that selects
        /// the actions endpoint in RequestAsync.
        /// </summary>
        public string Actions { get; }

        /// <summary>
        /// RequestAsync compares its type argument with this value to decide between the events
        /// endpoint and client and the actions ones.
        /// </summary>
        public string Events { get; }

        /// <summary>
        /// Raised with the printed request text before sending. The request is printed only when a
        /// handler is attached.
        /// </summary>
        public event EventHandler<HttpDataEventArgs> Request;

        public event EventHandler<HttpDataEventArgs> Response;

        private XsiHttpClient(string url, string eventUrl = null)
        {
            _cookieContainer = new CookieContainer();
            // The base is the left part produced by the GetLeftPart extension, lowercased, so
            // later Replace calls match regardless of how the host was cased.
            var noPathUrl = new Uri(url).GetLeftPart().ToLower();
            ActionsBaseUri = new Uri(noPathUrl);
            // The path is kept separately; for example a URL ending in /com.example/xsi-actions
            // yields Actions "com.example/xsi-actions", and an empty path falls back to the
            // default actions path.
            Actions = new Uri(url).AbsolutePath.StripPrefix("/", StringComparison.OrdinalIgnoreCase);
            if (string.IsNullOrEmpty(Actions))
            {
                Actions = "com.broadsoft/xsi-actions";
            }

            // With no events URL, every "action" substring in the base and in the path becomes
            // "event", so a path ending in xsi-actions becomes xsi-events. The Replace is
            // case-sensitive; only the base was lowercased.
            if (eventUrl.IsNullOrEmpty())
            {
                EventsBaseUri = new Uri(noPathUrl.Replace("action", "event"));
                Events = Actions.Replace("action", "event");
            }
            else
            {
                var eventUri = new Uri(eventUrl);
                EventsBaseUri = new Uri(eventUri.GetLeftPart().ToLower());
                Events = eventUri.AbsolutePath.StripPrefix("/", StringComparison.OrdinalIgnoreCase);
                if (string.IsNullOrEmpty(Events))
                {
                    // When a custom events URL has no path, the default events path is used.
                    Events = "com.broadsoft/xsi-events";
                }

                // Set only here; CreateRequest then stops substituting the resolved IP address
                // into event request URLs.
                IsCustomEventsUrl = true;
            }

            _httpClient = HttpClientFactory.Default.CreateHttpClient(handler =>
            {
                handler.AllowAutoRedirect = false;
                return handler;
            });
            _httpClient.Timeout = TimeSpan.FromSeconds(RequestTimeout);
            _httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/xml"));
            // Sends Connection: close on every request from this client, so each request opens a
            // new connection.
            _httpClient.DefaultRequestHeaders.ConnectionClose = true;

            _httpClientEvents = HttpClientFactory.Default.CreateHttpClient(UseCookiesHttpMessageHandler);
            _httpClientEvents.Timeout = TimeSpan.FromSeconds(RequestTimeout);
            _httpClientEvents.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/xml"));
            _httpClientEvents.DefaultRequestHeaders.ConnectionClose = true;

            // The handler keeps its default redirect setting and Connection: close is not set, so
            // the streaming connection can persist.
            _longPollingHttpClient = HttpClientFactory.Default.CreateHttpClient(UseCookiesOnlyHttpMessageHandler);
            _longPollingHttpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/xml"));
            // Timeout.Infinite is -1 ms, which HttpClient accepts as no timeout.
            _longPollingHttpClient.Timeout = TimeSpan.FromMilliseconds(Timeout.Infinite);
        }

        public bool IsCustomEventsUrl { get; }

        /// <summary>
        /// Base URI paired with one resolved address; it stays null until Initialize completes.
        /// </summary>
        public Tuple<Uri, IPAddress> ActionsEndpoint { get; private set; }

        public Tuple<Uri, IPAddress> EventsEndpoint { get; private set; }

        public string AccessToken { get; set; }

        public string UserAgent { get; set; }

        public Uri ActionsBaseUri { get; }

        public Uri EventsBaseUri { get; }

        /// <summary>
        /// Resolves both hosts concurrently. Task.WhenAll keeps argument order, so addresses[0]
        /// belongs to the actions base and addresses[1] to the events base. A DNS failure
        /// propagates and leaves both endpoints unset.
        /// </summary>
        public async Task Initialize()
        {
            var addresses = await Task.WhenAll(ResolveAddress(ActionsBaseUri), ResolveAddress(EventsBaseUri));
            EventsEndpoint = new Tuple<Uri, IPAddress>(EventsBaseUri, addresses[1]);
            ActionsEndpoint = new Tuple<Uri, IPAddress>(ActionsBaseUri, addresses[0]);
        }

        /// <summary>
        /// Uses a fresh random GUID as the channel set ID.
        /// </summary>
        public XsiHttpChannel CreateChannel()
        {
            return CreateChannel(Guid.NewGuid().ToString());
        }

        public XsiHttpChannel CreateChannel(string channelSetId)
        {
            return new XsiHttpChannel(channelSetId, this);
        }

        public Task SetPreferredEndpoint(PreferredAnswerEndpoint e)
        {
            return RequestAsync(HttpMethod.Put,
                Actions,
                "v2.0/user/" + Username + "/executive/preferredAnswerEndpoint",
                e.SerializeToXml());
        }

        public Task Talk(string callId)
        {
            return RequestAsync(HttpMethod.Put,
                Actions,
                "v2.0/user/" + Username + "/calls/" + callId + "/talk");
        }

        /// <summary>
        /// Both call IDs go in the XML body, and the consult call is also named as the target in
        /// the query string.
        /// </summary>
        public Task Conference(string heldCallId, string consultCallId)
        {
            var conference = new Conference
            {
                conferenceParticipantList = new[]
                {
                    new ConferenceParticipant {callId = heldCallId},
                    new ConferenceParticipant {callId = consultCallId}
                }
            };

            return RequestAsync(HttpMethod.Post,
                Actions,
                "v2.0/user/" + Username + "/calls/conference?target=" + consultCallId,
                conference.SerializeToXml());
        }


        public Task SetCallForwardingNoAnswer(CallForwardingNoAnswer payload)
        {
            return RequestAsync(HttpMethod.Put, Actions, "v2.0/user/" + Username + "/services/callforwardingnoanswer",
                payload.SerializeToXml());
        }

        public Task SavePersonalRecord(Personal p)
        {
            return RequestAsync(HttpMethod.Post, Actions, "v2.0/user/" + Username + "/directories/Personal",
                p.SerializeToXml());
        }

        public Task DeletePersonalRecord(string id)
        {
            return RequestAsync(HttpMethod.Delete, Actions,
                "v2.0/user/" + Username + "/directories/Personal/" + Uri.EscapeDataString(id));
        }

        /// <summary>
        /// The five typed directory getters differ only in the mode path segment and the result
        /// type they pass to GetDirectories.
        /// </summary>
        public Task<Personal> GetPersonalDirectories(int startZeroBased = 0, int count = 1000,
            Dictionary<string, string> filter = null)
        {
            return GetDirectories<Personal>("Personal", startZeroBased, count, filter);
        }

        public Task<EnterpriseCommon> GetEnterpriseCommonDirectories(int startZeroBased = 0, int count = 1000,
            Dictionary<string, string> filter = null)
        {
            return GetDirectories<EnterpriseCommon>("EnterpriseCommon", startZeroBased, count, filter);
        }

        public Task<GroupCommon> GetGroupCommonDirectories(int startZeroBased = 0, int count = 1000,
            Dictionary<string, string> filter = null)
        {
            return GetDirectories<GroupCommon>("GroupCommon", startZeroBased, count, filter);
        }

        public Task<Enterprise> GetEnterpriseDirectories(int startZeroBased = 0, int count = 1000,
            Dictionary<string, string> filter = null)
        {
            return GetDirectories<Enterprise>("Enterprise", startZeroBased, count, filter);
        }

        public Task<Group> GetGroupDirectories(int startZeroBased = 0, int count = 1000,
            Dictionary<string, string> filter = null)
        {
            return GetDirectories<Group>("Group", startZeroBased, count, filter);
        }

        /// <summary>
        /// Converts the caller's zero-based start to the one-based start the query uses. For
        /// example, start 0 and count 1000 give
        /// "?searchCriteriaExactUserGroup.start=1&amp;searchCriteriaExactUserGroup.responsesPerPage=1000",
        /// followed by any filter pairs joined with "&amp;".
        /// </summary>
        public Task<T> GetDirectories<T>(string mode, int startZeroBased = 0, int count = 1000,
            Dictionary<string, string> filter = null)
        {
            List<string> filters = new List<string>{
            $"searchCriteriaExactUserGroup.start={startZeroBased + 1}",
            $"searchCriteriaExactUserGroup.responsesPerPage={count}"
            };

            if (filter != null)
            {
                // Each filter entry is appended verbatim as key=value after the two paging
                // parameters.
                filter.ForEach(keyValuePair => filters.Add($"{keyValuePair.Key}={keyValuePair.Value}"));
            }

            var name =
                $"v2.0/user/{Username}/directories/{mode}?{string.Join("&", filters)}";

            // No payload is passed, so the GET has no body; the XML reply is deserialized into T.
            return RequestAsAsync<string, T>(HttpMethod.Get, Actions, name);
        }

        /// <summary>
        /// The address is form-encoded, so "+1 555" becomes "%2b1+555" in the query.
        /// </summary>
        public Task BlindTransfer(string callId, string address)
        {
            return RequestAsync(HttpMethod.Put, Actions,
                "v2.0/user/" + Username + "/calls/" + callId + "/blindtransfer?address=" +
                HttpUtility.UrlEncode(address));
        }

        public Task ConsultTransfer(string heldCallId, string consultCallId)
        {
            return RequestAsync(HttpMethod.Put, Actions,
                "v2.0/user/" + Username + "/calls/" + heldCallId + "/consultTransfer?target=" + consultCallId);
        }

        /// <summary>
        /// Digits are form-encoded: "#" becomes "%23", while "*" and the digits pass unchanged.
        /// </summary>
        public Task TransmitDtmf(string callId, string dtmf)
        {
            return RequestAsync(HttpMethod.Put, Actions,
                "v2.0/user/" + Username + "/calls/" + callId + "/sendDTMF?dtmfDigits=" + HttpUtility.UrlEncode(dtmf));
        }

        public Task Hangup(string callId)
        {
            return RequestAsync(HttpMethod.Delete, Actions, "v2.0/user/" + Username + "/calls/" + callId);
        }

        /// <summary>
        /// Without a call ID the code is set on the agent's ACD path; with one it is set on that
        /// call's path.
        /// </summary>
        public Task SetDispositionCode(string outcome, string callId = null)
        {
            var name = callId.IsNullOrEmpty()
                ? "v2.0/user/" + Username + "/acd/dispositionCode?dispositionCode=" + outcome
                : "v2.0/user/" + Username + "/calls/" + callId + "/dispositioncode?dispositionCode=" + outcome;

            return RequestAsync(HttpMethod.Put, Actions, name);
        }

        public Task Hold(string callId)
        {
            return RequestAsync(HttpMethod.Put, Actions, "v2.0/user/" + Username + "/calls/" + callId + "/hold");
        }

        public Task RecordSuspend(string callId)
        {
            return RequestAsync(HttpMethod.Put, Actions, "v2.0/user/" + Username + "/calls/" + callId + "/pauseRecording");
        }

        public Task RecordResume(string callId)
        {
            return RequestAsync(HttpMethod.Put, Actions, "v2.0/user/" + Username + "/calls/" + callId + "/resumeRecording");
        }

        public Task<CallLogs> GetCallLogs()
        {
            var name = "v2.0/user/" + Username + "/log?type=1";
            return RequestAsAsync<string, CallLogs>(HttpMethod.Get, Actions, name);
        }

        internal Task RetrieveCall(string callId)
        {
            return RequestAsync(HttpMethod.Put, Actions,
                "v2.0/user/" + Username + "/calls/" + callId + "/retrieve");
        }

        internal Task transferToVoicemail(string callId)
        {
            return RequestAsync(HttpMethod.Put, Actions,
                "v2.0/user/" + Username + "/calls/" + callId + "/transferToVoiceMail");
        }

        /// <summary>
        /// Takes an explicit user ID instead of Username, so the calls of any user the credentials
        /// may read can be fetched.
        /// </summary>
        public Task<Calls> GetCalls(string userId)
        {
            return RequestAsAsync<string, Calls>(HttpMethod.Get, Actions, "v2.0/user/" + userId + "/calls");
        }

        public Task<Supervisors> GetSupervisors()
        {
            return RequestAsAsync<string, Supervisors>(HttpMethod.Get, Actions,
                "v2.0/user/" + Username + "/telephony/agentSupervisors");
        }

        /// <summary>
        /// The group path is qualified by enterprise ID here and by service provider ID in the next
        /// method.
        /// </summary>
        public Task<ACDAgentUnavailableCodes> GetEnterpriseUnavailableCodes(string groupId, string entId)
        {
            return RequestAsAsync<string, ACDAgentUnavailableCodes>(HttpMethod.Get, Actions,
                "v2.0/group/" + groupId + "/acd/voiceUnavailable?entid=" + entId);
        }

        public Task<ACDAgentUnavailableCodes> GetServiceProviderUnavailableCodes(string groupId,
            string serviceProviderId)
        {
            return RequestAsAsync<string, ACDAgentUnavailableCodes>(HttpMethod.Get, Actions,
                "v2.0/group/" + groupId + "/acd/voiceUnavailable?spid=" + serviceProviderId);
        }

        public Task<ACDCallDispostionCodes> GetDispositionCodes(string serviceUserId)
        {
            return RequestAsAsync<string, ACDCallDispostionCodes>(HttpMethod.Get, Actions,
                "v2.0/serviceUser/" + serviceUserId + "/acd/dispositionCode");
        }

        public Task<ACDDNIS> GetAcdDnis(string serviceUserId)
        {
            return RequestAsAsync<string, ACDDNIS>(HttpMethod.Get, Actions,
                "v2.0/serviceUser/" + serviceUserId + "/directories/acddnis");
        }

        /// <summary>
        /// The reply body is deserialized as a string that the returned Task does not expose.
        /// </summary>
        public Task RequestAssistance()
        {
            return RequestAsAsync<string, string>(HttpMethod.Post, Actions,
                "v2.0/user/" + Username + "/acd/assistance");
        }

        public Task CallCenterRequest(CallCenter payload)
        {
            return RequestAsync(HttpMethod.Put, Actions,
                "v2.0/user/" + Username + "/executive/callCenterRequest", payload.SerializeToXml());
        }

        /// <summary>
        /// A non-empty location wins: it adds location routing with the encoded label, and origin
        /// is then ignored. Origin is used only when no location is given. Destination is always
        /// form-encoded.
        /// </summary>
        public Task<CallStartInfo> MakeCall(string destination, string location, string locationAddress,
            string origin = null)
        {
            var name = "v2.0/user/" + Username + "/calls?number=" + HttpUtility.UrlEncode(destination);
            if (!location.IsNullOrEmpty())
            {
                name += "&routeOption=location&locationId=" + location + "&locationLabel=" +
                        HttpUtility.UrlEncode(locationAddress);
            }
            else if (!string.IsNullOrEmpty(origin))
            {
                name += "&origin=" + HttpUtility.UrlEncode(origin);
            }

            return RequestAsAsync<string, CallStartInfo>(HttpMethod.Post, Actions, name);
        }

        /// <summary>
        /// Sends the same POST shape as MakeCall with no location or origin.
        /// </summary>
        public Task<CallStartInfo> DirectedCallPickup(string destination)
        {
            return RequestAsAsync<string, CallStartInfo>(HttpMethod.Post, Actions,
                "v2.0/user/" + Username + "/calls?number=" + HttpUtility.UrlEncode(destination));
        }

        public Task PostBusyLampField(BusyLampField blf)
        {
            return RequestAsync(HttpMethod.Put, Actions, "v2.0/user/" + Username + "/services/busyLampField",
                blf.SerializeToXml());
        }

        public Task<BusyLampField> GetBusyLampField()
        {
            return RequestAsAsync<string, BusyLampField>(HttpMethod.Get, Actions,
                "v2.0/user/" + Username + "/services/busyLampField");
        }

        /// <summary>
        /// UpdateService replaces a service with PUT, AddService creates one with POST, and
        /// DeleteService removes one; all address it by name under the user's services path.
        /// </summary>
        public Task UpdateService(string name, object payload)
        {
            return RequestAsync(HttpMethod.Put, Actions, "v2.0/user/" + Username + "/services/" + name,
                payload.SerializeToXml());
        }

        public Task ChangePassword(string oldPassword, string newPassword)
        {
            var payload = new Portal
            {
                newPassword = newPassword,
                oldPassword = oldPassword
            };

            return RequestAsync(HttpMethod.Put, Actions, "v2.0/user/" + Username + "/profile/password",
                payload.SerializeToXml());
        }

        public Task AddService(object name, object payload)
        {
            return RequestAsync(HttpMethod.Post, Actions,
                string.Format("v2.0/user/{0}/services/{1}", Username, name),
                payload.SerializeToXml());
        }

        public Task DeleteService(string xsiName)
        {
            return RequestAsync(HttpMethod.Delete, Actions, "v2.0/user/" + Username + "/services/" + xsiName);
        }

        /// <summary>
        /// Deserializes into a type chosen at run time; the payload is null, so no body is sent.
        /// </summary>
        public Task<object> FetchService(string name, Type responseType)
        {
            return RequestAsAsync(HttpMethod.Get, Actions, "v2.0/user/" + Username + "/services/" + name, null,
                responseType);
        }

        /// <summary>
        /// Casts the object deserialized for typeof(T) back to T.
        /// </summary>
        public async Task<T> FetchServiceAs<T>(string name)
        {
            return (T)await FetchService(name, typeof(T));
        }

        public Task<Services> GetServices()
        {
            return RequestAsAsync<string, Services>(HttpMethod.Get, Actions, "v2.0/user/" + Username + "/services");
        }

        public Task<Versions> GetVersions()
        {
            return RequestAsAsync<string, Versions>(HttpMethod.Get, Actions, "v2.0");
        }

        public Task<AccessDevices1> GetDeviceProfile()
        {
            // logResponse is false, so this reply is not raised through the Response event; the
            // request is still logged.
            return RequestAsAsync<string, AccessDevices1>(HttpMethod.Get, Actions,
                "v2.0/user/" + Username + "/profile/device", logResponse: false);
        }

        public Task<Profile> GetUserProfile()
        {
            return RequestAsAsync<string, Profile>(HttpMethod.Get, Actions, "v2.0/user/" + Username + "/profile");
        }

        /// <summary>
        /// Always targets the events endpoint and the streaming client, and adds the async path
        /// prefix. It returns as soon as headers arrive, leaving the body open for reading, so the
        /// caller owns the returned response and must dispose it. Redirects are never followed
        /// here, whatever FollowRedirect says, and errors are not mapped to
        /// AuthoritiveFailureException.
        /// </summary>
        public async Task<HttpResponseMessage> StreamingRequestAsync(HttpMethod method,
            string type,
            string name,
            string payload,
            bool auth = true)
        {
            string cookieHeader;
            var endpoint = EventsEndpoint;
            var httpRequestMessage = CreateRequest(endpoint,
                method, type, name,
                out cookieHeader, payload,
                true, auth);

            if (Request != null)
            {
                // Printed without the cookie header, unlike RequestAsync.
                var data = await httpRequestMessage.Print(true);
                Request(this, new HttpDataEventArgs(data));
            }

            HttpResponseMessage response;
            // ResponseHeadersRead keeps the body unbuffered so a long-lived event stream can be
            // consumed incrementally.
            response = await _longPollingHttpClient.SendAsync(httpRequestMessage, HttpCompletionOption.ResponseHeadersRead);
            var status = (int) response.StatusCode;

            if (!response.IsSuccessStatusCode)
            {
                string content;
                if (status >= 300 && status <= 399)
                {
                    // Only the left part of the Location header is kept, and the exception reports
                    // the events base as the old URL.
                    var redirectUri = new Uri(response.Headers.Location.GetLeftPart());
                    response.Dispose();
                    throw new RedirectException(endpoint.Item1.ToString(), redirectUri.ToString());
                }
                else
                {
                    // The body is read and logged before the response is disposed so it can go
                    // into the exception.
                    content = await response.Content.ReadAsStringAsync();
                    var printedResponse = await response.Print();
                    Response?.Invoke(this, new HttpDataEventArgs(printedResponse + Environment.NewLine + content));
                    response.Dispose();
                    throw new HttpResponseException(response.StatusCode, content);
                }
            }
            else
            {
                // A successful streaming response is not raised through the Response event here.
                return response;
            }
        }

        /// <summary>
        /// Serializes the payload only when it is not null, sends it as XML, and deserializes the
        /// reply into responseType.
        /// </summary>
        public async Task<object> RequestAsAsync(HttpMethod method, string type, string name, object payload,
            Type responseType, bool auth = true, bool logRequest = true, bool logResponse = true)
        {
            var strPayload = payload?.SerializeToXml();
            var response = await RequestAsync(method, type, name, strPayload, auth, logRequest, logResponse);
            return response.DeserializeFromXml(responseType);
        }

        /// <summary>
        /// Same flow as the non-generic overload, with both payload and result types fixed at
        /// compile time. The default payload is null for reference types, so no body is sent.
        /// </summary>
        public async Task<T1> RequestAsAsync<T0, T1>(HttpMethod method,
            string type,
            string name,
            T0 payload = default(T0),
            bool auth = true,
            bool logRequest = true,
            bool logResponse = true)
        {
            var strPayload = payload?.SerializeToXml();
            var response = await RequestAsync(method, type, name, strPayload, auth, logRequest, logResponse);
            return response.DeserializeFromXml<T1>();
        }

        /// <summary>
        /// Core request path used by every action method. It chooses the endpoint from type, builds
        /// and logs the request, sends it with the matching client, and handles the response: 3xx
        /// is followed or reported, 4xx with a body becomes a readable error, and other failures
        /// become HttpResponseException. The catch below then recasts any HttpResponseException as
        /// an AuthoritiveFailureException.
        /// </summary>
        public async Task<string> RequestAsync(HttpMethod method,
            string type,
            string name,
            string payload = null,
            bool auth = true,
            bool logRequest = true,
            bool logResponse = true,
            Tuple<Uri, IPAddress> redirectEndpoint = null)
        {
            try
            {
                string cookieHeader;
                // Only a type exactly equal to Events uses the events endpoint and the
                // cookie-backed client; anything else goes to the actions side.
                var isEvents = type == Events;

                var endpoint = isEvents ? EventsEndpoint : ActionsEndpoint;
                // A redirect endpoint replaces the chosen endpoint only for building this request.
                // The RedirectException below still reports the original base.
                using (var httpRequestMessage = CreateRequest(redirectEndpoint ?? endpoint,
                           method, type, name,
                           out cookieHeader, payload,
                           false, auth))
                {
                    // The logged text includes the cookie header that CreateRequest computed.
                    if (this.Request != null && logRequest)
                    {
                        var data = await httpRequestMessage.Print(true, cookieHeader);
                        Request(this, new HttpDataEventArgs(data));
                    }

                    using (var response =
                           await (isEvents ? _httpClientEvents : _httpClient).SendAsync(
                               httpRequestMessage))
                    {
                        // The body is read before the status check so it can be logged and carried
                        // by any exception.
                        var content = await response.Content.ReadAsStringAsync();
                        if (logResponse)
                        {
                            var printedResponse = await response.Print();
                            Response?.Invoke(this, new HttpDataEventArgs(printedResponse + Environment.NewLine + content));
                        }

                        var status = (int)response.StatusCode;
                        // The action and event clients have auto-redirect disabled, so 3xx
                        // responses arrive here.
                        if (status >= 300 && status <= 399)
                        {
                            var redirectUri = new Uri(response.Headers.Location.GetLeftPart());
                            if (FollowRedirect)
                            {
                                // Each redirect resolves the new host again and recurses, with no
                                // depth limit.
                                var ipAddress = await ResolveAddress(redirectUri);
                                // The same type, name and payload are resent, so only the host
                                // changes and the path is kept.
                                return await RequestAsync(method, type, name, payload, auth, logRequest, logResponse,
                                    new Tuple<Uri, IPAddress>(redirectUri, ipAddress));
                            }

                            // Raised inside the try block but not an HttpResponseException, so the
                            // catch rethrows it unchanged; Create relies on catching it.
                            throw new RedirectException(endpoint.Item1.ToString(), redirectUri.ToString());
                        }

                        if (!response.IsSuccessStatusCode)
                        {
                            var exception = new HttpResponseException(response.StatusCode, content);
                            // A 4xx reply with a body is parsed as an error document. The message
                            // is the summary passed through SafeTrim, followed by " Reference Id:
                            // " and the error code.
                            if (status >= 400 && status < 500 && !string.IsNullOrEmpty(content))
                            {
                                var err = content.DeserializeFromXml<ErrorInfo>();
                                var message = err.summary.SafeTrim() + string.Format(" Reference Id: {0}",
                                                  err.errorCode);

                                // These two error codes get fixed messages in place of the server
                                // summary.
                                if (err.errorCode == 4477)
                                {
                                    message = "You are already monitoring with 5 extensions";
                                }
                                else if (err.errorCode == 1116)
                                {
                                    message = "Invalid transfer number";
                                }

                                // Thrown inside the try, so it reaches the catch below, which
                                // converts it only if it or its inner exception is an
                                // HttpResponseException.
                                throw new UserFriendlyException(message,
                                    new XsiException(err)) {Title = "XSI Failure"};
                            }

                            // Reached for 5xx replies and for 4xx replies with an empty body.
                            throw exception;
                        }

                        return content;
                    }
                }
            }
            catch (Exception ex)
            {
                // Looks at the exception and its direct inner exception. A 401 maps to an
                // Authentication failure and every other status to Authorization. Other
                // exceptions, such as timeouts, DNS errors and redirects, are rethrown with their
                // stack kept.
                var httpResponseException = ex.InnerException as HttpResponseException ?? ex as HttpResponseException;
                if (httpResponseException != null)
                {
                    throw new AuthoritiveFailureException(httpResponseException.StatusCode == HttpStatusCode.Unauthorized
                        ? AuthoritiveFailureException.FailureType.Authentication
                        : AuthoritiveFailureException.FailureType.Authorization, ex);
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Tries up to maxRedirects + 1 times, each with a new client that has FollowRedirect
        /// false, running Initialize and then the caller's probe request. On a RedirectException
        /// the URLs are rebuilt on the new host and the loop retries; any other error disposes the
        /// client and propagates. With the default of 5, six attempts are made before the final
        /// exception. On success the caller owns the returned client.
        /// </summary>
        public static async Task<Tuple<T0, XsiHttpClient>> Create<T0>(string url, string eventUrl,
            Func<XsiHttpClient, Task<T0>> request,
            string username,
            string password,
            string accessToken,
            string userAgent,
            string primaryApplicationId = null,
            string secondaryApplicationId = null,
            int maxRedirects = 5)
        {
            for (var i = 0; i <= maxRedirects; ++i)
            {
                var client = new XsiHttpClient(url, eventUrl)
                {
                    Username = username,
                    Password = password,
                    AccessToken = accessToken,
                    FollowRedirect = false,
                    UserAgent = userAgent
                };

                if (!primaryApplicationId.IsNullOrEmpty())
                {
                    client.PrimaryApplicationId = primaryApplicationId;
                }

                if (!secondaryApplicationId.IsNullOrEmpty())
                {
                    client.SecondaryApplicationId = secondaryApplicationId;
                }

                try
                {
                    await client.Initialize();
                    var result = await request(client);
                    return new Tuple<T0, XsiHttpClient>(result, client);
                }
                catch (Exception ex)
                {
                    var redirectException = ex as RedirectException;
                    if (redirectException != null)
                    {
                        // The redirect keeps its scheme, host and port, and the path is replaced
                        // below.
                        var uri = new Uri(redirectException.NewUrl);
                        var previousUrl = url;

                        //Keep the same file name
                        url = new UriBuilder(uri) {Path = client.Actions}.ToString();
                        // The events URL follows the redirect only when it was on the same host as
                        // the old actions URL; otherwise it is kept as given.
                        if (!eventUrl.IsNullOrEmpty() &&
                            new Uri(eventUrl).Host.Equals(new Uri(previousUrl).Host, StringComparison.OrdinalIgnoreCase))
                        {
                            eventUrl = new UriBuilder(uri) {Path = client.Events}.ToString();
                        }

                        // The failed client is disposed before the next attempt; only the
                        // successful client escapes the loop undisposed.
                        client.Dispose();
                    }
                    else
                    {
                        client.Dispose();
                        throw;
                    }
                }
            }

            throw new AuthoritiveFailureException(AuthoritiveFailureException.FailureType.Authorization, null);
        }

        /// <summary>
        /// Ordering by fresh GUIDs shuffles the address list, so a random address is picked on each
        /// call. FirstOrDefault gives null when the list is empty, and DNS errors propagate.
        /// </summary>
        private static async Task<IPAddress> ResolveAddress(Uri uri)
        {
            var entry = await Dns.GetHostEntryAsync(uri.Host);
            return entry.AddressList.OrderBy(a => Guid.NewGuid()).FirstOrDefault();
        }

        /// <summary>
        /// Relative paths look like "/" + type + "/" + name, for example
        /// "/com.example/xsi-actions/v2.0/user/u/calls". For streaming requests the async prefix
        /// replaces the leading slash.
        /// </summary>
        private HttpRequestMessage CreateRequest(Tuple<Uri, IPAddress> endpoint, HttpMethod method, string type,
            string name, out string cookieHeader, string payload = null,
            bool isEvents = false, bool auth = true)
        {
            //Cookies need to use the endpoint instead of Uri, or else the session id will be different

            var relative = (isEvents ? XsiHttpClient.BroadWorksAsyncPath : "/") + type + "/" + name;
            Uri requestUri;
            // For default-URL event requests, the host in the URL is swapped for the resolved IP
            // address, pinning requests to one server. The cookie header is still computed from
            // the named URI so that host cookies match.
            if (!IsCustomEventsUrl && (type == Events || isEvents))
            {
                requestUri = new UriBuilder(endpoint.Item1) {Host = endpoint.Item2.ToString()}.Uri;
                cookieHeader = _cookieContainer.GetCookieHeader(new Uri(endpoint.Item1, relative));
            }
            else
            {
                // Action requests and custom events URLs use the base URI as is, so their resolved
                // address does not affect the URL.
                requestUri = endpoint.Item1;
                cookieHeader = _cookieContainer.GetCookieHeader(new Uri(requestUri, relative));
            }

            var httpRequestMessage = new HttpRequestMessage(method,
                new Uri(requestUri, relative));
            // Keeps the host name in the Host header even when the URL carries an IP address.
            httpRequestMessage.Headers.Host = endpoint.Item1.Host;
            if (auth)
            {
                // auth false skips the Authorization header entirely.
                httpRequestMessage.Headers.Authorization = GetAuthorization();
            }

            if (!string.IsNullOrEmpty(UserAgent))
            {
                httpRequestMessage.Headers.Add("User-Agent", UserAgent);
            }

            if (!string.IsNullOrEmpty(payload))
            {
                // A body is sent only for a non-empty payload, as UTF-8 application/xml.
                httpRequestMessage.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/xml"));
                httpRequestMessage.Content = new StringContent(payload, Encoding.UTF8, "application/xml");
            }

            return httpRequestMessage;
        }

        /// <summary>
        /// Basic credentials are used when there is no access token; for example "u" and "p" encode
        /// "u:p" to "dTpw". Otherwise a Bearer token is sent and Password is ignored.
        /// </summary>
        private AuthenticationHeaderValue GetAuthorization()
        {
            if (AccessToken.IsNullOrEmpty())
            {
                var plainTextBytes = System.Text.Encoding.UTF8.GetBytes(Username + ":" + Password);
                return new AuthenticationHeaderValue("Basic", Convert.ToBase64String(plainTextBytes));
            }

            return new AuthenticationHeaderValue("Bearer", AccessToken);
        }

        /// <summary>
        /// Disposes the three clients; the cookie container needs no disposal.
        /// </summary>
        public void Dispose()
        {
            _httpClient?.Dispose();
            _longPollingHttpClient?.Dispose();
            _httpClientEvents?.Dispose();
        }

        /// <summary>
        /// Lets code in the same assembly raise the Response event on this client's behalf.
        /// </summary>
        internal void OnResponseReceived(HttpDataEventArgs args)
        {
            Response?.Invoke(this, args);
        }

        /// <summary>
        /// Event client handler: shared cookies and no auto-redirect, so RequestAsync handles 3xx
        /// itself.
        /// </summary>
        private HttpMessageHandler UseCookiesHttpMessageHandler(HttpClientHandler handler)
        {
            handler.AllowAutoRedirect = false;
            handler.UseCookies = true;
            handler.CookieContainer = _cookieContainer;
            return handler;
        }

        /// <summary>
        /// Streaming handler: shared cookies only, leaving the handler's default redirect behaviour
        /// in place.
        /// </summary>
        private HttpMessageHandler UseCookiesOnlyHttpMessageHandler(HttpClientHandler handler)
        {
            handler.UseCookies = true;
            handler.CookieContainer = _cookieContainer;
            return handler;
        }
    }
}
