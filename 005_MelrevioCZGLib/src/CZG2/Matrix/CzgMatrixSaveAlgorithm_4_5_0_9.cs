/*
 * Extends the 4_5_0_7 saver by also writing language-dependent texts with
 * WriteNamedParameterToResource, at the same positions the 4_5_0_9 loader reads them.
 */
using System;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Matrix
{
	/// <summary>
	/// Алгоритм сохранения строки выходных дискретных сигналов
	/// </summary>
	internal class CzgMatrixSaveAlgorithm_4_5_0_9 : CzgMatrixSaveAlgorithm_4_5_0_7
	{
		protected override void SaveImosPropertiesAfterMatrixValues(IETALElementWriter elementWriter, ref int paramIndex, CzgImos2 imos)
		{
			base.SaveImosPropertiesAfterMatrixValues(elementWriter, ref paramIndex, imos);
			// paramIndex now points past the five oscillography slots of the 4_5_0_6 saver, so
			// paramIndex - 5 is the Ru name slot and paramIndex - 2 is the first empty one.
			elementWriter.WriteNamedParameterToResource(paramIndex - 5, imos.OscillographyControlSignalName_Param);
			elementWriter.WriteNamedParameterToResource(paramIndex - 2, new LangStringParameter(string.Empty, string.Empty, string.Empty, null)); // unused
		}

		protected override void SaveImosProperties(IETALElementWriter elementWriter, CzgImos2 imos)
		{
			base.SaveImosProperties(elementWriter, imos);
			
				elementWriter.WriteNamedParameterToResource(0, imos.Name_Param);
				elementWriter.WriteNamedParameterToResource(7, CzgLangsMask.Ru.ToString(), imos.FSAddress_Param.Ru); // Адрес ФС
				elementWriter.WriteNamedParameterToResource(7, CzgLangsMask.En.ToString(), String.IsNullOrWhiteSpace(imos.FSAddress_Param.En) ? imos.FSAddress_Param.Ru : imos.FSAddress_Param.En); // Адрес ФС En
				// Es falls back to the stored En, not to the Ru fallback above: Ru "A" with empty
				// En and Es writes "A" for En and an empty Es.
				elementWriter.WriteNamedParameterToResource(7, CzgLangsMask.Es.ToString(), String.IsNullOrWhiteSpace(imos.FSAddress_Param.Es) ? imos.FSAddress_Param.En : imos.FSAddress_Param.Es); // Адрес ФС Es
		}
	}
}
