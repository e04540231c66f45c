/*
 * Evaluates numeric expressions and ${...} text templates over a protect's parameters, named like
 * vnU2 or pC1_B. A numeric expression is parsed only to find its identifiers. Each identifier is
 * resolved to a number and prepended as an assignment line. The resulting script runs in a shared
 * interpreter, and its printed output is parsed back as a double. Templates replace each
 * placeholder with a resolved string. Vectors, settings and measurands receive the current
 * context, so nested evaluations are counted and stopped at the tenth level.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Irony.Interpreter;
using Irony.Parsing;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.LZG2;

namespace Melrevio.CZGLib.CZG2.Protects
{
	/// <summary>
	/// Holds only the nesting depth. Each evaluation copies it into a fresh instance before
	/// incrementing, so the caller's object is never changed.
	/// </summary>
	class ProtectParameterExpressionEvaluationContext
	{
		public int Nesting { get; set; }
	}

	class ProtectParameterExpressionEvaluator
	{
		/// <summary>
		/// One grammar, parser and interpreter serve every call. The parser and the interpreter are
		/// each locked around their use, so concurrent evaluations pass through them one at a time.
		/// </summary>
		private static readonly ParameterExpressionGrammar Grammar = new ParameterExpressionGrammar();
		private static readonly Parser Parser = new Parser(Grammar);
		private static readonly ScriptApp ScriptInterpreter = new ScriptApp(Parser.Language);

		/// <summary>
		/// \w+ backtracks, so the last listed letter before the digits becomes the element. vaU12
		/// gives parameter va, element U, number 12. pC2_B gives p, C, 2 and phase B.
		/// </summary>
		private const string CommonProtectParameterPattern = @"^(?<parameter>\w+)(?<element>[CUIHOG])(?<elementNumber>\d+)(_(?<phase>[ABC]))?$";

		/// <summary>
		/// Returns defaultValue when the expression is empty, fails to parse, or prints a
		/// non-number. An unrecognised identifier still throws.
		/// </summary>
		public static double EvaluateNumberExpression(string expression, CzgProtect2 protect, ProtectParameterExpressionEvaluationContext evaluationContext, double defaultValue)
		{
			var value = EvaluateNumberExpressionCore(expression, protect, evaluationContext);
			return value == null ? defaultValue : value.Value;
		}

		/// <summary>
		/// Identifiers are resolved for one settings group. The setting whose Index equals index
		/// yields val converted by ValueInSetting.
		/// </summary>
		public static double EvaluateNumberExpression(string expression, CzgProtect2 protect, ProtectParameterExpressionEvaluationContext evaluationContext, double defaultValue, bool isApplyValue, int index, int settingsGroup, double val)
		{
			var value = EvaluateNumberExpressionCore(expression, protect, evaluationContext, isApplyValue, index, settingsGroup, val);
			return value == null ? defaultValue : value.Value;
		}

		public static double EvaluateNumberExpression(string expression, CzgProtect2 protect, ProtectParameterExpressionEvaluationContext evaluationContext)
		{
			return EvaluateNumberExpression(expression, protect, evaluationContext, 0);
		}

		/// <summary>
		/// A null context starts nesting at 1.
		/// </summary>
		public static double EvaluateNumberExpression(string expression, CzgProtect2 protect)
		{
			return EvaluateNumberExpression(expression, protect, null);
		}

		public static string EvaluateStringTemplate(string template, CzgProtect2 protect)
		{
			return EvaluateStringTemplate(template, protect, null);
		}

		/// <summary>
		/// A placeholder that resolves to null stays as written, so ${xU1} passes through
		/// unchanged. The pattern ends at the first }, so placeholders cannot nest.
		/// </summary>
		public static string EvaluateStringTemplate(string template, CzgProtect2 protect, ProtectParameterExpressionEvaluationContext evaluationContext)
		{
			var currentContext = new ProtectParameterExpressionEvaluationContext();
			if (evaluationContext != null)
				currentContext.Nesting = evaluationContext.Nesting;

			// A context arriving at depth 9 reaches 10 here and throws, so at most nine levels
			// evaluate.
			currentContext.Nesting++;
			if (currentContext.Nesting == 10)
				throw new System.InvalidOperationException("Protect parameter expression is not resolved in time.");
			
			return Regex.Replace(
				template,
				@"[$][{](?<parameter>[^}]+)[}]",
				match => ResolveStringProtectParameter(match.Groups["parameter"].Value, protect, currentContext) ?? match.Groups[0].Value);
		}

		/// <summary>
		/// C2_B maps to the second chain of the group bound to input 2, and no suffix maps to the
		/// first chain. Returns null when the text does not match, protect is null, the input is
		/// unbound or the group has too few chains.
		/// </summary>
		public static CzgChain2 ResolveProtectInputBindingPhase(string parameter, CzgProtect2 protect)
		{
			var match = Regex.Match(parameter, @"^C(?<inputNumber>\d+)(_(?<phase>[ABC]))?$");
			if (match.Success)
			{
				int inputNumber = int.Parse(match.Groups["inputNumber"].Value, CultureInfo.InvariantCulture) - 1;

				var inputBinding = protect?.Inputs[inputNumber]?.Binding;
				return inputBinding == null ? null : BindingPhaseProtect(match, inputBinding);
			}

			return null;
		}

		private static double? EvaluateNumberExpressionCore(string expression, CzgProtect2 protect, ProtectParameterExpressionEvaluationContext evaluationContext, bool isApplyValue = false, int index = 0, int settingsGroup = 0, double val = 0)
		{
			if (string.IsNullOrEmpty(expression))
				return null;

			var currentContext = new ProtectParameterExpressionEvaluationContext();
			if (evaluationContext != null)
				currentContext.Nesting = evaluationContext.Nesting;

			currentContext.Nesting++;
			if (currentContext.Nesting == 10)
				throw new System.InvalidOperationException("Protect parameter expression is not resolved in time.");

			ParseTree expressionTree;

			// Parse errors return null before any name is resolved.
			lock (Parser)
			{
				expressionTree = Parser.Parse(expression);
				if (expressionTree.HasErrors())
					return null;
			}
			// One assignment line is prepended per identifier, so every name is defined before the
			// expression runs. With nC1 = 100 and ktC1 = 2, nC1 * ktC1 becomes the lines ktC1 =
			// 2.0, nC1 = 100.0 and nC1 * ktC1. The format keeps one to six decimals. The
			// apply-value branch uses the current culture and then turns commas into dots.
			string expressionWithResolvedNames = 
				!isApplyValue ? 
					expressionTree.Tokens.Where(token => token.Terminal is IdentifierTerminal)
						.Aggregate(expression,
							(current, token) => token.Text + " = " +
								string.Format(CultureInfo.InvariantCulture, "{0:0.0#####}\n", ResolveNumberProtectParameter(token.Text, protect, currentContext)) +
								current) 
				:
					expressionTree.Tokens.Where(token => token.Terminal is IdentifierTerminal)
						.Aggregate(expression, (current, token) => token.Text + " = " +
							string.Format(CultureInfo.CurrentCulture, "{0:0.0#####}\n",
								ResolveNumberProtectParameterValue(token.Text, protect, currentContext, index, settingsGroup, val)).Replace(",", ".") +
							current);

			string scriptResult;
			// Clearing, evaluating and reading happen under one lock, so one call cannot read
			// another's output.
			lock (ScriptInterpreter)
			{
				ScriptInterpreter.ClearOutputBuffer();
				ScriptInterpreter.Evaluate(expressionWithResolvedNames);
				scriptResult = ScriptInterpreter.GetOutput();
			}

			double doubleResult;
			// Non-numeric output becomes null, which the public overloads turn into their default.
			if (!double.TryParse(scriptResult.Trim(), out doubleResult))
				return null;
			return doubleResult;
		}

		/// <summary>
		/// C reads stored input values. G asks the vector to evaluate with the context, which may
		/// recurse. U reads the setting. Any other letter or name throws ArgumentException, which
		/// aborts the whole expression instead of falling back to the default.
		/// </summary>
		private static double ResolveNumberProtectParameter(string protectParameter, CzgProtect2 protect, ProtectParameterExpressionEvaluationContext evaluationContext)
		{
			var match = Regex.Match(protectParameter, CommonProtectParameterPattern);
			if (match.Success)
			{
				string protectElement = match.Groups["element"].Value;
				int protectElementNumber = int.Parse(match.Groups["elementNumber"].Value, CultureInfo.InvariantCulture) - 1;
				string elementParameter = match.Groups["parameter"].Value;

				switch (protectElement)
				{
					case "C":
						var input = protect.Inputs[protectElementNumber];
						switch (elementParameter)
						{
							case "si":
								return input.SensorInputValue;
							case "so":
								return input.SensorOutputValue;
							case "sm":
								return input.SensorMinInputValue;
							case "sx":
								return input.SensorMaxInputValue;
							case "kt":
								return input.Transformation;
							case "n":
								return input.Nominal;
							case "t":
								// An unbound input reports 0; otherwise the integer value of its
								// chain mode is returned.
								return input.Binding == null ? 0 : (int)input.Binding.ChainGroup.ChainMode;
						}
						break;
					case "G":
						var vector = protect.Vectors[protectElementNumber];
						switch (elementParameter)
						{
							case "n":
								return vector.EvaluateNominal(evaluationContext);
							case "k":
							case "kt":
								return vector.EvaluateTransformation(evaluationContext);
							case "sx":
								return vector.EvaluateSensorMaxInputValue(evaluationContext);
							case "sm":
								return vector.EvaluateSensorMinInputValue(evaluationContext);
							case "si":
								return vector.EvaluateSensorInputValue(evaluationContext);
							case "so":
								return vector.EvaluateSensorOutputValue(evaluationContext);
							case "m":
								return vector.EvaluateSensorInputType(evaluationContext);
						}
						break;
					case "U":
						var setting = protect.Settings[protectElementNumber];
						switch (elementParameter)
						{
							case "v":
								return setting.Value;
							case "va":
								return setting.ValueInAbsolute;
							case "vn":
								return setting.NominalValue;
							case "vm":
								return setting.EvaluateMinimum(evaluationContext);
							case "vx":
								return setting.EvaluateMaximum(evaluationContext);
						}
						break;
				}
			}

			throw new System.ArgumentException("Parameter is not recognized.", "protectParameter");
		}

		/// <summary>
		/// Same as ResolveNumberProtectParameter except for U, whose values come from one settings
		/// group.
		/// </summary>
		private static double ResolveNumberProtectParameterValue(
			string protectParameter,
			CzgProtect2 protect, 
			ProtectParameterExpressionEvaluationContext evaluationContext,
			int index,
			int settingsGroup,
			double val)
		{
			var match = Regex.Match(protectParameter, CommonProtectParameterPattern);
			if (match.Success)
			{
				string protectElement = match.Groups["element"].Value;
				int protectElementNumber = int.Parse(match.Groups["elementNumber"].Value, CultureInfo.InvariantCulture) - 1;
				string elementParameter = match.Groups["parameter"].Value;

				switch (protectElement)
				{
				case "C":
					var input = protect.Inputs[protectElementNumber];
					switch (elementParameter)
					{
						case "si":
							return input.SensorInputValue;
						case "so":
							return input.SensorOutputValue;
						case "sm":
							return input.SensorMinInputValue;
						case "sx":
							return input.SensorMaxInputValue;
						case "kt":
							return input.Transformation;
						case "n":
							return input.Nominal;
						case "t":
							return input.Binding == null ? 0 : (int)input.Binding.ChainGroup.ChainMode;
					}
					break;
				case "G":
					var vector = protect.Vectors[protectElementNumber];
					switch (elementParameter)
					{
						case "n":
							return vector.EvaluateNominal(evaluationContext);
						case "k":
						case "kt":
							return vector.EvaluateTransformation(evaluationContext);
						case "sx":
							return vector.EvaluateSensorMaxInputValue(evaluationContext);
						case "sm":
							return vector.EvaluateSensorMinInputValue(evaluationContext);
						case "si":
							return vector.EvaluateSensorInputValue(evaluationContext);
						case "so":
							return vector.EvaluateSensorOutputValue(evaluationContext);
						case "m":
							return vector.EvaluateSensorInputType(evaluationContext);
					}
					break;
				case "U":
						var setting = protect.Settings[protectElementNumber];

						// This setting returns the converted val whatever the parameter name, so
						// vmU1 and vU1 give the same number for it.
						if (setting.Index == index)
						{
							return setting.ValueInSetting(val);
						}

						// A single value means there are no groups to choose from. Otherwise group
						// settingsGroup is read: vU1 with settingsGroup 2 reads
						// Value_Param.GetValue(2).
						bool isValuesCount = (setting.Value_Param.ValuesCount == 1);

						switch (elementParameter)
						{
							case "v":
								return isValuesCount ? setting.Value : setting.Value_Param.GetValue(settingsGroup);
							case "va":
								return isValuesCount ? setting.ValueInAbsolute : setting.ValueInAbsoluteSettingsGroup(settingsGroup);
							case "vn":
								return isValuesCount ? setting.NominalValue : setting.NominalValue_Param.Values[settingsGroup];
							case "vm":
								return setting.EvaluateMinimum(evaluationContext);
							case "vx":
								return setting.EvaluateMaximum(evaluationContext);
						}
						break;
				}
			}

			throw new System.ArgumentException("Parameter is not recognized.", "protectParameter");
		}

		private static string ResolveStringProtectParameter(string protectParameter, CzgProtect2 protect, ProtectParameterExpressionEvaluationContext evaluationContext)
		{
			if (string.CompareOrdinal(protectParameter, "nP") == 0)
				return protect.Name;

			var match = Regex.Match(protectParameter, CommonProtectParameterPattern);
			if (match.Success)
			{
				string protectElement = match.Groups["element"].Value;
				string elementParameter = match.Groups["parameter"].Value;
				int protectElementNumber = int.Parse(match.Groups["elementNumber"].Value, CultureInfo.InvariantCulture) - 1;
				switch (protectElement)
				{
					case "C":
						if (protectElementNumber >= protect.Inputs.Count)
							return null;

						var input = protect.Inputs[protectElementNumber];
						var binding = input.Binding;
						if (binding == null)
							return null;
						switch (elementParameter)
						{
							case "n":
								return binding.ChainGroup.Name;
							case "p":
								return BindingPhaseProtect(match, binding)?.Name;
						}
						break;

					case "U":
						if (protectElementNumber >= protect.Settings.Count)
							return null;

						var setting = protect.Settings[protectElementNumber];
						switch (elementParameter)
						{
							case "n":
								return setting.Name;
						}
						break;

					case "H":
						if (protectElementNumber >= protect.InternalCircuits.Count)
							return null;

						var measurand = protect.InternalCircuits[protectElementNumber];
						switch (elementParameter)
						{
							case "n":
								return measurand.EvaluateName(evaluationContext);
							case "p":
								return measurand.EvaluatePhaseName(evaluationContext);
						}
						break;

					case "I":
						// ElementAtOrDefault returns null past the end, standing in for a Count
						// check.
						var protectCalculatedMeasurand = protect.CalculatedMeasurands.ElementAtOrDefault(protectElementNumber);
						if (protectCalculatedMeasurand == null)
							return null;

						switch (elementParameter)
						{
							case "n":
								return protectCalculatedMeasurand.EvaluateName(evaluationContext);
						}
						break;
				}
			}

			return null;
		}

		/// <summary>
		/// A, B and C map to 0, 1 and 2. A missing suffix gives IndexOf -1 and maps to 0. C1_C on a
		/// group of two chains returns null.
		/// </summary>
		private static CzgChain2 BindingPhaseProtect(Match match, CzgChain2 binding)
		{
			int phaseIndex = new List<string> { "A", "B", "C" }.IndexOf(match.Groups["phase"].Value);
			if (phaseIndex == -1)
				phaseIndex = 0;

			if (phaseIndex >= binding.ChainGroup.Chains.Count)
				return null;

			return binding.ChainGroup.Chains[phaseIndex];
		}
	}
}
