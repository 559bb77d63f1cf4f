/*
 * Models one slot of a filter wheel for a WPF view: its gear angle, its number, and the filter or
 * filter pair placed there. It also acts as a drop target. Dropping a filter swaps it with the
 * slot's current filter and returns the displaced one to the drag source list. Adding goes through
 * AddFilterCommand, which hands the work to the owning FilterContainerViewModel and is enabled
 * only while the slot is empty. Any change to Filters or FilterPairs re-raises that command's
 * can-execute state.
 */
using Brimerel.MIP.Platform.Domain;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using GongSolutions.Wpf.DragDrop;
using Brimerel.MIP.UI.App.WpfUI.Common;
using Brimerel.MIP.UI.App.WpfUI.Common.Commands;

namespace Brimerel.MIP.UI.InstrumentModule.ViewModels
{
  public class FilterPositionViewModel : ViewModelBase, IDropTarget
  {
    /// <summary>
    /// The other constructors chain to this one. It requires a container and a non-negative angle,
    /// and it leaves Position at 0, which those constructors replace with a value of at least 1.
    /// </summary>
    public FilterPositionViewModel(int angle, FilterContainerViewModel filterContainer, FilterContainerType containerType, Guid viewId) : base(viewId)
    {
      if (filterContainer == null)
      {
        throw new ArgumentNullException("filterContainer");
      }

      if (angle < 0)
      {
        throw new ArgumentOutOfRangeException("angle");
      }

      _filterContainer = filterContainer;
      Angle = angle;
      Position = 0;
      // The command has to exist before Filters is assigned, because the Filters setter calls
      // AddFilterCommand.RaiseCanExecuteChanged.
      AddFilterCommand = new RelayCommand(AddFilter, CanAddFilter);
      Filters = new ObservableCollection<FilterViewModel>();
      this.FilterContainerType = containerType;
    }

    /// <summary>
    /// Creates a numbered slot with no filter. The position is checked only after the chained
    /// constructor has already validated the angle and the container.
    /// </summary>
    public FilterPositionViewModel(int position, int angle, FilterContainerViewModel filterContainer, FilterContainerType containerType, Guid viewId) : this(angle, filterContainer, containerType, viewId)
    {
      if (position < 1)
      {
        throw new ArgumentOutOfRangeException("position");
      }

      Position = position;
    }

    public FilterPositionViewModel(int position, int angle, FilterViewModel filter, FilterContainerViewModel filterContainer, FilterContainerType containerType, Guid viewId) : this(angle, filterContainer, containerType, viewId)
    {
      if (filter == null)
      {
        throw new ArgumentNullException("filter");
      }

      if (position < 1)
      {
        throw new ArgumentOutOfRangeException("position");
      }

      // The filter must already carry this slot's number. For example, position 2 with
      // filter.Position 3 throws.
      if (position != filter.Position)
      {
        throw new ArgumentException("Invalid position.", "filter");
      }

      Position = position;
      // Replaces the empty collection made by the chained constructor, and the setter moves the
      // change handler over to the new collection.
      Filters = new ObservableCollection<FilterViewModel>() { filter };
    }

    /// <summary>
    /// Creates a new instance of FilterPositionViewModel.
    /// </summary>
    /// <param name="position">The position number.</param>
    /// <param name="angle">The filter wheel angle at this position.</param>
    /// <param name="filterPair">The filter for this position.</param>
    /// <exception cref="System.ArgumentNullException"><paramref name="filterPair"/> is <c>null</c>.</exception>
    /// <exception cref="System.ArgumentOutOfRangeException"><paramref name="position"/> is less than 1.</exception>
    /// <exception cref="System.ArgumentException"><paramref name="position"/> does not match the position of <paramref name="filterPair"/> for <paramref name="type"/>.</exception>
    public FilterPositionViewModel(int position, int angle, FilterPairViewModel filterPair, FilterContainerViewModel filterContainer, FilterContainerType type, Guid viewId) : this(angle, filterContainer, type, viewId)
    {
      if (filterPair == null)
      {
        throw new ArgumentNullException("filterPair");
      }

      if (position < 1)
      {
        throw new ArgumentOutOfRangeException("position");
      }

      // Only the pair's position for this container type is checked. For Ex, position 2 needs
      // ExPosition 2; for Em, it needs EmPosition 2; any other type passes without a check.
      if ((position != filterPair.ExPosition && type == FilterContainerType.Ex)
        || (position != filterPair.EmPosition && type == FilterContainerType.Em))
      {
        throw new ArgumentException("Invalid position.", "filterPair");
      }

      Position = position;
      // Filters keeps the empty collection from the chained constructor. FilterPairs is assigned
      // only here, so for other slots it can be null, which CanAddFilter and AddFilter both allow
      // for.
      FilterPairs = new ObservableCollection<FilterPairViewModel>() { filterPair };
    }

    /// <summary>
    /// Gets the gear angle for this position in the filter wheel.
    /// </summary>
    /// <value>The gear angle for this position in the filter wheel.</value>
    public int Angle
    {
      get { return Get<int>(); }
      private set { Set(value); }
    }

    /// <summary>
    /// Gets the position number.
    /// </summary>
    /// <value>The filter wheel position number.</value>
    public int Position
    {
      get { return Get<int>(); }
      private set { Set(value); }
    }

    /// <summary>
    /// Gets the filter container associated with this positon.
    /// </summary>
    public FilterContainerViewModel FilterContainer
    {
      get { return _filterContainer; }
    }

    /// <summary>
    /// Gets the filter assigned at this position.
    /// </summary>
    public IList<FilterViewModel> Filters
    {
      get { return Get<ObservableCollection<FilterViewModel>>(); }
      private set
      {
        // Detaches the handler from the collection being replaced so that it no longer refreshes
        // the command. The null check covers the case where no collection is stored yet.
        ObservableCollection<FilterViewModel> filters = this.Filters as ObservableCollection<FilterViewModel>;
        if (filters != null)
        {
          filters.CollectionChanged -= Filters_CollectionChanged;
        }

        // A null value becomes an empty collection, so Filters is non-null after any assignment.
        filters = value != null ? value.ToObservable() : new ObservableCollection<FilterViewModel>();
        Set(filters);
        filters.CollectionChanged += Filters_CollectionChanged;
        AddFilterCommand.RaiseCanExecuteChanged();
      }
    }

    public IList<FilterPairViewModel> FilterPairs
    {
      get { return Get<ObservableCollection<FilterPairViewModel>>(); }
      private set
      {
        ObservableCollection<FilterPairViewModel> filterPairs = this.FilterPairs as ObservableCollection<FilterPairViewModel>;
        if (filterPairs != null)
        {
          // Pair changes share the Filters handler, so a change to either list refreshes the add
          // command.
          filterPairs.CollectionChanged -= Filters_CollectionChanged;
        }

        filterPairs = value != null ? value.ToObservable() : new ObservableCollection<FilterPairViewModel>();
        Set(filterPairs);
        filterPairs.CollectionChanged += Filters_CollectionChanged;
        AddFilterCommand.RaiseCanExecuteChanged();
      }
    }

    /// <summary>
    /// Gets the command to add a filter to this filter position.
    /// </summary>
    public RelayCommand AddFilterCommand
    {
      get { return Get<RelayCommand>(); }
      private set { Set(value); }
    }


    public FilterContainerType FilterContainerType
    {
      get { return Get<FilterContainerType>(); }
      private set { Set(value); }
    }

    public virtual void DragOver(IDropInfo dropInfo)
    {
      // A move is offered only for a FilterViewModel payload, and only while the container allows
      // its positions to be edited.
      if (dropInfo.Data is FilterViewModel && !_filterContainer.IsPositionReadOnly)
      {
        dropInfo.Effects = DragDropEffects.Move;
      }
      else
      {
        dropInfo.Effects = DragDropEffects.None;
      }
    }

    public virtual void Drop(IDropInfo dropInfo)
    {
      // Drop checks the read-only state and the payload type again instead of relying on DragOver
      // having rejected them.
      if (_filterContainer.IsPositionReadOnly)
      {
        return;
      }

      if (!(dropInfo.Data is FilterViewModel filter))
      {
        return;
      }

      // This is a swap. If a filter from position 3 is dropped on position 1, which holds X, then
      // X leaves this slot and takes position 3. The dropped filter is added here with position 1.
      // Below, the dropped filter leaves the source list and X joins it.
      FilterViewModel existingFilter = Filters.FirstOrDefault();
      if (existingFilter != null)
      {
        Filters.Remove(existingFilter);
        existingFilter.Position = filter.Position;
      }

      Filters.Add(filter);
      filter.Position = Position;

      IList<FilterViewModel> sourceCollection = dropInfo.DragInfo.SourceCollection as IList<FilterViewModel>;
      if (sourceCollection != null)
      {
        sourceCollection.Remove(filter);
        if (existingFilter != null)
        {
          sourceCollection.Add(existingFilter);
        }
      }
      else
      {
        // A dropped item must come from an IList<FilterViewModel>, and any other source ends the
        // drop with an exception.
        throw new InvalidOperationException("Source collection type invalid.");
      }

      AddFilterCommand.RaiseCanExecuteChanged();
    }

    /// <summary>
    /// Adds a filter to this filter position.
    /// </summary>
    /// <param name="param">Filter container index.</param>
    public void AddFilter(object param)
    {
      // A slot holds at most one entry, so an occupied slot ignores the request. This matches
      // CanAddFilter.
      if (Filters.Any() || (FilterPairs != null && FilterPairs.Any()))
      {
        return;
      }

      int containerIndex = -1;
      // The param is either another position, whose container type is used to find a container, or
      // a container index.
      if (param is FilterPositionViewModel)
      {
        FilterPositionViewModel filterPosition = param as FilterPositionViewModel;
        for (int i = 0; i < _filterContainer.FilterContainers.Count(); i++)
        {
          // When the emission range and the excitation range each have Min different from Max, the
          // container's active range is set to the one matching the position's type. This runs on
          // each pass, before the type match is checked.
          if (_filterContainer.AllowedEmissionWavelengthRange.Min != _filterContainer.AllowedEmissionWavelengthRange.Max)
          {
            if (_filterContainer.AllowedExcitationWavelengthRange.Min != _filterContainer.AllowedExcitationWavelengthRange.Max)
            {
              if (filterPosition.FilterContainerType == FilterContainerType.Em)
              {
                _filterContainer.AllowedWavelengthRange = _filterContainer.AllowedEmissionWavelengthRange;
              }
              else if (filterPosition.FilterContainerType == FilterContainerType.Ex)
              {
                _filterContainer.AllowedWavelengthRange = _filterContainer.AllowedExcitationWavelengthRange;
              }
            }
          }
          // The first container whose type equals the position's type gives the index. If none
          // matches, containerIndex stays -1 and is passed on as it is.
          if (_filterContainer.FilterContainers[i].Type == filterPosition.FilterContainerType)
          {
            containerIndex = i;
            break;
          }
        }
      }
      else
      {
        // Any other value must convert to int, and null selects container 0.
        containerIndex = param != null ? Convert.ToInt32(param) : 0;
      }

      // The owning container creates the filter, using this slot's number and the chosen container
      // index.
      FilterContainer.AddFilter(Position, containerIndex);
    }

    /// <summary>
    /// Is it possible to add a filter to this filter position.
    /// </summary>
    /// <returns><c>true</c> if it is possible to add a filter, <c>false</c> otherwise.</returns>
    public bool CanAddFilter(object param)
    {
      // Adding is possible only when there are no filters and the pair collection is either
      // missing or empty.
      return Filters.Count == 0 && (FilterPairs == null || FilterPairs.Count == 0);
    }

    protected override void Dispose(bool disposing)
    {
      // Unsubscribes only when _disposed is false and disposing is true; base.Dispose runs in
      // every case.
      if (!_disposed)
      {
        if (disposing)
        {
          if (Filters != null)
          {
            ((INotifyCollectionChanged)Filters).CollectionChanged -= Filters_CollectionChanged;
          }
        }
      }

      base.Dispose(disposing);
    }

    /// <summary>
    /// The owning container, set once in the base constructor and checked for null there. It
    /// supplies the read-only state and the wavelength ranges, and it performs the actual filter
    /// creation.
    /// </summary>
    private FilterContainerViewModel _filterContainer;

    private void Filters_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      // Serves both Filters and FilterPairs, so adding or removing an entry in either list
      // re-evaluates CanAddFilter.
      AddFilterCommand.RaiseCanExecuteChanged();
    }
  }
}
