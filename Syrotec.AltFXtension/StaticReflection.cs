// Part of Syrotec.AltFXtension, the maker's own library, written from its callers.
using System;
using System.Linq.Expressions;

namespace Syrotec.AltFXtension
{
    /// <summary>
    /// Member names taken from lambdas (x => x.Property), so that renaming a member breaks the build.
    /// </summary>
    public static class StaticReflection
    {
        public static string GetMemberName<T>(Expression<Func<T, object>> expression)
        {
            return GetMemberName(expression.Body);
        }

        public static string GetMemberName<T, TValue>(Expression<Func<T, TValue>> expression)
        {
            return GetMemberName(expression.Body);
        }

        public static string GetMemberName<T, TValue>(this T instance, Expression<Func<T, TValue>> expression)
        {
            return GetMemberName(expression.Body);
        }

        internal static string GetMemberName(Expression expression)
        {
            switch (expression)
            {
                case null:
                    throw new ArgumentNullException(nameof(expression));
                case MemberExpression member:
                    return member.Member.Name;
                case MethodCallExpression call:
                    return call.Method.Name;
                case UnaryExpression unary:
                    // Value-type members come wrapped in a Convert to object.
                    return GetMemberName(unary.Operand);
                case LambdaExpression lambda:
                    return GetMemberName(lambda.Body);
                default:
                    throw new ArgumentException("Not a member access: " + expression, nameof(expression));
            }
        }
    }

    /// <summary>
    /// Short form of StaticReflection.GetMemberName: GetMemberName.Of((Item x) => x.Title) gives "Title".
    /// </summary>
    public static class GetMemberName
    {
        public static string Of<T>(Expression<Func<T, object>> expression)
        {
            return StaticReflection.GetMemberName(expression.Body);
        }

        public static string Of<T, TValue>(Expression<Func<T, TValue>> expression)
        {
            return StaticReflection.GetMemberName(expression.Body);
        }
    }
}
