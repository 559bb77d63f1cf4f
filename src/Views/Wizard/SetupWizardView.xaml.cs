/*
 * Code-behind for the setup wizard. It binds the setup view model, then builds a fixed 650x330
 * WizardView bound to the model's WizardVM and places it in the XAML's wizardHost panel. The
 * Finish button handler forwards to the view model's Finish with a null argument.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using Brimerel.MIP.UI.InstrumentModule.ViewModels;
using Microsoft.Practices.Prism.Events;
using Brimerel.MIP.UI.App.WpfUI.Common.Events;
using DevExpress.Xpf.Charts;
using Brimerel.MIP.UI.App.WpfUI.Common;

namespace Brimerel.MIP.UI.InstrumentModule.Views.Wizard
{
    /// <summary>
    /// Interaction logic for SetupWizardView.xaml
    /// </summary>
    public partial class SetupWizardView : UserControl, INotifyPropertyChanged
    {
        SetupWizardViewModel _vm;

        public SetupWizardView(SetupWizardViewModel vm)
        {
            DataContext = _vm = vm;
            InitializeComponent();
            // wizardHost exists only after InitializeComponent, so the inner view is added after
            // that call.
            var wizardView = new WizardView { Height = 330, Width = 650, DataContext = _vm.WizardVM };
            wizardHost.Children.Add(wizardView);
        }


        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        #endregion

        /// <summary>
        /// The null check means a click does nothing if no view model has been set.
        /// </summary>
        private void FinishClick(object sender, RoutedEventArgs e)
        {
            if (_vm != null)
                _vm.Finish(null);
        }
    }
}
