// Stand-in for the licence server: it ALWAYS REFUSES.
// It accepts OCI-P connections (TLS by default, or plain TCP) on loopback only and answers every
// request document with an OCI error response. There is no success path: no request type, user,
// key, setting, date or class ever gets anything but the refusal below.
//
// Usage: dotnet run --project stubs/LicenceServer -- [--port 2209] [--tls | --plain]

using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Security.Authentication;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;

namespace LicenceServer;

internal static class Program
{
    private const string DocumentNamespace = "urn:com:broadsoft:protocols:xsi";
    private const string SchemaInstanceNamespace = "http://www.w3.org/2001/XMLSchema-instance";
    // The client compares the reply's xsi:type with exactly this string (OciClient Responses.ErrorResponse).
    private const string ErrorResponseType = "c:ErrorResponse";
    private const int MaxBufferedChars = 1 << 20;

    private static readonly Encoding Latin1 = Encoding.Latin1;

    private static async Task<int> Main(string[] args)
    {
        int port = 2209;
        bool tls = true;
        for (int i = 0; i < args.Length; i++)
        {
            switch (args[i])
            {
                case "--port" when i + 1 < args.Length && int.TryParse(args[i + 1], out var p) && p is > 0 and < 65536:
                    port = p;
                    i++;
                    break;
                case "--tls":
                    tls = true;
                    break;
                case "--plain":
                    tls = false;
                    break;
                default:
                    Console.Error.WriteLine($"Unknown or invalid argument: {args[i]}");
                    Console.Error.WriteLine("Usage: LicenceServer [--port 2209] [--tls | --plain]");
                    return 2;
            }
        }

        X509Certificate2? certificate = tls ? CreateCertificate() : null;

        using var stop = new CancellationTokenSource();
        // Ctrl+C (SIGINT) and SIGTERM both stop the listeners cleanly.
        using var onInt = PosixSignalRegistration.Create(PosixSignal.SIGINT, c => { c.Cancel = true; stop.Cancel(); });
        using var onTerm = PosixSignalRegistration.Create(PosixSignal.SIGTERM, c => { c.Cancel = true; stop.Cancel(); });

        var listeners = new List<TcpListener>();
        foreach (var address in new[] { IPAddress.Loopback, IPAddress.IPv6Loopback })
        {
            try
            {
                var listener = new TcpListener(address, port);
                listener.Start();
                listeners.Add(listener);
                Console.WriteLine($"Licence server stand-in (always refuses) listening on {listener.LocalEndpoint} ({(tls ? "TLS" : "plain")})");
            }
            catch (SocketException ex) when (address.Equals(IPAddress.IPv6Loopback))
            {
                Console.WriteLine($"Not listening on [::1]:{port}: {ex.Message}");
            }
        }

        var acceptLoops = listeners.Select(l => AcceptLoop(l, certificate, stop.Token)).ToArray();
        try
        {
            await Task.Delay(Timeout.Infinite, stop.Token);
        }
        catch (OperationCanceledException)
        {
        }

        foreach (var listener in listeners)
            listener.Stop();
        await Task.WhenAll(acceptLoops);
        Console.WriteLine("Stopped.");
        return 0;
    }

    private static X509Certificate2 CreateCertificate()
    {
        using var rsa = RSA.Create(2048);
        var request = new CertificateRequest("CN=localhost", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        var names = new SubjectAlternativeNameBuilder();
        names.AddDnsName("localhost");
        names.AddIpAddress(IPAddress.Loopback);
        names.AddIpAddress(IPAddress.IPv6Loopback);
        request.CertificateExtensions.Add(names.Build());
        request.CertificateExtensions.Add(new X509BasicConstraintsExtension(false, false, 0, false));
        request.CertificateExtensions.Add(new X509KeyUsageExtension(
            X509KeyUsageFlags.DigitalSignature | X509KeyUsageFlags.KeyEncipherment, false));
        request.CertificateExtensions.Add(new X509EnhancedKeyUsageExtension(
            new OidCollection { new Oid("1.3.6.1.5.5.7.3.1") }, false));

        using var created = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddDays(30));
        // On Linux SslStream needs the key attached through a PKCS#12 round trip.
        return X509CertificateLoader.LoadPkcs12(created.Export(X509ContentType.Pfx), null);
    }

    private static async Task AcceptLoop(TcpListener listener, X509Certificate2? certificate, CancellationToken token)
    {
        while (!token.IsCancellationRequested)
        {
            TcpClient client;
            try
            {
                client = await listener.AcceptTcpClientAsync(token);
            }
            catch (Exception) when (token.IsCancellationRequested)
            {
                return;
            }
            catch (SocketException ex)
            {
                Console.Error.WriteLine($"Accept failed: {ex.Message}");
                continue;
            }

            _ = Task.Run(() => HandleConnection(client, certificate, token));
        }
    }

    private static async Task HandleConnection(TcpClient client, X509Certificate2? certificate, CancellationToken token)
    {
        string remote = client.Client.RemoteEndPoint?.ToString() ?? "?";
        try
        {
            using (client)
            {
                Stream stream = client.GetStream();
                if (certificate != null)
                {
                    var ssl = new SslStream(stream, leaveInnerStreamOpen: false);
                    using var handshakeTimeout = CancellationTokenSource.CreateLinkedTokenSource(token);
                    handshakeTimeout.CancelAfter(TimeSpan.FromSeconds(15));
                    await ssl.AuthenticateAsServerAsync(new SslServerAuthenticationOptions
                    {
                        ServerCertificate = certificate,
                        ClientCertificateRequired = false,
                        CertificateRevocationCheckMode = X509RevocationMode.NoCheck,
                    }, handshakeTimeout.Token);
                    stream = ssl;
                }

                await using (stream)
                    await Serve(stream, remote, token);
            }
        }
        catch (OperationCanceledException)
        {
        }
        catch (Exception ex) when (ex is IOException or AuthenticationException or SocketException)
        {
            Console.Error.WriteLine($"{remote}: connection ended: {ex.Message}");
        }
    }

    private static async Task Serve(Stream stream, string remote, CancellationToken token)
    {
        // Bytes are held as ISO-8859-1 text: one char per byte, so splitting never breaks a
        // multi-byte sequence; each complete document is re-read as bytes when parsed.
        var buffer = new StringBuilder();
        var chunk = new byte[4096];
        while (true)
        {
            int read = await stream.ReadAsync(chunk, token);
            if (read == 0)
            {
                Console.WriteLine($"{DateTime.Now:HH:mm:ss} {remote} closed the connection");
                return;
            }

            buffer.Append(Latin1.GetString(chunk, 0, read));
            while (TryTakeDocument(buffer, out var document))
            {
                var (sessionId, type) = ReadRequest(document);
                byte[] reply = BuildRefusal(sessionId, type);
                await stream.WriteAsync(reply, token);
                await stream.FlushAsync(token);
                Console.WriteLine($"{DateTime.Now:HH:mm:ss} {remote} refused {type} (session {sessionId})");
            }

            if (buffer.Length > MaxBufferedChars)
            {
                Console.Error.WriteLine($"{remote}: more than {MaxBufferedChars} bytes without a complete document, closing");
                return;
            }
        }
    }

    /// <summary>
    /// Removes one complete XML document (prolog plus root element) from the front of the buffer.
    /// Tags are counted, with quoted attribute values, comments, CDATA and processing
    /// instructions skipped; text outside a root element is discarded.
    /// </summary>
    private static bool TryTakeDocument(StringBuilder buffer, out string document)
    {
        document = "";
        string text = buffer.ToString();
        int depth = 0;
        bool rootSeen = false;
        int start = -1;
        int i = 0;
        while (i < text.Length)
        {
            int lt = text.IndexOf('<', i);
            if (lt < 0)
                break;
            if (start < 0)
                start = lt;

            int end;
            if (Matches(text, lt, "<?"))
                end = EndOf(text, lt, "?>");
            else if (Matches(text, lt, "<!--"))
                end = EndOf(text, lt, "-->");
            else if (Matches(text, lt, "<![CDATA["))
                end = EndOf(text, lt, "]]>");
            else
            {
                end = EndOfTag(text, lt);
                if (end < 0)
                    break;
                if (text[lt + 1] == '/')
                {
                    if (!rootSeen)
                    {
                        // A stray end tag before any root: the document starts after it.
                        start = -1;
                        i = end;
                        continue;
                    }
                    depth--;
                }
                else if (text[lt + 1] != '!' && text[end - 2] != '/')
                {
                    depth++;
                    rootSeen = true;
                }
                else if (text[lt + 1] != '!')
                    rootSeen = true; // empty root element <x/>
            }

            if (end < 0)
                break;
            i = end;
            if (rootSeen && depth <= 0)
            {
                document = text.Substring(start, end - start);
                buffer.Remove(0, end);
                return true;
            }
        }

        // Drop leading junk before the first '<' so it cannot accumulate.
        int first = text.IndexOf('<');
        if (first < 0)
            buffer.Clear();
        else if (first > 0)
            buffer.Remove(0, first);
        return false;
    }

    private static bool Matches(string text, int at, string token) =>
        string.CompareOrdinal(text, at, token, 0, token.Length) == 0;

    private static int EndOf(string text, int at, string terminator)
    {
        int found = text.IndexOf(terminator, at, StringComparison.Ordinal);
        return found < 0 ? -1 : found + terminator.Length;
    }

    private static int EndOfTag(string text, int at)
    {
        char quote = '\0';
        for (int i = at + 1; i < text.Length; i++)
        {
            char c = text[i];
            if (quote != '\0')
            {
                if (c == quote)
                    quote = '\0';
            }
            else if (c == '"' || c == '\'')
                quote = c;
            else if (c == '>')
                return i + 1;
        }
        return -1;
    }

    private static readonly Regex Declaration = new(@"^\s*<\?xml[^?]*\?>", RegexOptions.Compiled);

    /// <summary>
    /// Reads the session id and the command's xsi:type. Only used to echo and name the refused
    /// request; nothing read here can change the reply kind.
    /// </summary>
    private static (string SessionId, string Type) ReadRequest(string latin1Text)
    {
        // The client sends UTF-8 bytes (its declaration says ISO-8859-1), so undo the byte view.
        string text = Encoding.UTF8.GetString(Latin1.GetBytes(latin1Text));
        // The declaration is dropped before parsing: its attributes may not be valid XML.
        string body = Declaration.Replace(text, "", 1);
        try
        {
            var root = XElement.Parse(body);
            string sessionId = root.Elements("sessionId").FirstOrDefault()?.Value ?? "";
            var command = root.Elements("command").FirstOrDefault();
            string type = (string?)command?.Attribute((XNamespace)SchemaInstanceNamespace + "type") ?? "unknown request";
            return (Clean(sessionId), Clean(type));
        }
        catch (XmlException)
        {
            return ("", "malformed request");
        }
    }

    private static string Clean(string value)
    {
        var kept = new string(value.Where(XmlConvert.IsXmlChar).Take(200).ToArray());
        return kept.Trim();
    }

    /// <summary>The only reply this server ever sends: an OCI error response.</summary>
    private static byte[] BuildRefusal(string sessionId, string requestType)
    {
        XNamespace ns = DocumentNamespace;
        XNamespace xsi = SchemaInstanceNamespace;
        string message = $"Licence server refuses {requestType}";

        var document = new XElement(ns + "BroadsoftDocument",
            new XAttribute("protocol", "OCI"),
            new XAttribute(XNamespace.Xmlns + "xsi", xsi),
            new XElement("sessionId", sessionId),
            new XElement("command",
                new XAttribute(xsi + "type", ErrorResponseType),
                new XAttribute(XNamespace.Xmlns + "c", "C"),
                new XElement("summary", message),
                new XElement("summaryEnglish", message)));

        using var output = new MemoryStream();
        // Written straight to bytes as ISO-8859-1 (declaration included); characters outside
        // that set become character references.
        using (var xml = XmlWriter.Create(output, new XmlWriterSettings { Encoding = Latin1 }))
            document.WriteTo(xml);
        return output.ToArray();
    }
}
