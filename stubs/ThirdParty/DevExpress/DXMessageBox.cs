// Stand-in for DevExpress WPF (DevExpress.Xpf.Core.DXMessageBox over WPF's MessageBox; the DevExpress.Xpf.Grid
// namespace the views import).
using System.Windows;

namespace DevExpress.Xpf.Core
{
    /// <summary>
    /// Shows message boxes through <see cref="MessageBox"/>.
    /// </summary>
    public static class DXMessageBox
    {
        /// <summary>Shows <paramref name="messageBoxText"/> with an OK button.</summary>
        public static MessageBoxResult Show(string messageBoxText)
        {
            return MessageBox.Show(messageBoxText);
        }

        /// <summary>Shows a message box with caption and buttons.</summary>
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            return MessageBox.Show(messageBoxText, caption, button);
        }

        /// <summary>Shows a message box with caption, buttons and icon.</summary>
        public static MessageBoxResult Show(
            string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            return MessageBox.Show(messageBoxText, caption, button, icon);
        }
    }
}

namespace DevExpress.Xpf.Grid
{
    /// <summary>
    /// Marks the namespace (imported by the module's views; no grid type is used).
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}
