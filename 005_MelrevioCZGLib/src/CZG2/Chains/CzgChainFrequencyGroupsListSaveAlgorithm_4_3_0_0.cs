using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Chains
{
	/// <summary>
	/// Класс алгоритма записи списка частотных групп, добавленных в 4.3.0.0.
	/// </summary>
	[Revision("4.3.0.0")]
	internal class CzgChainFrequencyGroupsListSaveAlgorithm_4_3_0_0 : CzgChainFrequencyGroupsListSaveAlgorithm_4_1_0_0
	{

		#region Методы: Protected

		/// <summary>
		/// Запись данных
		/// </summary>
		protected override void SaveElementData(IETALElementWriter elementWriter, CzgChainFrequencyGroup2 element)
		{
			base.SaveElementData(elementWriter, element);

			elementWriter.WriteParameter(0, element.Name_Param.Ru);
			elementWriter.WriteParameter(1, element.Name_Param.En);
		}

		#endregion
	}
}
