using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.Properties;
using System;
using System.Linq;

namespace Melrevio.CZGLib.CZG2.Chains
{
	/// <summary>
	/// Класс алгоритма чтения списка цепей.
	/// Прочитанная версия файла: 4.3.0.0 (добавлены параметры "Имя группы").
	/// </summary>
	[Revision("4.3.0.0")]
	internal class CzgChainsLoadAlgorithm_4_3_0_0 : CzgChainsLoadAlgorithm_4_1_0_0
	{
		#region Методы / Protected methods

		protected override void LoadRealChainPhase(
			IETALElementReader element,
			CzgConfig2 czgConfig,
			CzgRealChain2 chainPhase
		) {
			base.LoadRealChainPhase(element, czgConfig, chainPhase);

			// Parameter 15 stores a 1-based diapason number with a default of 1. The index falls
			// back to 0 when it is below zero, when the phase has no sensor output, or when it
			// exceeds the output's diapasons; for example, a stored 3 with two diapasons gives 2,
			// which is out of range, so 0.
			Int32 outputDiapasonIndex = element.Parameter(15).AsInt(1) - 1;
			if ( outputDiapasonIndex < 0 )
				outputDiapasonIndex = 0;
			
			if (
				chainPhase.SensorOutput == null
				||
				outputDiapasonIndex >= chainPhase.SensorOutput.Diapasons.Count
			) {
				outputDiapasonIndex = 0;
			}
			
			chainPhase.SensorOutputDiapasonIndex = outputDiapasonIndex;

			// The deadband sits after the analog-input list, so its position shifts with the input
			// count: three inputs put it at parameter 20.
			Int32 positionAfterInputs = 17 + chainPhase.AnalogInputs.Count;
			chainPhase.Deadband = element.Parameter(positionAfterInputs).AsInt(100);
		}

		protected override void LoadChainGeneralParameters(IETALReader czgLoader, String componentName, String elementKey, CzgChainGroup chain)
		{
			base.LoadChainGeneralParameters(czgLoader, componentName, elementKey, chain);
			chain.Name_Param.Ru = czgLoader.ReadElementParameterAsString(componentName, elementKey, 0, String.Empty);
			chain.Name_Param.En = czgLoader.ReadElementParameterAsString(componentName, elementKey, 1, String.Empty);
		}

		protected override void LoadCalculatedChainPhase(IETALReader czgLoader, String componentName, String elementKey, LzgConfig2 lzgConfig, CzgCalculatedChain2 chainPhase)
		{
			base.LoadCalculatedChainPhase(czgLoader, componentName, elementKey, lzgConfig, chainPhase);
			chainPhase.Deadband = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 18, 100);
		}

		protected override void LoadVirtualChainPhase(IETALReader czgLoader, String componentName, String elementKey, CzgVirtualChain2 chainPhase)
		{
			base.LoadVirtualChainPhase(czgLoader, componentName, elementKey, chainPhase);
			chainPhase.Deadband = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 18, 100);
		}

		#endregion
	}
}
