// Stand-in for the shell library App.WpfUI.Common (Brimerel.MIP.UI.App.WpfUI.Common.UserControls.DialogWindow):
// a plain dialog window owned by the application's main window; callers set its content, size and position.
using System.Windows;

namespace Brimerel.MIP.UI.App.WpfUI.Common.UserControls
{
    /// <summary>
    /// Dialog window.
    /// </summary>
    public class DialogWindow : Window
    {
        #region Constructors

        /// <summary>
        /// Initializes a dialog window owned by the application's main window (when there is one).
        /// </summary>
        public DialogWindow()
        {
            ShowInTaskbar = false;
            var application = Application.Current;
            if (application != null && application.MainWindow != null && application.MainWindow.IsVisible)
            {
                Owner = application.MainWindow;
            }
        }

        #endregion
    }
}
