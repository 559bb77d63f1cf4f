// Stand-in for the shell library App.WpfUI.Common (Brimerel.MIP.UI.App.WpfUI.Common.ViewModels.ExecutionProgressCircleViewModel):
// view model of a progress indicator shown while an operation runs.
namespace Brimerel.MIP.UI.App.WpfUI.Common.ViewModels
{
    /// <summary>
    /// View model of a progress indicator.
    /// </summary>
    public class ExecutionProgressCircleViewModel : ViewModelBase
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ExecutionProgressCircleViewModel"/> class.
        /// </summary>
        public ExecutionProgressCircleViewModel()
            : base(System.Guid.Empty)
        {
        }

        #endregion

        #region Properties

        /// <summary>Gets or sets whether the operation runs.</summary>
        public bool IsRunning
        {
            get { return Get<bool>(); }
            set { Set(value); }
        }

        #endregion
    }
}
