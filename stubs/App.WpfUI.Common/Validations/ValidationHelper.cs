// Stand-in for the shell library App.WpfUI.Common (Brimerel.MIP.UI.App.WpfUI.Common.Validations.ValidationHelper):
// message boxes for validation messages and questions (WPF MessageBox).
using System.Windows;

namespace Brimerel.MIP.UI.App.WpfUI.Common.Validations
{
    /// <summary>
    /// Shows validation messages.
    /// </summary>
    public static class ValidationHelper
    {
        #region Public Methods

        /// <summary>
        /// Shows a message and returns the button the user chose.
        /// </summary>
        public static MessageBoxResult ShowMessageBox(string text, string caption, MessageBoxButton button, MessageBoxImage image)
        {
            return MessageBox.Show(text, caption, button, image);
        }

        /// <summary>
        /// Asks a question and returns the button the user chose.
        /// </summary>
        public static MessageBoxResult ShowMessageBoxQuestion(string text, string caption, MessageBoxButton button, MessageBoxImage image)
        {
            return MessageBox.Show(text, caption, button, image);
        }

        #endregion
    }
}
