/*
 * Holds the voltage and current entered in the correction dialog. Their ranges and rounding come
 * from two entries of the LZG limits list, and the prompt text depends on the block type. The
 * constructor sets the limits, which every setter and validation method then reads.
 */
using System;

using Cfg.Properties;

using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.LZG2;

using Telerik.Windows.Controls;

namespace Arm4.View
{
   internal class UpaskMeasurerCorrectionViewModel : ViewModelBase
   {
      public LzgLimitRange VoltageLimit;
      public LzgLimitRange CurrentLimit;

      double _voltage;

      public double Voltage
      {
         get { return _voltage; }
         set
         {
            // The value goes to the range check first and is then stored rounded to the limit's
            // fractional digits; for example, 12.3456 with two digits is stored as 12.35.
            PageViewModelBase.ValidateRange(value, VoltageLimit.Min, VoltageLimit.Max);
            _voltage = Math.Round(value, VoltageLimit.GetFractionalDigits);
            OnPropertyChanged("Voltage");
         }
      }

      double _current;

      public double Current
      {
         get { return _current; }
         set
         {
            PageViewModelBase.ValidateRange(value, CurrentLimit.Min, CurrentLimit.Max);
            _current = Math.Round(value, CurrentLimit.GetFractionalDigits);
            OnPropertyChanged("Current");
         }
      }

      public string VoltageTitle { get; set; }

      public string CurrentTitle { get; set; }

      public string CommandName { get; set; }


      public UpaskMeasurerCorrectionViewModel(CzgConfig2 config, UPASKTypeBlock type)
      {
         // If an entry is of another type, the as cast gives null, and the title formatting below
         // would then throw.
         VoltageLimit = config.LZGConfig.LimitsList["Mod_LF_Meas_HF_out_voltage"] as LzgLimitRange;
         CurrentLimit = config.LZGConfig.LimitsList["Mod_LF_Meas_HF_out_current"] as LzgLimitRange;

         VoltageTitle = string.Format("{0}, {1}", VoltageLimit.ParamName, Resources.UnitV);
         CurrentTitle = string.Format("{0}, {1}", CurrentLimit.ParamName, Resources.UnitA);

         CommandName = type == UPASKTypeBlock.Normal
                       ? Resources.EnterValuesMeasuredDeviceTransmittingSignalOrCommand
                       : Resources.EnterValuesMeasuredDeviceTransmittingHfSignal;
      }

      public bool ValidationVoltage(string str)
      {
         if (str == null) return false;
         double res;
         // Parses with the current culture and accepts values equal to either bound. Unlike the
         // setters, it does not round. Null or unparsable text gives false.
         return double.TryParse(str, out res) && res >= VoltageLimit.Min && res <= VoltageLimit.Max;
      }

      public bool ValidationCurrent(string str)
      {
         if (str == null) return false;
         double res;
         return double.TryParse(str, out res) && res >= CurrentLimit.Min && res <= CurrentLimit.Max;
      }

   }
}
