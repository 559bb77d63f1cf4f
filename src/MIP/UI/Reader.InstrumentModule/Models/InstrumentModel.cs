using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.UI.InstrumentModule.ViewModels;
using Brimerel.MIP.UI.InstrumentModule.Views;

namespace Brimerel.MIP.UI.InstrumentModule.Models
{
    /// <summary>
    /// Provides the possible results of an align calibration.
    /// </summary>
    public enum AliCaliResult
    {
        /// <summary>
        /// Align calibration is in progress.
        /// </summary>
        InProgress,

        /// <summary>
        /// Align calibration failed.
        /// </summary>
        Failed,

        /// <summary>
        /// Align calibration succeeded.
        /// </summary>
        Succeeded
    }
}
