// Stand-in for the host application's SDK (UC.Common.Core); not the host's own code.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UC.Common.Device;
using UC.Common.Localization;

namespace UC.Common.Core
{
    public class AccessToken
    {
        public AccessToken(string value)
        {
            Value = value;
        }

        public string Value { get; }

        /// <summary>A token that does not expire.</summary>
        public static AccessToken Permanent(string token) => new AccessToken(token);
    }

    public class LoginCredentials : ICloneable
    {
        public string Username { get; set; }

        public string Password { get; set; }

        public string Server { get; set; }

        /// <summary>The server the user logs in to; the stand-in host has no default of its own.</summary>
        public string ServerOrDefault => Server ?? string.Empty;

        public AccessToken AccessToken { get; set; }

        public object Clone() => MemberwiseClone();
    }

    public interface IProvider
    {
        string Id { get; }
    }

    public interface ICredentialsProvider : IProvider
    {
        Task<LoginCredentials> ProvideCredentials(LoginCredentials creds, string providerId, bool auto);
    }

    public interface IProfileProvider : IProvider
    {
        Task<UserProfile> GetUserProfile(LoginCredentials credentials);

        Task<DeviceProfile[]> GetDeviceProfiles(LoginCredentials credentials);

        Task ChangePassword(LoginCredentials creds, string oldPassword, string newPassword);
    }

    public interface IPolicyProvider : IProvider
    {
        Task<Policy[]> GetPolicies(LoginCredentials credentials, string partnerId);

        event EventHandler PoliciesChanged;
    }

    /// <summary>Features of the host that a policy switches on or off.</summary>
    public enum ControlledFeature
    {
        XsiVoiceMail,
        XsiSimultaneousRing,
        XsiCallForward,
        XsiVideoIncoming,
        XsiDirectoryContact,
        XsiDirectoryEnterprise,
        XsiDirectoryPersonal,
        XsiDirectoryGroup
    }

    public class Policy
    {
        public string Id { get; set; }

        public ControlledFeature PolicyFeature { get; set; }

        public bool IsActive { get; set; }
    }

    public class UserProfile
    {
        public string Name { get; set; }

        public string Department { get; set; }

        public string Email { get; set; }

        public string UserId { get; set; }

        public string InternalTel { get; set; }

        public string ExternalTel { get; set; }

        public DateTime? PasswordExpiresUtc { get; set; }
    }

    /// <summary>What the user searches the directory for.</summary>
    public class SearchParameters
    {
        public string Query { get; set; }

        public PhoneNumber TelephoneNumber { get; set; }

        public IEnumerable<string> Names { get; set; }

        public string EmailAddress { get; set; }

        public IEnumerable<string> Others { get; set; }

        /// <summary>The first result wanted, counted from 0.</summary>
        public int Offset { get; set; }

        /// <summary>How many results are wanted.</summary>
        public int Count { get; set; }
    }

    public interface ILicenseProvider : IProvider
    {
        Task<License[]> GetLicences(LoginCredentials credentials, string providerId);
    }

    public class License
    {
        public License(string name, string key, int count)
        {
            Name = name;
            Key = key;
            Count = count;
        }

        public string Name { get; }

        public string Key { get; }

        public int Count { get; }
    }

    /// <summary>The ids of the device providers.</summary>
    public static class DeviceProviders
    {
        public const string CTI = "CTI";
    }
}
