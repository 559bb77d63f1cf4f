using System.Windows.Controls;

namespace Brimerel.MIP.UI.InstrumentModule.Views.Wizard
{
    /// <summary>
    /// Calibration step 2 over StartCalibrationViewModel: the module serial number(s).
    /// </summary>
    public partial class StartCalibrationView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StartCalibrationView"/> class.
        /// </summary>
        public StartCalibrationView()
        {
            // This constructor sets no DataContext, so the bindings use one given from outside or
            // inherited.
            InitializeComponent();
        }
    }
}
