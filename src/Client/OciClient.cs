/*
 * Runs a client for an XML request/response protocol over a TCP connection that can use TLS.
 * Connect opens the connection and starts a background read loop that decodes incoming bytes,
 * splits them into complete XML documents and passes each one to HandleDocument. HandleDocument
 * completes the single pending responseSource. Each request goes through commandWithResponse,
 * which replaces responseSource, writes the document and waits up to Timeout for the reply.
 * Callers must call Connect first, then Authenticate, then other requests; Disconnect stops the
 * loop and releases the connection.
 */
using Nito.AsyncEx;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using UC.Common;
using UC.Common.Extensions;
using UC.Common.Misc;
using UC.Common.Networking;
using UC.Common.Utils;

namespace Device.Xsi.Client
{
    public class OciClient : IDisposable
    {
        #region Constants

        /// <summary>
        /// Outgoing commands carry their name in an xsi:type attribute in this namespace, and
        /// HandleDocument reads a reply's type from the same attribute.
        /// </summary>
        private const string SchemaInstanceNamespace = "http://www.w3.org/2001/XMLSchema-instance";

        #endregion
        #region Fields

        /// <summary>
        /// Handle to the background read loop; Disconnect cancels it and waits for it to finish.
        /// </summary>
        private RunningTask runningTask;

        private TcpClient tcpClient;
        private Stream stream;

        /// <summary>
        /// Holds at most one outstanding reply. Each request replaces it while holding sendLock,
        /// and HandleDocument completes whichever instance is current when a document arrives.
        /// </summary>
        private TaskCompletionSource<Response> responseSource;

        /// <summary>
        /// sendLock covers one send-and-wait. requestLock is held for a whole public operation, so
        /// the two or three exchanges in Authenticate are not interleaved with another caller's
        /// requests.
        /// </summary>
        private readonly AsyncLock sendLock = new AsyncLock();
        private readonly AsyncLock requestLock = new AsyncLock();

        /// <summary>
        /// "Sip" followed by 32 hex digits from a new GUID; Connect sets it again each time it
        /// runs.
        /// </summary>
        private string sessionId;

        /// <summary>
        /// Milliseconds. Used both as the connect timeout and as the wait for each reply.
        /// </summary>
        private int timeout = 15000;
        /// <summary>
        /// Decodes incoming bytes only; outgoing documents are encoded with Encoding.UTF8 in
        /// commandWithResponse.
        /// </summary>
        private Encoding encoding = Encoding.GetEncoding("ISO-8859-1");
        private int port = 2208;
        private int sslPort = 2209;

        private bool useSsl = true;
        private string server;
        private string user;
        private string password;
        /// <summary>
        /// Chooses the login path: 22 or higher sends the plain password, lower versions send a
        /// hash built from the server's nonce.
        /// </summary>
        private int version = 14;

        #endregion
        #region Properties

        public int Timeout { get => timeout; set => timeout = value; }
        public Encoding Encoding { get => encoding; set => encoding = value; }

        public int Port { get => port; set => port = value; }
        public int SslPort { get => sslPort; set => sslPort = value; }
        public bool UseSsl { get => useSsl; set => useSsl = value; }

        public string Server { get => server; set => server = value; }
        public string User { get => user; set => user = value; }
        public string Password { get => password; set => password = value; }
        public int Version { get => version; set => version = value; }

        #endregion
        #region Methods

        public async Task Connect()
        {
            ContinuousXmlReader reader = null;

            // Captures reader before it is assigned. The read loop starts only after reader is
            // set, so it is not null when data arrives.
            var onData = new OnDataDelegateAsync(async (byte[] buffer, int count) =>
            {
                // Copies only the count bytes received, because the 1024-byte read buffer can
                // still hold bytes left over from earlier reads.
                var data = new byte[count];
                Array.Copy(buffer, data, count);

                var text = Encoding.GetString(data);
                // Append returns every document completed by this chunk, which can be none or
                // several. An unfinished document stays buffered until the next chunk arrives.
                var documents = reader.Append(text);

                foreach (var document in documents)
                {
                    // Exceptions from handling one document are discarded, so the remaining
                    // documents and the read loop carry on.
                    try
                    {
                        await HandleDocument(document);
                    }
                    catch
                    {
                    }
                }
            });

            var host = Server;
            var hostPort = UseSsl ? SslPort : Port;
            // With Server "srv:3000", host becomes "srv" and the port 3000. With plain "srv" the
            // port is 2209 when UseSsl is set, otherwise 2208. A string with more than one colon
            // is used whole with the default port, and a non-numeric port makes Int32.Parse throw.
            var parts = Server.Split(':');
            if (parts.Length == 2)
            {
                host = parts[0];
                hostPort = Int32.Parse(parts[1]);
            }

            var connection = await UC.Common.Networking.
                TcpClientFactory.Default.
                Connect(host, hostPort, TimeSpan.FromMilliseconds(Timeout), UseSsl);

            sessionId = string.Concat("Sip", Guid.NewGuid().ToString("N"));
            tcpClient = connection.Item1;
            stream = connection.Item2;
            reader = new ContinuousXmlReader(false);

            // Started only after stream and reader are assigned, because the loop body and onData
            // both use them.
            runningTask = UC.Common.Misc.RunningTask.Start(async (CancellationToken token) =>
            {
                await stream.ReadForeverAsync(token, onData, 1024);
            }, null);
        }

        public async Task<ServiceAssignmentListCommand> GetUserServiceAssignmentListRequest()
        {
            using var requestLease = await requestLock.LockAsync();
            var response = await commandWithResponse(Requests.UserServiceGetAssignmentListRequest, new Dictionary<string, string>()
            {
                { "userId", User }
            });
            // The reply's command element must contain an assignments element. Each row becomes an
            // array of its col values, aligned by index with ColHeadings.
            var assignments = response.Element.Element("assignments");
            return new ServiceAssignmentListCommand()
            {
                ColHeadings = assignments.Elements("colHeading").Select(heading => heading.Value).ToArray(),
                Rows = assignments.Elements("row").Select(row => row.Elements("col").Select(col => col.Value).ToArray()).ToArray()
            };
        }

        [SuppressMessage("Reliability", "REL008:Possible deadlock from async code")]
        private async Task<Response> commandWithResponse(string command, IDictionary<string, string> payload = null)
        {
            using var sendLease = await sendLock.LockAsync();
            // RunContinuationsAsynchronously keeps the awaiting request code from running inside
            // SetResult on the read loop's thread, which would stall reading.
            responseSource = new TaskCompletionSource<Response>(TaskCreationOptions.RunContinuationsAsynchronously);

            string xml = BuildDocument(sessionId, command, payload).SaveToString();
            var bytes = Encoding.UTF8.GetBytes(xml);

            await stream.WriteAsync(bytes, 0, bytes.Length);
            await stream.FlushAsync();

            // If Timeout passes first, OperationCanceledException is thrown and responseSource is
            // left for the next request to replace.
            var delay = Task.Delay(Timeout);
            var responseTask = responseSource.Task;

            var completed = await Task.WhenAny(delay, responseTask);
            if (completed == delay)
                throw new OperationCanceledException("");

            // The task has already completed, so Result does not block. A task faulted by an error
            // reply rethrows here wrapped in AggregateException.
            var response = responseTask.Result;

            return response;
        }

        private Task HandleDocument(XmlDocument document)
        {
            // Takes the first command element at any depth and reads its xsi:type. An
            // ErrorResponse type faults the pending task with the summary text.
            var command = document.ToXDocument().XPathSelectElement("//command");
            string type = command.GetAttributeValue((XNamespace)SchemaInstanceNamespace + "type");
            if (type == Responses.ErrorResponse)
                responseSource.SetException(new OciException(command.Element("summary").Value));

            responseSource.SetResult(new Response(type, command));
            return Task.CompletedTask;
        }

        /// <summary>
        /// Hashes the password in two stages. First, SHA-1 of the ASCII password becomes 40
        /// lowercase hex characters. Then MD5 of "nonce:thatHex", lowercased, becomes 32 hex
        /// characters. For example, nonce "123" hashes "123:" followed by the 40-character hex
        /// string. Non-ASCII characters are encoded as '?'.
        /// </summary>
        private string HashPassword(string password, string nonce)
        {
            System.Text.Encoder encoder = System.Text.Encoding.ASCII.GetEncoder();

            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            SHA1CryptoServiceProvider sha1 = new SHA1CryptoServiceProvider();

            Byte[] bytes = new Byte[password.Length];
            encoder.GetBytes(password.ToCharArray(), 0, password.Length, bytes, 0, true);
            byte[] hash = sha1.ComputeHash(bytes);

            StringBuilder builder = new StringBuilder();
            // Appends each hash byte as two lowercase hex digits, e.g. 0x0A becomes "0a".
            for (Int32 index = 0; index <= (hash.Length - 1); index++)
            {
                builder.Append(hash[index].ToString("x2"));
            }

            password = (nonce + ":" + builder).ToLower();

            bytes = new Byte[password.Length];
            encoder.GetBytes(password.ToCharArray(), 0, password.Length, bytes, 0, true);
            hash = md5.ComputeHash(bytes);

            builder = new StringBuilder();
            for (Int32 index = 0; index <= (hash.Length - 1); index++)
            {
                builder.Append(hash[index].ToString("x2"));
            }

            return builder.ToString().ToLower();
        }

        public async Task Authenticate()
        {
            using var requestLease = await requestLock.LockAsync();
            // The first exchange sends only userId. The reply must be an AuthenticationResponse
            // and must not contain an ErrorResponse child.
            var response = await commandWithResponse(Requests.AuthenticationRequest, UC.Common.Utils.DictionaryUtils.CreateStringDictionaryAndAdd("userId", User));
            if (!response.Type.Equals(Responses.AuthenticationResponse, StringComparison.OrdinalIgnoreCase))
                throw new InvalidOperationException(response.Type);

            var responseElement = response.Element;
            var error = responseElement.XPathSelectElement(Responses.ErrorResponse);
            if (error != null)
                throw new OciException(error.GetAttributeValue("failure"));

            // Version 22 and later finish here with a second exchange that sends the plain
            // password and checks for LoginResponse22.
            if (Version >= 22)
            {
                response = await commandWithResponse(Requests.LoginRequest22, DictionaryUtils.CreateStringDictionaryAndAdd("userId", User).AddInline("password", Password));
                if (!response.Type.Equals(Responses.LoginResponse22, StringComparison.OrdinalIgnoreCase))
                    throw new InvalidOperationException(response.Type);

                var loginElement = response.Element;
                error = loginElement.XPathSelectElement(Responses.ErrorResponse);
                if (error != null)
                    throw new OciException(error.GetAttributeValue("failure"));
                return;
            }

            // The nonce from the authentication reply salts the hash. The reply to this login is
            // not inspected; only an error reply, which faults the pending task, stops the method.
            string nonce = responseElement.Element("nonce").Value;
            await commandWithResponse(Requests.LoginRequest14sp4, DictionaryUtils.CreateStringDictionaryAndAdd("userId", User).AddInline("password", HashPassword(Password, nonce)));
        }

        /// <summary>
        /// Failures while stopping the loop are ignored. The finally block still disposes and
        /// clears stream and tcpClient, so Connect can run again afterwards.
        /// </summary>
        public async Task Disconnect()
        {
            try
            {
                if (runningTask != null)
                {
                    try
                    {
                        await runningTask.CancelAndWait(true);
                        runningTask.Dispose();
                        runningTask = null;
                    }
                    catch
                    {
                    }
                }
            }
            finally
            {
                stream?.Dispose();
                tcpClient?.Dispose();
                stream = null;
                tcpClient = null;
            }
        }

        /// <summary>
        /// Releases the client and stream but leaves runningTask and the fields set; Disconnect is
        /// the path that also cancels the read loop.
        /// </summary>
        public void Dispose()
        {
            tcpClient?.Close();
            tcpClient?.Dispose();
            stream?.Dispose();
        }

        /// <summary>
        /// Builds a root element in the protocol namespace with protocol="OCI", then a sessionId
        /// element, then a command element whose xsi:type is the command name. Each payload pair
        /// becomes one child element of command, in the dictionary's enumeration order.
        /// </summary>
        public static XDocument BuildDocument(string sessionId, string command, IDictionary<string, string> payload = null)
        {
            const string str1 = "BroadsoftDocument";
            const string str2 = "protocol";
            const string str3 = "OCI";
            const string str4 = "xs:string";

            var document = new XElement((XNamespace)"urn:com:broadsoft:protocols:xsi" + str1).
                WithAttribute(str2, str3).
                WithAttribute(XNamespace.Xmlns + "xsi", SchemaInstanceNamespace);

            document.Add(new XElement("sessionId").
                WithAttribute("type", str4).
                WithValue(sessionId));

            var commandElement = new XElement("command").
                WithAttribute("type", str4).
                WithAttribute(XNamespace.Xmlns + "xsi", SchemaInstanceNamespace).
                WithAttribute((XNamespace)SchemaInstanceNamespace + "type", command);

            if (payload != null)
            {
                foreach (var pair in payload)
                {
                    commandElement.Add(new XElement(pair.Key).WithValue(pair.Value));
                }
            }

            document.Add(commandElement);

            // The declaration names ISO-8859-1, which is also the default Encoding used for
            // decoding replies.
            return new XDocument(new XDeclaration("1.0", "ISO-8859-1", str4), document);
        }

        #endregion
        #region Nested types

        /// <summary>
        /// Message is the failure attribute text from a login error, or the summary text from an
        /// error reply.
        /// </summary>
        public class OciException : Exception
        {
            public OciException(string failure) : base(failure)
            {
            }
        }

        /// <summary>
        /// Pairs the reply's xsi:type value with its command element so callers can check the type
        /// and then read child elements.
        /// </summary>
        private class Response
        {
            private readonly string type;
            private readonly XElement element;

            public Response(string type, XElement element)
            {
                this.type = type;
                this.element = element;
            }

            public string Type => type;
            public XElement Element => element;
        }

        public class ServiceAssignmentListCommand
        {
            public string[] ColHeadings { get; set; }
            public string[][] Rows { get; set; }
        }

        /// <summary>
        /// Compared against the xsi:type of incoming command elements; ErrorResponse includes its
        /// prefix because it is matched both as a type value and as an XPath.
        /// </summary>
        private static class Responses
        {
            public const string AuthenticationResponse = "AuthenticationResponse";
            public const string LoginResponse22 = "LoginResponse22";
            public const string ErrorResponse = "c:ErrorResponse";
        }

        /// <summary>
        /// Sent as the xsi:type of the outgoing command element by BuildDocument.
        /// </summary>
        private static class Requests
        {
            public const string AuthenticationRequest = "AuthenticationRequest";
            public const string LoginRequest22 = "LoginRequest22";
            public const string LoginRequest14sp4 = "LoginRequest14sp4";
            public const string UserServiceGetAssignmentListRequest = "UserServiceGetAssignmentListRequest";
        }

        #endregion
    }
}
