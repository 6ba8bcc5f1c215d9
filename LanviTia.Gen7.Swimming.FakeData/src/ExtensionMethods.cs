/*
 * Filters by the compiled predicate and skips a random count below the match count. If nothing
 * matches, it returns default.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace LanviTia.Gen7.Swimming.FakeData
{
    internal static class ExtensionMethods
    {
        public static T RandomElement<T>(this IEnumerable<T> q, Expression<Func<T, bool>> p, Random r)
        {
            var query = q.Where(p.Compile());
            return query.Skip(r.Next(query.Count())).FirstOrDefault();
        }
    }
}
