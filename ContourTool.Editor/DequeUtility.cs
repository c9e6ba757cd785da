/*
 * Provides static integer helpers: rounding up to a power of two, and counting a sequence cheaply
 * when it stores its count.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace ContourTool.Editor
{
    internal class DequeUtility
    {
        /// <summary>
        /// 2のべき乗の数
        /// </summary>
        public static int ClosestPowerOfTwoGreaterThan(int x)
        {
            x--;
            x |= (x >> 1);
            x |= (x >> 2);
            x |= (x >> 4);
            x |= (x >> 8);
            x |= (x >> 16);
            return x + 1;
        }

        public static int Count<TSource>(IEnumerable<TSource> source)
        {
            if (source == null)
                throw new ArgumentNullException("source");
            ICollection<TSource> genericCollection = source as ICollection<TSource>;
            if (genericCollection != null)
                return genericCollection.Count;
            ICollection collection = source as ICollection;
            if (collection != null)
                return collection.Count;
            // Only sequences without a stored count are enumerated; the checked increment throws
            // OverflowException beyond int.MaxValue items.
            int count = 0;
            using (IEnumerator<TSource> enumerator = source.GetEnumerator())
            {
                while (enumerator.MoveNext())
                    count = checked(count + 1);
            }
            return count;
        }
    }
}
