/*
 * Exchanges a username and password with a remote authentication client for a subscriber id and an
 * encrypted SIP password, then decrypts that password. ProvideCredentials calls the client, passes
 * the returned password through Decrypt, and closes the client once the request ends. Decrypt
 * relies on ConvertHex to turn hex text into Base64 text first.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Security.Cryptography;
using System.IO;
using Device.Xsi;
using UC.Common.Core;
using UC.Common.Utils;
using UC.Common.Logging;
using UC.Common.Preferences;

namespace Device.Xsi
{
	/// <summary>
	/// Sellelio Xsi Credential Provider plugin.
	/// </summary>
	public class SellelioProvider : ICredentialsProvider
	{
		private const string KeyCode = "KEY_PLACEHOLDER";

		/// <summary>
		/// Provider id.
		/// </summary>
		public string Id
		{
			// The id is the class name, so renaming the class changes the id.
			get { return nameof(SellelioProvider); }

		}


		/// <summary>
		/// Provide Credentials given the existing username and password.
		/// </summary>
		/// <param name="creds"></param>
		/// <param name="providerId"></param>
		/// <param name="auto"></param>
		public async Task<LoginCredentials> ProvideCredentials(LoginCredentials creds, string providerId, bool auto)
		{
			var client = new WelneTo.ClientAuthenticationClient();
			try
			{
				try
				{
					var subscriberInformation = await client.processRequestAsync(creds.Username, creds.Password);
					// A clone is changed, so the caller's credentials keep their original username
					// and password.
					var re = (LoginCredentials)creds.Clone();
					re.Username = subscriberInformation.subscriberId;
					re.Password = SellelioProvider.Decrypt(SellelioProvider.KeyCode, subscriberInformation.sipPassword);
					return re;
				}
				catch (Exception ex)
				{
					Logger.Exception(ex, Tag.Header, "Failed to get credentials", 36);
					throw;
				}
			}
			finally
			{
				// This close runs whether the request succeeded or threw.
				await TaskUtils.WaitSilent(() => client.CloseAsync(), null);
			}
		}
		
		public static string Decrypt(string password, string hexInput)
		{
			// Hex pairs decode to characters that form Base64 text, which is decoded to bytes
			// below.
			var input = ConvertHex(hexInput);
			var rgbSalt = Encoding.ASCII.GetBytes("SALT_PLACEHOLDER");

			var pdb = new Rfc2898DeriveBytes(password, rgbSalt);
			var algo = new RijndaelManaged
			{
				KeySize = 256,
				BlockSize = 128
			};
			// Key and IV are read in order from one PBKDF2 stream: the first 32 bytes are the key,
			// the next 16 the IV.
			algo.Key = pdb.GetBytes(algo.KeySize / 8);
			algo.IV = pdb.GetBytes(algo.BlockSize / 8);

			using (var memoryStream = new MemoryStream())
			{
				using (var cryptoStream = new CryptoStream(memoryStream, algo.CreateDecryptor(), CryptoStreamMode.Write))
				{
					var bytes = Convert.FromBase64String(input);
					cryptoStream.Write(bytes, 0, bytes.Length);
					cryptoStream.FlushFinalBlock();
				}

				// The plaintext bytes are read as UTF-16.
				return (Encoding.Unicode.GetString(memoryStream.ToArray()));
			}

		}

		public static string ConvertHex(string hexString)
		{
			var result = String.Empty;
			// Each two hex digits become one character, so "4142" yields "AB"; odd-length input
			// makes Substring throw on the last step.
			for (var i = 0; i < hexString.Length; i += 2)
			{
				var convertedChar = Convert.ToChar(Convert.ToUInt32(hexString.Substring(i, 2), 16));
				result += convertedChar.ToString();
			}

			return result;
		}	
	}
}
