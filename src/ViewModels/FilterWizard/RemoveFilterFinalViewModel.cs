using Brimerel.MIP.UI.App.WpfUI.Common;

namespace Brimerel.MIP.UI.InstrumentModule.ViewModels.FilterWizard
{
    /// <summary>
    /// The view model for the final step in the <see cref="RemoveFilterWizardViewModel"/>.
    /// </summary>
    public class RemoveFilterFinalViewModel : WizardStepViewModelBase<FilterContainerWizardViewModel>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="RemoveFilterFinalViewModel"/> class.
        /// </summary>
        /// <param name="businessObject">The business object.</param>
        /// <param name="filter">The filter.</param>
        public RemoveFilterFinalViewModel(FilterContainerWizardViewModel businessObject,
            FilterViewModel filter)
            : base(businessObject)
        {
            // Each constructor sets only one of Filter and FilterPair; the other stays null, so
            // bindings must tolerate a null value.
            Filter = filter;
            OnPropertyChanged(() => Filter);
        }

        /// <summary>
        /// Used when a filter pair is removed; Filter stays null.
        /// </summary>
        public RemoveFilterFinalViewModel(FilterContainerWizardViewModel businessObject,
            FilterPairViewModel filterPair)
            : base(businessObject)
        {
            FilterPair = filterPair;
            OnPropertyChanged(() => FilterPair);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the filter.
        /// </summary>
        public FilterViewModel Filter
        {
            get;
            private set;
        }

        /// <summary>
        /// Set only by the pair constructor; null when a single filter is removed.
        /// </summary>
        public FilterPairViewModel FilterPair
        {
            get;
            private set;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns if the specific step is valid. A step is valid if there is no wrong user input.
        /// </summary>
        /// <returns></returns>
        public override bool IsValid()
        {
            // This step collects no user input, so it is always valid.
            return true;
        }

        /// <summary>
        /// Handles needed operation after step is shown
        /// </summary>
        public override void BeforeShow()
        {
            base.BeforeShow();
            // The base preparation runs before the business object's final-step hook.
            BusinessObject.BeforeFinalStepShow();
        }

        #endregion

        #region Overridden Properties

        /// <summary>
        /// Gets the name of the step.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                // The same title is shown whether a single filter or a pair is removed.
                return Resources.InstrumentModule.RemoveFilterWizardFinalStepName;
            }
        }

        #endregion
    }
}
