/*
 * Builds the HF protection editor rows from the loaded configuration and clears them on disposal.
 * There are three rows under one heading: a protect-type choice, a line-delay range held to even
 * values, and a manipulation-type choice. The line-delay bounds and manipulation choices come from
 * the configuration's limits list.
 */
using Cfg.Properties;
using System.Collections.Generic;
using Melrevio.CZGLib.CZG2;

using Melrevio.CZGLib.CZG2.DigitalProcessUnit;

namespace Arm4.View
{
    internal class UpaskDigitalProtectSettingsModel : ParametersViewModelBase
    {
        protected override void OnUpdate(CzgConfig2 config)
        {
            Settings = new List<ParameterViewModelBase>();
            var limitList = config.LZGConfig.LimitsList;
            var protect = config.UpaskDigitalSettings.HfProtect;
            Settings.Add(new ParameterComboBoxViewModel<int>(protect.ProtectType_Param, DigitalProcessingData.ProtectTypes, Resources.HFProtectSettings));
            // An odd delay steps down by one before use. For example, 7 becomes 6 and 8 stays 8.
            Settings.Add(new ParameterRangeViewModel<int>(protect.LineDelay_Param, limitList.LineDelayLimit, Resources.HFProtectSettings) { CorrectionValue = delay => delay % 2 == 0 ? delay : delay - 1 });
            Settings.Add(new ParameterComboBoxViewModel<int>(protect.ManipulationType_Param, limitList.ManipulationTypes, Resources.HFProtectSettings));
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            Settings?.Clear();
        }
    }
}
