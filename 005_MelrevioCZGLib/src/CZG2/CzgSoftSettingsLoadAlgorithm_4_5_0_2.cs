using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG2;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgSoftSettingsLoadAlgorithm_4_5_0_2 : CzgSoftSettingsLoadAlgorithm_4_5_0_1
    {
        protected override void LoadComponentData(IETALReader czgLoader, string sectionName, CzgSoftSettings2 czgComponent)
        {
            base.LoadComponentData(czgLoader, sectionName, czgComponent);
            LoadDisableProtSamplesRecalc(czgLoader, sectionName, "DisableProtSamplesRecalc", czgComponent);
            LoadLogicFrequency(czgLoader, sectionName, "LogicFrequency", czgComponent);
            // Defaults to 1 when the element is absent.
            czgComponent.SmvPackageAgeLimit = czgLoader.ReadElementParameterAsInt(sectionName, "SmvPackageAgeLimit", 0, 1);
        }

        protected override void LoadTcpIpSettings(IETALReader czgLoader, string sectionName, CzgSoftSettings2 czgComponent)
        {
            CzgConfig2 config = czgComponent.Owner;
            int newPortsCount = config.InterfaceList.EthernetInterfaces.Count(i => 
                config.CzgVersion >= (CZGVersion)"4.5.1.1" ? i.LzgInterface.TypeBlock == 6 : 
                !i.Name.Contains("(BareMetal)")) - czgComponent.TerminalNetworkSettings.EthernetPorts.Count;

            for (int i = 0; i < newPortsCount; i++)
                czgComponent.TerminalNetworkSettings.EthernetPorts.Add(new CzgTerminalTcpIpSettings(czgComponent.TerminalNetworkSettings));
        }

        protected virtual void LoadLogicFrequency(IETALReader czgLoader, string componentName, string elementKey, CzgSoftSettings2 softSettings)
        {
            softSettings.LogicFrequency = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 0, 0);
        }

        protected virtual void LoadDisableProtSamplesRecalc(IETALReader czgLoader, string componentName, string elementKey, CzgSoftSettings2 softSettings)
        {
            // Slot 0 defaults to false.
            softSettings.DisableRecalcOnSave = czgLoader.ReadElementParameterAsBool(componentName, elementKey, 0, false);
        }
    }
}
