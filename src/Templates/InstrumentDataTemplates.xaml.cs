using System.Windows;
using System.Windows.Controls;
using Brimerel.MIP.UI.InstrumentModule.ViewModels;

namespace Brimerel.MIP.UI.InstrumentModule.Templates
{
    /// <summary>
    /// Code-behind of the module's dialog data templates: keeps the report options chosen in the
    /// setup dialog's report list in <c>SetupModelReport.SelectedReportOptions</c>, which the report reads.
    /// </summary>
    public partial class InstrumentDataTemplates : ResourceDictionary
    {
        #region Private Methods

        private void ReportOptionsSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var setup = ((FrameworkElement)sender).DataContext as InstrumentSetupViewModel;
            if (setup == null)
            {
                return;
            }

            var selected = setup.SetupParameters.SetupModelReport.SelectedReportOptions;
            foreach (var item in e.RemovedItems)
            {
                selected.Remove(item);
            }

            foreach (var item in e.AddedItems)
            {
                selected.Add(item);
            }
        }

        #endregion
    }
}
