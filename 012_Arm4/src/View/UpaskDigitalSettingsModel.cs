/*
 * Builds the sensitivity and output power settings of a digital UPASK unit and chooses the fields
 * by the function of the digital process block in the config's block list. Every function except
 * Measurer gets the coarse step and the smooth roughness. HF304P adds an additional roughness and,
 * on a two full duplex line, a second smooth and additional pair. Every function except Receiver
 * gets the output power. CorrectionBtnVisible is recomputed at the end of each update and is false
 * while the main view model reports offline.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Arm4.Model;
using Arm4.View;
using Cfg.Properties;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.DigitalProcessUnit;
using Melrevio.CZGLib.LZG2;

namespace Arm4.View
{
    internal class UpaskDigitalSettingsModel : ParametersViewModelBase
    {
        public bool CorrectionBtnVisible { get; private set; }

        protected override void OnUpdate(Melrevio.CZGLib.CZG2.CzgConfig2 config)
        {
            Settings = new List<ParameterViewModelBase>();
            var limitList = config.LZGConfig.LimitsList;
            var settings = config.UpaskDigitalSettings.Settings;
            // The function is read from the digital process block in the block list, not from
            // UpaskDigitalSettings.Function.
            var typeBlock = config.BlockList.DigitalProcessBlock.Function;

            if (typeBlock != UPASKFunction.Measurer)
            {
                Settings.Add(
                    new ParameterComboBoxViewModel<Int32>(
                        settings.StepRough_Param,
                        limitList.StepRoughLimit,
                        Resources.Sensitivity,
                        null,
                        ""
                    )
                );

                // Every roughness range uses the same RoughLimitLevel bounds and shows its value
                // in dB.
                Settings.Add(
                    new ParameterRangeViewModel<Int32>(
                        settings.SmoothRough_Param,
                        limitList.RoughLimitLevel.Min,
                        limitList.RoughLimitLevel.Max,
                        Resources.Sensitivity,
                        string.Format(CultureInfo.CurrentCulture, Resources.SmoothRough, typeBlock == UPASKFunction.Transmitter ? " 1" : string.Empty),
                        Resources.UnitDB,
                        ""
                    )
                );
            }

            if (typeBlock == UPASKFunction.HF304P)
            {
                Settings.Add(
                    new ParameterRangeViewModel<Int32>(
                        settings.FirstAdditionalRough_Param,
                        limitList.RoughLimitLevel.Min,
                        limitList.RoughLimitLevel.Max,
                        Resources.Sensitivity,
                        string.Format("{0} 1", Resources.AdditionalRough),
                        Resources.UnitDB,
                        ""
                    )
                );

                // The second roughness pair is added only for HF304P on a TwoFullDuplex line and
                // is numbered 2.
                if (config.UpaskDigitalSettings.DigitalProcessParams.LineType == DigitalProcessingData.LineType.TwoFullDuplex)
                {
                    Settings.Add(
                        new ParameterRangeViewModel<Int32>(
                            settings.TwoSmoothRough_Param,
                            limitList.RoughLimitLevel.Min,
                            limitList.RoughLimitLevel.Max,
                            Resources.Sensitivity,
                            string.Format("{0} 2", Resources.SmoothRough),
                            Resources.UnitDB,
                            ""
                        )
                    );

                    Settings.Add(
                        new ParameterRangeViewModel<Int32>(
                            settings.TwoAdditionalRough_Param,
                            limitList.RoughLimitLevel.Min,
                            limitList.RoughLimitLevel.Max,
                            Resources.Sensitivity,
                            string.Format("{0} 2", Resources.AdditionalRough),
                            Resources.UnitDB,
                            ""
                        )
                    );
                }
            }

            // Last() is passed as the lower bound and First() as the upper one, the same order
            // RoughLimitLevel.Min and Max use above, so PowerOutputBuildLimit is taken to list its
            // highest value first.
            if (typeBlock != UPASKFunction.Receiver)
                Settings.Add(
                    new ParameterRangeViewModel<Double>(
                        settings.PowerOutputBuild_Param,
                        DigitalProcessingData.PowerOutputBuildLimit.Last(),
                        DigitalProcessingData.PowerOutputBuildLimit.First(),
                        Resources.PowerOutput,
                        Resources.PowerOutputBuild,
                        Resources.UnitDB, ""
                    )
                    {
                        CorrectionValue = d => (Math.Truncate(d*2)/2)
                    }
                );

            
            CorrectionBtnVisible = !MainViewModel.Instance.IsOffline;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            Settings?.Clear();
        }
    }
}
