using System;
using System.Linq;
using System.Text;
using Irony.Parsing;

namespace Melrevio.CZGLib.CZG2.Measurings
{
    /// <summary>
    /// Ассистент парсера
    /// </summary>
    public class ParserTreeAssistent
    {
        /// <summary>
        /// Возвращает ParseTreeNode соответсвующий позиции курсора
        /// </summary>
        /// <param name="node"></param>
        /// <param name="pos"></param>
        /// <returns></returns>
        public static ParseTreeNode GetNodeByCarretPos(ParseTreeNode node, ParseTreeNode parentNode, int pos)
        {
            // Returns the first leaf, in depth-first order, whose span holds the caret, with both
            // ends inclusive. A caret at 5 therefore matches a token spanning 3..5 as well as the
            // one starting at 5, and the earlier leaf wins. Comma leaves are skipped so that the
            // caret lands on an argument. The parentNode parameter is only passed down the
            // recursion and is never read.
            if (node == null) return null;
            if (((pos >= node.Span.EndPosition - node.Span.Length) && (pos <= node.Span.EndPosition)) && !node.ChildNodes.Any() && (node.Token != null && node.Token.Text != ","))
                return node;
            foreach (var e in node.ChildNodes)
            {
                var result = GetNodeByCarretPos(e, node, pos);
                if (result != null)
                    return result;
            }
            return null;
        }
        
        /// <summary>
        /// Возвращает ParseTreeNode родителя для заданного
        /// </summary>
        /// <param name="root"></param>
        /// <param name="node"></param>
        /// <returns></returns>
        public static ParseTreeNode GetParentNode(ParseTreeNode root, ParseTreeNode node)
        {
            // A depth-first search that returns the node whose direct child equals the given one.
            // It returns null when the node is the root itself or is not in the tree.
            if (node == null || !root.ChildNodes.Any()) return null;
            foreach (var e in root.ChildNodes)
            {
                if (e.Equals(node))
                {
                    return root;
                }
                var res = GetParentNode(e, node);
                if (res != null) return res;
            }
            return null;
        }
                
        /// <summary>
        /// Возвращает ParseTreeNode соответсвующий токену
        /// </summary>
        /// <param name="root"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        public static ParseTreeNode GetNodeByToken(ParseTreeNode root, Token token)
        {
            // Despite the name, this returns the parent of the child whose token equals the given
            // one, not that child. Leaves without tokens are skipped by the null check.
            if (token == null || !root.ChildNodes.Any()) return null;
            foreach (var e in root.ChildNodes)
            {
                if (e.Token != null && e.Token.Equals(token))
                {
                    return root;
                }
                var res = GetNodeByToken(e, token);
                if (res != null) return res;
            }
            return null;
        }

        /// <summary>
        /// Сцепляет токены из дерева и возвращает строку для последующей обрабтоки
        /// </summary>
        /// <param name="tree"></param>
        /// <returns></returns>
        public static string CombineFromTree(ParseTree tree)
        {
            // A null tree gives an empty string. Tokens are joined with no separator, so
            // whitespace between them in the source text is lost.
            if (tree == null) return string.Empty;            
            StringBuilder sb = new StringBuilder(string.Empty);            
            foreach (var token in tree.Tokens)            
                sb.Append(token.Text.ToCharArray());                        
            return sb.ToString();
        }

        /// <summary>
        /// Возвращает индекс параметра в списке параметров функции
        /// </summary>		
        /// <param name="root"></param>
        /// <param name="node"></param>
        /// <returns></returns>
        public static int GetIndexOfFuncParam(ParseTreeNode root, ParseTreeNode node)
        {
            // Child 0 is taken to be the function name, so the first argument gets index 0. A node
            // that is not a child gives -2 (IndexOf gives -1, minus 1). A root with fewer than 2
            // children gives -1.
            return ((root == null) || (node == null) || (root.ChildNodes.Count < 2)) ? -1 :
                     (root.ChildNodes).IndexOf(node) - 1;
        }
    }
}
