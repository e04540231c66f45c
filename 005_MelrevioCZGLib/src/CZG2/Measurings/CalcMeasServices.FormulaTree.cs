/*
 * Builds a formula string from an Irony parse tree of a calculated-measurement expression, and
 * clamps an output display format. GetFormulaByFuncNode recurses over the tree. Leaf tokens are
 * copied as text. A keyword naming a known function has its CalcFormula template filled with
 * resolved indexes or nested formulas. Any other keyword call is rebuilt as name(args), and
 * operator and expression nodes are concatenated. Parameters of a "UserFunc" go into the static
 * userFuncParamList and are numbered by the static replaceParamIndex, and nothing here resets
 * either of them between calls.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Irony.Parsing;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.CZG.Matrix;
using IEC61850TreeModel.Classes.IEC61850Project;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.CZG2.LogicOutputs;
using Melrevio.CZGLib.CZG2.Protocols.Iec103Master;
using Melrevio.CZGLib.CZG2.Protocols.Iec104Client;
using Melrevio.CZGLib.CZG2.Protocols.Iec104Server;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.CalcMeasuring;
using Melrevio.CZGLib.CZG.Switch;
using Melrevio.Common;

namespace Melrevio.CZGLib.CZG2.Measurings
{
	/// <summary>
    /// Сервисы расчетных измерений
    /// </summary>
	public static partial class CalcMeasServices
	{
        /// <summary>
        /// Список параметров пользовательской функции
        /// </summary>
        private static List<string> userFuncParamList = new List<string>();

        /// <summary>
        /// Индекс параметра, для замены в формуле пользовательской функции
        /// </summary>
        private static int replaceParamIndex = 1;

        /// <summary>
        /// Создать формулу на основе Irony-узла
        /// </summary>
        /// <param name="config">Конфигурация</param>
        /// <param name="node">Irony-узел</param>
        /// <param name="result">Формула</param>
        /// <param name="operands">Операнды</param>
        /// <returns>Признак успешного парсинга</returns>
        private static bool GetFormulaByFuncNode(CzgConfig2 config, ParseTreeNode node, out string result, List<KeyValuePair<CalcMeasFuncTypes, string>> operands = null)
        {
            // Starts empty so that every early return leaves a defined string, though a failure
            // inside the parameter loop can leave a partly built formula.
            result = string.Empty;

            // A null node or a null child collection counts as a parse failure.
            if (node?.ChildNodes == null) return false;

            if (!node.ChildNodes.Any())
            {
                // A leaf without a token falls through to the final return false.
                if (node.Token != null)
                {
                    result = node.Token.Text.Trim();
                    return true;
                }
            }
            else
            {
                var firstNode = node.ChildNodes.FirstOrDefault();

                // A first child that is a keyword token marks a function call, and its text is the
                // function name.
                if (firstNode?.Token != null && firstNode.Token.Terminal.Flags.IsSet(TermFlags.IsKeyword))
                {
                    var func = GetFuncByName(config, firstNode.Token.Text);

                    if (func != null)
                    {
                        var calcFormulaFunc = func.CalcFormula;

                        // A function without parameters uses its template unchanged, wrapped in
                        // parentheses.
                        if (func.Parameters.Count == 0)
                        {
                            result = "(" + calcFormulaFunc + ")";

                            return true;
                        }
                        else
                        {
                            // Parameter i is read from child i+1, because child 0 is the keyword.
                            // Template placeholders are "{i}" for single values and
                            // "{i,1}".."{i,3}" for multi-index values.
                            for (int i = 0; i < func.Parameters.Count; i++)
                            {
                                try
                                {
                                    if (func.Parameters[i] == CalcMeasFuncTypes.Formula)
                                    {
                                        // Indexing past the children throws, and the catch below
                                        // turns that into false.
                                        var parameterNode = node.ChildNodes[i + 1];

                                        // Вложенная функция с ошибкой
                                        if (parameterNode.Term.ErrorAlias == "name") return false;

                                        string childFunc;

                                        // Nested formulas recurse with the same operands list, so
                                        // operands from inner calls are collected too.
                                        if (!GetFormulaByFuncNode(config, parameterNode, out childFunc, operands)) return false;

                                        calcFormulaFunc = calcFormulaFunc.Replace("{" + i + "}", childFunc);
                                    }
                                    else
                                    {
                                        var commandPart = node.ChildNodes[i + 1].Token.Text;

                                        var type = func.Parameters[i];

                                        // Resolves the argument text into one to three index
                                        // strings, depending on the parameter type.
                                        var indexes = GetIndexesByValue(config, commandPart, type).ToList();

                                        // The operand is recorded before validation, so a
                                        // parameter that later fails still leaves its entry in the
                                        // list; surrounding quotes are stripped.
                                        operands?.Add(new KeyValuePair<CalcMeasFuncTypes, string>(type, commandPart.Trim('"')));

                                        // Any blank index rejects the whole formula.
                                        if (indexes.Any(x => x.Trim() == "")) return false;

                                        if (indexes.Count == 1)
                                        {
                                            // For UserFunc the index is kept aside and a numbered
                                            // reference is put in its place. With
                                            // replaceParamIndex at 1, the first parameter becomes
                                            // "userFuncParam(1)", its index is appended to
                                            // userFuncParamList, and the counter moves to 2.
                                            if (func.CalcVarName == "UserFunc")
                                            {
                                                userFuncParamList.Add(indexes[0]);
                                                calcFormulaFunc = calcFormulaFunc.Replace("{" + i + "}", String.Format("userFuncParam({0})", replaceParamIndex));
                                                replaceParamIndex++;
                                            }
                                            else
                                                calcFormulaFunc = calcFormulaFunc.Replace("{" + i + "}", indexes[0]);
                                        }
                                        else if (indexes.Count == 2 && new[] { CalcMeasFuncTypes.ModbusClient, CalcMeasFuncTypes.Protect, CalcMeasFuncTypes.ProtectSetting, CalcMeasFuncTypes.SwitchPhase,
                                                                               CalcMeasFuncTypes.Iec103Var, CalcMeasFuncTypes.GooseIn, CalcMeasFuncTypes.Iec61850MMSSignal, CalcMeasFuncTypes.DDTSensor }.Contains(func.Parameters[i]))
                                        {
                                            // Two indexes are accepted only for the listed
                                            // parameter types. For example, with i = 0, "{0,1}"
                                            // takes indexes[0] and "{0,2}" takes indexes[1].
                                            calcFormulaFunc = calcFormulaFunc.Replace("{" + i + ",1}", indexes[0]);
                                            calcFormulaFunc = calcFormulaFunc.Replace("{" + i + ",2}", indexes[1]);
                                        }
                                        else if (indexes.Count == 3)
                                        {
                                            // Three indexes are accepted for any parameter type.
                                            calcFormulaFunc = calcFormulaFunc.Replace("{" + i + ",1}", indexes[0]);
                                            calcFormulaFunc = calcFormulaFunc.Replace("{" + i + ",2}", indexes[1]);
                                            calcFormulaFunc = calcFormulaFunc.Replace("{" + i + ",3}", indexes[2]);
                                        }
                                        else return false;
                                    }

                                    // The result is rebuilt after each parameter, so after the
                                    // loop it holds the template with every placeholder
                                    // substituted.
                                    result = "(" + calcFormulaFunc + ")";
                                }
                                catch { return false; }
                            }
                        }
                    }
                    else
                    {
                        try
                        {
                            // A keyword with no known function is reproduced as a plain call, for
                            // example "name(a,b)".
                            result = node.ChildNodes.FirstOrDefault().Token.Text + "(";
							
							foreach (var childNode in node.ChildNodes)
							{                            
	                            // Child 0 is the function name, already written out, so it is
	                            // skipped.
	                            if (node.ChildNodes.IndexOf(childNode) == 0)
	                            {
	                            }
							    else
							    {
							        string subres;
							        // Each argument is converted recursively, and the first
							        // failure aborts the call.
							        if (!GetFormulaByFuncNode(config, childNode, out subres, operands)) return false;
	                                
							        result = result + subres + ",";
							    }
							}
							
						    // Drops the comma added after the last argument before closing the
						    // parenthesis.
						    result = result.Substring(0, result.Length - 1) + ")";
                        }
                        catch (Exception)
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    // Non-keyword interior nodes are handled by term name; operator terms (binop,
                    // unop) and expression terms (binexpr, unexpr) share the same concatenation
                    // code.
                    switch (node.Term.Name)
                    {
                        case binop:
                        case "binexpr":
                            foreach (var childNode in node.ChildNodes)
                            {
                                var subResult = string.Empty;
                                // Children are joined with no separators, so operator tokens end
                                // up directly between their operands.
                                if (!GetFormulaByFuncNode(config, childNode, out subResult, operands))
                                    return false;
                                result += subResult;
                            }

                            // Only expression nodes get parentheses, so "a+b" becomes "(a+b)" and
                            // nested expressions keep their grouping.
                            if (node.Term.Name != binop)
                                result = "(" + result + ")";

                            break;

                        case unop:
                        case "unexpr":
                            foreach (var childNode in node.ChildNodes)
                            {
                                var subResult = string.Empty;
                                if (!GetFormulaByFuncNode(config, childNode, out subResult, operands))
                                    return false;
                                result += subResult;
                            }

                            // Same rule for unary expressions: "-x" becomes "(-x)".
                            if (node.Term.Name != unop)
                                result = "(" + result + ")";

                            break;
                    }
                }

                // Term names not matched above still succeed, with result left empty.
                return true;
            }

            return false;
        }

        /// <summary>
        /// Нормализовать формат отображения вывода расч. измерений
        /// </summary>
        /// <param name="format">Формат вывода</param>
        /// <returns>Нормализованный формат вывода</returns>
        public static string NormalizeOutputFormat(string format)
        {
            // Expects the form "left.right", for example "5.2".
            var formatSplit = format.Split('.');

            int left, right;


            // Anything other than exactly two integer parts falls back to "1.0".
            if (formatSplit.Count() != 2 || !int.TryParse(formatSplit[0], out left) || !int.TryParse(formatSplit[1], out right))
                return "1.0";

            // The left part is clamped to 1..10 and the right part to 0..10, so "15.-3" becomes
            // "10.0" and "0.4" becomes "1.4".
            return
                String.Format("{0}.{1}", Math.Max(1, Math.Min(10, left)), Math.Max(0, Math.Min(10, right)));
        }
	}
}
