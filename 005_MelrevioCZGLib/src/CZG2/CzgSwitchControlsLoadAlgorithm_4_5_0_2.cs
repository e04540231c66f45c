/*
 * Reads each switch's enable-open, enable-close and local-control signal references and its
 * control model after the base loader has read the rest of the component. Each switch uses four
 * consecutive element slots, and each slot holds a one-based index into the matrix Imos list. A
 * value of 0 or one past the end of that list leaves the entry null.
 */
using System;

using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    class CzgSwitchControlsLoadAlgorithm_4_5_0_2 : CzgSwitchControlsLoadAlgorithm
    {
        protected override void LoadComponentData(IETALReader czgLoader, String componentName, CzgSwitchControls component)
        {
            base.LoadComponentData(czgLoader, componentName, component);

            var czgSwitchCount = component.Count;
            var imosList = component.Owner.Matrix.ImosList;

            for (var sw3 = 0; sw3 < czgSwitchCount; sw3++)
            {
                var czgSwitch = component[sw3];
                // Shifting by two multiplies by four, so switch 2 uses slots 8 to 11.
                var elementIndex = sw3 << 2;
                for (var i = 0; i < 4; i++)
                {
                    var enableOpenIdx = czgLoader.ReadElementParameterAsInt(componentName, "EnableOpenIdx", elementIndex + i, 0);
                    var enableCloseIdx = czgLoader.ReadElementParameterAsInt(componentName, "EnableCloseIdx", elementIndex + i, 0);
                    var localIdx = czgLoader.ReadElementParameterAsInt(componentName, "LocalIdx", elementIndex + i, 0);

                    // A stored 3 resolves to imosList[2]; a value of 0 or less, or above the list
                    // count, gives null instead of throwing.
                    czgSwitch.EnableOpenIndexes[i] = enableOpenIdx > 0 && enableOpenIdx <= imosList.Count ? imosList[enableOpenIdx - 1] : null;
                    czgSwitch.EnableCloseIndexes[i] = enableCloseIdx > 0 && enableCloseIdx <= imosList.Count ? imosList[enableCloseIdx - 1] : null;
                    czgSwitch.LocalControlIndexes[i] = localIdx > 0 && localIdx <= imosList.Count ? imosList[localIdx - 1] : null;
                }

                // Unlike the signal indexes, the control model index is zero-based and is read
                // only from the switch's first slot; an index at or past the end of CtlModelList
                // gives null.
                var ctlModelIndex = czgLoader.ReadElementParameterAsInt(componentName, "CtlModel", elementIndex, 0);
                var ctlMod = ctlModelIndex < component.Owner.LZGConfig.CtlModelList.Count ? component.Owner.LZGConfig.CtlModelList[ctlModelIndex] : null;
                czgSwitch.CtlModel = ctlMod;
            }
        }
    }
}
