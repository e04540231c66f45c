using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Chains
{
	/// <summary>
	/// Класс алгоритма записи списка частотных групп, добавленных в 4.5.0.2.
	/// </summary>
	[Revision("4.5.0.2")]
	internal class CzgChainFrequencyGroupsListSaveAlgorithm_4_5_0_2 : CzgChainFrequencyGroupsListSaveAlgorithm_4_3_0_0
	{

		#region Методы: Protected

		/// <summary>
		/// Запись данных
		/// </summary>
		protected override void SaveElementData(IETALElementWriter elementWriter, CzgChainFrequencyGroup2 element)
		{
			base.SaveElementData(elementWriter, element);

			// Written at position 2, after the name pair written by the base class.
			elementWriter.WriteParameter(2, element.IsPhaseSignalsRecalcToLinear);
		}

		#endregion
	}
}
