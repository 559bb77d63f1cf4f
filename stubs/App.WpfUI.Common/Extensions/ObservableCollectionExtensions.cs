// Stand-in for the shell library App.WpfUI.Common (Brimerel.MIP.UI.App.WpfUI.Common.Extensions):
// in-place sorting of an observable collection by its items' own ordering.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Brimerel.MIP.UI.App.WpfUI.Common.Extensions
{
    /// <summary>
    /// Extensions on <see cref="ObservableCollection{T}"/>.
    /// </summary>
    public static class ObservableCollectionExtensions
    {
        #region Public Methods

        /// <summary>
        /// Sorts the collection in place by the items' ordering (<see cref="System.IComparable{T}"/> or
        /// <see cref="System.IComparable"/>), moving items so that bound views follow.
        /// </summary>
        public static void Sort<T>(this ObservableCollection<T> collection)
        {
            var sorted = collection.OrderBy(item => item, Comparer<T>.Default).ToList();
            for (int i = 0; i < sorted.Count; i++)
            {
                int oldIndex = i;
                while (!ReferenceEquals(collection[oldIndex], sorted[i]))
                {
                    oldIndex++;
                }
                if (oldIndex != i)
                {
                    collection.Move(oldIndex, i);
                }
            }
        }

        #endregion
    }
}
