using System.Windows;
using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.UI.InstrumentModule.ViewModels;

namespace Brimerel.MIP.UI.InstrumentModule.UserControls
{
    /// <summary>
    /// Interaction logic for FilterPairsControl.xaml
    /// </summary>
    public partial class FilterPairsControl
    {
        public static readonly DependencyProperty FilterContainerIndexProperty = DependencyProperty.Register(
            "FilterContainerIndex", typeof (int), typeof (FilterPairsControl), new FrameworkPropertyMetadata(null));

        public FilterPairsControl()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Index of the wheel. Needed when more than one filter container is available.
        /// </summary>
        public int FilterContainerIndex
        {
            get { return (int)GetValue(FilterContainerIndexProperty); }
            set { SetValue(FilterContainerIndexProperty, value); }
        }
    }
}
