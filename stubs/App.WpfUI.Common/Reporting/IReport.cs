// Stand-in for the shell library App.WpfUI.Common (Brimerel.MIP.UI.App.WpfUI.Common.Reporting.IReport):
// a report that is built from report data, previewed and exported.
using System.Collections.Generic;
using Brimerel.MIP.Platform.Domain;

namespace Brimerel.MIP.UI.App.WpfUI.Common.Reporting
{
    /// <summary>
    /// A report built from the instrument's report data.
    /// </summary>
    public interface IReport
    {
        /// <summary>Gets the report types the report asks for.</summary>
        IList<ReportType> Reports { get; }

        /// <summary>Builds the report from the data received.</summary>
        void BuildReport(IList<ReportData> reportDatas);

        /// <summary>Shows the report's preview.</summary>
        void Preview();

        /// <summary>Writes the report as PDF.</summary>
        void ExportToPdf(string path);

        /// <summary>Writes the report as text.</summary>
        void ExportToTxt(string path);
    }
}
