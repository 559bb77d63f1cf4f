using System.Collections.Generic;
using Brimerel.MIP.UI.App.WpfUI.Common;
using Brimerel.MIP.UI.InstrumentModule.Views.FilterWizard;

namespace Brimerel.MIP.UI.InstrumentModule.ViewModels.FilterWizard
{
    /// <summary>
    /// The Remove implementation of the wizard
    /// </summary>
    public class RemoveFilterWizardViewModel : FilterWizardViewModel
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="RemoveFilterWizardViewModel"/> class.
        /// </summary>
        /// <param name="filterContainerViewModel">The filter container view model.</param>
        /// <param name="filter">The filter.</param>
        /// <param name="containerIndex">The selected container index if device supports multiple technologies</param>
        public RemoveFilterWizardViewModel(FilterContainerWizardViewModel filterContainerViewModel,
            FilterViewModel filter,int containerIndex)
            : base(filterContainerViewModel, FilterWizardActionType.Remove,containerIndex)
        {
            // Only Filter is set. CreateSteps picks its branch from IsFilterPairs, not from which
            // constructor ran, so this constructor fits containers where IsFilterPairs is false.
            Filter = filter;
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="RemoveFilterWizardViewModel"/> class.
        /// </summary>
        /// <param name="filterContainerViewModel">The filter container view model.</param>
        /// <param name="filterPair">The filter pair.</param>
        public RemoveFilterWizardViewModel(FilterContainerWizardViewModel filterContainerViewModel,
            FilterPairViewModel filterPair)
            : base(filterContainerViewModel, FilterWizardActionType.Remove,0)
        {
            // Pair removal always uses container index 0.
            FilterPair = filterPair;
        }

        #endregion

        #region Public Methods

        public override void CreateSteps()
        {
            // Both branches build a single final step. They differ only in whether Filter or
            // FilterPair is passed to it.
            if (!BusinessObject.IsFilterPairs)
            {
                var steps = new List<CompleteStep<FilterContainerWizardViewModel>>
                {
                    new CompleteStep<FilterContainerWizardViewModel>
                    {
                        ViewModel = new RemoveFilterFinalViewModel(BusinessObject, Filter),
                        Visited = true,
                        ViewType = typeof (RemoveFilterFinalView)
                    }
                };

                ProvideSteps(steps);
            }
            else
            {
                var steps = new List<CompleteStep<FilterContainerWizardViewModel>>
                {
                    new CompleteStep<FilterContainerWizardViewModel>
                    {
                        ViewModel = new RemoveFilterFinalViewModel(BusinessObject, FilterPair),
                        Visited = true,
                        ViewType = typeof (RemoveFilterFinalView)
                    }
                };

                ProvideSteps(steps);
            }
        }

        #endregion
    }
}
