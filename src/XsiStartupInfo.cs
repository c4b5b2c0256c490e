/*
 * Base startup settings copied from the device load info: credentials, access token, domain, phone
 * numbers and owner name. Only subclasses can construct it. FixUserId turns a bare user id into an
 * email-style id, using the domain of the Username or, failing that, Domain.
 */
using System;
using UC.Common.Core;
using UC.Common.Device;
using UC.Common.Extensions;
using UC.Common.Logging;

namespace Device.Xsi
{
    public class XsiStartupInfo
    {
        private string username;

        public string Username
        {
            get { return username; }
            set { username = value; }
        }

        private string password;

        public string Password
        {
            get { return password; }
            set { password = value; }
        }

        private string domain;

        public string Domain
        {
            get { return domain; }
            set { domain = value; }
        }

        private string internalTel;

        public string InternalTel
        {
            get { return internalTel; }
            set { internalTel = value; }
        }

        private string externalTel;

        public string ExternalTel
        {
            get { return externalTel; }
            set { externalTel = value; }
        }

        private string ownerName;

        public string OwnerName
        {
            get { return ownerName; }
            set { ownerName = value; }
        }

        protected XsiStartupInfo(DeviceLoadInfo info)
        {
            this.info = info;
            Username = info.Username;
            Password = info.Password;
            AccessToken = info.AccessToken;
            Domain = info.Domain;
            // The Uri is discarded. Its effect is that construction throws when Host is null or
            // not an absolute URI, before the remaining fields are set.
            new Uri(info.Host);
            OwnerName = info.OwnerName;
            InternalTel = info.InternalTel;
            ExternalTel = info.ExternalTel;
        }

        private AccessToken accessToken;

        public AccessToken AccessToken
        {
            get { return accessToken; }
            set { accessToken = value; }
        }

        private readonly DeviceLoadInfo info;

        public DeviceLoadInfo Info
        {
            get { return info; }
        }

        public string FixUserId(string userId)
        {
            // Ids that are empty or already email-style are returned unchanged.
            if (string.IsNullOrEmpty(userId) || userId.IsEmailString()) return userId;
            string userDomain, user;
            // A Username in email form supplies the domain. Otherwise Domain is used, and with
            // neither the id stays bare. For example, "1234" with Username "ann@d" becomes "1234"
            // qualified with "d".
            if (!Username.SplitEmailString(out user, out userDomain))
                userDomain = Domain;
            if (string.IsNullOrEmpty(userDomain)) return userId;
            return userId.ToEmailString(userDomain);
        }
    }
}
