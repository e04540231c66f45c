/*
 * Extends the soft-settings load with the registrator packet-capture settings, which are read from
 * the Pcap element of the same section after everything the base algorithm loads.
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgSoftSettingsLoadAlgorithm_5_0_0_2: CzgSoftSettingsLoadAlgorithm_5_0_0_0
    {
        protected override void LoadComponentData(IETALReader czgLoader, string sectionName, CzgSoftSettings2 czgComponent)
        {
            base.LoadComponentData(czgLoader, sectionName, czgComponent);

            LoadRegistratorPcapSettings(czgLoader, sectionName, "Pcap",czgComponent.RegistratorPcapSettings);
        }

        /// <summary>
        /// Reads six positional parameters in the order the 5_0_0_2 save algorithm writes them: the
        /// enabled flag, network interface, the two crash time windows, file count and file size. A
        /// missing value takes its default, which is true for the flag, 0 for the interface and 10
        /// for the rest.
        /// </summary>
        protected virtual void LoadRegistratorPcapSettings(IETALReader czgLoader, string componentName, string elementKey, CzgRegistratorPcapSettings registratorPcapSettings)
        {
            registratorPcapSettings.EnabledRegPcap = czgLoader.ReadElementParameterAsBool(componentName, elementKey, 0, true);
            registratorPcapSettings.NetworkInterface = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 1, 0);
            registratorPcapSettings.MaxTimeBeforeCrash = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 2,10);
            registratorPcapSettings.MaxTimeAfterCrash = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 3,10);
            registratorPcapSettings.MaxFilesCount = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 4, 10);
            registratorPcapSettings.MaxFileSize = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 5,10);
        }
    }
}
