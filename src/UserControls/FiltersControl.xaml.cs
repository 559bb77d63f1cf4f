using System.Windows;
using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.UI.InstrumentModule.ViewModels;

namespace Brimerel.MIP.UI.InstrumentModule.UserControls
{
    /// <summary>
    /// Interaction logic for FiltersControl.xaml
    /// </summary>
    public partial class FiltersControl
    {
        public static readonly DependencyProperty FilterContainerIndexProperty = DependencyProperty.Register(
            "FilterContainerIndex", typeof (int), typeof (FiltersControl), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty FilterContainerProperty = DependencyProperty.Register(
            "FilterContainer", typeof (FilterContainerViewModel), typeof (FiltersControl), new FrameworkPropertyMetadata(null));

        /// <summary>
        /// The registered name has to match the CLR property name, or XAML and bindings will not
        /// find the property.
        /// </summary>
        public static readonly DependencyProperty FilterPositionProperty = DependencyProperty.Register(
            "FilterPosition", typeof (FilterPositionViewModel), typeof (FiltersControl), new FrameworkPropertyMetadata(null));

        /// <summary>The dictionary with the styles, images and converters the XAML names, loaded before it.</summary>
        internal static readonly System.Uri FilterResourcesUri = new System.Uri(
            "/MIP.UI.Reader.Module.Instrument;component/Templates/FilterDataTemplates.xaml", System.UriKind.Relative);

        public FiltersControl()
        {
            // Merged before InitializeComponent, because static resource lookups in the XAML are
            // resolved while it runs.
            Resources.MergedDictionaries.Add(new ResourceDictionary { Source = FilterResourcesUri });
            InitializeComponent();
        }

        /// <summary>
        /// Index of the wheel. Needed when more than one filter container is available.
        /// </summary>
        public int FilterContainerIndex
        {
            // WPF bindings call GetValue and SetValue directly and skip these CLR wrappers, so
            // logic added to the setters would not run for bound values.
            get { return (int) GetValue(FilterContainerIndexProperty); }
            set { SetValue(FilterContainerIndexProperty, value); }
        }

        /// <summary>
        /// The filter container view model whose commands the buttons execute.
        /// </summary>
        public FilterContainerViewModel FilterContainer
        {
            get { return (FilterContainerViewModel) GetValue(FilterContainerProperty); }
            set { SetValue(FilterContainerProperty, value); }
        }

        /// <summary>
        /// The wheel position the add button adds a filter to (its wheel names the header).
        /// </summary>
        public FilterPositionViewModel FilterPosition
        {
            get { return (FilterPositionViewModel) GetValue(FilterPositionProperty); }
            set { SetValue(FilterPositionProperty, value); }
        }
    }
}
