/*
 * Picks an icon for an instrument as a one-way WPF binding converter. Convert reads the product id
 * of the InstrumentModel's domain instrument to choose an icon name prefix. It then passes that
 * prefix and the model's State to one of two helpers, which append a state-specific suffix to the
 * shared base pack URI and load the result as a new BitmapImage. Product ids with no case get
 * null, so the target shows no image. The only shared data is the base URI constant.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.UI.InstrumentModule.Models;

namespace Brimerel.MIP.UI.InstrumentModule.Converters
{
    /// <summary>
    /// Converts an InstrumentModel to a bitmap image.
    /// </summary>
    public class InstrumentModelToBitmapImageConverter : IValueConverter
    {
        /// <summary>
        /// Root of every icon path. A file is built as base + prefix + suffix, so "Instrument_GO"
        /// in the Locked state loads .../Icons/32x32/Instrument_GO_Locked_32.png from the
        /// App.WpfUI.Common assembly.
        /// </summary>
        private const string BITMAP_BASE_URI = "pack://application:,,,/App.WpfUI.Common;component/Resources/Icons/32x32/";

        /// <summary>
        /// Converts the enums of different readers to a bitmap image
        /// </summary>
        /// <param name="value">Input <see cref="IValueConverter.Convert"/></param>
        /// <param name="targetType">targetType <see cref="IValueConverter.Convert"/></param>
        /// <param name="parameter">parameter <see cref="IValueConverter.Convert"/></param>
        /// <param name="culture">culture <see cref="IValueConverter.Convert"/></param>
        /// <returns>BitmapImage if successful conversion, null otherwise</returns>
        public Object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A direct cast: a value of another type throws InvalidCastException here, and a null
            // value passes the cast but throws NullReferenceException on the next line.
            InstrumentModel instrumentModel = (InstrumentModel)value;

            // The cases differ only in the prefix passed on. An unlisted id falls to the default
            // case and yields null rather than a fallback icon.
            switch (instrumentModel.Instrument.InstrumentType.ProductId)
            {
                case 3001:
                    {
                        return GetBitmapImage("Instrument_VSF", instrumentModel.State);
                    }
                case 357:
                    {
                        return GetBitmapImage("Instrument_FC", instrumentModel.State);
                    }
                case 1510:
                    {
                        return GetBitmapImage("Instrument_GO", instrumentModel.State);
                    }
                case 1530:
                    {
                        return GetBitmapImage("Instrument_Sky", instrumentModel.State);
                    }
                case 1540:
                    {
                        return GetBitmapImage("Instrument_accu", instrumentModel.State);
                    }
                // Both ids share one prefix and are the only ones routed to GetBitmapImageSiLA,
                // which also handles SilaConnectionFailed.
                case 374:
                case 392:
                    {
                        return GetBitmapImageSiLA("Instrument_Ascent", instrumentModel.State);
                    }
                case 3020:
                    {
                        return GetBitmapImage("Instrument_Alpha", instrumentModel.State);
                    }
                default:
                    {
                        return null;
                    }
            }
        }

        /// <summary>
        /// Converts the string to a bitmapImage.
        /// </summary>
        /// <param name="instrument">Instrument type</param> 
        /// <param name="state">Connection state of the instrument </param>
        /// <returns>BitmapImage according to the instrument state</returns>
        private BitmapImage GetBitmapImageSiLA(String instrument, InstrumentState state)
        {
            // Same mapping as GetBitmapImage plus one case for SilaConnectionFailed, so that state
            // gets a per-instrument icon instead of the generic information icon.
            switch (state)
            {
                case InstrumentState.NotConnected: { return new BitmapImage(new Uri(BITMAP_BASE_URI + instrument + "_NotConnected_32.png")); }
                case InstrumentState.Connected: { return new BitmapImage(new Uri(BITMAP_BASE_URI + instrument + "_32.png")); }
                // Shares the handshake-failed icon, so the user sees one image for both kinds of
                // connection failure.
                case InstrumentState.SilaConnectionFailed: { return new BitmapImage(new Uri(BITMAP_BASE_URI + instrument + "_HandshakeFailed_32.png")); }
                case InstrumentState.Initialized: { return new BitmapImage(new Uri(BITMAP_BASE_URI + instrument + "_Initialized_32.png")); }
                case InstrumentState.HandshakeFailed: { return new BitmapImage(new Uri(BITMAP_BASE_URI + instrument + "_HandshakeFailed_32.png")); }
                case InstrumentState.StartupChecksFailed: { return new BitmapImage(new Uri(BITMAP_BASE_URI + instrument + "_StartupChecksFailed_32.png")); }
                case InstrumentState.PerformingStartupChecks: { return new BitmapImage(new Uri(BITMAP_BASE_URI + instrument + "_Busy_32.png")); }
                case InstrumentState.Locked: { return new BitmapImage(new Uri(BITMAP_BASE_URI + instrument + "_Locked_32.png")); }
                // Error reuses the plain connected icon, so the icon alone does not tell Error
                // apart from Connected.
                case InstrumentState.Error: { return new BitmapImage(new Uri(BITMAP_BASE_URI + instrument + "_32.png")); }
                case InstrumentState.Spec2RH200ConnectionFailed: { return new BitmapImage(new Uri(BITMAP_BASE_URI + instrument + "_HandshakeFailed_32.png")); }
                // Any state without a case, for example InitializationFailed, gets the generic
                // information icon, which has no instrument prefix.
                default: { return new BitmapImage(new Uri(BITMAP_BASE_URI + "Information_32.png")); }
            }
        }

        /// <summary>
        /// Converts the string to a bitmapImage.
        /// </summary>
        /// <param name="instrument">Instrument type</param> 
        /// <param name="state">Connection state of the instrument </param>
        /// <returns>BitmapImage according to the instrument state</returns>
        private BitmapImage GetBitmapImage(String instrument, InstrumentState state)
        {
            // Used for every listed product id except the two routed to GetBitmapImageSiLA. Each
            // call builds a new BitmapImage from the composed URI, so a missing file for a given
            // prefix and suffix pair is only found when that state occurs.
            switch (state)
            {
                case InstrumentState.NotConnected: { return new BitmapImage(new Uri(BITMAP_BASE_URI + instrument + "_NotConnected_32.png")); }
                case InstrumentState.Connected: { return new BitmapImage(new Uri(BITMAP_BASE_URI + instrument + "_32.png")); }
                case InstrumentState.Initialized: { return new BitmapImage(new Uri(BITMAP_BASE_URI + instrument + "_Initialized_32.png")); }
                case InstrumentState.HandshakeFailed: { return new BitmapImage(new Uri(BITMAP_BASE_URI + instrument + "_HandshakeFailed_32.png")); }
                case InstrumentState.StartupChecksFailed: { return new BitmapImage(new Uri(BITMAP_BASE_URI + instrument + "_StartupChecksFailed_32.png")); }
                case InstrumentState.PerformingStartupChecks: { return new BitmapImage(new Uri(BITMAP_BASE_URI + instrument + "_Busy_32.png")); }
                case InstrumentState.Locked: { return new BitmapImage(new Uri(BITMAP_BASE_URI + instrument + "_Locked_32.png")); }
                case InstrumentState.Error: { return new BitmapImage(new Uri(BITMAP_BASE_URI + instrument + "_32.png")); }
                // Spec2RH200ConnectionFailed maps to the handshake-failed icon, like
                // HandshakeFailed itself.
                case InstrumentState.Spec2RH200ConnectionFailed: { return new BitmapImage(new Uri(BITMAP_BASE_URI + instrument + "_HandshakeFailed_32.png")); }
                // SilaConnectionFailed has no case here and lands in this default, as does any
                // other unlisted state.
                default: { return new BitmapImage(new Uri(BITMAP_BASE_URI + "Information_32.png")); }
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
        public Object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Always throws, so a binding using this converter must stay one-way and never write
            // the image back to the source.
            throw new NotImplementedException("BitmapImage to InstrumentModel not implemented");
        }
    }
}
