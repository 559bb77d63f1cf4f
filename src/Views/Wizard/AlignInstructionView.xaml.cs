using System.Windows.Controls;

namespace Brimerel.MIP.UI.InstrumentModule.Views.Wizard
{
    /// <summary>
    /// Align step 1 over AlignInstructionsViewModel: the instruction while the tray opens.
    /// </summary>
    public partial class AlignInstructionView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AlignInstructionView"/> class.
        /// </summary>
        public AlignInstructionView()
        {
            // This constructor sets no DataContext, so the bindings use one given from outside or
            // inherited.
            InitializeComponent();
        }
    }
}
