/*
 * Reads each Hirschmann parameter value of a component from the reader by walking the groups of
 * the owner's LZG configuration. For every group, the value at position i comes from the element
 * keyed by the group's Key at parameter index i, and falls back to that limit's default value.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG2;
using System.Collections.Generic;
using System.Linq;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgHirschmannLoadAlgorithm_4_5_0_1 : CzgComponentLoadAlgorithmBase<CzgHirschmann, CzgConfigBase>
    {
        #region Protected methods

        protected override void LoadComponentData(IETALReader loader, string componentName, CzgHirschmann component)
        {
            List<LzgHirschmannParamsGroup> groups = component.Owner.LZGConfig.HirschmannParams.Groups;
            foreach (LzgHirschmannParamsGroup group in groups)
            {
                for (int parameterIndex = 0; parameterIndex < group.Params.Count; ++parameterIndex)
                {
                    LzgLimitBase lzgParam = group.Params[parameterIndex];
                    // Parameters are matched to limits by reference. A limit with no matching
                    // parameter is skipped, but the index still advances, so positions stay
                    // aligned with the file.
                    CzgHirshmanParameter czgParam = component.Parameters.FirstOrDefault(p => p.Limit == lzgParam);
                    if (czgParam != null)
                    {
                        czgParam.Value = loader.ReadElementParameterAsString(componentName, group.Key, parameterIndex, lzgParam.DefaultValue);
                    }
                }
            }
        }

        #endregion
    }
}
