using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.Properties;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.CZG2;


namespace Melrevio.CZGLib.CZG2.Chains
{
	/// <summary>
	/// Класс алгоритма записи данных в СЗГ.
	/// </summary>
	[Revision("4.5.0.9")]
	internal class CzgAnalogInputsSaveAlgorithm_4_5_0_9 : CzgAnalogInputsSaveAlgorithm_4_1_0_0
	{

		#region Методы: Protected

		/// <summary>
		/// Запись данных
		/// </summary>
		protected override void SaveElementData(IETALElementWriter elementWriter, CzgAnalogInput element)
		{
			// Base data is written first to keep the positional layout of older revisions; the
			// names then go to named resources at slot 0.
			base.SaveElementData(elementWriter, element);
			elementWriter.WriteNamedParameterToResource(0, element.Name_Param);
            elementWriter.WriteNamedParameterToResource(0, element.PhaseName_Param);
		}

		#endregion
	}
}
