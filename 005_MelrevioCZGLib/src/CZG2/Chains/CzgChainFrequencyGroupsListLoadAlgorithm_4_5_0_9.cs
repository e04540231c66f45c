using Melrevio.CZGLib.ETAL;
using System;

namespace Melrevio.CZGLib.CZG2.Chains
{
	/// <summary>
	/// Класс алгоритма чтения списка частотных групп, добавленных в 4.5.0.9
	/// </summary>
	[Revision("4.5.0.9")]
	internal class CzgChainFrequencyGroupsListLoadAlgorithm_4_5_0_9 : CzgChainFrequencyGroupsListLoadAlgorithm_4_5_0_2
	{

		#region Методы: Protected

		/// <summary>
		/// Чтение данных частотной группы.
		/// </summary>
		/// <param name="elementReader">Загрузчик СЗГ.</param>
		/// <param name="element">Частотная группа.</param>
		protected override void LoadElementData(IETALElementReader elementReader, CzgChainFrequencyGroup2 element)
		{
			// The name is read again from resource slot 0, replacing the values read from
			// positions 0 and 1 by the older revision.
			base.LoadElementData(elementReader, element);

			elementReader.ReadNamedParameterFromResource(0, String.Empty, element.Name_Param);
		}

		#endregion
	}
}
