/*
 * Extends the 4_5_0_8 save with an AnalogValuesShowMode part and a ModbusProtectLevel value, each
 * written at parameter 0 under its own key.
 */
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG2.Blocks;

namespace Melrevio.CZGLib.CZG2
{
    class CzgSoftSettingsSaveAlgorithm_4_5_0_9 : CzgSoftSettingsSaveAlgorithm_4_5_0_8
    {
        protected override void SaveComponentData(IETALSectionWriter componentWriter, CzgSoftSettings2 czgComponent)
        {
            base.SaveComponentData(componentWriter, czgComponent);

            IETALWriter czgSaver = componentWriter.DocumentWriter;
            string componentName = componentWriter.SectionName;

            czgSaver.NewComponentPart(componentName, "AnalogValuesShowMode");
            czgSaver.WriteElementParameter(componentName, "AnalogValuesShowMode", 0, czgComponent.AnalogValuesShowMode);
            // ModbusProtectLevel is written without its own NewComponentPart call, directly after
            // AnalogValuesShowMode.
            czgSaver.WriteElementParameter(componentName, "ModbusProtectLevel", 0, czgComponent.ModbusProtectLevel);
        }
    }
}
