/*
 * Extends the 4_5_0_8 soft-settings load with two integers, AnalogValuesShowMode and
 * ModbusProtectLevel. Each is read from parameter 0 of its own element, with 0 as the default.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.LZG2;

namespace Melrevio.CZGLib.CZG2
{
    class CzgSoftSettingsLoadAlgorithm_4_5_0_9 : CzgSoftSettingsLoadAlgorithm_4_5_0_8
    {
        protected override void LoadComponentData(IETALReader czgLoader, string sectionName, CzgSoftSettings2 czgComponent)
        {
            // The base chain runs first, so every older field is filled before these two are read.
            base.LoadComponentData(czgLoader, sectionName, czgComponent);
            czgComponent.AnalogValuesShowMode = czgLoader.ReadElementParameterAsInt(sectionName, "AnalogValuesShowMode", 0, 0);
            czgComponent.ModbusProtectLevel = czgLoader.ReadElementParameterAsInt(sectionName, "ModbusProtectLevel", 0, 0);
        }
    }
}
