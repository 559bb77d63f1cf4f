using System.Windows.Controls;

namespace Brimerel.MIP.UI.InstrumentModule.Views.FilterWizard
{
    /// <summary>
    /// Wizard step view over <see cref="ViewModels.FilterWizard.RemoveFilterFinalViewModel"/>.
    /// </summary>
    public partial class RemoveFilterFinalView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RemoveFilterFinalView"/> class.
        /// </summary>
        public RemoveFilterFinalView()
        {
            // This constructor sets no DataContext, so the bindings use one given from outside or
            // inherited.
            InitializeComponent();
        }
    }
}
