using System.Windows.Controls;

namespace Brimerel.MIP.UI.InstrumentModule.Views.FilterWizard
{
    /// <summary>
    /// Wizard step view over <see cref="ViewModels.FilterWizard.AddFilterDefinitionViewModel"/>.
    /// </summary>
    public partial class AddFilterDefinitionView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AddFilterDefinitionView"/> class.
        /// </summary>
        public AddFilterDefinitionView()
        {
            // This constructor sets no DataContext, so the bindings use one given from outside or
            // inherited.
            InitializeComponent();
        }
    }
}
