/*
 * Holds a config's Hirschmann settings: parameter groups, and the named limits groups that those
 * groups take their display names from. Both lists start empty and are filled from outside,
 * because this class has no Load of its own.
 */
using System;
using System.Collections.Generic;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.LZG2
{
    [Serializable]
    public class LzgHirschmannParams : LzgComponent2
    {
        private string _componentName = "Hirschmann";
        /// <summary>
        /// Exposed through LimitGroupsName, alongside the component name used for this data.
        /// </summary>
        private string limitGroupsName = "LimitsGroups";

        public override string ComponentName { get { return _componentName; } }

        public string LimitGroupsName { get { return limitGroupsName; } }

        /// <summary>
        /// Each group's Name is looked up in LimitsGroups by Key, so the two lists are kept in step
        /// through their keys.
        /// </summary>
        public List<LzgHirschmannParamsGroup> Groups { get;  private set; }

        public List<LzgHirschmannLimitsGroup> LimitsGroups { get;  private set; }

        public LzgHirschmannParams(LzgConfig2 owner) : base(owner)
        {
            Groups = new List<LzgHirschmannParamsGroup>();
            LimitsGroups = new List<LzgHirschmannLimitsGroup>();
        }
    }
}
