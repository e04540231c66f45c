using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Chains
{
	/// <summary>
	/// Класс алгоритма записи списка частотных групп, добавленных в 4.5.0.9.
	/// </summary>
	[Revision("4.5.0.9")]
	internal class CzgChainFrequencyGroupsListSaveAlgorithm_4_5_0_9 : CzgChainFrequencyGroupsListSaveAlgorithm_4_5_0_2
	{

		#region Методы: Protected

		/// <summary>
		/// Запись данных
		/// </summary>
		protected override void SaveElementData(IETALElementWriter elementWriter, CzgChainFrequencyGroup2 element)
		{
			base.SaveElementData(elementWriter, element);

			elementWriter.DocumentWriter.WriteElementNamedParameterToResource(elementWriter.SectionName, elementWriter.ElementKey, 0, element.Name_Param);
		}

		#endregion
	}
}
