/*
 * Extends the 4_5_0_4 matrix-row loader. Both hooks call the base first and continue from where it
 * left paramIndex. After the matrix values it consumes five parameters: a Ru/En pair, a bool for
 * OscillographyStart1to0 and a second Ru/En pair, which are joined into
 * OscillographyControlSignalName_Param. When parameter 2 holds code 6, parameters 3 and 4 choose a
 * source list and a 1-based position in it, and that entry becomes imos.DiscreteSignal.
 */
using System;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.UPASK;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.Blocks;

namespace Melrevio.CZGLib.CZG2.Matrix
{
	internal class CzgMatrixLoadAlgorithm_4_5_0_6 : CzgMatrixLoadAlgorithm_4_5_0_4
	{
		protected override void LoadImosPropertiesAfterMatrixValues(IETALElementReader elementReader, CzgImos2 imos, ref int paramIndex)
		{
			base.LoadImosPropertiesAfterMatrixValues(elementReader, imos, ref paramIndex);
			// Missing strings default to empty but still advance paramIndex. This keeps the fixed
			// five-slot layout that the 4_5_0_9 loader addresses as paramIndex - 5 and paramIndex
			// - 2.
			var oscillographyControlSignalParameter = new LZGLangStringParameter(elementReader.ParameterAsString(paramIndex++, String.Empty), elementReader.ParameterAsString(paramIndex++, String.Empty), String.Empty);
			imos.OscillographyStart1to0 = elementReader.ParameterAsBool(paramIndex++, false);
			var unusedParameter1 = new LZGLangStringParameter(elementReader.ParameterAsString(paramIndex++, ""), elementReader.ParameterAsString(paramIndex++, ""), String.Empty);
			// The second pair comes first, with a space only when both Ru parts are non-empty:
			// "K1" and "ON" give "K1 ON". An empty second Ru gives just "ON", which is how a name
			// saved with blank trailing slots reads back.
			imos.OscillographyControlSignalName_Param.Ru = unusedParameter1.Ru_Param + (!String.IsNullOrEmpty(unusedParameter1.Ru_Param) && !String.IsNullOrEmpty(oscillographyControlSignalParameter.Ru_Param) ? " " : String.Empty) + oscillographyControlSignalParameter.Ru_Param;
			// The space is decided by the Ru parts here too, not by the En parts.
			imos.OscillographyControlSignalName_Param.En = unusedParameter1.En_Param + (!String.IsNullOrEmpty(unusedParameter1.Ru_Param) && !String.IsNullOrEmpty(oscillographyControlSignalParameter.Ru_Param) ? " " : String.Empty) + oscillographyControlSignalParameter.En_Param;
		}

		protected override void LoadImosProperties(IETALElementReader elementReader, CzgImos2 imos, CzgConfig2 czgConfig)
		{
			base.LoadImosProperties(elementReader, imos, czgConfig);
			// Only code 6 links the row to a discrete signal; any other code leaves
			// imos.DiscreteSignal as the base set it.
			var signalCode = elementReader.ParameterAsInt(2, 0); // 2
			if (signalCode == 6)
			{
				int blockCode = elementReader.ParameterAsInt(3, 0); // 3
				int blockIndex = elementReader.ParameterAsInt(4, 0); // 4
				CzgDiscreteSignal signal = null;
				UpaskSettings upask = czgConfig.UpaskSettings;
				LzgTransceiverBlockList transceiverBlockList = czgConfig.LZGConfig.TransceiverBlocks;
				// Codes 1 and 2 index the transceiver service signals, 3 and 6 index
				// UpaskSettings.Receiver.Signals, and 4 and 5 index
				// UpaskSettings.Transmitter.Signals. blockIndex is 1-based, so 2 selects element
				// [1].
				switch (blockCode)
				{
					case 1: // логические сигналы ПРИ
						// A blockIndex of 0, which is the default for a missing parameter, or one
						// past the end of the list leaves signal null.
						if (blockIndex > transceiverBlockList.RecievedServiceSignals.Count || blockIndex < 1)
							break;
						ServiceTranceiverSignal receiverServiceSignal = transceiverBlockList.RecievedServiceSignals[blockIndex - 1];
						signal = new CzgReceiverServiceDiscreteSignal(receiverServiceSignal);
						break;
					case 2: // логические сигналы ПРД
						if (blockIndex > transceiverBlockList.TransmittedServiceSignals.Count || blockIndex < 1)
							break;
						ServiceTranceiverSignal transmitterServiceSignal = transceiverBlockList.TransmittedServiceSignals[blockIndex - 1];
						signal = new CzgTransmitterServiceDiscreteSignal(transmitterServiceSignal);
						break;
					case 3: // дискретные входы приемника
						if (blockIndex < 1 || blockIndex > upask.Receiver.Signals.Count)
							break;
						var receiverSignal = upask.Receiver.Signals[blockIndex - 1];
						signal = new CzgReceiverDiscreteSignal(receiverSignal);
						break;
					case 4: // дискретные входы передатчика
						if (blockIndex < 1 || blockIndex > upask.Transmitter.Signals.Count)
							break;
						var transmitterSignal = upask.Transmitter.Signals[blockIndex - 1];
						signal = new CzgTransmitterDiscreteSignal(transmitterSignal);
						break;
					case 5: // цифровые сигналы передачи
						if (blockIndex < 1 || blockIndex > upask.Transmitter.Signals.Count)
							break;
						var recDigitalSignal = upask.Transmitter.Signals[blockIndex - 1];
						signal = new CzgRecDigitalSignal(recDigitalSignal);
						break;
					case 6: // цифровые сигналы приема
						if (blockIndex < 1 || blockIndex > upask.Receiver.Signals.Count)
							break;
						var transDigitalSignal = upask.Receiver.Signals[blockIndex - 1];
						signal = new CzgTransDigitalSignal(transDigitalSignal);
						break;
				}
				// This is assigned even when null, so a code-6 row with an unknown block code or a
				// bad index ends up with no signal.
				imos.DiscreteSignal = signal;
			}
		}
	}
}
