namespace QUAREFEN.Core
{
    using System.Collections.Generic;

    /// <summary>
    /// Queue and random helpers for lists.
    /// </summary>
    public static class ListExtension
    {
        /// <summary>
        /// Removes and returns the first item; default when the list is empty.
        /// </summary>
        public static T Dequeue<T>(this IList<T> list)
        {
            if (list.Count == 0)
            {
                return default(T);
            }

            var item = list[0];
            list.RemoveAt(0);

            return item;
        }

        /// <summary>
        /// Returns a random item without removing it; default when the list is empty.
        /// </summary>
        public static T Next<T>(this IList<T> list)
        {
            if (list.Count == 0)
            {
                return default(T);
            }

            return list[Random2.Next(list.Count)];
        }

        /// <summary>
        /// Shuffles the list in place.
        /// </summary>
        public static void Unorder<T>(this IList<T> list)
        {
            for (int i = list.Count - 1; i > 0; i--)
            {
                int j = Random2.Next(i + 1);
                var item = list[i];
                list[i] = list[j];
                list[j] = item;
            }
        }
    }
}
