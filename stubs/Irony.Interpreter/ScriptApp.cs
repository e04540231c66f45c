// Stand-in for Irony.Interpreter (not served): a script host that parses a script with the
// grammar's parser, builds the AST the grammar's terms name and evaluates it on one thread.
// The value of the script (its last statement) is written to the output buffer.
using System;
using System.Globalization;
using System.Text;
using Irony.Ast;
using Irony.Interpreter.Ast;
using Irony.Parsing;

namespace Irony.Interpreter
{
    /// <summary>Grammar whose scripts ScriptApp can run: its terms create AST nodes.</summary>
    public class InterpretedLanguageGrammar : Grammar
    {
        public InterpretedLanguageGrammar(bool caseSensitive) : base(caseSensitive)
        {
            LanguageFlags = LanguageFlags.CreateAst;
        }

        public override void BuildAst(LanguageData language, ParseTree parseTree)
        {
            var context = new AstContext(language)
            {
                DefaultNodeType = typeof(NotSupportedNode),
                DefaultLiteralNodeType = typeof(LiteralValueNode),
                DefaultIdentifierNodeType = typeof(IdentifierNode)
            };
            new AstBuilder(context).BuildAst(parseTree);
        }
    }

    /// <summary>Raised when a script does not parse or fails while it runs.</summary>
    public class ScriptException : Exception
    {
        public ScriptException(string message, Exception inner = null) : base(message, inner) { }
    }

    public class ScriptApp
    {
        private readonly StringBuilder _output = new StringBuilder();
        private readonly Parser _parser;
        private readonly LanguageData _language;
        private readonly ScriptThread _thread = new ScriptThread();

        public ScriptApp(LanguageData language)
        {
            _language = language;
            _parser = new Parser(language);
        }

        public void ClearOutputBuffer() => _output.Clear();

        public string GetOutput() => _output.ToString();

        private void WriteLine(string text) => _output.AppendLine(text);

        /// <summary>Runs the script; its value is returned and written to the output.</summary>
        public object Evaluate(string script)
        {
            var tree = _parser.Parse(script);
            if (tree.HasErrors())
                throw new ScriptException(tree.ParserMessages.Count > 0 ? tree.ParserMessages[0].Message : "Syntax error.");
            if (!(tree.Root.AstNode is AstNode))
                _language.Grammar.BuildAst(_language, tree);
            var root = tree.Root.AstNode as AstNode;
            if (root == null)
                throw new ScriptException("The grammar builds no AST for this script.");
            object result;
            try
            {
                result = root.Evaluate(_thread);
            }
            catch (ScriptException) { throw; }
            catch (Exception ex)
            {
                throw new ScriptException(ex.Message, ex);
            }
            if (result != null)
                WriteLine(Convert.ToString(result, _language.Grammar.DefaultCulture ?? CultureInfo.InvariantCulture));
            return result;
        }
    }
}
