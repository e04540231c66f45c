using System.Collections.Generic;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGForms
{
    /// <summary>
    /// Checks of a chain (group) against the sensor types and chain modes a protection input
    /// allows for its binding (CzgProtectInput2.AllowedBindingSensorInputTypes/AllowedBindingChainModes).
    /// </summary>
    internal static class ChainBindingExtensions
    {
        public static bool HasChainType(this CzgChainGroup group, IList<SensorInputType> sensorInputTypes)
        {
            return sensorInputTypes.Contains(group.SensorInputType);
        }

        public static bool HasChainMode(this CzgChainGroup group, IList<CzgChainMode> chainModes)
        {
            return chainModes.Contains(group.ChainMode);
        }

        public static bool HasChainType(this CzgChain2 chain, IList<SensorInputType> sensorInputTypes)
        {
            return sensorInputTypes.Contains(chain.SensorInputType);
        }

        public static bool HasChainMode(this CzgChain2 chain, IList<CzgChainMode> chainModes)
        {
            return chainModes.Contains(chain.ChainGroup.ChainMode);
        }
    }
}
