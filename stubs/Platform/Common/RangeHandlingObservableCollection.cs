// Stand-in for the platform's common library (Brimerel.MIP.Platform.Common): the observable collections the
// filter view models keep their items in (RangeHandlingObservableCollection, SortedRangeHandlingObservableCollection)
// and the ToSortedRangeHandlingObservable extension.
namespace Brimerel.MIP.Platform.Common
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;

    /// <summary>An observable collection that can be filled from a list in one go.</summary>
    public class RangeHandlingObservableCollection<T> : ObservableCollection<T>
    {
        #region Constructors

        /// <summary>Initializes a new, empty instance.</summary>
        public RangeHandlingObservableCollection()
        {
        }

        /// <summary>Initializes a new instance holding <paramref name="items"/> in their order.</summary>
        public RangeHandlingObservableCollection(List<T> items)
            : base(items)
        {
        }

        #endregion
    }

    /// <summary>An observable collection kept in the order of a key (e.g. a filter's wheel position).</summary>
    public class SortedRangeHandlingObservableCollection<T, TKey> : RangeHandlingObservableCollection<T>
    {
        #region Fields

        private readonly Func<T, TKey> _keySelector;

        private readonly IComparer<TKey> _comparer = Comparer<TKey>.Default;

        private bool _append;

        #endregion

        #region Constructors

        /// <summary>Initializes a new, empty instance sorted by <paramref name="keySelector"/>.</summary>
        public SortedRangeHandlingObservableCollection(Func<T, TKey> keySelector)
        {
            if (keySelector == null)
            {
                throw new ArgumentNullException(nameof(keySelector));
            }

            _keySelector = keySelector;
        }

        #endregion

        #region Public Methods

        /// <summary>Adds an item at its sorted place, or at the end when <paramref name="sort"/> is false.</summary>
        public void Add(T item, bool sort)
        {
            _append = !sort;
            try
            {
                Add(item);
            }
            finally
            {
                _append = false;
            }
        }

        /// <summary>Restores the key order after keys of items changed.</summary>
        public void UpdateSort()
        {
            var sorted = this.OrderBy(_keySelector, _comparer).ToList();
            for (var i = 0; i < sorted.Count; i++)
            {
                var oldIndex = IndexOf(sorted[i]);
                if (oldIndex != i)
                {
                    Move(oldIndex, i);
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>Inserts at the sorted place when the item is added at the end.</summary>
        protected override void InsertItem(int index, T item)
        {
            if (!_append && index == Count)
            {
                var key = _keySelector(item);
                index = 0;
                while (index < Count && _comparer.Compare(_keySelector(this[index]), key) <= 0)
                {
                    index++;
                }
            }

            base.InsertItem(index, item);
        }

        #endregion
    }

    /// <summary>Extensions creating the range-handling collections.</summary>
    public static class RangeHandlingCollectionExtensions
    {
        /// <summary>Creates a <see cref="SortedRangeHandlingObservableCollection{T,TKey}"/> holding <paramref name="source"/>.</summary>
        public static SortedRangeHandlingObservableCollection<T, TKey> ToSortedRangeHandlingObservable<T, TKey>(this IEnumerable<T> source, Func<T, TKey> keySelector)
        {
            var collection = new SortedRangeHandlingObservableCollection<T, TKey>(keySelector);
            foreach (var item in source)
            {
                collection.Add(item);
            }

            return collection;
        }
    }
}
