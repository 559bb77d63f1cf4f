/*
 * Last step of the filter container wizard. It validates nothing of its own and, just before it
 * appears, hands control back to the wizard through BeforeFinalStepShow. With the single-filter
 * constructor FilterPair stays null.
 */
using Brimerel.MIP.UI.App.WpfUI.Common;
using Brimerel.MIP.UI.InstrumentModule.Resources;

namespace Brimerel.MIP.UI.InstrumentModule.ViewModels.FilterWizard
{
    using InstrumentModule = Brimerel.MIP.UI.InstrumentModule.Resources.InstrumentModule;
    public class AddFilterFinalViewModel : WizardStepViewModelBase<FilterContainerWizardViewModel>
    {
        #region Constructors

        public AddFilterFinalViewModel(FilterContainerWizardViewModel businessObject, FilterViewModel filter) : base(businessObject)
        {
            Filter = filter;
            OnPropertyChanged(() => Filter);
        }

        public AddFilterFinalViewModel(FilterContainerWizardViewModel businessObject, FilterViewModel filter, FilterPairViewModel filterPair)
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
                // Unlike the definition step, pair mode alone picks the pair title here, with no
                // check of the container type.
                return BusinessObject.IsFilterPairs
                    ? InstrumentModule.AddFilterPairWizardFinalStepName
                    : InstrumentModule.AddFilterWizardFinalStepName;
            }
        }

        #endregion

        #region Public Methods

        public override bool IsValid()
        {
            return true;
        }

        public override void BeforeShow()
        {
            // Base handling runs first, then the wizard's own preparation for the final step.
            base.BeforeShow();
            BusinessObject.BeforeFinalStepShow();
        }

        #endregion
    }
}
