/*
 * Builds the transfer and error counters for every configured line interface and refreshes them
 * from device memory on a timer. Each interface gets five eight-byte fields starting at offset 8:
 * four 64-bit counters and one double for the bit error rate. OnUpdate must fill Measurings before
 * OnUpdateTimer iterates it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Arm4.Model;
using Cfg.Properties;
using Melrevio.CZGLib.CZG2.LineInterface;
using Syrotec.AltFXtension;

namespace Arm4.View.DigitalInterfaceUnit
{
    class LineInterfaceStateViewModel : PageViewModel
    {
        public List<LineInterfaceStateItemViewModel> Measurings { get; protected set; }
        protected override void OnUpdate(Melrevio.CZGLib.CZG2.CzgConfig2 config)
        {
            // The 64-bit integer is widened to double, so counts above 2^53 lose precision.
            Func<byte[], int, double> levelFunc = (buffer, index) => BitConverter.ToInt64(buffer, index);

            Func<byte[], int, double> doubleFunc = (buffer, index) => BitConverter.ToDouble(buffer, index);

            var disabledFormat = "Disabled";

            Measurings = new List<LineInterfaceStateItemViewModel>();
            int startIndex = 8;
            config.UpaskInterfaceSettings.LineInterfaces.Each((LineInterfaceSettings lineInterface) =>
            {
                // Only the first counter of a disabled interface receives the "Disabled" format;
                // the other fields of that interface get an empty format.
                string enableFormat = lineInterface.GeneralParams.EnableLineInterface ? Melrevio.CZGLib.Features.IntegerParameterFormat : string.Empty;
                Measurings.Add(new LineInterfaceStateItemViewModel(Resources.TransferSetCount, startIndex, levelFunc, lineInterface.Index, lineInterface.GeneralParams.EnableLineInterface ? Melrevio.CZGLib.Features.IntegerParameterFormat : disabledFormat));
                // Each interface occupies 40 bytes: interface 0 uses offsets 8 to 47, and
                // interface 1 starts at 48.
                startIndex += 8;
                Measurings.Add(new LineInterfaceStateItemViewModel(Resources.ReceiverSetCount, startIndex, levelFunc, lineInterface.Index, enableFormat));
                startIndex += 8;
                Measurings.Add(new LineInterfaceStateItemViewModel(Resources.ErrorBitSum, startIndex, levelFunc, lineInterface.Index, enableFormat));
                startIndex += 8;
                Measurings.Add(new LineInterfaceStateItemViewModel(Resources.ErrorSetSum, startIndex, levelFunc, lineInterface.Index, enableFormat));
                startIndex += 8;
                Measurings.Add(new LineInterfaceStateItemViewModel(Resources.BitErrorRate, startIndex, doubleFunc, lineInterface.Index, lineInterface.GeneralParams.EnableLineInterface ? Melrevio.CZGLib.Features.ExpParameterFormatE3 : string.Empty));
                startIndex += 8;
            });
            OnPropertyChanged("Measurings");
        }

        protected override void OnUpdateTimer(TermConnection connection, MemoryMap memoryMap)
        {
            var memoryBlock = memoryMap.LineInterfaceStateMessage;
            // A failed read is reported and leaves every item untouched for this tick.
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
