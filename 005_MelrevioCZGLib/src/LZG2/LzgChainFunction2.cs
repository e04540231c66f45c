/*
 * Loads the LibFuncSampleDsp section into a list of chain functions, one per record, each holding
 * an ordered array of operand types and a name. A record carries its operand count at parameter 1,
 * then one type code per operand, then the name, so the name's position moves with the count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2 {
	[Serializable]
	public class LzgChainFunctionList2 : LzgElementListComponent<LzgChainFunction2> {
		public const string _ComponentName = "LibFuncSampleDsp";
		public const int SubSamplesFunctonIndex = 0;
		public const int AddSamplesFunctionIndex = 1;
		public const int ToNominalFunctionIndex = 2;
		public const int MultiplyByNumberFunctionIndex = 8;
		public const int EnablingByMatrixInputFunctionIndex = 9;
		public const int CreateUCFFunctionIndex = 14;
		public const int CreateVirtualCalcFunctionIndex = 17;
		public const int CorrectorVectorGroup = 20;
		public const int AddEnableByMatrixInputFunctionIndex = 21;

		public override string ComponentName => _ComponentName;

		public LzgChainFunctionList2(LzgConfig2 owner) : base(owner) { }

		public void Load(IETALReader lzgLoader) {
			var section = lzgLoader.Section(ComponentName);
			foreach (var functionIndex in 1.UpTo(section.GetElementsCount())) {
				var functionRecord = section.Element(functionIndex);
				var operandCount = functionRecord.ParameterAsInt(1, 0);
				// Type codes start at parameter 2. For a count of 3 they come from parameters 2, 3
				// and 4 and the name from parameter 5, while a count of 0 yields no operands and
				// takes the name from parameter 2.
				var operandTypes = Enumerable.Range(0, operandCount).Select(operandIndex => (ChainFunctionOperandType)functionRecord.ParameterAsInt(2 + operandIndex)).ToArray();
				var name = functionRecord.ParameterAsString(2 + operandCount);

				Add(new LzgChainFunction2(operandTypes) { Owner = this, Name = name });
			}
		}
	}

	[Serializable]
	public class LzgChainFunction2 : LzgElement<LzgChainFunctionList2> {
		public int OperandsCount => _operands.Count;

		readonly List<ChainFunctionOperandType> _operands = new List<ChainFunctionOperandType>();

		public LzgChainFunction2(IEnumerable<ChainFunctionOperandType> operands) {
			foreach (var operand in operands) _operands.Add(operand);
		}

		/// <summary>
		/// Throws ArgumentOutOfRangeException unless 0 &lt;= operandIndex &lt; OperandsCount.
		/// </summary>
		public ChainFunctionOperandType GetOperandType(int operandIndex) { return _operands[operandIndex]; }
	}
}
