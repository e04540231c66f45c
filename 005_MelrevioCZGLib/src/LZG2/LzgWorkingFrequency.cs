/*
 * Describes one working frequency with its sample count, a non-standard flag and a list of
 * functionality codes, all set at construction. The file also provides an expression evaluator: it
 * checks a text expression with a shared Irony parser, runs it through a script interpreter and
 * turns the printed output into a number. Parsing and evaluation are serialised by locks on the
 * parser and the interpreter, and a parse error or non-numeric output gives 0.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;
using Irony.Interpreter;
using Irony.Parsing;

namespace Melrevio.CZGLib.LZG2
{
    [Serializable]
    public class LzgWorkingFrequency : LzgElement<LzgWorkingFrequencyList>
    {
        private int _frequency;
        private int _countSamples;
        private bool _isNonstandartFreq;
        /// <summary>
        /// Starts as an empty list, so a frequency built without codes still exposes a non-null
        /// list.
        /// </summary>
        private List<string> _functionalityCodeList = new List<string>();

        public int Frequency
        {
            get
            {
                return _frequency;
            }
        }

        public int CountSamples
        {
            get
            {
                return _countSamples;
            }
        }

        public bool IsNonstandartFrequecy
        {
            get
            {
                return _isNonstandartFreq;
            }
        }

        public List<string> FunctionalityCodeList
        {
            get
            {
                return _functionalityCodeList;
            }
        }

        public LzgWorkingFrequency(int frequency, int countSamples, bool _nonStandart = false)
        {
            _frequency = frequency;
            _countSamples = countSamples;
            _isNonstandartFreq = _nonStandart;
        }

        public LzgWorkingFrequency(int frequency, int countSamples, List<string> functionalityCodeList, bool _nonStandart = false)
        {
            _frequency = frequency;
            _countSamples = countSamples;
            // The caller's list reference is stored as given, so later changes to that list show
            // through FunctionalityCodeList.
            _functionalityCodeList = functionalityCodeList;
            _isNonstandartFreq = _nonStandart;
        }
    }

    internal class NumberExpressionEvaluator
    {
        /// <summary>
        /// The grammar and the parser are static and shared by every evaluator; the interpreter
        /// belongs to each instance but is built from the same language.
        /// </summary>
        private static readonly ParameterExpressionGrammar Grammar = new ParameterExpressionGrammar();
        private static readonly Parser _parser = new Parser(Grammar);
        private readonly ScriptApp _scriptInterpreter = new ScriptApp(_parser.Language);

        /// <summary>
        /// This single shared instance serves EvaluateExprssion, so every static call goes through
        /// one interpreter.
        /// </summary>
        private static readonly NumberExpressionEvaluator ExpressionEvaluator = new NumberExpressionEvaluator();

        public double Evaluate(string expression)
        {
            // The parser is locked because it is shared. This parse only checks the syntax, and
            // its tree is not used afterwards.
            lock (_parser)
            {
                var parsedExpression = _parser.Parse(expression);

                // A syntax error returns 0 before the interpreter runs.
                if (parsedExpression.HasErrors()) return 0;
            }

            string result;

            // The output buffer is cleared, written and read under one lock, so concurrent callers
            // cannot mix their output.
            lock (_scriptInterpreter)
            {
                _scriptInterpreter.ClearOutputBuffer();
                // The interpreter takes the expression text again, and the result is taken from
                // what it writes to its output, not from a return value.
                _scriptInterpreter.Evaluate(expression);
                result = _scriptInterpreter.GetOutput().Trim();
            }

            // The output is read with the invariant culture, so "2.5" means two and a half on any
            // machine and "1,000" is accepted as 1000. Empty or non-numeric output gives 0.
            if (!double.TryParse(result, NumberStyles.Number, CultureInfo.InvariantCulture, out var value))
            {
                value = 0;
            }

            return value;
        }

        public static double EvaluateExprssion(string expression)
        {
            return ExpressionEvaluator.Evaluate(expression);
        }
    }
}
