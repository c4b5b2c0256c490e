/*
 * Fetches the signed-in user's licenses from an OCI server over SSL, at the license server set in
 * branding. It connects, authenticates, then requests the user's service assignment list. Each row
 * becomes a License only if its key has a non-null name in the branded license map and its flag
 * parses as true. The client is disconnected in a finally block and then disposed.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

using Device.Xsi.Client;

using UC.Common.Branding;
using UC.Common.Core;

namespace Device.Xsi
{
    public class OciProvider : IProvider, ILicenseProvider
    {
        /// <summary>
        /// A fixed identifier that does not depend on any instance state.
        /// </summary>
        public string Id
        {
            get
            {
                return "OCI";
            }
        }

        public OciProvider()
        {
        }

        public async Task<License[]> GetLicences(LoginCredentials credentials, string providerId)
        {
            using (var client = new OciClient())
            {
                client.Server = Branding.License.Server.Value;
                client.User = credentials.Username;
                client.Password = credentials.Password;
                client.UseSsl = true;

                try
                {
                    // Authentication needs an open connection, so Connect must complete first.
                    await client.Connect()
                                .ConfigureAwait(continueOnCapturedContext: false);

                    await client.Authenticate()
                                .ConfigureAwait(continueOnCapturedContext: false);

                    var licenseMap = Branding.License.LicensesMap.Value;
                    var result = await client.GetUserServiceAssignmentListRequest()
                                             .ConfigureAwait(continueOnCapturedContext: false);
                    // Column 0 of each row is taken as the service key and column 1 as its
                    // assigned flag.
                    var licenses = result.Rows.Select(x =>
                                              {
                                                  string key = x[0];
                                                  string name = licenseMap[key];
                                                  // A null name drops the row, so services with no
                                                  // branded name never reach the result.
                                                  if (name == null)
                                                  {
                                                      return null;
                                                  }

                                                  bool isLicensed;
                                                  // bool.TryParse ignores case, so "True" keeps the
                                                  // row, while "false", "yes" or an empty cell drop
                                                  // it.
                                                  if (!bool.TryParse(x[1], out isLicensed) || !isLicensed)
                                                  {
                                                      return null;
                                                  }

                                                  // Each kept service counts as exactly one license.
                                                  return new License(name,
                                                                     key,
                                                                     1);
                                              })
                                              .Where(x => x != null)
                                              .ToArray();

                    return licenses;
                }
                finally
                {
                    // This runs even when Connect or Authenticate throws, and before the using
                    // block disposes the client.
                    await client.Disconnect()
                                .ConfigureAwait(continueOnCapturedContext: false);
                }
            }
        }
    }
}
