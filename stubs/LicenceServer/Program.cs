// Stand-in for the licence server: it ALWAYS REFUSES.
// It accepts OCI-P connections (TLS by default, or plain TCP) on loopback only and answers every
// request document with an OCI error response. There is no success path: no request type, user,
// key, setting, date or class ever gets anything but the refusal below.
//
// Usage: dotnet run --project stubs/LicenceServer -- [--port 2209] [--plain]

using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;

namespace LicenceServer;

internal static class Program
{
    static readonly XNamespace Document = "urn:com:broadsoft:protocols:xsi";
    static readonly XNamespace SchemaInstance = "http://www.w3.org/2001/XMLSchema-instance";
    // The client compares the reply's xsi:type with exactly this string.
    const string ErrorResponseType = "c:ErrorResponse";
    const string DocumentEnd = "</BroadsoftDocument>";

    static async Task Main(string[] args)
    {
        var at = Array.IndexOf(args, "--port");
        var port = at >= 0 ? int.Parse(args[at + 1]) : 2209;
        var certificate = args.Contains("--plain") ? null : CreateCertificate();

        var listeners = new[] { IPAddress.Loopback, IPAddress.IPv6Loopback }.Select(a => new TcpListener(a, port)).ToList();
        listeners.ForEach(l => l.Start());
        Console.WriteLine($"Licence server stand-in (always refuses) listening on port {port} ({(certificate != null ? "TLS" : "plain")})");
        await Task.WhenAll(listeners.Select(async listener =>
        {
            while (true)
            {
                var client = await listener.AcceptTcpClientAsync();
                _ = Task.Run(() => Serve(client, certificate));
            }
        }));
    }

    /// <summary>A self-signed certificate for localhost, made at start.</summary>
    static X509Certificate2 CreateCertificate()
    {
        using var rsa = RSA.Create(2048);
        var request = new CertificateRequest("CN=localhost", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        var names = new SubjectAlternativeNameBuilder();
        names.AddDnsName("localhost");
        names.AddIpAddress(IPAddress.Loopback);
        names.AddIpAddress(IPAddress.IPv6Loopback);
        request.CertificateExtensions.Add(names.Build());
        using var created = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddDays(30));
        // On Linux SslStream needs the key attached through a PKCS#12 round trip.
        return X509CertificateLoader.LoadPkcs12(created.Export(X509ContentType.Pfx), null);
    }

    /// <summary>Answers each request document of the connection with the refusal, until the client closes it.</summary>
    static async Task Serve(TcpClient client, X509Certificate2 certificate)
    {
        var remote = client.Client.RemoteEndPoint?.ToString();
        try
        {
            using (client)
            {
                Stream stream = client.GetStream();
                if (certificate != null)
                {
                    var ssl = new SslStream(stream);
                    await ssl.AuthenticateAsServerAsync(certificate);
                    stream = ssl;
                }

                // The client sends its documents back to back, each ending with the root's end tag.
                var text = new StringBuilder();
                var chunk = new byte[4096];
                int read;
                while ((read = await stream.ReadAsync(chunk)) > 0)
                {
                    text.Append(Encoding.UTF8.GetString(chunk, 0, read));
                    int end;
                    while ((end = text.ToString().IndexOf(DocumentEnd, StringComparison.Ordinal)) >= 0)
                    {
                        var (sessionId, type) = ReadRequest(text.ToString(0, end + DocumentEnd.Length));
                        text.Remove(0, end + DocumentEnd.Length);
                        await stream.WriteAsync(BuildRefusal(sessionId, type));
                        Console.WriteLine($"{DateTime.Now:HH:mm:ss} {remote} refused {type} (session {sessionId})");
                    }
                }

                Console.WriteLine($"{DateTime.Now:HH:mm:ss} {remote} closed the connection");
            }
        }
        catch (Exception ex) when (ex is IOException or System.Security.Authentication.AuthenticationException)
        {
            Console.WriteLine($"{remote}: connection ended: {ex.Message}");
        }
    }

    /// <summary>The session id and the command's xsi:type, only to echo and name the refused request.</summary>
    static (string SessionId, string Type) ReadRequest(string text)
    {
        try
        {
            // The declaration is dropped before parsing: the client's may not be valid XML.
            var root = XElement.Parse(Regex.Replace(text, @"^\s*<\?xml[^?]*\?>", ""));
            var type = (string)root.Element("command")?.Attribute(SchemaInstance + "type");
            return ((string)root.Element("sessionId") ?? "", type ?? "unknown request");
        }
        catch (XmlException)
        {
            return ("", "malformed request");
        }
    }

    /// <summary>The only reply this server ever sends: an OCI error response, in ISO-8859-1.</summary>
    static byte[] BuildRefusal(string sessionId, string requestType)
    {
        var message = $"Licence server refuses {requestType}";
        var document = new XElement(Document + "BroadsoftDocument",
            new XAttribute("protocol", "OCI"),
            new XAttribute(XNamespace.Xmlns + "xsi", SchemaInstance),
            new XElement("sessionId", sessionId),
            new XElement("command",
                new XAttribute(SchemaInstance + "type", ErrorResponseType),
                new XAttribute(XNamespace.Xmlns + "c", "C"),
                new XElement("summary", message),
                new XElement("summaryEnglish", message)));

        using var output = new MemoryStream();
        using (var xml = XmlWriter.Create(output, new XmlWriterSettings { Encoding = Encoding.Latin1 }))
        {
            document.WriteTo(xml);
        }

        return output.ToArray();
    }
}
