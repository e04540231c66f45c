using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Melrevio.CZGLib.CZG2.SettlementCycle;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Iec61850
{
	internal class InGooseSettingsSaveAlgorithm_4_5_1_3 : InGooseSettingsSaveAlgorithm_4_5_1_1
	{
		/// <summary>
		///  код сигнализации буфера сигналов
		/// </summary>
		protected const int BufferInfoSignalizationCode = 20;

		/// <summary>
		///  номер параметра с информацией о буфере
		/// </summary>
		protected const int BufferInfoIndex = 30;

		/// <summary>
		///  номер параметра с информацией о индексе сигнала в буфере
		/// </summary>
		protected const int SignalIndexParameterIndex = 31;

		/// <summary>
		/// The base output is written first; without an owning config only that base output
		/// remains.
		/// </summary>
		protected override void SaveInGoosePacketDataSettings(IETALSectionWriter componentWriter, InGoosePacketSettings inGoosePacketSettings)
		{
			base.SaveInGoosePacketDataSettings(componentWriter, inGoosePacketSettings);

			// Element numbers start at 1 and follow the order of DataEntries.
			int dataEntryIndex = 1;

			CzgConfig2 czgConfig = inGoosePacketSettings.GetOwner<CzgConfig2>();
			if (czgConfig == null)
				return;

			ReceivingSettlementCycleSignal[] receivingSettlementCycleSignals =
				czgConfig.SettlementCycle.SettlementCycleSignals.OfType<ReceivingSettlementCycleSignal>().Where(signal => signal.SourceSignalType == TelealarmType.GOOSE).ToArray();

			// These lists keep the order of SettlementCycleSignals, so a signal's position in its
			// class list becomes the number written to parameter 31.
			List<SettlementCycleSignal> signalsWithSignalizationClass =
				czgConfig.SettlementCycle.SettlementCycleSignals.Where(x => x.SignalClass == CycleSignalClass.Signalization).ToList();

			List<SettlementCycleSignal> signalsWithMeasurementsClass =
				czgConfig.SettlementCycle.SettlementCycleSignals.Where(x => x.SignalClass == CycleSignalClass.Measurements).ToList();


			int size = 0;
			foreach (var dataEntry in inGoosePacketSettings.DataEntries)
			{
				var dataEntryComponentWriter = componentWriter.WriteElement(dataEntryIndex);

				ReceivingSettlementCycleSignal receivingSignal =
				receivingSettlementCycleSignals.FirstOrDefault(x => x.SourceReceivingSignal == dataEntry);

				if (receivingSignal != null)
				{
					// The base code is 0 for a received signal, 100 for status and 101 for
					// inauthenticity, plus 20 for the measurements class.
					size = 0;

					if (receivingSignal.SignalClass == CycleSignalClass.Measurements)
						size += BufferInfoSignalizationCode;

					// "D3" pads to three digits, so a received measurement writes "020" and a
					// plain received signal writes "000".
					dataEntryComponentWriter.WriteParameter(BufferInfoIndex, size.ToString("D3", CultureInfo.InvariantCulture));

					// A signal whose class is neither of the two is looked up in the measurements
					// list; IndexOf then gives -1, and 0 is written.
					int signalIndex = receivingSignal.SignalClass == CycleSignalClass.Signalization ? signalsWithSignalizationClass.IndexOf(receivingSignal) : signalsWithMeasurementsClass.IndexOf(receivingSignal);

					componentWriter.WriteElement((dataEntryIndex).ToString()).WriteParameter(SignalIndexParameterIndex, signalIndex + 1);
				}
				else
				{
					// When an entry is both the status entry of one signal and the inauthenticity
					// entry of another, the status branch wins.
					SettlementCycleSignal statusCycleSignal = czgConfig.SettlementCycle.SettlementCycleSignals.FirstOrDefault(x => x.StatusInGooseDataEntry == dataEntry);
					SettlementCycleSignal inauthenticityCycleSignal = czgConfig.SettlementCycle.SettlementCycleSignals.FirstOrDefault(x => x.InauthenticityInGooseDataEntry == dataEntry);

					if (statusCycleSignal != null)
					{
						size = 100;

						if (statusCycleSignal.SignalClass == CycleSignalClass.Measurements)
							size += BufferInfoSignalizationCode;

						// For example, the status entry of a measurements signal writes "120", and
						// an inauthenticity entry of a signalization signal writes "101".
						dataEntryComponentWriter.WriteParameter(BufferInfoIndex, size.ToString("D3", CultureInfo.InvariantCulture));

						int signalIndex = statusCycleSignal.SignalClass == CycleSignalClass.Signalization ? signalsWithSignalizationClass.IndexOf(statusCycleSignal) : signalsWithMeasurementsClass.IndexOf(statusCycleSignal);

						componentWriter.WriteElement((dataEntryIndex).ToString()).WriteParameter(SignalIndexParameterIndex, signalIndex + 1);
					}
					else if (inauthenticityCycleSignal != null)
					{
						size = 101;

						if (inauthenticityCycleSignal.SignalClass == CycleSignalClass.Measurements)
							size += BufferInfoSignalizationCode;

						dataEntryComponentWriter.WriteParameter(BufferInfoIndex, size.ToString("D3", CultureInfo.InvariantCulture));

						int signalIndex = inauthenticityCycleSignal.SignalClass == CycleSignalClass.Signalization ? signalsWithSignalizationClass.IndexOf(inauthenticityCycleSignal) : signalsWithMeasurementsClass.IndexOf(inauthenticityCycleSignal);

						componentWriter.WriteElement((dataEntryIndex).ToString()).WriteParameter(SignalIndexParameterIndex, signalIndex + 1);
					}
					else
						dataEntryComponentWriter.WriteParameter(SignalIndexParameterIndex, 0);
				}

				// Every entry of the packet chosen as the settlement cycle's GOOSE gets 29 = 1,
				// but only while sync is enabled.
				if (czgConfig.SettlementCycle.SyncEnabled && czgConfig.SettlementCycle.Goose == inGoosePacketSettings)
					dataEntryComponentWriter.WriteParameter(29, 1);

				dataEntryIndex++;
			}

			// The element numbered DataEntries.Count is the last entry, because numbering starts
			// at 1; with 5 entries, element 5 receives 300 and 0 after the loop.
			if (czgConfig.SettlementCycle.SettlementCycleSignals.Any(x => inGoosePacketSettings.DataEntries.Contains(x.StatusInGooseDataEntry) || inGoosePacketSettings.DataEntries.Contains(x.InauthenticityInGooseDataEntry)))
			{
				componentWriter.WriteElement(inGoosePacketSettings.DataEntries.Count).WriteParameter(BufferInfoIndex, 300);
				componentWriter.WriteElement(inGoosePacketSettings.DataEntries.Count).WriteParameter(SignalIndexParameterIndex, 0);
			}
		}
	}
}
