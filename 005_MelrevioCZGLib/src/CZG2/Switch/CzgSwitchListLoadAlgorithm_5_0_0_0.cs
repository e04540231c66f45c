using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG.Switch;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Switch
{
    internal class CzgSwitchListLoadAlgorithm_5_0_0_0 : Melrevio.CZGLib.CZG.Switch.CzgSwitchListLoadAlgorithm_4_3_0_0
    {
        protected override void LoadSwitch(IETALReader czgLoader, string componentName, string elementKey, CZGSwitch czgSwitch)
        {
            base.LoadSwitch(czgLoader, componentName, elementKey, czgSwitch);
            czgSwitch.ValidationVectorsToCurrent();
        }
    }

    internal class CzgSwitchListLoadAlgorithm_5_0_0_2 : CzgSwitchListLoadAlgorithm_4_5_0_9
    {
        
    }

    internal class CzgSwitchListSaveAlgorithm_5_0_0_2 : CzgSwitchListSaveAlgorithm_4_5_0_9
    {

    }

    internal class CzgSwitchListLoadAlgorithm_4_5_0_9 : Melrevio.CZGLib.CZG.Switch.CzgSwitchListLoadAlgorithm_4_3_0_0
    {
        protected override void LoadSwitch(IETALReader czgLoader, string componentName, string elementKey, CZGSwitch czgSwitch)
        {
            base.LoadSwitch(czgLoader, componentName, elementKey, czgSwitch);
            // The name is a named parameter held in a resource, at parameter index 0.
            czgLoader.ReadElementNamedParameterFromResource(componentName, elementKey, 0, string.Empty, czgSwitch.Name_Param);
            // Position of the mode after six leading fields, the off table (a count plus two
            // values per entry), the on table laid out the same way, and four further fields. With
            // 2 off entries and 3 on entries this gives 6 + 5 + 7 + 4 = 22. The base call must
            // already have loaded both tables for these counts to be right.
            int indexSwitchStartResourceMode = 0 +
                                               6  +
                                               (1 + czgSwitch.SwitchTableOff.Count*2) +
                                               (1 + czgSwitch.SwitchTableOn.Count * 2) +
                                               4;
            czgSwitch.StartResourceCalcMode = (StartResourceCalcType)czgLoader.ReadElementParameterAsInt(componentName, elementKey, indexSwitchStartResourceMode);
            czgSwitch.ValidationVectorsToCurrent();
        }
    }

    internal class CzgSwitchListSaveAlgorithm_4_5_0_9 : Melrevio.CZGLib.CZG.Switch.CzgSwitchListSaveAlgorithm_4_3_0_0
    {
        protected override void SaveSwitch(ETAL.IETALWriter etalSaver, string componentName, string elementKey, CZGSwitch czgswitch)
        {
            base.SaveSwitch(etalSaver, componentName, elementKey, czgswitch);
            etalSaver.WriteElementNamedParameterToResource(componentName, elementKey, 0, czgswitch.Name_Param);
            // Same formula as the loader, so the mode is written where it will be read back.
            int indexSwitchStartResourceMode = 0 +
                                               6  +
                                               (1 + czgswitch.SwitchTableOff.Count * 2) +
                                               (1 + czgswitch.SwitchTableOn.Count * 2) +
                                               4;
            etalSaver.WriteElementParameter(componentName, elementKey, indexSwitchStartResourceMode, (int)czgswitch.StartResourceCalcMode);
        }
    }
}
