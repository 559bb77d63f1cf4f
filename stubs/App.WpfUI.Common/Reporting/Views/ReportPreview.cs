// Stand-in for the shell library App.WpfUI.Common (Brimerel.MIP.UI.App.WpfUI.Common.Reporting.Views.ReportPreview):
// modal preview window of a report; SetDocumentSource shows the C1 document's text.
using System.Windows;
using C1.C1Preview;
using Brimerel.MIP.UI.App.WpfUI.Common.Controls;

namespace Brimerel.MIP.UI.App.WpfUI.Common.Reporting.Views
{
    /// <summary>
    /// Report preview window.
    /// </summary>
    public class ReportPreview : Window
    {
        #region Fields

        private readonly TextDocumentViewer _viewer = new TextDocumentViewer { Text = "Building report..." };

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes the preview over the view model that builds the report.
        /// </summary>
        public ReportPreview(object viewModel, string title)
        {
            DataContext = viewModel;
            Title = title;
            Width = 800;
            Height = 700;
            ShowInTaskbar = false;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            Content = _viewer;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Shows the document (as text).
        /// </summary>
        public void SetDocumentSource(C1PrintDocument document)
        {
            _viewer.Text = document != null ? document.GetText() : string.Empty;
        }

        #endregion
    }
}
