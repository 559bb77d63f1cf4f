using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;

namespace Brimerel.MIP.UI.InstrumentModule.Converters
{
    /// <summary>
    /// An instrument's state text from [InstrumentsViewModel.InstrumentToolTips, serial number]: its entry, keyed by serial number.
    /// </summary>
    public class InstrumentToolTipConverter : IMultiValueConverter
    {
        /// <summary>
        /// Returns the serial number's entry in the tooltips.
        /// </summary>
        /// <param name="values">The tooltips by serial number and the serial number.</param>
        /// <param name="targetType">Not used.</param>
        /// <param name="parameter">Not used.</param>
        /// <param name="culture">Not used.</param>
        /// <returns>The entry, null where there is none.</returns>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // values[0] and values[1] are indexed directly, so the binding must supply at least
            // two values.
            var toolTips = values[0] as IDictionary<string, string>;
            string toolTip;
            // Null when the dictionary is missing, the serial number is not a string (e.g. while
            // unbound) or has no entry.
            return toolTips != null && values[1] is string && toolTips.TryGetValue((string)values[1], out toolTip) ? toolTip : null;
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
}
