/*
 * Builds the SFP measurement list for every configured line interface and refreshes it from device
 * memory on a timer. OnUpdate lays out five two-byte readings per interface, starting at offset
 * 88. OnUpdateTimer reads the memory block and hands it to every item. OnUpdate must run first,
 * because the timer path iterates Measurings.
 */
using Arm4.Model;
using Cfg.Properties;
using System;
using System.Collections.Generic;
using Melrevio.CZGLib.CZG2.LineInterface;
using Syrotec.AltFXtension;

namespace Arm4.View.DigitalInterfaceUnit
{
    class LineInterfaceSfpModuleStateViewModel : PageViewModel
    {
        public List<LineInterfaceSfpModuleStateItemViewModel> Measurings { get; protected set; }
        /// <summary>
        /// This is the divisor for every raw reading. The converter reads it on each call, so a
        /// change affects later updates; for example, a raw 2345 becomes 23.45.
        /// </summary>
        public double Coef = 100.0;
        protected override void OnUpdate(Melrevio.CZGLib.CZG2.CzgConfig2 config)
        {
            // Reads a signed 16-bit value at the given offset, in the platform byte order.
            Func<byte[], int, double> levelFunc = (buffer, index) => (BitConverter.ToInt16(buffer, index) / Coef);

            var disabledFormat = "Disabled";

            Measurings = new List<LineInterfaceSfpModuleStateItemViewModel>();
            int startIndex = 88;
            config.UpaskInterfaceSettings.LineInterfaces.Each((LineInterfaceSettings lineInterface) =>
            {
                var reason = lineInterface.GetReason;
                // An empty reason means the interface is enabled; otherwise the temperature cell
                // shows the reason and the other four cells show nothing.
                var flag = string.IsNullOrEmpty(reason);
                var enableFormat = flag ? Melrevio.CZGLib.Features.DoubleParameterFormatN1 : string.Empty;
                var allEnableFormat = flag ? Melrevio.CZGLib.Features.DoubleParameterFormatN2 : string.Empty;
                Measurings.Add(new LineInterfaceSfpModuleStateItemViewModel(Resources.Temperature, Resources.Celsiy, startIndex, levelFunc, lineInterface.Index, flag ? Melrevio.CZGLib.Features.DoubleParameterFormatN2 : disabledFormat, reason));
                // Each interface takes 10 bytes: interface 0 uses offsets 88 to 97, and interface
                // 1 starts at 98.
                startIndex += 2;
                Measurings.Add(new LineInterfaceSfpModuleStateItemViewModel(Resources.Voltage, Resources.UnitV, startIndex, levelFunc, lineInterface.Index, allEnableFormat));
                startIndex += 2;
                Measurings.Add(new LineInterfaceSfpModuleStateItemViewModel(Resources.Current, Resources.UnitmA, startIndex, levelFunc, lineInterface.Index, allEnableFormat));
                startIndex += 2;
                Measurings.Add(new LineInterfaceSfpModuleStateItemViewModel(Resources.TransmitterPower, Resources.UnitDBm, startIndex, levelFunc, lineInterface.Index, enableFormat));
                startIndex += 2;
                Measurings.Add(new LineInterfaceSfpModuleStateItemViewModel(Resources.ReceiverPower, Resources.UnitDBm, startIndex, levelFunc, lineInterface.Index, enableFormat));
                startIndex += 2;
            });
            OnPropertyChanged("Measurings");
        }

        protected override void OnUpdateTimer(TermConnection connection, MemoryMap memoryMap)
        {
            var memoryBlock = memoryMap.LineInterfaceStateMessage;
            // On a failed read the error is reported, and the items keep their previous text.
            if (!connection.ReadMemoryIntoBlock(memoryBlock))
            {
                ErrorManager.ErrorReadMemoryBlockUpdateTimer(memoryBlock);
                return;
            }
            foreach (var measuring in Measurings)
                measuring.UpdateValue(memoryBlock);
        }
    }
}
