/*
 * Code-behind for the filter wizard view, which takes the given view model as its DataContext
 * before loading its XAML.
 */
using System.Windows.Controls;

namespace Brimerel.MIP.UI.InstrumentModule.Views.FilterWizard
{
    /// <summary>
    /// Interaction logic for FilterWizardView.xaml         
    /// </summary>         
    public partial class FilterWizardView : UserControl
    {
        public FilterWizardView(ViewModels.FilterWizardViewModel vm)
        {
            DataContext = vm;
            InitializeComponent();
        }
    }
}
