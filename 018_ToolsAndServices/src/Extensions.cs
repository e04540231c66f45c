/*
 * Lets a List act as a first-in, first-out queue: Enqueue appends at the end, and Dequeue removes
 * and returns up to count items from the front. A null list is ignored by Enqueue and gives an
 * empty result from Dequeue.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ToolsAndServices
{
    public static class Extensions
    {
        public static void Enqueue<T>(this List<T> list, IEnumerable<T> data)
        {
            if (list == null)
                return;

            list.AddRange(data);
        }

        /// <summary>
        /// For [1,2,3], Dequeue(5) returns [1,2,3] and leaves the list empty.
        /// </summary>
        public static List<T> Dequeue<T>(this List<T> list, int count)
        {
            var res = list == null
                ? new List<T>()
                : list.GetRange(0, Math.Min(count, list.Count));

            if (list != null)
                list.RemoveRange(0, res.Count);

            return res;
        }
    }
}
