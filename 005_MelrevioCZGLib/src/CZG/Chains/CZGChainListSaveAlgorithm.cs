/*
 * Writes each chain of a chain list into its ETAL element. The element writer supplies the
 * document, the section name and the element key. SaveElementData writes the parameters shared by
 * all chains, then dispatches on ChainType to the writer for real, calculated or decimation
 * chains. References to sensors, outputs, functions and other chains are stored as 1-based
 * indexes, which the load algorithm turns back into objects by subtracting one, so 0 marks a
 * missing reference. AlignParameters also left-aligns the name column of the section.
 */
using System;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.CZG.Chains
{
	/// <summary>
	/// Алгоритм сохранения списка цепей в файл ETAL.
	/// </summary>
	internal class CZGChainListSaveAlgorithm : CzgElementListComponentSaveAlgorithm<CZGChainList, CZGChain>
	{
		#region Methods
		
		/// <summary>
		/// Сохраняет данные элемента.
		/// </summary>
		/// <param name="elementWriter">Записыватель элемента списка <see cref="CZGChainList"/>.</param>
		/// <param name="element">Сохраняемый элемент.</param>
		protected override void SaveElementData(IETALElementWriter elementWriter, CZGChain element)
		{
			IETALWriter saver = elementWriter.DocumentWriter;
			string chainsKey = elementWriter.SectionName;
			string chainKey = elementWriter.ElementKey;

			// The null check comes before any parameter is written, so a null element leaves the
			// element untouched.
			if (element == null)
				throw new ArgumentNullException("element");
			CZGChain chain = element;
			SaveChainCommonData(saver, chainsKey, chainKey, chain);
			// Common data is written first for every chain type. Each cast below relies on
			// ChainType matching the runtime class and throws InvalidCastException otherwise. An
			// unlisted type throws ArgumentException after the common parameters are already
			// written.
			switch(chain.ChainType)
			{
				case CZGChainType.Real:
					SaveRealChain(saver, chainsKey, chainKey, (CZGRealChain)chain);
					break;
				case CZGChainType.Calculated:
					SaveCalculatedChain(saver, chainsKey, chainKey, (CZGCalculatedChain)chain);
					break;
				case CZGChainType.Decimation:
					SaveDecimationChain(saver, chainsKey, chainKey, (CZGDecimationChain)chain);
					break;
				default:
					throw new ArgumentException(@"Incorrect chain type", "element");
			}
		}

		protected virtual void SaveChainCommonData(IETALWriter saver, string componentName, string chainKey, CZGChain chain)
		{
			// ChainType is stored as its integer value; on load it selects which kind of chain is
			// created, so it must stay in step with the CZGChainType enum.
			saver.WriteElementParameter(componentName, chainKey, (int)RealChainParameter.Name, chain.Name);
			saver.WriteElementParameter(componentName, chainKey, (int)RealChainParameter.ChainType, (int)chain.ChainType);
			saver.WriteElementParameter(componentName, chainKey, (int)RealChainParameter.Oscillography, chain.Oscillography);
			// These two parameters receive the literal "r" for every chain, whatever its type.
			saver.WriteElementParameter(componentName, chainKey, (int)RealChainParameter.Unknown, "r");
			saver.WriteElementParameter(componentName, chainKey, (int)RealChainParameter.Unknown2, "r");
		}
		
		protected virtual void SaveRealChain(IETALWriter saver, string componentName, string chainKey, CZGRealChain chain)
		{
			// Sensor and output are written as 1-based positions. A sensor at Index 2 with output
			// Index 0 is stored as 3 and 1, and loading subtracts one from each and checks them
			// against the library sensor list.
			saver.WriteElementParameter(componentName, chainKey, (int)RealChainParameter.SensorIndex, chain.SensorInput.Sensor.Index + 1);
			saver.WriteElementParameter(componentName, chainKey, (int)RealChainParameter.OutputIndex, chain.SensorInput.Index + 1);
			saver.WriteElementParameter(componentName, chainKey, (int)RealChainParameter.ADCBlock, chain.ADCBlock);
			saver.WriteElementParameter(componentName, chainKey, (int)RealChainParameter.PreciseADCChannel, chain.PreciseADCChannel);
			saver.WriteElementParameter(componentName, chainKey, (int)RealChainParameter.RoughADCChannel, chain.RoughADCChannel);
		}
		
		protected virtual void SaveCalculatedChain(IETALWriter saver, string componentName, string chainKey, CZGCalculatedChain chain)
		{
			// The function is stored by its 1-based position in the library function list,
			// followed by one parameter per operand at Operands + i.
			saver.WriteElementParameter(componentName, chainKey, (int)CalculatedChainParameter.Function, chain.Function.Index + 1);

			for (int i = 0; i < chain.Function.OperandsCount; ++i)
			{
				var operand = chain.Function.GetOperand(i);
				switch(operand.OperandType)
				{
					case ChainFunctionOperandType.Number:
						double value = (double)operand.Value;
						saver.WriteElementParameter(componentName, chainKey, (int)CalculatedChainParameter.Operands + i, value);
						break;
					case ChainFunctionOperandType.Sample:
						CZGChain sampleChain = (CZGChain)operand.Value;
						// A missing sample chain is written as 0; loading turns 0 into index -1,
						// logs an error and leaves the operand null. Operand types other than
						// Number and Sample write nothing for their slot.
						saver.WriteElementParameter(componentName, chainKey, (int)CalculatedChainParameter.Operands + i, sampleChain != null ? sampleChain.Index + 1 : 0);
						break;
				}
			}
		}
		
		protected virtual void SaveDecimationChain(IETALWriter saver, string componentName, string chainKey, CZGDecimationChain chain)
		{
			// A null DecimationChain, for example after a load that rejected the reference,
			// is written as 0.
			saver.WriteElementParameter(componentName, chainKey, (int)DecimationChainParameter.DecimationChain, chain.DecimationChain != null ? chain.DecimationChain.Index + 1 : 0);
			saver.WriteElementParameter(componentName, chainKey, (int)DecimationChainParameter.DecimationValue, chain.DecimationCount);
		}
		
		protected override void AlignParameters(IETALWriter saver, string componentName)
		{
			base.AlignParameters(saver, componentName);
			// After the base alignment, the name column is set to left alignment.
			saver.SetElementParameterAlignment(componentName, (int)RealChainParameter.Name, ETALParameterAlignment.Left);
		}
		
		#endregion
	}
}
