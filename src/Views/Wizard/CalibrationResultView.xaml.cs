using System.Windows.Controls;

namespace Brimerel.MIP.UI.InstrumentModule.Views.Wizard
{
    /// <summary>
    /// Calibration step 3 over CalibrationResultViewModel: progress and result.
    /// </summary>
    public partial class CalibrationResultView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CalibrationResultView"/> class.
        /// </summary>
        public CalibrationResultView()
        {
            // This constructor sets no DataContext, so the bindings use one given from outside or
            // inherited.
            InitializeComponent();
        }
    }
}
