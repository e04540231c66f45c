using System;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.Properties;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2;


namespace Melrevio.CZGLib.CZG2.Chains
{
	/// <summary>
	/// Класс алгоритма чтения списка цепей.
	/// Прочитанная версия файла: 4.5.0.9
	/// </summary>
	[Revision("4.5.0.9")]
	internal class CzgChainsLoadAlgorithm_4_5_0_9 : CzgChainsLoadAlgorithm_4_5_0_6
	{
		#region Методы / Protected methods

		/// <summary>
		/// Чтение параметров фазы расчетной цепи. 
		/// </summary>
		/// <param name="czgLoader">Загрузчик СЗГ.</param>
		/// <param name="componentName">Имя компонента.</param>
		/// <param name="elementKey">Ключ элемента.</param>
		/// <param name="lzgConfig">Конфигурация ЛЗГ.</param>
		/// <param name="chainPhase">Параметры расчетной фазы.</param>
		protected override void LoadCalculatedChainPhase(
			IETALReader czgLoader,
			String componentName,
			String elementKey,
			LzgConfig2 lzgConfig,
			CzgCalculatedChain2 chainPhase
		)
		{
			base.LoadCalculatedChainPhase(czgLoader, componentName, elementKey, lzgConfig, chainPhase);

			LZGLangStringParameter stringParameter = new LZGLangStringParameter("", "", "");
			czgLoader.ReadElementNamedParameterFromResource(componentName, elementKey, paramIndex - 4, "", stringParameter);
			chainPhase.ControlSignalName_Param.Ru = stringParameter.Ru;
			chainPhase.ControlSignalName_Param.En = stringParameter.En;
			chainPhase.ControlSignalName_Param.Es = stringParameter.Es;

			// paramIndex now points past the control-signal slots; a missing value leaves the
			// phase visible.
			chainPhase.Visible = czgLoader.ReadElementParameterAsBool(componentName, elementKey, this.paramIndex, true);
		}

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
			CzgChain2 chainPhase)
		{
			base.LoadChainPhaseGeneralParameters(czgLoader, componentName, elementKey, chainPhase);
			// The group name from resource slot 0 replaces the positional name read by older
			// revisions.
			czgLoader.ReadElementNamedParameterFromResource(componentName, elementKey, 0, String.Empty, chainPhase.ChainGroup.Name_Param);

			// Calculated phases get their control name and visibility from
			// LoadCalculatedChainPhase instead, since their parameter positions differ.
			if (chainPhase.ChainGroup.ChainType != CzgChainType2.Calculated)
			{
				LZGLangStringParameter stringParameter = new LZGLangStringParameter("", "", "");
				czgLoader.ReadElementNamedParameterFromResource(componentName, elementKey, paramIndex - 4, "", stringParameter);
				chainPhase.ControlSignalName_Param.Ru = stringParameter.Ru;
				chainPhase.ControlSignalName_Param.En = stringParameter.En;
				chainPhase.ControlSignalName_Param.Es = stringParameter.Es;

				chainPhase.Visible = czgLoader.ReadElementParameterAsBool(componentName, elementKey, this.paramIndex, true);
			}
		}

		#endregion
	}
}
