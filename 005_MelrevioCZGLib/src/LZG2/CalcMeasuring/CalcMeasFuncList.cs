/*
 * Holds the calculated-measurement functions of a configuration, together with their groups. It
 * can also generate min and max functions that take 4 to 31 arguments, built as nested calls of
 * the two-argument min and max.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2.CalcMeasuring
{
	/// <summary>
	/// Lzg based on v2 config elements list for calc measuriing func elements
	/// </summary>
	[Serializable]
	public class LZGCalcMeasuringFuncList : LzgElementListComponent2<LZGCalcMeasuringFunc>
	{
		private List<LZGCalcMeasuringFuncGroup> _funcGroups = new List<LZGCalcMeasuringFuncGroup>();

		public List<LZGCalcMeasuringFuncGroup> FuncGroups
		{
			get { return _funcGroups; }
		}

		public override string ComponentName
		{ get { return "LibCalcMeasFunc"; } }

		/// <summary>
		/// The section name used for the function groups, which is separate from the
		/// "LibCalcMeasFunc" component name.
		/// </summary>
		private const string _groupSectionName = "LibCalcMeasFuncGroups";

		public string GroupSectionName
		{
			get { return _groupSectionName; }
		}

		public LZGCalcMeasuringFuncList(LzgConfig2 owner)
			: base(owner)
		{
		}

		/// <summary>
		/// Does nothing unless functions named exactly "min" and "max" both exist. Otherwise it
		/// adds min4…min31 and max4…max31, 56 functions in all, and each one has one Formula
		/// parameter per argument.
		/// </summary>
		internal void AddMinMaxParamUndefinedFunction()
		{
			if (this.FirstOrDefault(f => f.CalcVarName == "min") == null ||
				this.FirstOrDefault(f => f.CalcVarName == "max") == null)
				return;

			for (int i = 4; i < 32; i++)
			{
				LZGCalcMeasuringFunc minFunc = new LZGCalcMeasuringFunc(Owner);
				LZGCalcMeasuringFunc maxFunc = new LZGCalcMeasuringFunc(Owner);
				minFunc.CalcVarName = "min" + i;
				maxFunc.CalcVarName = "max" + i;
				string formulaStr = string.Empty;
				// Nests i-1 two-argument calls and closes them together. For i = 4 this builds
				// "min({0}, min({1}, min({2}, {3})))".
				for (int j = 0; j < i - 1; j++)
				{
					formulaStr += @"min({" + j + "}, ";
				}
				formulaStr += @"{" + (i - 1) + "}";
				formulaStr += new string(')', i - 1);

				minFunc.CalcFormula = formulaStr;
				// The max formula is the same text with every "min" replaced by "max".
				maxFunc.CalcFormula = formulaStr.Replace("min", "max");

				for (int j = 0; j < i; j++)
				{
					minFunc.Parameters.Add(CalcMeasFuncTypes.Formula);
					maxFunc.Parameters.Add(CalcMeasFuncTypes.Formula);
				}

				Add(minFunc);
				Add(maxFunc);
			}
		}
	}

	[Serializable]
	public class LZGCalcMeasuringFunc : LzgElement
	{
		public string CalcVarName
		{
			get;
			set;
		}

		public string CalcFormula
		{
			get;
			set;
		}

		public string FormulaTemplate
		{
			get;
			set;
		}

		/// <summary>
		/// Combines the variable name and the localized function name, for example "min4 : "
		/// followed by the name.
		/// </summary>
		public string FullName
		{
			get { return CalcVarName + " : " + FuncName; }
		}

		public LZGLangStringParameter funcName_Param = new LZGLangStringParameter("", "", "");

		public string FuncName
		{
			get { return GetLzgLangStringParameterValue(funcName_Param); }
			set { SetLzgLangStringParameterValue(funcName_Param, value); }
		}

		public List<CalcMeasFuncTypes> Parameters = new List<CalcMeasFuncTypes>();

		public LZGCalcMeasuringFunc(LzgConfig2 owner)
			: base(owner)
		{
		}

		public int GroupID
		{
			get;
			set;
		}
	}
}
