/*
 * Extends the loader chain with switch names read from resources and four substitution sign
 * references per switch. The base chain runs first, then the virtual LoadSwitchControlsResources,
 * then the substitution signs.
 */
using System;

using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    class CzgSwitchControlsLoadAlgorithm_4_5_0_9 : CzgSwitchControlsLoadAlgorithm_4_5_0_6
    {
        protected override void LoadComponentData(IETALReader czgrReader, String componentName, CzgSwitchControls component)
        {
            base.LoadComponentData(czgrReader, componentName, component);

            LoadSwitchControlsResources(czgrReader, componentName, component);

            var imosList = component.Owner.Matrix.ImosList;
            var switchControlCount = component.Count;
            for (int i = 0; i < switchControlCount; i++)
            {
                var sw = component[i];
                for (int j = 0; j < 4; j++)
                {
                    var imosIndex = czgrReader.ReadElementParameterAsInt(componentName, "SubstitutionSignIdx", (i << 2) + j, 0);
                    sw.SubstitutionSignIndexes[j] = imosIndex == 0 ? null : imosList[imosIndex - 1];
                }
            }
        }

        protected virtual void LoadSwitchControlsResources(IETALReader czgrReader, String componentName, CzgSwitchControls component)
        {
            var switchControlCount = component.Count;
            for (int i = 0; i < switchControlCount; i++)
            {
                // Each name is read under the SwitchNameRus key at the switch's first slot
                // straight into its SwitchName_param, with an empty string as the default.
                czgrReader.ReadElementNamedParameterFromResource(componentName, "SwitchNameRus", i << 2, String.Empty, component[i].SwitchName_param);
            }
        }
    }
}
