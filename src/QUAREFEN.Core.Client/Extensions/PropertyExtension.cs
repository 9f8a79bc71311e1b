/*
 * Turns a lambda such as () => Current into the name of the property it reads. Before returning
 * the name, it checks that the body is a direct instance property access, and throws
 * ArgumentException when it is not.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;

namespace QUAREFEN.Core.Client.Extensions
{
    [Obsolete]
    public static class PropertyExtension
    {
        public static string ExtractPropertyName<T>(this Expression<Func<T>> propertyExpression)
        {
            return ExtractMemberExpression(propertyExpression).Member.Name;
        }

        public static string ExtractPropertyName(this Expression<Action> propertyExpression)
        {
            return ExtractMemberExpression(propertyExpression).Member.Name;
        }

        private static MemberExpression ExtractMemberExpression<T>(Expression<T> propertyExpression)
        {
            if (propertyExpression == null)
            {
                throw new ArgumentNullException("propertyExpression");
            }

            // The body must be the member access itself; for example, an int property read through
            // Expression<Func<object>> is wrapped in a Convert node and is rejected here.
            if (!(propertyExpression.Body is MemberExpression memberExpression))
            {
                throw new ArgumentException("The expression is not a member access expression.", "propertyExpression");
            }

            if (!(memberExpression.Member is PropertyInfo property))
            {
                throw new ArgumentException("The member access expression does not access a property.", "propertyExpression");
            }

            // Passing true also returns non-public getters, so a property with a private getter is
            // accepted; static properties are rejected.
            var getMethod = property.GetGetMethod(true);
            if (getMethod.IsStatic)
            {
                throw new ArgumentException("The referenced property is a static property.", "propertyExpression");
            }

            return memberExpression;
        }
    }
}
