using System;
using System.Linq.Expressions;

namespace Zentevik.GALNENIA.SpeechExec.Core.Extensions
{
    /// <summary>
    /// Extension methods that read member names from expressions.
    /// </summary>
    public static class ExpressionExtensions
    {
        /// <summary>
        /// Gets the name of the property the expression references on the given instance's type.
        /// </summary>
        /// <typeparam name="T">The type of the instance.</typeparam>
        /// <typeparam name="TProperty">The type of the property.</typeparam>
        /// <param name="instance">The instance whose type declares the property.</param>
        /// <param name="propertyExpression">Expression referencing the property, e.g. <c>x => x.IsVisible</c>.</param>
        public static string GetPropertyName<T, TProperty>(
            this T instance,
            Expression<Func<T, TProperty>> propertyExpression)
        {
            return propertyExpression.GetPropertyName();
        }

        /// <summary>
        /// Gets the name of the member the expression references.
        /// </summary>
        /// <typeparam name="T">The type that declares the member.</typeparam>
        /// <typeparam name="TProperty">The type of the member.</typeparam>
        /// <param name="propertyExpression">Expression referencing the member, e.g. <c>x => x.IsVisible</c>.</param>
        public static string GetPropertyName<T, TProperty>(
            this Expression<Func<T, TProperty>> propertyExpression)
        {
            // A value-type member returned as object is wrapped in a conversion.
            Expression body = propertyExpression.Body;
            UnaryExpression conversion = body as UnaryExpression;
            if (conversion != null)
            {
                body = conversion.Operand;
            }

            return ((MemberExpression)body).Member.Name;
        }
    }
}
