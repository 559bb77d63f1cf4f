using System;
using System.Windows;
using System.Windows.Markup;
using System.Xaml;

namespace Brimerel.MIP.UI.InstrumentModule.Infrastructure
{
    /// <summary>
    /// Binding markup extension for targets outside the element tree (e.g. <c>CollectionContainer.Collection</c>):
    /// it finds the element named <see cref="ElementName"/> while the XAML loads and binds to it as the source.
    /// </summary>
    [MarkupExtensionReturnType(typeof(object))]
    public class Binding : MarkupExtension
    {
        #region Properties

        /// <summary>
        /// Gets or sets the property path on the named element.
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// Gets or sets the x:Name of the source element.
        /// </summary>
        public string ElementName { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Returns the binding to the named element.
        /// </summary>
        /// <param name="serviceProvider">The XAML services.</param>
        /// <returns>The binding expression for the target.</returns>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // The name resolver is tried first. It can return null when the name is not in scope
            // or not yet registered at this point of loading.
            var nameResolver = serviceProvider.GetService(typeof(IXamlNameResolver)) as IXamlNameResolver;
            var source = nameResolver != null ? nameResolver.Resolve(ElementName) : null;
            if (source == null)
            {
                // Fallback: the root object itself if it carries the name, else a FindName search
                // in its namescope.
                var rootProvider = serviceProvider.GetService(typeof(IRootObjectProvider)) as IRootObjectProvider;
                var root = rootProvider != null ? rootProvider.RootObject as FrameworkElement : null;
                if (root != null)
                {
                    source = root.Name == ElementName ? root : root.FindName(ElementName);
                }
            }

            // Source can still be null here when neither lookup finds the name. The framework
            // Binding's ProvideValue with the same provider yields the expression for the target.
            return new System.Windows.Data.Binding(Path) { Source = source }.ProvideValue(serviceProvider);
        }

        #endregion
    }
}
