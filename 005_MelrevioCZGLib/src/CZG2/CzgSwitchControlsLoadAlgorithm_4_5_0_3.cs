using System;

using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZG.Version;

namespace Melrevio.CZGLib.CZG2
{
    class CzgSwitchControlsLoadAlgorithm_4_5_0_3 : CzgSwitchControlsLoadAlgorithm_4_5_0_2
    {
        protected override void LoadComponentData(IETALReader czgLoader, String componentName, CzgSwitchControls component)
        {
            base.LoadComponentData(czgLoader, componentName, component);

            if (component.Owner.CzgVersion < "4.5.0.7")
            {
                var imosList = component.Owner.Matrix.ImosList;
                var imosIndex = czgLoader.ReadElementParameterAsInt(componentName, "MnemoLocalImos", 0, 0);
                // MnemoLocalImos sits at element 0 and is one-based like the other Imos
                // references, so 0 or a value past the list end gives null.
                component.LocalControlImos = imosIndex == 0 || imosList.Count < imosIndex ? null : imosList[imosIndex - 1];
            }

            for (int i = 0; i < component.Count; i++)
            {
                var czgSwitch = component[i];
                // The stored integer is cast straight to the enum, so a missing value (default 0)
                // becomes the enum's zero member.
                czgSwitch.SubType = (SwitchControlSubType)czgLoader.ReadElementParameterAsInt(componentName, "SubType", i << 2, 0);
            }
        }
    }
}
