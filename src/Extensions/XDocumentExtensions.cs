/*
 * Turns a device configuration XML document into device profiles. A sipDevice element has the
 * first say: its registration becomes one SIP profile with transport, port and codec data. Without
 * it, and only for a matching device type and a version not containing "22.0", the xcapServer,
 * line and oauth elements form one profile. That profile is either a SIP profile or a TetrixLink
 * profile, depending on the device type and a branding flag. An H323 gatekeeper and terminal can
 * add an XMPP profile. A null document returns null; otherwise the array may be empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using UC.Common;
using UC.Common.Branding;
using UC.Common.Device;
using UC.Common.Extensions;

namespace Device.Xsi.Extensions
{
    public static class XDocumentExtensions
    {
        /// <summary>
        /// Line port given to the XMPP profile built from the H323 elements, so it can be told
        /// apart from the profile using the caller's port.
        /// </summary>
        public const string XmppId = "xsi_xmpp";

        public static DeviceProfile[] ToDeviceProfiles(this XDocument config, string deviceLinePort, string deviceName, string deviceType, string deviceVersion)
        {
                if (config == null)
                {
                    return null;
                }

                var sipDevice = config.XPathSelectElement("//device/endpoint/version/sipDevice");
                // Compared with deviceType when sipDevice is absent; it is not used as a transport
                // value.
                var defaultTransport = Branding.Current.TryGetStringOrDefault("sip/transportType", (string)null);
                var list = new List<DeviceProfile>();
                string transport = null;
                if (sipDevice != null)
                {
                    var registration = sipDevice.XPathSelectElement("./registrations/registration/registration");
                    var encoding = sipDevice.XPathSelectElement("./audioCodecs");

                    var hasTls = false;
                    // TryParse leaves hasTls false when the element is missing or is not a boolean
                    // string.
                    bool.TryParse(registration?.Element("transportTLS")?.Value, out hasTls);
                    if(hasTls)
                    {
                        transport = "TLS";
                    }
                    
                    // An explicit transport element overrides the TLS flag. transportTLS=true with
                    // no transport element gives "TLS"; adding transport "UDP" gives "UDP".
                    transport = registration?.Element("transport")?.Value ?? transport;
                    int? port = registration?.Element("port")?.Value?.ToNullable<int>();
                    // With no transport found, both transport and port come from branding,
                    // replacing any port read from the registration; the port falls back to 5060.
                    if (transport == null)
                    {
                        transport = Branding.Sip.TransportType.Value.ToSafeString();
                        port = Branding.Sip.Port.Value ?? 5060;
                    }

                    // A sipDevice without a nested registration yields no profile. Because the
                    // else-if branch is then skipped too, the result is an empty array.
                    if (registration != null)
                    {
                        // Covers the case where a transport was found but the registration has no
                        // port.
                        if (!port.HasValue)
                        {
                            port = Branding.Sip.Port.Value ?? 5060;
                        }

                        // Missing elements give null custom-data values, except LINE_NET_OPTION,
                        // which defaults to "8".
                        var profile = new DeviceProfile(deviceLinePort)
                        {
                            DeviceClass = DeviceClass.SipClient,
                            DeviceType = DeviceType.XlinkSip,
                            Domain = registration.Element("domain")?.Value,
                            Server = registration.Element("url")?.Value,
                            Port = port,
                            Username = registration.Element("userName")?.Value,
                            Extension = registration.Element("subscriberId")?.Value,
                            Password = registration.Element("password")?.Value,

                            CustomData =
                            { { "NAME", registration.Element("displayName")?.Value }, { "XMPP.DeviceInfo.Transport", transport }, { "XMPP.DeviceInfo.Recording", encoding?.Element("preferredAudioCodec")?.Value }, { "XMPP.DeviceInfo.ModeNot", encoding?.Element("parameters1918")?.Value }, { "XMPP.DeviceInfo.AllowedCodec", encoding?.Element("allowedAudioCodecs")?.Value }, { "LINE_NET_CODEC_COUNT", encoding?.Element("allowedAudioCodecsCount")?.Value }, { "LINE_NET_OPTION", registration.Element("option")?.Value ?? "8" } }
                        }.WithAudioInfo().WithNetworkInfo();

                        list.Add(profile);
                    }
                }
                else if(deviceType == defaultTransport || deviceType == DeviceTypes.XlinkXsi)
                {
                    // A null version counts as empty and passes. The test is a substring match, so
                    // "122.0.1" is excluded as well as "22.0".
                    if (!deviceVersion.ToStringEmptyIfNull().Contains("22.0"))
                    {
                        // Each lookup tries the endpoint path first and then the top-level xmpp
                        // element.
                        var xcapServer =
                            config.XPathSelectElement("//device/endpoint/xmpp/xcapServer") ??
                            config.XPathSelectElement("//xmpp/xcapServer");
                        var line =
                            config.XPathSelectElement("//device/endpoint/line") ??
                            config.XPathSelectElement("//xmpp");
                        var oauth =
                            config.XPathSelectElement("//device/endpoint/xmpp/oauth") ??
                            config.XPathSelectElement("//xmpp/oauth");
                        
                        // The branding value is a string parsed to bool, with false when it is
                        // absent.
                        if (deviceType == DeviceTypes.XlinkXsi || Branding.Current.TryGetStringOrDefault(Branding.Xsi.WdmAvailable, bool.FalseString).To(false))
                        {
                            // In this branch no profile is added without an xcapServer. The else
                            // branch always adds one, even if every field is null.
                            if (xcapServer != null)
                            {
                                var profile = new DeviceProfile(deviceLinePort)
                                {
                                    DeviceClass = DeviceClass.SipClient,
                                    DeviceType = DeviceType.XlinkSip,
                                    Server = xcapServer?.Element("url")?.Attribute("address")?.Value,
                                    Domain = xcapServer?.Element("domain")?.Value,
                                    Port = xcapServer?.Element("url")?.Attribute("port")?.Value.ToNullable<int>(),
                                    Username = oauth?.Element("userName")?.Value,
                                    Extension = line?.Element("userName")?.Value,
                                    Password = oauth?.Element("password")?.Value,
                                }.WithAudioInfo().WithNetworkInfo();

                                list.Add(profile);
                            }
                        }
                        else
                        {
                            {
                                // This profile is not passed through WithAudioInfo or
                                // WithNetworkInfo, and its DeviceClass is Unknown.
                                var profile = new DeviceProfile(deviceLinePort)
                                {
                                    DeviceType = DeviceType.TetrixLink,
                                    DeviceClass = DeviceClass.Unknown,
                                    Server = xcapServer?.Element("url")?.Attribute("address")?.Value,
                                    Domain = xcapServer?.Element("domain")?.Value,
                                    Port = xcapServer?.Element("url")?.Attribute("port")?.Value.ToNullable<int>(),
                                    Username = oauth?.Element("userName")?.Value,
                                    Extension = line?.Element("userName")?.Value,
                                    Password = oauth?.Element("password")?.Value,
                                };
                                list.Add(profile);
                            }
                        }


                        // Read whenever the version check passes, independent of which line
                        // profile was built above.
                        var lookup = config.XPathSelectElement("//H323/ipGkAddress");
                        var reg = config.XPathSelectElement("//H323/h323Terminal");
                        if (lookup != null)
                        {
                            // A null terminal or userName makes the lifted comparison false, so
                            // the XMPP profile needs both a gatekeeper element and a non-empty
                            // user name. Its port is fixed at 5222.
                            if (reg?.Element("userName")?.Value.Length > 0)
                            {
                                list.Add(new DeviceProfile(XmppId)
                                {
                                    DeviceClass = DeviceClass.XmppClient,
                                    DeviceType = DeviceType.XlinkXmpp,
                                    Server = lookup.Element("domain")?.Value,
                                    Port = 5222,
                                    
                                    Username = reg.Element("userName")?.Value,
                                    Password = reg.Element("password")?.Value
                                });
                            }
                        }
                    }
                }

                return list.ToArray();
        }
    }
}
