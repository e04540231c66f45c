/*
 * Builds and refreshes the list of digital UPASK measurements. OnUpdate reads the configured
 * function and line type and adds only the rows that apply, each with a byte offset into the
 * digital transceiver block and its decoders. OnUpdateTimer then reads that block and has each row
 * decode its own value. A row picks its decoding branch from its format string, so the format and
 * the decoder slot filled in its constructor must agree.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Cfg.Properties;

using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.DigitalProcessUnit;

using Arm4.Model;
using static Melrevio.CZGLib.CZG2.DigitalProcessUnit.DigitalProcessingData;

using Telerik.Windows.Controls;

namespace Arm4.View
{
   internal class UpaskDigitalMeasuringsViewModel : PageViewModel
   {
      public List<UpaskDigitalMeasuringItemViewModel> Measurings { get; protected set; }

      protected override void OnUpdate(CzgConfig2 config)
      {
         // Each decoder reads at an absolute offset in the block data: a 4-byte float, one byte
         // taken as signed (raw 246 gives -10), or a 4-byte int.
         Func<byte[], int, double> convertFuncFloat = (buffer, index) => (BitConverter.ToSingle(buffer, index));
         Func<byte[], int, int> convertFuncByte = (buffer, index) => (sbyte)buffer[index];
         Func<byte[], int, int> convertFuncInt = (buffer, index) => (BitConverter.ToInt32(buffer, index));

         // Base offset of the output fields. For example, output voltage sits at 24 + 28 = 52 and
         // output current at 56, whose four bytes end at 59, inside the 64 bytes the timer
         // requires.
         const int outputIndex = 24;
         var measuringState = config.UpaskDigitalSettings.Function;
         var isReciever = measuringState == UPASKFunction.RecieverSignal;
         var isTransmitter = measuringState == UPASKFunction.TransferSignalOrCommand;
         var isTranceiver = isReciever || isTransmitter;

         var isTwocrossband = config.UpaskDigitalSettings.DigitalProcessParams.LineType == DigitalProcessingData.LineType.TwoFullDuplex;

         // A new list is built on each call, so rows from a previous configuration are dropped;
         // the view learns of this through the notification at the end.
         Measurings = new List<UpaskDigitalMeasuringItemViewModel>();
         if (isTranceiver)
         {
            // The state row passes null as converter, "State" as format and the int decoder in the
            // time-function slot, which is the delegate the State branch of UpdateValue calls.
            Measurings.Add(new UpaskDigitalMeasuringItemViewModel(Resources.State, string.Empty, outputIndex, null, "State", convertFuncInt));
            Measurings.Add(new UpaskDigitalMeasuringItemViewModel(Resources.StockRP, Resources.UnitDB, outputIndex + 4, convertFuncByte, Features.IntegerParameterFormat));
         }
         if (isTransmitter)
         {
            Measurings.Add(new UpaskDigitalMeasuringItemViewModel(Resources.StockKS, Resources.UnitDB, outputIndex + 5, convertFuncByte, Features.IntegerParameterFormat));
            Measurings.Add(new UpaskDigitalMeasuringItemViewModel(Resources.StockRK, Resources.UnitDB, outputIndex + 5, convertFuncByte, Features.IntegerParameterFormat));
            Measurings.Add(new UpaskDigitalMeasuringItemViewModel(Resources.OSH, Resources.UnitDB, outputIndex + 7, convertFuncByte, Features.IntegerParameterFormat));
         }
         // The AK margin row also appears when the settings report HasReceiver, even if the
         // function is not a transceiver one.
         if (isTranceiver || config.UpaskDigitalSettings.HasReceiver)
            Measurings.Add(new UpaskDigitalMeasuringItemViewModel(Resources.StockAK, Resources.UnitDB, outputIndex + 6, convertFuncByte, Features.IntegerParameterFormat));
         if (isTranceiver && isTwocrossband)
         {
            Measurings.Add(new UpaskDigitalMeasuringItemViewModel(Resources.StockTwoAK, Resources.UnitDB, outputIndex + 10, convertFuncByte, Features.IntegerParameterFormat));
         }
         if (isTransmitter && isTwocrossband)
         {
            Measurings.Add(new UpaskDigitalMeasuringItemViewModel(Resources.StockTwoRP, Resources.UnitDB, outputIndex + 8, convertFuncByte, Features.IntegerParameterFormat));
            Measurings.Add(new UpaskDigitalMeasuringItemViewModel(Resources.StockTwoKS, Resources.UnitDB, outputIndex + 9, convertFuncByte, Features.IntegerParameterFormat));
            Measurings.Add(new UpaskDigitalMeasuringItemViewModel(Resources.StockTwoRK, Resources.UnitDB, outputIndex + 9, convertFuncByte, Features.IntegerParameterFormat));
            Measurings.Add(new UpaskDigitalMeasuringItemViewModel(Resources.TwoOSH, Resources.UnitDB, outputIndex + 11, convertFuncByte, Features.IntegerParameterFormat));
         }
         // For every function except Repeater, output voltage and current are passed in the last
         // constructor slot, the double decoder.
         if (config.UpaskDigitalSettings.Function != UPASKFunction.Repeater)
         {
            Measurings.Add(new UpaskDigitalMeasuringItemViewModel(Resources.VoltageOnOutput, Resources.UnitV, outputIndex + 28, null, Features.DoubleParameterFormatN3, null, convertFuncFloat));
            Measurings.Add(new UpaskDigitalMeasuringItemViewModel(Resources.CurentOnOutput, Resources.UnitA, outputIndex + 32, null, Features.DoubleParameterFormatN3, null, convertFuncFloat));
         }
         if (isTranceiver || config.UpaskDigitalSettings.Function == UPASKFunction.Receivers)
            Measurings.Add(new UpaskDigitalMeasuringItemViewModel(Resources.TimeNextCycle, string.Empty, outputIndex + 22, null, Features.TimeFormat, convertFuncInt));

         OnPropertyChanged("Measurings");
      }

      /// <summary>
      /// A failed read or a block shorter than 64 bytes is reported, and every row keeps its
      /// previous value.
      /// </summary>
      protected override void OnUpdateTimer(TermConnection connection, MemoryMap memoryMap)
      {
         var memoryBlock = memoryMap.DigitalTranceiverBlock;
         if (!connection.ReadMemoryIntoBlock(memoryBlock) || memoryBlock.Data.Length < 64)
         {
            ErrorManager.ErrorReadMemoryBlockUpdateTimer(memoryBlock);
            return;
         }

         foreach (var measuring in Measurings.Where(x => x.StartIndex >= 0))
            measuring.UpdateValue(memoryBlock);
      }
   }

   internal class UpaskDigitalMeasuringItemViewModel : ViewModelBase
   {
      /// <summary>
      /// Which delegate runs depends on the format string: _timeFunc for State and T, _convertFunc
      /// for N0, _doubleFunc otherwise. The others may be null.
      /// </summary>
      private readonly Func<byte[], int, int> _convertFunc;
      private readonly Func<byte[], int, double> _doubleFunc;
      private readonly Func<byte[], int, string> _stringFunc;
      private readonly Func<byte[], int, int> _timeFunc;

      private readonly string _stringFormat;

      public string Name { get; private set; }

      public string Unit { get; private set; }

      public string Value { get; set; }
      
      /// <summary>
      /// Set only in the N0 and default branches; State and T rows leave it unchanged.
      /// </summary>
      public double Val { get; set; }

      public int StartIndex { get; private set; }

      public UpaskDigitalMeasuringItemViewModel(string name, string unit, int startIndex, 
         Func<byte[], int, int> convertFunc = null, 
         string stringFormat = null, 
         Func<byte[], int, int> timeFunc = null, 
         Func<byte[], int, double> doubleFunc = null)
      {
         Name = name;
         Unit = unit;
         StartIndex = startIndex;
         _convertFunc = convertFunc;
         _stringFormat = stringFormat;
         _doubleFunc = doubleFunc;
         _timeFunc = timeFunc;
      }

      /// <summary>
      /// A bit position in the DspStates block, not a byte offset like the view model's
      /// outputIndex.
      /// </summary>
      private const int OutputIndex =  10;
      public void UpdateValue(MemoryBlock memoryBlock)
      {
         if (_stringFormat == "State")
         {
            // When that bit is set, the row shows Out_of_work and the memory value is not decoded.
            if (MainViewModel.T200Static.MemoryMap.DspStates.GetBitValue(OutputIndex))
            {
               Value = Resources.Out_of_work;
               OnPropertyChanged("Value");
               return;
            }
            var val = _timeFunc(memoryBlock.Data, StartIndex);
            // Turns a bit mask into the position of its highest set bit plus one. For example, 1
            // gives 1, 6 gives floor(2.58) + 1 = 3, and zero or a negative int gives 0.
            var current = val > 0 ? (int)Math.Log(val, 2) + 1 : 0;
            // Positions past the count of State enum names fall back to entry 0 of
            // HfMeasuresStates.
            if (current >= 0 && current < Enum.GetNames(typeof(HfMeasuringStates.State)).Length)
               Value = MainViewModel.T200Static.Config.LZGConfig.LimitsList.HfMeasuresStates.Values[current].Name;
            else
               Value = MainViewModel.T200Static.Config.LZGConfig.LimitsList.HfMeasuresStates.Values[0].Name;

         }
         else if (_stringFormat == "T")
         {
            // The decoded int is taken as seconds, so 90 becomes a TimeSpan of one minute thirty
            // seconds.
            var val = TimeSpan.FromSeconds(_timeFunc(memoryBlock.Data, StartIndex));
            Value = val.ToString(Features.TimeFormat);
         }
         else if (_stringFormat == "N0")
         {
            Val = _convertFunc(memoryBlock.Data, StartIndex);
            Value = Val.ToString("N0");
         }
         else
         {
            // Any other format, including null, reads through _doubleFunc and formats with that
            // string.
            Val = _doubleFunc(memoryBlock.Data, StartIndex);
            Value = Val.ToString(_stringFormat);
         }
         OnPropertyChanged("Value");
      }
   }
}
