/*
 * Adapts generated directory and call-log types to the device library. Enterprise and Group both
 * expose their listing as Users through IXsiGroup, so either kind of page reads the same way. A
 * directory user becomes a Peer, and a call-log entry maps its name, phone number and time onto
 * ICallHistoryEntry.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UC.Common.Contacts;
using UC.Common.Device;

namespace Device.Xsi.Client
{
    /// <summary>A page of a directory: its users and where the page stands in the whole.</summary>
    public interface IXsiGroup
    {
        IEnumerable<UserAdditionalEnterpriseGroupDetails> Users { get; }

        int totalAvailableRecords { get; }

        int numberOfRecords { get; }
    }

    public partial class Enterprise : IXsiGroup
    {
        /// <summary>
        /// A page without a directory list yields an empty sequence, not null.
        /// </summary>
        public IEnumerable<UserAdditionalEnterpriseGroupDetails> Users => enterpriseDirectory ?? Enumerable.Empty<UserAdditionalEnterpriseGroupDetails>();
    }

    public partial class Group : IXsiGroup
    {
        public IEnumerable<UserAdditionalEnterpriseGroupDetails> Users => groupDirectory ?? Enumerable.Empty<UserAdditionalEnterpriseGroupDetails>();
    }

    public partial class UserAdditionalEnterpriseGroupDetails
    {
        /// <summary>
        /// The directory user as a peer. A search result is reached by its number, a directory
        /// entry by its extension; the IM address is read from the field the branding names.
        /// </summary>
        public Peer ToPeer(DeviceBase device, bool isSearch, string imAddressField)
        {
            // With number 5551234 and extension 1234, a search dials 5551234 and a directory entry
            // dials 1234; each falls back to the other only when its first choice is null.
            var dial = isSearch ? number ?? extension : extension ?? number;
            // Join treats a null part as empty and Trim removes the spare space: a null first name
            // with lastName Smith gives Smith.
            var name = string.Join(" ", firstName, lastName).Trim();
            return new Peer(userId)
            {
                Contact = device.CreateContact(new ContactInfo(dial, name, userId)
                {
                    InternalInfo = new ContactInfo.InternalContactInfo
                    {
                        Email = additionalDetails?.emailAddress,
                        Department = additionalDetails?.department
                    }
                }),
                ImAddress = FieldValue(imAddressField)
            };
        }

        string FieldValue(string field)
        {
            if (string.IsNullOrEmpty(field))
            {
                return null;
            }
            // The user's own properties are searched before additionalDetails, so a name found on
            // both reads from the user; a null additionalDetails is skipped.
            foreach (var source in new object[] { this, additionalDetails })
            {
                var property = source?.GetType().GetProperty(field, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (property != null)
                {
                    // The first match ends the search even if its value is null or not a string,
                    // and both of those give null.
                    return property.GetValue(source) as string;
                }
            }
            return null;
        }
    }

    public partial class CallLogsEntry : ICallHistoryEntry
    {
        string ICallHistoryEntry.Name => name;

        string ICallHistoryEntry.Number => phoneNumber;

        System.DateTime ICallHistoryEntry.Time => time;
    }
}
