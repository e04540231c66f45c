/*
 * Builds the compatibility settings of a digital UPASK unit: which remote device it works with
 * and, for a transmitter, the extra fields that device needs. The device choices come from one of
 * three tables, picked by the unit's function. Changing the device runs OnUpdate again on the same
 * config, so the list is rebuilt and the dependent fields appear or disappear. It then notifies
 * the digital process parameters, and the final OnPropertyChanged tells bindings that Settings was
 * replaced.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Arm4.View;
using Cfg.Properties;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.DigitalProcessUnit;
using Melrevio.CZGLib.LZG2;

namespace Arm4.View
{
    internal class UpaskDigitalCompatableViewModel : ParametersViewModelBase
    {
        protected override void OnUpdate(CzgConfig2 config)
        {
            Settings = new List<ParameterViewModelBase>();
            var limitList = config.LZGConfig.LimitsList;
            var comp = config.UpaskDigitalSettings.Compatable;
            var function = config.UpaskDigitalSettings.Function;
            // HF304P and Transmitter use the HFPP table, HF303P uses the Transc table, and any
            // other function uses the RT table.
            var remoteDevice = config.UpaskDigitalSettings.Function.In(UPASKFunction.HF304P, UPASKFunction.Transmitter)
                ? DigitalProcessingData.RemoteDevicesHFPP
                : config.UpaskDigitalSettings.Function == UPASKFunction.HF303P
                    ? DigitalProcessingData.RemoteDevicesTransc
                    : DigitalProcessingData.RemoteDevicesRT;
            var items = remoteDevice.Select(x => new { Name = x.Value, Value = x.Key });

            Settings.Add(
                new ParameterComboBoxViewModel<DigitalProcessingData.RemoteDevice>(
                    comp.RemoteDevice_Param,
                    items,
                    Resources.Compatable,
                    Resources.RemoteDevice, null, ""
                )
                {
                    AfterChange = value =>
                    {
                        // The rebuild reads comp.RemoteDevice again, so the conditional fields
                        // below follow the device that was just chosen.
                        OnUpdate(config);
                        config.UpaskDigitalSettings.DigitalProcessParams.OnRemoteDeviceChanged(this, null);
                    }
                }
            );

            if (function == UPASKFunction.Transmitter)
            {
                // Line AC is offered for every device except NONE, PP01 and PP02, and each item
                // uses the same number as its name and its value.
                if (comp.RemoteDevice.NotIn(DigitalProcessingData.RemoteDevice.NONE, DigitalProcessingData.RemoteDevice.PP01, DigitalProcessingData.RemoteDevice.PP02))
                    Settings.Add(
                        new ParameterComboBoxViewModel<Int32>(
                            comp.LineAc_Param,
                            DigitalProcessingData.LineAkLimit.Select(x => new {Name = x, Value = x}),
                            Resources.Compatable,
                            Resources.LineAK, null, ""
                        )
                    );
                
                if (comp.RemoteDevice == DigitalProcessingData.RemoteDevice.RTFrunzenskaya3)
                    Settings.Add(
                        new ParameterRangeViewModel<Int32>(comp.StartDuration_Param, limitList.StartDurationLimit, Resources.Compatable)
                    );

                // PP01 gets a pulse attenuation range and no line AC choice.
                if (comp.RemoteDevice == DigitalProcessingData.RemoteDevice.PP01)
                    Settings.Add(
                        new ParameterRangeViewModel<Int32>(comp.PulseAttenuation_Param, limitList.AttenuatorPulseLimit, Resources.Compatable)
                    );
            }

            // Without this notification a view bound to Settings keeps the old list after a
            // rebuild started from AfterChange.
            OnPropertyChanged("Settings");
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            Settings?.Clear();
        }
    }
}
