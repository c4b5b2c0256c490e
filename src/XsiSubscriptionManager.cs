/*
 * Keeps in-memory subscription items keyed by subscription id. Register creates and stores an
 * item. Register throws on a duplicate id, because Dictionary.Add does. Update moves a
 * subscription to a new id by removing it and registering a fresh item, so the creation time
 * restarts. Clear hands back every item before emptying the registry. Each item keeps a reference
 * to the manager that created it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Device.Xsi.Client;
using UC.Common.Extensions;
using UC.Common.Logging;

namespace Device.Xsi
{
    public sealed class XsiSubscriptionManager
    {
        private readonly Dictionary<string, SubscriptionItem> items = new Dictionary<string, SubscriptionItem>();

        public SubscriptionItem[] Clear()
        {
            var r = items.Values.ToArray();
            items.Clear();

            return r;
        }

        /// <summary>
        /// A null predicate returns every item. The result is a copy, so later changes to the
        /// registry do not affect it.
        /// </summary>
        public SubscriptionItem[] GetItems(Func<SubscriptionItem, bool> @where = null)
        {
            return items.Values.Where(item => where == null || where(item)).ToArray();
        }

        /// <summary>
        /// Returns null for an unknown id instead of throwing.
        /// </summary>
        public SubscriptionItem GetItemById(string id)
        {
            SubscriptionItem item;
            items.TryGetValue(id, out item);
            return item;
        }

        public void Unregister(string id)
        {
            items.Remove(id);
        }

        /// <summary>
        /// Returns false when oldId is unknown. The old entry is removed before the new one is
        /// added, so a newId that is already registered makes Register throw with the old entry
        /// already gone. The new item replaces the old object, and CreatedAt restarts.
        /// </summary>
        public bool Update(string oldId, string newId)
        {
            SubscriptionItem item;
            if (!items.TryRemove(oldId, out item))
            {
                return false;
            }

            Register(newId, item.EventPackage, item.HostId, item.IsSelf);
            return true;
        }

        public SubscriptionItem Register(string subscriptionId, EventPackage ep, string hostId, bool isSelf)
        {
            SubscriptionItem s = new SubscriptionItem(this, subscriptionId, ep, hostId, isSelf);
            items.Add(s.SubscriptionId, s);
            return s;
        }

        public class SubscriptionItem
        {
            private readonly bool isSelf;

            private DateTime createdAt;

            private readonly XsiSubscriptionManager manager;

            private readonly string subscriptionId;

            [VerboseDescription]
            public override string ToString()
            {
                return string.Format("SubscriptionId: {0}, EventPackage: {1}, HostId: {2}, IsSelf: {3}",
                    SubscriptionId,
                    EventPackage,
                    HostId, IsSelf);
            }

            private readonly EventPackage eventPackage;

            private readonly string hostId;

            /// <summary>
            /// Only the manager, through Register, builds items, which is why the manager reference
            /// is always the owning registry.
            /// </summary>
            protected internal SubscriptionItem(XsiSubscriptionManager manager, string subscriptionId, EventPackage ep, string hostId, bool isSelf)
            {
                this.manager = manager;
                this.subscriptionId = subscriptionId;
                this.hostId = hostId;
                // Local time is used here and in SecondsSinceCreated, so the two stay consistent.
                CreatedAt = DateTime.Now;
                eventPackage = ep;
                this.isSelf = isSelf;
            }

            public bool IsSelf
            {
                get { return isSelf; }
            }

            public DateTime CreatedAt
            {
                get { return createdAt; }
                set { createdAt = value; }
            }

            /// <summary>
            /// Truncates toward zero, so an item created 2.9 seconds ago reports 2. The value
            /// follows CreatedAt, which callers can reset.
            /// </summary>
            public int SecondsSinceCreated
            {
                get { return (int)((DateTime.Now - CreatedAt).TotalSeconds); }
            }

            public XsiSubscriptionManager Manager
            {
                get { return manager; }
            }

            public string SubscriptionId
            {
                get { return subscriptionId; }
            }

            public EventPackage EventPackage
            {
                get { return eventPackage; }
            }

            public string HostId
            {
                get { return hostId; }
            }
        }
    }
}
