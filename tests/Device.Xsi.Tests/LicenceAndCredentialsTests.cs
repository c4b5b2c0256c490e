using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Device.Xsi.Client;
using UC.Common.Branding;
using UC.Common.Core;
using Xunit;

namespace Device.Xsi.Tests
{
    /// <summary>Runs the stand-in licence server (stubs/LicenceServer, always refuses) over TLS on a free loopback port.</summary>
    sealed class LicenceServerProcess : IDisposable
    {
        readonly Process _server;
        readonly ConcurrentQueue<string> _output = new ConcurrentQueue<string>();

        public LicenceServerProcess()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            var bin = new DirectoryInfo(AppContext.BaseDirectory);
            var root = bin;
            while (!Directory.Exists(Path.Combine(root.FullName, "stubs")))
            {
                root = root.Parent;
            }
            var dll = Path.Combine(root.FullName, "stubs", "LicenceServer", "bin", bin.Parent.Name, "net10.0", "LicenceServer.dll");
            _server = Process.Start(new ProcessStartInfo("dotnet", $"\"{dll}\" --port {Port} --tls")
            {
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false
            });
            _server.OutputDataReceived += (s, e) => { if (e.Data != null) _output.Enqueue(e.Data); };
            _server.ErrorDataReceived += (s, e) => { };
            _server.BeginOutputReadLine();
            _server.BeginErrorReadLine();
            if (!Printed("listening on"))
            {
                Dispose();
                throw new InvalidOperationException("The stand-in licence server did not start");
            }
        }

        public int Port { get; }

        /// <summary>Waits up to 30 s for the server to print a line containing <paramref name="text"/>.</summary>
        public bool Printed(string text) => SpinWait.SpinUntil(() => _output.Any(line => line.Contains(text)), TimeSpan.FromSeconds(30));

        public void Dispose()
        {
            try
            {
                _server.Kill();
                _server.WaitForExit(5000);
            }
            catch (InvalidOperationException)
            {
            }
        }
    }

    public class LicenceAndCredentialsTests
    {
        [Fact]
        public async Task GetLicencesEndsInTheServersRefusalAndClosesTheConnection()
        {
            using var server = new LicenceServerProcess();
            Branding.License.Server.Value = $"localhost:{server.Port}";

            var error = await Assert.ThrowsAsync<AggregateException>(() =>
                new OciProvider().GetLicences(new LoginCredentials { Username = "alice", Password = "alice-pass-1" }, "OCI"));

            var refusal = Assert.IsType<OciClient.OciException>(Assert.Single(error.InnerExceptions));
            Assert.Equal("Licence server refuses AuthenticationRequest", refusal.Message);
            Assert.True(server.Printed("closed the connection"), "the client did not close the connection");
        }

        [Fact]
        public void DecryptReadsTheHexOfTheBase64OfTheEncryptedSipPassword()
        {
            // The provider's own placeholder key; the salt is the placeholder Decrypt uses.
            var key = (string)typeof(SellelioProvider).GetField("KeyCode", BindingFlags.NonPublic | BindingFlags.Static).GetRawConstantValue();
            var derived = Rfc2898DeriveBytes.Pbkdf2(key, Encoding.ASCII.GetBytes("SALT_PLACEHOLDER"), 1000, HashAlgorithmName.SHA1, 48);
            using var aes = Aes.Create();
            aes.Key = derived[..32];
            var cipher = aes.EncryptCbc(Encoding.Unicode.GetBytes("sip-Pässword-7"), derived[32..]);
            var hex = Convert.ToHexString(Encoding.ASCII.GetBytes(Convert.ToBase64String(cipher)));

            Assert.Equal("sip-Pässword-7", SellelioProvider.Decrypt(key, hex));
            Assert.Equal("Jk+/=", SellelioProvider.ConvertHex("4a6b2B2f3D"));
        }
    }
}
