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
	/// Прочитанная версия файла: 4.5.0.6
	/// </summary>
	[Revision("4.5.0.6")]
	internal class CzgChainsLoadAlgorithm_4_5_0_6 : CzgChainsLoadAlgorithm_4_5_0_4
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

			// C# evaluates constructor arguments left to right, so the first part reads the
			// strings at paramIndex and paramIndex+1 and the second part reads the next two; each
			// third argument is empty. For a non-calculated phase that means positions 27 to 30,
			// leaving paramIndex at 31.
			LZGLangStringParameter stringParameter1 = new LZGLangStringParameter(
				czgLoader.ReadElementParameterAsString(componentName, elementKey, paramIndex++, ""),
				czgLoader.ReadElementParameterAsString(componentName, elementKey, paramIndex++, ""),
				""
		 	);
			LZGLangStringParameter stringParameter2 = new LZGLangStringParameter(
				czgLoader.ReadElementParameterAsString(componentName, elementKey, paramIndex++, ""),
				czgLoader.ReadElementParameterAsString(componentName, elementKey, paramIndex++, ""),
				""
			);

			// The second part is appended with a single space only when it is non-empty, so "A"
			// and "B" give "A B", and "A" with an empty second part gives just "A".
			chainPhase.ControlSignalName_Param.Ru = stringParameter1.Ru + (!String.IsNullOrEmpty(stringParameter2.Ru) ? " " + stringParameter2.Ru : String.Empty);
			chainPhase.ControlSignalName_Param.En = stringParameter1.En + (!String.IsNullOrEmpty(stringParameter2.En) ? " " + stringParameter2.En : String.Empty);
			chainPhase.ControlSignalName_Param.Es = stringParameter1.Es + (!String.IsNullOrEmpty(stringParameter2.Es) ? " " + stringParameter2.Es : String.Empty);
		}

		protected override void LoadCalculatedChainPhase(IETALReader czgLoader, String componentName, String elementKey, LzgConfig2 lzgConfig, CzgCalculatedChain2 chainPhase)
		{
			base.LoadCalculatedChainPhase(czgLoader, componentName, elementKey, lzgConfig, chainPhase);

			// The calculated phase reads the same four strings right after its range limits, for
			// example 23 to 26 with two Sample operands, leaving paramIndex at 27.
			LZGLangStringParameter stringParameter1 = new LZGLangStringParameter(
				czgLoader.ReadElementParameterAsString(componentName, elementKey, paramIndex++, ""),
				czgLoader.ReadElementParameterAsString(componentName, elementKey, paramIndex++, ""),
				""
			);
			LZGLangStringParameter stringParameter2 = new LZGLangStringParameter(
				czgLoader.ReadElementParameterAsString(componentName, elementKey, paramIndex++, ""),
				czgLoader.ReadElementParameterAsString(componentName, elementKey, paramIndex++, ""),
				""
			);

			chainPhase.ControlSignalName_Param.Ru = stringParameter1.Ru + (!String.IsNullOrEmpty(stringParameter2.Ru) ? " " + stringParameter2.Ru : String.Empty);
			chainPhase.ControlSignalName_Param.En = stringParameter1.En + (!String.IsNullOrEmpty(stringParameter2.En) ? " " + stringParameter2.En : String.Empty);
			chainPhase.ControlSignalName_Param.Es = stringParameter1.Es + (!String.IsNullOrEmpty(stringParameter2.Es) ? " " + stringParameter2.Es : String.Empty);
		}

		#endregion
	}
}
