using System;
using System.Globalization;
using System.Windows.Data;
using Brimerel.MIP.UI.InstrumentModule.Models;
using Brimerel.MIP.UI.InstrumentModule.ViewModels;

namespace Brimerel.MIP.UI.InstrumentModule.Converters
{
    /// <summary>
    /// Converter to determine if a tab on the <see cref="InstrumentSetupViewModel"/> shall be visible.
    /// </summary>
    public class InstrumentSetupViewTabVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Converts the inputs to a boolean.
        /// </summary>
        /// <param name="value">Input <see cref="IValueConverter.Convert"/></param>
        /// <param name="targetType">targetType <see cref="IValueConverter.Convert"/></param>
        /// <param name="parameter">parameter <see cref="IValueConverter.Convert"/></param>
        /// <param name="culture">culture <see cref="IValueConverter.Convert"/></param>
        /// <returns>bool that shows if the tab shall be visible.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The parameter must be a boxed Int16. A XAML string or an int parameter is not Int16,
            // so it falls back to 0 and the General tab is evaluated.
            short tabIndex = parameter is Int16 ? (Int16)parameter : default(short);
            InstrumentSetupViewModel viewModel = value as InstrumentSetupViewModel;
            // Without the setup view model, no tab is visible.
            if (viewModel == null)
            {
                return false;
            }

            // At most one tab is visible. A tab shows only if every lower-numbered section is
            // absent, so the first present section in the order General, Dispenser, Luminescence,
            // Report, Filter wins. For example, no general settings but dispensers and reports
            // show only tab 1.
            switch (tabIndex)
            {
                case 0: // General settings
                    if (viewModel.SetupParameters.SetupModelGeneral.HasGeneral)
                    {
                        return true;
                    }

                    return false;

                case 1: // Dispenser settings
                    if (!viewModel.SetupParameters.SetupModelGeneral.HasGeneral &&
                         viewModel.SetupParameters.SetupModelDispenser.HasDispensers)
                    {
                        return true;
                    }

                    return false;

                case 2: // Luminescence settings
                    if (!viewModel.SetupParameters.SetupModelGeneral.HasGeneral &&
                        !viewModel.SetupParameters.SetupModelDispenser.HasDispensers &&
                         viewModel.SetupParameters.SetupModelLumino.HasLumino)
                    {
                        return true;
                    }

                    return false;

                case 3: // Report settings
                    if (!viewModel.SetupParameters.SetupModelGeneral.HasGeneral &&
                        !viewModel.SetupParameters.SetupModelDispenser.HasDispensers &&
                        !viewModel.SetupParameters.SetupModelLumino.HasLumino &&
                         viewModel.SetupParameters.SetupModelReport.HasReports)
                    {
                        return true;
                    }

                    return false;

                // The filter check reads SetupParameters itself, not a sub-model.
                case 4: // Filter settings
                    if (!viewModel.SetupParameters.SetupModelGeneral.HasGeneral &&
                        !viewModel.SetupParameters.SetupModelDispenser.HasDispensers &&
                        !viewModel.SetupParameters.SetupModelLumino.HasLumino &&
                        !viewModel.SetupParameters.SetupModelReport.HasReports &&
                         viewModel.SetupParameters.HasFilters)
                    {
                        return true;
                    }

                    return false;

                // Unknown tab indices are never visible.
                default:
                    return false;
            }
        }

        /// <summary>
        /// Convert back function. Not used.
        /// </summary>
        /// <param name="value">Input <see cref="IValueConverter.ConvertBack"/></param>
        /// <param name="targetType">targetType <see cref="IValueConverter.ConvertBack"/></param>
        /// <param name="parameter">parameter <see cref="IValueConverter.ConvertBack"/></param>
        /// <param name="culture">culture <see cref="IValueConverter.ConvertBack"/></param>
        /// <returns>Throws exception.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException("not implemented");
        }
    }
}
