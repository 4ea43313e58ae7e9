using System;
using System.Collections.Generic;
using System.Linq;

namespace DRARITEC.Generic.Extensions
{
    /// <summary>
    /// Random picks and iteration over sequences. Randomness comes from UnityEngine.Random unless a
    /// System.Random is given.
    /// </summary>
    public static class EnumerableExtensions
    {
        /// <summary>
        /// Uniform pick; an empty sequence gives default (null for classes).
        /// </summary>
        public static T RandomElement<T>(this IEnumerable<T> source)
        {
            var list = source as IList<T> ?? source.ToList();

            return list.Count == 0 ? default(T) : list[UnityEngine.Random.Range(0, list.Count)];
        }

        /// <summary>
        /// Pick weighted by weight(element); elements of weight 0 or less are never picked. Default
        /// when nothing has a positive weight.
        /// </summary>
        public static T RandomElement<T>(this IEnumerable<T> source, Func<T, int> weight)
        {
            var list = source as IList<T> ?? source.ToList();
            var index = PickIndex(list, weight, total => UnityEngine.Random.Range(0, total));

            return index < 0 ? default(T) : list[index];
        }

        /// <summary>
        /// Index of a pick weighted by weight(element), or -1 when nothing has a positive weight.
        /// </summary>
        public static int RandomIndex<T>(this IEnumerable<T> source, Func<T, int> weight)
        {
            var list = source as IList<T> ?? source.ToList();

            return PickIndex(list, weight, total => UnityEngine.Random.Range(0, total));
        }

        /// <summary>
        /// Weighted pick with the given generator, as RandomElement(weight) does.
        /// </summary>
        public static T Element<T>(this Random random, IEnumerable<T> source, Func<T, int> weight)
        {
            var list = source as IList<T> ?? source.ToList();
            var index = PickIndex(list, weight, random.Next);

            return index < 0 ? default(T) : list[index];
        }

        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source)
            {
                action(item);
            }
        }

        /// <summary>
        /// Iterates over a copy of the pairs, so the action may change the dictionary.
        /// </summary>
        public static void ForEach<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, Action<KeyValuePair<TKey, TValue>> action)
        {
            foreach (var pair in dictionary.ToList())
            {
                action(pair);
            }
        }

        public static bool IsEmpty<T>(this IEnumerable<T> source)
        {
            return source == null || !source.Any();
        }

        public static bool IsNotEmpty<T>(this IEnumerable<T> source)
        {
            return !source.IsEmpty();
        }

        /// <summary>
        /// Draws r in [0, total) and walks the weights until their running sum passes r.
        /// </summary>
        private static int PickIndex<T>(IList<T> list, Func<T, int> weight, Func<int, int> next)
        {
            var weights = list.Select(x => Math.Max(0, weight(x))).ToList();
            var total = weights.Sum();

            if (total <= 0)
            {
                return -1;
            }

            var r = next(total);

            for (var i = 0; i < weights.Count; i++)
            {
                r -= weights[i];

                if (r < 0)
                {
                    return i;
                }
            }

            return -1;
        }
    }
}
