/*
 * Code-behind that binds the view to the shared instruments view model. It gives the model a
 * Confirm callback that shows a DevExpress yes/no message box and returns true only when Yes is
 * chosen.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using Brimerel.MIP.UI.InstrumentModule.ViewModels;
using DevExpress.Xpf.Core;
using Brimerel.MIP.UI.InstrumentModule.Resources;

namespace Brimerel.MIP.UI.InstrumentModule.Views
{
    /// <summary>
    /// Interaction logic for InstrumentView.xaml
    /// </summary>
    public partial class InstrumentView
    {
        public InstrumentView(InstrumentsViewModel viewModel)
        {
            DataContext = viewModel;
            viewModel.Confirm = (msg, capt) => DXMessageBox.Show(msg, capt, MessageBoxButton.YesNo) == MessageBoxResult.Yes; 
            InitializeComponent();
        }
    }
}
