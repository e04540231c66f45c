/*
 * Writes each vector of a vector list into its ETAL element. SaveElementData writes the parameters
 * common to every vector, then dispatches on VectorType to the writer for real, calculated,
 * protect, virtual or average vectors, casting the vector to the matching class. References to
 * chains, functions and other vectors are written as 1-based indexes. Real vectors also carry a
 * sample list, which SaveVectorSamples writes as a count followed by sample numbers in ETAL's
 * 1-based numbering. AlignParameters left-aligns the name column.
 */
using System;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.CZG.Chains
{
	/// <summary>
	/// Алгоритм записи списка векторов в файл ETAL.
	/// </summary>
	internal class CZGVectorListSaveAlgorithm : CzgElementListComponentSaveAlgorithm<CZGVectorList, CZGVector>
	{
		#region Methods
		
		protected override void SaveElementData(IETALElementWriter elementWriter, CZGVector element)
		{
			// The null check comes before the writer values are read, so nothing is written for a
			// null element.
			if (element == null)
				throw new ArgumentNullException("element");
			IETALWriter etalSaver = elementWriter.DocumentWriter;
			string componentName = elementWriter.SectionName;
			string vectorKey = elementWriter.ElementKey;

			CZGVector vector = element;
			SaveVectorCommonData(etalSaver, componentName, vectorKey, vector);
			// Each cast relies on VectorType matching the runtime class. An unlisted vector type
			// throws CzgSaveException after the common parameters have already been written.
			switch(vector.VectorType)
			{
				case CZGVectorType.Real:
					SaveRealVector(etalSaver, componentName, vectorKey, (CZGRealVector)vector);
					break;
				case CZGVectorType.Calculated:
					SaveCalculatedVector(etalSaver, componentName, vectorKey, (CZGCalculatedVector)vector);
					break;
				case CZGVectorType.Protect:
					SaveProtectVector(etalSaver, componentName, vectorKey, (CZGProtectVector)vector);
					break;
				case CZGVectorType.Virtual:
					SaveVirtualVector(etalSaver, componentName, vectorKey, (CZGVirtualVector)vector);
					break;
				case CZGVectorType.Average:
					SaveAverageVector(etalSaver, componentName, vectorKey, (CZGAverageVector)vector);
					break;
				default:
					throw new CzgSaveException("Incorrect Vector Type");
			}
		}
		
		protected override void AlignParameters(IETALWriter etalSaver, string componentName)
		{
			base.AlignParameters(etalSaver, componentName);
			etalSaver.SetElementParameterAlignment(componentName, (int)RealVectorParameter.Name, ETALParameterAlignment.Left);
		}

		protected virtual void SaveVectorCommonData(IETALWriter etalSaver, string componentName, string vectorKey, CZGVector vector)
		{
			etalSaver.WriteElementParameter(componentName, vectorKey, (int)RealVectorParameter.Name, vector.Name);
			etalSaver.WriteElementParameter(componentName, vectorKey, (int)RealVectorParameter.VectorType, (int)vector.VectorType);
			etalSaver.WriteElementParameter(componentName, vectorKey, (int)RealVectorParameter.Nominal, vector.Nominal);
			etalSaver.WriteElementParameter(componentName, vectorKey, (int)RealVectorParameter.Transformation, vector.Transformation);
			etalSaver.WriteElementParameter(componentName, vectorKey, (int)RealVectorParameter.NominalGroup, vector.NominalGroup);
			etalSaver.WriteElementParameter(componentName, vectorKey, (int)RealVectorParameter.ArmVisible, vector.ARMVisible);
			// These two parameters receive the literal "r" for every vector type.
			etalSaver.WriteElementParameter(componentName, vectorKey, (int)RealVectorParameter.Unknown, "r");
			etalSaver.WriteElementParameter(componentName, vectorKey, (int)RealVectorParameter.Unknown2, "r");
		}
		
		protected virtual void SaveRealVector(IETALWriter etalSaver, string componentName, string vectorKey, CZGRealVector vector)
		{
			// SourceChain must be set here; it is stored as its 1-based list position. The sample
			// list starts at the SamplesCount parameter.
			etalSaver.WriteElementParameter(componentName, vectorKey, (int)RealVectorParameter.ChainIndex, vector.SourceChain.Index + 1);
			etalSaver.WriteElementParameter(componentName, vectorKey, (int)RealVectorParameter.HarmonicNumber, vector.HarmonicNumber);
			etalSaver.WriteElementParameter(componentName, vectorKey, (int)RealVectorParameter.IncludeInSubset, "r");
			etalSaver.WriteElementParameter(componentName, vectorKey, (int)RealVectorParameter.CyclicVector, "r");
			SaveVectorSamples(etalSaver, componentName, vectorKey, (int)RealVectorParameter.SamplesCount, vector);
		}
		
		/// <summary>
		/// The count goes at paramIndex and each sample number in the next consecutive parameter.
		/// Samples are scanned from 1 to CountSamples, and samplesIndex % CountSamples turns the
		/// last ETAL number into ARM sample 0. With CountSamples 4 and samples {0, 2}, the number 2
		/// is written at paramIndex + 1 and 4 at paramIndex + 2. The written order follows this
		/// scan, not the order held in Samples.
		/// </summary>
		protected virtual void SaveVectorSamples(IETALWriter etalSaver, string componentName, string vectorKey, int paramIndex, CZGVectorWithSamples vector)
		{
			//Записываем количество образцов
			etalSaver.WriteElementParameter(componentName, vectorKey, paramIndex, vector.Samples.Count);

			//Записываем образцы
			int armSamplesIndex = 0;
			//ETAL от 1 до CountSamples
			for (int samplesIndex = 1; samplesIndex <= vector.Owner.Owner.WorkingFrequency.CountSamples; ++samplesIndex)
				if (vector.Samples.Contains(samplesIndex % vector.Owner.Owner.WorkingFrequency.CountSamples))
				{
					//ETAL нумерует с 1
					//ARM нумерует с 0
					etalSaver.WriteElementParameter(componentName, vectorKey, paramIndex + 1 + armSamplesIndex, samplesIndex);
					// Advances only on a match, so written samples occupy consecutive parameters
					// with no gaps.
					++armSamplesIndex;
				}
		}
		
		protected virtual void SaveCalculatedVector(IETALWriter etalSaver, string componentName, string vectorKey, CZGCalculatedVector vector)
		{
			etalSaver.WriteElementParameter(componentName, vectorKey, (int)CalculatedVectorParameter.IncludeInSubset, "r");
			etalSaver.WriteElementParameter(componentName, vectorKey, (int)CalculatedVectorParameter.CyclicVector, "r");
			// Operands follow at Operands + i. Vector operands are stored as 1-based indexes and
			// numbers as doubles; any other operand type leaves its slot unwritten.
			etalSaver.WriteElementParameter(componentName, vectorKey, (int)CalculatedVectorParameter.Function, vector.Function.Index + 1);
			
			for (int i = 0; i < vector.Function.OperandsCount; ++i)
			{
				var operand = vector.Function.GetOperand(i);
				if (operand.OperandType == VectorFunctionOperandType.Vector)
					etalSaver.WriteElementParameter(componentName, vectorKey, (int)CalculatedVectorParameter.Operands + i, ((CZGVector)operand.Value).Index + 1);
				else if (operand.OperandType == VectorFunctionOperandType.Number)
					etalSaver.WriteElementParameter(componentName, vectorKey, (int)CalculatedVectorParameter.Operands + i, (double)operand.Value);
			}
		}
		
		protected virtual void SaveProtectVector(IETALWriter etalSaver, string componentName, string vectorKey, CZGProtectVector vector)
		{
			// Eight parameters are written from the vector's own properties; SensorType is stored
			// as its integer value.
			etalSaver.WriteElementParameter(componentName, vectorKey, (int)ProtectVectorParameter.SensorInputValue, vector.SensorInputValue);
			etalSaver.WriteElementParameter(componentName, vectorKey, (int)ProtectVectorParameter.SensorOutputValue, vector.SensorOutputValue);
			etalSaver.WriteElementParameter(componentName, vectorKey, (int)ProtectVectorParameter.SensorType, (int)vector.SensorType);
			etalSaver.WriteElementParameter(componentName, vectorKey, (int)ProtectVectorParameter.IndicationCoeff, vector.IndicationCoeff);
			etalSaver.WriteElementParameter(componentName, vectorKey, (int)ProtectVectorParameter.DecimationCount, vector.DecimationCount);
			etalSaver.WriteElementParameter(componentName, vectorKey, (int)ProtectVectorParameter.Harmonic, vector.HarmonicNumber);
			etalSaver.WriteElementParameter(componentName, vectorKey, (int)ProtectVectorParameter.SensorMinValue, vector.SensorMinValue);
			etalSaver.WriteElementParameter(componentName, vectorKey, (int)ProtectVectorParameter.SensorMaxValue, vector.SensorMaxValue);
		}

		protected virtual void SaveVirtualVector(IETALWriter etalSaver, string componentName, string vectorKey, CZGVirtualVector vector)
		{
			// SourceVector must be set and is stored as its 1-based position; the average vector
			// below is written the same way.
			etalSaver.WriteElementParameter(componentName, vectorKey, (int)VirtualVectorParameter.SourceSectorVector, vector.SourceVector.Index + 1);
		}

		protected virtual void SaveAverageVector(IETALWriter etalSaver, string componentName, string vectorKey, CZGAverageVector vector)
		{
			etalSaver.WriteElementParameter(componentName, vectorKey, (int)AverageVectorParameter.SourceVector, vector.SourceVector.Index + 1);
		}
		
		#endregion
	}
}
