// Stand-in for the host application's SDK (UC.Common.Device.ProfileSettings): the call
// settings the host shows and edits; not the host's own code.
using System;
using System.Collections.Generic;

namespace UC.Common.Device.ProfileSettings
{
    /// <summary>
    /// Plain data holders with no logic: each call setting is a class tagged by the empty
    /// IProfileSetting marker and carrying settable properties, and the Broadworks Anywhere and
    /// simultaneous ring settings also hold lists of entries that inherit IsAdded and IsRemoved
    /// flags from ProfileSettingListItem, which nothing in these classes reads or acts on.
    /// </summary>
    public interface IProfileSetting
    {
    }

    /// <summary>An entry of a settings list that the user may have added or removed.</summary>
    public class ProfileSettingListItem
    {
        public bool IsAdded { get; set; }

        public bool IsRemoved { get; set; }
    }

    public class BroadworksAnywhereProfileSetting : IProfileSetting
    {
        public bool AlertAllLocationsForClickToDialCalls { get; set; }

        public bool AlertAllLocationsForGroupPagingCalls { get; set; }

        public List<LocationListItem> Locations { get; } = new List<LocationListItem>();

        public class LocationListItem : ProfileSettingListItem
        {
            public string Number { get; set; }

            public string Description { get; set; }

            public bool UseDiversionInhibitor { get; set; }

            public bool AnswerConfirmationRequired { get; set; }

            public bool BroadworksCallControl { get; set; }

            public bool Active { get; set; }
        }
    }

    public class CallForwardingAlwaysProfileSetting : IProfileSetting
    {
        public bool Enabled { get; set; }

        public bool RingSplash { get; set; }

        public string Destination { get; set; }
    }

    public class CallForwardingNotReachableProfileSetting : IProfileSetting
    {
        public bool Enabled { get; set; }

        public string Destination { get; set; }
    }

    public class CallForwardingNoAnswerProfileSetting : IProfileSetting
    {
        public bool Enabled { get; set; }

        public int NumRings { get; set; }

        public string Destination { get; set; }
    }

    public class CallForwardingBusyProfileSetting : IProfileSetting
    {
        public bool Enabled { get; set; }

        public string Destination { get; set; }
    }

    public class CallingLineIdDeliveryBlockingProfileSetting : IProfileSetting
    {
        public bool Enabled { get; set; }
    }

    public class RemoteOfficeProfileSetting : IProfileSetting
    {
        public bool Enabled { get; set; }

        public string RemoteOfficeNumber { get; set; }
    }

    public class DoNotDisturbProfileSetting : IProfileSetting
    {
        public bool Enabled { get; set; }

        public bool RingSplash { get; set; }
    }

    public class PersonalAssistantProfileSetting : IProfileSetting
    {
        public bool RingSplash { get; set; }

        public bool NoExpiry { get; set; }

        /// <summary>A value of the enum <see cref="AvailabilityDataSource"/>.</summary>
        public Enum Availability { get; set; }

        public Type AvailabilityDataSource { get; set; }

        public string TransferTo { get; set; }

        public bool EnabledTransferTo { get; set; }

        public DateTime Until { get; set; }
    }

    public class SimultaneousRingPersonalProfileSetting : IProfileSetting
    {
        public bool Enabled { get; set; }

        public bool RingIfOnACall { get; set; }

        public List<SimultaneousRingLocationListItem> SimultaneousRingLocations { get; set; } = new List<SimultaneousRingLocationListItem>();

        public List<CriteriaActivationListItem> CriteriaActivationList { get; set; } = new List<CriteriaActivationListItem>();

        public class SimultaneousRingLocationListItem : ProfileSettingListItem
        {
            public bool AnswerConfirmationRequired { get; set; }

            public string Destination { get; set; }
        }

        public class CriteriaActivationListItem : ProfileSettingListItem
        {
            public bool Enabled { get; set; }

            public string Name { get; set; }

            public string Uri { get; set; }
        }
    }
}
