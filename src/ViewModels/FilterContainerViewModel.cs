/*
 * Shows an instrument's filter wheels as slot positions laid around a 360-degree circle, and lets
 * the user add, edit, remove and select single filters or, for pair-based instruments,
 * excitation/emission filter pairs and emission-only lumino filters with scaling factors. The
 * first constructor builds only filters and positions; the second also takes a FilterPairContainer
 * and fills FilterPairs and LuminoFilters. Each command handler changes the domain containers and
 * the view-model collections together, then publishes OpenModalDialogEvent with a close handler.
 * The pending-work fields (_addedFilter, _editFilter, _editFilterCopy, _addedFilterPair,
 * _editFilterPairCopy) carry state from a command to its close handler, which commits or rolls
 * back and clears them. Virtual hooks and events let derived classes and owners react to edits.
 */
namespace Brimerel.MIP.UI.InstrumentModule.ViewModels
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;

    using DevExpress.Mvvm.Native;

    using GongSolutions.Wpf.DragDrop;

    using Microsoft.Practices.Prism.Events;

    using Brimerel.MIP.Platform.Common;
    using Brimerel.MIP.Platform.Domain;
    using Brimerel.MIP.UI.App.WpfUI.Common;
    using Brimerel.MIP.UI.App.WpfUI.Common.Commands;
    using Brimerel.MIP.UI.App.WpfUI.Common.Events;
    using Brimerel.MIP.UI.App.WpfUI.Common.Validations;
    using Brimerel.MIP.UI.InstrumentModule.Resources;
    using InstrumentModule = Brimerel.MIP.UI.InstrumentModule.Resources.InstrumentModule;

    #endregion Using Directives

    /// <summary>
    /// Filter container view model class.
    /// </summary>
    public class FilterContainerViewModel : ViewModelBase, IDropTarget
    {
        #region Fields

        /// <summary>The read-only filter container.</summary>
        private readonly IList<FilterContainer> _filterContainers;

        /// <summary>The instrument capability type.</summary>
        private readonly IInsturmentCapability _instrumentCapability;

        /// <summary>
        /// Not null-checked by either constructor; GetBeamType is its only user here and falls back
        /// to a default result when it is null.
        /// </summary>
        private readonly IInstrumentFacade _instrumentFacade;

        /// <summary>
        /// Passed to the facade by GetBeamType; a null, empty or whitespace value makes GetBeamType
        /// return its fallback instead.
        /// </summary>
        private readonly string _serialNumber;

        /// <summary>
        /// Technology list read from the capability at construction and exposed through
        /// FilterTechnologies.
        /// </summary>
        private readonly ObservableCollection<FilterTechnologyTypes> _filterTechnologies;

        /// <summary>
        /// Used by every add and edit command to publish OpenModalDialogEvent, which opens the
        /// dialog bound to the pending view model.
        /// </summary>
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// Null when built by the first constructor; IsOnlySingleFilters and
        /// IsMultipleFilterContainers test it for null, and UpdateFilterPairContainers replaces it.
        /// </summary>
        private FilterPairContainer _filterPairContainer;

        /// <summary>
        /// The filter created by AddFilter and still waiting for its dialog; AddClosed either keeps
        /// it or removes it, then clears this field, and Dispose disposes it if it is still set.
        /// </summary>
        private FilterViewModel _addedFilter;

        /// <summary>
        /// Wraps a copy of the filter being edited and serves as the dialog's data context; on OK,
        /// EditClosed swaps it in for _editFilter everywhere.
        /// </summary>
        private FilterViewModel _editFilterCopy;

        /// <summary>
        /// The live filter view model under edit; EditClosed finds its position by it and removes
        /// it from Filters on OK, and clears it after both outcomes.
        /// </summary>
        private FilterViewModel _editFilter;

        /// <summary>
        /// The pair or lumino filter created by AddFilterPair; AddFilterPairClosed keeps it on OK
        /// or removes it from the collections and the container on cancel.
        /// </summary>
        private FilterPairViewModel _addedFilterPair;

        /// <summary>
        /// Wraps a copy of the selected pair or lumino filter for the scaling-factor dialog;
        /// EditScalingFactorsClosed swaps it in on OK and clears it after both outcomes.
        /// </summary>
        private FilterPairViewModel _editFilterPairCopy;

        /// <summary>
        /// Controls the wheel layout in the constructors and every visibility flag; derived classes
        /// may change it through the protected setter.
        /// </summary>
        private InstrumentType _instrumentType;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="FilterContainerViewModel" /> class.
        /// </summary>
        /// <param name="eventAggregator">The event aggregator.</param>
        /// <param name="filterContainers">The filter container.</param>
        /// <param name="instrumentCapability">The instrument capability.</param>
        /// <param name="instrumentType">The instrument type.</param>
        /// <param name="viewId">The view id.</param>
        /// <exception cref="System.ArgumentNullException">
        /// filterContainer
        /// or
        /// instrumentCapability
        /// or
        /// eventAggregator
        /// </exception>
        /// <exception cref="System.ArgumentException">Invalid instrument type.;instrumentType</exception>
        public FilterContainerViewModel(
             IEventAggregator eventAggregator,
             IList<FilterContainer> filterContainers,
             IInsturmentCapability instrumentCapability,
             IInstrumentFacade instrumentFacade,
             string serialNumber,
             InstrumentType instrumentType,
             Guid viewId)
            : base(viewId)
        {
            // The checks run before any field is set; after a failed check the instance is never
            // returned to the caller.
            if (filterContainers == null)
            {
                throw new ArgumentNullException("filterContainer");
            }

            if (instrumentCapability == null)
            {
                throw new ArgumentNullException(nameof(instrumentCapability));
            }

            // MultiSkanGo is the only instrument type that either constructor rejects.
            if (instrumentType == InstrumentType.MultiSkanGo)
            {
                throw new ArgumentException("Invalid instrument type.", nameof(instrumentType));
            }

            if (eventAggregator == null)
            {
                throw new ArgumentNullException(nameof(eventAggregator));
            }

            _eventAggregator = eventAggregator;

            _filterContainers = filterContainers;

            _instrumentCapability = instrumentCapability;

            _instrumentFacade = instrumentFacade;

            _serialNumber = serialNumber;

            _instrumentType = instrumentType;

            // These ranges are read once. AllowedWavelengthRange is the general range, and Add and
            // Edit overwrite it with the emission or excitation range when there is more than one
            // container.
            AllowedBandwidthRange = instrumentCapability.GetFilterBandwidthRange();
            AllowedWavelengthRange = instrumentCapability.GetFilterWavelengthRange();
            AllowedEmissionWavelengthRange = instrumentCapability.GetFilterWavelengthRange(FilterContainerType.Emission);
            AllowedExcitationWavelengthRange = instrumentCapability.GetFilterWavelengthRange(FilterContainerType.Excitation);
            MaximumNameLength = instrumentCapability.GetFilterNameMaximumLength();
            NameValidationRegexp = instrumentCapability.GetInstrumentStringValidationRegexp();
            // This constructor creates no RevalidateCommand or EditScalingFactorCommand; those
            // exist only with the pair constructor.
            AddCommand = new RelayCommand(Add, CanAdd);
            EditCommand = new RelayCommand(Edit, CanEdit);
            RemoveCommand = new RelayCommand(Remove, CanRemove);
            SelectFilterCommand = new RelayCommand(SelectFilter, CanSelectFilter);
            // Filters is sorted by Position. The flag passed to its Add method is true only when
            // there is at most one container.
            Filters = new SortedRangeHandlingObservableCollection<FilterViewModel, int>(f => f.Position);
            FilterPositions = new ObservableCollection<FilterPositionViewModel>();
            ShowApplyButton = true;
            // Positions stay editable in the filter-only mode; Edit copies this value onto each
            // edit copy.
            IsPositionReadOnly = false;
            _filterTechnologies = instrumentCapability.GetFilterTechnologies().ToObservable();
            if (_filterContainers != null)
            {
                OldFilterContainers = _filterContainers.Copy();
                foreach (var filterContainer in filterContainers)
                {
                    // step is the angle in degrees between neighbouring slots, found with integer
                    // division. MultiSkanFc, Fluoroskan and the excitation wheels of FluoroskanFL
                    // and Luminoskan share the full circle among the slots only; other wheels
                    // leave room for two extra positions. For example, 8 slots give 45 degrees
                    // alone or 36 with the extra room, and 7 slots with room give 40. A NumSlots
                    // of zero throws DivideByZeroException.
                    int step = 0;
                    if (instrumentType == InstrumentType.MultiSkanFc
                        || instrumentType == InstrumentType.Fluoroskan
                        || (filterContainer.Type == FilterContainerType.Excitation
                        && (instrumentType == InstrumentType.FluoroskanFL || instrumentType == InstrumentType.Luminoskan)))
                    {
                        step = 360 / filterContainer.NumSlots;
                    }
                    else
                    {
                        step = 360 / (filterContainer.NumSlots + 2);
                    }

                    // Varioskan Flash and Lux wheels start at 18 degrees; all other types start at
                    // 0.
                    int degree = instrumentType == InstrumentType.VarioskanFlash || instrumentType == InstrumentType.VarioskanLux ? 18 : 0;
                    // For the remaining types a blank position takes the starting angle before
                    // slot 1. Trace for a Varioskan emission wheel with 8 slots: blank at 18,
                    // slots 1 to 8 at 54 through 306, then black at 342.
                    if (instrumentType != InstrumentType.MultiSkanFc
                        && instrumentType != InstrumentType.Fluoroskan
                        && instrumentType != InstrumentType.FluoroskanFL
                        && instrumentType != InstrumentType.Luminoskan)
                    {
                        var blank = new BlankFilterPositionViewModel(degree, this, filterContainer.Type, viewId);
                        FilterPositions.Add(blank);
                        degree += step;
                    }

                    // Keyed by Position, so two filters at the same position make ToDictionary
                    // throw ArgumentException. Filters whose Position lies outside 1..NumSlots get
                    // no view model.
                    var filterDict = filterContainer.Filters.ToDictionary(f => f.Position);
                    // Every slot gets a position view model, filled or empty, and the angle
                    // advances for each one, so empty slots keep their place on the circle.
                    foreach (var i in Enumerable.Range(1, filterContainer.NumSlots))
                    {
                        FilterPositionViewModel positionViewModel;
                        if (filterDict.ContainsKey(i))
                        {
                            var filterViewModel = new FilterViewModel(filterDict[i], this, viewId);
                            filterViewModel.FilterContainerType = filterContainer.Type;
                            positionViewModel = new FilterPositionViewModel(i, degree, filterViewModel, this, filterContainer.Type, viewId);
                            Filters.Add(filterViewModel, filterContainers.Count <= 1);
                        }
                        else
                        {
                            positionViewModel = new FilterPositionViewModel(i, degree, this, filterContainer.Type, viewId);
                        }

                        FilterPositions.Add(positionViewModel);
                        degree += step;
                    }

                    // FluoroskanFL and Luminoskan emission wheels get their blank position after
                    // the last slot rather than before slot 1.
                    if (filterContainer.Type == FilterContainerType.Emission)
                    {
                        if (instrumentType == InstrumentType.FluoroskanFL || instrumentType == InstrumentType.Luminoskan)
                        {
                            var blank = new BlankFilterPositionViewModel(degree, this, filterContainer.Type, viewId);
                            FilterPositions.Add(blank);
                            degree += step;
                        }
                    }

                    // Each emission wheel except MultiSkanFc and Fluoroskan ends with a black
                    // position at the angle that follows the last placed entry.
                    if (filterContainer.Type == FilterContainerType.Emission
                    && instrumentType != InstrumentType.MultiSkanFc
                    && instrumentType != InstrumentType.Fluoroskan
                    && instrumentType != InstrumentType.MultiSkanFc
                    && instrumentType != InstrumentType.Fluoroskan)
                    {
                        var black = new BlackFilterPositionViewModel(degree, this, filterContainer.Type, viewId);
                        FilterPositions.Add(black);
                    }
                }

                // Picks the first entry of Filters; with several containers the SelectedFilter
                // setter also copies it into SelectedExFilter or SelectedEmFilter.
                if (Filters.Count > 0)
                {
                    SelectedFilter = Filters.FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FilterContainerViewModel" /> class.
        /// </summary>
        /// <param name="eventAggregator">The event aggregator.</param>
        /// <param name="filterContainers">The filter container.</param>
        /// <param name="filterPairContainer">The filter pair container.</param>
        /// <param name="instrumentCapability">The instrument capability.</param>
        /// <param name="instrumentType">The instrument type.</param>
        /// <param name="viewId">The view id.</param>
        /// <exception cref="System.ArgumentNullException">
        ///  filterPairContainer
        /// or
        /// instrumentCapability
        /// or
        /// eventAggregator
        /// </exception>
        /// <exception cref="System.ArgumentException">Invalid instrument type.;instrumentType</exception>
        public FilterContainerViewModel(
            IEventAggregator eventAggregator,
            IList<FilterContainer> filterContainers,
            FilterPairContainer filterPairContainer,
            IInsturmentCapability instrumentCapability,
            IInstrumentFacade instrumentFacade,
            string serialNumber,
            InstrumentType instrumentType,
            Guid viewId)
            : base(viewId)
        {
            // filterPairContainer is required here, but filterContainers is not checked; its
            // emission container is read later to size the lumino list.
            if (filterPairContainer == null)
            {
                throw new ArgumentNullException(nameof(filterPairContainer));
            }

            if (instrumentCapability == null)
            {
                throw new ArgumentNullException(nameof(instrumentCapability));
            }

            if (instrumentType == InstrumentType.MultiSkanGo)
            {
                throw new ArgumentException("Invalid instrument type.", nameof(instrumentType));
            }

            if (eventAggregator == null)
            {
                throw new ArgumentNullException(nameof(eventAggregator));
            }

            _eventAggregator = eventAggregator;
            _filterContainers = filterContainers;
            _filterPairContainer = filterPairContainer;
            _instrumentFacade = instrumentFacade;
            _serialNumber = serialNumber;
            _instrumentCapability = instrumentCapability;
            _instrumentType = instrumentType;
            // Only the emission and excitation ranges are set here. The general wavelength range,
            // bandwidth range, name length and name pattern are left unset by this constructor.
            AllowedEmissionWavelengthRange = instrumentCapability.GetFilterWavelengthRange(FilterContainerType.Emission);
            AllowedExcitationWavelengthRange = instrumentCapability.GetFilterWavelengthRange(FilterContainerType.Excitation);
            AllowedScalingFactorRange = instrumentCapability.GetScalingFactorRange();
            // The number of decimals the scaling factor may have comes from the range minimum
            // through GetNumberOfDigits.
            AllowedScalingFactorDecimalCount = AllowedScalingFactorRange.Min.GetNumberOfDigits();

            // EditCommand is not created in this mode; scaling factors are edited through
            // EditScalingFactorCommand instead.
            AddCommand = new RelayCommand(Add, CanAdd);
            RevalidateCommand = new RelayCommand(Revalidate, CanRevalidate);
            EditScalingFactorCommand = new RelayCommand(EditScalingFactor, CanEditScalingFactor);
            RemoveCommand = new RelayCommand(Remove, CanRemove);
            SelectFilterCommand = new RelayCommand(SelectFilter, CanSelectFilter);
            FilterPositions = new ObservableCollection<FilterPositionViewModel>();
            FilterPairs = new RangeHandlingObservableCollection<FilterPairViewModel>();
            // Lumino filters are kept sorted by emission position.
            LuminoFilters = new SortedRangeHandlingObservableCollection<FilterPairViewModel, int>(f => f.EmPosition);
            Filters = new SortedRangeHandlingObservableCollection<FilterViewModel, int>(f => f.Position);

            ShowApplyButton = true;
            // In pair mode, filters opened for editing get a read-only position.
            IsPositionReadOnly = true;

            _filterTechnologies = instrumentCapability.GetFilterTechnologies().ToObservable();

            if (_filterPairContainer != null)
            {
                OldFilterPairContainer = _filterPairContainer.Copy();

                // A full pair has both wavelengths set. Entries with only one wavelength set, or
                // none, are handled by the lumino query below or not shown at all.
                foreach (var filterPair in
                    filterPairContainer.FilterPairs.Where(
                        f => f.ExcitationWavelength != 0 && f.EmissionWavelength != 0)
                        .OrderBy(x => x.ExcitationPosition)
                        .ThenBy(x => x.EmissionPosition))
                {
                    var filterPairViewModel = new FilterPairViewModel(filterPair, this, viewId);
                    FilterPairs.Add(filterPairViewModel);
                    // After each addition the collection is replaced with a copy sorted by
                    // ExPosition and then EmPosition, so FilterPairs ends in that order whatever
                    // the source order was.
                    FilterPairs = new RangeHandlingObservableCollection<FilterPairViewModel>(FilterPairs.OrderBy(x => x.ExPosition).ThenBy(x => x.EmPosition).ToList());
                }

                // Lumino entries have no excitation wavelength and either an emission wavelength
                // or the empty placeholder at LUMINOFILTEREMPTYPOSITION. They are keyed by
                // EmissionPosition, so a duplicate emission position throws.
                var lumFilters = filterPairContainer.FilterPairs.Where(f => f.ExcitationWavelength == 0 && (f.EmissionWavelength != 0 || (f.EmissionPosition == FilterPairViewModel.LUMINOFILTEREMPTYPOSITION && f.EmissionWavelength == 0))).ToDictionary(f => f.EmissionPosition);
                // Checks emission positions 1 through NumSlots+1 of the first emission container,
                // one beyond the slot count. Lumino entries keyed outside that range are not
                // loaded, and a missing emission container makes First throw.
                foreach (var emPos in Enumerable.Range(1, filterContainers.First(x => x.Type == FilterContainerType.Emission).NumSlots + 1))
                {
                    if (lumFilters.ContainsKey(emPos))
                    {
                        var lumFilter = new FilterPairViewModel(lumFilters[emPos], this, viewId) { FilterContainerType = FilterContainerType.Emission };
                        LuminoFilters.Add(lumFilter);
                    }
                }
            }

            if (_filterContainers != null)
            {
                OldFilterContainers = _filterContainers.Copy();
                foreach (var filterContainer in filterContainers)
                {
                    int step = 0;
                    if (instrumentType == InstrumentType.MultiSkanFc
                        || instrumentType == InstrumentType.Fluoroskan
                        || (filterContainer.Type == FilterContainerType.Excitation
                        && (instrumentType == InstrumentType.FluoroskanFL || instrumentType == InstrumentType.Luminoskan)))
                    {
                        step = 360 / filterContainer.NumSlots;
                    }
                    else
                    {
                        step = 360 / (filterContainer.NumSlots + 2);
                    }

                    int degree = instrumentType == InstrumentType.VarioskanFlash || instrumentType == InstrumentType.VarioskanLux ? 18 : 0;
                    // Zero-wavelength filters are skipped, and only the first distinct wavelength
                    // at each position is kept. For example, if position 2 holds filters at 485
                    // and then 520, only the 485 filter gets a view model, so a shared filter used
                    // by several pairs appears once.
                    var filters = filterContainer.Filters.Where(x => x.Wavelength != 0).Select(x => new { x.Position, x.Wavelength }).Distinct().ToList();
                    var filterDict = new Dictionary<int, Filter>();
                    foreach (var item in filters)
                    {
                        if (!filterDict.ContainsKey(item.Position))
                        {
                            filterDict.Add(item.Position, filterContainer.Filters.First(x => x.Position == item.Position && x.Wavelength == item.Wavelength));
                        }
                    }

                    foreach (var i in Enumerable.Range(1, filterContainer.NumSlots))
                    {
                        FilterPositionViewModel positionViewModel;
                        if (filterDict.ContainsKey(i))
                        {
                            var filterViewModel = new FilterViewModel(filterDict[i], this, viewId);
                            filterViewModel.FilterContainerType = filterContainer.Type;
                            positionViewModel = new FilterPositionViewModel(i, degree, filterViewModel, this, filterContainer.Type, viewId);
                            Filters.Add(filterViewModel, filterContainers.Count <= 1);
                        }
                        else
                        {
                            positionViewModel = new FilterPositionViewModel(i, degree, this, filterContainer.Type, viewId);
                        }

                        FilterPositions.Add(positionViewModel);
                        degree += step;
                    }

                    if (filterContainer.Type == FilterContainerType.Emission)
                    {
                        if (instrumentType == InstrumentType.FluoroskanFL || instrumentType == InstrumentType.Luminoskan)
                        {
                            var blank = new BlankFilterPositionViewModel(degree, this, filterContainer.Type, viewId);
                            FilterPositions.Add(blank);
                            degree += step;
                        }
                    }

                    if (filterContainer.Type == FilterContainerType.Emission
                    && instrumentType != InstrumentType.MultiSkanFc
                    && instrumentType != InstrumentType.Fluoroskan
                    && instrumentType != InstrumentType.MultiSkanFc
                    && instrumentType != InstrumentType.Fluoroskan)
                    {
                        var black = new BlackFilterPositionViewModel(degree, this, filterContainer.Type, viewId);
                        FilterPositions.Add(black);
                    }
                }

                if (Filters.Count > 0)
                {
                    SelectedFilter = Filters.FirstOrDefault();
                }

                // The initial selections are made only when filter containers were given; the
                // SelectedFilterPair setter sends entries with ExPosition 0 to
                // SelectedLuminoFilter.
                if (FilterPairs.Any())
                {
                    SelectedFilterPair = FilterPairs.FirstOrDefault();
                }

                if (LuminoFilters.Any())
                {
                    SelectedLuminoFilter = LuminoFilters.FirstOrDefault();
                }
            }
        }

#endregion Constructors

        #region Events

        /// <summary>
        /// A filter to change was notified.
        /// </summary>
        public event EventHandler FiltersChanged;

        /// <summary>
        /// Raised by NotifyFilterPairsChanged, which Remove calls after a successful pair removal
        /// and Revalidate calls after dropping a snapshot entry.
        /// </summary>
        public event EventHandler FilterPairsChanged;

        /// <summary>
        /// Raised only through NotifyScalingFactorsChanged, with the positions, both factors and a
        /// timestamp.
        /// </summary>
        public event EventHandler<ScalingFactorChangedEvent> ScalingFactorsChanged;

        /// <summary>
        /// Raised through NotifyFilterPositionCommandRequested with the slot number.
        /// </summary>
        public event EventHandler<FilterPositionCommandEvent> FilterPositionCommandRequested;

        #endregion Events

        #region Properties

        /// <summary>
        /// Read by every visibility flag and by IsFilterPairs, which routes all commands between
        /// the single-filter and pair branches.
        /// </summary>
        public InstrumentType InstrumentType { get => _instrumentType; protected set => _instrumentType = value; }

        /// <summary>
        /// Gets or sets the add button command.
        /// </summary>
        public ICommand AddCommand { get => Get<ICommand>(); private set => Set(value); }

        /// <summary>
        /// Created only by the pair constructor; it removes the selected entry from the old
        /// snapshot.
        /// </summary>
        public ICommand RevalidateCommand { get => Get<ICommand>(); private set => Set(value); }

        /// <summary>
        /// Created only by the pair constructor; it opens the scaling-factor dialog on a copy of
        /// the selected pair or lumino filter.
        /// </summary>
        public ICommand EditScalingFactorCommand { get => Get<ICommand>(); private set => Set(value); }

        /// <summary>
        /// Gets or sets the edit button command.
        /// </summary>
        public ICommand EditCommand { get => Get<ICommand>(); private set => Set(value); }

        /// <summary>
        /// Gets or sets the remove button command.
        /// </summary>
        public ICommand RemoveCommand { get => Get<ICommand>(); private set => Set(value); }

        /// <summary>
        /// Accepts a FilterViewModel or a FilterPairViewModel depending on IsFilterPairs.
        /// </summary>
        public ICommand SelectFilterCommand { get => Get<ICommand>(); private set => Set(value); }

        /// <summary>
        /// The public setter lets Add and Edit point it at the emission or excitation range before
        /// their dialogs open.
        /// </summary>
        public Range<int> AllowedWavelengthRange { get => Get<Range<int>>(); set => Set(value); }

        public Range<int> AllowedEmissionWavelengthRange { get => Get<Range<int>>(); private set => Set(value); }

        public Range<int> AllowedExcitationWavelengthRange { get => Get<Range<int>>(); private set => Set(value); }

        public Range<int> AllowedBandwidthRange { get => Get<Range<int>>(); private set => Set(value); }

        /// <summary>
        /// Set only by the pair constructor; its minimum also decides
        /// AllowedScalingFactorDecimalCount.
        /// </summary>
        public Range<decimal> AllowedScalingFactorRange { get => Get<Range<decimal>>(); private set => Set(value); }

        public int AllowedScalingFactorDecimalCount { get => Get<int>(); private set => Set(value); }

        /// <summary>
        /// Gets or sets the maximum length of the name.
        /// </summary>
        public int MaximumNameLength { get => Get<int>(); private set => Set(value); }

        /// <summary>
        /// Gets or sets the name validation RegExp.
        /// </summary>
        public string NameValidationRegexp { get => Get<string>(); private set => Set(value); }

        public IInsturmentCapability InstrumentCapability => _instrumentCapability;

        public IInstrumentFacade InstrumentFacade => _instrumentFacade;

        public string SerialNumber => _serialNumber;

        /// <summary>
        /// Each read builds a new list sorted by Name in descending order, and every containerIndex
        /// used by the commands indexes that order, not the constructor's. Returns an empty list
        /// when no containers were given. Adding to the returned list leaves the stored list
        /// unchanged, but changes to a container's Filters reach the stored container.
        /// </summary>
        public IList<FilterContainer> FilterContainers
        {
            get
            {
                if (_filterContainers == null)
                {
                    return new List<FilterContainer>();
                }

                return _filterContainers.OrderByDescending(x => x.Name).ToList();
            }
        }

        /// <summary>
        /// The first container in constructor order, not name order; it throws if the list is
        /// empty.
        /// </summary>
        public FilterContainer FilterContainer => _filterContainers.First();

        public FilterPairContainer FilterPairContainer => _filterPairContainer;

        public IList<FilterContainer> OldFilterContainers { get; internal set; }

        /// <summary>
        /// Set at construction and by UpdateFilterPairContainers. Revalidate removes entries from
        /// it, and EditScalingFactorsClosed replaces entries with their edited copies.
        /// </summary>
        public FilterPairContainer OldFilterPairContainer { get; private set; }

        /// <summary>
        /// The setter also raises change notification for DroppableFilterPositions, because that
        /// list is derived from this one.
        /// </summary>
        public IList<FilterPositionViewModel> FilterPositions
        {
            get => Get<IList<FilterPositionViewModel>>();
            private set
            {
                Set(value);
                OnPropertyChanged(() => DroppableFilterPositions);
            }
        }

        /// <summary>
        /// With more than one container, returns two new lists, excitation first and emission
        /// second. Otherwise it returns a single list holding FilterPositions itself.
        /// </summary>
        public IList<IList<FilterPositionViewModel>> FilterPositionsList
        {
            get
            {
                if (_filterContainers != null && _filterContainers.Count > 1)
                {
                    return new List<IList<FilterPositionViewModel>>
                           {
                               FilterPositions.Where(x => x.FilterContainerType == FilterContainerType.Excitation).ToList(),
                               FilterPositions.Where(x => x.FilterContainerType == FilterContainerType.Emission).ToList()
                           };
                }

                return new List<IList<FilterPositionViewModel>> { FilterPositions };
            }
        }

        /// <summary>
        /// Leaves out every position whose Position is 0; the result is a new list built on each
        /// read.
        /// </summary>
        public IList<FilterPositionViewModel> DroppableFilterPositions
        {
            get
            {
                if (FilterPositions == null || !FilterPositions.Any())
                {
                    return new List<FilterPositionViewModel>();
                }

                return FilterPositions.Where(p => p.Position != 0).ToList();
            }
        }

        /// <summary>
        /// Splits the droppable positions the same way as FilterPositionsList, excitation first and
        /// emission second.
        /// </summary>
        public IList<IList<FilterPositionViewModel>> DroppableFilterPositionsList
        {
            get
            {
                if (_filterContainers.Count > 1)
                {
                    return new List<IList<FilterPositionViewModel>>
                           {
                               DroppableFilterPositions.Where(x => x.FilterContainerType == FilterContainerType.Excitation).ToList(),
                               DroppableFilterPositions.Where(x => x.FilterContainerType == FilterContainerType.Emission).ToList()
                           };
                }

                return new List<IList<FilterPositionViewModel>> { DroppableFilterPositions };
            }
        }

        /// <summary>
        /// Gets the filters.
        /// </summary>
        public SortedRangeHandlingObservableCollection<FilterViewModel, int> Filters { get => Get<SortedRangeHandlingObservableCollection<FilterViewModel, int>>(); private set => Set(value); }

        /// <summary>
        /// Gets the Filters list.
        /// </summary>
        /// <value>The Filters list.</value>
        public virtual IList<SortedRangeHandlingObservableCollection<FilterViewModel, int>> FiltersList
        {
            get
            {
                if (_filterContainers != null && _filterContainers.Count > 1)
                {
                    return new List<SortedRangeHandlingObservableCollection<FilterViewModel, int>>
                           {
                               Filters.Where(x => x.FilterContainerType == FilterContainerType.Excitation).ToSortedRangeHandlingObservable(x => x.Position),
                               Filters.Where(x => x.FilterContainerType == FilterContainerType.Emission).ToSortedRangeHandlingObservable(x => x.Position)
                           };
                }

                return new List<SortedRangeHandlingObservableCollection<FilterViewModel, int>> { Filters };
            }
        }

        /// <summary>
        /// Gets or sets the filterpairs.
        /// </summary>
        public RangeHandlingObservableCollection<FilterPairViewModel> FilterPairs
        {
            // Replaced with a new sorted collection by the pair constructor, AddFilterPair,
            // UpdateFilterPairContainers and EditScalingFactorsClosed, so bindings must follow
            // property change and not a single collection instance.
            get => Get<RangeHandlingObservableCollection<FilterPairViewModel>>();
            set => Set(value);
        }

        public SortedRangeHandlingObservableCollection<FilterPairViewModel, int> LuminoFilters { get => Get<SortedRangeHandlingObservableCollection<FilterPairViewModel, int>>(); private set => Set(value); }

        /// <summary>
        /// Gets or sets the selected filter.
        /// </summary>
        /// <value>The selected filter.</value>
        public FilterViewModel SelectedFilter
        {
            get => Get<FilterViewModel>();
            set
            {
                Set(value);
                if (value != null && _filterContainers.Count > 1)
                {
                    if (value.FilterContainerType == FilterContainerType.Emission)
                    {
                        SelectedEmFilter = value;
                    }
                    else
                    {
                        SelectedExFilter = value;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the selected filterpair.
        /// </summary>
        /// <value>The selected filterpair.</value>
        public FilterPairViewModel SelectedFilterPair
        {
            get => Get<FilterPairViewModel>();
            set
            {
                if (value != null && value.ExPosition == 0)
                {
                    SelectedLuminoFilter = value;
                }
                else
                {
                    Set(value);
                }
            }
        }

        /// <summary>
        /// Set to the new pair by AddFilterPair and to the selected entry's pair by Revalidate.
        /// </summary>
        public FilterPair FilterPairToValidate { get => Get<FilterPair>(); set => Set(value); }

        public FilterPairViewModel SelectedLuminoFilter { get => Get<FilterPairViewModel>(); set => Set(value); }

        public FilterViewModel SelectedExFilter { get => Get<FilterViewModel>(); set => Set(value); }

        public FilterViewModel SelectedEmFilter { get => Get<FilterViewModel>(); set => Set(value); }

        public IList<FilterTechnologyTypes> FilterTechnologies => _filterTechnologies;

        public bool BandwidthVisible => InstrumentType == InstrumentType.VarioskanLux;

        public bool NameVisible => InstrumentType != InstrumentType.Fluoroskan && InstrumentType != InstrumentType.FluoroskanFL && InstrumentType != InstrumentType.Luminoskan;

        /// <summary>
        /// Depends on FilterContainerType, which EditScalingFactor sets to Excitation only for full
        /// pairs.
        /// </summary>
        public bool ExcitationPositionVisible => FilterContainerType == FilterContainerType.Excitation && !OnlyLuminoFiltersVisible;

        public bool FilterPairsVisible => FilterPairs != null && (InstrumentType == InstrumentType.Fluoroskan || InstrumentType == InstrumentType.FluoroskanFL);

        public bool LuminoFiltersVisible => LuminoFilters != null && LuminoFilters.Any();

        /// <summary>
        /// True for every type except Fluoroskan and FluoroskanFL, Luminoskan included. When true,
        /// the pair commands use the lumino branch whatever parameter they get.
        /// </summary>
        public bool OnlyLuminoFiltersVisible => InstrumentType != InstrumentType.Fluoroskan && InstrumentType != InstrumentType.FluoroskanFL;

        public bool FilterTechnologiesVisible => false;

        public bool ShowApplyButton { get => Get<bool>(); set => Set(value); }

        /// <summary>
        /// Depends only on the instrument type, not on which constructor was used, so a pair-type
        /// instrument built with the first constructor still takes the pair branches.
        /// </summary>
        public bool IsFilterPairs => InstrumentType == InstrumentType.Fluoroskan || InstrumentType == InstrumentType.FluoroskanFL || InstrumentType == InstrumentType.Luminoskan;

        public bool IsNotFilterPairs => !IsFilterPairs;

        /// <summary>
        /// True when no pair container exists or when it holds no pairs.
        /// </summary>
        public bool IsOnlySingleFilters => _filterPairContainer == null || _filterPairContainer.FilterPairs.Count <= 0;

        public bool IsMultipleFilterContainers => _filterPairContainer != null;

        /// <summary>
        /// Set by Edit from the edited filter and by EditScalingFactor before the dialog opens, so
        /// dialog bindings can read which wheel is meant.
        /// </summary>
        public FilterContainerType FilterContainerType { get => Get<FilterContainerType>(); set => Set(value); }

        /// <summary>
        ///  Force the filter to remove, without confirming with User.
        /// </summary>
        public bool ForceFilterRemove { get; set; }

        /// <summary>
        /// Copied onto each edit copy in Edit; the first constructor sets it to false and the pair
        /// constructor to true.
        /// </summary>
        public bool IsPositionReadOnly { get; set; }

        #endregion Properties

        #region Public Methods

        /// <summary>
        /// Sets the effect to None for every drag, so the view accepts no drop.
        /// </summary>
        public void DragOver(IDropInfo dropInfo)
        {
            dropInfo.Effects = DragDropEffects.None;
        }

        public void Drop(IDropInfo dropInfo)
        {
        }

        public virtual void OnFilterPositionStepperReady(bool success)
        {
        }

        /// <summary>
        /// Item1 tells whether the facade gave an answer. When no serial number or facade is
        /// present the result is (false, Large), which lets Revalidate go ahead without the
        /// small-beam error.
        /// </summary>
        public Tuple<bool, BeamType> GetBeamType()
        {
            if (!string.IsNullOrWhiteSpace(SerialNumber) && InstrumentFacade != null)
            {
                return InstrumentFacade.GetBeamType(SerialNumber);
            }

            return new Tuple<bool, BeamType>(false, BeamType.Large);
        }

        /// <summary>
        /// The new container and a fresh snapshot replace the old ones, then factors and dates are
        /// copied onto view models that already exist. Lumino entries are matched by emission
        /// position only, and ScalingFactorSmall is not copied for them. Full pairs must have all
        /// four values non-zero and match on both positions. Incoming pairs with no matching view
        /// model are not added.
        /// </summary>
        public void UpdateFilterPairContainers(FilterPairContainer updatedFilterPairContainer)
        {
            OldFilterPairContainer = updatedFilterPairContainer.Copy();
            _filterPairContainer = updatedFilterPairContainer;
            foreach (var pair in updatedFilterPairContainer.FilterPairs)
            {
                if (pair.ExcitationPosition == 0 && pair.ExcitationWavelength == 0)
                {
                    var filter = LuminoFilters.FirstOrDefault(x => x.EmPosition == pair.EmissionPosition);
                    if (filter != null)
                    {
                        filter.ScalingFactorNormal = pair.ScalingFactorNormal;
                        // The installation date is copied only when it is later than DATETIME_MIN,
                        // so an unset date keeps the current one.
                        if (pair.InstallationDate > PlatformCommonConst.DATETIME_MIN)
                        {
                            filter.InstallationDate = pair.InstallationDate;
                        }
                    }
                }
                else if (pair.ExcitationPosition != 0 && pair.EmissionPosition != 0 && pair.ExcitationWavelength != 0 && pair.EmissionWavelength != 0)
                {
                    var filterPair = FilterPairs.FirstOrDefault(x => x.EmPosition == pair.EmissionPosition && x.ExPosition == pair.ExcitationPosition);
                    if (filterPair != null)
                    {
                        filterPair.ScalingFactorNormal = pair.ScalingFactorNormal;
                        filterPair.ScalingFactorSmall = pair.ScalingFactorSmall;
                        if (pair.InstallationDate > PlatformCommonConst.DATETIME_MIN)
                        {
                            filterPair.InstallationDate = pair.InstallationDate;
                        }
                    }
                }
            }

            // Replaced with a sorted copy so the list stays ordered by ExPosition and then
            // EmPosition.
            FilterPairs = new RangeHandlingObservableCollection<FilterPairViewModel>(FilterPairs.OrderBy(x => x.ExPosition).ThenBy(x => x.EmPosition).ToList());
        }

        /// <summary>
        /// Casts with as and returns what the protected overload returns: false when the pair is
        /// not found or the user declines.
        /// </summary>
        public bool RemoveFilterPair(object param)
        {
            var filterPair = param as FilterPairViewModel;
            return RemoveFilterPair(filterPair);
        }

        /// <summary>
        /// The delegate is copied to a local before the null test, so an unsubscribe between the
        /// test and the call cannot null it.
        /// </summary>
        public void NotifyScalingFactorsChanged(uint exPosition, uint emPosition, decimal scalingFactorNormal, decimal scalingFactorSmall, DateTime timeStamp)
        {
            var handler = ScalingFactorsChanged;
            if (handler != null)
            {
                handler(this, new ScalingFactorChangedEvent(exPosition, emPosition, scalingFactorNormal, scalingFactorSmall, timeStamp));
            }
        }

        public void NotifyFilterPairsChanged()
        {
            if (FilterPairsChanged != null)
            {
                FilterPairsChanged(this, EventArgs.Empty);
            }
        }

        #endregion Public Methods

        #region Methods

        internal virtual void AddFilter(int position, int containerIndex = 0)
        {
            // The limit is checked against the container model picked by name order, before any
            // position check.
            if (FilterContainers[containerIndex].Filters.Count >= 8)
            {
                // maximum 8 filters are allowed.
                return;
            }

            // The add is dropped if no position view model exists for that slot on that wheel, as
            // when GetDefaultPosition returned -1, or if the slot already holds a filter.
            var positionMissing = FilterPositions.All(p => p.Position != position || p.FilterContainerType != FilterContainers[containerIndex].Type);
            var containsPosition = FilterPositions.Any(p => p.Position == position && p.FilterContainerType == FilterContainers[containerIndex].Type && p.Filters.Any());
            if (positionMissing || containsPosition)
            {
                return;
            }

            var defaultBandwidth = _instrumentCapability.GetFilterDefaultBandwidth();
            var defaultWavelength = _instrumentCapability.GetFilterDefaultWavelength();
            var filterTechnology = _instrumentCapability.GetDefaultFilterTechnology();

            // Defaults come from the capability; the installation date is the current local time.
            var defaultFilter = new Filter
            {
                Id = Guid.NewGuid(),
                Name = "New filter",
                Bandwidth = defaultBandwidth,
                Position = position,
                Wavelength = defaultWavelength,
                InstallationDate = DateTime.Now.ToLocalTime()
            };

            // The new filter goes into the container model, Filters and the slot's position view
            // model before the dialog opens, so the dialog edits a live entry and AddClosed must
            // undo all three on cancel.
            FilterContainers[containerIndex].Filters.Add(defaultFilter);
            var filter = new FilterViewModel(defaultFilter, this, ViewId, true);
            Filters.Add(filter, _filterContainers.Count <= 1);

            FilterPositions.Single(p => p.Position == position && p.FilterContainerType == FilterContainers[containerIndex].Type).Filters.Add(filter);

            ((RelayCommand)AddCommand).RaiseCanExecuteChanged();
            // AddClosed reads this field to find the filter it must keep or remove.
            _addedFilter = filter;
            var dialogParameter = new DialogEventParamater
                    {
                        Title = InstrumentModule.AddNewFilter,
                        ViewId = ViewId,
                        ModuleType = typeof(UI.InstrumentModule.InstrumentModule),
                        DataContextViewModel = filter,
                        CloseHandler = AddClosed,
                        SizeToContent = true
                    };

            // The dialog result comes back through AddClosed.
            _eventAggregator.GetEvent<OpenModalDialogEvent>().Publish(dialogParameter);
        }

        /// <summary>
        /// Requires _filterPairContainer, which only the pair constructor sets. containerIndex 0
        /// builds a full pair, 1 builds a lumino filter, and any other value leaves positions,
        /// wavelengths and factors at their defaults. The position argument does not decide the
        /// slot; free positions are searched below.
        /// </summary>
        internal virtual void AddFilterPair(int position, int containerIndex = 0)
        {
            var defaultWavelength = _instrumentCapability.GetFilterDefaultWavelength();

            var defaultFilterPair = new FilterPair
            {
                Id = Guid.NewGuid(),
                Name = "New filter pair",
                InstallationDate = DateTime.Now.ToLocalTime()
            };

            if (containerIndex == 0)
            {
                int defaultExPosition = 1;
                int defaultEmPosition = 1;
                // Picks the first excitation position not used by any full pair among
                // 1..NumSlots-1 of the pair container, or keeps 1 if all are used. For example,
                // with 8 slots and pairs at ex 1 and 2, it picks 3.
                for (int i = 1; i < _filterPairContainer.NumSlots; i++)
                {
                    if (FilterPairs.All(x => x.ExPosition != i))
                    {
                        defaultExPosition = i;
                        break;
                    }
                }

                // The emission search covers 1..NumSlots-3 only; with 8 slots that is 1 to 5, and
                // if all of them are used the position stays 1.
                for (int i = 1; i < _filterPairContainer.NumSlots - 2; i++)
                {
                    if (FilterPairs.All(x => x.EmPosition != i))
                    {
                        defaultEmPosition = i;
                        break;
                    }
                }

                defaultFilterPair.ExcitationPosition = defaultExPosition;
                defaultFilterPair.ExcitationWavelength = defaultWavelength;
                defaultFilterPair.EmissionPosition = defaultEmPosition;
                defaultFilterPair.EmissionWavelength = defaultWavelength;
                defaultFilterPair.ScalingFactorNormal = 1;
                defaultFilterPair.ScalingFactorSmall = 1;
            }
            else if (containerIndex == 1)
            {
                int defaultEmPosition = 1;
                // Lumino filters search LuminoFilters for the first free emission position in the
                // same 1..NumSlots-3 range.
                for (int i = 1; i < _filterPairContainer.NumSlots - 2; i++)
                {
                    if (LuminoFilters.All(x => x.EmPosition != i))
                    {
                        defaultEmPosition = i;
                        break;
                    }
                }

                // Lumino filters have no excitation side and start with a small-beam factor of 0
                // instead of 1.
                defaultFilterPair.ExcitationPosition = 0;
                defaultFilterPair.ExcitationWavelength = 0;
                defaultFilterPair.EmissionPosition = defaultEmPosition;
                defaultFilterPair.EmissionWavelength = defaultWavelength;
                defaultFilterPair.ScalingFactorNormal = 1;
                defaultFilterPair.ScalingFactorSmall = 0;
            }

            // As with AddFilter, the pair enters the container and the visible list before the
            // dialog, and AddFilterPairClosed removes it on cancel.
            _filterPairContainer.FilterPairs.Add(defaultFilterPair);
            var filterPair = new FilterPairViewModel(defaultFilterPair, this, ViewId, true);
            FilterPairToValidate = defaultFilterPair;
            if (containerIndex == 1)
            {
                LuminoFilters.Add(filterPair);
            }
            else
            {
                FilterPairs.Add(filterPair);
                // Replaced with a sorted copy so the new pair appears in ExPosition then
                // EmPosition order.
                FilterPairs = new RangeHandlingObservableCollection<FilterPairViewModel>(FilterPairs.OrderBy(x => x.ExPosition).ThenBy(x => x.EmPosition).ToList());
            }

            ((RelayCommand)AddCommand).RaiseCanExecuteChanged();
            _addedFilterPair = filterPair;
            var dialogParameter = new DialogEventParamater
            {
                Title = InstrumentModule.AddNewFilterPair,
                ViewId = ViewId,
                ModuleType = typeof(UI.InstrumentModule.InstrumentModule),
                DataContextViewModel = filterPair,
                CloseHandler = AddFilterPairClosed,
                SizeToContent = true
            };

            _eventAggregator.GetEvent<OpenModalDialogEvent>().Publish(dialogParameter);
        }

        /// <summary>
        /// Counts up from 1 while slots are filled and returns the first gap. For example, filters
        /// at 1, 2 and 4 give 3, and 8 filled slots out of 8 give 9, which is returned as -1. A
        /// duplicate Position in the model makes ToDictionary throw.
        /// </summary>
        protected int GetDefaultPosition(int containerIndex = 0)
        {
            var defaultPosition = 1;
            var filterDict = FilterContainers[containerIndex].Filters.ToDictionary(f => f.Position);

            foreach (var i in Enumerable.Range(1, FilterContainers[containerIndex].NumSlots))
            {
                if (!filterDict.ContainsKey(i))
                {
                    break;
                }

                defaultPosition++;
            }

            if (defaultPosition > FilterContainers[containerIndex].NumSlots)
            {
                return -1;
            }

            return defaultPosition;
        }

        /// <summary>
        /// The _disposed guard keeps the child disposal to a single run, and base.Dispose is called
        /// in every case. Pending add and edit view models are disposed and cleared along with the
        /// collections.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    Filters.ForEach(f => f.Dispose());
                    FilterPositions.ForEach(p => p.Dispose());

                    if (FilterPairs != null)
                    {
                        FilterPairs.ForEach(y => y.Dispose());
                    }

                    if (_addedFilter != null)
                    {
                        _addedFilter.Dispose();
                        _addedFilter = null;
                    }

                    if (_addedFilterPair != null)
                    {
                        _addedFilterPair.Dispose();
                        _addedFilterPair = null;
                    }

                    if (_editFilterCopy != null)
                    {
                        _editFilterCopy.Dispose();
                        _editFilterCopy = null;
                    }

                    if (_editFilterPairCopy != null)
                    {
                        _editFilterPairCopy.Dispose();
                        _editFilterPairCopy = null;
                    }

                    if (_editFilter != null)
                    {
                        _editFilter.Dispose();
                        _editFilter = null;
                    }
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Removes the filter.
        /// </summary>
        /// <param name="filter">The filter.</param>
        /// <param name="containerIndex">The filter container index.</param>
        protected virtual void RemoveFilter(FilterViewModel filter, int containerIndex)
        {
            if (Filters.All(f => f.Filter.Id != filter.Filter.Id))
            {
                ValidationHelper.ShowMessageBox(
                    InstrumentModule.FilterNotExistValidationMessage,
                    InstrumentModule.RemoveFilter,
                    MessageBoxButton.OK,
                    MessageBoxImage.Exclamation);
                return;
            }

            if (!ForceFilterRemove)
            {
                var result = ValidationHelper.ShowMessageBoxQuestion(
                    InstrumentModule.FilterDeleteMessage,
                    InstrumentModule.FilterDeleteTitle,
                    MessageBoxButton.YesNo,
                    MessageBoxImage.None);
                if (result == MessageBoxResult.No)
                {
                    return;
                }
            }

            FilterContainers[containerIndex].Filters.Remove(filter.Filter);
            Filters.Remove(filter);
            FilterPositions.Single(p => p.Position == filter.Position && p.FilterContainerType == FilterContainers[containerIndex].Type).Filters.Remove(filter);
            ((RelayCommand)AddCommand).RaiseCanExecuteChanged();
        }

        /// <summary>
        /// The domain pair must match on both positions and both wavelengths. The confirmation text
        /// differs for lumino filters (ExPosition 0). The matching emission Filter entity is
        /// removed from the emission container model before the branches run, and First throws if
        /// no matching emission view model exists.
        /// </summary>
        protected virtual bool RemoveFilterPair(FilterPairViewModel filterPair)
        {
            if (!_filterPairContainer.FilterPairs.Any(f => f.ExcitationPosition == filterPair.ExPosition
                                                && f.ExcitationWavelength == filterPair.ExWavelength
                                                && f.EmissionPosition == filterPair.EmPosition
                                                && f.EmissionWavelength == filterPair.EmWavelength))
            {
                ValidationHelper.ShowMessageBox(
                    InstrumentModule.FilterNotExistValidationMessage,
                    InstrumentModule.RemoveFilter,
                    MessageBoxButton.OK,
                    MessageBoxImage.Exclamation);
                return false;
            }

            if (!ForceFilterRemove)
            {
                var result = ValidationHelper.ShowMessageBoxQuestion(
                    filterPair.ExPosition != 0 ? InstrumentModule.FilterPairDeleteMessage : InstrumentModule.FilterDeleteMessage,
                    InstrumentModule.FilterDeleteTitle,
                    MessageBoxButton.YesNo,
                    MessageBoxImage.None);
                if (result == MessageBoxResult.No)
                {
                    return false;
                }
            }

            var emFilter = Filters.First(x => x.FilterContainerType == FilterContainerType.Emission && x.Position == filterPair.EmPosition && x.Wavelength == filterPair.EmWavelength);
            _filterContainers.First(x => x.Type == FilterContainerType.Emission).Filters.Remove(emFilter.Filter);
            _filterPairContainer.FilterPairs.Remove(filterPair.FilterPair);

            // For a full pair, the excitation Filter entity leaves the container model, but its
            // view model stays while another pair still uses the same excitation position and
            // wavelength. For example, removing Ex1 485/Em2 520 keeps the Ex1 view model if Ex1
            // 485/Em3 590 remains.
            if (filterPair.ExPosition != 0 && filterPair.ExWavelength != 0)
            {
                var exFilter = Filters.First(
                    x => x.FilterContainerType == FilterContainerType.Excitation && x.Position == filterPair.ExPosition && x.Wavelength == filterPair.ExWavelength);
                _filterContainers.First(x => x.Type == FilterContainerType.Excitation).Filters.Remove(exFilter.Filter);

                FilterPairs.Remove(filterPair);
                if (!FilterPairs.Any(x => x.ExPosition == exFilter.Position && x.ExWavelength == exFilter.Wavelength))
                {
                    Filters.Remove(exFilter);
                    FilterPositions.Single(
                        p => p.Position == exFilter.Position
                        && p.FilterContainerType == FilterContainerType.Excitation)
                        .Filters.Remove(exFilter);
                }

                // Clearing the selection makes CanRevalidate, CanEditScalingFactor and CanRemove
                // fail for index 0 until another pair is chosen.
                SelectedFilterPair = null;
            }
            else if (LuminoFilters.Any(x => x.EmPosition == filterPair.EmPosition))
            {
                // After a lumino removal the first remaining lumino filter is selected, so the
                // lumino commands stay usable.
                LuminoFilters.Remove(filterPair);
                if (LuminoFilters.Any())
                {
                    SelectedLuminoFilter = LuminoFilters.First();
                }
            }

            // The emission view model and its slot entry are removed only when no lumino filter
            // and no full pair still use that emission position and wavelength and the slot
            // actually holds filters.
            if (LuminoFilters.All(x => x.EmPosition != filterPair.EmPosition)
            && !FilterPairs.Any(x => x.EmPosition == emFilter.Position && x.EmWavelength == emFilter.Wavelength)
            && FilterPositions.Any(x => x.Position == filterPair.EmPosition && x.FilterContainerType == FilterContainerType.Emission && x.Filters != null && x.Filters.Count > 0))
            {
                Filters.Remove(emFilter);
                FilterPositions.Single(p => p.Position == emFilter.Position && p.FilterContainerType == FilterContainerType.Emission).Filters.Remove(emFilter);
            }

            ((RelayCommand)AddCommand).RaiseCanExecuteChanged();
            return true;
        }

        protected void NotifyFiltersChanged()
        {
            if (FiltersChanged != null)
            {
                FiltersChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Wraps the slot number in a FilterPositionCommandEvent for subscribers.
        /// </summary>
        protected void NotifyFilterPositionCommandRequested(int position)
        {
            if (FilterPositionCommandRequested != null)
            {
                FilterPositionCommandRequested(this, new FilterPositionCommandEvent(position));
            }
        }

        /// <summary>
        /// Called by EditClosed only after the dialog returns OK.
        /// </summary>
        protected virtual void OnFilterEdited()
        {
        }

        /// <summary>
        /// Not called anywhere in this class.
        /// </summary>
        protected virtual void OnFilterPairEdited()
        {
        }

        /// <summary>
        /// Called by EditScalingFactorsClosed on OK with the edited copy's positions, both factors
        /// and installation date.
        /// </summary>
        protected virtual void OnScalingFactorsEdited(uint exPosition, uint emPosition, decimal scalingFactorNormal, decimal scalingFactorSmall, DateTime timeStamp)
        {
        }

        /// <summary>
        /// The parameter is a container index; Convert.ToInt32 accepts a boxed number or a numeric
        /// string such as "1" from XAML.
        /// </summary>
        private void Add(object param)
        {
            if (IsFilterPairs)
            {
                // In pair mode index 1 adds a lumino filter and index 0, the value used for a null
                // parameter, adds a full pair.
                var containerIndex = param != null ? Convert.ToInt32(param) : 0;
                AddFilterPair(1, containerIndex);
            }
            else
            {
                // With a valid index, the limit of 8 applies per container type; without a
                // parameter, or with an index too large, it applies to all filters together.
                if (param != null && Convert.ToInt32(param) < _filterContainers.Count())
                {
                    var container = FilterContainers[param != null ? Convert.ToInt32(param) : 0];
                    if (Filters.Count(x => x.FilterContainerType == container.Type)
                        >= 8)
                    {
                        // maximum 8 filters are allowed.
                        return;
                    }
                }
                else
                {
                    if (Filters.Count >= 8)
                    {
                        // maximum 8 filters are allowed.
                        return;
                    }
                }

                var containerIndex = param != null ? Convert.ToInt32(param) : 0;
                var defaultPosition = GetDefaultPosition(containerIndex);
                // With several wheels, the general range is pointed at the chosen wheel's range
                // before AddFilter opens the dialog that validates against it.
                if (FilterContainers.Count > 1)
                {
                    if (FilterContainers[containerIndex].Type == FilterContainerType.Emission)
                    {
                        AllowedWavelengthRange = AllowedEmissionWavelengthRange;
                    }
                    else if (FilterContainers[containerIndex].Type == FilterContainerType.Excitation)
                    {
                        AllowedWavelengthRange = AllowedExcitationWavelengthRange;
                    }
                }

                AddFilter(defaultPosition, containerIndex);
            }
        }

        /// <summary>
        /// In pair mode, index 1 or the lumino-only mode checks lumino capacity and index 0 checks
        /// full-pair capacity. Convert.ToInt32(null) is 0, so a null parameter counts as index 0.
        /// </summary>
        private bool CanAdd(object param)
        {
            if (IsFilterPairs)
            {
                if (Convert.ToInt32(param) == 1 || OnlyLuminoFiltersVisible)
                {
                    // One placeholder with no emission wavelength is left out of the count. For
                    // example, with 6 emission slots and 6 lumino entries, one of them a
                    // placeholder, 5 < 6 allows another add.
                    return (LuminoFilters.Any(x => x.EmWavelength == 0) ? LuminoFilters.Count() - 1 : LuminoFilters.Count()) < _filterContainers.First(x => x.Type == FilterContainerType.Emission).NumSlots;
                }
                else if (Convert.ToInt32(param) == 0)
                {
                    // The full-pair limit is the number of excitation slots times emission slots;
                    // for example, 6 and 6 allow up to 36 pairs.
                    return FilterPairs.Count < _filterContainers.First(x => x.Type == FilterContainerType.Excitation).NumSlots * _filterContainers.First(x => x.Type == FilterContainerType.Emission).NumSlots;
                }

                return false;
            }

            // With no parameter, all filters count against the slot count of the first container
            // in name order.
            if (param == null && _filterContainers != null)
            {
                return Filters.Count < FilterContainers[0].NumSlots;
            }

            // With a valid index, only filters of that container's type count against its own slot
            // count.
            if (param != null && _filterContainers != null && Convert.ToInt32(param) < FilterContainers.Count())
            {
                var container = FilterContainers[param != null ? Convert.ToInt32(param) : 0];
                return Filters.Count(x => x.FilterContainerType == container.Type) < container.NumSlots;
            }

            return false;
        }

        /// <summary>
        /// A small beam reported by the facade blocks revalidation with a message. Otherwise the
        /// selected lumino filter or pair becomes FilterPairToValidate, its entry with the same
        /// positions is removed from OldFilterPairContainer, and FilterPairsChanged is raised only
        /// if such an entry existed.
        /// </summary>
        private void Revalidate(object param)
        {
            var beamType = GetBeamType();

            if (beamType.Item1 == true &&
                beamType.Item2 != BeamType.Large)
            {
                ValidationHelper.ShowMessageBox(
                    InstrumentModule.ErrorSmallBeamSelected,
                    InstrumentModule.Validation,
                    MessageBoxButton.OK,
                    MessageBoxImage.Exclamation);
            }
            else
            {
                // Uses the same branch choice as CanRevalidate, which guarantees the chosen
                // selection is not null when the command is enabled.
                FilterPairToValidate = Convert.ToInt32(param) == 1 || OnlyLuminoFiltersVisible ? SelectedLuminoFilter.FilterPair : SelectedFilterPair.FilterPair;
                if (FilterPairToValidate != null)
                {
                    var old = OldFilterPairContainer.FilterPairs.FirstOrDefault(
                        s => s.EmissionPosition == FilterPairToValidate.EmissionPosition
                        && s.ExcitationPosition == FilterPairToValidate.ExcitationPosition);

                    if (old != null)
                    {
                        OldFilterPairContainer.FilterPairs.Remove(old);
                        NotifyFilterPairsChanged();
                    }
                }
            }
        }

        /// <summary>
        /// Follows the same index rules as Revalidate; a parameter other than 0 or 1 disables the
        /// command unless only lumino filters are shown.
        /// </summary>
        private bool CanRevalidate(object param)
        {
            if (Convert.ToInt32(param) == 1 || OnlyLuminoFiltersVisible)
            {
                return SelectedLuminoFilter != null;
            }
            else if (Convert.ToInt32(param) == 0)
            {
                return SelectedFilterPair != null;
            }

            return false;
        }

        /// <summary>
        /// Sets FilterContainerType first, Emission for lumino filters and Excitation for full
        /// pairs, so the dialog's ExcitationPositionVisible binding is correct. The dialog edits a
        /// view model over a Copy, and EditScalingFactorsClosed swaps it in on OK.
        /// </summary>
        private void EditScalingFactor(object param)
        {
            if (Convert.ToInt32(param) == 1 || OnlyLuminoFiltersVisible)
            {
                FilterContainerType = FilterContainerType.Emission;
                var copy = SelectedLuminoFilter.FilterPair.Copy();
                _editFilterPairCopy = new FilterPairViewModel(copy, this, ViewId);
            }
            else if (Convert.ToInt32(param) == 0)
            {
                FilterContainerType = FilterContainerType.Excitation;
                var copy = SelectedFilterPair.FilterPair.Copy();
                _editFilterPairCopy = new FilterPairViewModel(copy, this, ViewId);
            }

            var dialogParameter = new DialogEventParamater
            {
                Title = InstrumentModule.EditFilterScalingFactor,
                ViewId = ViewId,
                ModuleType = typeof(UI.InstrumentModule.InstrumentModule),
                DataContextViewModel = _editFilterPairCopy,
                CloseHandler = EditScalingFactorsClosed,
                SizeToContent = true
            };

            _eventAggregator.GetEvent<OpenModalDialogEvent>().Publish(dialogParameter);
        }

        /// <summary>
        /// Enabled only when the selection its branch needs exists.
        /// </summary>
        private bool CanEditScalingFactor(object param)
        {
            if (Convert.ToInt32(param) == 1 || OnlyLuminoFiltersVisible)
            {
                return SelectedLuminoFilter != null;
            }
            else if (Convert.ToInt32(param) == 0)
            {
                return SelectedFilterPair != null;
            }

            return false;
        }

        /// <summary>
        /// In single-filter mode the parameter may be a filter view model or a container index. A
        /// filter's index is its type's place in FilterContainers when there are several wheels,
        /// and 0 otherwise. Without a filter, one wheel uses SelectedFilter and several wheels use
        /// SelectedEmFilter for index 1 and SelectedExFilter for any other index.
        /// </summary>
        private void Remove(object param)
        {
            if (!IsFilterPairs)
            {
                var filter = param as FilterViewModel;
                var containerIndex = param != null && filter == null ? Convert.ToInt32(param) : filter != null && FilterContainers.Count > 1 ? FilterContainers.Select(c => c.Type).ToList().IndexOf(filter.FilterContainerType) : 0;

                if (filter == null && FilterContainers.Count == 1)
                {
                    if (SelectedFilter == null)
                    {
                        return;
                    }

                    filter = SelectedFilter;
                }
                else if (filter == null && FilterContainers.Count > 1)
                {
                    if (containerIndex == 1)
                    {
                        filter = SelectedEmFilter;
                    }
                    else
                    {
                        filter = SelectedExFilter;
                    }
                }

                RemoveFilter(filter, containerIndex);
            }
            else
            {
                // In pair mode the selection picked by index replaces any pair passed as the
                // parameter, and subscribers are told only when RemoveFilterPair returns true.
                var filterPair = param as FilterPairViewModel;
                if (Convert.ToInt32(param) == 1 || OnlyLuminoFiltersVisible)
                {
                    filterPair = SelectedLuminoFilter;
                }
                else if (Convert.ToInt32(param) == 0)
                {
                    filterPair = SelectedFilterPair;
                }

                if (RemoveFilterPair(filterPair))
                {
                    NotifyFilterPairsChanged();
                }
            }
        }

        /// <summary>
        /// Pair mode needs a parameter whose text parses as an int. The lumino placeholder at
        /// LUMINOFILTEREMPTYPOSITION, or any entry beyond it, cannot be removed.
        /// </summary>
        private bool CanRemove(object param)
        {
            if (IsFilterPairs)
            {
                if (param != null && int.TryParse(param.ToString(), out _))
                {
                    if (Convert.ToInt32(param) == 1 || OnlyLuminoFiltersVisible)
                    {
                        return SelectedLuminoFilter != null && SelectedLuminoFilter.EmPosition < FilterPairViewModel.LUMINOFILTEREMPTYPOSITION;
                    }
                    else if (Convert.ToInt32(param) == 0)
                    {
                        return SelectedFilterPair != null;
                    }
                }
                return false;
            }

            // Single-filter mode resolves the filter the same way Remove does and enables the
            // command when one is found.
            if (_filterContainers != null)
            {
                var filter = param as FilterViewModel;

                if (filter == null && FilterContainers.Count == 1)
                {
                    if (SelectedFilter == null)
                    {
                        return false;
                    }

                    filter = SelectedFilter;
                }
                else if (filter == null && FilterContainers.Count > 1)
                {
                    if ((param != null ? Convert.ToInt32(param) : 0) == 1)
                    {
                        filter = SelectedEmFilter;
                    }
                    else
                    {
                        filter = SelectedExFilter;
                    }
                }

                return filter != null;
            }

            return false;
        }

        /// <summary>
        /// Only a parameter that is not a filter view model counts as an index. Without a filter,
        /// one wheel uses SelectedFilter and several wheels use SelectedEmFilter for index 1 and
        /// SelectedExFilter otherwise; FilterContainerType then comes from the filter itself.
        /// </summary>
        private void Edit(object param)
        {
            var filter = param as FilterViewModel;
            var containerIndex = param != null && filter == null ? Convert.ToInt32(param) : 0;
            if (filter == null && FilterContainers.Count == 1)
            {
                if (SelectedFilter == null)
                {
                    return;
                }

                filter = SelectedFilter;
            }
            else if (filter == null && FilterContainers.Count > 1)
            {
                if (containerIndex == 1)
                {
                    filter = SelectedEmFilter;
                }
                else
                {
                    filter = SelectedExFilter;
                }
            }

            FilterContainerType = filter.FilterContainerType;

            // With several wheels, the general range is pointed at the edited wheel's range before
            // the dialog validates against it.
            if (FilterContainers.Count > 1)
            {
                if (FilterContainerType == FilterContainerType.Emission)
                {
                    AllowedWavelengthRange = AllowedEmissionWavelengthRange;
                }
                else if (FilterContainerType == FilterContainerType.Excitation)
                {
                    AllowedWavelengthRange = AllowedExcitationWavelengthRange;
                }
            }

            _editFilter = filter;
            var copy = filter.Filter.Copy(); // just to be on the save side, copy the filter
            // The dialog edits only the copy, so a cancel leaves the live filter, its slot and the
            // container model untouched.
            _editFilterCopy = new FilterViewModel(copy, this, ViewId) { IsPositionReadOnly = IsPositionReadOnly };
            var dialogParameter = new DialogEventParamater
            {
                Title = InstrumentModule.EditFilter,
                ViewId = ViewId,
                ModuleType = typeof(UI.InstrumentModule.InstrumentModule),
                DataContextViewModel = _editFilterCopy,
                CloseHandler = EditClosed,
                SizeToContent = true,
            };

            _eventAggregator.GetEvent<OpenModalDialogEvent>().Publish(dialogParameter);
        }

        /// <summary>
        /// Always enabled in pair mode; in single-filter mode it uses the same resolution as Edit.
        /// </summary>
        private bool CanEdit(object param)
        {
            if (IsFilterPairs)
            {
                return true;
            }
            else if (_filterContainers != null)
            {
                var filter = param as FilterViewModel;

                if (filter == null && FilterContainers.Count == 1)
                {
                    if (SelectedFilter == null)
                    {
                        return false;
                    }

                    filter = SelectedFilter;
                }
                else if (filter == null && FilterContainers.Count > 1)
                {
                    if ((param != null ? Convert.ToInt32(param) : 0) == 1)
                    {
                        filter = SelectedEmFilter;
                    }
                    else
                    {
                        filter = SelectedExFilter;
                    }
                }

                return filter != null;
            }

            return false;
        }

        /// <summary>
        /// On OK the filter is moved from the slot it was placed in to the slot matching the
        /// Position the user chose. If that slot is taken, the whole add is undone and a message is
        /// shown. For example, a filter placed at 3 and moved to 1 while 1 holds a filter is
        /// removed. If the user keeps 3, it leaves slot 3 and returns to it.
        /// </summary>
        private void AddClosed(bool? ok)
        {
            if (ok == true)
            {
                var originalPositionViewModel = FilterPositions.Single(p => p.Filters.Contains(_addedFilter));
                originalPositionViewModel.Filters.Remove(_addedFilter);
                var positionViewModel = FilterPositions.Single(p => p.Position == _addedFilter.Position && p.FilterContainerType == originalPositionViewModel.FilterContainerType);
                if (positionViewModel.Filters.Any())
                {
                    Filters.Remove(_addedFilter);
                    FilterContainers.First(x => x.Filters.Any(y => y.Id == _addedFilter.Filter.Id)).Filters.Remove(_addedFilter.Filter);
                    ValidationHelper.ShowMessageBox(
                        InstrumentModule.InvalidFilterPositionValidationMessage,
                        InstrumentModule.AddNewFilter,
                        MessageBoxButton.OK,
                        MessageBoxImage.Exclamation);
                    _addedFilter = null;
                    return;
                }

                positionViewModel.Filters.Add(_addedFilter);
                _addedFilter.IsNew = false;
                _addedFilter = null;
            }
            else
            {
                // On cancel, the three entries AddFilter made are undone. The container is found
                // by filter Id, and First throws if none holds it.
                Filters.Remove(_addedFilter);
                var positionViewModel = FilterPositions.Single(p => p.Filters.Contains(_addedFilter));
                positionViewModel.Filters.Remove(_addedFilter);
                FilterContainers.First(x => x.Filters.Any(y => y.Id == _addedFilter.Filter.Id)).Filters.Remove(_addedFilter.Filter);
                _addedFilter = null;
            }

            ((RelayCommand)AddCommand).RaiseCanExecuteChanged();
        }

        /// <summary>
        /// On OK nothing moves; the pair just stops being new. On cancel it is removed from both
        /// view lists, of which only one holds it, and from the pair container.
        /// </summary>
        private void AddFilterPairClosed(bool? ok)
        {
            if (ok == true)
            {
                _addedFilterPair.IsNew = false;
                _addedFilterPair = null;
            }
            else
            {
                FilterPairs.Remove(_addedFilterPair);
                LuminoFilters.Remove(_addedFilterPair);
                _filterPairContainer.FilterPairs.Remove(_addedFilterPair.FilterPair);
                _addedFilterPair = null;
            }

            ((RelayCommand)AddCommand).RaiseCanExecuteChanged();
        }

        /// <summary>
        /// On OK the copy replaces the original in its slot, in the container model at the same
        /// index, and in Filters. A position change onto a filled slot swaps filters: editing a
        /// filter at 2 to position 5 while B sits at 5 moves B to 2 and sets B's Position to 2.
        /// </summary>
        private void EditClosed(bool? ok)
        {
            if (ok == true)
            {
                var editedFilter = _editFilterCopy.Filter;
                var originalFilter = _editFilter.Filter;
                bool positionEdit = editedFilter.Position != originalFilter.Position;
                var originalPositionViewModel = FilterPositions.Single(
                    p => p.Filters.Contains(_editFilter)
                    && p.FilterContainerType == _editFilter.FilterContainerType);

                originalPositionViewModel.Filters.Remove(_editFilter);

                if (positionEdit)
                {
                    var positionViewModel = FilterPositions.Single(p => p.Position == editedFilter.Position && p.FilterContainerType == originalPositionViewModel.FilterContainerType);
                    if (positionViewModel.Filters.Any())
                    {
                        var displacedFilter = positionViewModel.Filters.First();
                        positionViewModel.Filters.Remove(displacedFilter);
                        originalPositionViewModel.Filters.Add(displacedFilter);
                        displacedFilter.Position = originalPositionViewModel.Position;
                    }

                    positionViewModel.Filters.Add(_editFilterCopy);
                }
                else
                {
                    originalPositionViewModel.Filters.Add(_editFilterCopy);
                }

                // The container is found by the original filter's Id, and the copy's Filter takes
                // the original's list index so the order in the model is kept.
                var filterContainerEntity = FilterContainers.First(x => x.Filters.Any(
                    y => y.Id == _editFilter.Filter.Id));
                var index = filterContainerEntity.Filters.IndexOf(_editFilter.Filter);
                filterContainerEntity.Filters[index] = _editFilterCopy.Filter;

                Filters.Remove(_editFilter);
                Filters.Add(_editFilterCopy, _filterContainers.Count <= 1);
                if (FiltersList.Count > 1)
                {
                    OnPropertyChanged(() => FiltersList);
                }
            }

            // Both edit fields are cleared after either outcome, so the next Edit starts fresh.
            _editFilter = null;
            _editFilterCopy = null;

            if (ok.HasValue && ok.Value)
            {
                OnFilterEdited();
            }
        }

        /// <summary>
        /// On OK the copy replaces the selected full pair when its positions match, or otherwise
        /// the selected lumino filter, both in the view list and in OldFilterPairContainer;
        /// _filterPairContainer is not changed here. The values are read before the field is
        /// cleared and passed to OnScalingFactorsEdited.
        /// </summary>
        private void EditScalingFactorsClosed(bool? ok)
        {
            if (ok.HasValue && ok.Value)
            {

                if (SelectedFilterPair != null
                    && _editFilterPairCopy.EmPosition == SelectedFilterPair.EmPosition
                    && _editFilterPairCopy.ExPosition == SelectedFilterPair.ExPosition)
                {
                    OldFilterPairContainer.FilterPairs.Remove(SelectedFilterPair.FilterPair);
                    FilterPairs.Remove(SelectedFilterPair);
                    FilterPairs.Add(_editFilterPairCopy);
                    // Replaced with a sorted copy before the new selection is set, so the
                    // selection refers to an item in the current collection.
                    FilterPairs = new RangeHandlingObservableCollection<FilterPairViewModel>(FilterPairs.OrderBy(x => x.ExPosition).ThenBy(x => x.EmPosition).ToList());
                    SelectedFilterPair = _editFilterPairCopy;
                    OldFilterPairContainer.FilterPairs.Add(SelectedFilterPair.FilterPair);
                }
                else if (SelectedLuminoFilter != null)
                {
                    OldFilterPairContainer.FilterPairs.Remove(SelectedLuminoFilter.FilterPair);
                    LuminoFilters.Remove(SelectedLuminoFilter);
                    LuminoFilters.Add(_editFilterPairCopy);
                    SelectedLuminoFilter = _editFilterPairCopy;
                    OldFilterPairContainer.FilterPairs.Add(SelectedLuminoFilter.FilterPair);
                }

                var emPosition = (uint)_editFilterPairCopy.EmPosition;
                var exPosition = (uint)_editFilterPairCopy.ExPosition;
                var normal = _editFilterPairCopy.ScalingFactorNormal;
                var small = _editFilterPairCopy.ScalingFactorSmall;
                var time = _editFilterPairCopy.InstallationDate;

                // FiltersList builds new collections on each read, so with two wheels a change
                // notification makes bindings read it again.
                if (FiltersList.Count > 1)
                {
                    OnPropertyChanged(() => FiltersList);
                }

                _editFilterPairCopy = null;
                OnScalingFactorsEdited(exPosition, emPosition, normal, small, time);
            }
            else
            {
                _editFilterPairCopy = null;
            }
        }

        /// <summary>
        /// Accepts only the view model type that matches the current mode.
        /// </summary>
        private bool CanSelectFilter(object param)
        {
            if (IsFilterPairs)
            {
                return param is FilterPairViewModel;
            }
            return param is FilterViewModel;
        }

        /// <summary>
        /// Routes by runtime type; pair view models with ExPosition 0 end up in
        /// SelectedLuminoFilter through the SelectedFilterPair setter.
        /// </summary>
        private void SelectFilter(object param)
        {
            if (param is FilterPairViewModel)
            {
                SelectedFilterPair = param as FilterPairViewModel;
                return;
            }
            if (param is FilterViewModel)
            {
                SelectedFilter = param as FilterViewModel;
            }
        }

#endregion Methods
    }
}
