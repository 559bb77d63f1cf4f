// Stand-in for the shell library App.WpfUI.Common (Brimerel.MIP.UI.App.WpfUI.Common.LoadingViewModel):
// placeholder content of a modal dialog while its real view model is not yet set.
namespace Brimerel.MIP.UI.App.WpfUI.Common
{
    /// <summary>
    /// View model shown while a dialog loads.
    /// </summary>
    public class LoadingViewModel : ViewModelBase
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="LoadingViewModel"/> class.
        /// </summary>
        public LoadingViewModel()
            : base(System.Guid.Empty)
        {
            Text = "Loading...";
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the text shown while loading.
        /// </summary>
        public string Text { get; private set; }

        #endregion
    }
}
