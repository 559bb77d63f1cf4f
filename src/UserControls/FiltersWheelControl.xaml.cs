/*
 * Code-behind for a filter wheel control that exposes its geometry as bindable dependency
 * properties. The defaults describe the wheel at scale 1 inside a 200-unit square container.
 * Whenever the viewbox resizes, the code computes Scale from its smaller side and recomputes every
 * size from its default times that Scale. The values therefore always grow or shrink together.
 */
using System.Windows;
using System.Windows.Controls;

namespace Brimerel.MIP.UI.InstrumentModule.UserControls
{
    public partial class FiltersWheelControl
    {
        /// <summary>
        /// The metadata defaults refer to private constants declared further down. This works
        /// because constants are compile-time values.
        /// </summary>
        public static readonly DependencyProperty ScaleProperty = DependencyProperty.Register("Scale",
            typeof(double), typeof(FiltersWheelControl), new FrameworkPropertyMetadata(DefaultScale));

        public static readonly DependencyProperty ContainerWidthProperty = DependencyProperty.Register("ContainerWidth",
            typeof(double), typeof(FiltersWheelControl), new FrameworkPropertyMetadata(DefaultContainerWidth));

        public static readonly DependencyProperty RadiusProperty = DependencyProperty.Register("Radius",
            typeof(double), typeof(FiltersWheelControl), new FrameworkPropertyMetadata(DefaultRadius));

        public static readonly DependencyProperty FilterWidthProperty = DependencyProperty.Register("FilterWidth",
            typeof(double), typeof(FiltersWheelControl), new FrameworkPropertyMetadata(DefaultFilterWidth));

        public static readonly DependencyProperty FilterDistanceProperty = DependencyProperty.Register("FilterDistance",
            typeof(double), typeof(FiltersWheelControl), new FrameworkPropertyMetadata(DefaultFilterDistance));

        public static readonly DependencyProperty NumberDistanceProperty = DependencyProperty.Register("NumberDistance",
            typeof(double), typeof(FiltersWheelControl), new FrameworkPropertyMetadata(DefaultNumberDistance));

        public static readonly DependencyProperty FilterTechnologiesLocationProperty = DependencyProperty.Register(
            "FilterTechnologiesLocation",
            typeof(double), typeof(FiltersWheelControl),
            new FrameworkPropertyMetadata(DefaultFilterTechnologiesLocation));

        public static readonly DependencyProperty FilterTechnologiesWidthProperty = DependencyProperty.Register(
            "FilterTechnologiesWidth",
            typeof(double), typeof(FiltersWheelControl),
            new FrameworkPropertyMetadata(DefaultFilterTechnologiesWidth));

        public static readonly DependencyProperty FilterContainerIndexProperty = DependencyProperty.Register(
            "FilterContainerIndex",
            typeof(int), typeof(FiltersWheelControl),
            new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Reference geometry at scale 1. Each value below is multiplied by Scale when the control
        /// resizes.
        /// </summary>
        private const double DefaultScale = 1;
        private const double DefaultContainerWidth = 200;
        private const double DefaultRadius = 100;
        private const double DefaultFilterWidth = 35;
        private const double DefaultFilterDistance = 72;
        private const double DefaultNumberDistance = 42;
        private const double DefaultFilterTechnologiesLocation = 75;
        private const double DefaultFilterTechnologiesWidth = 50;

        public FiltersWheelControl()
        {
            InitializeComponent();
        }

        public double ContainerWidth
        {
            get { return (double) GetValue(ContainerWidthProperty); }
            set { SetValue(ContainerWidthProperty, value); }
        }

        public double Radius
        {
            get { return (double) GetValue(RadiusProperty); }
            set { SetValue(RadiusProperty, value); }
        }

        public double FilterWidth
        {
            get { return (double) GetValue(FilterWidthProperty); }
            set { SetValue(FilterWidthProperty, value); }
        }

        public double FilterDistance
        {
            get { return (double) GetValue(FilterDistanceProperty); }
            set { SetValue(FilterDistanceProperty, value); }
        }

        public double NumberDistance
        {
            get { return (double) GetValue(NumberDistanceProperty); }
            set { SetValue(NumberDistanceProperty, value); }
        }

        public double Scale
        {
            get { return (double) GetValue(ScaleProperty); }
            set { SetValue(ScaleProperty, value); }
        }

        public double FilterTechnologiesLocation
        {
            get { return (double) GetValue(FilterTechnologiesLocationProperty); }
            set { SetValue(FilterTechnologiesLocationProperty, value); }
        }

        public double FilterTechnologiesWidth
        {
            get { return (double) GetValue(FilterTechnologiesWidthProperty); }
            set { SetValue(FilterTechnologiesWidthProperty, value); }
        }

        public int FilterContainerIndex
        {
            get { return (int) GetValue(FilterContainerIndexProperty); }
            set { SetValue(FilterContainerIndexProperty, value); }
        }

        // Calculates Scale every time when FilterContainer change its size
        private void FilterContainerViewBox_OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Actual sizes are the rendered sizes after layout, not the requested Width and
            // Height.
            var width = FilterContainerViewBox.ActualWidth;
            var height = FilterContainerViewBox.ActualHeight;

            // Using the smaller side keeps the square wheel inside both dimensions. For example,
            // 300×250 gives 250, so Scale is 1.25, Radius is 125 and FilterWidth is 43.75.
            var smallestValue = width < height ? width : height;

            // A zero-sized viewbox gives Scale 0, which collapses every size below to 0.
            Scale = smallestValue / DefaultContainerWidth;

            // This always equals smallestValue, because 200 × (smallestValue / 200) cancels out.
            ContainerWidth = DefaultContainerWidth * Scale;
            // Every size is derived from its constant, not from its current value, so repeated
            // resizes never compound the scaling.
            Radius = DefaultRadius * Scale;
            FilterWidth = DefaultFilterWidth * Scale;
            FilterDistance = DefaultFilterDistance * Scale;
            NumberDistance = DefaultNumberDistance * Scale;
            FilterTechnologiesLocation =
                DefaultFilterTechnologiesLocation * Scale;
            FilterTechnologiesWidth = DefaultFilterTechnologiesWidth * Scale;
        }
    }
}
