namespace Brimerel.MIP.UI.InstrumentModule.Reporting.Sections
{
    /// <summary>
    /// One point of a graph series, bound by member name ("XValue", "YValue", "SeriesId") to the chart.
    /// </summary>
    public class ChartDataModel
    {
        /// <summary>
        /// Gets or sets the argument (x) value.
        /// </summary>
        public double XValue { get; set; }

        /// <summary>
        /// Gets or sets the value (y).
        /// </summary>
        public double YValue { get; set; }

        /// <summary>
        /// Gets or sets the series the point belongs to.
        /// </summary>
        public int SeriesId { get; set; }
    }
}
