using System;
using System.Collections.Generic;
using System.Linq;
using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.UI.App.WpfUI.Common;
using Brimerel.MIP.UI.App.WpfUI.Common.Validations;
using Brimerel.MIP.UI.InstrumentModule.Views.FilterWizard;

namespace Brimerel.MIP.UI.InstrumentModule.ViewModels.FilterWizard
{
    /// <summary>
    /// The Add implementation of the wizard. It implements the complete step using an additional concrete class.
    /// </summary>
    public class AddFilterWizardViewModel : FilterWizardViewModel
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AddFilterWizardViewModel"/> class.
        /// </summary>
        /// <param name="filterContainerViewModel">The filter container view model.</param>
        /// <param name="position">The position.</param>
        /// <param name="containerIndex">The selected container index if device supports multiple technologies. default is 0.</param>
        public AddFilterWizardViewModel(FilterContainerWizardViewModel filterContainerViewModel, int position,int containerIndex)
            : base(filterContainerViewModel, FilterWizardActionType.Add,containerIndex)
        {
            // When containers differ in type, containerIndex picks the type; when all share one
            // type, index 0 gives the same type. At least one container is required, because index
            // 0 is read even when the list is empty.
            if (filterContainerViewModel.FilterContainers.Select(x => x.Type).Distinct().Count() > 1)
            {
                CreateFilter(position, filterContainerViewModel.FilterContainers[containerIndex].Type);
            }
            else
            {
                CreateFilter(position, filterContainerViewModel.FilterContainers[0].Type);
            }
            // Pair mode builds a FilterPair next to the Filter. This call reads containerIndex
            // directly, without the single-type fallback above.
            if (filterContainerViewModel.IsFilterPairs)
            {
                CreateFilterPair(position, filterContainerViewModel.FilterContainers[containerIndex].Type);
            }

            // An out-of-range containerIndex leaves FilterContainerType as the base constructor
            // set it. This must run before the check below, which reads that type.
            if (filterContainerViewModel.FilterContainers.Count > containerIndex)
            {
                BusinessObject.FilterContainerType = filterContainerViewModel.FilterContainers[containerIndex].Type;
            }

            // Only Luminescence pairs block moving back from the last step; every other case
            // allows it.
            if (filterContainerViewModel.IsFilterPairs &&
                BusinessObject.FilterContainerType == FilterContainerType.Luminescence)
            {
                CanMoveBackFromLastStep = false;
            }
            else
            {
                CanMoveBackFromLastStep = true;
            }
        }

        #endregion

        #region Public Methods

        public override void CreateSteps()
        {
            // Single filters always get two steps: definition, then final.
            if (!BusinessObject.IsFilterPairs)
            {
                var addFilterDefinitionViewmodel = new AddFilterDefinitionViewModel(BusinessObject, Filter);
                var addFilterFinalViewmodel = new AddFilterFinalViewModel(BusinessObject, Filter);

                var steps = new List<CompleteStep<FilterContainerWizardViewModel>>
                {
                    new CompleteStep<FilterContainerWizardViewModel>
                    {
                        // Only the first step starts as visited.
                        ViewModel = addFilterDefinitionViewmodel,
                        Visited = true,
                        ViewType = typeof (AddFilterDefinitionView)
                    },
                    new CompleteStep<FilterContainerWizardViewModel>
                    {
                        ViewModel = addFilterFinalViewmodel,
                        Visited = false,
                        ViewType = typeof (AddFilterFinalView)
                    }
                };
                ProvideSteps(steps);
            }
            else
            {
                var addFilterDefinitionViewmodel = new AddFilterDefinitionViewModel(BusinessObject,
                    Filter, FilterPair);


                var steps = new List<CompleteStep<FilterContainerWizardViewModel>>
                {
                    new CompleteStep<FilterContainerWizardViewModel>
                    {
                        ViewModel = addFilterDefinitionViewmodel,
                        Visited = true,
                        ViewType = typeof (AddFilterDefinitionView)
                    }
                };

                // The final step exists only for pairs with a nonzero ExPosition; otherwise the
                // definition step is the only step.
                if (FilterPair.ExPosition != 0)
                {
                    var addFilterFinalViewmodel = new AddFilterFinalViewModel(BusinessObject,
                    Filter, FilterPair);
                    steps.Add(
                    new CompleteStep<FilterContainerWizardViewModel>
                    {
                        ViewModel = addFilterFinalViewmodel,
                        Visited = false,
                        ViewType = typeof (AddFilterFinalView)
                    });
                }

                ProvideSteps(steps);
            }
        }

        #endregion

        #region Overridden Methods

        /// <summary>
        /// Actual called finish method.
        /// </summary>
        protected override void FinishStep()
        {
            // The beam check covers only pairs with a nonzero ExPosition. A null BusinessObject,
            // or any other case, goes straight to the base finish.
            if (BusinessObject != null && BusinessObject.IsFilterPairs && FilterPair.ExPosition != 0)
            {
                Tuple<bool, BeamType> getBeamTypeResult = BusinessObject.GetBeamType();

                // Finishing is blocked only when Item1 is true and Item2 is not Normal.
                if (getBeamTypeResult.Item1 && getBeamTypeResult.Item2 != BeamType.Normal)
                {
                    // After this warning base.FinishStep is not called.
                    ValidationHelper.ShowMessageBox(Resources.InstrumentModule.ErrorSmallBeamSelected,
                    Resources.InstrumentModule.Validation,
                        System.Windows.MessageBoxButton.OK,
                        System.Windows.MessageBoxImage.Warning
                        );

                    return; // Error message is shown and control's value is not accepted.
                }
            }

            base.FinishStep();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Creates the filter view model.
        /// </summary>
        /// <param name="position">The position.</param>
        /// <param name="type">The type.</param>
        private void CreateFilter(int position, FilterContainerType type)
        {
            // Bandwidth may be null and is stored in the filter as is.
            int? filterDefaultBandWidth = BusinessObject.InstrumentCapability.GetFilterDefaultBandwidth();
            int filterDefaultWavelength = BusinessObject.InstrumentCapability.GetFilterDefaultWavelength();

            var newFilter = new Filter
            {
                Id = Guid.NewGuid(),
                Name = "New filter",
                Bandwidth = filterDefaultBandWidth,
                Position = position,
                Wavelength = filterDefaultWavelength,
                InstallationDate = DateTime.Now.ToLocalTime(),
            };
            // The view model is replaced, not updated, so listeners learn of it only through the
            // notification below.
            Filter = new FilterViewModel(newFilter, BusinessObject, Guid.Empty, true)
            {
                IsPositionReadOnly = true // as default position is free
            };

            Filter.FilterContainerType = type;

            // The string must match the property name; renaming the property without updating it
            // leaves bindings stale.
            OnPropertyChanged("Filter");
        }

        /// <summary>
        /// Creates the filter pair view model.
        /// </summary>
        /// <param name="position">The position.</param>
        /// <param name="type">The type.</param>
        private void CreateFilterPair(int position, FilterContainerType type)
        {
            int filterDefaultWavelength = BusinessObject.InstrumentCapability.GetFilterDefaultWavelength();
            var filterPair = new FilterPair(){
                Id = Guid.NewGuid(),
                Name = "New filter pair",
                InstallationDate = DateTime.Now.ToLocalTime(),
            };
            // Types other than Fluorescence and Luminescence set no positions, wavelengths or
            // scaling factors here.
            if(type is FilterContainerType.Fluorescence){
                // 1 stays the result when every searched slot is taken, so a full container yields
                // a position already in use.
                int freeExPosition = 1;
                int freeEmPosition = 1;

                // Loop to find positions, that are not already taken.
                // The last slot of the EM filters is reserved for Lumoinskann and therefor not used here.
                // 0 is reserved for normal beam or not set. So the loop starts at 1.
                // the loop ends at the last possible position and is set as the free position in increasing order.
                for (int i = 1; i <= BusinessObject.FilterPairContainer.NumSlots; i++)
                {
                    if (BusinessObject.FilterPairs.Where(x => x.ExPosition == i).Count() == 0)
                    {
                        freeExPosition = i;
                        break;
                    }
                }
                // Emission search stops at NumSlots - 2: with NumSlots = 8, excitation scans 1..8
                // and emission 1..6. With NumSlots of 2 or less this loop does not run and
                // emission stays 1.
                for (int i = 1; i <= BusinessObject.FilterPairContainer.NumSlots - 2; i++)
                {
                    if (BusinessObject.FilterPairs.Where(x => x.EmPosition == i).Count() == 0)
                    {
                        freeEmPosition = i; break;
                    }
                }

                filterPair.ExcitationPosition = freeExPosition;
                filterPair.ExcitationWavelength = filterDefaultWavelength;
                filterPair.EmissionPosition = freeEmPosition;
                filterPair.EmissionWavelength = filterDefaultWavelength;
                filterPair.ScalingFactorNormal = 1;
                filterPair.ScalingFactorSmall = 1;
            }
            else if(type is FilterContainerType.Luminescence){
                int freeEmPosition = 1;

                // Loop to find positions, that are not already taken.
                // The last slot of the EM filters is reserved for Lumoinskann. which has no excitation filter. All other positions are set to free in increasing order.
                // finally the first free position is taken.
                for (int i = 1; i <= BusinessObject.FilterPairContainer.NumSlots - 2; i++)
                {
                    // Luminescence checks LuminoFilters, not FilterPairs, for taken emission
                    // slots. The same fallback to 1 applies when all are taken.
                    if (BusinessObject.LuminoFilters.Where(x => x.EmPosition == i).Count() == 0)
                    {
                        freeEmPosition = i; break;
                    }
                }

                filterPair.ExcitationPosition = 0; // no excitation filter available
                filterPair.ExcitationWavelength = 0; // no excitation filter available
                filterPair.EmissionPosition = freeEmPosition;
                filterPair.EmissionWavelength = filterDefaultWavelength;
                filterPair.ScalingFactorNormal = 1;
                // Unlike Fluorescence, the small scaling factor is 0 here.
                filterPair.ScalingFactorSmall = 0;
            }

            // The pair is wrapped only after all its fields are set; type and notification follow,
            // as in CreateFilter.
            FilterPair = new FilterPairViewModel(filterPair, BusinessObject, Guid.Empty, true);

            FilterPair.FilterContainerType = type;

            OnPropertyChanged("FilterPair");
        }

        #endregion
    }
}
