/*
 * Converts user profile settings to and from the XSI service resources they are stored in, with
 * one Mapping per profile setting type. Each Mapping pairs a Get delegate, which reads through an
 * IOperator and builds the profile object, with a Set delegate, which turns a profile object back
 * into XSI requests. Most entries use the two-type Mapping, which does one Get and one Put at a
 * fixed path. The BroadWorks Anywhere entry supplies its own delegates because its locations are
 * separate resources, each read and written on its own. MappingsByXsiType indexes the same list
 * for lookup by type.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Device.Xsi.Client;
using UC.Common;
using UC.Common.Device.ProfileSettings;
using UC.Common.Extensions;
using UC.Common.Utils;

namespace Device
{
    namespace Xsi
    {
        /// <summary>
        /// Holds the shared mapping table as static read-only state. Static fields initialize in
        /// text order, so Mappings is built before MappingsByXsiType reads it.
        /// </summary>
        static class ProfileSettingSupport
        {
            /// <summary>
            /// Transport used by every mapping. Resources are addressed by string paths. Get is
            /// given the type to deserialize into and returns it as object, so each caller casts
            /// the result to that type.
            /// </summary>
            public interface IOperator
            {
                Task Delete(string path);
                Task Post(string path, object value);
                Task<object> Get(string path, Type type);
                Task Put(string path, object value);
            }

            /// <summary>
            /// Untyped delegate pair stored on Mapping, so callers can read or write any setting
            /// without knowing its concrete type.
            /// </summary>
            public delegate Task<IProfileSetting> GetProfileSetting(IOperator @operator);
            public delegate Task SetProfileSetting(IOperator @operator, IProfileSetting profile);
            /// <summary>
            /// Typed counterparts used when declaring an entry. The one-type Mapping adapts them to
            /// the untyped pair.
            /// </summary>
            public delegate Task<T> GetProfileSetting<T>(IOperator @operator) where T : IProfileSetting;
            public delegate Task SetProfileSetting<T>(IOperator @operator, T profile) where T : IProfileSetting;

            #region Mappings

            /// <summary>
            /// Ordered table of all supported settings. Each profile setting type may appear only
            /// once, because MappingsByXsiType is built from it with ToDictionary, and a repeated
            /// key would make static initialization throw.
            /// </summary>
            public static readonly List<Mapping> Mappings = new List<Mapping>
            {
                new Mapping<BroadworksAnywhereProfileSetting>(
                    async @operator =>
                    {
                        // Reads the top-level service resource, which holds the two alert flags
                        // and the list of locations. Only each location's phone number is used
                        // from that list.
                        var xsi =
                            (BroadWorksAnywhereInfo)await @operator.Get("exsi.user.services.UserServices()/broadWorksAnywhere", typeof(BroadWorksAnywhereInfo));
                        // Fetches the full detail of each listed location, one Get per phone
                        // number. All requests start together and Task.WhenAll returns the results
                        // in listing order. If any single Get fails, the whole read fails.
                        var locations = await Task.WhenAll(
                            xsi.locations
                                .ToEnumerableWithNullCheck()
                                .Select(
                                    async info => (BroadWorksAnywhereLocation)
                                        await @operator.Get("exsi.user.services.UserServices()/broadWorksAnywhere/locations/" + info.phoneNumber.Value, typeof(BroadWorksAnywhereLocation))));

                        // The alert flags come from the top-level resource. The location entries
                        // come from the per-location details fetched above, not from the summary
                        // list.
                        var profile = new BroadworksAnywhereProfileSetting
                        {
                            AlertAllLocationsForClickToDialCalls = xsi.alertAllLocationsForClickToDialCalls,
                            AlertAllLocationsForGroupPagingCalls = xsi.alertAllLocationsForGroupPagingCalls
                        };
                        profile.Locations.AddRange(
                            locations.Select(x =>
                                new BroadworksAnywhereProfileSetting.LocationListItem
                                {
                                    Number = x.phoneNumber,
                                    Description = x.description,
                                    UseDiversionInhibitor = x.useDiversionInhibitor,
                                    AnswerConfirmationRequired = x.answerConfirmationRequired,
                                    BroadworksCallControl = x.broadworksCallControl,
                                    Active = x.active
                                }));
                        return profile;
                    },
                    async (@operator, profile) =>
                    {
                        // Each Specified flag is set to true so the matching value is sent with
                        // the request, including when it is false.
                        var xsi = new BroadWorksAnywhereInfo
                        {
                            alertAllLocationsForClickToDialCallsSpecified = true,
                            alertAllLocationsForClickToDialCalls = profile.AlertAllLocationsForClickToDialCalls,
                            alertAllLocationsForGroupPagingCallsSpecified = true,
                            alertAllLocationsForGroupPagingCalls = profile.AlertAllLocationsForGroupPagingCalls
                        };
                        // The top-level flags are written first. If this Put throws, no location
                        // request is made.
                        await @operator.Put("exsi.user.services.UserServices()/broadWorksAnywhere", xsi);

                        // Locations are sorted into three groups by the flags on each item. Each
                        // group maps to one kind of request: add maps to Post, remove to Delete,
                        // and the rest to Put.
                        var added = new List<BroadWorksAnywhereLocation>();
                        var removed = new List<BroadWorksAnywhereLocation>();
                        var changed = new List<BroadWorksAnywhereLocation>();

                        // Every item is turned into a full location object, with all optional
                        // fields marked as present, before it is sorted into a group.
                        foreach (var profileSetting in profile.Locations)
                        {
                            var location = new BroadWorksAnywhereLocation
                            {
                                phoneNumber = profileSetting.Number,
                                description = profileSetting.Description,
                                active = profileSetting.Active,
                                activeSpecified = true,
                                descriptionSpecified = true,
                                useDiversionInhibitor = profileSetting.UseDiversionInhibitor,
                                useDiversionInhibitorSpecified = true,
                                broadworksCallControl = profileSetting.BroadworksCallControl,
                                broadworksCallControlSpecified = true,
                                answerConfirmationRequired = profileSetting.AnswerConfirmationRequired,
                                answerConfirmationRequiredSpecified = true
                            };
                            // IsAdded is checked before IsRemoved, so an item flagged as both is
                            // posted, not deleted. An item with neither flag is always sent as an
                            // update, even if none of its values changed.
                            if (profileSetting.IsAdded)
                            {
                                added.Add(location);
                            }
                            else if (profileSetting.IsRemoved)
                            {
                                removed.Add(location);
                            }
                            else
                            {
                                changed.Add(location);
                            }
                        }

                        // Failures from the location requests are collected here instead of
                        // stopping the others. A ConcurrentBag is used because the error callbacks
                        // of parallel requests may run at the same time.
                        var tasks = new List<Task>();
                        var exceptions = new ConcurrentBag<Exception>();

                        // Each location request goes to a path built from the phone number. Its
                        // failure is passed to the callback, which adds it to the bag.
                        tasks.AddRange(added.Select(addedLocation => TaskUtils.WaitSilent(() =>
                            @operator.Post("exsi.user.services.UserServices()/broadWorksAnywhere/locations/" + addedLocation.phoneNumber, addedLocation),
                            (Exception e) => exceptions.Add(e))));

                        tasks.AddRange(removed.Select(removedLocation => TaskUtils.WaitSilent(() =>
                            @operator.Delete("exsi.user.services.UserServices()/broadWorksAnywhere/locations/" + removedLocation.phoneNumber),
                            (Exception e) => exceptions.Add(e))));

                        // Adds, deletes and updates are all started before any is awaited, so they
                        // run with no set order between them. Two requests on the same number may
                        // reach the server in either order.
                        tasks.AddRange(changed.Select(changedLocation => TaskUtils.WaitSilent(() =>
                            @operator.Put("exsi.user.services.UserServices()/broadWorksAnywhere/locations/" + changedLocation.phoneNumber, changedLocation),
                            (Exception e) => exceptions.Add(e))));

                        // Waits for every location request to finish, whether it succeeded or
                        // failed.
                        await Task.WhenAll(tasks);
                        // If any request failed, all collected failures are rethrown together as
                        // one AggregateException. The requests that succeeded are not rolled back.
                        // For example, with one failed Post and two good Puts, the Puts stay
                        // applied and the caller gets an AggregateException holding one inner
                        // exception.
                        if (exceptions.Any())
                        {
                            throw new AggregateException(exceptions);
                        }
                    }),
                new Mapping<Client.CallForwardingAlways, CallForwardingAlwaysProfileSetting>(
                    ServicePaths.GetCallForwardingAlways(),
                    xsi => new CallForwardingAlwaysProfileSetting
                    {
                        Enabled = xsi.active,
                        RingSplash = xsi.ringSplash,
                        Destination = xsi.forwardToPhoneNumber?.Value
                    },
                    profile => new Client.CallForwardingAlways
                    {
                        active = profile.Enabled,
                        activeSpecified = true,
                        ringSplash = profile.RingSplash,
                        ringSplashSpecified = true,
                        forwardToPhoneNumber = profile.Destination.If(string.IsNullOrEmpty, destination => null, destination => new Address { Value = destination })
                    }),
                new Mapping<Client.CallForwardingNotReachable, CallForwardingNotReachableProfileSetting>(
                    ServicePaths.GetCallForwardingNotReachable(),
                    xsi => new CallForwardingNotReachableProfileSetting
                    {
                        Enabled = xsi.active,
                        Destination = xsi.forwardToPhoneNumber?.Value
                    },
                    profile => new Client.CallForwardingNotReachable
                    {
                        active = profile.Enabled,
                        activeSpecified = true,
                        forwardToPhoneNumber = profile.Destination.If(string.IsNullOrEmpty, destination => null, destination => new Address { Value = destination })
                    }),
                new Mapping<Client.CallForwardingNoAnswer, CallForwardingNoAnswerProfileSetting>(
                    ServicePaths.GetCallForwardingNoAnswer(),
                    xsi => new CallForwardingNoAnswerProfileSetting
                    {
                        Enabled = xsi.active,
                        NumRings = xsi.numberOfRings,
                        Destination = xsi.forwardToPhoneNumber?.Value
                    },
                    profile => new Client.CallForwardingNoAnswer
                    {
                        active = profile.Enabled,
                        activeSpecified = true,
                        numberOfRings = profile.NumRings,
                        numberOfRingsSpecified = true,
                        forwardToPhoneNumber = profile.Destination.If(string.IsNullOrEmpty, destination => null, destination => new Address { Value = destination })
                    }),
                new Mapping<Client.CallForwardingBusy, CallForwardingBusyProfileSetting>(
                    ServicePaths.GetCallForwardingBusy(),
                    xsi => new CallForwardingBusyProfileSetting
                    {
                        Enabled = xsi.active,
                        Destination = xsi.forwardToPhoneNumber?.Value
                    },
                    profile => new Client.CallForwardingBusy
                    {
                        active = profile.Enabled,
                        activeSpecified = true,
                        forwardToPhoneNumber = profile.Destination.If(string.IsNullOrEmpty, destination => null, destination => new Address { Value = destination })
                    }),
                new Mapping<Client.CallingLineIDDeliveryBlocking, CallingLineIdDeliveryBlockingProfileSetting>(
                    ServicePaths.GetCallingLineIDDeliveryBlocking(),
                    xsi => new CallingLineIdDeliveryBlockingProfileSetting
                    {
                        Enabled = xsi.active
                    },
                    profile => new Client.CallingLineIDDeliveryBlocking
                    {
                        active = profile.Enabled,
                        activeSpecified = true
                    }),
                new Mapping<Client.RemoteOffice, RemoteOfficeProfileSetting>(
                    ServicePaths.GetRemoteOffice(),
                    xsi => new RemoteOfficeProfileSetting
                    {
                        Enabled = xsi.active,
                        RemoteOfficeNumber = xsi.remoteOfficeNumber?.Value
                    },
                    profile => new Client.RemoteOffice
                    {
                        active = profile.Enabled,
                        activeSpecified = true,
                        remoteOfficeNumber = profile.RemoteOfficeNumber.If(string.IsNullOrEmpty, destination => null, destination => new Address { Value = destination })
                    }),
                new Mapping<Client.DoNotDisturb, DoNotDisturbProfileSetting>(
                    ServicePaths.GetDoNotDisturb(),
                    xsi => new DoNotDisturbProfileSetting
                    {
                        Enabled = xsi.active,
                        RingSplash = xsi.ringSplash
                    },
                    profile => new Client.DoNotDisturb
                    {
                        active = profile.Enabled,
                        activeSpecified = true,
                        ringSplash = profile.RingSplash,
                        ringSplashSpecified = true
                    }),
                new Mapping<Client.PersonalAssistant, PersonalAssistantProfileSetting>(
                    ServicePaths.GetPersonalAssistant(),
                    xsi => new PersonalAssistantProfileSetting
                    {
                        RingSplash = xsi.ringSplash,
                        NoExpiry = !xsi.enableExpirationTime,
                        Availability = xsi.presence,
                        AvailabilityDataSource = typeof(PersonalAssistantPresence),
                        TransferTo = xsi.attendantNumber,
                        EnabledTransferTo = xsi.enableTransferToAttendant,
                        Until = xsi.expirationTime ?? DateTime.UtcNow
                    },
                    profile => new Client.PersonalAssistant
                    {
                        ringSplash = profile.RingSplash,
                        ringSplashSpecified = true,
                        enableExpirationTimeSpecified = true,
                        enableExpirationTime = !profile.NoExpiry,
                        expirationTime = profile.Until,
                        expirationTimeSpecified = !profile.NoExpiry,
                        enableTransferToAttendant = profile.EnabledTransferTo,
                        enableTransferToAttendantSpecified = true,
                        attendantNumber = !profile.TransferTo.IsNullOrEmpty() ? profile.TransferTo : null,
                        callToNumberList = null,
                        presence = (PersonalAssistantPresence)profile.Availability,
                        presenceSpecified = true,
                    }),
                new Mapping<Client.SimultaneousRingPersonal, SimultaneousRingPersonalProfileSetting>(
                    ServicePaths.GetSimultaneousRingPersonal(),
                    xsi => new SimultaneousRingPersonalProfileSetting
                    {
                        Enabled = xsi.active,
                        RingIfOnACall = (xsi.incomingCalls == SimultaneousRingSelection.RingforallIncomingCalls),
                        SimultaneousRingLocations =
                            xsi.simRingLocations
                                ?.Select(x => new SimultaneousRingPersonalProfileSetting.SimultaneousRingLocationListItem
                                {
                                    AnswerConfirmationRequired = x.answerConfirmationRequired,
                                    Destination = x.address?.Value
                                })
                                .ToList() ?? new List<SimultaneousRingPersonalProfileSetting.SimultaneousRingLocationListItem>(),
                        CriteriaActivationList =
                            xsi.criteriaActivationList
                                ?.Select(x => new SimultaneousRingPersonalProfileSetting.CriteriaActivationListItem
                                {
                                    Enabled = x.active,
                                    Name = x.criteriaName,
                                    Uri = x.uri
                                })
                                .ToList() ?? new List<SimultaneousRingPersonalProfileSetting.CriteriaActivationListItem>()
                    },
                    profile => new Client.SimultaneousRingPersonal
                    {
                        active = profile.Enabled,
                        activeSpecified = true,
                        incomingCalls = profile.RingIfOnACall ? SimultaneousRingSelection.RingforallIncomingCalls : SimultaneousRingSelection.DonotRingifonaCall,
                        simRingLocations = profile.SimultaneousRingLocations
                            .Where(x => !x.IsRemoved)
                            .Select(x => new SimultaneousRingLocation
                            {
                                address = x.Destination.IfNotNullOrDefault(destination => new Address { Value = destination }),
                                answerConfirmationRequired = x.AnswerConfirmationRequired,
                                answerConfirmationRequiredSpecified = true
                            })
                            .ToArrayOrNullIfEmpty(),
                        criteriaActivationList = profile.CriteriaActivationList
                            .Where(x => !x.IsRemoved)
                            .Select(x => new CriteriaActivation
                            {
                                active = x.Enabled,
                                activeSpecified = true,
                                criteriaName = x.Name,
                                uri = x.Uri
                            })
                            .ToArray()
                    }),
            };

            /// <summary>
            /// Lookup from type to Mapping. Both mapping subclasses pass the profile setting type
            /// (T0 in the one-type form, T1 in the two-type form), so the key is the profile
            /// setting type, despite the name.
            /// </summary>
            public static readonly Dictionary<Type, Mapping> MappingsByXsiType =
                Mappings.ToDictionary(x => x.XsiType);

            /// <summary>
            /// Untyped pair of read and write delegates, with the type it is keyed by. Instances
            /// are immutable once built.
            /// </summary>
            public class Mapping
            {
                /// <summary>
                /// Stores the arguments as given. No argument is checked for null here, so a null
                /// delegate only fails when it is called.
                /// </summary>
                public Mapping(Type xsiType, GetProfileSetting get, SetProfileSetting set)
                {
                    XsiType = xsiType;
                    Get = get;
                    Set = set;
                }

                /// <summary>
                /// Key used by MappingsByXsiType. In both subclasses this is the profile setting
                /// type.
                /// </summary>
                public Type XsiType { get; }

                /// <summary>
                /// Reads the current service state through the operator and returns a new profile
                /// object.
                /// </summary>
                public GetProfileSetting Get { get; }

                /// <summary>
                /// Writes the given profile object through the operator. The object must be of the
                /// type this mapping was built for.
                /// </summary>
                public SetProfileSetting Set { get; }
            }

            /// <summary>
            /// Adapts typed delegates for profile type T0 to the untyped base delegates, and keys
            /// the mapping by typeof(T0).
            /// </summary>
            private class Mapping<T0> : Mapping where T0 : IProfileSetting
            {
                /// <summary>
                /// The read side awaits the typed result and returns it as IProfileSetting. The
                /// write side casts its argument to T0, so a profile object of another type throws
                /// InvalidCastException before any request is sent.
                /// </summary>
                public Mapping(GetProfileSetting<T0> get, SetProfileSetting<T0> set)
                    : base(
                        typeof(T0),
                        async @operator => await get(@operator),
                        (@operator, profileSetting) => set(@operator, (T0)profileSetting)) { }
            }

            /// <summary>
            /// T0 is the XSI resource type and T1 is the profile setting type. One resource at one
            /// path backs the whole setting, and the two converter functions do all of the field
            /// mapping.
            /// </summary>
            private class Mapping<T0, T1> : Mapping<T1> where T1 : IProfileSetting
            {
                /// <summary>
                /// The path is captured by both delegates, so reads and writes always target the
                /// same resource.
                /// </summary>
                public Mapping(
                    string path,
                    Func<T0, T1> xsiToProfileSetting,
                    Func<T1, T0> profileSettingToXsi)
                    : base(
                        async @operator =>
                        {
                            // Reads the resource as T0 and converts it. A null result is passed to
                            // the converter unchanged, so the converter decides how null is
                            // handled.
                            T0 original = (T0)await @operator.Get(path, typeof(T0));
                            return xsiToProfileSetting(original);
                        },
                        (@operator, profileSetting) =>
                        {
                            // The write sends only what the converter builds. It does not read the
                            // current resource first, so fields the converter leaves unset are not
                            // carried over from the server.
                            T0 xsiSetting = profileSettingToXsi(profileSetting);
                            // The Put task is returned directly. Any failure surfaces to whoever
                            // awaits the Set delegate.
                            return @operator.Put(path, xsiSetting);
                        }) { }
            }

            /// <summary>
            /// Pairs each of the two profile-side simultaneous ring choices with its XSI selection
            /// value. The inverted map below is built from it, so every value here must be
            /// distinct, or building the inverted map may fail or drop an entry.
            /// </summary>
            public static readonly Dictionary<UC.Common.SimultaneousRing, SimultaneousRingSelection> SimultaneousRingMap =
                new Dictionary<UC.Common.SimultaneousRing, SimultaneousRingSelection>
                {
                    {UC.Common.SimultaneousRing.DoNotRingWhenOnACall, SimultaneousRingSelection.DonotRingifonaCall},
                    {UC.Common.SimultaneousRing.RingAllCalls, SimultaneousRingSelection.RingforallIncomingCalls}
                };

            // Inverted map from Xsi selection to profile setting
            public static readonly Dictionary<SimultaneousRingSelection, UC.Common.SimultaneousRing> ReverseSimultaneousRingMap =
                SimultaneousRingMap.Reverse();

            #endregion
        }
    }
}
