/*
 * Relays messages among groups of linked providers, all kept in the static ProviderLinkList.
 * AttachOrLink forms or merges groups and subscribes each newly added provider's event to
 * DataProviderSenderHandle. That handler passes a raised message to the other members of the
 * sender's group through ReceiveMessage. UnLink takes a provider out and drops a group left empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProjectDataProvider.Classes;
using ProjectDataProvider.Interfices;

namespace ProjectDataProvider.Classes
{
    public static class DataProviderContainer
    {
        private static List<List<IDataProvider>> ProviderLinkList { get; } = new List<List<IDataProvider>>();

              

        public static void DataProviderSenderHandle(IDataProvider sender, DataProviderMessage mess)
        {
            
            var res = ProviderLinkList.FirstOrDefault(x => x.Contains(sender));

            if (res == null)
                return;

            else
                res.Except(new[] { sender }).ToList().ForEach(x => x.ReceiveMessage(mess));
            

        }

        public static void AttachOrLink(params IDataProvider[] providers)
        {
            var provs = providers.Distinct().Where(x => x != null).ToList();
            // Joins the first existing group sharing any provider with the list; other groups that
            // also share one are merged into it.
            var groups = ProviderLinkList.Where(x => x.Any(y => provs.Contains(y))).ToList();
            // Example: with groups {A,B} and {C,D}, AttachOrLink(B,C,E) merges them into
            // {A,B,C,D}, then adds E.
            var res = groups.FirstOrDefault();
            foreach (var other in groups.Skip(1))
            {
                res.AddRange(other.Where(y => !res.Contains(y)));
                ProviderLinkList.Remove(other);
            }
            if (res == null)
            {
                res = new List<IDataProvider>();
                ProviderLinkList.Add(res);
            }

            foreach (var prov in provs)
            {
                if (!res.Contains(prov))
                {
                    // Removing first keeps the handler attached only once, even if the provider
                    // was already subscribed.
                    prov.DataProviderHandler -= DataProviderSenderHandle;
                    prov.DataProviderHandler += DataProviderSenderHandle;
                    res.Add(prov);
                }
            }
        }

        public static void UnLink(IDataProvider prov)
        {
            var res = ProviderLinkList.FirstOrDefault(x => x.Contains(prov));
            if (res != null )
            {
                res.Remove(prov);
                if (!res.Any())
                    ProviderLinkList.Remove(res);
            }

            // This runs even when the provider was in no group.
            prov.DataProviderHandler -= DataProviderSenderHandle;
        }
    }
}
