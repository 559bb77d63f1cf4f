// Stand-in for DevExpress MVVM (DevExpress.Mvvm.Native.LinqExtensions): the ForEach extension. No WPF types.
using System;
using System.Collections.Generic;

namespace DevExpress.Mvvm.Native
{
    /// <summary>
    /// LINQ helpers.
    /// </summary>
    public static class LinqExtensions
    {
        /// <summary>
        /// Calls <paramref name="action"/> for every element of <paramref name="source"/>.
        /// </summary>
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (T item in source)
            {
                action(item);
            }
        }
    }
}
