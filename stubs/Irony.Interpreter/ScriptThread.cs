// Stand-in for Irony.Interpreter (not served): the evaluation state of a script - its global
// variables and the node being evaluated.
using System.Collections.Generic;
using Irony.Interpreter.Ast;

namespace Irony.Interpreter
{
    public class ScriptThread
    {
        public AstNode CurrentNode { get; set; }
        public IDictionary<string, object> Globals { get; } = new Dictionary<string, object>();
    }
}
