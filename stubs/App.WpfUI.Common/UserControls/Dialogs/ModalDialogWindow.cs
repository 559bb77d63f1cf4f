// Stand-in for the shell library App.WpfUI.Common (Brimerel.MIP.UI.App.WpfUI.Common.UserControls.Dialogs.ModalDialogWindow):
// a modal window that shows its DataContext through the data templates it is given.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Brimerel.MIP.UI.App.WpfUI.Common.UserControls.Dialogs
{
    /// <summary>
    /// Modal dialog showing a view model through data templates.
    /// </summary>
    public class ModalDialogWindow : Window
    {
        #region Constructors

        /// <summary>
        /// Initializes the dialog.
        /// </summary>
        /// <param name="dataContext">The view model shown first (e.g. a <see cref="LoadingViewModel"/>).</param>
        /// <param name="dataTemplates">The data templates mapping view models to their views.</param>
        /// <param name="showInTaskbar">Whether the dialog has its own task-bar entry.</param>
        public ModalDialogWindow(object dataContext, ResourceDictionary dataTemplates, bool showInTaskbar)
        {
            if (dataTemplates != null)
            {
                Resources.MergedDictionaries.Add(dataTemplates);
            }
            ShowInTaskbar = showInTaskbar;
            Width = 800;
            Height = 600;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            var application = Application.Current;
            if (application != null && application.MainWindow != null && application.MainWindow.IsVisible)
            {
                Owner = application.MainWindow;
            }
            else
            {
                WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }

            var presenter = new ContentPresenter();
            presenter.SetBinding(ContentPresenter.ContentProperty, new Binding());
            Content = presenter;
            DataContext = dataContext;
        }

        #endregion
    }
}
