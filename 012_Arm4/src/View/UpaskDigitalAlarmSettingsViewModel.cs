/*
 * Builds the editable list of alarm thresholds for a digital UPASK unit from a CzgConfig2, pairing
 * each parameter with its own limit from the LZG limits list and grouping it under a receiver,
 * transmitter or protection caption. OnUpdate replaces Settings with a fresh list on each call and
 * adds a group only when the config reports that part as present, so a config with none of them
 * yields an empty list. Dispose lets the base class run first and then clears the list.
 */
using System.Collections.Generic;
using System.Linq;
using Arm4.Model;
using Arm4.View;
using Cfg.Properties;
using Melrevio.CZGLib.CZG2.UPASK;
using Melrevio.CZGLib.LZG2;

namespace Arm4.View
{
    internal class UpaskDigitalAlarmSettingsViewModel : ParametersViewModelBase
    {
        protected override void OnUpdate(Melrevio.CZGLib.CZG2.CzgConfig2 config)
        {
            Settings = new List<ParameterViewModelBase>();
            // The limits list is read once and shared by every entry below; each parameter is
            // checked against its own limit entry from it.
            LzgLimitsList limitList = config.LZGConfig.LimitsList;

            if (config.UpaskDigitalSettings.HasReceiver)
            {
                UpaskReceiver receiver = config.UpaskDigitalSettings.Receiver;
                
                Settings.Add(
                    new ParameterRangeViewModel<double>(receiver.SecureSignStockWarningLevel_Param, limitList.SecureSignStockWarningLevelLimit, Resources.AlarmReceiver)
                );

                Settings.Add(
                    new ParameterRangeViewModel<double>(receiver.WarningSignalNoiseLevel_Param, limitList.WarningSignalNoiseLevelLimit, Resources.AlarmReceiver)
                );

                Settings.Add(
                    new ParameterRangeViewModel<double>(receiver.BlockSignalNoiseLevel_Param, limitList.BlockSignalNoiseLevelLimit, Resources.AlarmReceiver)
                );

                Settings.Add(
                    new ParameterRangeViewModel<byte>(receiver.SignalNoiseBlockingTime_Param, limitList.SignalNoiseBlockingTimeLimit, Resources.AlarmReceiver)
                );

                // The unblock mode is offered as a combo box built from the UnBlocked dictionary:
                // each value becomes the shown name and each key the stored int.
                Settings.Add(
                    new ParameterComboBoxViewModel<int>(
                        receiver.UnBlock_Param,
                        Melrevio.CZGLib.CZG2.DigitalProcessUnit.DigitalProcessingData.UnBlocked.Select(x => new { Name = x.Value, Value = x.Key }),
                        Resources.AlarmReceiver,
                        Resources.RecieverUnBlocked,
                        null,
                        ""
                    )
                );
            }

            if (config.UpaskDigitalSettings.HasTransmitter)
            {
                var transmitter = config.UpaskDigitalSettings.Transmitter;
                
                // CorrectionValue rounds an entered value to the fractional digits the limit
                // declares, so with two digits 1.236 is stored as 1.24.
                var item1 = new ParameterRangeViewModel<double>(transmitter.AlarmSecureSignLevel_Param, limitList.AlarmSecureSignLevelLimit, Resources.AlarmTransmitter)
                {
                    CorrectionValue = d => System.Math.Round(d, limitList.AlarmSecureSignLevelLimit.GetFractionalDigits)
                };

                Settings.Add(item1);

                var item2 = new ParameterRangeViewModel<double>(transmitter.FaultSecureSignalLevel_Param, limitList.FaultSecureSignalLevelLimit, Resources.AlarmTransmitter)
                {
                    CorrectionValue = d => System.Math.Round(d, limitList.FaultSecureSignalLevelLimit.GetFractionalDigits)
                };

                Settings.Add(item2);
            }

            if (config.UpaskDigitalSettings.HasProtect)
            {
                var protect = config.UpaskDigitalSettings.HfProtect;

                Settings.Add(
                    new ParameterRangeViewModel<int>(protect.SecureSignStockWarningLevel_Param, limitList.ProtectSecureSignStockWarningLevelLimit, Resources.AlarmProtect)
                );

                Settings.Add(
                    new ParameterRangeViewModel<int>(protect.TimeManipulation_Param, limitList.TimeManipulationLimit, Resources.AlarmProtect)
                );

                Settings.Add(
                    new BoolParameterCheckBoxViewModel(protect.ProtectSignalWarning_Param, Resources.AlarmProtect, Resources.ProtectTypeWarning, "")
                );
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // The null check covers a model that is disposed before OnUpdate has built a list.
            Settings?.Clear();
        }
    }
}
