/*
 * Extension methods that turn switch control types, subtypes and resource types into display names
 * or fixed codes. Display names come from localized resources, while class names and prefixes are
 * fixed strings. Any value not handled returns an empty string.
 */
using System;

using Melrevio.CZGLib.CZG.Switch;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2
{
    public static class SwitchControlTypeNames
    {        
        /// <summary>
        /// GroundingKnife has no display name here and gets an empty string.
        /// </summary>
        public static String GetName(this SwitchControlType type)
        {
            switch (type)
            {
                case SwitchControlType.CurrentBreaker:
                    return Resources.Switch_Breaker;
                case SwitchControlType.Switch:
                    return Resources.Switch_Switch;
                case SwitchControlType.Other:
                    return Resources.Switch_Other;
                default:
                    return String.Empty;
            }
        }

        /// <summary>
        /// These are IEC 61850 logical node class names; Switch and GroundingKnife both map to
        /// XSWI.
        /// </summary>
        public static String GetClassName(this SwitchControlType type)
        {
            switch (type)
            {
                case SwitchControlType.CurrentBreaker:
                    return "XCBR";
                case SwitchControlType.Switch:
                case SwitchControlType.GroundingKnife:
                    return "XSWI";
                case SwitchControlType.Other:
                    return "GAPC";
                default:
                    return String.Empty;
            }
        }
        
        /// <summary>
        /// Other has no prefix and gets an empty string, as does any unlisted type.
        /// </summary>
        public static String GetPrefixName(this SwitchControlType type)
        {
            switch (type)
            {
                case SwitchControlType.CurrentBreaker:
                    return "CB";
                case SwitchControlType.Switch:
                    return "DS";
                case SwitchControlType.GroundingKnife:
                    return "ES";
                default:
                    return String.Empty;
            }
        }

        public static String GetName(this SwitchControlSubType subType, CZGVersion czgVersion)
        {
            if (czgVersion < "4.5.0.8")
            {
                switch (subType)
                {
                    case SwitchControlSubType.SinglePhase:
                        return Resources.Switch_SubType0;
                    case SwitchControlSubType.ThreePhaseCommonDrive:
                        return Resources.Switch_SubType1;
                    case SwitchControlSubType.ThreePhaseSplitDrive:
                        return Resources.Switch_SubType2;
                    default:
                        return String.Empty;
                }
            }
            return subType == SwitchControlSubType.ThreePhaseSplitDrive ? Resources.Switch_Per_phase : Resources.Switch_Common;
        }

        public static String GetName(this SwitchResourceType type)
        {
            switch (type)
            {
                case SwitchResourceType.None:
                    // None returns a literal string rather than a resource, so it is not
                    // localized.
                    return "none";
                case SwitchResourceType.Mechanical:
                    return Resources.SwitchResourceType_Mechanical;
                case SwitchResourceType.Switching:
                    return Resources.SwitchResourceType_Switching;
                default:
                    return String.Empty;
            }
        }        
    }
}
