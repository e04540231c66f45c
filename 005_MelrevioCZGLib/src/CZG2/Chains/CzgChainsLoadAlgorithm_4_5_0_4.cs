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
	/// Прочитанная версия файла: 4.5.0.4
	/// </summary>
	[Revision("4.5.0.4")]
	internal class CzgChainsLoadAlgorithm_4_5_0_4 : CzgChainsLoadAlgorithm_4_5_0_3
	{
		#region Методы / Protected methods

		/// <summary>
		/// Чтение общих параметров фазы цепи.
		/// </summary>
		/// <param name="czgLoader">Загрузчик СЗГ.</param>
		/// <param name="componentName">Имя компонента.</param>
		/// <param name="elementKey">Ключ элемента.</param>
		/// <param name="chainPhase">Фаза цепи для чтения общих параметров.</param>
		protected override void LoadChainPhaseGeneralParameters(
			IETALReader czgLoader,
			String componentName,
			String elementKey,
			CzgChain2 chainPhase
		)
		{
			base.LoadChainPhaseGeneralParameters(czgLoader, componentName, elementKey, chainPhase);

			// paramIndex is set here so later overrides know where the next field starts: 19 for
			// calculated phases, which skip the block, and 27 for others after the seven reads
			// from 20.
			paramIndex = 19;

			if (chainPhase.ChainGroup.ChainType != CzgChainType2.Calculated)
			{
				// Ограничение по диапазону
				// Номер параметра
				paramIndex = 20;

				// The flag defaults to false and each limit to 0 when the parameter is absent.
				chainPhase.RangeLimitsEnabled = czgLoader.ReadElementParameterAsBool(componentName, elementKey, paramIndex++, false);
				chainPhase.RangeLimit1 = czgLoader.ReadElementParameterAsDouble(componentName, elementKey, paramIndex++, 0);
				chainPhase.RangeLimit2 = czgLoader.ReadElementParameterAsDouble(componentName, elementKey, paramIndex++, 0);
				chainPhase.RangeLimit3 = czgLoader.ReadElementParameterAsDouble(componentName, elementKey, paramIndex++, 0);
				chainPhase.RangeLimit4 = czgLoader.ReadElementParameterAsDouble(componentName, elementKey, paramIndex++, 0);
				chainPhase.RangeLimit5 = czgLoader.ReadElementParameterAsDouble(componentName, elementKey, paramIndex++, 0);
				chainPhase.RangeLimit6 = czgLoader.ReadElementParameterAsDouble(componentName, elementKey, paramIndex++, 0);
			}
		}

		protected override void LoadCalculatedChainPhase(IETALReader czgLoader, String componentName, String elementKey, LzgConfig2 lzgConfig, CzgCalculatedChain2 chainPhase)
		{
			// The base chain leaves paramIndex past the deadband and the identifier. For example,
			// two Sample operands leave it at 16, so the flag lands at 16, the limits at 17 to 22,
			// and paramIndex ends at 23.
			base.LoadCalculatedChainPhase(czgLoader, componentName, elementKey, lzgConfig, chainPhase);

			chainPhase.RangeLimitsEnabled = czgLoader.ReadElementParameterAsBool(componentName, elementKey, paramIndex++, false);
			chainPhase.RangeLimit1 = czgLoader.ReadElementParameterAsDouble(componentName, elementKey, paramIndex++, 0);
			chainPhase.RangeLimit2 = czgLoader.ReadElementParameterAsDouble(componentName, elementKey, paramIndex++, 0);
			chainPhase.RangeLimit3 = czgLoader.ReadElementParameterAsDouble(componentName, elementKey, paramIndex++, 0);
			chainPhase.RangeLimit4 = czgLoader.ReadElementParameterAsDouble(componentName, elementKey, paramIndex++, 0);
			chainPhase.RangeLimit5 = czgLoader.ReadElementParameterAsDouble(componentName, elementKey, paramIndex++, 0);
			chainPhase.RangeLimit6 = czgLoader.ReadElementParameterAsDouble(componentName, elementKey, paramIndex++, 0);
		}

		#endregion
	}
}
