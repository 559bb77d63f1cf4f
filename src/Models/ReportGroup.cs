using Brimerel.MIP.Platform.Domain;

namespace Brimerel.MIP.UI.InstrumentModule.Models
{
    /// <summary>
    /// One report type offered in the report tab's selection list.
    /// </summary>
    public class ReportGroup
    {
        /// <summary>
        /// Gets or sets the report type.
        /// </summary>
        public ReportType Id { get; set; }

        /// <summary>
        /// Gets or sets the display name of the report type.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the source of the info icon shown beside the name.
        /// </summary>
        public string ImageSource { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the info icon is shown.
        /// </summary>
        public bool IsImageVisible { get; set; }

        /// <summary>
        /// Gets or sets the tool tip of the info icon.
        /// </summary>
        public string ToolTip { get; set; }
    }
}
