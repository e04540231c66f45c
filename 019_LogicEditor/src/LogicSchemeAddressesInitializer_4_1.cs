/*
 * Makes version 4.1 address assignment follow each element's LogicElementIndex. The base
 * initializer's hooks for DT, monostable and counter elements return sequences sorted by that
 * index, and program linings get packed bit addresses in the same order.
 */
using System.Collections.Generic;
using System.Linq;
using LogicEditor.Graph.LogicElements;

namespace LogicEditor
{
	#region Версия 4.1
	internal class LogicSchemeAddressesInitializer_4_1 : LogicSchemeAddressesInitializer_4
	{
		protected override IEnumerable<DTElement> GetOrderedDTs(IEnumerable<DTElement> dtElements)
		{
			return dtElements.OrderBy(x => x.LogicElementIndex);
		}

		protected override IEnumerable<MonostableConstantBase> GetOrderdMOCs(IEnumerable<MonostableConstantBase> tmocs, IEnumerable<MonostableConstantBase> imocs)
		{
			// The two monostable groups are merged before sorting, so their elements interleave by
			// index instead of one group following the other.
			return tmocs.Concat(imocs).OrderBy(x => x.LogicElementIndex);
		}

		protected override IEnumerable<CounterElement> GetOrderdCounters(IEnumerable<CounterElement> counters)
		{
			return counters.OrderBy(x => x.LogicElementIndex);
		}

		protected override void InitProgramLiningsAddresses(IEnumerable<ProgramLining> programLinings)
		{
			int index = 0;
			foreach (var pl in programLinings.OrderBy(x => x.LogicElementIndex))
			{
				// Linings are packed one per bit: the word is the offset plus index divided by
				// DspBitNumber, and the bit is the remainder, so an index equal to DspBitNumber
				// lands in the next word at bit 0.
				SetBlockConnectorAddress(pl.Outputs[0], LogicBufferType.Program,
					ProgramLiningsOffsetInTheTempBuffer + index / DspBitNumber, index % DspBitNumber, 0, 0);

				index++;
			}
		}
	}
	#endregion
}
