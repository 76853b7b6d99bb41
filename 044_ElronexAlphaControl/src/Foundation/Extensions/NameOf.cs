/*
 * Returns the member name selected by a lambda: p => p.Age gives Age.
 */
using System;
using System.Linq.Expressions;

namespace Elronex.AlphaControl.Foundation.Extensions
{
    public class NameOf<T>
    {
        public static string Property<TProp>(Expression<Func<T, TProp>> expression)
        {
            var body = expression.Body as MemberExpression;

            // A method call or other non-member body throws, while p => p.A.B gives B.
            if (body == null)
            {
                throw new ArgumentException("'expression' should be a member expression");
            }

            return body.Member.Name;
        }
    }
}
