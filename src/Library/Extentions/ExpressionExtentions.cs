using System;
using System.Linq.Expressions;

namespace Adviser.NetStd.Library.Extentions
{
    /// <summary>
    /// Helpers on property expressions.
    /// </summary>
    public static class ExpressionExtentions
    {
        /// <summary>
        /// The dotted path of the property that the expression reads: c => c.Address.City gives
        /// "Address.City". The boxing of a value-type property is unwrapped.
        /// </summary>
        public static string GetPropertyPath<T>(this Expression<Func<T, object>> expression)
        {
            var body = expression.Body is UnaryExpression unary ? unary.Operand : expression.Body;
            var path = "";
            while (body is MemberExpression member)
            {
                path = path.Length == 0 ? member.Member.Name : member.Member.Name + "." + path;
                body = member.Expression;
            }
            return path;
        }
    }
}
