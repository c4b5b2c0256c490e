namespace Device.Xsi.Client.Helpers
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using Device.Xsi.Client;
    using Device.Xsi.Client.Cti;
    using UC.Common.Extensions;

    /// <summary>
    /// Builds request descriptors only and performs no I/O. Each uri starts with "/" followed by
    /// the given base uri, and every method sets the Json params flag.
    /// </summary>
    internal static class XsiRequest
    {
        #region Vars

        /// <summary>
        /// API version label for the server, kept together with the request builders.
        /// </summary>
        public const string ServerApiVersion = "v2.0";

        #endregion

        #region Methods

        /// <summary>
        /// Endpoint used for call release
        /// </summary>
        /// <param name="baseUri">XSI base uri</param>
        /// <param name="userId">ID of the user</param>
        /// <param name="callId">ID of the call</param>
        /// <returns><see cref="ReleaseRequest"/></returns>
        internal static ReleaseRequest ReleaseCall(string baseUri, string userId, string callId)
        {
            var result = new ReleaseRequest();
            // The user id and call id are inserted into the path as given, without escaping.
            result.uri = $"/{baseUri}/user/{userId}/calls/{callId}";

            result.method = UriPayload.Methods.Delete;
            result.@params = UriPayload.Params.Json;

            return result;
        }

        /// <summary>
        /// Default endpoint the application should use for starting the supervisor aid/join
        /// </summary>
        /// <param name="baseUri">XSI base uri</param>
        /// <param name="userId">ID of the user</param>
        /// <returns><see cref="RequestPayload"/></returns>
        public static RequestPayload EscalateToSupervisor(string baseUri, string userId)
        {
            var result = new EscalateToSupervisorRequest();
            // This is a fixed path with no call id, so it acts on the user's current call context
            // rather than on a named call.
            result.uri = $"/{baseUri}/user/{userId}/calls/escalateToSupervisor";

            result.method = UriPayload.Methods.Post;
            result.@params = UriPayload.Params.Json;

            return result;
        }

        /// <summary>
        /// This endpoint is used for call control when an end user wants to answer an incoming call when using an endpoint that is configured for the Call Center use case.
        /// </summary>
        /// <param name="baseUri">XSI base uri</param>
        /// <param name="userId">ID of the user</param>
        /// <param name="callId">ID of the call</param>
        /// <returns><see cref="TalkRequest"/></returns>
        internal static TalkRequest Talk(string baseUri, string userId, string callId)
        {
            var result = new TalkRequest();
            // Uses PUT on the call's talk resource and sends no payload.
            result.uri = $"/{baseUri}/user/{userId}/calls/{callId}/talk";

            result.method = UriPayload.Methods.Put;
            result.@params = UriPayload.Params.Json;

            return result;
        }

        /// <summary>
        /// This endpoint supports creating a conference of 2 calls into a new ad-hoc conference or joining 2 calls of the same party.
        /// This is similar to conference endpoints.
        /// </summary>
        /// <param name="baseUri">XSI base uri</param>
        /// <param name="userId">ID of the user</param>
        /// <param name="firstCallId">ID of the first call</param>
        /// <param name="secondCallId">ID of the second call</param>
        /// <returns><see cref="RequestPayload"/></returns>
        internal static RequestPayload ConferenceCalls(string baseUri, string userId, string firstCallId, string secondCallId)
        {
            // The participant order is first then second, matching the parameter order.
            var conference = new Conference
            {
                conferenceParticipantList = new ConferenceParticipant[]
                {
                    new ConferenceParticipant
                    {
                        callId = firstCallId
                    },
                    new ConferenceParticipant
                    {
                        callId = secondCallId
                    }
                }
            };

            var result = new RequestPayload();
            // Only the second call id appears in the path, and both ids are carried in the
            // payload. Swapping the arguments changes which call the path targets.
            result.uri = $"/{baseUri}/user/{userId}/calls/conference/{secondCallId}";

            result.method = UriPayload.Methods.Post;
            // The conference body is sent as an XML element, even though the params flag is Json.
            result.payload = conference.ToXmlElement();
            result.@params = UriPayload.Params.Json;

            return result;
        }

        /// <summary>
        /// This endpoint is used for performing a consultative transfer.
        /// </summary>
        /// <param name="baseUri">XSI base uri</param>
        /// <param name="userId">ID of the user</param>
        /// <param name="callId">ID of the call</param>
        /// <param name="transferToCallId">ID of the call where it should be transfered</param>
        /// <returns><see cref="ConsultativeTransferRequest"/></returns>
        internal static ConsultativeTransferRequest ConsultativeTransfer(string baseUri, string userId, string callId, string transferToCallId)
        {
            var result = new ConsultativeTransferRequest();
            // The path order is callId first, then the target: transferring call A to call B gives
            // ".../calls/A/consultTransfer/B".
            result.uri = $"/{baseUri}/user/{userId}/calls/{callId}/consultTransfer/{transferToCallId}";

            result.method = UriPayload.Methods.Put;
            result.@params = UriPayload.Params.Json;

            return result;
        }

        /// <summary>
        /// This endpoint is used for call control when an end user wants to put a call on hold.
        /// </summary>
        /// <param name="baseUri">XSI base uri</param>
        /// <param name="userId">ID of the user</param>
        /// <param name="callId">ID of the call</param>
        /// <returns><see cref="HoldRequest"/></returns>
        internal static HoldRequest Hold(string baseUri, string userId, string callId)
        {
            var result = new HoldRequest();
            // Sends no payload. The call is identified only by its id in the path.
            result.uri = $"/{baseUri}/user/{userId}/calls/{callId}/hold";

            result.method = UriPayload.Methods.Put;
            result.@params = UriPayload.Params.Json;

            return result;
        }

        /// <summary>
        /// This endpoint pauses call recording and keeps the call recording container open.
        /// </summary>
        /// <param name="baseUri">XSI base uri</param>
        /// <param name="userId">ID of the user</param>
        /// <param name="callId">ID of the call</param>
        /// <returns><see cref="PauseRecordingRequest"/></returns>
        internal static PauseRecordingRequest PauseCallRecording(string baseUri, string userId, string callId)
        {
            var result = new PauseRecordingRequest();
            // Pause and resume are separate PUT endpoints on the same call path and carry no body.
            result.uri = $"/{baseUri}/user/{userId}/calls/{callId}/pauseRecording";

            result.method = UriPayload.Methods.Put;
            result.@params = UriPayload.Params.Json;

            return result;
        }

        /// <summary>
        /// Resumes a call recording while retaining the initial open call recording container.
        /// </summary>
        /// <param name="baseUri">XSI base uri</param>
        /// <param name="userId">ID of the user</param>
        /// <param name="callId">ID of the call</param>
        /// <returns><see cref="ResumeRecordingRequest"/></returns>
        internal static ResumeRecordingRequest ResumeCallRecording(string baseUri, string userId, string callId)
        {
            var result = new ResumeRecordingRequest();
            // Mirrors PauseCallRecording and differs only in the last path segment.
            result.uri = $"/{baseUri}/user/{userId}/calls/{callId}/resumeRecording";

            result.method = UriPayload.Methods.Put;
            result.@params = UriPayload.Params.Json;

            return result;
        }

        /// <summary>
        /// This endpoint supports redirecting a call to a new dialable string without consultation.
        /// </summary>
        /// <param name="baseUri">XSI base uri</param>
        /// <param name="userId">ID of the user</param>
        /// <param name="callId">ID of the call</param>
        /// <param name="transferTo">number where it should be transfered</param>
        /// <returns><see cref="BlindTransferRequest"/></returns>
        internal static BlindTransferRequest BlindTransfer(string baseUri, string userId, string callId, string transferTo)
        {
            var result = new BlindTransferRequest();
            // transferTo goes into the path unescaped, so it must be a single path segment.
            result.uri = $"/{baseUri}/user/{userId}/calls/{callId}/blindTransfer/{transferTo}";

            result.method = UriPayload.Methods.Put;
            result.@params = UriPayload.Params.Json;

            return result;
        }

        /// <summary>
        /// This endpoint is used for sending DTMF digits on a call.
        /// </summary>
        /// <param name="baseUri">XSI base uri</param>
        /// <param name="userId">ID of the user</param>
        /// <param name="callId">ID of the call</param>
        /// <param name="digits">Digits to transmit</param>
        /// <returns><see cref="TransmitDTMFRequest"/></returns>
        internal static TransmitDTMFRequest TransmitDTMF(string baseUri, string userId, string callId, string digits)
        {
            var result = new TransmitDTMFRequest();
            // The digits are placed in the path as one escaped segment, for example "123#" gives
            // ".../transmitDTMF/digits/123%23".
            result.uri = $"/{baseUri}/user/{userId}/calls/{callId}/transmitDTMF/digits/{System.Uri.EscapeDataString(digits)}";

            result.method = UriPayload.Methods.Put;
            result.@params = UriPayload.Params.Json;

            return result;
        }

        /// <summary>
        /// This endpoint is used for call control when an end user wants make a new call.
        /// </summary>
        /// <param name="baseUri">XSI base uri</param>
        /// <param name="userId">ID of the user</param>
        /// <param name="address">The address section of the XSI command URI points to the target address.</param>
        /// <param name="line">The line section of the XSI command URI identifies the line phone endpoint to the application as a voice resource.</param>
        /// <param name="port">The port section of the XSI command URI identifies the port on the line phone endpoint.</param>
        /// <param name="headerValue">The header value</param>
        /// <returns><see cref="DialRequest"/></returns>
        internal static DialRequest Dial(string baseUri, string userId, string address, string line, string port, string headerValue)
        {
            // The address is appended raw. Line/port and the header are optional suffixes that can
            // never be combined.
            var command = $"/{baseUri}/user/{userId}/calls/dial/{address}";

            // at 3.1 page 15, the Line/port query is only applicable to calls originating from ringing spash or shared callappearance endpoints
            if (!line.IsNullOrEmpty())
            {
                // When a line is given, the port is always appended after it, even if the port is
                // null or empty. This produces for example ".../dial/100/2/" when the port is
                // empty. Line/port wins over headerValue.
                command += $"/{line}/{port}";
            }
            else if (!string.IsNullOrEmpty(headerValue))
            {
                // https://xchange.broadsoft.com/node/350252
                command += $"/Header?name={HttpUtility.UrlEncode(headerValue)}";
            }

            // The dial request always uses POST and sends no payload.
            return new DialRequest
            {
                uri = command,
                method = UriPayload.Methods.Post,
                @params = UriPayload.Params.Json
            };
        }

        /// <summary>
        /// This endpoint is used for call control when an end user wants to pick up a remote call via Directed Call Pickup.
        /// </summary>
        /// <param name="baseUri">XSI base uri</param>
        /// <param name="userId">ID of the user</param>
        /// <param name="address">The address section of the XSI command URI points to the target address.</param>
        /// <returns><see cref="RequestPayload"/></returns>
        internal static DirectedCallPickupRequest DirectedCallPickup(string baseUri, string userId, string address)
        {
            var result = new DirectedCallPickupRequest();
            // The address of the call to pick up is put into the path. There is no call id because
            // the call belongs to another user.
            result.uri = $"/{baseUri}/user/{userId}/calls/directedCallPickup/{address}";

            result.method = UriPayload.Methods.Post;
            result.@params = UriPayload.Params.Json;

            return result;
        }

        /// <summary>
        /// This endpoint is used for modifying, renewing or re-activating a subscription.
        /// </summary>
        /// <param name="baseUri">XSI base uri</param>
        /// <param name="eventPackage">Event package for subscription</param>
        /// <param name="targetId">Target ID, either user Id or external application Id</param>
        /// <param name="subscriptionId">Id number that was chosen when the subscription was requested.</param>
        /// <param name="channelSetId">Id of the channel set in which the subscriber wishes the event to be reported</param>
        /// <param name="applicationId">The sender of the subscription request</param>
        /// <param name="expires">The number of seconds that may elapse before the server expires the subscription.</param>
        /// <returns><see cref="Subscription"/></returns>
        internal static UpdateSubscriptionRequest UpdateSubscription(string baseUri, EventPackage eventPackage, string targetId, string subscriptionId, string channelSetId, string applicationId, int expires = 660)
        {
            // Modify, renew and delete all POST to the same user uri as add. The server tells them
            // apart only by the payload fields, here subscriptionId together with expires.
            return new UpdateSubscriptionRequest
            {
                uri = $"/{baseUri}/user/{targetId}",
                method = UriPayload.Methods.Post,
                @params = UriPayload.Params.Json,
                payload = new Subscription
                {
                    @event = eventPackage,
                    eventSpecified = true,
                    subscriptionId = subscriptionId,
                    applicationId = applicationId,
                    Item = channelSetId,
                    expires = expires,
                    expiresSpecified = true
                }.ToXmlElement()
            };
        }

        /// <summary>
        /// This endpoint is used to return the service profile of the user.
        /// </summary>
        /// <param name="baseUri">XSI base uri</param>
        /// <param name="userId">ID of the user</param>
        /// <returns><see cref="RequestPayload"/></returns>
        public static RequestPayload GetUserServicesTelephonySoftGuestProfile(string baseUri, string userId)
        {
            // Uses GET only, with no body.
            var uri = $"/{baseUri}/user/{userId}/profile/telephony/guest";

            return new RequestPayload
            {
                uri = uri,
                method = UriPayload.Methods.Get,
                @params = UriPayload.Params.Json
            };
        }

        /// <summary>
        /// Deletes a subscription.
        /// </summary>
        /// <param name="baseUri">XSI base uri</param>
        /// <param name="eventPackage">Event package to remove</param>
        /// <param name="targetId">Target ID, either user Id or external application Id</param>
        /// <param name="subscriptionId">Id number that was chosen when the subscription was requested.</param>
        /// <param name="channelSetId">Id of the channel set in which the subscriber wishes the event to be reported</param>
        /// <param name="applicationId">The sender of the subscription request</param>
        /// <returns><see cref="Subscription"/></returns>
        internal static DeleteSubscriptionRequest DeleteSubscription(string baseUri, EventPackage eventPackage, string targetId, string subscriptionId, string channelSetId, string applicationId)
        {
            // The payload has no expires field. Compared with UpdateSubscription, this is the only
            // thing that separates a delete from a renewal.
            return new DeleteSubscriptionRequest
            {
                uri = $"/{baseUri}/user/{targetId}",
                method = UriPayload.Methods.Post,
                @params = UriPayload.Params.Json,
                payload = new Subscription
                {
                    @event = eventPackage,
                    eventSpecified = true,
                    subscriptionId = subscriptionId,
                    applicationId = applicationId,
                    Item = channelSetId
                }.ToXmlElement()
            };
        }

        /// <summary>
        /// This endpoint is used to add a user subscription.
        /// </summary>
        /// <param name="baseUri">XSI base uri</param>
        /// <param name="userId">ID of the user</param>
        /// <param name="eventPackage">Event package for subscription</param>
        /// <param name="applicationId">The sender of the subscription request</param>
        /// <param name="channelSetId">Id of the channel set in which the subscriber wishes the event to be reported</param>
        /// <param name="expires">The number of seconds that may elapse before the server expires the subscription.</param>
        /// <returns><see cref="Subscription"/></returns>
        internal static AddUserSubscriptionRequest AddUserSubscription(string baseUri, string userId, EventPackage eventPackage, string channelSetId, string applicationId, int expires = 660)
        {
            // There is no subscriptionId here, which marks the request as a new subscription.
            // targetIdType is always User.
            return new AddUserSubscriptionRequest
            {
                uri = $"/{baseUri}/user/{userId}",
                method = UriPayload.Methods.Post,
                @params = UriPayload.Params.Json,
                payload = new Subscription
                {
                    @event = eventPackage,
                    eventSpecified = true,
                    expires = expires,
                    expiresSpecified = true,
                    applicationId = applicationId,
                    Item = channelSetId,
                    targetIdType = EntityType.User,
                    targetIdTypeSpecified = true
                }.ToXmlElement()
            };
        }

        /// <summary>
        /// When performing this request, the user is logging into their Communication Server and changing the Do Not Disturb status to Enable/Disable.
        /// </summary>
        /// <param name="baseUri">XSI base uri</param>
        /// <param name="userId">ID of the user</param>
        /// <param name="dnd">The personal settings to post</param>
        /// <returns><see cref="RequestPayload"/></returns>
        public static RequestPayload PutDnd(string baseUri, string userId, Personal dnd)
        {
            // This posts to the profile/services path, while PutBlfStatus uses services without
            // profile.
            return new RequestPayload
            {
                uri = $"/{baseUri}/user/{userId}/profile/services/doNotDisturb",
                method = UriPayload.Methods.Post,
                @params = UriPayload.Params.Json,
                payload = dnd.ToXmlElement()
            };
        }

        /// <summary>
        /// When performing this request, the user is logging into their Communication Server and changing the Busy Lamp Field status to Alerting/Idle.
        /// </summary>
        /// <param name="baseUri">XSI base uri</param>
        /// <param name="userId">ID of the user</param>
        /// <param name="busyLampFieldUsers">List of the monitored uses with their current status</param>
        /// <returns><see cref="RequestPayload"/></returns>
        public static RequestPayload PutBlfStatus(string baseUri, string userId, BusyLampField busyLampFieldUsers)
        {
            // The whole BusyLampField object is sent with PUT, so the server receives the full
            // list rather than a delta.
            return new RequestPayload
            {
                uri = $"/{baseUri}/user/{userId}/services/busyLampField",
                method = UriPayload.Methods.Put,
                @params = UriPayload.Params.Json,
                payload = busyLampFieldUsers.ToXmlElement()
            };
        }

        /// <summary>
        /// Using this function allows the caller to retrieve the current list of users to whom they are subscribers.
        /// The list is comprised of monitored user entries that may also include those for which privacy access has been enabled.
        /// When the user requests the information they are informed of the current registration status for each monitored user.
        /// </summary>
        /// <param name="baseUri">XSI base uri</param>
        /// <param name="userId">ID of the user to lookup</param>
        /// <returns><see cref="RequestPayload"/></returns>
        internal static RequestPayload GetBlfStatus(string baseUri, string userId)
        {
            // Reads the same resource that PutBlfStatus writes to.
            var uri = $"/{baseUri}/user/{userId}/services/busyLampField";
            return new RequestPayload
            {
                uri = uri,
                method = UriPayload.Methods.Get,
                @params = UriPayload.Params.Json
            };
        }

        /// <summary>
        /// This command is used by a monitoring subscriber's shared call appearance (SCA) device to request the list of SCA phone numbers.
        /// The list consists of the group’s internal phone numbers and their current state.
        /// For phone numbers enabled as private, the line’s state is returned as private.
        /// </summary>
        /// <param name="baseUri">XSI base uri</param>
        /// <param name="userId">ID of the user</param>
        /// <returns><see cref="RequestPayload"/></returns>
        public static RequestPayload GetSharedLinePhoneNumbers(string baseUri, string userId)
        {
            // Uses GET only. The path is the user's sharedCallAppearance service.
            var uri = $"/{baseUri}/user/{userId}/services/sharedCallAppearance";
            return new RequestPayload
            {
                uri = uri,
                method = UriPayload.Methods.Get,
                @params = UriPayload.Params.Json
            };
        }

        /// <summary>
        /// GET the Denied Outgoing Calling Plan service of a user
        /// </summary>
        /// <param name="baseUri">XSI base uri</param>
        /// <param name="userId">ID of the user</param>
        /// <returns><see cref="RequestPayload"/></returns>
        public static RequestPayload GetDeniedOutgoingCallingPlan(string baseUri, string userId)
        {
            // Uses GET only, with no query parameters.
            var uri = $"/{baseUri}/user/{userId}/services/deniedOutgoingCallingPlan";
            return new RequestPayload
            {
                uri = uri,
                method = UriPayload.Methods.Get,
                @params = UriPayload.Params.Json
            };
        }

        /// <summary>
        /// GET the Malicious Call Trace service
        /// </summary>
        /// <param name="baseUri">XSI base uri</param>
        /// <param name="userId">ID of the user</param>
        /// <returns><see cref="RequestPayload"/></returns>
        public static RequestPayload GetMaliciousCallTraceSimpleState(string baseUri, string userId)
        {
            // Uses GET only, with no query parameters.
            var uri = $"/{baseUri}/user/{userId}/services/maliciousCallTrace";
            return new RequestPayload
            {
                uri = uri,
                method = UriPayload.Methods.Get,
                @params = UriPayload.Params.Json
            };
        }

        /// <summary>
        /// DELETE a voicemail message of a user
        /// </summary>
        /// <param name="baseUri">XSI base uri</param>
        /// <param name="userId">ID of the user</param>
        /// <param name="messageId">ID of the message</param>
        /// <returns><see cref="RequestPayload"/></returns>
        public static RequestPayload DeleteMessage(string baseUri, string userId, string messageId)
        {
            // The message id is inserted as given. The path segment is "voicemessagingmessages",
            // which is different from the "voicemailboxes" path used by GetMessages.
            var uri = $"/{baseUri}/user/{userId}/voicemessagingmessages/{messageId}";

            return new RequestPayload
            {
                uri = uri,
                method = UriPayload.Methods.Delete,
                @params = UriPayload.Params.Json
            };
        }
        
        /// <summary>
        /// POST payload action
        /// </summary>
        /// <param name="baseUri">XSI base uri</param>
        /// <param name="userId">The user to which the request should be applied</param>
        /// <param name="action">Action</param>
        /// <param name="payload">Payload as object</param>
        /// <returns><see cref="RequestPayload"/></returns>
        public static RequestPayload PostActionWithPayload(string baseUri, string userId, string action, object payload)
        {
            // action becomes a path segment below services, so it can name any service. A value
            // containing "/" reaches deeper paths.
            var uri = $"/{baseUri}/user/{userId}/services/{action}";
            return new RequestPayload
            {
                uri = uri,
                method = UriPayload.Methods.Post,
                @params = UriPayload.Params.Json,
                payload = payload.ToXmlElement()
            };
        }

        /// <summary>
        /// DELETE action
        /// </summary>
        /// <param name="baseUri">XSI base uri</param>
        /// <param name="userId">The user to which the request should be applied</param>
        /// <param name="action">Action</param>
        /// <returns><see cref="RequestPayload"/></returns>
        public static RequestPayload DeleteAction(string baseUri, string userId, string action)
        {
            // Shares the path shape with the Post and Put action builders and sends no payload.
            var uri = $"/{baseUri}/user/{userId}/services/{action}";
            return new RequestPayload
            {
                uri = uri,
                method = UriPayload.Methods.Delete,
                @params = UriPayload.Params.Json
            };
        }

        /// <summary>
        /// PUT payload action
        /// </summary>
        /// <param name="baseUri">XSI base uri</param>
        /// <param name="userId">The user to which the request should be applied</param>
        /// <param name="action">Action</param>
        /// <param name="payload">Payload as object</param>
        /// <returns><see cref="RequestPayload"/></returns>
        public static RequestPayload PutActionWithPayload(string baseUri, string userId, string action, object payload)
        {
            // Same path as PostActionWithPayload. The method is the only difference between the
            // two.
            var uri = $"/{baseUri}/user/{userId}/services/{action}";
            return new RequestPayload
            {
                uri = uri,
                method = UriPayload.Methods.Put,
                @params = UriPayload.Params.Json,
                payload = payload.ToXmlElement()
            };
        }

        /// <summary>
        /// GET the call waiting state of a user
        /// </summary>
        /// <param name="baseUri">XSI base uri</param>
        /// <param name="userId">ID of the user</param>
        /// <param name="serviceUserId">The user to which the service is asigned to</param>
        /// <returns><see cref="RequestPayload"/></returns>
        internal static RequestPayload GetCallWaitingSimpleState(string baseUri, string userId, string serviceUserId = null)
        {
            var uri = $"/{baseUri}/user/{userId}/services/callWaiting";

            // IsNullOrEmpty means that both null and "" leave the path at the user's own
            // callWaiting resource.
            if (!serviceUserId.IsNullOrEmpty())
            {
                uri += $"/{serviceUserId}";
            }

            return new RequestPayload
            {
                uri = uri,
                method = UriPayload.Methods.Get,
                @params = UriPayload.Params.Json
            };
        }

        /// <summary>
        /// Get Remote office profile of a user
        /// </summary>
        /// <param name="baseUri">XSI base uri</param>
        /// <param name="userId">ID of the user</param>
        /// <returns><see cref="RequestPayload"/></returns>
        internal static RequestPayload GetRemoteOfficeState(string baseUri, string userId)
        {
            return new RequestPayload
            {
                uri = $"/{baseUri}/user/{userId}/services/remoteOffice",
                method = UriPayload.Methods.Get,
                @params = UriPayload.Params.Json
            };
        }

        /// <summary>
        /// GET all device of a user
        /// </summary>
        /// <param name="baseUri">XSI base uri</param>
        /// <param name="userId">ID of the user</param>
        /// <param name="deviceType">Type of the requested devices</param>
        /// <param name="page">Requested page, zero based</param>
        /// <param name="pageSize">Page size of a single request</param>
        /// <param name="filter">Filters</param>
        /// <returns><see cref="RequestPayload"/></returns>
        internal static RequestPayload GetAvailableAudioDevices(string baseUri, string userId, string deviceType, int page = 0, int pageSize = 1000, Dictionary<string, string> filter = null)
        {
            // page is zero based but the server's start is one based. For example, page 2 with
            // pageSize 1000 gives "start=2001&count=1000".
            var queries = new List<string>
            {
                $"start={page * pageSize + 1}", // comment from 3.4.10: startParameter can't be 0 the XSI Server defaults to 1
                $"count={pageSize}"
            };

            if (filter != null)
            {
                // Filter pairs are appended in dictionary order without URL encoding. An empty
                // dictionary adds nothing.
                filter.ForEach(z =>
                {
                    queries.Add($"{z.Key}={z.Value}");
                });
            }

            // The query always has at least start and count, so "?" is never left dangling.
            var uri = $"/{baseUri}/user/{userId}/devices/{deviceType}?{string.Join("&", queries)}";
            return new RequestPayload
            {
                uri = uri,
                method = UriPayload.Methods.Get,
                @params = UriPayload.Params.Json
            };
        }

        /// <summary>
        /// GET all voicemails of a user
        /// </summary>
        /// <param name="baseUri">XSI base uri</param>
        /// <param name="userId">ID of the user</param>
        /// <returns><see cref="RequestPayload"/></returns>
        internal static RequestPayload GetMessages(string baseUri, string userId)
        {
            // Reads from voicemailboxes/data, which is not the same path that DeleteMessage
            // deletes from.
            return new RequestPayload
            {
                uri = $"/{baseUri}/user/{userId}/voicemailboxes/data",
                method = UriPayload.Methods.Get,
                @params = UriPayload.Params.Json
            };
        }

        /// <summary>
        /// POST a new event channel
        /// </summary>
        /// <param name="baseUri">XSI base uri</param>
        /// <param name="channelSetId">Id of the channel set the channel belongs to</param>
        /// <param name="expires">The number of seconds that may elapse before the server expires the channel.</param>
        /// <param name="weight">Weight of the channel</param>
        /// <param name="priority">Priority of the channel</param>
        /// <returns><see cref="AddChannelRequest"/></returns>
        internal static AddChannelRequest AddChannel(string baseUri, string channelSetId, int expires = 660, int weight = 100, int priority = 1)
        {
            // The channel uri sits directly under the base uri and has no user segment. The
            // defaults are 660 seconds, weight 100 and priority 1.
            return new AddChannelRequest
            {
                uri = $"/{baseUri}/channel",
                method = UriPayload.Methods.Post,
                @params = UriPayload.Params.Json,
                payload = new Channel
                {
                    channelSetId = channelSetId,
                    priority = priority,
                    prioritySpecified = true,
                    weight = weight,
                    weightSpecified = true,
                    expires = expires,
                    expiresSpecified = true
                }.ToXmlElement()
            };
        }

        /// <summary>
        /// PUT the agent profile of a user
        /// </summary>
        /// <param name="baseUri">XSI base uri</param>
        /// <param name="userId">ID of the user</param>
        /// <param name="agent">payload</param>
        /// <returns><see cref="RequestPayload"/></returns>
        public static RequestPayload PutAgentState(string baseUri, string userId, CallCenter agent)
        {
            // Uses PUT on the profile/services/callCenter path, with the agent object as the body.
            return new RequestPayload
            {
                uri = $"/{baseUri}/user/{userId}/profile/services/callCenter",
                method = UriPayload.Methods.Put,
                @params = UriPayload.Params.Json,
                payload = agent.ToXmlElement()
            };
        }
        
        /// <summary>
        /// PUT a call action of a user
        /// </summary>
        /// <param name="baseUri">XSI base uri</param>
        /// <param name="userId">ID of the user</param>
        /// <param name="action">Action to perform</param>
        /// <param name="callId">ID of the call, if the action applies to a single call</param>
        /// <returns><see cref="RequestPayload"/></returns>
        public static RequestPayload PutCallAction(string baseUri, string userId, string action, string callId = null)
        {
            // With no call id the action applies to all of the user's calls, for example
            // ".../calls/hold". With a call id it becomes ".../calls/{callId}/hold".
            var uri = (callId.IsNullOrEmpty()) ? $"/{baseUri}/user/{userId}/calls/{action}" : $"/{baseUri}/user/{userId}/calls/{callId}/{action}";

            return new RequestPayload
            {
                uri = uri,
                method = UriPayload.Methods.Put,
                @params = UriPayload.Params.Json
            };
        }

        /// <summary>
        /// GET the availability of the selected customer
        /// </summary>
        /// <param name="baseUri">XSI base uri</param>
        /// <param name="customerId">ID of the customer</param>
        /// <param name="customerType">Type of the customer</param>
        /// <returns><see cref="RequestPayload"/></returns>
        public static RequestPayload GetCustomerProfile(string baseUri, string customerId, string customerType)
        {
            // customerType is placed in the query string unescaped.
            var uri = $"/{baseUri}/customer/{customerId}/exists?type={customerType}";

            return new RequestPayload
            {
                uri = uri,
                method = UriPayload.Methods.Get,
                @params = UriPayload.Params.Json
            };
        }

        /// <summary>
        /// GET the Customer Originated Trace Caller Status of a user
        /// </summary>
        /// <param name="baseUri">XSI base uri</param>
        /// <param name="userId">ID of the user</param>
        /// <returns><see cref="RequestPayload"/></returns>
        public static RequestPayload GetCustomerOriginatedTraceStatus(string baseUri, string userId)
        {
            // Uses GET only, with no body.
            var uri = $"/{baseUri}/user/{userId}/services/customerOriginatedTrace";

            return new RequestPayload
            {
                uri = uri,
                method = UriPayload.Methods.Get,
                @params = UriPayload.Params.Json
            };
        }

        /// <summary>
        /// GET the selected trunk groups state
        /// </summary>
        /// <param name="baseUri">XSI base uri</param>
        /// <param name="trunkGroupId">ID of the trunk group</param>
        /// <param name="serviceProviderId">ID of the service provider</param>
        /// <returns><see cref="RequestPayload"/></returns>
        public static RequestPayload GetTrunkGroupState(string baseUri, string trunkGroupId, string serviceProviderId)
        {
            // This path is not under user. The service provider is passed as a query parameter.
            var uri = $"/{baseUri}/callcenter/trunkgroup/{trunkGroupId}?serviceprovider={serviceProviderId}";

            return new RequestPayload
            {
                uri = uri,
                method = UriPayload.Methods.Get,
                @params = UriPayload.Params.Json
            };
        }

        /// <summary>
        /// Get user portal settings
        /// </summary>
        internal static RequestPayload GetUserPortalSettings(string baseUri, string userId)
        {
            // Reads the parent resource of the password endpoint used by PutPortalPassword.
            var uri = $"/{baseUri}/user/{userId}/profile/portal";

            return new RequestPayload
            {
                uri = uri,
                method = UriPayload.Methods.Get,
                @params = UriPayload.Params.Json
            };
        }

        /// <summary>
        /// Update a password of a user
        /// </summary>
        /// <param name="baseUri">XSI base uri</param>
        /// <param name="userId">ID of the user</param>
        /// <param name="oldPassword">Old password</param>
        /// <param name="newPassword">New password</param>
        /// <returns><see cref="RequestPayload"/></returns>
        public static RequestPayload PutPortalPassword(string baseUri, string userId, string oldPassword, string newPassword)
        {
            // Both the old and the new password travel in the body, never in the uri.
            var payload = new Portal
            {
                newPassword = newPassword,
                oldPassword = oldPassword
            };

            var uri = $"/{baseUri}/user/{userId}/profile/portal/password";

            return new RequestPayload
            {
                uri = uri,
                method = UriPayload.Methods.Put,
                @params = UriPayload.Params.Json,
                payload = payload.ToXmlElement()
            };
        }

        /// <summary>
        /// PUT device selection preference
        /// </summary>
        /// <param name="baseUri">XSI base uri</param>
        /// <param name="userId">ID of the user</param>
        /// <param name="deviceLinePort">Device line port to set as default</param>
        /// <returns><see cref="RequestPayload"/></returns>
        public static RequestPayload PutDeviceSelectionPreference(string baseUri, string userId, string deviceLinePort = null)
        {
            // A null or empty deviceLinePort leaves the endpoint null, so the payload carries no
            // preferred endpoint at all.
            var payload = new PreferredAnswerEndpoint
            {
                endpoint = deviceLinePort.IsNullOrEmpty() ? null : new PreferredEndpoint
                {
                    deviceLinePort = deviceLinePort
                }
            };

            return new RequestPayload
            {
                uri = $"/{baseUri}/user/{userId}/profile/preferredanswerendpoint",
                method = UriPayload.Methods.Put,
                @params = UriPayload.Params.Json,
                payload = payload.ToXmlElement()
            };
        }

        /// <summary>
        /// DELETE an entry of the user's personal directory
        /// </summary>
        /// <param name="baseUri">XSI base uri</param>
        /// <param name="userId">ID of the user</param>
        /// <param name="id">ID of the entry</param>
        /// <returns><see cref="RequestPayload"/></returns>
        internal static RequestPayload DeletePersonalRecord(string baseUri, string userId, string id)
        {
            // Unlike the other ids, the entry id is escaped, since it is a name the user typed.
            return new RequestPayload
            {
                uri = $"/{baseUri}/user/{userId}/directories/Personal/{System.Uri.EscapeDataString(id)}",
                method = UriPayload.Methods.Delete,
                @params = UriPayload.Params.Json
            };
        }

        /// <summary>
        /// POST an entry to the user's personal directory
        /// </summary>
        /// <param name="baseUri">XSI base uri</param>
        /// <param name="userId">ID of the user</param>
        /// <param name="record">The entry</param>
        /// <returns><see cref="RequestPayload"/></returns>
        internal static RequestPayload PostPersonalRecord(string baseUri, string userId, Personal record)
        {
            return new RequestPayload
            {
                uri = $"/{baseUri}/user/{userId}/directories/Personal",
                method = UriPayload.Methods.Post,
                @params = UriPayload.Params.Json,
                payload = record.ToXmlElement()
            };
        }

        /// <summary>
        /// GET a page of one of the user's directories
        /// </summary>
        /// <param name="baseUri">XSI base uri</param>
        /// <param name="userId">ID of the user</param>
        /// <param name="directory">The directory</param>
        /// <param name="startZeroBased">The first entry, counted from 0</param>
        /// <param name="count">How many entries at most</param>
        /// <param name="filter">Search criteria, appended as given</param>
        /// <returns><see cref="RequestPayload"/></returns>
        internal static RequestPayload GetDirectories(string baseUri, string userId, string directory, int startZeroBased, int count, Dictionary<string, string> filter)
        {
            // The server's start index is 1-based, as in the HTTP client's directory request.
            var queries = new List<string>
            {
                $"searchCriteriaExactUserGroup.start={startZeroBased + 1}",
                $"searchCriteriaExactUserGroup.responsesPerPage={count}"
            };
            filter?.ForEach(z => queries.Add($"{z.Key}={z.Value}"));
            return new RequestPayload
            {
                uri = $"/{baseUri}/user/{userId}/directories/{directory}?{string.Join("&", queries)}",
                method = UriPayload.Methods.Get,
                @params = UriPayload.Params.Json
            };
        }

        /// <summary>
        /// PUT a disposition code on a call or, without a call id, at the ACD level
        /// </summary>
        /// <param name="baseUri">XSI base uri</param>
        /// <param name="userId">ID of the user</param>
        /// <param name="code">Disposition code</param>
        /// <param name="callId">ID of the call, if any</param>
        /// <returns><see cref="RequestPayload"/></returns>
        internal static RequestPayload PutDispositionCode(string baseUri, string userId, string code, string callId = null)
        {
            var uri = callId.IsNullOrEmpty()
                ? $"/{baseUri}/user/{userId}/acd/dispositionCode?dispositionCode={code}"
                : $"/{baseUri}/user/{userId}/calls/{callId}/dispositioncode?dispositionCode={code}";

            return new RequestPayload
            {
                uri = uri,
                method = UriPayload.Methods.Put,
                @params = UriPayload.Params.Json
            };
        }

        /// <summary>
        /// GET the supervisors of the agent's call centers
        /// </summary>
        /// <param name="baseUri">XSI base uri</param>
        /// <param name="userId">ID of the user</param>
        /// <returns><see cref="RequestPayload"/></returns>
        internal static RequestPayload GetSupervisors(string baseUri, string userId)
        {
            return new RequestPayload
            {
                uri = $"/{baseUri}/user/{userId}/telephony/agentSupervisors",
                method = UriPayload.Methods.Get,
                @params = UriPayload.Params.Json
            };
        }

        /// <summary>
        /// GET the agent unavailable codes of a group in an enterprise
        /// </summary>
        /// <param name="baseUri">XSI base uri</param>
        /// <param name="groupId">ID of the group</param>
        /// <param name="enterpriseId">ID of the enterprise</param>
        /// <returns><see cref="RequestPayload"/></returns>
        internal static RequestPayload GetEnterpriseUnavailableCodes(string baseUri, string groupId, string enterpriseId)
        {
            // This path is not under user, like GetTrunkGroupState.
            return new RequestPayload
            {
                uri = $"/{baseUri}/group/{groupId}/acd/voiceUnavailable?entid={enterpriseId}",
                method = UriPayload.Methods.Get,
                @params = UriPayload.Params.Json
            };
        }

        /// <summary>
        /// GET the agent unavailable codes of a group of a service provider
        /// </summary>
        /// <param name="baseUri">XSI base uri</param>
        /// <param name="groupId">ID of the group</param>
        /// <param name="serviceProviderId">ID of the service provider</param>
        /// <returns><see cref="RequestPayload"/></returns>
        internal static RequestPayload GetServiceProviderUnavailableCodes(string baseUri, string groupId, string serviceProviderId)
        {
            // Differs from GetEnterpriseUnavailableCodes only in the query key.
            return new RequestPayload
            {
                uri = $"/{baseUri}/group/{groupId}/acd/voiceUnavailable?spid={serviceProviderId}",
                method = UriPayload.Methods.Get,
                @params = UriPayload.Params.Json
            };
        }

        /// <summary>
        /// GET the disposition codes of a call center
        /// </summary>
        /// <param name="baseUri">XSI base uri</param>
        /// <param name="serviceUserId">ID of the call center</param>
        /// <returns><see cref="RequestPayload"/></returns>
        internal static RequestPayload GetDispositionCodes(string baseUri, string serviceUserId)
        {
            return new RequestPayload
            {
                uri = $"/{baseUri}/serviceUser/{serviceUserId}/acd/dispositionCode",
                method = UriPayload.Methods.Get,
                @params = UriPayload.Params.Json
            };
        }

        /// <summary>
        /// GET the DNIS of a call center
        /// </summary>
        /// <param name="baseUri">XSI base uri</param>
        /// <param name="serviceUserId">ID of the call center</param>
        /// <returns><see cref="RequestPayload"/></returns>
        internal static RequestPayload GetAcdDnis(string baseUri, string serviceUserId)
        {
            return new RequestPayload
            {
                uri = $"/{baseUri}/serviceUser/{serviceUserId}/directories/acddnis",
                method = UriPayload.Methods.Get,
                @params = UriPayload.Params.Json
            };
        }

        /// <summary>
        /// GET the user's services, or one service by name
        /// </summary>
        /// <param name="baseUri">XSI base uri</param>
        /// <param name="userId">ID of the user</param>
        /// <param name="name">Name of the service; null or empty for the list of services</param>
        /// <returns><see cref="RequestPayload"/></returns>
        internal static RequestPayload GetServices(string baseUri, string userId, string name = null)
        {
            var uri = $"/{baseUri}/user/{userId}/services";

            if (!name.IsNullOrEmpty())
            {
                uri += $"/{name}";
            }

            return new RequestPayload
            {
                uri = uri,
                method = UriPayload.Methods.Get,
                @params = UriPayload.Params.Json
            };
        }

        /// <summary>
        /// GET the versions the server offers
        /// </summary>
        /// <param name="baseUri">XSI base uri</param>
        /// <param name="userId">ID of the user (not part of the path)</param>
        /// <returns><see cref="RequestPayload"/></returns>
        internal static RequestPayload GetVersions(string baseUri, string userId)
        {
            // The HTTP side asks for "v2.0" below its actions path; the other builders add their
            // user paths where "v2.0/" stands there, so this is the base uri itself.
            return new RequestPayload
            {
                uri = $"/{baseUri}",
                method = UriPayload.Methods.Get,
                @params = UriPayload.Params.Json
            };
        }

        /// <summary>
        /// GET the active calls of a user
        /// </summary>
        /// <param name="baseUri">XSI base uri</param>
        /// <param name="userId">ID of the user</param>
        /// <returns><see cref="RequestPayload"/></returns>
        internal static RequestPayload GetCalls(string baseUri, string userId)
        {
            return new RequestPayload
            {
                uri = $"/{baseUri}/user/{userId}/calls",
                method = UriPayload.Methods.Get,
                @params = UriPayload.Params.Json
            };
        }

        /// <summary>
        /// GET the access devices of a user
        /// </summary>
        /// <param name="baseUri">XSI base uri</param>
        /// <param name="userId">ID of the user</param>
        /// <returns><see cref="RequestPayload"/></returns>
        internal static RequestPayload GetDeviceProfile(string baseUri, string userId)
        {
            return new RequestPayload
            {
                uri = $"/{baseUri}/user/{userId}/profile/device",
                method = UriPayload.Methods.Get,
                @params = UriPayload.Params.Json
            };
        }

        /// <summary>
        /// GET the call logs of a user: placed, received and missed
        /// </summary>
        /// <param name="baseUri">XSI base uri</param>
        /// <param name="userId">ID of the user</param>
        /// <returns><see cref="RequestPayload"/></returns>
        internal static RequestPayload GetCallLogs(string baseUri, string userId)
        {
            return new RequestPayload
            {
                uri = $"/{baseUri}/user/{userId}/log?type=1",
                method = UriPayload.Methods.Get,
                @params = UriPayload.Params.Json
            };
        }

        /// <summary>
        /// GET the profile of a user
        /// </summary>
        /// <param name="baseUri">XSI base uri</param>
        /// <param name="userId">ID of the user</param>
        /// <returns><see cref="RequestPayload"/></returns>
        internal static RequestPayload GetProfile(string baseUri, string userId)
        {
            return new RequestPayload
            {
                uri = $"/{baseUri}/user/{userId}/profile",
                method = UriPayload.Methods.Get,
                @params = UriPayload.Params.Json
            };
        }

        #endregion
    }
}
