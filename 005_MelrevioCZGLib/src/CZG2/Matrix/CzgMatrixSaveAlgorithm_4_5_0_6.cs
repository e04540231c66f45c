/*
 * Adds two groups of output: five slots for the oscillography start signal after the matrix
 * values, and, among the fixed properties, a link to a discrete signal at positions 2, 3 and 4.
 * Both mirror the 4_5_0_6 loader, which reads the same slots in the same order. The link is code
 * 6, a list code from 1 to 6 and a 1-based position, which the loader turns back into the same
 * wrapper type.
 */
using System;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG2.Blocks;

namespace Melrevio.CZGLib.CZG2.Matrix
{
	/// <summary>
	/// Алгоритм сохранения строки выходных дискретных сигналов
	/// </summary>
	internal class CzgMatrixSaveAlgorithm_4_5_0_6 : CzgMatrixSaveAlgorithm_4_5_0_4
	{
		protected override void SaveImosPropertiesAfterMatrixValues(IETALElementWriter elementWriter, ref int paramIndex, CzgImos2 imos)
		{
			base.SaveImosPropertiesAfterMatrixValues(elementWriter, ref paramIndex, imos);
			var doc = elementWriter.DocumentWriter;
			var currentSection = elementWriter.SectionName;
			var currentElement = elementWriter.ElementKey;

			// The joined name goes into the first pair and the fourth and fifth slots stay empty,
			// so the loader's join gives back the same name: "K1 ON" saved here reloads as "K1
			// ON".
			doc.WriteElementParameter(currentSection, currentElement, paramIndex++, imos.OscillographyControlSignalName_Param.Ru); // Сигнал пуска Ru
			doc.WriteElementParameter(currentSection, currentElement, paramIndex++, imos.OscillographyControlSignalName_Param.En); // Сигнал пуска En
			doc.WriteElementParameter(currentSection, currentElement, paramIndex++, imos.OscillographyStart1to0); // control logical sign
			doc.WriteElementParameter(currentSection, currentElement, paramIndex++, string.Empty); // unused
			doc.WriteElementParameter(currentSection, currentElement, paramIndex++, string.Empty); // unused
		}

		protected override void SaveImosProperties(IETALElementWriter elementWriter, CzgImos2 imos)
		{
			base.SaveImosProperties(elementWriter, imos);
			var doc = elementWriter.DocumentWriter;
			var currentSection = elementWriter.SectionName;
			var currentElement = elementWriter.ElementKey;
			// With no discrete signal, all three stay 0 and are written as 0, 0, 0. The default
			// branch instead returns before writing, which keeps, for example, the 5 the base
			// wrote for LogicalCalcMeasSignal.
			int discreteSignalType = 0;
			int linkType = 0;
			int signalIndex = 0;
			
			if (imos.DiscreteSignal != null)
				switch (imos.DiscreteSignal.SignalType)
				{
					case CzgDiscreteSignalType.ServiceReceiverUpaskSignal:
						discreteSignalType = 6;
						linkType = 1;
						var receiverServiceSignal = ((CzgReceiverServiceDiscreteSignal) imos.DiscreteSignal).ServiceSignal;
						// Index is zero-based while the loader expects 1-based positions. A
						// missing signal writes 0, which the loader rejects, so the reloaded row
						// has no signal.
						signalIndex = receiverServiceSignal != null ? receiverServiceSignal.Index + 1 : 0;
						break;
					case CzgDiscreteSignalType.ServiceTransmitterUpaskSignal:
						discreteSignalType = 6;
						linkType = 2;
						var transmitterServiceSignal = ((CzgTransmitterServiceDiscreteSignal) imos.DiscreteSignal).ServiceSignal;
						signalIndex = transmitterServiceSignal != null ? transmitterServiceSignal.Index + 1 : 0;
						break;
					case CzgDiscreteSignalType.ReceiverUpaskSignal:
						discreteSignalType = 6;
						linkType = 3;
						var receiverSignal = ((CzgReceiverDiscreteSignal) imos.DiscreteSignal).Signal;
						signalIndex = receiverSignal != null ? receiverSignal.Index + 1 : 0;
						break;
					case CzgDiscreteSignalType.TransmitterUpaskSignal:
						discreteSignalType = 6;
						linkType = 4;
						var transmitterSignal = ((CzgTransmitterDiscreteSignal) imos.DiscreteSignal).Signal;
						signalIndex = transmitterSignal != null ? transmitterSignal.Index + 1 : 0;
						break;
					case CzgDiscreteSignalType.RecDigitalUpaskSignal:
						discreteSignalType = 6;
						linkType = 5;
						var recDigitalSignal = ((CzgRecDigitalSignal) imos.DiscreteSignal).Signal;
						signalIndex = recDigitalSignal != null ? recDigitalSignal.Index + 1 : 0;
						break;
					case CzgDiscreteSignalType.TransDigitalUpaskSignal:
						discreteSignalType = 6;
						linkType = 6;
						var transDigitalSignal = ((CzgTransDigitalSignal) imos.DiscreteSignal).Signal;
						signalIndex = transDigitalSignal != null ? transDigitalSignal.Index + 1 : 0;
						break;
					default:
						return;
				}
			doc.WriteElementParameter(currentSection, currentElement, 2, discreteSignalType);
			doc.WriteElementParameter(currentSection, currentElement, 3, linkType);
			doc.WriteElementParameter(currentSection, currentElement, 4, signalIndex);
		}
	}
}
