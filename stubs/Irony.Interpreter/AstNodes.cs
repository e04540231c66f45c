// Stand-in for Irony.Interpreter.Ast (not served): the AST nodes an arithmetic script needs -
// statement lists, assignments, binary and unary operations, identifiers and literals.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Irony.Ast;
using Irony.Parsing;

namespace Irony.Interpreter.Ast
{
    public class AstNode : IAstNodeInit
    {
        public AstNode Parent;
        public string AsString;
        public readonly List<AstNode> ChildNodes = new List<AstNode>();

        public virtual void Init(AstContext context, ParseTreeNode treeNode)
        {
            AsString = treeNode.Term == null ? GetType().Name : treeNode.Term.Name;
            treeNode.AstNode = this;
        }

        /// <summary>The AST node built for the parse node, made a child of this one.</summary>
        protected AstNode AddChild(string role, ParseTreeNode childNode)
        {
            var child = childNode.AstNode as AstNode ?? new NotSupportedNode();
            child.Parent = this;
            ChildNodes.Add(child);
            return child;
        }

        public object Evaluate(ScriptThread thread)
        {
            return DoEvaluate(thread);
        }

        protected virtual object DoEvaluate(ScriptThread thread)
        {
            throw new NotSupportedException($"{AsString} cannot be evaluated.");
        }

        public override string ToString() => AsString;
    }

    public class NotSupportedNode : AstNode
    {
    }

    /// <summary>Statements in order; the value is that of the last one.</summary>
    public class StatementListNode : AstNode
    {
        public override void Init(AstContext context, ParseTreeNode treeNode)
        {
            base.Init(context, treeNode);
            foreach (var child in treeNode.ChildNodes.Where(c => c.AstNode != null && !c.IsPunctuationOrEmptyTransient() && !(c.Term is NewLineTerminal)))
                AddChild("Statement", child);
        }

        protected override object DoEvaluate(ScriptThread thread)
        {
            object result = null;
            foreach (var child in ChildNodes)
                result = child.Evaluate(thread);
            return result;
        }
    }

    /// <summary>name = expression: stores the value in the thread's globals.</summary>
    public class AssignmentNode : AstNode
    {
        public string Target;
        public AstNode Expression;

        public override void Init(AstContext context, ParseTreeNode treeNode)
        {
            base.Init(context, treeNode);
            // Only plain assignment is modelled: the operator child is skipped, so a compound form
            // such as a += 1 would store 1, whereas Irony's node applies the operator first.
            Target = treeNode.ChildNodes[0].FindTokenAndGetText();
            Expression = AddChild("Expression", treeNode.ChildNodes[treeNode.ChildNodes.Count - 1]);
        }

        protected override object DoEvaluate(ScriptThread thread)
        {
            var value = Expression.Evaluate(thread);
            thread.Globals[Target] = value;
            return value;
        }
    }

    public class IdentifierNode : AstNode
    {
        public string Symbol;

        public override void Init(AstContext context, ParseTreeNode treeNode)
        {
            base.Init(context, treeNode);
            Symbol = treeNode.FindTokenAndGetText();
            AsString = Symbol;
        }

        protected override object DoEvaluate(ScriptThread thread)
        {
            object value;
            if (!thread.Globals.TryGetValue(Symbol, out value))
                throw new InvalidOperationException($"Variable {Symbol} is not defined.");
            return value;
        }
    }

    public class LiteralValueNode : AstNode
    {
        public object Value;

        public override void Init(AstContext context, ParseTreeNode treeNode)
        {
            base.Init(context, treeNode);
            Value = treeNode.Token.Value;
            AsString = Convert.ToString(Value, CultureInfo.InvariantCulture);
        }

        protected override object DoEvaluate(ScriptThread thread) => Value;
    }

    /// <summary>left op right over numbers (+ - * / and ** or ^ for power).</summary>
    public class BinaryOperationNode : AstNode
    {
        public AstNode Left, Right;
        public string OpSymbol;

        public override void Init(AstContext context, ParseTreeNode treeNode)
        {
            base.Init(context, treeNode);
            Left = AddChild("Arg", treeNode.ChildNodes[0]);
            OpSymbol = treeNode.ChildNodes[1].FindTokenAndGetText();
            Right = AddChild("Arg", treeNode.ChildNodes[2]);
            AsString = OpSymbol;
        }

        protected override object DoEvaluate(ScriptThread thread)
        {
            thread.CurrentNode = this;
            // Both operands always become double, so 2 + 3 gives the double 5 and non-numeric text
            // throws; Irony's runtime instead picks an operation for the operands' own types.
            var left = Convert.ToDouble(Left.Evaluate(thread), CultureInfo.InvariantCulture);
            var right = Convert.ToDouble(Right.Evaluate(thread), CultureInfo.InvariantCulture);
            thread.CurrentNode = Parent;
            switch (OpSymbol)
            {
                case "+": return left + right;
                case "-": return left - right;
                case "*": return left * right;
                case "/": return left / right;
                case "**":
                case "^": return Math.Pow(left, right);
                default: throw new NotSupportedException($"Operator {OpSymbol} is not supported.");
            }
        }
    }

    public class UnaryOperationNode : AstNode
    {
        public string OpSymbol;
        public AstNode Argument;

        public override void Init(AstContext context, ParseTreeNode treeNode)
        {
            base.Init(context, treeNode);
            OpSymbol = treeNode.ChildNodes[0].FindTokenAndGetText();
            Argument = AddChild("Arg", treeNode.ChildNodes[1]);
            AsString = OpSymbol;
        }

        protected override object DoEvaluate(ScriptThread thread)
        {
            var value = Convert.ToDouble(Argument.Evaluate(thread), CultureInfo.InvariantCulture);
            // Any operator other than minus returns the number unchanged, whereas Irony's node
            // hands the operator to its runtime.
            return OpSymbol == "-" ? -value : value;
        }
    }
}
