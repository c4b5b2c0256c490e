/*
 * Keeps one TCP connection to an Xsi CTI server, optionally over TLS, and carries many
 * request/response exchanges over it. Each outgoing request gets a new GUID requestId, and its
 * TaskCompletionSource is stored in the requests dictionary before the XML is written under
 * sendLock. A listen task reads the stream and feeds the text into a continuous XML reader. The
 * dispatcher then routes each complete document to the keep-alive, response or event handler, and
 * HandleResponse completes the pending request whose requestId matches. ConnectAsync must run
 * before any request. Static helpers resolve SRV records and parse the server URL so FromBranding
 * can try candidate hosts in order.
 */
using Device.Xsi.Client.Cti.Exceptions;
using Device.Xsi.Client.EventArgs;
using Device.Xsi.Client.Helpers;
using dg;
using Nito.AsyncEx;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;
using UC.Common;
using UC.Common.Branding;
using UC.Common.Exceptions;
using UC.Common.Extensions;
using UC.Common.Misc;
using UC.Common.Networking;

namespace Device.Xsi.Client.Cti
{
	public partial class XsiCtiClient : IDisposable
	{
		/// <summary>
		/// Milliseconds Request waits, through GetResultWithin, for the Response that carries its
		/// requestId.
		/// </summary>
		public const int WaitTimeout = 5000;

		/// <summary>
		/// ParseUrl falls back to this port or DefaultSecurePort only when neither
		/// UcEnvironment.Port nor an explicit URL port applies; TLS configuration selects which
		/// one.
		/// </summary>
		public const int DefaultPort = 8011;

		public const int DefaultSecurePort = 8012;

		/// <summary>
		/// ParseUrl takes uri.Port only when this pattern matches the raw URL; otherwise it uses
		/// the default ports.
		/// </summary>
		public static readonly Regex UrlWithPort = new Regex(gd.Cd());

		/// <summary>
		/// Pending requests keyed by requestId: StartRequest adds an entry and HandleResponse
		/// removes and completes it. Callers and the receive path touch it from different threads,
		/// so it must be concurrent.
		/// </summary>
		private readonly ConcurrentDictionary<string, TaskCompletionSource<Response>> requests = new ConcurrentDictionary<string, TaskCompletionSource<Response>>();

		/// <summary>
		/// Builds up received text across reads and yields each XML document once it is complete,
		/// so a document split over several 1024-byte reads is still parsed whole. ConnectAsync
		/// resets it to drop partial text left from an earlier connection.
		/// </summary>
		private readonly ContinuousXmlReader reader = new ContinuousXmlReader(false);

		/// <summary>
		/// Sends each parsed document to the handler registered for its type in the constructor.
		/// </summary>
		private readonly XmlDispatcher dispatcher = new XmlDispatcher();

		/// <summary>
		/// Keeps requests, event acknowledgements and keep-alive replies from interleaving their
		/// bytes on the shared stream.
		/// </summary>
		private readonly AsyncLock sendLock = new AsyncLock();

		private int port = DefaultPort;

		/// <summary>
		/// Random by default, so each client instance starts with distinct ids unless a caller
		/// assigns them.
		/// </summary>
		private string primaryApplicationId = Guid.NewGuid().ToString();

		private string secondaryApplicationId = Guid.NewGuid().ToString();

		/// <summary>
		/// Namespace set passed to every serialization in SendMessage&lt;T&gt;.
		/// </summary>
		private static readonly XmlSerializerNamespaces emptyNamespaces = new XmlSerializerNamespaces(new XmlQualifiedName[1]
		{
			new XmlQualifiedName(gd.CE(), gd.Ce())
		});

		/// <summary>
		/// Decodes received bytes only; outgoing XML and credentials are always encoded as UTF-8.
		/// </summary>
		private static readonly Encoding textEncoding = Encoding.GetEncoding(gd.BO());

		/// <summary>
		/// Guards lastKeepAlive, which is written by ConnectAsync and by the keep-alive handler on
		/// the receive path, and read by other callers.
		/// </summary>
		private readonly object lastKeepAliveLock = new object();

		private DateTime lastKeepAlive = DateTime.MinValue;

		/// <summary>
		/// Suppression counters: while numSends or numReceives is above zero, SendMessage skips
		/// Sent or OnDataReceived skips Received. IncSends floors both counters at zero.
		/// </summary>
		private int numSends;

		private int numReceives;

		public string Host
		{
			get;
			set;
		}

		public int Port
		{
			get
			{
				return port;
			}
			set
			{
				port = value;
			}
		}

		public string PrimaryApplicationId
		{
			get
			{
				return primaryApplicationId;
			}
			set
			{
				primaryApplicationId = value;
			}
		}

		public string SecondaryApplicationId
		{
			get
			{
				return secondaryApplicationId;
			}
			set
			{
				secondaryApplicationId = value;
			}
		}

		public string Actions
		{
			get;
			set;
		}

		public string Events
		{
			get;
			set;
		}

		public string Username
		{
			get;
			set;
		}

		public string Password
		{
			get;
			set;
		}

		public bool Secure
		{
			get;
			set;
		}

		/// <summary>
		/// Set by ConnectAsync and cleared by Disconnect; SendMessage throws while Stream is null.
		/// </summary>
		public TcpClient TcpClient
		{
			get;
			private set;
		}

		public Stream Stream
		{
			get;
			private set;
		}

		private RunningTask ListenTask
		{
			get;
			set;
		}

		public event EventHandler<CtiDataEventArgs> Sent;

		/// <summary>
		/// Raised with each raw read chunk before XML parsing, so one chunk may hold part of a
		/// document or several documents.
		/// </summary>
		public event EventHandler<CtiDataEventArgs> Received;

		/// <summary>
		/// Invoked from the receive path for every subscription event, after its acknowledgement
		/// has been queued.
		/// </summary>
		public Action<SubscriptionEvent> OnSubscription
		{
			get;
			set;
		}

		/// <summary>
		/// Invoked for a channel-terminated event; no acknowledgement is sent for it.
		/// </summary>
		public Action<ChannelTerminatedEvent> OnChannelTerminated
		{
			get;
			set;
		}

		/// <summary>
		/// Registering handlers here means the dispatcher can route documents as soon as
		/// ConnectAsync starts listening.
		/// </summary>
		public XsiCtiClient()
		{
			dispatcher.RegisterHandler<keepalive>(HandleKeepAlive);
			dispatcher.RegisterHandler<Response>(HandleResponse);
			dispatcher.RegisterHandler<Event>(HandleEvent);
		}

		/// <summary>
		/// Queries SRV records for lookup, using the branding DNS server on port 53 when one is set
		/// and the resolver's default otherwise. Targets are sorted by ascending priority, then
		/// weight, with a fixed suffix stripped case-insensitively. Example: (5,50,C), (10,5,B),
		/// (10,1,A) gives [C, A, B]. With resolveIp, each target is replaced by all of its A
		/// addresses, and a target without any contributes nothing. Returns null when the SRV query
		/// reports an error or finds no records.
		/// </summary>
		public static async Task<string[]> ResolveDns(string lookup, bool resolveIp = false)
		{
			string dnsServer = Branding.Current.GetString(gd.cQ());
			Heijden.Dns.Portable.Resolver resolver = StringExtensions.IsNullOrEmpty(dnsServer) ? new Heijden.Dns.Portable.Resolver() : new Heijden.Dns.Portable.Resolver(dnsServer, 53);
			Heijden.DNS.Response response = await resolver.Query(lookup, Heijden.DNS.QType.SRV, Heijden.DNS.QClass.IN);
			if (StringExtensions.IsNullOrEmpty(response.Error) && response.RecordsSRV.Any())
			{
				List<string> list = new List<string>();
				foreach (string item in from n in response.RecordsSRV
				orderby n.PRIORITY, n.WEIGHT
				select n.TARGET.StripSuffix(gd.cP(), StringComparison.OrdinalIgnoreCase))
				{
					if (resolveIp)
					{
						Heijden.DNS.Response addressResponse = await resolver.Query(item, Heijden.DNS.QType.A, Heijden.DNS.QClass.IN);
						if (StringExtensions.IsNullOrEmpty(addressResponse.Error) && addressResponse.RecordsA.Any())
						{
							list.AddRange(from n in addressResponse.RecordsA
							select n.Address.ToString());
						}
					}
					else
					{
						list.Add(item.ToString());
					}
				}
				return list.ToArray();
			}
			return null;
		}

		/// <summary>
		/// Actions is the URL path with a fixed prefix removed, or a fixed default when that leaves
		/// it empty; events is derived from actions by a text replacement. TLS comes from branding,
		/// not from the URL scheme. Port precedence is UcEnvironment.Port, then an explicit URL
		/// port, then 8012 for TLS or 8011 without. Example: a URL with no port and CtiTls on gives
		/// 8012.
		/// </summary>
		public static void ParseUrl(string url, out string host, out int port, out bool isSecure, out string actions, out string events)
		{
			Uri uri = new Uri(url);
			actions = uri.AbsolutePath.StripPrefix(gd.ai(), StringComparison.OrdinalIgnoreCase);
			if (string.IsNullOrEmpty(actions))
			{
				actions = gd.BV();
			}
			events = actions.Replace(gd.Bv(), gd.BW());
			isSecure = Branding.Xsi.CtiTls.Value;
			host = uri.Host;
			port = UcEnvironment.Port ?? (UrlWithPort.IsMatch(url) ? uri.Port : (isSecure ? DefaultSecurePort : DefaultPort));
		}

		/// <summary>
		/// Builds and connects a client for each candidate host in order and returns the first that
		/// connects. A failing candidate is disposed and skipped; InvalidOperationException is
		/// thrown when none succeed. All candidates share the port, paths and TLS setting parsed
		/// from server.
		/// </summary>
		public static async Task<XsiCtiClient> FromBranding(string user, string password, string server)
		{
			ParseUrl(server, out string host, out int port, out bool isSecure, out string actions, out string events);
			string[] hosts = new string[1]
			{
				host
			};
			// SRV results replace the parsed host only when the lookup returns at least one name;
			// they are host names, because resolveIp stays false.
			if (!StringExtensions.IsNullOrEmpty(Branding.Xsi.ServerLookup.Value))
			{
				string[] resolvedHosts = await ResolveDns(Branding.Xsi.ServerLookup.Value);
				if (resolvedHosts != null && resolvedHosts.Length != 0)
				{
					hosts = resolvedHosts;
				}
			}
			foreach (string candidateHost in hosts)
			{
				XsiCtiClient xsiCtiClient = null;
				try
				{
					xsiCtiClient = new XsiCtiClient
					{
						Host = candidateHost,
						Port = port,
						Username = user,
						Password = password,
						Actions = actions,
						Events = events,
						Secure = isSecure
					};
					await xsiCtiClient.ConnectAsync();
					return xsiCtiClient;
				}
				catch
				{
					// Releases whatever the failed ConnectAsync left open before the next host is
					// tried.
					xsiCtiClient?.Dispose();
					continue;
				}
			}
			throw new InvalidOperationException(gd.cp());
		}

		public Task SavePersonalRecord(Personal p, CancellationToken ct = default(CancellationToken))
		{
			return Request(XsiRequest.PostPersonalRecord(Actions, Username, p), ct);
		}

		public Task DeletePersonalRecord(string id, CancellationToken ct = default(CancellationToken))
		{
			return Request(XsiRequest.DeletePersonalRecord(Actions, Username, id), ct);
		}

		public Task SetPreferredEndpoint(string lineId = null, CancellationToken ct = default(CancellationToken))
		{
			return Request(XsiRequest.PutDeviceSelectionPreference(Actions, Username, lineId), ct);
		}

		public Task SetDispositionCode(string outcome, string callId, CancellationToken ct = default(CancellationToken))
		{
			return Request(XsiRequest.PutDispositionCode(Actions, Username, outcome, callId), ct);
		}

		public Task<Supervisors> GetSupervisors(CancellationToken ct = default(CancellationToken))
		{
			return Request<Supervisors>(XsiRequest.GetSupervisors(Actions, Username), ct);
		}

		public Task<ACDAgentUnavailableCodes> GetEnterpriseUnavailableCodes(string groupId, string serviceProviderId, CancellationToken ct = default(CancellationToken))
		{
			return Request<ACDAgentUnavailableCodes>(XsiRequest.GetEnterpriseUnavailableCodes(Actions, groupId, serviceProviderId), ct);
		}

		public Task<ACDAgentUnavailableCodes> GetServiceProviderUnavailableCodes(string groupId, string serviceProviderId, CancellationToken ct = default(CancellationToken))
		{
			return Request<ACDAgentUnavailableCodes>(XsiRequest.GetServiceProviderUnavailableCodes(Actions, groupId, serviceProviderId), ct);
		}

		public Task<ACDCallDispostionCodes> GetDispositionCodes(string userId, CancellationToken ct = default(CancellationToken))
		{
			return Request<ACDCallDispostionCodes>(XsiRequest.GetDispositionCodes(Actions, userId), ct);
		}

		public Task ChangePassword(string oldPassword, string newPassword, CancellationToken ct = default(CancellationToken))
		{
			return Request(XsiRequest.PutPortalPassword(Actions, Username, oldPassword, newPassword), ct);
		}

		public Task<ACDDNIS> GetAcdDnis(string userId, CancellationToken ct = default(CancellationToken))
		{
			return Request<ACDDNIS>(XsiRequest.GetAcdDnis(Actions, userId), ct);
		}

		public Task RequestAssistance(CancellationToken ct = default(CancellationToken))
		{
			return Request(XsiRequest.EscalateToSupervisor(Actions, Username), ct);
		}

		public Task<object> FetchService(string name, Type responseType, CancellationToken ct = default(CancellationToken))
		{
			return Request(XsiRequest.GetServices(Actions, Username, name), responseType, ct);
		}

		public Task DeleteService(string name, CancellationToken ct = default(CancellationToken))
		{
			return Request(XsiRequest.DeleteAction(Actions, Username, name), ct);
		}

		public Task AddService(string name, object payload, CancellationToken ct = default(CancellationToken))
		{
			return Request(XsiRequest.PostActionWithPayload(Actions, Username, name, payload), ct);
		}

		public Task UpdateService(string name, object payload, CancellationToken ct = default(CancellationToken))
		{
			return Request(XsiRequest.PutActionWithPayload(Actions, Username, name, payload), ct);
		}

		public Task<Services> GetServices(CancellationToken ct = default(CancellationToken))
		{
			return Request<Services>(XsiRequest.GetServices(Actions, Username, null), ct);
		}

		public Task<Versions> GetVersions(CancellationToken ct = default(CancellationToken))
		{
			return Request<Versions>(XsiRequest.GetVersions(Actions, Username), ct);
		}

		public Task<Calls> GetCalls(string userId, CancellationToken ct = default(CancellationToken))
		{
			return Request<Calls>(XsiRequest.GetCalls(Actions, userId), ct);
		}

		/// <summary>
		/// IncSends(true, false) leaves numSends at its zero floor and raises numReceives to 1.
		/// Received is therefore suppressed for everything read during this request, including the
		/// profile itself, while Sent still fires. The finally block brings numReceives back down
		/// even when the request throws.
		/// </summary>
		public async Task<AccessDevices1> GetDeviceProfile(CancellationToken ct = default(CancellationToken))
		{
			try
			{
				IncSends(true, false);
				return await Request<AccessDevices1>(XsiRequest.GetDeviceProfile(Actions, Username), ct);
			}
			finally
			{
				IncSends(true, true);
			}
		}

		public Task<Response> PostBusyLampField(BusyLampField blf, CancellationToken ct)
		{
			return Request(XsiRequest.PutBlfStatus(Actions, Username, blf), ct);
		}

		public Task<BusyLampField> GetBusyLampField(CancellationToken ct)
		{
			return Request<BusyLampField>(XsiRequest.GetBlfStatus(Actions, Username), ct);
		}

		public Task<CallLogs> GetCallLogs(CancellationToken ct = default(CancellationToken))
		{
			return Request<CallLogs>(XsiRequest.GetCallLogs(Actions, Username), ct);
		}

		/// <summary>
		/// startZeroBased and count page through the directory and are passed unchanged to
		/// XsiRequest.GetDirectories. The five directory methods differ only in the fixed directory
		/// name and the result type.
		/// </summary>
		public Task<Personal> GetPersonalDirectories(CancellationToken ct, int startZeroBased = 0, int count = 1000, Dictionary<string, string> extras = null)
		{
			return Request<Personal>(XsiRequest.GetDirectories(Actions, Username, gd.bB(), startZeroBased, count, extras), ct);
		}

		public Task<EnterpriseCommon> GetEnterpriseCommonDirectories(CancellationToken ct, int startZeroBased = 0, int count = 1000, Dictionary<string, string> extras = null)
		{
			return Request<EnterpriseCommon>(XsiRequest.GetDirectories(Actions, Username, gd.bb(), startZeroBased, count, extras), ct);
		}

		public Task<GroupCommon> GetGroupCommonDirectories(CancellationToken ct, int startZeroBased = 0, int count = 1000, Dictionary<string, string> extras = null)
		{
			return Request<GroupCommon>(XsiRequest.GetDirectories(Actions, Username, gd.bC(), startZeroBased, count, extras), ct);
		}

		public Task<Enterprise> GetEnterpriseDirectories(CancellationToken ct, int startZeroBased = 0, int count = 1000, Dictionary<string, string> extras = null)
		{
			return Request<Enterprise>(XsiRequest.GetDirectories(Actions, Username, gd.bc(), startZeroBased, count, extras), ct);
		}

		public Task<Group> GetGroupDirectories(CancellationToken ct, int startZeroBased = 0, int count = 1000, Dictionary<string, string> extras = null)
		{
			return Request<Group>(XsiRequest.GetDirectories(Actions, Username, gd.bD(), startZeroBased, count, extras), ct);
		}

		public Task<Response> HoldCall(string callId, CancellationToken ct = default(CancellationToken))
		{
			return Request(XsiRequest.Hold(Actions, Username, callId), ct);
		}

		public Task<Response> PauseRecording(string callId, CancellationToken ct = default(CancellationToken))
		{
			return Request(XsiRequest.PauseCallRecording(Actions, Username, callId), ct);
		}

		public Task<Response> ResumeRecording(string callId, CancellationToken ct = default(CancellationToken))
		{
			return Request(XsiRequest.ResumeCallRecording(Actions, Username, callId), ct);
		}

		public Task<Response> ReleaseCall(string callId, CancellationToken ct = default(CancellationToken))
		{
			return Request(XsiRequest.ReleaseCall(Actions, Username, callId), ct);
		}

		public Task<CallStartInfo> Dial(string address, string location, string locationAddress, string origin, CancellationToken ct = default(CancellationToken))
		{
			return Request<CallStartInfo>(XsiRequest.Dial(Actions, Username, address, location, locationAddress, origin), ct);
		}

		public Task<Profile> GetProfile(CancellationToken ct = default(CancellationToken))
		{
			return Request<Profile>(XsiRequest.GetProfile(Actions, Username), ct);
		}

		public Task<Response> Talk(string callId, CancellationToken ct = default(CancellationToken))
		{
			return Request(XsiRequest.Talk(Actions, Username, callId), ct);
		}

		public Task<Response> Conference(string heldCallId, string consultCallId, CancellationToken ct = default(CancellationToken))
		{
			return Request(XsiRequest.ConferenceCalls(Actions, Username, heldCallId, consultCallId), ct);
		}

		public Task<Response> ConsultTransfer(string heldCallId, string consultCallId, CancellationToken ct = default(CancellationToken))
		{
			return Request(XsiRequest.ConsultativeTransfer(Actions, Username, heldCallId, consultCallId), ct);
		}

		public Task<Response> BlindTransfer(string callId, string address, CancellationToken ct = default(CancellationToken))
		{
			return Request(XsiRequest.BlindTransfer(Actions, Username, callId, address), ct);
		}

		public Task<Response> TransmitDtmf(string callId, string digits, CancellationToken ct = default(CancellationToken))
		{
			return Request(XsiRequest.TransmitDTMF(Actions, Username, callId, digits), ct);
		}

		public Task<CallStartInfo> DirectedCallPickup(string address, CancellationToken ct = default(CancellationToken))
		{
			return Request<CallStartInfo>(XsiRequest.DirectedCallPickup(Actions, Username, address), ct);
		}

		/// <summary>
		/// Channel requests use the Events path rather than Actions. The server's Channel reply is
		/// wrapped with this client and channelSetId into an XsiCtiChannel.
		/// </summary>
		public async Task<XsiCtiChannel> AddChannelAsync(string channelSetId, CancellationToken ct = default(CancellationToken), int expires = 660)
		{
			return new XsiCtiChannel(this, channelSetId, await Request<Channel>(XsiRequest.AddChannel(Events, channelSetId, expires, 100, 1), ct));
		}

		public Task CallCenterRequest(CallCenter cc, CancellationToken ct = default(CancellationToken))
		{
			return Request(XsiRequest.PutAgentState(Actions, Username, cc), ct);
		}

		/// <summary>
		/// The reader is reset before connecting so stale partial text cannot merge with the new
		/// stream. LastKeepAlive is set after listening starts, so keep-alive age is measured from
		/// the connection rather than from DateTime.MinValue.
		/// </summary>
		public async Task ConnectAsync()
		{
			reader.Reset();
			Tuple<TcpClient, Stream> tuple = await TcpClientFactory.Default.Connect(Host, Port, TimeSpan.FromMilliseconds(5000.0), Secure);
			TcpClient = tuple.Item1;
			Stream = tuple.Item2;
			ListenTask = RunningTask.Start(Listen, (string)null);
			LastKeepAlive = DateTime.Now;
		}

		/// <summary>
		/// Cancels the listen task and waits for it before disposing the stream underneath it.
		/// Exceptions from cancellation are swallowed. The finally block always nulls Stream, so
		/// later sends throw InvalidOperationException instead of writing to a disposed stream.
		/// </summary>
		public async Task Disconnect()
		{
			try
			{
				if (ListenTask != null)
				{
					await ListenTask.CancelAndWait(true);
					ListenTask.Dispose();
					ListenTask = null;
				}
			}
			catch
			{
			}
			finally
			{
				Stream?.Dispose();
				TcpClient?.Dispose();
				Stream = null;
				TcpClient = null;
			}
		}

		public DateTime LastKeepAlive
		{
			get
			{
				lock (lastKeepAliveLock)
				{
					return lastKeepAlive;
				}
			}
			set
			{
				lock (lastKeepAliveLock)
				{
					lastKeepAlive = value;
				}
			}
		}

		/// <summary>
		/// Deserializes the response body into typeOfResult, or returns that type's default value
		/// when the response has no body.
		/// </summary>
		internal async Task<object> Request(RequestPayload request, Type typeOfResult, CancellationToken ct)
		{
			XmlElement item = (XmlElement)(await Request(request, ct)).Item;
			return (item != null) ? item.Deserialize(typeOfResult) : typeOfResult.GetDefaultValue();
		}

		/// <summary>
		/// The completion source is registered before the message is sent, so a fast reply cannot
		/// arrive before its entry exists. RunContinuationsAsynchronously keeps the awaiting
		/// caller's code from running inline inside SetResult on the receive path. Every request
		/// carries the credentials.
		/// </summary>
		internal async Task<TaskCompletionSource<Response>> StartRequest(RequestPayload request)
		{
			string requestId = Guid.NewGuid().ToString();
			Request item = new Request
			{
				requestId = requestId,
				ItemElementName = ItemChoiceType.credentials,
				Item = GetCredentialsBytes(),
				Item1 = request.ToXmlElement()
			};
			TaskCompletionSource<Response> bodyTcs = new TaskCompletionSource<Response>(TaskCreationOptions.RunContinuationsAsynchronously);
			requests.TryAdd(requestId, bodyTcs);
			await SendMessage(item);
			return bodyTcs;
		}

		/// <summary>
		/// A true flag decrements its counter, floored at zero, and a false flag increments it.
		/// Example: from (0,0), the call (true,false) gives (0,1), and (true,true) then gives
		/// (0,0).
		/// </summary>
		private void IncSends(bool decrementSends = true, bool decrementReceives = true)
		{
			if (decrementSends)
			{
				numSends = Math.Max(0, numSends - 1);
			}
			else
			{
				numSends++;
			}
			if (decrementReceives)
			{
				numReceives = Math.Max(0, numReceives - 1);
			}
			else
			{
				numReceives++;
			}
		}

		/// <summary>
		/// True when no suppression is active for sends; MaybeRaiseReceive is the same check for
		/// receives.
		/// </summary>
		private bool MaybeRaiseSent()
		{
			return numSends <= 0;
		}

		private bool MaybeRaiseReceive()
		{
			return numReceives <= 0;
		}

		/// <summary>
		/// Waits up to WaitTimeout for the reply. A failing 4xx reply with a body is turned into a
		/// UserFriendlyException built from ErrorInfo: the trimmed summary plus the formatted
		/// errorCode, with a fixed message for errorCode 4477. A 4xx reply without a body throws
		/// AuthoritiveFailureException, typed InvalidCredentials for 401 and Unknown otherwise. Any
		/// other failing status throws BadStatusCodeException. Example: 401 with no body gives
		/// InvalidCredentials, and 503 gives BadStatusCodeException(503).
		/// </summary>
		internal async Task<Response> Request(RequestPayload request, CancellationToken ct)
		{
			TaskCompletionSource<Response> bodyTcs = await StartRequest(request);
			Response response = await UC.Common.Extensions.TaskExtensions.GetResultWithin(bodyTcs.Task, WaitTimeout, ct);
			if (!response.Succeded)
			{
				if (400 <= response.statusCode && response.statusCode < 500)
				{
					if (response.Item != null)
					{
						ErrorInfo errorInfo = ((XmlElement)response.Item).Deserialize<ErrorInfo>();
						string message = errorInfo.summary.SafeTrim() + string.Format(gd.cN(), errorInfo.errorCode);
						if (errorInfo.errorCode == 4477)
						{
							message = gd.cn();
						}
						throw new UserFriendlyException(message, new XsiException(errorInfo))
						{
							Title = gd.co()
						};
					}
					throw new AuthoritiveFailureException((response.statusCode == 401) ? AuthoritiveFailureException.FailureType.InvalidCredentials : AuthoritiveFailureException.FailureType.Unknown, null);
				}
				throw new BadStatusCodeException(response.statusCode);
			}
			return response;
		}

		private Task SendMessage<T>(T request)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(ObjectExtensions.SerializeToXml(request, emptyNamespaces));
			return SendMessage(bytes);
		}

		/// <summary>
		/// Sent is raised after the lock is released, with exactly the bytes written.
		/// </summary>
		private async Task SendMessage(byte[] message)
		{
			using (await sendLock.LockAsync())
			{
				if (Stream == null)
				{
					throw new InvalidOperationException(gd.cq());
				}
				await Stream.WriteAsync(message, 0, message.Length);
			}
			if (MaybeRaiseSent())
			{
				this.Sent?.Invoke(this, new CtiDataEventArgs(message));
			}
		}

		/// <summary>
		/// The username and password are joined by a fixed separator and encoded as UTF-8.
		/// </summary>
		private byte[] GetCredentialsBytes()
		{
			return Encoding.UTF8.GetBytes(Username + gd.Bn() + Password);
		}

		/// <summary>
		/// Reads in 1024-byte buffers until ct is cancelled, handing each read to OnDataReceived.
		/// </summary>
		private Task Listen(CancellationToken ct)
		{
			return Stream.ReadForeverAsync(ct, OnDataReceived, 1024);
		}

		private async Task OnDataReceived(byte[] data, int count)
		{
			// Copying exactly count bytes means subscribers and the decoder see only this read's
			// bytes, not the unused tail of the buffer.
			byte[] chunk = new byte[count];
			Array.Copy(data, chunk, count);
			if (MaybeRaiseReceive())
			{
				this.Received?.Invoke(this, new CtiDataEventArgs(chunk));
			}
			string text = textEncoding.GetString(chunk);
			foreach (XmlDocument document in reader.Append(text))
			{
				dispatcher.DispatchDocument(document);
			}
		}

		/// <summary>
		/// A channel-terminated event only reaches OnChannelTerminated. A subscription event is
		/// acknowledged on the thread pool with its eventID, status 200 and the event's requestId,
		/// and OnSubscription runs without waiting for that send. Other event types are ignored.
		/// </summary>
		private void HandleEvent(Event e)
		{
			BaseEvent baseEvent = ((XmlElement)e.Item).Deserialize<BaseEvent>();
			ChannelTerminatedEvent channelTerminatedEvent = baseEvent as ChannelTerminatedEvent;
			if (channelTerminatedEvent != null)
			{
				this.OnChannelTerminated?.Invoke(channelTerminatedEvent);
				return;
			}
			SubscriptionEvent subscription = baseEvent as SubscriptionEvent;
			if (subscription != null)
			{
				Task.Run(async delegate
				{
					EventResponse request = new EventResponse
					{
						requestId = e.requestId,
						Item = ObjectExtensions.ToXmlElement(new EventResponse1
						{
							eventID = subscription.eventID,
							statusCode = 200,
							reason = gd.DQ()
						})
					};
					await SendMessage(request);
				});
				this.OnSubscription?.Invoke(subscription);
			}
		}

		/// <summary>
		/// A response with no pending entry is dropped. TryRemove completes each request at most
		/// once, even if its requestId arrives twice.
		/// </summary>
		private void HandleResponse(Response response)
		{
			TaskCompletionSource<Response> taskCompletionSource;
			if (requests.TryRemove(response.requestId, out taskCompletionSource))
			{
				taskCompletionSource.SetResult(response);
			}
		}

		/// <summary>
		/// The timestamp is updated at once. The reply echoing the requestId is sent on the thread
		/// pool, so document dispatch does not wait on sendLock.
		/// </summary>
		private void HandleKeepAlive(keepalive keepAlive)
		{
			LastKeepAlive = DateTime.Now;
			Task.Run(delegate
			{
				keepaliveResponse message = new keepaliveResponse
				{
					requestId = keepAlive.requestId
				};
				return SendMessage(message);
			});
		}

		/// <summary>
		/// Releases the socket, stream and listen task synchronously. Unlike Disconnect, it neither
		/// cancels nor waits for the listen task, and it leaves the properties set.
		/// </summary>
		public void Dispose()
		{
			TcpClient?.Dispose();
			Stream?.Dispose();
			ListenTask?.Dispose();
		}
	}
}
