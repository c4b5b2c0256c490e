// Stand-in for the host application's SDK (UC.Common.Contacts, UC.Common.EventArgs); not the
// host's own code.
using UC.Common.Misc;

namespace UC.Common.Contacts
{
    public class ContactInfo
    {
        public ContactInfo(string number, string name = null, string id = null)
        {
            Number = number;
            Name = name;
            Id = id;
        }

        public string Number { get; }

        public string Name { get; }

        public string Id { get; }

        public InternalContactInfo InternalInfo { get; set; }

        /// <summary>What the organisation knows of an internal contact.</summary>
        public class InternalContactInfo
        {
            public string Email { get; set; }

            public string Department { get; set; }
        }
    }

    /// <summary>A party as the host shows it.</summary>
    public class Contact
    {
        public Contact(ContactInfo info)
        {
            Info = info;
        }

        public ContactInfo Info { get; }

        public string Number => Info.Number;

        public string Name => Info.Name;

        public override string ToString() => string.IsNullOrEmpty(Name) ? Number : $"{Name} <{Number}>";
    }
}

namespace UC.Common.EventArgs
{
    public class UpdatedEventArgs : System.EventArgs
    {
        public UpdatedEventArgs(UpdateResult updateResult)
        {
            UpdateResult = updateResult;
        }

        public UpdateResult UpdateResult { get; }
    }

    public class HookStateChangedEventArgs : System.EventArgs
    {
        public HookStateChangedEventArgs(HookState newState)
        {
            NewState = newState;
        }

        public HookState NewState { get; }
    }

    public class CallCenterInfoEventArgs : System.EventArgs
    {
        public CallCenterInfoEventArgs(string callCenterId, Bundle info)
        {
            CallCenterId = callCenterId;
            Info = info;
        }

        public string CallCenterId { get; }

        public Bundle Info { get; }
    }
}
