// Stand-in for the platform's binding helpers (Brimerel.MIP.Platform.Binding): reads member names from
// lambda expressions for the property-change helpers of Brimerel.MIP.Platform.Common.
namespace Brimerel.MIP.Platform.Binding
{
    using System;
    using System.Linq.Expressions;

    /// <summary>Reads the member a lambda expression points at.</summary>
    public static class ExpressionHelper
    {
        #region Public Methods

        /// <summary>Gets the name of the member accessed by the body of <paramref name="expression"/> (e.g. <c>() => Name</c>).</summary>
        public static string GetMemberName(LambdaExpression expression)
        {
            if (expression == null)
            {
                throw new ArgumentNullException(nameof(expression));
            }

            var body = expression.Body;
            var unary = body as UnaryExpression;
            if (unary != null)
            {
                body = unary.Operand;
            }

            var member = body as MemberExpression;
            if (member == null)
            {
                throw new ArgumentException("The expression does not access a member.", nameof(expression));
            }

            return member.Member.Name;
        }

        #endregion
    }
}
