/*
 * Runs add and remove of filters and filter pairs through a modal wizard dialog instead of editing
 * the lists in place. AddFilter, AddFilterPair and RemoveFilter build an add or remove wizard view
 * model, hook its WizardFinished event and show it in a DialogWindow. When the wizard finishes,
 * its result is applied to Filters or FilterPairs, the FilterContainers, FilterPositions and the
 * pair container, and change notifications are raised. BeforeFinalStepShow sets IsBusy and
 * requests a stepper command looked up from the filter position, and OnFilterPositionStepperReady
 * clears IsBusy again. The two small EventArgs classes at the end carry a position and a set of
 * scaling factors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Microsoft.Practices.Prism.Events;
using Brimerel.MIP.Platform.Common;
using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.UI.App.WpfUI.Common;
using Brimerel.MIP.UI.App.WpfUI.Common.Commands;
using Brimerel.MIP.UI.App.WpfUI.Common.UserControls;
using Brimerel.MIP.UI.InstrumentModule.Views.FilterWizard;
using Brimerel.MIP.UI.InstrumentModule.ViewModels.FilterWizard;

namespace Brimerel.MIP.UI.InstrumentModule.ViewModels
{
    /// <summary>
    /// Holds at most one active wizard and one open dialog at a time, in _wizardViewModel and
    /// _dialog.
    /// </summary>
    public class FilterContainerWizardViewModel : FilterContainerViewModel, IWizardBusinessObject
    {
        /// <summary>
        /// maps the position of the filter to the command to be executed on the instrument
        /// </summary>
        private static readonly IDictionary<int, int> FilterPositionCommandMap = 
            new Dictionary<int, int>()
                                                     {
                                                         {1, 596},       
                                                         {2, 676},    
                                                         {3, 756},    
                                                         {4, 36},    
                                                         {5, 116},    
                                                         {6, 196},    
                                                         {7, 276},    
                                                         {8, 356},        
                                                     };

        /// <summary>
        /// Kept so that CloseDialog can close the window that ShowDialog opened; it is null
        /// whenever no dialog is open.
        /// </summary>
        private DialogWindow _dialog;
        /// <summary>
        /// Each new wizard replaces this only after ResetWizardViewModel has detached the old one's
        /// WizardFinished handler, so only the current wizard can reach OnWizardFinished.
        /// </summary>
        private FilterWizardViewModel _wizardViewModel;

        public FilterContainerWizardViewModel() : this(null, null, null, null, string.Empty, InstrumentType.VarioskanLux, Guid.Empty)
        {
            
        }

        public FilterContainerWizardViewModel(IEventAggregator eventAggregator, IList<FilterContainer> filterContainers, IInsturmentCapability instrumentCapability, IInstrumentFacade instrumentFacade, string serialNumber, InstrumentType instrumentType, Guid viewId)
            : base(eventAggregator, filterContainers, instrumentCapability, instrumentFacade, serialNumber, instrumentType, viewId)
        {
            // Changes are committed when the wizard finishes rather than through an Apply button,
            // and the position is fixed by the slot passed into the wizard.
            ShowApplyButton = false;
            IsPositionReadOnly = true;
        }

        public FilterContainerWizardViewModel(IEventAggregator eventAggregator, IList<FilterContainer> filterContainers, FilterPairContainer filterPairContainer, IInsturmentCapability instrumentCapability, IInstrumentFacade instrumentFacade, string serialNumber, InstrumentType instrumentType, Guid viewId)
            : base(eventAggregator, filterContainers, filterPairContainer, instrumentCapability, instrumentFacade, serialNumber, instrumentType, viewId)
        {
            // Same setup for the overload that also receives a FilterPairContainer, whose
            // FilterPairs list the pair add and remove paths update.
            ShowApplyButton = false;
            IsPositionReadOnly = true;
        }

        /// <summary>
        /// Clears IsBusy whatever success is, so a failed positioning also unblocks the UI that
        /// BeforeFinalStepShow set busy.
        /// </summary>
        public override void OnFilterPositionStepperReady(bool success)
        {
            // this is how the business object can block the user from starting multiple concurrent requests
            // here it might not be necessary but it is done in case the instrument takes a long time to return from the command
            IsBusy = false;
        }

        /// <summary>
        /// Does nothing unless a wizard exists and has a filter, or in pair mode a filter pair, to
        /// position to; only then does it set IsBusy and request the command.
        /// </summary>
        public void BeforeFinalStepShow()
        {
            if (_wizardViewModel == null)
            {
                return;
            }

            if (IsFilterPairs)
            {
                if (_wizardViewModel.FilterPair == null)
                {
                    return;
                }
            }
            else
            {
                if (_wizardViewModel.Filter == null)
                {
                    return;
                }
            }
 
            // causes an evt to be raised to block the UI while the instrument moves to the selected filter position
            IsBusy = true;

            // get the command that positions the stepper to the filter
            int startPosition;
            // A single filter uses its own position; a pair uses its excitation position, or its
            // emission position when the excitation position is 0.
            if (!IsFilterPairs)
            {
                startPosition = _wizardViewModel.Filter.Position;
            }
            else
            {
                // Example: a pair with ExPosition 0 and EmPosition 5 gives startPosition 5, while
                // ExPosition 2 and EmPosition 5 gives 2.
                startPosition = _wizardViewModel.FilterPair.ExPosition == 0 ? _wizardViewModel.FilterPair.EmPosition : _wizardViewModel.FilterPair.ExPosition;
            }

            int command;
            // Only positions 1 to 8 have entries in the map, so any other value, including 0,
            // throws NotSupportedException.
            if (!FilterPositionCommandMap.TryGetValue(startPosition, out command))
            {
                throw new NotSupportedException(string.Format("Invalid position {0}", startPosition));
            }
            
            // causes an evt be raised for the driver command to be run on the instrument
            NotifyFilterPositionCommandRequested(command);
        }

        /// <summary>
        /// Setting _dialog to null makes repeated calls harmless.
        /// </summary>
        public void CloseDialog()
        {
            if (_dialog != null)
            {
                _dialog.Close();
            }
            _dialog = null;
        }

        /// <summary>
        /// Only closes the dialog; collections change only in OnWizardFinished, so cancelling
        /// leaves the configuration untouched.
        /// </summary>
        public void Cancel()
        {
            CloseDialog();
        }

        /// <summary>
        /// Instead of adding directly, opens the add wizard for the given slot and container; the
        /// pair overload below takes the same path.
        /// </summary>
        internal override void AddFilter(int position, int containerIndex = 0)
        {
            OpenAddFilterWizard(position, containerIndex);
        }
        
        internal override void AddFilterPair(int position, int containerIndex = 0)
        {
            OpenAddFilterWizard(position, containerIndex);
        }

        /// <summary>
        /// Removal of a single filter also goes through a wizard, which then calls back into
        /// OnWizardFinished.
        /// </summary>
        protected override void RemoveFilter(FilterViewModel filter, int containerIndex = 0)
        {
            OpenRemoveFilterWizard(filter, containerIndex);
        }

        /// <summary>
        /// Pair removal is not routed through a wizard here; it defers to the base behaviour.
        /// </summary>
        protected override bool RemoveFilterPair(FilterPairViewModel filterPair)
        {
            return base.RemoveFilterPair(filterPair);
        }

        /// <summary>
        /// After the base handling, also raises the filters-changed notification so listeners
        /// outside this view model see the edit.
        /// </summary>
        protected override void OnFilterEdited()
        {
            base.OnFilterEdited();
            NotifyFiltersChanged();
        }

        /// <summary>
        /// Same pattern for pair edits, raising the filter-pairs-changed notification.
        /// </summary>
        protected override void OnFilterPairEdited()
        {
            base.OnFilterPairEdited();
            NotifyFilterPairsChanged();
        }

        /// <summary>
        /// Passes the scaling factor values on unchanged after the base has handled them.
        /// </summary>
        protected override void OnScalingFactorsEdited(uint exPosition, uint emPosition, decimal scalingFactorNormal, decimal scalingFactorSmall, DateTime timeStamp)
        {
            base.OnScalingFactorsEdited(exPosition, emPosition, scalingFactorNormal, scalingFactorSmall, timeStamp);
            NotifyScalingFactorsChanged(exPosition, emPosition, scalingFactorNormal, scalingFactorSmall, timeStamp);
        }

        /// <summary>
        /// The view model must exist before the dialog is built, because the wizard view binds to
        /// _wizardViewModel; ShowDialog then blocks until the dialog is closed.
        /// </summary>
        private void OpenAddFilterWizard(int position, int containerIndex)
        {
            // create VM (base on type of action add/remove)            
            CreateAddWizardViewModel(position, containerIndex);
            
            // open dialog with the Wizard view
            CreateWizardDialog();   
        }

        private void OpenRemoveFilterWizard(FilterViewModel filter, int containerIndex)
        {
            CreateRemoveWizardViewModel(filter, containerIndex);
            // open dialog with the Wizard view
            CreateWizardDialog();   
        }

        private void OpenRemoveFilterWizard(FilterPairViewModel filterPair)
        {
            CreateRemoveWizardViewModel(filterPair);
            // open dialog with the Wizard view
            CreateWizardDialog();
        }

        /// <summary>
        /// Process the event when the wizard is finished setttings the position, wavelength and installation date.
        /// Performs the add or remove of the filter to the configuration
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnWizardFinished(object sender, EventArgs e)
        {
            // The container index comes from the sender and the action type from _wizardViewModel;
            // since old wizards are unhooked, both refer to the same current wizard.
            if (_wizardViewModel == null)
            {
                return;
            }

            /*
             * Logic here:
             * 1. add the filter from _wizardViewModel to Filters
             * or
             * 2. remove the filter that matches the position from Filters
             */
            int containerIndex = ((FilterWizardViewModel) sender).ContainerIndex;
            if (_wizardViewModel.ActionType == FilterWizardActionType.Add)
            {
                OnFilterAdded(containerIndex);
            }
            else
            {
                OnFilterRemoved(containerIndex);
            }
        }

        /// <summary>
        /// Applies a finished add. Single filters go into Filters, their container and their
        /// FilterPositions slot; pairs also produce separate EX and EM filter view models.
        /// </summary>
        private void OnFilterAdded(int containerIndex)
        {
            if (_wizardViewModel == null)
            {
                return;
            }

            if (!IsFilterPairs)
            {
                var filterVm = _wizardViewModel.Filter;
                filterVm.IsNew = false;
                // The flag passed to Add is true only while FiltersList holds zero or one entries;
                // with more entries, PropertyChanged for FiltersList is raised below instead.
                Filters.Add(filterVm, FiltersList.Count <= 1);
                FilterContainers[containerIndex].Filters.Add(filterVm.Filter);
                // Single throws if no FilterPositions slot, or more than one, matches the position
                // and container type.
                FilterPositions.Single(p => p.Position == filterVm.Position && p.FilterContainerType == FilterContainers[containerIndex].Type).Filters.Add(filterVm);
                if (FiltersList.Count > 1)
                {
                    OnPropertyChanged(() => FiltersList);
                }

                ((RelayCommand) AddCommand).RaiseCanExecuteChanged();
                NotifyFiltersChanged();
                return;
            }

            var filterPairVm = _wizardViewModel.FilterPair;
            FilterPairToValidate = _wizardViewModel.FilterPair.FilterPair;
            filterPairVm.IsNew = false;
            // An excitation position of 0 means the pair has no EX filter, so it goes to
            // LuminoFilters and only the EM filter is created below.
            if (filterPairVm.ExPosition != 0)
            {
                FilterPairs.Add(filterPairVm);
                // FilterPairs is replaced by a new collection ordered by excitation then emission
                // position; for example pairs (2,5), (1,7) and (1,3) become (1,3), (1,7), (2,5).
                FilterPairs = new RangeHandlingObservableCollection<FilterPairViewModel>(FilterPairs.OrderBy(x => x.ExPosition).ThenBy(x => x.EmPosition).ToList());
                // Builds the EX domain filter with a fresh Id from the pair's excitation position,
                // wavelength and installation date.
                var newExFilter = new Filter
                                      {
                                          Id = Guid.NewGuid(),
                                          Position = filterPairVm.ExPosition,
                                          Wavelength = filterPairVm.ExWavelength,
                                          InstallationDate = filterPairVm.InstallationDate
                                      };
                var exFilter = new FilterViewModel(newExFilter, _wizardViewModel.BusinessObject, Guid.Empty, true)
                               {
                                   IsPositionReadOnly = true,
                                   FilterContainerType = FilterContainerType.EX
                               };
                // The EX view model is added to Filters and its FilterPositions slot only when no
                // EX filter already sits at that position, so two pairs sharing an excitation
                // position add one entry there.
                if (!Filters.Any(x => x.Position == newExFilter.Position && x.FilterContainerType == FilterContainerType.EX))
                {
                    Filters.Add(exFilter, FiltersList.Count <= 1);
                    // First throws InvalidOperationException if FilterContainers has no EX
                    // container.
                    FilterPositions.Single(p => p.Position == filterPairVm.ExPosition && p.FilterContainerType == FilterContainers.Where(x => x.Type == FilterContainerType.EX).First().Type).Filters.Add(exFilter);
                }
                FilterContainers.Where(x => x.Type == FilterContainerType.EX).First().Filters.Add(exFilter.Filter);
            }
            else
            {
                LuminoFilters.Add(filterPairVm);
            }
            
            // Every pair gets an EM domain filter, built from its emission values with a fresh Id.
            var newEmFilter = new Filter
            {
                Id = Guid.NewGuid(),
                Position = filterPairVm.EmPosition,
                Wavelength = filterPairVm.EmWavelength,
                InstallationDate = filterPairVm.InstallationDate
            };
            var emFilter = new FilterViewModel(newEmFilter, _wizardViewModel.BusinessObject, Guid.Empty, true)
            {
                IsPositionReadOnly = true,
                FilterContainerType = FilterContainerType.EM
            };
            // As for EX, the EM view model is added to Filters and FilterPositions only when that
            // emission position is not yet taken.
            if (!Filters.Any(x => x.Position == newEmFilter.Position && x.FilterContainerType == FilterContainerType.EM))
            {
                Filters.Add(emFilter, FiltersList.Count <= 1);
                FilterPositions.Single(p => p.Position == filterPairVm.EmPosition && p.FilterContainerType == FilterContainers.Where(x => x.Type == FilterContainerType.EM).First().Type).Filters.Add(emFilter);
            }
            // Records the pair's domain object so the pair container matches the view model lists.
            FilterPairContainer.FilterPairs.Add(filterPairVm.FilterPair);
            FilterContainers.Where(x => x.Type == FilterContainerType.EM).First().Filters.Add(emFilter.Filter);
            if (FiltersList.Count > 1)
            {
                OnPropertyChanged(() => FiltersList);
            }
            ((RelayCommand)AddCommand).RaiseCanExecuteChanged();
            NotifyFilterPairsChanged();
        }

        /// <summary>
        /// Applies a finished remove by looking up the existing entries by position and container
        /// type, then removing them from every list the add path filled.
        /// </summary>
        private void OnFilterRemoved(int containerIndex)
        {
            if (_wizardViewModel == null)
            {
                return;
            }
            
            if (!IsFilterPairs)
            {
                var filterVm = Filters.Single(x => x.Position == _wizardViewModel.Filter.Position && x.FilterContainerType == FilterContainers[containerIndex].Type);
                Filters.Remove(filterVm);
                FilterContainers[containerIndex].Filters.Remove(filterVm.Filter);
                FilterPositions.Single(p => p.Position == filterVm.Position && p.FilterContainerType == FilterContainers[containerIndex].Type).Filters.Remove(filterVm);
                if (FiltersList.Count > 1)
                {
                    OnPropertyChanged(() => FiltersList);
                }
                // Selection moves to the first remaining filter; when none remain, SelectedFilter
                // is left as it was.
                if (Filters.Count > 0)
                {
                    // default to first item
                    SelectedFilter = Filters.First();
                }
                ((RelayCommand)AddCommand).RaiseCanExecuteChanged();
                NotifyFiltersChanged();

                return;
            }

            // A pair is identified by both positions together; Single throws if none or more than
            // one matches.
            var filterPairVm = FilterPairs.Single(x => x.ExPosition == _wizardViewModel.FilterPair.ExPosition && x.EmPosition == _wizardViewModel.FilterPair.EmPosition);
            FilterPairs.Remove(filterPairVm);
            // The EX and EM view models are found in Filters by container type and position so
            // their domain filters can be taken out of the EX and EM containers.
            var exFilter = Filters.Where(x => x.FilterContainerType == FilterContainerType.EX && x.Filter.Position == _wizardViewModel.FilterPair.ExPosition).First();
            var emFilter = Filters.Where(x => x.FilterContainerType == FilterContainerType.EM && x.Filter.Position == _wizardViewModel.FilterPair.EmPosition).First();
            FilterContainers.Where(x => x.Type == FilterContainerType.EX).First().Filters.Remove(exFilter.Filter);
            FilterContainers.Where(x => x.Type == FilterContainerType.EM).First().Filters.Remove(emFilter.Filter);
            FilterPairContainer.FilterPairs.Remove(filterPairVm.FilterPair);                       
            FilterPositions.Single(p => p.Position == filterPairVm.ExPosition && p.FilterContainerType == FilterContainers.Where(x => x.Type == FilterContainerType.EX).First().Type).Filters.Remove(exFilter);
            FilterPositions.Single(p => p.Position == filterPairVm.EmPosition && p.FilterContainerType == FilterContainers.Where(x => x.Type == FilterContainerType.EM).First().Type).Filters.Remove(emFilter);
            Filters.Remove(exFilter);
            Filters.Remove(emFilter);
            if (FiltersList.Count > 1)
            {
                OnPropertyChanged(() => FiltersList);
            }
            // Selection moves to the first remaining pair; with none left, SelectedFilterPair is
            // not changed.
            if (FilterPairs.Count > 0)
            {
                // default to first item
                SelectedFilterPair = FilterPairs.First();
            }
            ((RelayCommand)AddCommand).RaiseCanExecuteChanged();
            NotifyFilterPairsChanged();
        }

        /// <summary>
        /// Resetting first detaches the previous wizard's handler before the new one is created and
        /// hooked.
        /// </summary>
        private void CreateAddWizardViewModel(int position, int containerIndex)
        {
            ResetWizardViewModel();
            _wizardViewModel = new AddFilterWizardViewModel(this, position, containerIndex);
            InitializeWizardViewModel();
        }

        private void CreateRemoveWizardViewModel(FilterViewModel filter, int containerIndex)
        {
            ResetWizardViewModel();
            _wizardViewModel = new RemoveFilterWizardViewModel(this, filter, containerIndex);
            InitializeWizardViewModel();
        }

        private void CreateRemoveWizardViewModel(FilterPairViewModel filterPair)
        {
            ResetWizardViewModel();
            _wizardViewModel = new RemoveFilterWizardViewModel(this, filterPair);
            InitializeWizardViewModel();
        }

        private void ResetWizardViewModel()
        {
            if (_wizardViewModel != null)
            {
                _wizardViewModel.WizardFinished -= OnWizardFinished;
            }
            _wizardViewModel = null;
        }

        /// <summary>
        /// The handler is attached before CreateSteps so the wizard is fully wired before it is
        /// shown.
        /// </summary>
        private void InitializeWizardViewModel()
        {
            _wizardViewModel.WizardFinished += OnWizardFinished;
            _wizardViewModel.CreateSteps();
        }

        /// <summary>
        /// The wizard view gets the wizard view model both as constructor argument and DataContext,
        /// while the dialog itself binds to this container view model; the size is fixed at 650 by
        /// 350.
        /// </summary>
        private void CreateWizardDialog()
        {
            var wizardView = new FilterWizardView(_wizardViewModel)
                                 {
                                     DataContext = _wizardViewModel
                                 };
            _dialog = new DialogWindow
                          {
                              DataContext = this,
                              WindowStyle = WindowStyle.ToolWindow,
                              WindowStartupLocation = WindowStartupLocation.CenterScreen,
                              SizeToContent = SizeToContent.Manual,
                              Width = 650,
                              Height = 350,
                              Content = wizardView
                          };
            _dialog.UpdateLayout();
            _dialog.ShowDialog();
        }
    }

    /// <summary>
    /// Event data holding one integer, set in the constructor and read-only afterwards.
    /// </summary>
    public class FilterPositionCommandEvent : EventArgs
    {
        public FilterPositionCommandEvent(int pos)
        {
            Position = pos;
        }

        public int Position { get; private set; }
    }

    /// <summary>
    /// Event data carrying the same five values that OnScalingFactorsEdited receives, read-only
    /// after construction.
    /// </summary>
    public class ScalingFactorChangedEvent : EventArgs
    {
        public ScalingFactorChangedEvent(uint exPosition, uint emPosition, decimal scalingFactorNormal, decimal scalingFactorSmall, DateTime timeStamp)
        {
            ExPosition = exPosition;
            EmPosition = emPosition;
            ScalingFactorNormal = scalingFactorNormal;
            ScalingFactorSmall = scalingFactorSmall;
            TimeStamp = timeStamp;
        }

        public uint ExPosition { get; private set; }
        public uint EmPosition { get; private set; }
        public decimal ScalingFactorNormal { get; private set; }
        public decimal ScalingFactorSmall { get; private set; }
        public DateTime TimeStamp { get; private set; }
    }
}
