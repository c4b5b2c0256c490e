// Stand-in for the host application's SDK (UC.Common.Device); not the host's own code.
using System.Collections.Generic;
using UC.Common.Core;
using UC.Common.Device.Features;

namespace UC.Common.Device
{
    public enum DeviceClass
    {
        Unknown,
        User,
        SipClient,
        XmppClient,
        Deskphone,
        SoftClient,
        Bsaf,
        HostedAnywhere,
        OutlookTouch,
        OutlookDesktop,
        OutlookAppId
    }

    public static class DeviceTypes
    {
        public const string XlinkXsi = "XlinkXsi";
    }

    /// <summary>A device or account the user can work with, as a provider found it.</summary>
    public class DeviceProfile
    {
        public DeviceProfile(string id)
        {
            Id = id;
        }

        public string Id { get; }

        public DeviceClass DeviceClass { get; set; }

        public DeviceType DeviceType { get; set; }

        public string DeviceName { get; set; }

        public string Domain { get; set; }

        public string Server { get; set; }

        public int? Port { get; set; }

        public string Username { get; set; }

        public string Extension { get; set; }

        public string Password { get; set; }

        public AccessToken AccessToken { get; set; }

        public string PlatformVersion { get; set; }

        public DialingEndpointInfo[] DialingEndpoints { get; set; }

        public IDictionary<string, string> CustomData { get; } = new Dictionary<string, string>();

        /// <summary>The host adds its audio settings here; the stand-in has none to add.</summary>
        public DeviceProfile WithAudioInfo() => this;

        /// <summary>The host adds its network settings here; the stand-in has none to add.</summary>
        public DeviceProfile WithNetworkInfo() => this;
    }

    /// <summary>A place where the user's calls can ring or be made from.</summary>
    public class DialingEndpointInfo
    {
        public const string NoneSetId = "none";

        public DialingEndpointInfo(string name, string lineId, string deviceType, DeviceClass deviceClass, bool isAllDevice)
        {
            Id = lineId;
            Name = name;
            DeviceType = deviceType;
            DeviceClass = deviceClass;
            IsAllDevice = isAllDevice;
        }

        public string Id { get; }

        public string Name { get; }

        public string DeviceType { get; }

        public DeviceClass DeviceClass { get; }

        public bool IsAllDevice { get; }

        public int Ordinal { get; set; }

        /// <summary>The endpoint that stands for "no preferred device": every device rings, or the server decides.</summary>
        public static DialingEndpointInfo XsiNoneSet(bool ringAllDevices) =>
            new DialingEndpointInfo(ringAllDevices ? "All devices" : "None set", NoneSetId, null, DeviceClass.User, true);
    }

    /// <summary>A call center queue the user works for as an agent.</summary>
    public class CallCenter
    {
        protected CallCenter(IAgentFeature feature, string id, string name)
        {
            Feature = feature;
            Id = id;
            Name = name;
        }

        public IAgentFeature Feature { get; }

        public string Id { get; }

        public string Name { get; }

        public Outcome[] Outcomes { get; protected set; }

        public OutgoingNumber[] OutgoingNumbers { get; protected set; }
    }

    /// <summary>A disposition code an agent can set on a call center call.</summary>
    public class Outcome
    {
        public Outcome(CallCenter callCenter, string code, string description)
        {
            CallCenter = callCenter;
            Code = code;
            Description = description;
        }

        public CallCenter CallCenter { get; }

        public string Code { get; }

        public string Description { get; }
    }

    /// <summary>A number an agent's outgoing calls can show.</summary>
    public class OutgoingNumber
    {
        public OutgoingNumber(CallCenter callCenter, string id, string name, string phoneNumber)
        {
            CallCenter = callCenter;
            Id = id;
            Name = name;
            PhoneNumber = phoneNumber;
        }

        public CallCenter CallCenter { get; }

        public string Id { get; }

        public string Name { get; }

        public string PhoneNumber { get; }
    }

    public class BreakReasonInfo
    {
        public BreakReasonInfo(string code, string description)
        {
            Code = code;
            Description = description;
        }

        public string Code { get; }

        public string Description { get; }
    }
}
