using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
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
	/// Прочитанная версия файла: 4.5.0.1 (добавлены телеметрии и комтрейд)
	/// </summary>
	[Revision("4.5.0.1")]
	internal class CzgChainsLoadAlgorithm_4_5_0_1 : CzgChainsLoadAlgorithm_4_3_0_0
	{
		#region Поля: Внутренние

		/// <summary>
		/// Running parameter position shared across the revision chain. LoadCalculatedChainPhase
		/// sets it to 11 and advances it, and subclass overrides read further fields at its current
		/// value, so their reads depend on the base calls having run first.
		/// </summary>
		protected int paramIndex;

		#endregion

		#region Методы: Protected

		protected override void LoadElementData(IETALElementReader elementReader, CzgChain2 element)
		{
			base.LoadElementData(elementReader, element);

			IETALReader dataReader = elementReader.DocumentReader;
			String componentName = elementReader.SectionName;
			String elementKey = elementReader.ElementKey;

			CzgChainGroup chain = element.ChainGroup;
			CzgConfig2 czgConfig = chain.Owner.Owner;
			// Only telemetry chains get extra reading here. The element is then cast through
			// Object to CzgTelemetryChain, which throws InvalidCastException if the runtime type
			// differs.
			CzgChainType2 chainType = chain.ChainType;

			// TELEMETRY
			if (chainType == CzgChainType2.Telemetry)
				this.LoadTelemetryChainPhase(dataReader, componentName, elementKey, (CzgTelemetryChain)(Object)element, czgConfig);
		}

		#endregion

		#region Вспомогательные методы: Protected

		/// <summary>
		/// Чтение параметров фазы телеметрии.
		/// </summary>
		/// <param name="czgLoader">Загрузчик СЗГ.</param>
		/// <param name="componentName">Имя компонента.</param>
		/// <param name="elementKey">Ключ элемента.</param>
		/// <param name="chainPhase">Телеметрия.</param>
		/// <param name="config">Конфигурация СЗГ.</param>
		protected virtual void LoadTelemetryChainPhase( 
			IETALReader czgLoader,
			String componentName, 
			String elementKey, 
			CzgTelemetryChain chainPhase, 
			CzgConfig2 config
		) {
			// Parameters 11 and 12 are 1-based block and input numbers; a stored 0 (also the
			// default) becomes -1 and means no link.
			Int32 virtualBlockIndex = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 11, 0) - 1;
			Int32 virtualAnalogInputIndex = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 12, 0) - 1;


			// An out-of-range block number, or a block that is not a CzgVirtualAnalogInputBlock,
			// leaves VAnalogInput as it was. A valid block with an out-of-range input number sets
			// it to null.
			if ( virtualBlockIndex >= 0 && virtualBlockIndex < config.BlockList.Count )
			{
				CzgVirtualAnalogInputBlock virtualAnalogInputBlock = config.BlockList[virtualBlockIndex] as CzgVirtualAnalogInputBlock;

				if ( virtualAnalogInputBlock != null )
					chainPhase.VAnalogInput = virtualAnalogInputIndex >= 0 && virtualAnalogInputIndex < virtualAnalogInputBlock.Inputs.Count
						? virtualAnalogInputBlock.Inputs[virtualAnalogInputIndex]
						: null;
			}

			chainPhase.Deadband = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 18, 100);
		}

		/// <summary>
		/// Чтение параметров расчетной фазы. 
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
		) {
			paramIndex = 11; // Параметры расчетной функции начинаются с этого места

			Int32 logicFunctionId = czgLoader.ReadElementParameterAsInt(componentName, elementKey, paramIndex, 0) - 1;
			// A function number beyond the LZG function list throws a load exception that names
			// this element and parameter position.
			if ( logicFunctionId >= lzgConfig.ChainFunctionList.Count )
				throw new CzgElementParameterOutOfRangeLoadExcepton(componentName, elementKey, paramIndex, Resources.CzgChainsLoadAlgorithm_4_1_0_0_LoadCalculatedChainPhase_В_LZG_не_найдена_функция_);

			paramIndex++;

			LzgChainFunction2 chainFunction = lzgConfig.ChainFunctionList[logicFunctionId];

			List<CzgChainFunctionOperand2> calculatedChainFunctionOperands = new List<CzgChainFunctionOperand2>();

			ReadOnlyCollection<CzgImos2> imosList = chainPhase.Owner.Owner.Matrix.ImosList;

			// The operand count and types come from the LZG function, so that function defines the
			// file layout after parameter 11.
			for ( Int32 i = 0; i < chainFunction.OperandsCount; ++i )
			{
				ChainFunctionOperandType operandType = chainFunction.GetOperandType(i);
				Object chainFunctionOperand = null;

				// Сигнал
				if ( operandType == ChainFunctionOperandType.Sample)
				{
					Int32 importIndex = czgLoader.ReadElementParameterAsInt(componentName, elementKey, paramIndex, 0) - 1;
					// A positive stored number selects an entry of the phase's Owner by 1-based
					// index; 0 gives a null operand.
					chainFunctionOperand = importIndex >= 0 ? chainPhase.Owner[importIndex] : null;
				}
				// Число
				else if ( operandType == ChainFunctionOperandType.Number )
				{
					// For the function whose Index is 14, a Number operand is a block: G, A0,
					// numerator count, denominator count, then an (n, b) pair per numerator
					// coefficient and an (m, a) pair per denominator coefficient.
					if ( chainFunction.Index == 14 ) // UCF
					{
						UCFData ucfData = new UCFData();
						ucfData.G = czgLoader.ReadElementParameterAsDouble(componentName, elementKey, paramIndex, 0);
						ucfData.A0 = czgLoader.ReadElementParameterAsDouble(componentName, elementKey, paramIndex + 1, 0);
						Int32 nomCount = czgLoader.ReadElementParameterAsInt(componentName, elementKey, paramIndex + 2, 0);
						Int32 denomCount = czgLoader.ReadElementParameterAsInt(componentName, elementKey, paramIndex + 3, 0);
						ucfData.SetNomCount(nomCount);
						ucfData.SetDenomCount(denomCount);
						paramIndex += 4;

						for ( Int32 j = 0; j < ucfData.CoeffNoms.Count; ++j )
						{
							Int32 param = paramIndex + ( j << 1);
							NomCoeff coeffNom = ucfData.CoeffNoms[j];
							coeffNom.n = czgLoader.ReadElementParameterAsDouble(componentName, elementKey, param, 0);
							coeffNom.b = czgLoader.ReadElementParameterAsDouble(componentName, elementKey, param + 1, 0);
						}

						paramIndex += ucfData.CoeffNoms.Count * 2;

						for ( Int32 j = 0; j < ucfData.CoeffsDenoms.Count; ++j )
						{
							Int32 param = paramIndex + ( j << 1);
							DenomCoeff coeffDenom = ucfData.CoeffsDenoms[j];
							coeffDenom.m = czgLoader.ReadElementParameterAsDouble(componentName, elementKey, param, 0);
							coeffDenom.a = czgLoader.ReadElementParameterAsDouble(componentName, elementKey, param + 1, 0);
						}

						// The minus one offsets the paramIndex++ at the end of the loop. Example
						// starting at 12 with one coefficient in each list: header 12-15,
						// numerator 16-17, denominator 18-19; paramIndex becomes 19 here and 20
						// after the loop.
						paramIndex += ( ucfData.CoeffsDenoms.Count << 1) - 1;

						chainFunctionOperand = ucfData;
					}
					else
					{
						chainFunctionOperand = czgLoader.ReadElementParameterAsDouble(componentName, elementKey, paramIndex, 0);
					}
				}
				// IMOS
				else if ( operandType == ChainFunctionOperandType.IMOS )
				{
					Int32 imosIndex = czgLoader.ReadElementParameterAsInt(componentName, elementKey, paramIndex, 0) - 1;

					// A stored 0 gives -1 and a null operand; a number beyond the matrix IMOS list
					// throws.
					if ( imosIndex >= imosList.Count )
					{
						throw new CzgElementParameterOutOfRangeLoadExcepton(componentName, elementKey, paramIndex, Resources.CzgChainsLoadAlgorithm_4_1_0_0_LoadCalculatedChainPhase_Не_найден_указанный_IMOS_);
					}

					chainFunctionOperand = imosIndex >= 0 ? imosList[imosIndex] : null;
				}

				calculatedChainFunctionOperands.Add(new CzgChainFunctionOperand2(operandType, chainFunctionOperand));

				paramIndex++;
			}

			chainPhase.Function = new CzgChainFunction2(chainFunction, calculatedChainFunctionOperands);
			// The deadband follows the last operand and is read with a post-increment, leaving
			// paramIndex on the next unread position. For example, two Sample operands sit at
			// 12-13, the deadband at 14, and paramIndex ends at 15.
			chainPhase.Deadband = czgLoader.ReadElementParameterAsInt(componentName, elementKey, paramIndex++, 100);
		}

		#endregion
	}
}
