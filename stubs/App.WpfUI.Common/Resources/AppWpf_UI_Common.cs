// Stand-in for the shell library App.WpfUI.Common (Brimerel.MIP.UI.App.WpfUI.Common.Resources.AppWpf_UI_Common):
// the shell's resource strings the module reads (English texts).
namespace Brimerel.MIP.UI.App.WpfUI.Common.Resources
{
    /// <summary>
    /// The shell's strings.
    /// </summary>
    public static class AppWpf_UI_Common
    {
        /// <summary>Message when the connection to an instrument is lost.</summary>
        public static string ConnectionToDeviceLost { get; } = "The connection to the instrument was lost.";

        /// <summary>Title of the instrument report preview.</summary>
        public static string InstrumentReportPreviewTitle { get; } = "Instrument Report";

        /// <summary>Column header of the error log: error code.</summary>
        public static string ReportSectionErrorLogErrorCode { get; } = "Error code";

        /// <summary>Column header of the error log: date.</summary>
        public static string ReportSectionErrorLogDate { get; } = "Date";

        /// <summary>Column header of the error log: time.</summary>
        public static string ReportSectionErrorLogTime { get; } = "Time";

        /// <summary>Column header of the error log: description.</summary>
        public static string ReportSectionErrorLogDescription { get; } = "Description";
    }
}
