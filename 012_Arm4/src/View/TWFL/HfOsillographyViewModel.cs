/*
 * Builds the editable settings list for high-frequency oscillography from the wave fault location
 * part of the loaded configuration. On each update, OnUpdate reads the HFOscillography model and
 * assigns Settings a new list. The list holds three double range parameters with three-decimal
 * formatting, an integer count parameter, and two disabled rows that only display limit maxima. It
 * then raises the Settings change so bound views rebuild.
 */
using System.Collections.Generic;
using Cfg.Properties;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.TWFL;
using Features = Melrevio.CZGLib.Features;
using Melrevio.CZGLib.LZG2;

namespace Arm4.View.TWFL
{
    internal class HfOsillographyViewModel : ParametersViewModelBase
    {
        protected override void OnUpdate(CzgConfig2 config)
        {
            var model = config.WaveFaultLocationParameters.HFOscillography;

            // Range rows take Min, Max and the name from the model's limit objects. The rows with
            // Enabled false show a limit's Max and cannot be edited; the count row passes no unit.
            Settings = new List<ParameterViewModelBase>
            {
                new ParameterRangeViewModel<double>(model.DurationPrefaultRecSec_Param, model.DurationPrefaultRecSecLimit.Min, model.DurationPrefaultRecSecLimit.Max, Resources.HF_Oscillography,
                    model.DurationPrefaultRecSecLimit.ParamName, Resources.Sec)
                { UpdatePage = true, StringFormat = Features.DoubleParameterFormatN3 },

                new ParameterRangeViewModel<double>(model.MaximumAccidentTimeSec_Param, model.MaximumAccidentTimeSecLimit.Min, model.MaximumAccidentTimeSecLimit.Max, Resources.HF_Oscillography,
                   model.MaximumAccidentTimeSecLimit.ParamName, Resources.Sec)
                { UpdatePage = true, StringFormat = Features.DoubleParameterFormatN3 },


                new ParameterRangeViewModel<double>(model.DurationAfterFaultRecSec_Param, model.DurationAfterFaultRecSecLimit.Min, model.DurationAfterFaultRecSecLimit.Max, Resources.HF_Oscillography,
                   model.DurationAfterFaultRecSecLimit.ParamName, Resources.Sec)
                { UpdatePage = true, StringFormat = Features.DoubleParameterFormatN3 },


                new ParameterViewModel(Resources.HF_Oscillography, Resources.MaxOscillographyTime, model.DurationTimeOscillSecLimit.Max, Resources.Sec){Enabled = false},

                new ParameterRangeViewModel<int>(model.OscillsCount_Param, model.CountOscillsLimit, Resources.HF_Oscillography) { UpdatePage = true },

                new ParameterViewModel(Resources.HF_Oscillography, Resources.MaximumOscillogrammsCount, model.CountOscillsLimit.Max, null){Enabled = false}


            };
            // Settings is assigned a new list object, so bindings only pick it up through this
            // notification.
            OnPropertyChanged("Settings");
        }
    }
}
