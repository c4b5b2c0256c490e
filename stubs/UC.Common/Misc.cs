// Stand-in for the host application's SDK (UC.Common.Misc); not the host's own code.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;
using Nito.AsyncEx;
using UC.Common.EventArgs;

namespace UC.Common.Misc
{
    public delegate Task AsyncErrorHandler(Exception error);

    /// <summary>
    /// A background task with its own cancellation. The body runs on a thread of its own, where
    /// its continuations come back, so a body that blocks keeps only that thread.
    /// </summary>
    public sealed class RunningTask : IDisposable
    {
        readonly CancellationTokenSource _cts = new CancellationTokenSource();

        RunningTask(Func<CancellationToken, Task> body, string name)
        {
            Name = name;
            var completion = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            var token = _cts.Token;
            new Thread(() =>
            {
                try
                {
                    AsyncContext.Run(() => body(token));
                    completion.SetResult(true);
                }
                catch (Exception e)
                {
                    completion.SetException(e);
                }
            }) { IsBackground = true, Name = name }.Start();
            Task = completion.Task;
        }

        public string Name { get; }

        public Task Task { get; }

        public static RunningTask Start(Func<CancellationToken, Task> body, string name = null) => new RunningTask(body, name);

        public void Cancel() => _cts.Cancel();

        /// <summary>Cancels and waits for the body to end; with <paramref name="ignoreErrors"/> its failure is not rethrown.</summary>
        public async Task CancelAndWait(bool ignoreErrors = false)
        {
            Cancel();
            try
            {
                await Task;
            }
            catch when (ignoreErrors)
            {
            }
        }

        public void Dispose() => _cts.Dispose();
    }

    /// <summary>One holder per key at a time.</summary>
    public class AsyncDuplicateLock
    {
        readonly ConcurrentDictionary<object, SemaphoreSlim> _locks = new ConcurrentDictionary<object, SemaphoreSlim>();

        public async Task<IDisposable> LockAsync(object key)
        {
            var semaphore = _locks.GetOrAdd(key, _ => new SemaphoreSlim(1, 1));
            await semaphore.WaitAsync();
            return new Releaser(semaphore);
        }

        sealed class Releaser : IDisposable
        {
            SemaphoreSlim _semaphore;

            public Releaser(SemaphoreSlim semaphore)
            {
                _semaphore = semaphore;
            }

            public void Dispose() => Interlocked.Exchange(ref _semaphore, null)?.Release();
        }
    }

    /// <summary>
    /// Splits streamed text into the complete XML documents it holds, keeping a trailing partial
    /// document for the next call.
    /// </summary>
    public class ContinuousXmlReader
    {
        readonly bool _skipInvalidDocuments;
        readonly StringBuilder _buffer = new StringBuilder();

        public ContinuousXmlReader(bool skipInvalidDocuments)
        {
            _skipInvalidDocuments = skipInvalidDocuments;
        }

        public void Reset() => _buffer.Clear();

        public IEnumerable<XmlDocument> Append(string text)
        {
            _buffer.Append(text);
            var documents = new List<XmlDocument>();
            int end;
            while ((end = FindDocumentEnd(_buffer.ToString())) > 0)
            {
                var xml = _buffer.ToString(0, end);
                _buffer.Remove(0, end);
                var document = new XmlDocument();
                try
                {
                    document.LoadXml(xml);
                }
                catch (XmlException) when (_skipInvalidDocuments)
                {
                    continue;
                }
                documents.Add(document);
            }
            if (_buffer.ToString().Trim().Length == 0)
            {
                _buffer.Clear();
            }
            return documents;
        }

        /// <summary>The length of the first complete document in <paramref name="s"/>, or 0 when there is none yet.</summary>
        static int FindDocumentEnd(string s)
        {
            int depth = 0, i = 0;
            bool seenElement = false;
            while ((i = s.IndexOf('<', i)) >= 0)
            {
                if (string.CompareOrdinal(s, i, "<?", 0, 2) == 0)
                {
                    i = Skip(s, i, "?>");
                }
                else if (string.CompareOrdinal(s, i, "<!--", 0, 4) == 0)
                {
                    i = Skip(s, i, "-->");
                }
                else if (string.CompareOrdinal(s, i, "<![CDATA[", 0, 9) == 0)
                {
                    i = Skip(s, i, "]]>");
                }
                else if (string.CompareOrdinal(s, i, "<!", 0, 2) == 0)
                {
                    i = Skip(s, i, ">");
                }
                else
                {
                    int close = TagEnd(s, i);
                    if (close < 0)
                    {
                        return 0;
                    }
                    if (s[i + 1] == '/')
                    {
                        depth--;
                    }
                    else if (s[close - 1] != '/')
                    {
                        depth++;
                    }
                    seenElement = true;
                    i = close + 1;
                    if (depth == 0)
                    {
                        return i;
                    }
                    continue;
                }
                if (i < 0)
                {
                    return 0;
                }
            }
            return seenElement && depth == 0 ? s.Length : 0;
        }

        static int Skip(string s, int start, string terminator)
        {
            int end = s.IndexOf(terminator, start, StringComparison.Ordinal);
            return end < 0 ? -1 : end + terminator.Length;
        }

        /// <summary>The index of the '&gt;' that closes the tag at <paramref name="start"/>, skipping quoted attribute values.</summary>
        static int TagEnd(string s, int start)
        {
            char quote = '\0';
            for (int i = start + 1; i < s.Length; i++)
            {
                char c = s[i];
                if (quote != '\0')
                {
                    if (c == quote)
                    {
                        quote = '\0';
                    }
                }
                else if (c == '"' || c == '\'')
                {
                    quote = c;
                }
                else if (c == '>')
                {
                    return i;
                }
            }
            return -1;
        }
    }

    /// <summary>Hands each XML document to the handler registered for the type its root element deserializes to.</summary>
    public class XmlDispatcher
    {
        readonly List<(XmlSerializer Serializer, Action<object> Handler)> _handlers = new List<(XmlSerializer, Action<object>)>();

        public Action<XmlDocument> Fallback { get; set; }

        public void RegisterHandler<T>(Action<T> handler)
        {
            _handlers.Add((new XmlSerializer(typeof(T)), o => handler((T)o)));
        }

        public void DispatchDocument(XmlDocument document)
        {
            foreach (var (serializer, handler) in _handlers)
            {
                if (serializer.CanDeserialize(new XmlNodeReader(document)))
                {
                    handler(serializer.Deserialize(new XmlNodeReader(document)));
                    return;
                }
            }
            Fallback?.Invoke(document);
        }
    }

    /// <summary>The keys a device's update touched.</summary>
    public class UpdateResult
    {
        readonly HashSet<string> _keys;

        public UpdateResult(IEnumerable<string> keys)
        {
            _keys = new HashSet<string>(keys);
        }

        public bool Contains(string key) => _keys.Contains(key);
    }

    /// <summary>Named values a device publishes to the host.</summary>
    public class Bundle
    {
        readonly ConcurrentDictionary<string, object> _values;

        Bundle(IDictionary<string, object> values)
        {
            _values = new ConcurrentDictionary<string, object>(values);
        }

        public event EventHandler<UpdatedEventArgs> Updated;

        public static Bundle FromDictionary(Dictionary<string, object> values) => new Bundle(values);

        /// <summary>Merges the values in and raises <see cref="Updated"/> with the keys whose value changed, if any.</summary>
        public UpdateResult UpdateFrom(IDictionary<string, object> values)
        {
            var changed = values.Where(v => !_values.TryGetValue(v.Key, out var old) || !Equals(old, v.Value)).Select(v => v.Key).ToList();
            foreach (var key in changed)
            {
                _values[key] = values[key];
            }
            var result = new UpdateResult(changed);
            if (changed.Count > 0)
            {
                Updated?.Invoke(this, new UpdatedEventArgs(result));
            }
            return result;
        }

        public bool GetAs<T>(string key, out T value)
        {
            if (_values.TryGetValue(key, out var o) && o is T t)
            {
                value = t;
                return true;
            }
            value = default(T);
            return false;
        }
    }

    public static class BundleKeys
    {
        public const string Available = "available";
        public const string AverageHandlingTime = "averageHandlingTime";
        public const string AverageSpeedOfAnswer = "averageSpeedOfAnswer";
        public const string LongestWaitTime = "longestWaitTime";
        public const string ExpectedWaitTime = "expectedWaitTime";
        public const string NumAgentsAssigned = "numAgentsAssigned";
        public const string NumAgentsStaffed = "numAgentsStaffed";
        public const string NumAgentsStaffedIdle = "numAgentsStaffedIdle";
        public const string NumAgentsStaffedUnavailable = "numAgentsStaffedUnavailable";
        public const string NumCallsInQueue = "numCallsInQueue";
        public const string UserAgentState = "userAgentState";
    }

    /// <summary>
    /// One value behind an async reader/writer lock. The Update* forms run under the writer lock
    /// and store what they produce; the *OnException forms store what the error handler returns
    /// and rethrow. With <c>throwIfNull</c> a missing value fails before the delegate runs.
    /// </summary>
    public class AsyncLocked<T> where T : class
    {
        readonly AsyncReaderWriterLock _lock = new AsyncReaderWriterLock();
        T _value;

        public AsyncLocked()
        {
        }

        public AsyncLocked(T value)
        {
            _value = value;
        }

        public async Task<R> ReaderLockForResult<R>(Func<T, Task<R>> f)
        {
            using (await _lock.ReaderLockAsync())
            {
                return await f(_value);
            }
        }

        public Task WriterLock(Func<T, Task> f, bool throwIfNull = true) =>
            WriterLockForResult(async value => { await f(value); return true; }, throwIfNull);

        public async Task<R> WriterLockForResult<R>(Func<T, Task<R>> f, bool throwIfNull = true)
        {
            using (await _lock.WriterLockAsync())
            {
                return await f(Checked(throwIfNull));
            }
        }

        public async Task UpdateObject(Func<T, Task<T>> f)
        {
            using (await _lock.WriterLockAsync())
            {
                _value = await f(_value);
            }
        }

        public async Task<R> UpdateObjectForResult<R>(Func<T, Task<Tuple<R, T>>> f, Func<T, Exception, Task<T>> onException)
        {
            using (await _lock.WriterLockAsync())
            {
                try
                {
                    var result = await f(_value);
                    _value = result.Item2;
                    return result.Item1;
                }
                catch (Exception ex) when (onException != null)
                {
                    _value = await onException(_value, ex);
                    throw;
                }
            }
        }

        public Task UpdateObjectOnException(Func<T, Task> f, Func<T, Exception, Task<T>> onException, bool throwIfNull = true) =>
            UpdateObjectForResultOnException(async value => { await f(value); return true; }, onException, throwIfNull);

        public async Task<R> UpdateObjectForResultOnException<R>(Func<T, Task<R>> f, Func<T, Exception, Task<T>> onException, bool throwIfNull = true)
        {
            using (await _lock.WriterLockAsync())
            {
                try
                {
                    return await f(Checked(throwIfNull));
                }
                catch (Exception ex)
                {
                    _value = await onException(_value, ex);
                    throw;
                }
            }
        }

        T Checked(bool throwIfNull)
        {
            if (throwIfNull && _value == null)
            {
                throw new InvalidOperationException("There is no " + typeof(T).Name + " to work on");
            }
            return _value;
        }
    }
}
