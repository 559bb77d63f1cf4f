using System;
using System.Globalization;
using System.Windows.Data;
using Brimerel.MIP.UI.InstrumentModule.ViewModels;

namespace Brimerel.MIP.UI.InstrumentModule.Converters
{
    /// <summary>
    /// Parameter of a wheel position's <c>AddFilterCommand</c> from [position, wheel index]: the
    /// <see cref="FilterPositionViewModel"/> (its wheel type picks the container), else the wheel index.
    /// </summary>
    public class AddFilterCommandParameterConverter : IMultiValueConverter
    {
        /// <summary>
        /// Returns the position if given, else the wheel index.
        /// </summary>
        /// <param name="values">The position and the wheel index.</param>
        /// <param name="targetType">Not used.</param>
        /// <param name="parameter">Not used.</param>
        /// <param name="culture">Not used.</param>
        /// <returns>The command parameter.</returns>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // A position takes precedence. When values[0] is no FilterPositionViewModel (null or
            // not yet bound), the boxed wheel index is returned. The cast to object lets both
            // sides of ?? share one type.
            return (object)(values[0] as FilterPositionViewModel) ?? ContainerIndexCommandParameterConverter.GetIndex(values);
        }

        /// <summary>
        /// Not supported.
        /// </summary>
        /// <returns>Throws exception.</returns>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Parameter of the filter container's edit, remove, add-pair, revalidate and scaling-factor commands from
    /// [selected item, wheel index]: the wheel index (filters: 0 excitation or only wheel, 1 emission; filter pairs:
    /// 0 fluorometric pairs, 1 luminometric filters), from which the view model takes its selected item.
    /// </summary>
    public class ContainerIndexCommandParameterConverter : IMultiValueConverter
    {
        /// <summary>
        /// Returns the wheel index.
        /// </summary>
        /// <param name="values">The selected item and the wheel index.</param>
        /// <param name="targetType">Not used.</param>
        /// <param name="parameter">Not used.</param>
        /// <param name="culture">Not used.</param>
        /// <returns>The wheel index.</returns>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // values[0] is not read here; only the wheel index decides the parameter.
            return GetIndex(values);
        }

        /// <summary>
        /// Not supported.
        /// </summary>
        /// <returns>Throws exception.</returns>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Gets the wheel index, the second value (0 while it is unset).
        /// </summary>
        /// <param name="values">The converter's values.</param>
        /// <returns>The wheel index.</returns>
        internal static int GetIndex(object[] values)
        {
            // A missing second value, or one that is not yet an int (e.g. unset while the binding
            // resolves), gives 0, the excitation or only wheel, rather than throwing.
            return values.Length > 1 && values[1] is int ? (int)values[1] : 0;
        }
    }
}
