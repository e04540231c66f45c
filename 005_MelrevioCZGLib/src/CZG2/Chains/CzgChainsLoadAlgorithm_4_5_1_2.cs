using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.Properties;


namespace Melrevio.CZGLib.CZG2.Chains
{
	/// <summary>
	/// Класс алгоритма чтения списка цепей.
	/// Прочитанная версия файла: 4.5.1.2
	/// </summary>
	[Revision("4.5.1.2")]
	internal class CzgChainsLoadAlgorithm_4_5_1_2 : CzgChainsLoadAlgorithm_4_5_0_9
	{
		#region Методы / Protected methods

		/// <summary>
		/// Чтение параметров реальной фазы. 
		/// </summary>
		/// <param name="element">Параметры элемента.</param>
		/// <param name="czgConfig">Конфигурация СЗГ.</param>
		/// <param name="chainPhase">Параметры реальной фазы.</param>
		protected override void LoadRealChainPhase(IETALElementReader element, CzgConfig2 czgConfig, CzgRealChain2 chainPhase)
		{
			base.LoadRealChainPhase(element, czgConfig, chainPhase);

			ICzgSensorOutput2 output = null;

			// Источник
			Int32 blockIndex = element.Parameter(11).AsInt(0) - 1;

			// Block numbers at or past the count of ordinary blocks refer to measurement blocks,
			// indexed from the end of BlockList.
			Int32 virtualIndex = czgConfig.BlockList.Count;
			// Если блок реальный или WAVEFAULTIZMER
			if ( blockIndex >= virtualIndex && blockIndex <= virtualIndex + czgConfig.BlockList.WaveFaultIzmerBlocks.Count )
			{
				// Изм. блок
				CzgWaveFaultIzmerBlock izmerBlockSource = czgConfig.BlockList.WaveFaultIzmerBlocks[blockIndex - virtualIndex];
				// Номер выхода
				Int32 sensorIndex = element.Parameter(12).AsInt(0) - 1;

				// A zero or missing output number leaves the sensor output from the base read
				// untouched.
				if (sensorIndex >= 0)
				{
					// Если блок не найден
					List<CzgSensorOutput2> sensorOutputs = izmerBlockSource != null ? izmerBlockSource.Outputs.ToList() : null;

					// A referenced output that does not exist fails the whole load with the
					// one-based phase and block numbers in the message.
					if (sensorOutputs == null || sensorIndex >= sensorOutputs.Count)
					{
						throw new CzgElementParameterOutOfRangeLoadExcepton(
							element,
							12,
							String.Format(CultureInfo.CurrentCulture, Resources.CzgChainsLoadAlgorithm_4_1_0_0_LoadRealChainPhase_Не_найден_выход_датчика_, chainPhase.Index + 1, blockIndex + 1));
					}

					output = sensorOutputs[sensorIndex];
					chainPhase.SensorOutput = output;

					// Диапазон датчика
					Int32 outputDiapasonIndex = element.Parameter(15).AsInt(1) - 1;

					if (outputDiapasonIndex < 0)
						outputDiapasonIndex = 0;

					if (chainPhase.SensorOutput == null || outputDiapasonIndex >= chainPhase.SensorOutput.Diapasons.Count)
						outputDiapasonIndex = 0;

					chainPhase.SensorOutputDiapasonIndex = outputDiapasonIndex;
				}
			}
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
			CzgChain2 chainPhase
		)
		{
			base.LoadChainPhaseGeneralParameters(czgLoader, componentName, elementKey, chainPhase);
			// The flag sits two slots before the current paramIndex and defaults to enabled when
			// absent.
			chainPhase.ChangeOscillographyEnabled = czgLoader.ReadElementParameterAsBool(componentName, elementKey, paramIndex - 2, true);
		}

		#endregion
	}
}
