using System.Windows.Controls;

namespace Brimerel.MIP.UI.InstrumentModule.Views.Wizard
{
    /// <summary>
    /// Align step 3 over AlignResultViewModel: progress and result.
    /// </summary>
    public partial class AlignResultView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AlignResultView"/> class.
        /// </summary>
        public AlignResultView()
        {
            // This constructor sets no DataContext, so the bindings use one given from outside or
            // inherited.
            InitializeComponent();
        }
    }
}
