/*
 * Builds a fixed list of nine analog UPASK measurements, each with a byte offset in the
 * transceiver block, a decoder and a display format. On every timer tick it reads that block and
 * lets each row decode and format its own value. The configuration passed to OnUpdate does not
 * affect which rows are built.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using Cfg.Properties;

using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;

using Arm4.Model;
using Telerik.Windows.Controls;

namespace Arm4.View
{
   internal class UpaskMeasuringsViewModel : PageViewModel
   {
      public List<UpaskMeasuringItemViewModel> Measurings { get; protected set; }

      protected override void OnUpdate(CzgConfig2 config)
      {
         // Two-byte signed raw values are scaled by 1/20, so raw 200 reads as 10.00 and raw -50 as
         // -2.50. The level fields sit two bytes apart, from offset 30 to 42.
         Func<byte[], int, double> convertFuncShort = (buffer, index) => (BitConverter.ToInt16(buffer, index) / 20.0);
         Func<byte[], int, double> convertFuncFloat = (buffer, index) => (BitConverter.ToSingle(buffer, index));
         
         Measurings = new List<UpaskMeasuringItemViewModel>();

         Measurings.Add(new UpaskMeasuringItemViewModel(Resources.InputSequritySignalLevel, Resources.UnitDBm, 30, convertFuncShort, Features.DoubleParameterFormatN2));
         Measurings.Add(new UpaskMeasuringItemViewModel(Resources.InputCmdSignalLevel, Resources.UnitDBm, 32, convertFuncShort, Features.DoubleParameterFormatN2));
         Measurings.Add(new UpaskMeasuringItemViewModel(Resources.NoiseLevelat4kHz, Resources.UnitDBm, 34, convertFuncShort, Features.DoubleParameterFormatN2));

         Measurings.Add(new UpaskMeasuringItemViewModel(Resources.SeqSignalStockLevel, Resources.UnitDB, 36, convertFuncShort, Features.DoubleParameterFormatN2));
         Measurings.Add(new UpaskMeasuringItemViewModel(Resources.CmdSignalStockLevel, Resources.UnitDB, 38, convertFuncShort, Features.DoubleParameterFormatN2));
         Measurings.Add(new UpaskMeasuringItemViewModel(Resources.SignalNoiseStock, Resources.UnitDB, 40, convertFuncShort, Features.DoubleParameterFormatN2));
         Measurings.Add(new UpaskMeasuringItemViewModel(Resources.SignalNoiseLevel, Resources.UnitDB, 42, convertFuncShort, Features.DoubleParameterFormatN2));

         // Output voltage and current are 4-byte floats at 50 and 54, ending at byte 57, within
         // the 64 bytes the timer checks for.
         Measurings.Add(new UpaskMeasuringItemViewModel(Resources.VoltageOnOutput, Resources.UnitV, 50, convertFuncFloat, Features.DoubleParameterFormatN2));
         Measurings.Add(new UpaskMeasuringItemViewModel(Resources.CurentOnOutput, Resources.UnitA, 54, convertFuncFloat, Features.DoubleParameterFormatN3));

         OnPropertyChanged("Measurings");
      }

      protected override void OnUpdateTimer(TermConnection connection, MemoryMap memoryMap)
      {
         var memoryBlock = memoryMap.TranceiverBlock;
         // A failed read or a block under 64 bytes is reported and no row is updated, so the
         // previous values stay on screen.
         if (!connection.ReadMemoryIntoBlock(memoryBlock) || memoryBlock.Data.Length < 64)
         {
            ErrorManager.ErrorReadMemoryBlockUpdateTimer(memoryBlock);
            return;
         }

         // This relies on OnUpdate having built Measurings; the list is null before that.
         foreach (var measuring in Measurings)
            measuring.UpdateValue(memoryBlock);
      }
   }

   internal class UpaskMeasuringItemViewModel : ViewModelBase
   {
      private readonly int _startIndex;
      private readonly Func<byte[], int, double> _convertFunc;
      private readonly string _stringFormat;

      public string Name { get; private set; }

      public string Unit { get; private set; }

      public string Value { get; private set; }

      public UpaskMeasuringItemViewModel(string name, string unit, int startIndex, Func<byte[], int, double> convertFunc, string stringFormat = null)
      {
         Name = name;
         Unit = unit;
         _startIndex = startIndex;
         _convertFunc = convertFunc;
         _stringFormat = stringFormat;
      }

      public void UpdateValue(MemoryBlock memoryBlock)
      {
         var value = _convertFunc(memoryBlock.Data, _startIndex);

         // Without a format, the value is written with invariant culture; with one, the current
         // culture applies.
         Value = _stringFormat != null ? value.ToString(_stringFormat) : value.ToString(CultureInfo.InvariantCulture);
         OnPropertyChanged("Value");
      }
   }
}
