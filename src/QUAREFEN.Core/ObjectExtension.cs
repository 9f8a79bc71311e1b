namespace QUAREFEN.Core
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// General extensions for objects and sequences.
    /// </summary>
    public static class ObjectExtension
    {
        /// <summary>
        /// Runs the action for each item, in order.
        /// </summary>
        public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (var item in items)
            {
                action(item);
            }
        }

        /// <summary>
        /// Casts the value; throws InvalidCastException when it is of another type.
        /// </summary>
        public static T CastTo<T>(this object value)
        {
            return (T)value;
        }

        /// <summary>
        /// Returns null instead of throwing when the value is of another type.
        /// </summary>
        public static T CastSafeTo<T>(this object value) where T : class
        {
            return value as T;
        }

        /// <summary>
        /// Returns a sequence holding only the value.
        /// </summary>
        public static IEnumerable<T> Yield<T>(this T value)
        {
            yield return value;
        }

        /// <summary>
        /// Copies the sequence into a read-only list; null gives an empty list.
        /// </summary>
        public static IReadOnlyList<T> ToReadOnlyList<T>(this IEnumerable<T> items)
        {
            return (items ?? Enumerable.Empty<T>()).ToList().AsReadOnly();
        }
    }
}
