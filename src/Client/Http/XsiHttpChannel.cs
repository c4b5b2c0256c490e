/*
 * Opens a long-lived streaming channel to an event service, parses the XML documents that arrive
 * on it, and raises subscription events. Initialize posts a channel request and starts a read loop
 * that decodes each chunk and feeds it through OnData to the dispatcher. Initialize then waits
 * until the first Channel document has set the id and Ready state, or until the read loop fails.
 * Only after that does it start a periodic heartbeat loop. Both loops record errors and the
 * Faulted state under SyncRoot, and Stop cancels them in that order before Dispose releases the
 * response.
 */
using System;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;
using Device.Xsi.Client.EventArgs;
using UC.Common.Extensions;
using UC.Common.Logging;
using UC.Common.Misc;

namespace Device.Xsi.Client.Http
{
    public class XsiHttpChannel : IDisposable
    {
        private readonly string _channelSetId;
        private readonly XsiHttpClient _xsi;
        /// <summary>
        /// Append on this reader returns the documents that each appended chunk makes available,
        /// and OnData dispatches them one by one.
        /// </summary>
        private readonly ContinuousXmlReader _reader = new ContinuousXmlReader(false);
        private readonly XmlDispatcher _dispatcher = new XmlDispatcher();
        private readonly object _syncRoot = new object();
        private string _id;
        private Exception _error;
        private EventHandler _stateChanged;
        public Action<SubscriptionEvent> OnSubscription;
        public AsyncErrorHandler ErrorHandler;
        private HttpResponseMessage _connection;
        private DateTime _lastHeartBeatTime = DateTime.MinValue;
        private RunningTask _mainLoop;
        /// <summary>
        /// Completed by HandleChannelOpen once the server reports a channel id, or faulted by the
        /// read loop, which releases the await in Initialize.
        /// </summary>
        private TaskCompletionSource<bool> _channelCreationTcs;
        public const int BufferSize = 4096;
        private int _heartbeatTimeout = 10 * 1000;
        private ChannelState _state;
        private RunningTask _heartbeatRunningTask;

        public XsiHttpChannel(string channelSetId, XsiHttpClient xsi)
        {
            _xsi = xsi;
            _channelSetId = channelSetId;

            _dispatcher.RegisterHandler<Channel>(HandleChannelOpen);
            _dispatcher.RegisterHandler<BaseEvent>(HandleChannelEvent);
            _dispatcher.RegisterHandler<ChannelHeartBeat>(Handle);
            // Documents with no registered handler are dropped silently.
            _dispatcher.Fallback = x => { };
        }

        public string ChannelSetId => _channelSetId;
        public XsiHttpClient XsiHttpClient => _xsi;

        public string Id
        {
            get => _id;
            set => _id = value;
        }

        public object SyncRoot => _syncRoot;
        public DateTime LastHeartBeatTime { get => _lastHeartBeatTime; private set => _lastHeartBeatTime = value; }
        public Exception Error { get => _error; private set => _error = value; }

        public int HeartbeatTimeout { get => _heartbeatTimeout; set => _heartbeatTimeout = value; }

        public ChannelState State
        {
            get => _state;
            // StateChanged fires only on a real change, and it runs on the thread that sets the
            // state, which on the handler and loop paths is still inside the SyncRoot lock.
            private set
            {
                if (_state != value)
                {
                    _state = value;
                    _stateChanged?.Invoke(this, System.EventArgs.Empty);
                }
            }
        }

        public event EventHandler StateChanged
        {
            // Lock-free subscribe: if another thread swaps the delegate between the read and the
            // CompareExchange, the loop retries with the newer value, so no handler is lost.
            add
            {
                EventHandler handler, handler1;
                do
                {
                    handler = _stateChanged;
                    handler1 = (EventHandler)Delegate.Combine(handler, value);
                }
                while (Interlocked.CompareExchange(ref _stateChanged, handler1, handler) != handler);
            }
            remove
            {
                EventHandler handler, handler1;
                do
                {
                    handler = _stateChanged;
                    handler1 = (EventHandler)Delegate.Remove(handler, value);
                }
                while (Interlocked.CompareExchange(ref _stateChanged, handler1, handler) != handler);
            }
        }

        /// <summary>
        /// The heartbeat stops before the read loop, and errors from cancellation are swallowed.
        /// Each task is disposed and nulled in finally, so calling Stop twice is harmless.
        /// </summary>
        public async Task Stop()
        {
            if (_heartbeatRunningTask != null)
            {
                try { await _heartbeatRunningTask.CancelAndWait(); }
                catch { /* ignore */ }
                finally
                {
                    _heartbeatRunningTask.Dispose();
                    _heartbeatRunningTask = null;
                }
            }
            if (_mainLoop != null)
            {
                try { await _mainLoop.CancelAndWait(); }
                catch { /* ignore */ }
                finally
                {
                    _mainLoop.Dispose();
                    _mainLoop = null;
                }
            }
        }

        public async Task Initialize(TimeSpan heartbeatInterval)
        {
            State = ChannelState.Initializing;
            // Each Specified flag must be true, or XmlSerializer leaves the matching optional
            // value out of the request.
            var channelRequest = new Channel
            {
                channelSetId = ChannelSetId,
                priority = 1,
                prioritySpecified = true,
                weight = 100,
                weightSpecified = true,
                expires = 3600,
                expiresSpecified = true
            };

            // The response is kept open, and its body is the event stream that the main loop reads
            // until it is cancelled or fails.
            _connection = await XsiHttpClient.StreamingRequestAsync(
                                HttpMethod.Post,
                                XsiHttpClient.Events,
                                "channel",
                                channelRequest.SerializeToXml());

            // Continuations run asynchronously, so the rest of Initialize, including starting the
            // heartbeat, does not run inline inside HandleChannelOpen on the read loop.
            _channelCreationTcs = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            _mainLoop = RunningTask.Start(async cancelToken =>
            {
                try
                {
                    var buffer = new byte[XsiHttpChannel.BufferSize];
                    var decoder = Encoding.UTF8.GetDecoder();
                    // Sized by GetMaxCharCount, so one full buffer plus any character carried over
                    // from the previous read always fits.
                    var chars = new char[Encoding.UTF8.GetMaxCharCount(XsiHttpChannel.BufferSize)];
                    var completion = cancelToken.WhenCanceled();
                    var stream = await _connection.Content.ReadAsStreamAsync();
                    while (true)
                    {
                        try
                        {
                            var readingTask = stream.ReadAsync(buffer, 0, buffer.Length, cancelToken);
                            // Racing the read against the cancellation task lets Stop end the loop
                            // even if ReadAsync does not react to the token.
                            var task = await Task.WhenAny(completion, readingTask);
                            if (task == completion)
                                return;
                            // The read task has already completed here, and if it faulted, Result
                            // throws into the catch below.
                            int read = readingTask.Result;
                            // A zero-byte read means the server closed the stream. This faults the
                            // channel like any other read error.
                            if (read == 0)
                                throw new Exception("Channel closed by the server");
                            // The decoder keeps the first bytes of a multi-byte UTF-8 character
                            // split across two reads until the rest arrives.
                            var text = new string(chars, 0, decoder.GetChars(buffer, 0, read, chars, 0));
                            var receivedMessage = await _connection.Print(false);
                            // Each chunk is reported to the client's response listeners, together
                            // with the text Print gives for the response.
                            _xsi.OnResponseReceived(new HttpDataEventArgs($"{receivedMessage}{Environment.NewLine}{text}"));
                            if (!OnData(text))
                            {
                                break;
                            }
                        }
                        catch
                        {
                            // During cancellation, any error just ends the loop quietly. Otherwise
                            // it reaches the outer handler, which faults the channel.
                            if (cancelToken.IsCancellationRequested)
                            {
                                break;
                            }
                            else
                            {
                                throw;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // TrySetException makes Initialize throw if the stream fails before the
                    // channel opened, and it does nothing if creation already succeeded.
                    _channelCreationTcs.TrySetException(ex);
                    lock (SyncRoot)
                    {
                        Error = ex;
                        State = ChannelState.Faulted;
                    }
                    Logger.Debug($"{this.VerboseDescription()}: {ex.Message}{Environment.NewLine}Aborting channel operation");
                    throw;
                }
                Logger.Debug($"{this.VerboseDescription()}: Channel read loop completed");
            });

            // Initialize does not return until the first Channel document is handled or the read
            // loop fails.
            await _channelCreationTcs.Task;

            _heartbeatRunningTask = RunningTask.Start(async cancelToken =>
            {
                while (!cancelToken.IsCancellationRequested)
                {
                    try
                    {
                        Logger.Debug($"{this.VerboseDescription()}: Sending Heartbeat Channel Request");
                        // A failed heartbeat gets one immediate retry, and a second failure falls
                        // to the outer catch and faults the channel.
                        bool failed = false;
                        try
                        {
                            await SendHeartbeatRequest();
                        }
                        catch
                        {
                            failed = true;
                        }
                        if (failed)
                        {
                            Logger.Debug($"{this.VerboseDescription()}: Sending Periodic Heartbeat Channel Request");
                            await SendHeartbeatRequest();
                        }

                        Logger.Debug($"{this.VerboseDescription()}: Waiting for next heartbeat");
                        // Cancelling during the delay throws, and the catch turns that into a
                        // normal exit from the loop.
                        await Task.Delay(heartbeatInterval, cancelToken);
                    }
                    catch (Exception ex)
                    {
                        if (cancelToken.IsCancellationRequested)
                            break;

                        lock (SyncRoot)
                        {
                            Error = ex;
                            State = ChannelState.Faulted;
                        }

                        Logger.Debug($"{this.VerboseDescription()}: Aborting heartbeat operation with: {ex.Message}{Environment.NewLine}");
                        throw;
                    }
                    Logger.Debug($"{this.VerboseDescription()}: Completed one heartbeat cycle");
                }
            });
        }

        private Task SendHeartbeatRequest()
        {
            Logger.Trace();
            // Before the channel is Ready, or after it has faulted, no request is sent and the
            // heartbeat counts as successful.
            if (State != ChannelState.Ready)
            {
                return Task.CompletedTask;
            }

            return this.XsiHttpClient.RequestAsync(HttpMethod.Put, this.XsiHttpClient.Events, $"channel/{Id}/heartbeat");
        }

        /// <summary>
        /// Renews an existing subscription with a PUT to its id, marking the target as a user.
        /// Subscribe instead POSTs a new one for a user id and sets no target type.
        /// </summary>
        public Task<Subscription> UpdateSubscription(string subscriptionId, EventPackage eventName, int expires = 3600, bool usePrimaryAppId = true)
        {
            Subscription subscription = new Subscription
            {
                Item = ChannelSetId,
                applicationId = usePrimaryAppId ? this.XsiHttpClient.PrimaryApplicationId : this.XsiHttpClient.SecondaryApplicationId,
                @event = eventName,
                eventSpecified = true,
                targetIdType = EntityType.User,
                targetIdTypeSpecified = true,
                expires = expires,
                expiresSpecified = true
            };
            return this.XsiHttpClient.RequestAsAsync<Subscription, Subscription>(HttpMethod.Put, this.XsiHttpClient.Events, $"subscription/{subscriptionId}", subscription);
        }

        public Task Unsubscribe(string subscriptionId)
        {
            return this.XsiHttpClient.RequestAsync(HttpMethod.Delete, this.XsiHttpClient.Events, $"subscription/{subscriptionId}");
        }

        public Task<Subscription> Subscribe(string userId, EventPackage eventName, int expires = 3600, bool usePrimaryAppId = true)
        {
            Subscription subscription = new Subscription
            {
                Item = ChannelSetId,
                applicationId = usePrimaryAppId ? this.XsiHttpClient.PrimaryApplicationId : this.XsiHttpClient.SecondaryApplicationId,
                @event = eventName,
                eventSpecified = true,
                expires = expires,
                expiresSpecified = true
            };
            return this.XsiHttpClient.RequestAsAsync<Subscription, Subscription>(HttpMethod.Post, this.XsiHttpClient.Events, $"user/{userId}", subscription);
        }

        /// <summary>
        /// The loop continues only while this returns true, and here it always does.
        /// </summary>
        internal bool OnData(string data)
        {
            foreach (var doc in _reader.Append(data))
            {
                _dispatcher.DispatchDocument(doc);
            }
            return true;
        }

        /// <summary>
        /// Only records when the last heartbeat document arrived, in local time, under SyncRoot so
        /// readers see it consistently.
        /// </summary>
        private void Handle(ChannelHeartBeat evt)
        {
            lock (SyncRoot)
            {
                LastHeartBeatTime = DateTime.Now;
            }
        }

        private void HandleChannelEvent(BaseEvent evt)
        {
            // The exception escapes the dispatch call and, unless the loop is being cancelled,
            // faults the channel with the server's reason.
            if (evt is ChannelTerminatedEvent terminated)
            {
                throw new Exception(string.Format("Channel Terminated :{0}", terminated.reason));
            }
            if (evt is SubscriptionEvent subEvent)
            {
                var client = this.XsiHttpClient;
                // The 200 OK acknowledgement for the event id is posted on a separate task that is
                // not awaited, so OnSubscription runs without waiting for it.
                _ = Task.Run(async () =>
                {
                    EventResponse1 resp = new EventResponse1() { eventID = subEvent.eventID, statusCode = 200, reason = "OK" };
                    await client.RequestAsync(
                        HttpMethod.Post,
                        _xsi.Events,
                        "event",
                        resp.SerializeToXml());
                });
                OnSubscription?.Invoke(subEvent);
            }
        }

        private void HandleChannelOpen(Channel open)
        {
            bool id_changed;

            lock (SyncRoot)
            {
                // For example, with Id null and a first document carrying "abc", id_changed is
                // true. That resets the heartbeat time and completes the creation task. A later
                // document with "abc" again only reasserts Ready.
                id_changed = !string.Equals(Id, open.channelId);
                Id = open.channelId;
                State = ChannelState.Ready;
                if (id_changed)
                    LastHeartBeatTime = DateTime.Now;
            }
            // The creation task is completed outside the lock, and TrySetResult ignores repeats.
            if (id_changed)
                _channelCreationTcs?.TrySetResult(true);
        }

#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member
        /// <summary>
        /// Bound to the heartbeat element in the service's XSI namespace, so the dispatcher can map
        /// that document to this type.
        /// </summary>
        [XmlRoot(ElementName = "ChannelHeartBeat", Namespace = "http://schema.broadsoft.com/xsi")]
        public class ChannelHeartBeat
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member
        {
            private string _xmlns;

            [XmlAttribute(AttributeName = "xmlns")]
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member
            public string Xmlns
            {
                get => _xmlns;
                set => _xmlns = value;
            }
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member
        }

        /// <summary>
        /// Dispose does not call Stop. It disposes the response and both running tasks directly,
        /// without awaiting them.
        /// </summary>
        public void Dispose()
        {
            _connection?.Dispose();
            _heartbeatRunningTask?.Dispose();
            _mainLoop?.Dispose();
        }

        /// <summary>
        /// Unknown is the default before Initialize. Faulted is set by either loop on error and is
        /// not cleared here.
        /// </summary>
        public enum ChannelState { Unknown, Initializing, Ready, Faulted }
    }
}
