/*
 * Adds LINQ-style extension helpers over any IEnumerable<T>, each walking the sequence at most
 * once, in order.
 */
namespace Pokemon
{
    using System;
    using System.Collections.Generic;

    public static class EnumerableExtension
    {
        /// <summary>
        /// On a List&lt;T&gt;, the instance method List.ForEach is chosen instead, because instance
        /// methods win over extensions.
        /// </summary>
        public static void ForEach<T>(this IEnumerable<T> collection, Action<T> action)
        {
            foreach (T item in collection)
            {
                action(item);
            }
        }

        public static void ForSpecification<T>(this IEnumerable<T> collection, Action<T> action, Predicate<T> filter)
        {
            foreach (T item in collection)
            {
                if (filter(item))
                {
                    action(item);
                }
            }
        }

        /// <summary>
        /// Returns the zero-based position of the first match under object.Equals, or -1 if none,
        /// and stops enumerating at the match.
        /// </summary>
        public static int IndexOf<T>(this IEnumerable<T> collection, T item)
        {
            int i = 0;
            foreach (var t in collection)
            {
                if (object.Equals(t, item))
                {
                    return i;
                }
                i++;
            }

            return -1;
        }
    }
}
