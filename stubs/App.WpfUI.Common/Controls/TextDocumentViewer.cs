// Stand-in for the shell library App.WpfUI.Common (Brimerel.MIP.UI.App.WpfUI.Common.Controls):
// read-only, scrollable, fixed-width text view (shows a report's text in the preview window).
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Brimerel.MIP.UI.App.WpfUI.Common.Controls
{
    /// <summary>
    /// Read-only text view.
    /// </summary>
    public class TextDocumentViewer : TextBox
    {
        #region Constructors

        /// <summary>
        /// Initializes the viewer.
        /// </summary>
        public TextDocumentViewer()
        {
            IsReadOnly = true;
            FontFamily = new FontFamily("Consolas, Courier New");
            HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
            VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
            TextWrapping = TextWrapping.NoWrap;
            Padding = new Thickness(8);
        }

        #endregion
    }
}
