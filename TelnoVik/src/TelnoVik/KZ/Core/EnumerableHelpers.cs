/*
 * Adds a List-style ForEach to any sequence, running the action on each item in order.
 */
using System;
using System.Collections.Generic;

namespace TelnoVik.KZ.Core
{
    public static class EnumerableHelpers
    {
        public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (var item in items)
                action(item);
        }
    }
}
