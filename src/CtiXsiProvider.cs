/*
 * Gives the CTI form of an XSI provider: each operation builds a fresh XsiCtiClient from the given
 * credentials, makes one call and disposes the client when its using block ends. Every client made
 * here sends its outgoing and incoming data to the data logger under the CTI tag. Changing the
 * password also saves the new one, encrypted, in preferences.
 */
using System;
using System.Threading.Tasks;
using Device.Xsi.Client;
using Device.Xsi.Client.Cti;
using Device.Xsi.Client.EventArgs;
using UC.Common;
using UC.Common.Core;
using UC.Common.Extensions;
using UC.Common.Logging;
using UC.Common.Preferences;

namespace Device.Xsi
{
	public class CtiXsiProvider : XsiProvider
	{
		/// <summary>
		/// The entropy of the password saved in the preferences: the provider id, as the HTTP provider does.
		/// </summary>
		private const string Entropy = DeviceProviders.CTI;

		public CtiXsiProvider() : base(DeviceProviders.CTI)
		{ }

		public override async Task ChangePassword(LoginCredentials creds, string oldPassword, string newPassword)
		{
			using (XsiCtiClient client = await GetCtiClient(creds))
			{
				await client.ChangePassword(oldPassword, newPassword, default);
				// This runs only after the server call completes, so if ChangePassword throws, the
				// stored password stays as it was.
				Preferences.Default.SetEncryptedString(Preferences.Default.MiCCCTIPassword, newPassword, Entropy);
			}
		}

		protected override async Task<Services> InnerGetServices(LoginCredentials credentials)
		{
			using (var client = await GetCtiClient(credentials))
			{
				// The await inside the using keeps the client alive until the reply arrives;
				// returning the task unawaited would dispose it too early.
				return await client.GetServices();
			}
		}

		protected override async Task<Versions> InnerGetVersions(LoginCredentials credentials)
		{
			using (var client = await GetCtiClient(credentials))
			{
				return await client.GetVersions();
			}
		}

		protected override async Task<AccessDevices1> InnerGetDeviceProfiles(LoginCredentials credentials)
		{
			using (var client = await GetCtiClient(credentials))
			{
				return await client.GetDeviceProfile();
			}
		}

		protected override async Task<Profile> InnerGetUserProfile(LoginCredentials credentials)
		{
			using (var client = await GetCtiClient(credentials))
			{
				return await client.GetProfile();
			}
		}

		protected override async Task<T> InnerFetchService<T>(LoginCredentials credentials, string service)
		{
			using (var client = await GetCtiClient(credentials))
			{
				return await client.FetchServiceAs<T>(service);
			}
		}

		private async Task<XsiCtiClient> GetCtiClient(LoginCredentials e)
		{
			// The handlers are attached only after FromBranding returns, so any traffic during
			// that call itself is not logged here.
			XsiCtiClient result = await XsiCtiClient.FromBranding(e.Username, e.Password, e.Server);

			result.Received += Data_Received;
			result.Sent += Data_Sent;
			return result;
		}

		/// <summary>
		/// This and Data_Received log under the same provider tag and differ only in direction.
		/// </summary>
		private void Data_Sent(object _, CtiDataEventArgs f)
		{
			DataLogger.Log(DeviceProviders.CTI, DataDirection.Out, f.Buffer, f.Encoding);
		}

		private void Data_Received(object _, CtiDataEventArgs f)
		{
			DataLogger.Log(DeviceProviders.CTI, DataDirection.In, f.Buffer, f.Encoding);
		}
	}
}
