// Stand-in for the reader module common library (Brimerel.MIP.UI.Reader.Module.Common.Resources.ReaderCommonModule):
// its resource strings the module reads (English texts).
namespace Brimerel.MIP.UI.Reader.Module.Common.Resources
{
    /// <summary>
    /// The reader modules' common strings.
    /// </summary>
    public static class ReaderCommonModule
    {
        /// <summary>Wash (title and button).</summary>
        public static string Wash { get; } = "Wash";

        /// <summary>Shown while washing.</summary>
        public static string WashingText { get; } = "Washing...";

        /// <summary>Dispenser (prefix of a dispenser's name).</summary>
        public static string Dispenser { get; } = "Dispenser";

        /// <summary>Abort (button while an operation runs).</summary>
        public static string Abort { get; } = "Abort";

        /// <summary>Shown while the dispensers are emptied.</summary>
        public static string DisposingText { get; } = "Emptying...";
    }
}
