using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Chains
{
	/// <summary>
	/// Класс алгоритма чтения списка частотных групп, добавленных в 4.5.0.2
	/// </summary>
	[Revision("4.5.0.2")]
	internal class CzgChainFrequencyGroupsListLoadAlgorithm_4_5_0_2 : CzgChainFrequencyGroupsListLoadAlgorithm_4_3_0_0
	{

		#region Методы: Protected

		/// <summary>
		/// Чтение данных частотной группы.
		/// </summary>
		/// <param name="elementReader">Загрузчик СЗГ.</param>
		/// <param name="element">Частотная группа.</param>
		protected override void LoadElementData(IETALElementReader elementReader, CzgChainFrequencyGroup2 element)
		{
			base.LoadElementData(elementReader, element);

			// Position 2 was added in this revision; files that lack it load with the flag false.
			element.IsPhaseSignalsRecalcToLinear = elementReader.ParameterAsBool(2, false);
		}

		#endregion
	}
}
