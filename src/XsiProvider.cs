/*
 * Turns Xsi server data into the program's policy, user-profile and device-profile models, while
 * subclasses supply the server calls through the abstract Inner methods. GetPolicies maps service
 * names onto controlled features through PolicyNameToPolicyFeatureMap and fills in every mapped
 * feature it did not find as an inactive policy. GetUserProfile normalises the fetched profile's
 * number, name and password expiry. GetDeviceProfiles collects access devices, active anywhere
 * locations and remote office into dialing endpoints, then downloads per-device profile XML over
 * HTTP. It keeps at most one deskphone, one Bsaf and one soft-client profile, and places a user
 * profile carrying the endpoints first.
 */
namespace Device.Xsi
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net;
    using System.Net.Http;
    using System.Text;
    using System.Threading.Tasks;
    using System.Web;
    using System.Xml;
    using Device.Xsi.Extensions;
    using UC.Common;
    using UC.Common.Core;
    using UC.Common.Device;
    using UC.Common.Exceptions;
    using UC.Common.Extensions;
    using UC.Common.Localization;
    using UC.Common.Logging;
    using UC.Common.Networking;
    using UC.Common.Branding;

    /// <summary>
    /// The provider id given to the constructor is exposed as Id, and GetCurrentDeviceType compares
    /// it to choose the device type of the leading user profile.
    /// </summary>
    public abstract class XsiProvider : IProfileProvider, IProvider, IPolicyProvider
    {
        /// <summary>
        /// Seconds allowed for each per-device profile download; FetchDeviceProfiles sets it as the
        /// HttpClient timeout.
        /// </summary>
        public const int ProfileTimeoutSeconds = 5;

        #region PolicyNameToPolicyFeatureMap

        /// <summary>
        /// Keys match without regard to case, and GetPolicies looks them up with spaces removed
        /// from service names. One name can enable several features, and several names share
        /// XsiDirectoryContact, so a feature is active when any of its names is returned.
        /// </summary>
        public static readonly Dictionary<string, ControlledFeature[]> PolicyNameToPolicyFeatureMap =
            new Dictionary<string, ControlledFeature[]>(StringComparer.OrdinalIgnoreCase)
            {
                {dg.gd.ab(), new[]{ControlledFeature.XsiVoiceMail}},
                {dg.gd.aC(), new[]{ControlledFeature.XsiSimultaneousRing}},
                {dg.gd.ac(), new[]{ControlledFeature.XsiCallForward}},
                {dg.gd.aD(), new[]{ControlledFeature.XsiVideoIncoming}},
                {dg.gd.ad(), new[]{ControlledFeature.XsiDirectoryContact}},
                {dg.gd.aE(), new[]{ControlledFeature.XsiDirectoryContact}},
                {dg.gd.ae(), new[]{ControlledFeature.XsiDirectoryContact}},
                {dg.gd.aF(), new[]{ControlledFeature.XsiDirectoryContact, ControlledFeature.XsiDirectoryEnterprise}},
                {dg.gd.af(), new[]{ControlledFeature.XsiDirectoryContact, ControlledFeature.XsiDirectoryEnterprise, ControlledFeature.XsiDirectoryPersonal, ControlledFeature.XsiDirectoryGroup}},
            };

        #endregion

        private readonly string _id;

        protected XsiProvider(string providerId)
        {
            _id = providerId;
        }

        public string Id
        {
            get { return _id; }
        }

        public abstract Task ChangePassword(LoginCredentials creds, string oldPassword, string newPassword);

        /// <summary>
        /// Adds one active policy per mapped feature for each matching service, then one inactive
        /// policy, whose Id is the feature name, for each mapped feature still missing. For
        /// example, if only a service mapping to XsiVoiceMail comes back, the result is that active
        /// policy plus inactive ones for every other distinct feature. A feature enabled by two
        /// returned services appears active twice.
        /// </summary>
        public virtual async Task<Policy[]> GetPolicies(LoginCredentials credentials, string partnerId)
        {
            var services = await InnerGetServices(credentials);
            var policies = new List<Policy>();

            foreach (var service in services.service)
            {
                ControlledFeature[] featuresControlledByPolicy;
                // Because spaces are removed before the lookup, a service name that differs from a
                // key only by spaces still matches. The Policy Id keeps the name as the server
                // sent it.
                if (PolicyNameToPolicyFeatureMap.TryGetValue(service.name.RemoveSpaces(), out featuresControlledByPolicy))
                {
                    foreach (var feature in featuresControlledByPolicy)
                    {
                        policies.Add(new Policy {Id = service.name, PolicyFeature = feature, IsActive = true});
                    }
                }
            }

            // Distinct keeps each feature once even though XsiDirectoryContact appears under
            // several keys, so each missing feature gives exactly one inactive policy.
            foreach (var feature in PolicyNameToPolicyFeatureMap.Values.SelectMany(_ => _).Distinct())
            {
                if (policies.All(_ => _.PolicyFeature != feature))
                {
                    policies.Add(new Policy {Id = feature.ToString(), PolicyFeature = feature, IsActive = false});
                }
            }

            return policies.ToArray();
        }

        protected abstract Task<Client.Services> InnerGetServices(LoginCredentials credentials);

        protected abstract Task<Client.Versions> InnerGetVersions(LoginCredentials credentials);

        protected abstract Task<Client.AccessDevices1> InnerGetDeviceProfiles(LoginCredentials credentials);

        public event EventHandler PoliciesChanged;

        /// <summary>
        /// Fetches the raw profile from the subclass and maps it onto UserProfile. The external
        /// number is built from the details number and the country code, and the password expiry is
        /// turned into an absolute UTC time.
        /// </summary>
        public async Task<UserProfile> GetUserProfile(LoginCredentials credentials)
        {
            var profile = await InnerGetUserProfile(credentials);
            
            string internalNumber = profile.details.number.ToStringEmptyIfNull();
            // A number that already contains the dg.gd.t() value is kept as is. Any other number
            // gets that value and the country code placed in front before CreateNumber parses it.
            internalNumber = internalNumber.Contains(dg.gd.t()) ? internalNumber : dg.gd.t() + profile.countryCode + internalNumber;
            var number = AreaProvider.Default.CreateNumber(internalNumber, null);

            // Converts the full name from UTF-8 to ASCII with an empty-string replacement
            // fallback, so every non-ASCII character is dropped rather than substituted. For
            // example, a name containing an accented letter loses that letter.
            var userName = Encoding.ASCII.GetString(Encoding.Convert(
                    Encoding.UTF8,
                    Encoding.GetEncoding(Encoding.ASCII.EncodingName,
                        new EncoderReplacementFallback(string.Empty),
                        new DecoderExceptionFallback()),
                    Encoding.UTF8.GetBytes(profile.FullName)));

            DateTime? passwordExpiresUtc = null;
            // An expiry is set only when the server marked the field as specified and the day
            // count lies strictly between int.MinValue and int.MaxValue, so either extreme leaves
            // PasswordExpiresUtc null.
            if (profile.passwordExpiresDaysSpecified && 
                // Ignore false positive 'comparing int to int.maxvalue'
                profile.passwordExpiresDays > int.MinValue && profile.passwordExpiresDays < int.MaxValue)
            {
                // The days are counted from the moment of this call, so a negative count gives an
                // expiry that is already in the past.
                passwordExpiresUtc = DateTime.UtcNow.AddDays(profile.passwordExpiresDays);
            }

            return new UserProfile
            {
                Name = HttpUtility.HtmlDecode(profile.FullName).FixBrokenChars(),
                Department = profile.additionalDetails.department,
                Email = profile.additionalDetails.emailAddress,
                UserId = profile.details.userId,
                InternalTel = profile.details.extension,
                ExternalTel = dg.gd.t() + number.Tel,
                PasswordExpiresUtc = passwordExpiresUtc,
            };
        }

        protected abstract Task<Client.Profile> InnerGetUserProfile(LoginCredentials credentials);

        
        /// <summary>
        /// Returns the user profile first, followed by any kept deskphone, Bsaf and soft-client
        /// profiles in download order. An OutlookAppId profile is added last when branding enables
        /// it. Device lookups run only when flipXapiTel is false. A DeviceGroupsNotProvisioned
        /// failure there is swallowed, and any other AuthoritiveFailureException propagates.
        /// </summary>
        public async Task<DeviceProfile[]> GetDeviceProfiles(LoginCredentials credentials)
        {
            var deviceProfiles = new List<DeviceProfile>();

            bool hasActiveBsaf = false, hasActiveTouchpoint = false;

            var flipXapiTel = Branding.Current.TryGetStringOrDefault(dg.gd.Ct(), bool.FalseString).ToSafe(false);
            // hasActiveDeskphone starts as the negation of the converted branding value. With the
            // default false string, deskphone profiles are never kept; only a value that converts
            // to true lets the first complete deskphone in.
            bool hasActiveDeskphone = !Branding.Current.TryGetStringOrDefault(dg.gd.CU(), bool.FalseString).ToSafe(true);

            Dictionary<string, DialingEndpointInfo> dialingEndpoints = null;
            // Next ordinal for endpoints other than the all-devices entry, which gets 0. The
            // others count up from 1 in creation order: access devices first, then anywhere
            // locations, then remote office.
            int allDialingEndpointOrdinal = 1;

            var versions = await InnerGetVersions(credentials);
            // Versions are fetched whatever flipXapiTel says, and the prefixed baseline becomes
            // the user profile's PlatformVersion.
            var baseline = dg.gd.Cu() + versions.commands.baseline;

            if (flipXapiTel == false)
            {
                try
                {
                    var accessDevices = await InnerGetDeviceProfiles(credentials);

                    // Endpoints are keyed by deviceLinePort. The value selector receives a
                    // collection and describes the endpoint from its first device only.
                    dialingEndpoints = accessDevices.accessDevice.ToEnumerableWithNullCheck()
                            .ToSafeDictionary(
                                _ => _.deviceLinePort,
                                _ =>
                                {
                                    var first = _.First();

                                    // A device is the all-devices entry only when endpointType is
                                    // All and that type was flagged as specified.
                                    var isAllDevice = first.endpointType == Client.AccessDeviceEndpointType.All && first.endpointTypeSpecified;

                                    var deviceClass = DeviceClass.User;
                                    var deviceType = first.deviceType;
                                    // When the version carries the first marker, it decides
                                    // between an Outlook touch and an Outlook desktop class. Any
                                    // other version keeps the User class and the server's device
                                    // type.
                                    if (first.version.ToStringEmptyIfNull().Contains(dg.gd.aZ()))
                                    {
                                        if (first.version.ToStringEmptyIfNull().Contains(dg.gd.Co()) || first.version.ToStringEmptyIfNull().Contains(dg.gd.CP()))
                                        {
                                            deviceType = dg.gd.Cp();
                                            deviceClass = DeviceClass.OutlookTouch;
                                        }
                                        else
                                        {
                                            deviceType = dg.gd.CQ();
                                            deviceClass = DeviceClass.OutlookDesktop;
                                        }
                                    }

                                    string deviceName = isAllDevice ? dg.gd.Cq() : first.endpointType + dg.gd.Bn() + first.deviceLinePort;
                                    // This device type overrides the version-based choice,
                                    // resetting the class to User and taking the type name from
                                    // branding.
                                    if (first.deviceType == dg.gd.CR())
                                    {
                                        deviceName = dg.gd.Cr() + first.deviceName;
                                        deviceClass = DeviceClass.User;
                                        deviceType = Branding.Xsi.FmcNameString.Value;
                                    }

                                    // The ordinal counter advances only for non-all endpoints, at
                                    // the moment each one is built.
                                    return new DialingEndpointInfo(deviceName, first.deviceLinePort, deviceType, deviceClass, isAllDevice)
                                    {
                                        Ordinal = isAllDevice ? 0 :allDialingEndpointOrdinal++
                                    };
                                });

                    try
                    {
                        // Active anywhere locations become HostedAnywhere endpoints keyed by phone
                        // number. Any exception in this block is ignored, so device discovery
                        // carries on without them.
                        var hostedAnywhere = await InnerFetchService<Client.BroadWorksAnywhereInfo>(credentials, dg.gd.CV());
                        foreach (var location in hostedAnywhere.locations.ToEnumerableWithNullCheck())
                        {
                            if (location.active)
                            {
                                dialingEndpoints.Add(location.phoneNumber.Value,
                                    new DialingEndpointInfo(dg.gd.Cv() + location.phoneNumber.Value, location.phoneNumber.Value, location.description, DeviceClass.HostedAnywhere, false)
                                    {
                                        Ordinal = allDialingEndpointOrdinal++
                                    });
                            }
                        }
                    }
                    catch
                    {
                    }

                    try
                    {
                        // When remote office is active, a single HostedAnywhere endpoint is added
                        // under a fixed key.
                        var fetchedService = await InnerFetchService<Client.RemoteOffice>(credentials, dg.gd.Z());
                        if (fetchedService.active)
                        {
                            dialingEndpoints.Add(dg.gd.T(), new DialingEndpointInfo(dg.gd.T(), dg.gd.T(), dg.gd.CW(), DeviceClass.HostedAnywhere, false)
                            {
                                Ordinal = allDialingEndpointOrdinal++
                            });
                        }
                    }
                    catch
                    {
                        // Ignore, we don't care about actually getting it
                    }

                    // Profile XML for all access devices is downloaded concurrently. Task.WhenAll
                    // returns the results in device order, so within each class the first
                    // qualifying profile in that order is kept.
                    var allDialingPoints = await Task.WhenAll(accessDevices.accessDevice.ToEnumerableWithNullCheck().Select(_ => GetDeviceProfiles(_, credentials)));
                    var profiles = allDialingPoints.SelectMany(_ => _).ToArray();
                    for (int i = 0; i < profiles.Length; i++)
                    {
                        var profile = profiles[i];
                        if (profile.DeviceClass == DeviceClass.Deskphone)
                        {
                            // Deskphone, Bsaf and soft-client profiles remove their endpoint by Id
                            // whether or not they are kept, so those devices do not appear as
                            // dialing endpoints.
                            dialingEndpoints.Remove(profile.Id);

                            // A deskphone is kept only if none is held yet and it has a server,
                            // username and password.
                            if (!hasActiveDeskphone && profile.Server != null &&
                                profile.Username != null && profile.Password != null)
                            {
                                deviceProfiles.Add(profile);
                                hasActiveDeskphone = true;
                            }
                        }
                        else if (profile.DeviceClass == DeviceClass.Bsaf)
                        {
                            dialingEndpoints.Remove(profile.Id);
                            if (!hasActiveBsaf)
                            {
                                deviceProfiles.Add(profile);
                                hasActiveBsaf = true;
                            }
                        }
                        else if (profile.DeviceClass == DeviceClass.SoftClient)
                        {
                            // The endpoint is read before it is removed so the kept soft client
                            // can take its display name. With no matching endpoint, DeviceName
                            // becomes null.
                            dialingEndpoints.TryGetValue(profile.Id, out DialingEndpointInfo endpointInfo);
                            dialingEndpoints.Remove(profile.Id);
                            if (!hasActiveTouchpoint)
                            {
                                profile.DeviceName = endpointInfo?.Name;
                                deviceProfiles.Add(profile);
                                hasActiveTouchpoint = true;
                            }
                        }
                    }
                }
                catch (AuthoritiveFailureException ex)
                {
                    // Only a missing device-group provisioning is tolerated. dialingEndpoints then
                    // stays null unless the all-devices branding adds an entry below.
                    if (ex.Failure != AuthoritiveFailureException.FailureType.DeviceGroupsNotProvisioned)
                    {
                        throw;
                    }
                }
            }

            // When device endpoints were skipped, or that failure was swallowed, dialingEndpoints
            // is still null, so the endpoint goes into a new dictionary.
            if (Branding.Xsi.AllDevicesEndpoint.Value)
            {
                var allDevicesEndpoint = DialingEndpointInfo.XsiNoneSet(Branding.Xsi.RingAllDevices.Value);
                dialingEndpoints = dialingEndpoints ?? new Dictionary<string, DialingEndpointInfo>();
                dialingEndpoints.Add(allDevicesEndpoint.Id, allDevicesEndpoint);
            }

            // The user profile is inserted at index 0 so it always comes first. It carries the
            // caller's credentials, and its DialingEndpoints is null when no dictionary was ever
            // created.
            deviceProfiles.Insert(0, new DeviceProfile(dg.gd.Bh())
            {
                DeviceClass = DeviceClass.User,
                DeviceType = GetCurrentDeviceType(),
                DialingEndpoints = dialingEndpoints?.Values.ToArray(),
                Server = credentials.Server,
                AccessToken = credentials.AccessToken,
                Username = credentials.Username,
                Password = credentials.Password,
                PlatformVersion = baseline,
            });

            // The extra profile is added only when the branding value converts to true; the false
            // string is the default.
            if (Branding.Current.TryGetStringOrDefault(
                dg.gd.Cw(),
                bool.FalseString).To(false))
            {
                deviceProfiles.Add(new DeviceProfile(dg.gd.CX())
                {
                    DeviceClass = DeviceClass.OutlookAppId,
                    DeviceType = DeviceType.five9,
                    Server = credentials.Server,
                    AccessToken = credentials.AccessToken,
                });
            }

            return deviceProfiles.ToArray();
        }

        /// <summary>
        /// The provider Id is compared with default, case-sensitive string equality. A match gives
        /// TDesk and every other Id gives Xmobile.
        /// </summary>
        private DeviceType GetCurrentDeviceType()
        {
            if (Id.Equals(dg.gd.aB()))
            {
                return DeviceType.TDesk;
            }

            return DeviceType.Xmobile;
        }

        /// <summary>
        /// Downloads XML profiles only when the device has a type URL, resolving a fixed relative
        /// path against it. It also adds a Bsaf profile when the device type or name equals a
        /// branding string, so a device can yield both kinds.
        /// </summary>
        private async Task<DeviceProfile[]> GetDeviceProfiles(Client.AccessDevice device, LoginCredentials credentials)
        {
            var profiles = new List<DeviceProfile>();
            if (!string.IsNullOrEmpty(device.deviceTypeUrl))
            {
                profiles.AddRange(await FetchDeviceProfiles(new Uri(new Uri(device.deviceTypeUrl), dg.gd.Cs()),
                    device.deviceLinePort,
                    device.deviceName,
                    device.deviceType,
                    device.version,
                    device.deviceUserNamePassword?.userName,
                    device.deviceUserNamePassword?.password));
            }

            if (device.deviceType == Branding.Current.GetString(dg.gd.CT()) ||
                device.deviceName == Branding.Current.GetString(dg.gd.CT()))
            {
                profiles.Add(new DeviceProfile(device.deviceLinePort) {DeviceClass = DeviceClass.Bsaf, DeviceType = DeviceType.Cisco_Switch,
                    Username = credentials.Username});
            }

            return profiles.ToArray();
        }

        /// <summary>
        /// HTTP failures are logged rather than thrown, and an XmlException while parsing yields an
        /// empty array. The device fields are passed through so each parsed profile can be tied to
        /// its line.
        /// </summary>
        private static async Task<DeviceProfile[]> FetchDeviceProfiles(Uri absoluteUri, 
            string deviceLineId, string deviceName, string deviceType, string deviceVersion, string username, string password)
        {
            var cachedProfiles = new List<DeviceProfile>();

            using (var client = HttpClientFactory.Default.CreateHttpClient(handler =>
                {
                    // Credentials are registered for two authentication types on the same URI only
                    // when both username and password are present. Otherwise the request is sent
                    // without credentials.
                    if (username != null && password != null)
                    {
                        handler.Credentials = new CredentialCache
                                              {
                                                  {absoluteUri, dg.gd.C(), new NetworkCredential(username, password)},
                                                  {absoluteUri, dg.gd.CS(), new NetworkCredential(username, password)},
                                              };
                    }

                    return handler;
                }))
            {
                // Initial reply, left in place when the request fails and then handed to the
                // parser below anyway.
                string reply = dg.gd.Cx();
                try
                {
                    client.Timeout = TimeSpan.FromSeconds(ProfileTimeoutSeconds);
                    reply = await client.ExecuteWithHeaders(absoluteUri.ToString());
                }
                catch (Exception ex)
                {
                    var webEx = ex as HttpResponseException;
                    // A 404 is logged as a formatted error naming the URI, line, device name and
                    // type. Every other failure logs the exception itself.
                    if (webEx != null && webEx.StatusCode == HttpStatusCode.NotFound)
                    {
                        Logger.Error(string.Format(dg.gd.CY(), absoluteUri, deviceLineId, deviceName, deviceType));
                    }
                    else
                    {
                        Logger.Exception(ex);
                    }
                }

                try
                {
                    var profiles = reply.ToXDocument().ToDeviceProfiles(
                                    deviceLineId,
                                    deviceName,
                                    deviceType,
                                    deviceVersion);

                    // A null result from ToDeviceProfiles simply adds nothing.
                    if (profiles != null)
                    {
                        cachedProfiles.AddRange(profiles);
                    }
                }
                catch (XmlException)
                {
                }
            }

            return cachedProfiles.ToArray();
        }

        /// <summary>
        /// Subclasses return the named service as T. Both callers in GetDeviceProfiles catch every
        /// exception it throws.
        /// </summary>
        protected abstract Task<T> InnerFetchService<T>(LoginCredentials credentials, string service);
    }
}
