using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.UI.InstrumentModule.ViewModels;
using Brimerel.MIP.UI.InstrumentModule.Views;

namespace Brimerel.MIP.UI.InstrumentModule.ViewModels
{
    /// <summary>
    /// Provides all instrument types.
    /// </summary>
    public enum InstrumentType
    {
        /// <summary>
        /// Corresponds to a VarioskanFlashInstrument 
        /// </summary>
        VarioskanFlash,

        /// <summary>
        /// Corresponds to a MultiskanFcInstrument
        /// </summary>
        MultiSkanFc,

        /// <summary>
        /// Corresponds to a MultiskanGoInstrument
        /// </summary>
        MultiSkanGo,

        /// <summary>
        /// Corresponds to a VarioskanLuxInstrument
        /// </summary>
        VarioskanLux,

        /// <summary>
        /// Corresponds to a AscentBaseInstrument
        /// </summary>
        AscentBase,

        /// <summary>
        /// Corresponds to a FluoroskanInstrument
        /// </summary>
        Fluoroskan,

        /// <summary>
        /// Corresponds to a FluoroskanFLInstrument
        /// </summary>
        FluoroskanFL,

        /// <summary>
        /// Corresponds to a LuminoskanInstrument
        /// </summary>
        Luminoskan
    }
}
