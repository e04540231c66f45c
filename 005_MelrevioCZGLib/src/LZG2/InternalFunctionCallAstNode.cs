/*
 * Evaluates a call to one of a fixed set of built-in numeric functions in an Irony expression
 * tree. Init takes the function name from the first child's token and registers every later child
 * as an argument node. DoEvaluate evaluates the arguments in order, converts each result to double
 * and looks up a handler by that name in a table that each node builds for itself. The comparison
 * entries return 1 for true and 0 for false.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using Irony.Ast;
using Irony.Interpreter;
using Irony.Interpreter.Ast;
using Irony.Parsing;

#endregion

namespace Melrevio.CZGLib.LZG2
{
	internal class InternalFunctionCallAstNode : AstNode
	{
		private Dictionary<string, Func<IList<double>, double>> _opHandlers;

		public InternalFunctionCallAstNode()
		{
			#region SpecialMathFunctions
			// Each handler reads its arguments by position: the sqrt and sqr entries read args[0]
			// and the comparison entries read args[0] and args[1]. The call must supply at least
			// that many arguments.
			_opHandlers = new Dictionary<string, Func<IList<double>, double>>
			{
				{ "sqrt", (args) => Math.Sqrt(args[0]) },
				{ "sqr", (args) => args[0] * args[0] },
				{ "LessEqual", (args) => args[0] <= args[1] ? 1 : 0 },
				{ "Equal", (args) => args[0] == args[1] ? 1 : 0 },
				{ "NotEqual", (args) => args[0] != args[1] ? 1 : 0 },
				{ "Less", (args) => args[0] < args[1] ? 1 : 0 },
				{ "Great", (args) => args[0] > args[1] ? 1 : 0 },
				{ "GreatEqual", (args) => args[0] >= args[1] ? 1 : 0 }
			};
			#endregion
		}



		public string Op;
		public IList<AstNode> Arguments;

		public override void Init(AstContext context, ParseTreeNode treeNode)
		{
			base.Init(context, treeNode);
			Op = treeNode.ChildNodes[0].FindTokenAndGetText();
			AsString = Op;
			Arguments = treeNode.ChildNodes.Skip(1)
				.Select(item => AddChild("Arg", item))
				.ToArray();
		}

		protected override object DoEvaluate(ScriptThread thread)
		{
			thread.CurrentNode = this;
			var items = new object[Arguments.Count];
			for (var i = 0; i < Arguments.Count; i++)
				items[i] = Arguments[i].Evaluate(thread);
			var doubles = items.Select(item => Convert.ToDouble(item))
				.ToArray();
			// The name is looked up with exact, case-sensitive string keys, so "less" does not
			// match "Less". On this path the method throws before CurrentNode is set back to
			// Parent.
			if (!_opHandlers.ContainsKey(Op)) throw new ArgumentException("Unknown spec-function.");
			thread.CurrentNode = Parent;
			return _opHandlers[Op](doubles);
		}

	}
}
