using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralvorix.Service.Utilities.ELinq
{
    public static class EnumerableExtensions
    {
        /// <summary>
        /// True for null as well as for a sequence without elements.
        /// </summary>
        public static bool IsNullOrEmpty<T>(this IEnumerable<T> source)
        {
            return source == null || !source.Any();
        }

        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source)
            {
                action(item);
            }
        }

        /// <summary>
        /// The first element, or the exception that exceptionFactory makes when there is none.
        /// </summary>
        public static T FirstOrThrow<T>(this IEnumerable<T> source, Func<Exception> exceptionFactory)
        {
            foreach (var item in source)
            {
                return item;
            }

            throw exceptionFactory();
        }
    }
}
