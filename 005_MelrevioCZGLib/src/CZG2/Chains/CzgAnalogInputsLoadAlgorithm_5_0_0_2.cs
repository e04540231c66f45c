using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.ETAL;


namespace Melrevio.CZGLib.CZG2.Chains
{
	/// <summary>
	/// Класс алгоритма чтения списка аналоговых входов, добавленных в 5.0.0.?
	/// </summary>
	[Revision("5.0.0.2")]
	internal class CzgAnalogInputsLoadAlgorithm_5_0_0_2 : CzgAnalogInputsLoadAlgorithm_4_5_0_9
	{

	}


	/// <summary>
	/// Класс алгоритма записи данных в СЗГ
	/// </summary>
	[Revision("5.0.0.2")]
	internal class CzgChainFrequencyGroupsListSaveAlgorithm_5_0_0_2 : CzgChainFrequencyGroupsListSaveAlgorithm_4_5_0_9
	{

	}


	/// <summary>
	/// Класс алгоритма чтения списка частотных групп, добавленных в 5.0.0.2
	/// </summary>
	[Revision("5.0.0.2")]
	internal class CzgChainFrequencyGroupsListLoadAlgorithm_5_0_0_2 : CzgChainFrequencyGroupsListLoadAlgorithm_4_5_0_9
	{

	}
}
