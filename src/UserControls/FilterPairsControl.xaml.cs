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

        public static readonly DependencyProperty FilterContainerProperty = DependencyProperty.Register(
            "FilterContainer", typeof (FilterContainerViewModel), typeof (FilterPairsControl), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty FilterPairPositionProperty = DependencyProperty.Register(
            "FilterPairPosition", typeof (FilterPositionViewModel), typeof (FilterPairsControl), new FrameworkPropertyMetadata(null));

        public FilterPairsControl()
        {
            // The merged dictionary has to be in place before InitializeComponent, because static
            // resource lookups in the XAML are resolved while it runs.
            Resources.MergedDictionaries.Add(new ResourceDictionary { Source = FiltersControl.FilterResourcesUri });
            InitializeComponent();
        }


        /// <summary>
        /// Index of the wheel. Needed when more than one filter container is available.
        /// </summary>
        public int FilterContainerIndex
        {
            // WPF bindings call GetValue and SetValue directly and skip these CLR wrappers, so
            // logic added to the setters would not run for bound values.
            get { return (int)GetValue(FilterContainerIndexProperty); }
            set { SetValue(FilterContainerIndexProperty, value); }
        }

        /// <summary>
        /// The filter container view model whose commands the buttons execute.
        /// </summary>
        public FilterContainerViewModel FilterContainer
        {
            get { return (FilterContainerViewModel)GetValue(FilterContainerProperty); }
            set { SetValue(FilterContainerProperty, value); }
        }

        /// <summary>
        /// The wheel position of a filter pair (first input of the add button's parameter).
        /// </summary>
        public FilterPositionViewModel FilterPairPosition
        {
            get { return (FilterPositionViewModel)GetValue(FilterPairPositionProperty); }
            set { SetValue(FilterPairPositionProperty, value); }
        }
    }
}
