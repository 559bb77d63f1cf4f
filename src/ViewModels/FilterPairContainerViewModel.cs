namespace Brimerel.MIP.UI.InstrumentModule.ViewModels
{
    #region Using Directives

    using System.Collections;
    using System.Collections.Specialized;

    #endregion Using Directives

    /// <summary>
    /// Source of the filter-pair wheel's collection view: lists the items of <see cref="FilterPairs"/>
    /// (in the wheel control a placeholder followed by the wheel's pairs) and passes on their changes.
    /// </summary>
    public class FilterPairContainerViewModel : IEnumerable, INotifyCollectionChanged
    {
        #region Fields

        private IEnumerable _filterPairs;

        #endregion Fields

        #region Events

        /// <summary>
        /// Raised when the listed items change.
        /// </summary>
        public event NotifyCollectionChangedEventHandler CollectionChanged;

        #endregion Events

        #region Properties

        /// <summary>
        /// Gets or sets the listed items.
        /// </summary>
        public IEnumerable FilterPairs
        {
            get => _filterPairs;
            set
            {
                // Detach from the previous collection first, so changes to a collection that has
                // been replaced no longer raise CollectionChanged here.
                if (_filterPairs is INotifyCollectionChanged oldItems)
                {
                    oldItems.CollectionChanged -= OnFilterPairsChanged;
                }

                _filterPairs = value;
                if (_filterPairs is INotifyCollectionChanged newItems)
                {
                    newItems.CollectionChanged += OnFilterPairsChanged;
                }

                // A Reset is raised on every assignment, including null and the same instance, so
                // bound views always re-read the items.
                OnFilterPairsChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }

        #endregion Properties

        #region Public Methods

        /// <summary>
        /// Enumerates the listed items.
        /// </summary>
        /// <returns>The enumerator of <see cref="FilterPairs"/>; an empty one while it is not set.</returns>
        public IEnumerator GetEnumerator()
        {
            return (_filterPairs ?? new object[0]).GetEnumerator();
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Every source change is passed on as Reset rather than with its original arguments, so
        /// listeners re-read the whole list and never apply the source's item indexes to this list.
        /// </summary>
        private void OnFilterPairsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        #endregion Private Methods
    }
}
