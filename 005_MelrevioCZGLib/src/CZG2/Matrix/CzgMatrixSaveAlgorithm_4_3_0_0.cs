/*
 * Adds four parameters to those the 4_2_0_0 saver writes: the protection group, the IEC61860 name,
 * and the FS address in Ru and En at positions 7 and 18.
 */
using System;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Matrix
{
	using Melrevio.CZGLib.LZG2.Blocks;
	using Syrotec.AltFXtension;

	/// <summary>
	/// Алгоритм сохранения строки выходных дискретных сигналов
	/// </summary>
	internal class CzgMatrixSaveAlgorithm_4_3_0_0 : CzgMatrixSaveAlgorithm_4_2_0_0
	{
		protected override void SaveImosProperties(IETALElementWriter elementWriter, CzgImos2 imos)
		{
			base.SaveImosProperties(elementWriter, imos);

			// Index is zero-based, so the first group is written as 1 and no group as 0.
			elementWriter.WriteParameter(16, imos.ProtectionGroup == null ? 0 : imos.ProtectionGroup.Index + 1); // Группа защит			
			elementWriter.WriteParameter(17, imos.DiscreteSignal.Maybe(x => x.SignalType == CzgDiscreteSignalType.ProtectCalculatedSignal, false) ? imos.Iec61860Name : String.Empty); // Имя IEC61860			
			elementWriter.WriteParameter(7, imos.FSAddress_Param.Ru); // Адрес ФС
			// A blank or whitespace En is replaced by the Ru text.
			elementWriter.WriteParameter(18, String.IsNullOrWhiteSpace(imos.FSAddress_Param.En) ? imos.FSAddress_Param.Ru : imos.FSAddress_Param.En); // Адрес ФС En
		}
	}
}
