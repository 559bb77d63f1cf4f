#region using

using System;
using Microsoft.Practices.Prism.Commands;
using Brimerel.MIP.UI.App.WpfUI.Common;

#endregion

namespace Brimerel.MIP.UI.InstrumentModule.ViewModels
{
    using InstrumentModule = Brimerel.MIP.UI.InstrumentModule;
    /// <summary>
    ///     Abstract class responsible of the wizard
    /// </summary>
    public abstract class FilterWizardViewModel : WizardViewModel<FilterContainerWizardViewModel>
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="FilterWizardViewModel"/> class.
        /// </summary>
        /// <param name="filterContainerViewModel">The filter container view model.</param>
        /// <param name="actionType">Type of the action.</param>
        /// <param name="containerIndex">Index of the container.</param>
        public FilterWizardViewModel(FilterContainerWizardViewModel filterContainerViewModel, FilterWizardActionType actionType,
            int containerIndex)
            : base(filterContainerViewModel)
        {
            // ActionType and ContainerIndex are set only here, so they stay fixed for the wizard's
            // lifetime.
            ActionType = actionType;
            ContainerIndex = containerIndex;
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised by FinishStep after the dialog has been closed, so handlers run with the wizard
        /// window already gone.
        /// </summary>
        public event EventHandler WizardFinished;

        #endregion

        #region Properties

        /// <summary>
        ///     Gets or sets the filter.
        /// </summary>
        /// <value>The filter.</value>
        public FilterViewModel Filter
        {
            get;
            protected set;
        }

        /// <summary>
        ///     Gets or sets the filter pair.
        /// </summary>
        /// <value>The filter pair.</value>
        public FilterPairViewModel FilterPair
        {
            get;
            protected set;
        }

        /// <summary>
        ///     Gets a value controling which actions are possible with wizard.
        /// </summary>
        /// <value>The type of the action.</value>
        /// <seealso cref="Brimerel.MIP.UI.InstrumentModule.ViewModels.FilterWizardActionType"/>
        public FilterWizardActionType ActionType { get; private set; }

        /// <summary>
        ///     Gets or sets the theme.
        /// </summary>
        /// <value>The theme.</value>
        public string Theme
        {
            get
            {
                // Reads and writes the shared ThemeObject.DefaultInstance, so setting Theme here
                // changes it for every other user of that instance.
                return ThemeObject.DefaultInstance.Theme;
            }
            set
            {
                ThemeObject.DefaultInstance.Theme = value;
            }
        }

        /// <summary>
        ///     Gets a value representing slot index (filter position).
        /// </summary>
        /// <value>The index of the container.</value>
        public int ContainerIndex { get; private set; }

        /// <summary>
        ///     Gets the text of wizard finish button.
        /// </summary>
        /// <value>The text of wizard finish button.</value>
        /// <seealso cref="Brimerel.MIP.UI.App.WpfUI.Common.WizardViewModel&lt;T&gt;"/>
        public string AddFilterWizardFinishText
        {
            get
            {
                // The validate text is used only when the pair's container is in filter-pair mode
                // and the pair sits on the excitation side. A missing pair or container falls back
                // to the finish text.
                return FilterPair != null && FilterPair.FilterContainer != null
                       && FilterPair.FilterContainer.IsFilterPairs
                       && FilterPair.FilterContainerType == Platform.Domain.FilterContainerType.Excitation
                           ? InstrumentModule.Resources.InstrumentModule.SetupWizardValidateBtn
                           : InstrumentModule.Resources.InstrumentModule.SetupWizardFinishBtn;
            }
        }

        #endregion

        #region Methods

        public abstract void CreateSteps();

        protected override void FinishStep()
        {
            // The dialog is closed before WizardFinished is raised, so listeners never see the
            // dialog still open.
            BusinessObject.CloseDialog();
            // Raise the wizard finished event
            if (this.WizardFinished != null) { this.WizardFinished(this, EventArgs.Empty); }
        }

        #endregion
    }
}
