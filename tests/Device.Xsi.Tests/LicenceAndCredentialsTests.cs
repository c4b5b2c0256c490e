/*
 * Covers two separate parts of the client. The licence test starts the LicenceServer program from
 * the repository on a free port, points the licence branding at it and checks that the request
 * ends in a single refusal and that the client closes its socket. The decrypt test builds a cipher
 * text by hand, using PBKDF2 with SHA-1 over 1000 iterations to make 48 bytes that serve as key
 * and IV for AES-CBC, then wraps it as Base64 and the hex of that Base64, and checks that Decrypt
 * undoes all three layers.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Device.Xsi.Client;
using UC.Common.Branding;
using UC.Common.Core;
using Xunit;

namespace Device.Xsi.Tests
{
    public class LicenceAndCredentialsTests
    {
        [Fact]
        public async Task GetLicencesEndsInTheServersRefusalAndClosesTheConnection()
        {
            // Waits for the program to print "listening on"; the using declaration kills the
            // process when the test ends.
            using var server = new StandInProcess("LicenceServer", port => $"--port {port}", "listening on");
            Branding.License.Server.Value = $"localhost:{server.Port}";

            // The refusal reaches the caller wrapped in an AggregateException that holds exactly
            // one OciException.
            var error = await Assert.ThrowsAsync<AggregateException>(() =>
                new OciProvider().GetLicences(new LoginCredentials { Username = "alice", Password = "alice-pass-1" }, "OCI"));

            var refusal = Assert.IsType<OciClient.OciException>(Assert.Single(error.InnerExceptions));
            Assert.Equal("Licence server refuses AuthenticationRequest", refusal.Message);
            // Printed polls the program's output for up to 30 seconds, so the close may be
            // reported a little after the exception.
            Assert.True(server.Printed("closed the connection"), "the client did not close the connection");
        }

        [Fact]
        public void DecryptReadsTheHexOfTheBase64OfTheEncryptedSipPassword()
        {
            // The provider's own placeholder key; the salt is the placeholder Decrypt uses.
            var key = (string)typeof(SellelioProvider).GetField("KeyCode", BindingFlags.NonPublic | BindingFlags.Static).GetRawConstantValue();
            // The 48 derived bytes split into a 32-byte AES-256 key and a 16-byte IV.
            var derived = Rfc2898DeriveBytes.Pbkdf2(key, Encoding.ASCII.GetBytes("SALT_PLACEHOLDER"), 1000, HashAlgorithmName.SHA1, 48);
            using var aes = Aes.Create();
            aes.Key = derived[..32];
            // Encoding.Unicode is UTF-16 little endian, so Decrypt must read the plain text as
            // UTF-16; the non-ASCII letter would come out wrong under an ASCII or UTF-8 reading.
            var cipher = aes.EncryptCbc(Encoding.Unicode.GetBytes("sip-Pässword-7"), derived[32..]);
            // Three layers, innermost first: AES cipher bytes, their Base64 text, then the
            // upper-case hex of that text's ASCII bytes.
            var hex = Convert.ToHexString(Encoding.ASCII.GetBytes(Convert.ToBase64String(cipher)));

            Assert.Equal("sip-Pässword-7", SellelioProvider.Decrypt(key, hex));
            // The input mixes lower- and upper-case hex digits, so ConvertHex must accept both.
            Assert.Equal("Jk+/=", SellelioProvider.ConvertHex("4a6b2B2f3D"));
        }
    }
}
