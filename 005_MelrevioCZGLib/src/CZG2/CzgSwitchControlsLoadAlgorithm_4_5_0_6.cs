/*
 * Runs after the earlier loaders and replaces each switch's control model with a section taken
 * from the program protocol its originator selects, but only when that protocol can control
 * switches.
 */
using System;
using System.Linq;

using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.CZG.Switch;

namespace Melrevio.CZGLib.CZG2
{
    class CzgSwitchControlsLoadAlgorithm_4_5_0_6 : CzgSwitchControlsLoadAlgorithm_4_5_0_3
    {
        protected override void LoadComponentData(IETALReader czgLoader, String componentName, CzgSwitchControls component)
        {
            base.LoadComponentData(czgLoader, componentName, component);

            var switchControlCount = component.Count;
            for (int i = 0; i < switchControlCount; i++)
            {
                var newSwCtrl = component[i];
                // Originator.Protocol is one-based and protocol Index is zero-based, so Protocol 2
                // matches Index 1.
                var protocol = component.Owner.LZGConfig.ProgramProtocols.FirstOrDefault(p => p.Index + 1 == newSwCtrl.Originator.Protocol);
                if (protocol == null || protocol.CanControlSwitch == false) continue;
                var ctlModelIndex = czgLoader.ReadElementParameterAsInt(componentName, "CtlModel", i << 2, 0);
                // The same CtlModel slot value is read again, here as a section of the protocol
                // instead of a position in CtlModelList.
                newSwCtrl.CtlModel = protocol.GetControlModelSection(ctlModelIndex);
            }
        }
    }
}
