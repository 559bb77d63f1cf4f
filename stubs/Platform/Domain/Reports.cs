// Stand-in for the platform's domain (Brimerel.MIP.Platform.Domain): the report data an instrument delivers
// (ReportData, ReportSection with key/value data, tables, graphs and error log entries) and PlatformVariables.
namespace Brimerel.MIP.Platform.Domain
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;

    /// <summary>The data of one report group.</summary>
    public class ReportData
    {
        /// <summary>Gets or sets the report group.</summary>
        public ReportType ReportType { get; set; }

        /// <summary>Gets or sets the sections.</summary>
        public List<ReportSection> Sections { get; set; } = new List<ReportSection>();
    }

    /// <summary>A section of a report: header, key/value lines, a table, graphs or error log entries.</summary>
    public class ReportSection
    {
        /// <summary>Gets or sets the header.</summary>
        public string Header { get; set; }

        /// <summary>Gets or sets the sub-header.</summary>
        public string SubHeader { get; set; }

        /// <summary>Gets or sets the key/value lines.</summary>
        public List<KeyValuePair<string, string>> Data { get; set; } = new List<KeyValuePair<string, string>>();

        /// <summary>Gets or sets the column headers of the table.</summary>
        public List<string> TableHeaders { get; set; } = new List<string>();

        /// <summary>Gets or sets the table rows by row number.</summary>
        public SortedDictionary<int, ReportTableData> TableDatas { get; set; } = new SortedDictionary<int, ReportTableData>();

        /// <summary>Gets or sets the graphs by title.</summary>
        public Dictionary<string, GraphData> GraphDatas { get; set; } = new Dictionary<string, GraphData>();

        /// <summary>Gets or sets the error log entries by entry number.</summary>
        public SortedDictionary<int, ErrorLogData> ErrorLogDatas { get; set; } = new SortedDictionary<int, ErrorLogData>();
    }

    /// <summary>A table row.</summary>
    public class ReportTableData
    {
        /// <summary>Gets or sets the row label (first column; empty for none).</summary>
        public string IdString { get; set; }

        /// <summary>Gets or sets the cell values.</summary>
        public List<string> Values { get; set; } = new List<string>();
    }

    /// <summary>An entry of an instrument's error log.</summary>
    public class ErrorLogData
    {
        /// <summary>Gets or sets the error code.</summary>
        public int Id { get; set; }

        /// <summary>Gets or sets when the error occurred.</summary>
        public DateTime ErrorDate { get; set; }

        /// <summary>Gets or sets the description.</summary>
        public string Description { get; set; }
    }

    /// <summary>A graph: Y values over X values with axis settings.</summary>
    public class GraphData
    {
        /// <summary>Gets or sets the X values.</summary>
        public List<double> XValues { get; set; } = new List<double>();

        /// <summary>Gets or sets the Y values.</summary>
        public List<double> YValues { get; set; } = new List<double>();

        /// <summary>Gets or sets the X axis title.</summary>
        public string XAxisTitle { get; set; }

        /// <summary>Gets or sets the Y axis title.</summary>
        public string YAxisTitle { get; set; }

        /// <summary>Gets or sets a value indicating whether the X axis is logarithmic.</summary>
        public bool XLogaritmic { get; set; }

        /// <summary>Gets or sets the base of a logarithmic X axis.</summary>
        public double XLogBase { get; set; }

        /// <summary>Gets or sets a value indicating whether the Y axis is logarithmic.</summary>
        public bool YLogaritmic { get; set; }

        /// <summary>Gets or sets the base of a logarithmic Y axis.</summary>
        public double YLogBase { get; set; }
    }

    /// <summary>Name and version of the running application.</summary>
    public static class PlatformVariables
    {
        static PlatformVariables()
        {
            var name = (Assembly.GetEntryAssembly() ?? typeof(PlatformVariables).Assembly).GetName();
            ApplicationNameWithoutVersion = name.Name;
            ApplicationVersion = name.Version;
        }

        /// <summary>Gets or sets the application name (defaults to the entry assembly's name).</summary>
        public static string ApplicationNameWithoutVersion { get; set; }

        /// <summary>Gets or sets the application version (defaults to the entry assembly's version).</summary>
        public static Version ApplicationVersion { get; set; }
    }
}
