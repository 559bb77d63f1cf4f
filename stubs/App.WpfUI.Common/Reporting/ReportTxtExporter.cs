// Stand-in for the shell library App.WpfUI.Common (Brimerel.MIP.UI.App.WpfUI.Common.Reporting.ReportTxtExporter):
// writes report data as a tab-separated text file, section by section.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.UI.App.WpfUI.Common.Resources;

namespace Brimerel.MIP.UI.App.WpfUI.Common.Reporting
{
    /// <summary>
    /// Exports report data as text.
    /// </summary>
    public static class ReportTxtExporter
    {
        #region Public Methods

        /// <summary>
        /// Writes every section of the report data to <paramref name="path"/>: header and sub-header, key/value data,
        /// tables, error log entries and graph points, one line per row, columns separated by tabs.
        /// </summary>
        public static void Export(string path, IList<ReportData> reportDatas, string creationTime)
        {
            var text = new StringBuilder();
            text.AppendLine(AppWpf_UI_Common.InstrumentReportPreviewTitle);
            text.AppendLine(creationTime);
            foreach (var reportData in reportDatas ?? new List<ReportData>())
            {
                text.AppendLine();
                text.AppendLine("[" + reportData.ReportType + "]");
                foreach (var section in reportData.Sections)
                {
                    WriteSection(text, section);
                }
            }
            File.WriteAllText(path, text.ToString(), Encoding.UTF8);
        }

        #endregion

        #region Private Methods

        private static void WriteSection(StringBuilder text, ReportSection section)
        {
            text.AppendLine();
            if (!string.IsNullOrEmpty(section.Header))
            {
                text.AppendLine(section.Header);
            }
            if (!string.IsNullOrEmpty(section.SubHeader))
            {
                text.AppendLine(section.SubHeader);
            }
            if (section.Data != null)
            {
                foreach (var data in section.Data)
                {
                    text.AppendLine(data.Key + "\t" + data.Value);
                }
            }
            if (section.TableHeaders != null && section.TableHeaders.Count > 0)
            {
                text.AppendLine(string.Join("\t", section.TableHeaders));
            }
            if (section.TableDatas != null)
            {
                foreach (var row in section.TableDatas)
                {
                    var cells = new List<string>();
                    if (!string.IsNullOrEmpty(row.Value.IdString))
                    {
                        cells.Add(row.Value.IdString);
                    }
                    cells.AddRange(row.Value.Values);
                    text.AppendLine(string.Join("\t", cells));
                }
            }
            if (section.ErrorLogDatas != null && section.ErrorLogDatas.Any())
            {
                text.AppendLine(string.Join("\t", AppWpf_UI_Common.ReportSectionErrorLogErrorCode, AppWpf_UI_Common.ReportSectionErrorLogDate,
                    AppWpf_UI_Common.ReportSectionErrorLogTime, AppWpf_UI_Common.ReportSectionErrorLogDescription));
                foreach (var entry in section.ErrorLogDatas)
                {
                    text.AppendLine(string.Join("\t", entry.Value.Id.ToString(), entry.Value.ErrorDate.ToShortDateString(),
                        entry.Value.ErrorDate.ToLongTimeString(), entry.Value.Description));
                }
            }
            if (section.GraphDatas != null)
            {
                foreach (var graph in section.GraphDatas)
                {
                    text.AppendLine(graph.Key);
                    string titles = graph.Value.XAxisTitle + "\t" + graph.Value.YAxisTitle;
                    if (titles.Trim().Length > 0)
                    {
                        text.AppendLine(titles);
                    }
                    var xs = graph.Value.XValues.ToArray();
                    var ys = graph.Value.YValues.ToArray();
                    for (int i = 0; i < xs.Length && i < ys.Length; i++)
                    {
                        text.AppendLine(xs[i] + "\t" + ys[i]);
                    }
                }
            }
        }

        #endregion
    }
}
