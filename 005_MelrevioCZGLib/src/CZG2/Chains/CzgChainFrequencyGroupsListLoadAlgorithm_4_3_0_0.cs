using Melrevio.CZGLib.ETAL;
using System;

namespace Melrevio.CZGLib.CZG2.Chains
{
	/// <summary>
	/// Класс алгоритма чтения списка частотных групп, добавленных в 4.3.0.0
	/// </summary>
	[Revision("4.3.0.0")]
	internal class CzgChainFrequencyGroupsListLoadAlgorithm_4_3_0_0 : CzgChainFrequencyGroupsListLoadAlgorithm_4_1_0_0
	{

		#region Методы: Protected

		/// <summary>
		/// Чтение данных частотной группы.
		/// </summary>
		/// <param name="elementReader">Загрузчик СЗГ.</param>
		/// <param name="element">Частотная группа.</param>
		protected override void LoadElementData(IETALElementReader elementReader, CzgChainFrequencyGroup2 element)
		{
			// Positions 0 and 1 hold the Russian and English group name; an absent value becomes
			// an empty string.
			base.LoadElementData(elementReader, element);

			element.Name_Param.Ru = elementReader.ParameterAsString(0, String.Empty);
			element.Name_Param.En = elementReader.ParameterAsString(1, String.Empty);
		}

		#endregion
	}
}
