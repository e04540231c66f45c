/*
 * Writes the Hirschmann parameter values of a component in the layout the load algorithm reads.
 * There is one element per group of the owner's LZG configuration, keyed by the group's Key, and
 * each value sits at its limit's position within that group. Key and first-parameter alignment are
 * set to left before anything is written.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG2;
using System.Collections.Generic;
using System.Linq;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgHirschmannSaveAlgorithm_4_5_0_1 : CzgComponentSaveAlgorithm<CzgHirschmann>
    {
        #region Product methods

        protected override void SaveComponentData(IETALSectionWriter componentWriter, CzgHirschmann component)
        {
            IETALWriter czgSaver = componentWriter.DocumentWriter;
            string componentName = componentWriter.SectionName;

            czgSaver.SetElementKeyAlignment(componentName, ETALParameterAlignment.Left);
            czgSaver.SetElementParameterAlignment(componentName, 0, ETALParameterAlignment.Left);

            List<LzgHirschmannParamsGroup> groups = component.Owner.LZGConfig.HirschmannParams.Groups;
            foreach (LzgHirschmannParamsGroup group in groups)
            {
                // The group element is written even when none of its limits has a matching
                // parameter.
                IETALElementWriter slotGroupWriter = componentWriter.WriteElement(group.Key);
                for (int parameterIndex = 0; parameterIndex < group.Params.Count; ++parameterIndex)
                {
                    LzgLimitBase lzgParam = group.Params[parameterIndex];
                    CzgHirshmanParameter czgParam = component.Parameters.FirstOrDefault(p => p.Limit == lzgParam);
                    if (czgParam != null)
                    {
                        // A skipped limit leaves a gap at its index instead of shifting later
                        // values, so index-based reads on load still line up.
                        slotGroupWriter.WriteParameter(parameterIndex, czgParam.Value);
                    }
                }
            }
        }

        #endregion
    }
}
