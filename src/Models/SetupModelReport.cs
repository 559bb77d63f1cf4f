using System.Collections.Generic;
using Brimerel.MIP.Platform.Domain;

namespace Brimerel.MIP.UI.InstrumentModule.Models
{
    /// <summary>
    /// The setup model report.
    /// </summary>
    public class SetupModelReport
    {
        /// <summary>
        /// Gets or sets the report options.
        /// </summary>
        public List<ReportGroup> ReportOptions { get; set; }

        /// <summary>
        /// Gets or sets the selected report options.
        /// </summary>
        public List<object> SelectedReportOptions { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether has reports.
        /// </summary>
        public bool HasReports { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether has report selection list
        /// </summary>
        public bool HasReportSelectionList { get; set; }

        #region public methods

        /// <summary>
        /// The get report options.
        /// </summary>
        /// <param name="capability">
        /// The capability.
        /// </param>
        /// <returns>
        /// The <see cref="ReportGroup"/>.
        /// </returns>
        public List<ReportGroup> GetReportOptions(IInsturmentCapability capability)
        {
            var result = new List<ReportGroup>();
            // Pack URI into another assembly. Every item carries this same icon, and
            // IsImageVisible decides whether it is shown.
            const string imageSource = "/App.WpfUI.Common;component/Resources/Icons/16x16/Information_16.png";
            // Items keep the order in which the capability lists the supported report types.
            foreach (var opt in capability.GetSupportedReportTypes())
            {
                // The display name is found by the enum member's name in the module resources.
                // GetObject returns null for a missing entry, so each supported report type needs
                // a resource of that exact name or the ToString call throws.
                var item = new ReportGroup
                {
                    Id = opt, 
                    ImageSource = imageSource, 
                    Name = Resources.InstrumentModule.ResourceManager.GetObject(opt.ToString()).ToString()
                };
                // Only the slow report type shows the icon and gets an explanatory tooltip. All
                // other items keep the default values for both.
                if (item.Id == ReportType.InstrumentReportTypeSlow)
                {
                    item.IsImageVisible = true;
                    item.ToolTip = Resources.InstrumentModule.InstrumentReportTypeSlowText;
                }
                result.Add(item);
            }

            return result;
        }

        #endregion
    }
}
