/*
 * Saves the registrator packet-capture settings under a Pcap part after the base soft-settings
 * data. It uses the positional layout that the 5_0_0_2 load algorithm reads back.
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgSoftSettingsSaveAlgorithm_5_0_0_2:CzgSoftSettingsSaveAlgorithm_5_0_0_1
    {
        protected override void SaveComponentData(IETALSectionWriter componentWriter, CzgSoftSettings2 czgComponent)
        {
            base.SaveComponentData(componentWriter, czgComponent);

            var etalSaver = componentWriter.DocumentWriter;
            var componentName = componentWriter.SectionName;

            // The Pcap part is opened before its parameters are written, which is the same order
            // the other save steps use.
            etalSaver.NewComponentPart(componentName, "Pcap");
            SaveRegistratorPcapSettings(etalSaver, componentName,"Pcap", czgComponent.RegistratorPcapSettings);
        }

        /// <summary>
        /// Writes the six values at positions 0 to 5: enabled flag, network interface, time before
        /// and after a crash, file count and file size. Because elementKey selects the part, the
        /// same layout can be written under another key.
        /// </summary>
        protected virtual void SaveRegistratorPcapSettings(IETALWriter etalSaver, string componentName, string elementKey, CzgRegistratorPcapSettings registratorPcap)
        {
            etalSaver.WriteElementParameter(componentName, elementKey, 0, registratorPcap.EnabledRegPcap);
            etalSaver.WriteElementParameter(componentName, elementKey, 1, registratorPcap.NetworkInterface);
            etalSaver.WriteElementParameter(componentName, elementKey, 2, registratorPcap.MaxTimeBeforeCrash);
            etalSaver.WriteElementParameter(componentName, elementKey, 3, registratorPcap.MaxTimeAfterCrash);
            etalSaver.WriteElementParameter(componentName, elementKey, 4, registratorPcap.MaxFilesCount);
            etalSaver.WriteElementParameter(componentName, elementKey, 5, registratorPcap.MaxFileSize);
        }
    }
}
