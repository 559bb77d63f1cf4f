using System.Windows.Controls;

namespace Brimerel.MIP.UI.InstrumentModule.Views.FilterWizard
{
    /// <summary>
    /// Wizard step view over <see cref="ViewModels.FilterWizard.AddFilterFinalViewModel"/>.
    /// </summary>
    public partial class AddFilterFinalView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AddFilterFinalView"/> class.
        /// </summary>
        public AddFilterFinalView()
        {
            // This constructor sets no DataContext, so the bindings use one given from outside or
            // inherited.
            InitializeComponent();
        }
    }
}
