// Stand-in for the host application's SDK (UC.Common.Extensions); not the host's own code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using UC.Common.Exceptions;
using UC.Common.Logging;
using UC.Common.Networking;

namespace UC.Common.Extensions
{
    public static class StringExtensions
    {
        public static bool IsNullOrEmpty(this string s) => string.IsNullOrEmpty(s);

        public static string RemoveSpaces(this string s) => s?.Replace(" ", string.Empty);

        public static string LettersAndDigitsOnly(this string s) => new string((s ?? string.Empty).Where(char.IsLetterOrDigit).ToArray());

        public static string SurroundWith(this string s, string left, string right = null) => left + s + (right ?? left);

        public static string SafeTrim(this string s) => s?.Trim();

        public static string StripPrefix(this string s, string prefix, StringComparison comparison) =>
            s != null && s.StartsWith(prefix, comparison) ? s.Substring(prefix.Length) : s;

        /// <summary>Repairs text whose UTF-8 bytes were read as Latin-1 ("JosÃ©" becomes "José"); other text comes back as it is.</summary>
        public static string FixBrokenChars(this string s)
        {
            if (string.IsNullOrEmpty(s) || s.All(c => c < 0x80) || s.Any(c => c > 0xFF))
            {
                return s;
            }
            try
            {
                return new UTF8Encoding(false, true).GetString(Encoding.Latin1.GetBytes(s));
            }
            catch (DecoderFallbackException)
            {
                return s;
            }
        }

        public static bool ToSafe(this string s, bool defaultValue) => bool.TryParse(s, out var value) ? value : defaultValue;

        public static bool To(this string s, bool defaultValue) => s.ToSafe(defaultValue);

        public static T? ToNullable<T>(this string s) where T : struct
        {
            try
            {
                return s == null ? (T?)null : (T)Convert.ChangeType(s, typeof(T), CultureInfo.InvariantCulture);
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException)
            {
                return null;
            }
        }

        public static string Sha1(this string s) =>
            Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(s ?? string.Empty))).ToLowerInvariant();

        public static XDocument ToXDocument(this string s) => XDocument.Parse(s);

        public static T DeserializeFromXml<T>(this string s) => string.IsNullOrEmpty(s) ? default(T) : (T)s.DeserializeFromXml(typeof(T));

        public static object DeserializeFromXml(this string s, Type type)
        {
            if (string.IsNullOrEmpty(s))
            {
                return null;
            }
            using (var reader = new StringReader(s))
            {
                return new XmlSerializer(type).Deserialize(reader);
            }
        }

        public static string StripSuffix(this string s, string suffix, StringComparison comparison) =>
            s != null && s.EndsWith(suffix, comparison) ? s.Substring(0, s.Length - suffix.Length) : s;

        public static bool IsEmailString(this string s) => s.SplitEmailString(out _, out _);

        /// <summary>Splits user@domain; false for anything else.</summary>
        public static bool SplitEmailString(this string s, out string user, out string domain)
        {
            var at = s?.IndexOf('@') ?? -1;
            var ok = at > 0 && at < s.Length - 1 && s.IndexOf('@', at + 1) < 0;
            user = ok ? s.Substring(0, at) : null;
            domain = ok ? s.Substring(at + 1) : null;
            return ok;
        }

        public static string ToEmailString(this string user, string domain) => user + "@" + domain;
    }

    public static class ObjectExtensions
    {
        public static string ToStringEmptyIfNull(this object o) => o?.ToString() ?? string.Empty;

        public static string ToSafeString(this object o) => o.ToStringEmptyIfNull();

        /// <summary>The result of the object's method marked [VerboseDescription], else its ToString().</summary>
        public static string VerboseDescription(this object o)
        {
            if (o == null)
            {
                return "null";
            }
            var method = o.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(m => m.GetParameters().Length == 0 && m.GetCustomAttribute<VerboseDescriptionAttribute>() != null);
            return method != null ? Convert.ToString(method.Invoke(o, null)) : o.ToString();
        }

        public static string SerializeToXml<T>(this T o) => SerializeToXml(o, null);

        public static string SerializeToXml(this object o, XmlSerializerNamespaces namespaces)
        {
            var settings = new XmlWriterSettings { Encoding = new UTF8Encoding(false) };
            using (var stream = new MemoryStream())
            {
                using (var writer = XmlWriter.Create(stream, settings))
                {
                    new XmlSerializer(o.GetType()).Serialize(writer, o, namespaces);
                }
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        public static T Cast<T>(this object o) where T : class => o as T;

        public static R If<T, R>(this T o, Func<T, bool> predicate, Func<T, R> whenTrue, Func<T, R> whenFalse) =>
            predicate(o) ? whenTrue(o) : whenFalse(o);

        public static R IfNotNullOrDefault<T, R>(this T o, Func<T, R> f) => o == null ? default(R) : f(o);

        public static R IfNullOrDefault<T, R>(this T o, Func<T, R> whenNull, Func<T, R> otherwise) => o == null ? whenNull(o) : otherwise(o);

        public static DateTime DateTimeFromUnixTimestampMillis(this long millis) => DateTimeOffset.FromUnixTimeMilliseconds(millis).UtcDateTime;

        /// <summary>The first exception of type T in the exception, its inner exceptions and those of aggregates.</summary>
        public static T FindException<T>(this Exception e) where T : Exception => e.EnumerateInnerExceptions().OfType<T>().FirstOrDefault();

        public static IEnumerable<Exception> EnumerateInnerExceptions(this Exception e)
        {
            if (e == null)
            {
                yield break;
            }
            yield return e;
            var inner = e is AggregateException aggregate ? aggregate.InnerExceptions : (IEnumerable<Exception>)new[] { e.InnerException };
            foreach (var nested in inner.SelectMany(i => i.EnumerateInnerExceptions()))
            {
                yield return nested;
            }
        }

        /// <summary>The object serialized (XmlSerializer) as an element, to be embedded in another document.</summary>
        public static XmlElement ToXmlElement(this object o)
        {
            var document = new XmlDocument();
            using (var writer = document.CreateNavigator().AppendChild())
            {
                new XmlSerializer(o.GetType()).Serialize(writer, o);
            }
            return document.DocumentElement;
        }

        /// <summary>default(T) of the type: null for a reference type.</summary>
        public static object GetDefaultValue(this Type type) => type.IsValueType ? Activator.CreateInstance(type) : null;
    }

    public static class EnumerableExtensions
    {
        public static IEnumerable<T> ToEnumerableWithNullCheck<T>(this IEnumerable<T> source) => source ?? Enumerable.Empty<T>();

        /// <summary>
        /// Groups the source by key in the order keys first appear, skipping null keys, and builds
        /// each group's value once, in that order.
        /// </summary>
        public static Dictionary<TKey, TValue> ToSafeDictionary<TSource, TKey, TValue>(this IEnumerable<TSource> source,
            Func<TSource, TKey> key, Func<IEnumerable<TSource>, TValue> valueFromGroup)
        {
            var result = new Dictionary<TKey, TValue>();
            foreach (var group in source.Where(s => key(s) != null).GroupBy(key))
            {
                result.Add(group.Key, valueFromGroup(group));
            }
            return result;
        }

        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source)
            {
                action(item);
            }
        }

        public static Dictionary<TKey, TValue> AddInline<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, TValue value)
        {
            dictionary.Add(key, value);
            return dictionary;
        }

        public static HashSet<T> ToSet<T>(this IEnumerable<T> source, IEqualityComparer<T> comparer) =>
            new HashSet<T>(source ?? Enumerable.Empty<T>(), comparer);

        public static T Optional<T>(this IList<T> list, int index) => index >= 0 && index < list.Count ? list[index] : default(T);

        public static T[] ToArrayOrNullIfEmpty<T>(this IEnumerable<T> source)
        {
            var array = source.ToArray();
            return array.Length == 0 ? null : array;
        }

        public static Dictionary<TValue, TKey> Reverse<TKey, TValue>(this Dictionary<TKey, TValue> dictionary) =>
            dictionary.ToDictionary(p => p.Value, p => p.Key);

        public static bool TryRemove<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, out TValue value) =>
            dictionary.TryGetValue(key, out value) && dictionary.Remove(key);
    }

    public static class HttpExtensions
    {
        /// <summary>scheme://host[:port] of the URI.</summary>
        public static string GetLeftPart(this Uri uri) => uri.GetLeftPart(UriPartial.Authority);

        /// <summary>The request's start line and headers, and its body when asked, for the data log.</summary>
        public static async Task<string> Print(this HttpRequestMessage request, bool withBody, string cookieHeader = null)
        {
            var text = new StringBuilder();
            text.AppendLine($"{request.Method} {request.RequestUri} HTTP/{request.Version}");
            AppendHeaders(text, request.Headers);
            if (!string.IsNullOrEmpty(cookieHeader))
            {
                text.AppendLine("Cookie: " + cookieHeader);
            }
            if (request.Content != null)
            {
                AppendHeaders(text, request.Content.Headers);
                if (withBody)
                {
                    text.AppendLine().Append(await request.Content.ReadAsStringAsync());
                }
            }
            return text.ToString();
        }

        /// <summary>The response's status line and headers; the body only when asked, since a streaming body must not be read here.</summary>
        public static async Task<string> Print(this HttpResponseMessage response, bool withBody = false)
        {
            var text = new StringBuilder();
            text.AppendLine($"HTTP/{response.Version} {(int)response.StatusCode} {response.ReasonPhrase}");
            AppendHeaders(text, response.Headers);
            AppendHeaders(text, response.Content.Headers);
            if (withBody)
            {
                text.AppendLine().Append(await response.Content.ReadAsStringAsync());
            }
            return text.ToString();
        }

        static void AppendHeaders(StringBuilder text, System.Net.Http.Headers.HttpHeaders headers)
        {
            foreach (var header in headers)
            {
                text.AppendLine(header.Key + ": " + string.Join(", ", header.Value));
            }
        }

        /// <summary>GETs the URI with the given headers and returns the body; a failure status throws HttpResponseException.</summary>
        public static async Task<string> GetForResultAsString(this HttpClient client, string uri, Dictionary<string, string> headers)
        {
            using (var request = new HttpRequestMessage(HttpMethod.Get, uri))
            {
                foreach (var header in headers)
                {
                    request.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }
                using (var response = await client.SendAsync(request))
                {
                    var content = await response.Content.ReadAsStringAsync();
                    if (!response.IsSuccessStatusCode)
                    {
                        throw new HttpResponseException(response.StatusCode, content);
                    }
                    return content;
                }
            }
        }

        public static Task<string> ExecuteWithHeaders(this HttpClient client, string uri) =>
            client.GetForResultAsString(uri, new Dictionary<string, string>());
    }

    public static class TaskExtensions
    {
        /// <summary>A task that completes when the token is cancelled.</summary>
        public static Task WhenCanceled(this CancellationToken token)
        {
            var completion = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            token.Register(() => completion.TrySetResult(true));
            return completion.Task;
        }

        /// <summary>The task's result; throws TimeoutException after <paramref name="milliseconds"/>, or when the token is cancelled.</summary>
        public static Task<T> GetResultWithin<T>(this Task<T> task, int milliseconds, CancellationToken token) =>
            task.WaitAsync(TimeSpan.FromMilliseconds(milliseconds), token);
    }

    public static class XmlExtensions
    {
        public static XDocument ToXDocument(this XmlDocument document) => XDocument.Load(new XmlNodeReader(document));

        /// <summary>The attribute's value, or null when the element has no such attribute.</summary>
        public static string GetAttributeValue(this XElement element, XName name) => element.Attribute(name)?.Value;

        public static XElement WithAttribute(this XElement element, XName name, object value)
        {
            element.SetAttributeValue(name, value);
            return element;
        }

        public static XElement WithValue(this XElement element, string value)
        {
            element.Value = value;
            return element;
        }

        /// <summary>The document's text, beginning with its XML declaration as written in the document.</summary>
        public static string SaveToString(this XDocument document) =>
            document.Declaration == null ? document.ToString() : document.Declaration + Environment.NewLine + document.ToString();

        public static T Deserialize<T>(this XmlElement element) => (T)element.Deserialize(typeof(T));

        /// <summary>The element read (XmlSerializer) as the type, or as a type it includes when the element names one with xsi:type.</summary>
        public static object Deserialize(this XmlElement element, Type type) => new XmlSerializer(type).Deserialize(new XmlNodeReader(element));
    }

    public static class StreamExtensions
    {
        /// <summary>Reads up to <paramref name="size"/> bytes at a time into one reused buffer and hands each read to <paramref name="onData"/>, until cancelled or the stream ends.</summary>
        public static async Task ReadForeverAsync(this Stream stream, CancellationToken token, OnDataDelegateAsync onData, int size)
        {
            var buffer = new byte[size];
            int count;
            while ((count = await stream.ReadAsync(buffer, 0, size, token)) > 0)
            {
                await onData(buffer, count);
            }
        }
    }
}
