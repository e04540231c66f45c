/*
 * Loads two catalogues of function descriptions from ETAL sections and keeps them as owned element
 * lists: chain functions from "LibFuncSampleDsp" and vector functions from "LibFuncDsp". Each Load
 * asks the reader for the element count, then visits keys "1" to count as invariant-culture
 * strings. For each record it reads the operand types and other fields at fixed parameter
 * positions, builds a function object that keeps its own copy of them, and appends it with Add,
 * which also sets the function's owner. Load never clears the list, so each call appends to what
 * is already there.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.LZG
{
	[Serializable]
	public class LZGChainFunction : LzgElement
	{
		public int OperandsCount
		{
			get { return _operands.Count; }
		}

		/// <summary>
		/// Operand types in record order; filled once in the constructor and only read afterwards.
		/// </summary>
		readonly List<ChainFunctionOperandType> _operands = new List<ChainFunctionOperandType>();

		public LZGChainFunction(string name, IEnumerable<ChainFunctionOperandType> operands)
		{
			// Name goes through the culture-dependent setter, so only the language slot of the
			// current UI culture receives the loaded text.
			Name = name;
			// AddRange copies the sequence, so later changes to the caller's collection do not
			// reach this function.
			_operands.AddRange(operands);
		}

		public ChainFunctionOperandType GetOperandType(int operandIndex)
		{
			return _operands[operandIndex];
		}
	}

	[Serializable]
	public class LZGChainFunctionList : LzgElementListComponent<LZGChainFunction>
	{
		public const string _ComponentName = "LibFuncSampleDsp";

		public override string ComponentName
		{
			get { return _ComponentName; }
		}

		public const int SubFunctionIndex = 0;
		public const int AddFunctionIndex = 1;
		public const int MultiplicationFunctionIndex = 2;
		public const int NominalationFunctionIndex = 3;

		public LZGChainFunctionList(LZGConfig owner)
			: base(owner)
		{
		}

		public void Load(IETALReader lzgLoader)
		{
			// A count of zero, or one the reader reports for a missing section, leaves the list
			// unchanged.
			int elementsCount = lzgLoader.GetElementsCount(ComponentName);
			for (int ilzgFuncInfo = 0; ilzgFuncInfo < elementsCount; ilzgFuncInfo++)
			{
				// Record keys are 1-based: loop index 0 reads the element "1".
				string strILzgFunction = (ilzgFuncInfo + 1).ToString(CultureInfo.InvariantCulture);

				// Parameter 0 holds the operand count, the types follow at 1..count, and the name
				// comes right after them; with count 2 the types are parameters 1 and 2 and the
				// name is parameter 3.
				int countOfOperands = lzgLoader.ReadElementParameterAsInt(ComponentName, strILzgFunction, 0, 0);
				var operandsTypes = new ChainFunctionOperandType[countOfOperands];
				for (int i = 0; i < countOfOperands; i++)
					operandsTypes[i] =
						(ChainFunctionOperandType)lzgLoader.ReadElementParameterAsInt(ComponentName, strILzgFunction, 1 + i, 0);
				string name = lzgLoader.ReadElementParameterAsString(ComponentName, strILzgFunction, 1 + countOfOperands, "");
				Add(new LZGChainFunction(name, operandsTypes));
			}
		}
	}

	[Serializable]
	public class LZGVectorFunction : LzgElement
	{
		public int OperandsCount
		{
			get { return m_Operands.Count; }
		}

		public VectorFunctionOperandType GetOperandType(int index)
		{
			return m_Operands[index];
		}

		public const int SubFunctionIndex = 0;
		public const int AddFunctionIndex = 1;
		public const int FPPFunctionIndex = 2;
		public const int FOPFunctionIndex = 3;
		public const int MaxFunctionIndex = 4;
		public const int DFTFunctionIndex = 5;
		public const int RotateFunctionIndex = 6;
		public const int MultiFunctionIndex = 7;
		public const int DivFunctionIndex = 16;

		private VectorFunctionResultType m_ResultType;

		public VectorFunctionResultType ResultType
		{
			get { return m_ResultType; }
		}

		private double m_IndicationCoeff;

		/// <summary>
		/// Возвращает корректирующий коэффициент для отображения на осциллограмме
		/// </summary>
		public double IndicationCoeff
		{
			get { return m_IndicationCoeff; }
		}

		/// <summary>
		/// Copied from the constructor's array and only read afterwards.
		/// </summary>
		private List<VectorFunctionOperandType> m_Operands = new List<VectorFunctionOperandType>();

		public LZGVectorFunction(string name, VectorFunctionOperandType[] operands,
						VectorFunctionResultType resultType, double indicationCoeff)
		{
			Name = name;
			m_IndicationCoeff = indicationCoeff;
			m_ResultType = resultType;

			// Copying item by item means a later change to the caller's array does not change this
			// function.
			foreach (VectorFunctionOperandType operand in operands)
			{
				m_Operands.Add(operand);
			}
		}
	}

	[Serializable]
	public class LZGVectorFunctionList : LzgElementListComponent<LZGVectorFunction>
	{
		public const string _ComponentName = "LibFuncDsp";

		public override string ComponentName
		{
			get { return _ComponentName; }
		}

		public LZGVectorFunctionList(LZGConfig owner)
			: base(owner)
		{
		}

		public void Load(IETALReader lzgLoader)
		{
			int elementsCount = lzgLoader.GetElementsCount(ComponentName);
			for (int ilzgFuncInfo = 0; ilzgFuncInfo < elementsCount; ilzgFuncInfo++)
			{
				string strILzgFunction = (ilzgFuncInfo + 1).ToString(CultureInfo.InvariantCulture);
				// Fixed layout: name at parameter 1, operand count at 3, result type at 4 (default
				// 1), coefficient at 5, operand types from 7 on; parameters 0, 2 and 6 are not
				// read. With 3 operands the types are parameters 7, 8 and 9.
				string name = lzgLoader.ReadElementParameterAsString(ComponentName, strILzgFunction, 1, "");
				int countOfOperands = lzgLoader.ReadElementParameterAsInt(ComponentName, strILzgFunction, 3, 0);
				var resultType = (VectorFunctionResultType)lzgLoader.ReadElementParameterAsInt(ComponentName, strILzgFunction, 4, 1);
				double coeff = lzgLoader.ReadElementParameterAsDouble(ComponentName, strILzgFunction, 5, 0);
				var operandsTypes = new VectorFunctionOperandType[countOfOperands];
				for (int i = 0; i < countOfOperands; i++)
					operandsTypes[i] =
						(VectorFunctionOperandType)lzgLoader.ReadElementParameterAsInt(ComponentName, strILzgFunction, 7 + i, 0);
				Add(new LZGVectorFunction(name, operandsTypes, resultType, coeff));
			}
		}
	}
}
