using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.Properties;
using System;

namespace Melrevio.CZGLib.CZG2.Chains
{
	/// <summary>
	/// Класс алгоритма чтения списка цепей.
	/// Прочитанная версия файла: 4.5.0.3
	/// </summary>
	[Revision("4.5.0.3")]
	internal class CzgChainsLoadAlgorithm_4_5_0_3 : CzgChainsLoadAlgorithm_4_5_0_1
	{
		#region Методы / Protected methods

		protected override void LoadChainPhaseGeneralParameters(
			IETALReader czgLoader,
			String componentName,
			String elementKey,
			CzgChain2 chainPhase
		) {
			base.LoadChainPhaseGeneralParameters(czgLoader, componentName, elementKey, chainPhase);

			// Non-calculated phases keep their identifier at fixed position 19; calculated phases
			// store it after their variable-length function data.
			if (chainPhase.ChainGroup.ChainType != CzgChainType2.Calculated)
				chainPhase.Id = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 19, 0);
		}

		/// <summary>
		/// Расчетная фаза.
		/// </summary>
		/// <param name="czgLoader">Загрузчик СЗГ.</param>
		/// <param name="componentName">Имя компонента.</param>
		/// <param name="elementKey">Ключ элемента.</param>
		/// <param name="lzgConfig">Конфигурация ЛЗГ.</param>
		/// <param name="chainPhase">Расчетная фаза.</param>
		protected override void LoadCalculatedChainPhase(IETALReader czgLoader, String componentName, String elementKey, LzgConfig2 lzgConfig, CzgCalculatedChain2 chainPhase)
		{
			base.LoadCalculatedChainPhase(czgLoader, componentName, elementKey, lzgConfig, chainPhase);

			// Идентификатор
			chainPhase.Id = czgLoader.ReadElementParameterAsInt(componentName, elementKey, paramIndex++, 0);
		}

		#endregion
    }
}
