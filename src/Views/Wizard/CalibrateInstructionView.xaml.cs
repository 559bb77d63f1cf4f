using System.Windows.Controls;

namespace Brimerel.MIP.UI.InstrumentModule.Views.Wizard
{
    /// <summary>
    /// Calibration step 1 over CalibrateInstructionsViewModel: the instruction.
    /// </summary>
    public partial class CalibrateInstructionView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CalibrateInstructionView"/> class.
        /// </summary>
        public CalibrateInstructionView()
        {
            // This constructor sets no DataContext, so the bindings use one given from outside or
            // inherited.
            InitializeComponent();
        }
    }
}
