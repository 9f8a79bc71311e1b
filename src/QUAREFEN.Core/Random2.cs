namespace QUAREFEN.Core
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Random helpers shared by every thread. Plain static methods: extensions of the same names
    /// would make the calls on lists ambiguous with <see cref="ListExtension"/>.
    /// </summary>
    public static class Random2
    {
        private static readonly Random random = new Random();

        /// <summary>
        /// Returns a shuffled copy of the list; the list itself is left as it is.
        /// </summary>
        public static IEnumerable<T> Unorder<T>(IList<T> list)
        {
            var copy = list.ToList();
            copy.Unorder();

            return copy;
        }

        /// <summary>
        /// Removes and returns a random item; default when the list is empty.
        /// </summary>
        public static T Dequeue<T>(IList<T> list)
        {
            if (list.Count == 0)
            {
                return default(T);
            }

            int index = Next(list.Count);
            var item = list[index];
            list.RemoveAt(index);

            return item;
        }

        internal static int Next(int maxValue)
        {
            lock (random)
            {
                return random.Next(maxValue);
            }
        }
    }
}
