using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG2;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgSoftSettingsLoadAlgorithm_4_5_0_3 : CzgSoftSettingsLoadAlgorithm_4_5_0_2
    {
        protected override void LoadComponentData(IETALReader czgLoader, string sectionName, CzgSoftSettings2 czgComponent)
        {
            base.LoadComponentData(czgLoader, sectionName, czgComponent);
            // Defaults to 300 when absent.
            czgComponent.UserDataPeriod = czgLoader.ReadElementParameterAsInt(sectionName, "UserDataPeriod", 0, 300);

            LzgConfig2 lzgConfig2 = czgComponent.Owner.LZGConfig;
            LzgLimitBase timeCorrectionLimit = lzgConfig2.LimitsList["Soft_PrcTimeCorrection_0"];
            // The enabled flag defaults to true only when the Soft_PrcTimeCorrection_0 limit
            // exists and its default is "1".
            czgComponent.TimeCorrectionEnabled = czgLoader.ReadElementParameterAsBool(sectionName, "PrcTimeCorrection", 0, timeCorrectionLimit != null && timeCorrectionLimit.DefaultValue == "1");
            
            int defValue = 0;
            timeCorrectionLimit = lzgConfig2.LimitsList["Soft_PrcTimeCorrection_1"];
            // The empty if only runs TryParse. A failed parse sets defValue to 0, and a missing
            // limit leaves it at 0.
            if (timeCorrectionLimit != null && int.TryParse(timeCorrectionLimit.DefaultValue, out defValue)) { }
            
            czgComponent.TimeOnSwitchTo_1 = czgLoader.ReadElementParameterAsInt(sectionName, "PrcTimeCorrection", 1, defValue);

            timeCorrectionLimit = lzgConfig2.LimitsList["Soft_PrcTimeCorrection_2"];
            // If the _2 limit is missing, defValue keeps whatever the _1 limit produced. For
            // example, with _1 = 5 and no _2, slot 2 also defaults to 5.
            if (timeCorrectionLimit != null && int.TryParse(timeCorrectionLimit.DefaultValue, out defValue)) { }
            
            czgComponent.TimeOnSwitchTo_0 = czgLoader.ReadElementParameterAsInt(sectionName, "PrcTimeCorrection", 2, defValue);
        }
    }
}
