/*
 * Definition step of the filter container wizard, holding either a single filter or a filter pair
 * for editing. The wizard's IsFilterPairs flag, read each time IsValid runs, decides whether the
 * pair or the single filter is checked, so the constructor used must supply a usable object for
 * that mode.
 */
using System;
using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.UI.App.WpfUI.Common;
using Brimerel.MIP.UI.InstrumentModule.Resources;

namespace Brimerel.MIP.UI.InstrumentModule.ViewModels.FilterWizard
{
    using InstrumentModule = Brimerel.MIP.UI.InstrumentModule.Resources.InstrumentModule;
    public class AddFilterDefinitionViewModel : WizardStepViewModelBase<FilterContainerWizardViewModel>
    {
        #region Constructors

        public AddFilterDefinitionViewModel(FilterContainerWizardViewModel businessObject, FilterViewModel filter) : base(businessObject)
        {
            Filter = filter;
            // Builds an empty pair bound to the filter's container with an empty Guid, so filter
            // must not be null here.
            FilterPair = new FilterPairViewModel(new FilterPair(), filter.FilterContainer, Guid.Empty, false);
            OnPropertyChanged(() => Filter);
        }

        public AddFilterDefinitionViewModel(FilterContainerWizardViewModel businessObject, FilterViewModel filter, FilterPairViewModel filterPair)
            : base(businessObject)
        {
            Filter = filter;
            FilterPair = filterPair;
            OnPropertyChanged(() => FilterPair);
        }

        #endregion

        #region Public Properties

        public FilterViewModel Filter { get; private set; }
        public FilterPairViewModel FilterPair { get; private set; }

        public override string DisplayName
        {
            get
            {
                // The pair title is used only in pair mode with a container that is not Shared; a
                // Shared container in pair mode still shows the single-filter title.
                return BusinessObject.IsFilterPairs && BusinessObject.FilterContainerType != FilterContainerType.Shared
                    ? InstrumentModule.AddFilterPairWizardDefinitionStepName
                    : InstrumentModule.AddFilterWizardDefinitionStepName;
            }
        }
        
        #endregion

        #region Public Methods

        public override bool IsValid()
        {
            return BusinessObject.IsFilterPairs
                ? FilterPair != null && !FilterPair.HasErrors
                : Filter != null && !Filter.HasErrors;
        }

        #endregion



    }
}
