// Stand-in for the shell library App.WpfUI.Common (Brimerel.MIP.UI.App.WpfUI.Common wizard framework):
// a wizard step's view model, the step record (view model + view type), route changes and the business object.
using System;

namespace Brimerel.MIP.UI.App.WpfUI.Common
{
    /// <summary>
    /// The object a wizard works on (shared by all its steps).
    /// </summary>
    public interface IWizardBusinessObject
    {
        /// <summary>Cancels the wizard.</summary>
        void Cancel();
    }

    /// <summary>
    /// Base of a wizard step's view model.
    /// </summary>
    /// <typeparam name="T">Type of the wizard's business object.</typeparam>
    public abstract class WizardStepViewModelBase<T> : ViewModelBase
    {
        #region Constructors

        /// <summary>
        /// Initializes a step over the wizard's business object.
        /// </summary>
        protected WizardStepViewModelBase(T businessObject)
            : base(Guid.Empty)
        {
            BusinessObject = businessObject;
        }

        #endregion

        #region Properties

        /// <summary>Gets the wizard's business object.</summary>
        public T BusinessObject { get; private set; }

        /// <summary>Gets the step's name shown by the wizard.</summary>
        public abstract string DisplayName { get; }

        #endregion

        #region Public Methods

        /// <summary>Returns whether the step's input is valid (Next and Finish need it).</summary>
        public abstract bool IsValid();

        /// <summary>Called each time the wizard moves to this step, before it is shown.</summary>
        public virtual void BeforeShow()
        {
        }

        /// <summary>Called when the user leaves this step with Next.</summary>
        public virtual RouteModifier OnNext()
        {
            return null;
        }

        #endregion
    }

    /// <summary>
    /// A step of a wizard: its view model and the type of the view showing it.
    /// </summary>
    /// <typeparam name="T">Type of the wizard's business object.</typeparam>
    public class CompleteStep<T>
    {
        /// <summary>Gets or sets the step's view model.</summary>
        public WizardStepViewModelBase<T> ViewModel { get; set; }

        /// <summary>Gets or sets the type of the view (a WPF element with a parameterless constructor).</summary>
        public Type ViewType { get; set; }

        /// <summary>Gets or sets whether the step has been shown.</summary>
        public bool Visited { get; set; }
    }

    /// <summary>
    /// Changes to a wizard's route, returned by <see cref="WizardStepViewModelBase{T}.OnNext"/>.
    /// </summary>
    public class RouteModifier
    {
    }
}
