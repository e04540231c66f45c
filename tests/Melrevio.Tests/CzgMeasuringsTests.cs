/*
 * Tests the formula grammar of calculated measurands, the caret helpers of the formula editor, the
 * text of telealarm sources and the electricity tariffs of a version. A grammar instance needs
 * InitParser before IsFormulaGood, and any AddFunc must come before InitParser. Grammars are
 * disposed after each test.
 */
using System.Collections.Generic;
using System.Linq;
using Irony;
using Irony.Parsing;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2.ElectricityMetering;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CZG2.SettlementCycle;
using Xunit;

namespace Melrevio.Tests
{
    /// <summary>
    /// 005 CZG2 measurings: the formula check of calculated measurands (the grammar the editor and
    /// the configuration use, with its vector-number rule), the caret helper of the formula editor,
    /// the display text of telealarm sources and the
    /// electricity-metering tariffs a configuration version offers.
    /// </summary>
    public class CzgMeasuringsTests
    {
        private static CalculatedMeasurandFormulaGrammar NewGrammar()
        {
            var grammar = CalculatedMeasurandFormulaGrammar.GetNewInstance();
            grammar.InitParser();
            return grammar;
        }

        [Fact]
        public void FormulaOnExistingVectorsIsGood()
        {
            using (var grammar = NewGrammar())
            {
                LogMessageList errors;
                ParseTree tree;
                // The last argument is the vector count: with 2, only V1 and V2 are allowed.
                Assert.True(grammar.IsFormulaGood("sqrt(sqr(V1) + sqr(V2)) * 2", out errors, out tree, 2));
                Assert.Empty(errors);
            }
        }

        [Fact]
        public void VectorOutsideTheChainsIsReportedOnce()
        {
            using (var grammar = NewGrammar())
            {
                LogMessageList errors;
                ParseTree tree;
                // V3 is past a count of 2. It gives a single error, and that error names V3.
                Assert.False(grammar.IsFormulaGood("V1 + V3", out errors, out tree, 2));
                Assert.Single(errors);
                Assert.Contains("V3", errors[0].Message);
                // Vector numbers start at 1, so V0 is refused too.
                Assert.False(grammar.IsFormulaGood("V0", out errors, out tree, 2));
                // -1 skips the vector check.
                Assert.True(grammar.IsFormulaGood("V1 + V3", out errors, out tree));
            }
        }

        [Fact]
        public void SyntaxErrorsAndWrongArgumentCountsFail()
        {
            using (var grammar = NewGrammar())
            {
                LogMessageList errors;
                ParseTree tree;
                Assert.False(grammar.IsFormulaGood("sqrt(V1", out errors, out tree, 2));
                Assert.NotEmpty(errors);
                // pow given one argument must fail as well as a plain syntax error does.
                Assert.False(grammar.IsFormulaGood("pow(V1)", out errors, out tree, 2));
            }
        }

        [Fact]
        public void UserFunctionTakesOnlyWhatItsFlagsAllow()
        {
            using (var grammar = CalculatedMeasurandFormulaGrammar.GetNewInstance())
            {
                // Each flag belongs to one argument: the first may be an expression, the second
                // may not.
                grammar.AddFunc("f", new List<bool> { true, false });
                grammar.InitParser();
                LogMessageList errors;
                ParseTree tree;
                Assert.True(grammar.IsFormulaGood("f(V1 + V2, V3)", out errors, out tree));
                Assert.False(grammar.IsFormulaGood("f(V1, V2 + V3)", out errors, out tree));
            }
        }

        [Fact]
        public void CaretOnSecondArgumentGivesParameterIndexOne()
        {
            using (var grammar = NewGrammar())
            {
                LogMessageList errors;
                ParseTree tree;
                Assert.True(grammar.IsFormulaGood("pow(V1, V2)", out errors, out tree));
                // Caret 9 in "pow(V1, V2)" falls between the V and the 2 of V2, so the leaf found
                // is V2.
                var leaf = ParserTreeAssistent.GetNodeByCarretPos(tree.Root, null, 9);
                Assert.Equal("V2", leaf.Token.Text);
                var call = ParserTreeAssistent.GetParentNode(tree.Root, leaf);
                Assert.Equal(1, ParserTreeAssistent.GetIndexOfFuncParam(call, leaf));
                // Rebuilding the formula from the tree drops the space after the comma.
                Assert.Equal("pow(V1,V2)", ParserTreeAssistent.CombineFromTree(tree));
            }
        }

        [Fact]
        public void TelealarmSourceTextIsEmptyForNoneAndUnknownThrows()
        {
            Assert.Equal(string.Empty, TelealarmType.none.GetString());
            Assert.False(string.IsNullOrEmpty(TelealarmType.GOOSE.GetString()));
            // A value that is not a named member makes GetString throw ArgumentException.
            Assert.Throws<System.ArgumentException>(() => ((TelealarmType)99).GetString());
        }

        [Fact]
        public void EightTariffsOnlyFromVersion4512()
        {
            var tariffs = ElectricityTariff.GetElectricityTariffList((CZGVersion)"4.5.1.2");
            Assert.Equal(Enumerable.Range(0, 8), tariffs.Select(x => x.Val));
            Assert.Equal("8", tariffs.Last().Txt);
            // A later version returns the same list instance, not a copy.
            Assert.Same(tariffs, ElectricityTariff.GetElectricityTariffList((CZGVersion)"5.0.0.2"));
            Assert.Null(ElectricityTariff.GetElectricityTariffList((CZGVersion)"4.5.0.9"));
        }
    }
}
