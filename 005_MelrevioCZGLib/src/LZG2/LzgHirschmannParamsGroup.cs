/*
 * Parameter group of the Hirschmann settings: a key and a list of limits. Its display name is
 * looked up through the owner's limits groups by matching key.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melrevio.CZGLib.LZG2
{
    [Serializable]
    public class LzgHirschmannParamsGroup
    {
        public LzgHirschmannParams Owner { get; private set; }
        public string Key { get; private set; }

        public List<LzgLimitBase> Params { get; private set; }

        public string Name
        {
            get
            {
                // Keys are compared with ordinal string equality, and the first match wins.
                var limitsGroups = Owner.LimitsGroups.FirstOrDefault(x => x.Key == Key);
                // With no matching limits group, the key itself is shown. For example, a group
                // with key "G1" and no limits group keyed "G1" is named "G1".
                if (limitsGroups == null)
                    return Key;

                return limitsGroups.Name;
            }
        }

        public LzgHirschmannParamsGroup(LzgHirschmannParams owner, string key)
        {
            Owner = owner;
            Key = key;
            Params = new List<LzgLimitBase>();
        }
    }
}
