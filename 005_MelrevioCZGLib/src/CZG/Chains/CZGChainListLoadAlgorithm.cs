using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG.Chains
{
	/// <summary>
	/// Алгоритм загрузки списка цепей из файла ETAL.
	/// </summary>
	internal class CZGChainListLoadAlgorithm : CzgElementListComponentLoadAlgorithm<CZGChainList, CZGChain>
	{
		#region Methods
		
		/// <summary>
		/// Создает список цепей.
		/// </summary>
		/// <param name="czgLoader">Загрузчик КОД из файла ETAL.</param>
		/// <param name="componentName">Имя секции со списком цепей.</param>
		/// <param name="component">Список цепей.</param>
		protected override void CreateElements(IETALReader czgLoader, string componentName, CZGChainList component)
		{
			CZGChainList chainList = component;
			// Elements are keyed by their 1-based position, so the element at index i is read
			// under key "i+1"; the save side writes the same numbering.
			int chainsCount = czgLoader.GetElementsCount(componentName);
			for (int i = 0; i < chainsCount; i++)
			{
				string chainKey = (i + 1).ToString(ETALFormatInfo.NumberFormat);
				string chainName = czgLoader.ReadElementParameterAsString(componentName, chainKey, (int)RealChainParameter.Name, "");
				// A missing type parameter defaults to a real chain.
				CZGChainType chainType = (CZGChainType)czgLoader.ReadElementParameterAsInt(componentName, chainKey, (int)RealChainParameter.ChainType, (int)CZGChainType.Real);
				
				// An unrecognised type stops loading, so later chains never shift down by one index.
				switch (chainType)
				{
					case CZGChainType.Real:
						chainList.AddRealChain(chainName);
						break;
					case CZGChainType.Calculated:
						chainList.AddCalculatedChain(chainName);
						break;
					case CZGChainType.Decimation:
						chainList.AddDecimationChain(chainName);
						break;
					default:
						throw new CzgElementParameterOutOfRangeLoadExcepton(componentName, chainKey, (int)RealChainParameter.ChainType,
						                                                    string.Format(CultureInfo.CurrentCulture, "Incorrect chain type {0}", (int)chainType));
				}
			}
		}
		
		/// <summary>
		/// Выполняет действия после загрузки элементов списка.
		/// </summary>
		/// <param name="czgComponent">Загруженный список элементов.</param>
		protected override void OnLoaded(CZGChainList czgComponent)
		{
			base.OnLoaded(czgComponent);

			// Phase groups are settled only after the base step has loaded every element's data,
			// because a chain's group can depend on chains loaded after it.
			czgComponent.SettleChainsPhaseGroups();
		}
		
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		protected sealed override void LoadElementData(IETALReader czgLoader, string componentName, string elementKey, CZGChain element)
		{
			if (czgLoader == null)
				throw new ArgumentNullException("czgLoader");
			if (element == null)
				throw new ArgumentNullException("element");
			CZGChain chain = element;
			// Common data is loaded before the type-specific part; the type here is the one chosen
			// when the element was created.
			LoadChainCommonData(czgLoader, componentName, elementKey, chain);
			switch(chain.ChainType)
			{
				case CZGChainType.Real:
					LoadRealChain(czgLoader, componentName, elementKey, (CZGRealChain)chain);
					break;
				case CZGChainType.Calculated:
					LoadCalculatedChain(czgLoader, componentName, elementKey, (CZGCalculatedChain)chain);
					break;
				case CZGChainType.Decimation:
					LoadDecimationChain(czgLoader, componentName, elementKey, (CZGDecimationChain)chain);
					break;
				default:
					// Reached only if a chain type exists that the creation switch above did not
					// add, since creation uses the same three types.
					throw new ArgumentException(@"Incorrect chain type", "element");
			}
		}

		protected virtual void LoadChainCommonData(IETALReader loader, string componentName, string chainKey, CZGChain chain)
		{
			chain.Oscillography = loader.ReadElementParameterAsBool(componentName, chainKey, (int)RealChainParameter.Oscillography, false);
		}
		
		protected virtual void LoadRealChain(IETALReader loader, string componentName, string chainKey, CZGRealChain chain)
		{
			//Таблица библиотечных датчиков
			//Её наличие гарантируется проверкой при создании цепи.
			LZGSensorList sensorList = chain.Owner.Owner.LZGConfig.SensorList;
			//Индекс библиотечного датчика
			int libSensorIndex = loader.ReadElementParameterAsInt(componentName, chainKey, (int)RealChainParameter.SensorIndex, 0) - 1;
			// Контроль библиотечного индекса датчика.
			if (libSensorIndex < 0 || libSensorIndex >= sensorList.Count)
				throw new CzgElementParameterOutOfRangeLoadExcepton(componentName, chainKey, (int)RealChainParameter.SensorIndex,
				                                                    string.Format(CultureInfo.CurrentCulture,
				                                                                  Resources.CZGChainListLoadAlgorithm_LoadRealChain_Датчик_номером__0__в_библиотеке_не_найден_,
				                                                                  libSensorIndex + 1));
			// Библиотечный датчик.
			LZGSensor libSensor = sensorList[libSensorIndex];
			// Индекс выбранного выхода библиотечного датчика.
			int libSensorOutputIndex = loader.ReadElementParameterAsInt(componentName, chainKey, (int)RealChainParameter.OutputIndex, 0) - 1;
			// Контроль библиотечного индекса выхода датчика.
			if (libSensorOutputIndex < 0 || libSensorOutputIndex >= libSensor.InputsCount)
				throw new CzgElementParameterOutOfRangeLoadExcepton(componentName, chainKey, (int)RealChainParameter.OutputIndex,
				                                                    string.Format(CultureInfo.CurrentCulture,
				                                                                  Resources.CZGChainListLoadAlgorithm_LoadRealChain_У_библиотечного_датчика__0__не_найден_выход_с_номером__1__,
				                                                                  libSensor.Name, libSensorOutputIndex + 1));
			// Вход датчика цепи, соответствующий выбранному выходу библиотечного датчика.
			chain.SensorInput = sensorList[libSensorIndex].GetInput(libSensorOutputIndex);
			// Блок корректирования после оцифровки.
			int adcBlock = loader.ReadElementParameterAsInt(componentName, chainKey, (int)RealChainParameter.ADCBlock, 0);
			// ADC block and both channel numbers are stored as read, with no range check; a
			// missing value becomes 0.
			chain.ADCBlock = adcBlock;
			// Номер канала точной регистрации.
			int preciseADCChannel = loader.ReadElementParameterAsInt(componentName, chainKey, (int)RealChainParameter.PreciseADCChannel, 0);
			chain.PreciseADCChannel = preciseADCChannel;
			// Номер канала грубой регистрации.
			int roughADCChannel = loader.ReadElementParameterAsInt(componentName, chainKey, (int)RealChainParameter.RoughADCChannel, 0);
			chain.RoughADCChannel = roughADCChannel;
		}
		
		protected virtual void LoadCalculatedChain(IETALReader loader,  string componentName, string chainKey, CZGCalculatedChain chain)
		{
			//Загружаем информацию о функции
			int functionIndex = loader.ReadElementParameterAsInt(componentName, chainKey, (int)CalculatedChainParameter.Function, 0) - 1;
			// The function index is not range-checked here, so a missing or out-of-range value
			// fails in the list indexer rather than with a load exception.
			LZGChainFunction function = chain.Owner.Owner.LZGConfig.ChainFunctionList[functionIndex];
			
			// One operand slot per function operand; slots of any type other than Number or Sample
			// stay null.
			object[] operands = new object[function.OperandsCount];
			for(int operandIndex = 0; operandIndex < function.OperandsCount; ++operandIndex)
			{
				//Если операнд является числом, то загружаем само число
				if (function.GetOperandType(operandIndex) == ChainFunctionOperandType.Number)
				{
					operands[operandIndex] = loader.ReadElementParameterAsDouble(componentName, chainKey,
					                                                             (int)CalculatedChainParameter.Operands + operandIndex, 0d);
				}
				//Если операнд является цепью, то загружаем индекс данной цепи
				else if (function.GetOperandType(operandIndex) == ChainFunctionOperandType.Sample)
				{
					// A missing value reads as 0 and becomes -1, which takes the error path below.
					int chainFunctionChainIndex = loader.ReadElementParameterAsInt(componentName, chainKey,
					                                                               (int)CalculatedChainParameter.Operands + operandIndex, 0) - 1;
					//Если цепь с указанным индексом не найдена или не предшествует данной цепи, то операнд имеет нулевое значение
					if (!(chainFunctionChainIndex >= 0 && chainFunctionChainIndex < chain.Index))
					{
						// A bad reference is logged and loading carries on; only this chain's
						// operand is lost.
						LogError(
							string.Format(CultureInfo.CurrentCulture,
							              Resources.CZGChainListLoadAlgorithm_LoadCalculatedChain_Цепь__0___1__ссылается_на_несуществующую_цепь_,
							              chain.Index + 1, chain.Name));
						chainFunctionChainIndex = -1;
					}

					// A rejected reference leaves a null operand, which the save side writes back
					// as 0.
					operands[operandIndex] = chainFunctionChainIndex != -1 ? chain.Owner[chainFunctionChainIndex] : null;
				}
			}

			//Создаем экземпляр функции, определенной в файле
			chain.Function = new CZGChainFunction(function, operands);
		}
		
		/// <summary>
		/// A decimation chain must refer to an earlier chain in the list, like sample operands.
		/// </summary>
		protected virtual void LoadDecimationChain(IETALReader loader, string componentName, string chainKey, CZGDecimationChain chain)
		{
			//Загружаем цепь, с которой будет взят образец
			int decimationChainIndex = loader.ReadElementParameterAsInt(componentName, chainKey, (int)DecimationChainParameter.DecimationChain, 0) - 1;
			//Если цепь с указанным индексом не найдена или не предшествует данной цепи, то ссылка не устанавливается
			if (!(decimationChainIndex >= 0 && decimationChainIndex < chain.Index))
			{
				// This reuses the calculated-chain message text for an invalid source reference.
				LogError(string.Format(CultureInfo.CurrentCulture, 
				                       Resources.CZGChainListLoadAlgorithm_LoadCalculatedChain_Цепь__0___1__ссылается_на_несуществующую_цепь_, 
				                       chain.Index + 1, chain.Name));
				decimationChainIndex = -1;
			}
			
			// If the reference is rejected, DecimationChain keeps its default value.
			if (decimationChainIndex != -1)
				chain.DecimationChain = chain.Owner[decimationChainIndex];
			// The decimation count is read without validation; a missing value becomes 0.
			chain.DecimationCount = loader.ReadElementParameterAsInt(componentName, chainKey, (int)DecimationChainParameter.DecimationValue, 0);
		}
		
		#endregion
	}
}
