/*
 * Defines, with the Irony parser library, how parameter expression text is split into statements
 * and parsed into interpreter AST nodes: binary and unary operations, assignments, and calls to a
 * fixed set of built-in names. Precedence, punctuation and transient nodes are declared after the
 * rules, so the AST holds only nodes that evaluate.
 */
using Irony.Interpreter;
using Irony.Interpreter.Ast;
using Irony.Parsing;

namespace Melrevio.CZGLib.LZG2
{
    /// <summary>
    /// Grammar of numeric parameter expressions: numbers, identifiers, + - * / ** with brackets,
    /// the built-in functions of InternalFunctionCallAstNode, and "name = value" lines before the
    /// expression, one a line. For example "siC1 = 2\nsiC1*3" evaluates to 6.
    /// </summary>
    internal class ParameterExpressionGrammar : InterpretedLanguageGrammar
    {
        /// <summary>
        /// The true argument makes the grammar case-sensitive, so only the exact spellings below
        /// count as function names.
        /// </summary>
        public ParameterExpressionGrammar() : base(true)
        {
            var number = new NumberLiteral("number");
            // Integer literals are typed as Int32 first and widen to Int64, then Double, when they
            // don't fit; for example, 3000000000 becomes Int64.
            number.DefaultIntTypes = new[] { System.TypeCode.Int32, System.TypeCode.Int64, System.TypeCode.Double };
            var identifier = new IdentifierTerminal("identifier");

            var expression = new NonTerminal("Expression");
            var term = new NonTerminal("Term");
            var parExpression = new NonTerminal("ParExpression");
            var binExpression = new NonTerminal("BinExpression", typeof(BinaryOperationNode));
            // The second argument is the name shown in parser error messages.
            var binOperator = new NonTerminal("BinOperator", "operator");
            var unExpression = new NonTerminal("UnExpression", typeof(UnaryOperationNode));
            var unOperator = new NonTerminal("UnOperator");
            var functionCall = new NonTerminal("FunctionCall", typeof(InternalFunctionCallAstNode));
            var functionName = new NonTerminal("FunctionName");
            var assignment = new NonTerminal("Assignment", typeof(AssignmentNode));
            var statement = new NonTerminal("Statement");
            var program = new NonTerminal("Program", typeof(StatementListNode));

            expression.Rule = term | unExpression | binExpression;
            term.Rule = number | parExpression | identifier | functionCall;
            parExpression.Rule = "(" + expression + ")";
            unExpression.Rule = unOperator + term;
            unOperator.Rule = ToTerm("+") | "-";
            binExpression.Rule = expression + binOperator + expression;
            binOperator.Rule = ToTerm("+") | "-" | "*" | "/" | "**";
            // The argument count is part of the syntax: one for sqrt and sqr, two for the
            // comparisons.
            functionName.Rule = ToTerm("sqrt") | "sqr";
            var comparison = new NonTerminal("ComparisonName");
            comparison.Rule = ToTerm("Less") | "LessEqual" | "Equal" | "NotEqual" | "Great" | "GreatEqual";
            functionCall.Rule = functionName + "(" + expression + ")"
                | comparison + "(" + expression + "," + expression + ")";
            assignment.Rule = identifier + "=" + expression;
            statement.Rule = assignment | expression;
            // One or more statements, separated by NewLine tokens.
            program.Rule = MakePlusRule(program, NewLine, statement);

            Root = program;
            MarkPunctuation("(", ")", ",", "=");
            // A higher number binds tighter, so "1+2*3" parses as 1+(2*3). ** is
            // right-associative, so "2**3**2" parses as 2**(3**2).
            RegisterOperators(10, "+", "-");
            RegisterOperators(20, "*", "/");
            RegisterOperators(30, Associativity.Right, "**");
            // Transient nodes are replaced by their single child. A BinaryOperationNode therefore
            // gets the operator token directly, and a call node gets the function name token.
            MarkTransient(expression, term, parExpression, binOperator, unOperator, statement, functionName, comparison);
            // NewLineBeforeEOF adds a NewLine at the end of the input, so a last line without a
            // line break still closes its statement.
            LanguageFlags = LanguageFlags.CreateAst | LanguageFlags.NewLineBeforeEOF;
        }
    }
}
