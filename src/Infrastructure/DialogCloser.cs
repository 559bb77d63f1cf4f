using System.Windows;
using System.Windows.Controls.Primitives;

namespace Brimerel.MIP.UI.InstrumentModule.Infrastructure
{
    /// <summary>
    /// Attached <c>DialogResult</c> for a button in a dialog's data template: a click sets it as the
    /// <see cref="Window.DialogResult"/> of the button's window, which closes the modal dialog.
    /// </summary>
    public static class DialogCloser
    {
        #region Fields

        /// <summary>Identifies the DialogResult attached property.</summary>
        public static readonly DependencyProperty DialogResultProperty = DependencyProperty.RegisterAttached(
            "DialogResult", typeof(bool?), typeof(DialogCloser), new PropertyMetadata(null, OnDialogResultChanged));

        #endregion

        #region Methods

        /// <summary>Gets the result the button sets.</summary>
        public static bool? GetDialogResult(ButtonBase button)
        {
            return (bool?)button.GetValue(DialogResultProperty);
        }

        /// <summary>Sets the result the button sets.</summary>
        public static void SetDialogResult(ButtonBase button, bool? value)
        {
            button.SetValue(DialogResultProperty, value);
        }

        private static void OnDialogResultChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var button = (ButtonBase)d;
            // Removing first keeps exactly one handler per button when the result is set more than
            // once, so one click never fires twice.
            button.Click -= OnClick;
            button.Click += OnClick;
        }

        private static void OnClick(object sender, RoutedEventArgs e)
        {
            var button = (ButtonBase)sender;
            // A button that is not inside a window does nothing on click.
            var window = Window.GetWindow(button);
            if (window != null)
            {
                // The result is read at click time, so the latest value counts. Setting
                // DialogResult is only valid on a window shown with ShowDialog; WPF throws
                // otherwise.
                window.DialogResult = GetDialogResult(button);
            }
        }

        #endregion
    }
}
